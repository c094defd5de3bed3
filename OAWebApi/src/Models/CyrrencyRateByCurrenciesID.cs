/*
 * Holds one currency's rate for a date; Date may be null.
 */
using System;

namespace OAWebAPI.Models
{
	public class CyrrencyRateByCurrenciesID
	{
		public DateTime? Date { get; set; }
		public int OA_CurrenciesID { get; set; }
		public double CurrencyRate { get; set; }
	}
}
