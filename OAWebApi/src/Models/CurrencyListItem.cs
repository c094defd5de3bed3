/*
 * A currency as listed with its stored rates, plus read-only properties that turn those rates into
 * per-unit values by dividing by a unit count.
 */
namespace OAWebAPI.Models
{
    public class CurrencyListItem
    {
        public int OA_CurrenciesID { get; set; }

        public string Currency_ { get; set; } = "";

        /// <summary>
        /// Rate per unit: a Rate of 250 with a NumberOfUnits of 100 gives 2.5. A count of 0 or less
        /// returns Rate itself, or 0 if Rate is negative, so the division never meets a zero
        /// divisor.
        /// </summary>
        public double CurrencyRate
        {
            get
            {
                return NumberOfUnits <= 0 ? (Rate < 0 ? 0 : Rate) : Rate / NumberOfUnits;
            }
        }

        /// <summary>
        /// Applies the same rule to Rate2 and NumberOfUnits2.
        /// </summary>
        public double CurrencyRate2
        {
            get
            {
                return NumberOfUnits2 <= 0 ? (Rate2 < 0 ? 0 : Rate2) : Rate2 / NumberOfUnits2;
            }
        }

        /// <summary>
        /// With a positive NumberOfUnits, returns RateBuy divided by it; for example, 260 over 100
        /// gives 2.6.
        /// </summary>
        public double CurrencyRateBuy
        {
            get
            {
                return NumberOfUnits <= 0 ? (Rate < 0 ? 0 : RateBuy) : RateBuy / NumberOfUnits;
            }
        }

        /// <summary>
        /// With a positive NumberOfUnits, returns RateSale divided by it, as CurrencyRateBuy does
        /// for RateBuy.
        /// </summary>
        public double CurrencyRateSale
        {
            get
            {
                return NumberOfUnits <= 0 ? (Rate < 0 ? 0 : RateSale) : RateSale / NumberOfUnits;
            }
        }

        public string Name { get; set; } = "";

        public double NumberOfUnits { get; set; }

        public double NumberOfUnits2 { get; set; }

        public double Rate { get; set; }

        public double Rate2 { get; set; }

        public double RateBuy { get; set; }

        public double RateSale { get; set; }

        public string? ImageString { get; set; } = "";
    }
}
