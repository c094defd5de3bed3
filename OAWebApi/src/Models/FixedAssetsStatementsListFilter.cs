/*
 * Statement filter. Only Token is non-nullable and starts as "". The ID strings, the date range,
 * the three bool options and ItemID start null, so each option has three states: true, false or
 * not given.
 */
namespace OAWebAPI.Models
{
    public class FixedAssetsStatementsListFilter
    {
        public string Token { get; set; } = "";
        public string? CurrenciesIDs { get; set; } = null;
        public string? CostCentreIDs { get; set; } = null;
        public string? CostUnitIDs { get; set; } = null;
        public DateTime? DiapazonStartDate { get; set; } = null;
        public DateTime? DiapazonEndDate { get; set; } = null;
        public bool? ShowZeroResults { get; set; } = null;
        public bool? ShowStockValues { get; set; } = null;
        public bool? IncludeInternalTurns { get; set; } = null;
        public int? ItemID { get; set; } = null;
    }
}
