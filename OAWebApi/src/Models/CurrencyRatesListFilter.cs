using System;

namespace OAWebAPI.Models
{
	/// <summary>
	/// Query filter for listing currency rates over a date range; Token and Filter start empty, as in
	/// the other date-range list filters (DPCCAndListFilter), every other member at its type default.
	/// </summary>
	public class CurrencyRatesListFilter
	{
		public CurrencyRatesListFilter()
		{
			this.Token = @"";
			this.Filter = @"";
		}
		public string Token { get; set; }
		public DateTime? DiapazonStartDate { get; set; }
		public DateTime? DiapazonEndDate { get; set; }
		public string CurrenciesIDs { get; set; }
		public int TopRecordsCount { get; set; }
		public string Filter { get; set; }
		public string Sort { get; set; }
		public int PageNumber { get; set; }
	}
}
