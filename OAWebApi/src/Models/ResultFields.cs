/*
 * Holds a salary result field in two forms. SalaryResultField keeps EnablePrint and
 * PrintSequenceNumber nullable so an absent value stays null, and starts Token empty.
 * SalaryResultFieldListItem uses plain types that default to false and 0, and starts Declaration
 * and Name as empty strings.
 */
using System;

namespace OAWebAPI.Models
{
    public class SalaryResultField
    {
        public string Token { get; set; }

        public int OA_SalaryResultFieldsID { get; set; }
        public String Declaration { get; set; }
        public Nullable<bool> EnablePrint { get; set; }
        public String Name { get; set; }
        public Nullable<int> PrintSequenceNumber { get; set; }

        public SalaryResultField()
        {
            Token = "";
        }
    }

    public class SalaryResultFieldListItem
    {
        public int OA_SalaryResultFieldsID { get; set; }
        public String Declaration { get; set; }
        public bool EnablePrint { get; set; }
        public String Name { get; set; }
        public int PrintSequenceNumber { get; set; }

        public SalaryResultFieldListItem()
        {
            Declaration = "";
            Name = "";
        }
    }
}
