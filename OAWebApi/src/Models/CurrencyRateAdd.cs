/*
 * Request body for adding a rate entry for one currency on RateDate. Rate and Rate2 each come with
 * a unit count, alongside buy and sale rates; every field but Token is nullable.
 */
namespace OAWebAPI.Models
{
    public class CurrencyRateAdd
    {
        public string Token { get; set; } = "";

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
