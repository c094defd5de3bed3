/*
 * Unlike the accrueds archive query, Filter and Sort here are non-nullable and start as "" rather
 * than null.
 */
namespace OAWebAPI.Models
{
    public class GetDataTableSalaryResultArchive
    {
        public string Token { get; set; } = "";
        public int TopRecordsCount { get; set; } = 0;
        public string Filter { get; set; } = "";
        public string Sort { get; set; } = "";
        public int PageNumber { get; set; } = 0;
    }
}
