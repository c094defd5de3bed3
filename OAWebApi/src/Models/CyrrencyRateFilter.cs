/*
 * Picks one currency rate by date and currency ID; Token starts empty and OA_CurrenciesID at zero.
 */
using System;

namespace OAWebAPI.Models
{
	public class CyrrencyRateFilter
	{
		public CyrrencyRateFilter()
		{
			this.Token = @"";
			this.OA_CurrenciesID = 0;
		}
		public string Token { get; set; }
		public DateTime? Date { get; set; }
		public int OA_CurrenciesID { get; set; }
	}
}
