/*
 * Filters a debitor/creditor balance list for one date by currency, cost centre and cost unit ID
 * strings, with a record cap, filter, sort and page.
 */
using System;

namespace OAWebAPI.Models
{
	public class DebitorCreditorBalancesListFilter
	{
		public DebitorCreditorBalancesListFilter()
		{
			this.Token = @"";
			this.ParentAccounts = @"";
			this.Filter = @"";
			this.Sort = @"";
			this.PageNumber = 0;
		}
		public string Token { get; set; }
		public string CurrenciesIDs { get; set; }
		public string CostCentreIDs { get; set; }
		public string CostUnitIDs { get; set; }
		public DateTime? Date { get; set; }
		public bool? ShowZeroResults { get; set; }
		public string ParentAccounts { get; set; }
        /// <summary>
        /// The constructor does not set this, so it starts at int's default of zero.
        /// </summary>
        public int TopRecordsCount { get; set; }
        public string Filter { get; set; }
        public string Sort { get; set; }
        public int PageNumber { get; set; }
	}
}
