/*
 * Flat row for an employee listing that puts display strings such as Department, PositionTitle and
 * Phone beside the integer keys of the records they refer to. Every property starts at a concrete
 * value: strings at "", numbers at 0, booleans at false and dates at DateTime.MinValue. A reader
 * never meets null here, but an unset key also cannot be told apart from a real 0.
 */
namespace OAWebAPI.Models
{
    public class EmployeeListItem
    {
        public int OA_EmployeeID { get; set; } = 0;
        public string Address { get; set; } = "";
        public string BankAccount { get; set; } = "";
        public string BankCode { get; set; } = "";
        public string BankName { get; set; } = "";
        /// <summary>
        /// new DateTime() is 0001-01-01 00:00:00, and BirthDay and IDCardDate keep that value when
        /// nothing is assigned.
        /// </summary>
        public DateTime BirthDay { get; set; } = new DateTime();
        public string City { get; set; } = "";
        public string ClockNumber { get; set; } = "";
        public DateTime CloseDate { get; set; } = new DateTime();
        public string Comment { get; set; } = "";
        public string CostCentre { get; set; } = "";
        public string Country { get; set; } = "";
        public int CurrentMonth { get; set; } = 0;
        public int CurrentYear { get; set; } = 0;
        public string Department { get; set; } = "";
        public DateTime IDCardDate { get; set; } = new DateTime();
        public string IDCardIssuedBy { get; set; } = "";
        public string IDCardNumber { get; set; } = "";
        public string IdentityNumber { get; set; } = "";
        /// <summary>
        /// CloseDate and ValidFrom cannot hold null, so these two flags travel beside them. A
        /// consumer should read the flag rather than compare the date with its MinValue default.
        /// </summary>
        public bool IsCloseDateNULL { get; set; } = false;
        public bool IsValidFromNULL { get; set; } = false;
        public string LegalName { get; set; } = "";
        public int OA_BanksID { get; set; } = 0;
        public int OA_CostCentreID { get; set; } = 0;
        public int OA_DebitorCreditorBankAccountsID { get; set; } = 0;
        public int OA_DebitorCreditorID { get; set; } = 0;
        public int OA_DebitorCreditorPhonesID { get; set; } = 0;
        public int OA_EmployeeDepartmentID { get; set; } = 0;
        public int OA_EmployeePositionTitleID { get; set; } = 0;
        public int OA_LegalIdentifiersID { get; set; } = 0;
        public string Phone { get; set; } = "";
        public string PositionTitle { get; set; } = "";
        public int SalaryResultMonthInArchive { get; set; } = 0;
        public DateTime ValidFrom { get; set; } = new DateTime();
    }
}
