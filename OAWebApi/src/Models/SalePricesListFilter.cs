/*
 * Collects the options for listing sale prices: ID lists held as strings, an optional Date, and
 * paging and sorting values.
 */
using System;

namespace OAWebAPI.Models
{
    public class SalePricesListFilter
    {
        public string Token { get; set; }

        public string CurrenciesIDs { get; set; }
        public string CostCentreIDs { get; set; }
        public string CostUnitIDs { get; set; }
        public System.Nullable<DateTime> Date { get; set; }

        public int TopRecordsCount { get; set; }
        public string Filter { get; set; }
        public string Sort { get; set; }
        public int PageNumber { get; set; }

        /// <summary>
        /// Token, Filter and Sort start empty and TopRecordsCount and PageNumber start at 0, while
        /// the three ID strings and Date stay null.
        /// </summary>
        public SalePricesListFilter()
        {
            Token = "";
            Filter = "";
            Sort = "";
            TopRecordsCount = 0;
            PageNumber = 0;
        }
    }
}
