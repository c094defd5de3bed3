/*
 * Filter for entries. Token starts as "" and is never null, the three ID strings and the date
 * range start null, and ReadStartBalanceRecords defaults to false.
 */
namespace OAWebAPI.Models
{
    public class EntriesListFilter
    {
        public string Token { get; set; } = "";
        public string? CurrenciesIDs { get; set; } = null;
        public string? CostCentreIDs { get; set; } = null;
        public string? CostUnitIDs { get; set; } = null;
        public DateTime? DiapazonStartDate { get; set; } = null;
        public DateTime? DiapazonEndDate { get; set; } = null;
        public bool ReadStartBalanceRecords { get; set; } = false;
    }
}
