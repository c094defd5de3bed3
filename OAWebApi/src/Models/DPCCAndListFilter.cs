/*
 * Has the same members and constructor defaults as DPCCAndEntriesListFilter: strings start empty,
 * TopRecordsCount and PageNumber start at zero, and the two nullable range dates stay null until
 * set.
 */
using System;

namespace OAWebAPI.Models
{
	public class DPCCAndListFilter
	{
		public DPCCAndListFilter()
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
