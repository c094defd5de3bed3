/*
 * A stored currency rate as listed. Unit counts are int here while CurrencyListItem holds them as
 * double, and RateDate is non-nullable.
 */
namespace OAWebAPI.Models
{
    public class CurrencyRateListItem
    {
        public int OA_RatesID { get; set; }

        public int OA_CurrenciesID { get; set; }

        public int NumberOfUnits { get; set; }

        public int NumberOfUnits2 { get; set; }

        public double Rate { get; set; }

        public double Rate2 { get; set; }

        public double RateBuy { get; set; }

        public double RateSale { get; set; }

        public DateTime RateDate  { get; set; }
    }
}
