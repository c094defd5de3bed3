/*
 * Page counters for a list result, all longs, next to a Table string.
 */
namespace OAWebAPI.Models
{
    public class ReturnList
    {
        public long RowCount { get; set; }
        public long PageCount { get; set; }
        public long PageRowCount { get; set; }
        public long PageNumber { get; set; }
        public String Table { get; set; }
    }
}
