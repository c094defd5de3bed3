/*
 * Token is declared nullable yet starts as "", while Filter and Sort start null. The paging
 * numbers default to 0.
 */
namespace OAWebAPI.Models
{
    public class GetDataTableSalaryAccruedsArchive
    {
        public string? Token { get; set; } = "";
        public string? Filter { get; set; } = null;
        public string? Sort { get; set; } = null;
        public int TopRecordsCount { get; set; } = 0;
        public int PageNumber { get; set; } = 0;
    }
}
