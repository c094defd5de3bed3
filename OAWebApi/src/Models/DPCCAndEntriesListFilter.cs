/*
 * Carries a token, an optional date range, a record cap, filter, sort and page number; the strings
 * start empty and both counts at zero, so only the two range dates start null.
 */
using System;

namespace OAWebAPI.Models
{
	public class DPCCAndEntriesListFilter
	{
		public DPCCAndEntriesListFilter()
		{
			this.TopRecordsCount = 0;
			this.Token = @"";
			this.Filter = @"";
			this.Sort = @"";
			this.PageNumber = 0;
		}
		public string Token { get; set; }
		public DateTime? DiapazonStartDate { get; set; }
		public DateTime? DiapazonEndDate { get; set; }
		public int TopRecordsCount { get; set; }
		public string Filter { get; set; }
		public string Sort { get; set; }
		public int PageNumber { get; set; }
	}
}
