using System;

namespace OAWebAPI.Models
{
    /// <summary>
    /// List of currencies with their rates on Date (the business object's date when null).
    /// </summary>
    public class CurrenciesListWithRatesFilter
    {
        public CurrenciesListWithRatesFilter()
        {
            Token = "";
            TopRecordsCount = 0;
            Filter = "";
            Sort = "";
        }

        public string Token { get; set; }
        public DateTime? Date { get; set; }
        public int TopRecordsCount { get; set; }
        public string? Filter { get; set; }
        public string? Sort { get; set; }
    }
}
