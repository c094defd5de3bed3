/*
 * Report query that combines year, month, macro and report number with paging. Every number
 * defaults to 0 and every string to "".
 */
namespace OAWebAPI.Models
{
    public class GetDataTableReportResult
    {
        public string Token { get; set; } = "";
        public int Year { get; set; } = 0;
        public int Month { get; set; } = 0;
        public int OA_MacrosID { get; set; } = 0;
        public string ReportNumber { get; set; } = "";
        public int TopRecordsCount { get; set; } = 0;
        public int PageNumber { get; set; } = 0;
    }
}
