/*
 * Shapes for start balance work. SetStartBalanceData carries one balance: debit and credit
 * amounts, two sets of equivalents, stock quantities and an entry id. StartBalancesListFilter
 * pages and filters a listing. StartBalancesSetStartDateData carries a start date and two
 * recalculation flags. StartBalanceListItem holds an item id and a close date.
 */
namespace OAWebAPI.Models
{
    public class SetStartBalanceData
    {
        public string Token { get; set; }
        public string Account { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CostUnitID { get; set; }
        /// <summary>
        /// Amounts are plain doubles, so any amount never assigned reads as 0.
        /// </summary>
        public double DebitStartBalance { get; set; }
        public double CreditStartBalance { get; set; }
        public bool IsRateFixed { get; set; }
        public double DebitStartEquivalent { get; set; }
        public double CreditStartEquivalent { get; set; }
        public double DebitStartEquivalent2 { get; set; }
        public double CreditStartEquivalent2 { get; set; }
        public double StartStockBalance { get; set; }
        public double StartStockAvailableBalance { get; set; }
        public string StockUnit { get; set; }
        public int OA_EntriesID { get; set; }

        public SetStartBalanceData()
        {
            Token = "";
            Account = "";
            // The three nullable ids start at 0 rather than null, so an instance whose ids are
            // never assigned holds 0, not null.
            OA_CurrenciesID = 0;
            OA_CostCentreID = 0;
            OA_CostUnitID = 0;
            StockUnit = "";
        }
    }

    public class StartBalanceListItem
    {
        public int OA_ItemsID { get; set; }
        public System.DateTime CloseDate { get; set; }

        public StartBalanceListItem()
        {
        }
    }

    public class StartBalancesListFilter
    {
        public string Token { get; set; }

        public string CurrenciesIDs { get; set; }
        public string CostCentreIDs { get; set; }
        public string CostUnitIDs { get; set; }

        public int TopRecordsCount { get; set; }
        public string Filter { get; set; }
        public string Sort { get; set; }
        public int PageNumber { get; set; }

        public StartBalancesListFilter()
        {
            Token = "";

            // Unlike SalePricesListFilter, the three ID strings start empty here rather than null.
            CurrenciesIDs = "";
            CostCentreIDs = "";
            CostUnitIDs = "";

            Filter = "";
            Sort = "";
            TopRecordsCount = 0;
            PageNumber = 0;
        }
    }

    public class StartBalancesSetStartDateData
    {
        public string Token { get; set; }

        /// <summary>
        /// StartDate is nullable, so null stays distinct from any actual date.
        /// </summary>
        public System.DateTime? StartDate { get; set; }
        public bool RecalculateEquivalent { get; set; }
        public bool RecalculateEquivalent2 { get; set; }

        public StartBalancesSetStartDateData()
        {
            Token = "";
        }
    }
}
