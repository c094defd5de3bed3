/*
 * Filter for a cash flow report. Currency, cost centre and cost unit ID lists arrive as strings,
 * together with a date range, a zero-result flag and paging values.
 */
namespace OAWebAPI.Models
{
    public class CashflowsListFilter
    {
        public string Token { get; set; } = "";

        public string? CurrenciesIDs { get; set; }

        public string? CostCentreIDs { get; set; }

        public string? CostUnitIDs { get; set; }

        public DateTime? DiapazonStartDate { get; set; }

        public DateTime? DiapazonEndDate { get; set; }

        public bool? ShowZeroResults { get; set; }

        public int ReportType { get; set; }

        /// <summary>
        /// Defaults to 0, as PageNumber does, when the body leaves it out.
        /// </summary>
        public int TopRecordsCount { get; set; } = 0;

        public int PageNumber { get; set; } = 0;
    }
}
