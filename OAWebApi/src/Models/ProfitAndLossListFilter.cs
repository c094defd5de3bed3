/*
 * Holds the criteria for a profit and loss listing: id selections as strings, an optional date
 * range, an optional zero-results switch and paging values. The constructor sets Token to an empty
 * string and both TopRecordsCount and PageNumber to 0.
 */
using System;

namespace OAWebAPI.Models
{
    public class ProfitAndLossListFilter
    {
        public string Token { get; set; }
        /// <summary>
        /// CurrenciesIDs, CostCentreIDs and CostUnitIDs are plain strings; this class does not
        /// parse or check them.
        /// </summary>
        public string CurrenciesIDs { get; set; }
        public string CostCentreIDs { get; set; }
        public string CostUnitIDs { get; set; }        
        public DateTime? DiapazonStartDate { get; set; }
        public DateTime? DiapazonEndDate { get; set; }
        public bool? ShowZeroResults { get; set; }
        public int TopRecordsCount { get; set; }
        public int PageNumber { get; set; }

        public ProfitAndLossListFilter()
        {
            Token = "";
            TopRecordsCount = 0;
            PageNumber = 0;
        }
    }
}
