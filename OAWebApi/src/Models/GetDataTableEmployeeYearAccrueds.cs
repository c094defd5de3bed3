/*
 * Paged query for one employee; all three numbers default to 0 when unset.
 */
namespace OAWebAPI.Models
{
    public class GetDataTableEmployeeYearAccrueds
    {
        public string Token { get; set; } = "";
        public int OA_EmployeeID { get; set; } = 0;
        public int TopRecordsCount { get; set; } = 0;
        public int PageNumber { get; set; } = 0;
    }
}
