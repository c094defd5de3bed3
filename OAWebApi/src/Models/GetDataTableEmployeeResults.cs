/*
 * Same fields as the month accrueds query, but non-nullable, so unset numbers read as 0 rather
 * than null.
 */
namespace OAWebAPI.Models
{
    public class GetDataTableEmployeeResults
    {
        public string Token { get; set; } = "";
        public int OA_EmployeeID { get; set; } = 0;
        public int Year { get; set; } = 0;
        public int Month { get; set; } = 0;
        public int OA_MacrosID { get; set; } = 0;
        public string ReportNumber { get; set; } = "";
    }
}
