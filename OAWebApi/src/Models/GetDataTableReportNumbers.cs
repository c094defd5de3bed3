/*
 * Paging input: a Token plus TopRecordsCount and PageNumber, both 0 when unset.
 */
namespace OAWebAPI.Models
{
    public class GetDataTableReportNumbers
    {
        public string Token { get; set; } = "";
        public int TopRecordsCount { get; set; } = 0;
        public int PageNumber { get; set; } = 0;
    }
}
