/*
 * Filters debitor/creditor turnovers over an optional date range by currency, cost centre and cost
 * unit ID strings, with a record cap, filter, sort and page.
 */
using System;

namespace OAWebAPI.Models
{
	public class DebitorCreditorTurnoversListFilter
	{
		public DebitorCreditorTurnoversListFilter()
		{
			this.Token = @"";
			this.Filter = @"";
			this.Sort = @"";
			this.TopRecordsCount = 0;
			this.PageNumber = 0;
		}
		public string Token { get; set; }
		/// <summary>
		/// The constructor does not set the three ID strings, so they start null, unlike Filter and
		/// Sort.
		/// </summary>
		public string CurrenciesIDs { get; set; }
		public string CostCentreIDs { get; set; }
		public string CostUnitIDs { get; set; }
		public DateTime? DiapazonStartDate { get; set; }
		public DateTime? DiapazonEndDate { get; set; }
		public bool? ShowZeroResults { get; set; }
		/// <summary>
		/// Compressed is a plain bool, unlike ShowZeroResults, so it is false when not set.
		/// </summary>
		public bool Compressed { get; set; }
        public int TopRecordsCount { get; set; }
        public string Filter { get; set; }
        public string Sort { get; set; }
		public int PageNumber { get; set; }
	}
}
