/*
 * Carries list filter settings: a token, three ID selections each held as one string rather than a
 * list, an optional date range, and integer Memorial, Level and paging values. The constructor
 * sets Token to an empty string and sets TopRecordsCount and PageNumber to 0.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OAWebAPI.Models
{
    public class MemorialListFilter
    {
        public string Token { get; set; }
        public string CurrenciesIDs { get; set; }
        public string CostCentreIDs { get; set; }
        public string CostUnitIDs { get; set; }
        public DateTime? DiapazonStartDate { get; set; }
        public DateTime? DiapazonEndDate { get; set; }
        public int Memorial { get; set; }
        public int Level { get; set; }
        public int TopRecordsCount { get; set; }
        public int PageNumber { get; set; }

        public MemorialListFilter()
        {
            Token = "";
            TopRecordsCount = 0;
            PageNumber = 0;
        }
    }
}
