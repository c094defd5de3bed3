/*
 * Query input whose employee, year, month and macro fields are nullable and start null, while
 * Token and ReportNumber start as "".
 */
namespace OAWebAPI.Models
{
    public class GetDataTableEmployeeMonthAccrueds
    {
        public string Token { get; set; } = "";
        public int? OA_EmployeeID { get; set; } = null;
        public int? Year { get; set; } = null;
        public int? Month { get; set; } = null;
        public int? OA_MacrosID { get; set; } = null;
        public string ReportNumber { get; set; } = "";
    }
}
