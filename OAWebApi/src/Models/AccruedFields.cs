/*
 * Describes a salary accrued field in two forms. SalaryAccruedField keeps RepeatableField nullable
 * so null means not given, and starts Token empty. SalaryAccruedFieldListItem uses a plain bool
 * that defaults to false and starts Declaration and Name as empty strings.
 */
using System;

namespace OAWebAPI.Models
{
    public class SalaryAccruedField
    {
        public string Token { get; set; }

        public int OA_SalaryAccruedFieldsID { get; set; }
        public String Declaration { get; set; }
        public String Name { get; set; }
        public Nullable<bool> RepeatableField { get; set; }

        public SalaryAccruedField()
        {
            Token = "";
        }
    }

    public class SalaryAccruedFieldListItem
    {
        public int OA_SalaryAccruedFieldsID { get; set; }
        public String Declaration { get; set; }
        public String Name { get; set; }
        public bool RepeatableField { get; set; }

        public SalaryAccruedFieldListItem()
        {
            Declaration = "";
            Name = "";
        }
    }
}
