/*
 * Request body for editing a currency rate. OA_RatesID selects it, and the nullable fields match
 * CurrencyRateAdd: the currency, unit counts, rates and date.
 */
namespace OAWebAPI.Models
{
    public class CurrencyRateUpdate
    {
        public string Token { get; set; } = "";

        public int OA_RatesID { get; set; }

        public int? OA_CurrenciesID { get; set; }

        public int? NumberOfUnits { get; set; }

        public int? NumberOfUnits2 { get; set; }

        public double? Rate { get; set; }

        public double? Rate2 { get; set; }

        public double? RateBuy { get; set; }

        public double? RateSale { get; set; }

        public DateTime? RateDate { get; set; }
    }
}
