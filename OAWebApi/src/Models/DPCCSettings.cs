/*
 * Holds a settings snapshot whose defaults come from an OA_BusinessObject.DPCC instance. The
 * constructor builds one and copies its values, so a new object mirrors whatever that class's own
 * constructor sets.
 */
using OA_BusinessObject;
using System;

namespace OAWebAPI.Models
{
	public class DPCCSettings
	{
		/// <summary>
		/// Copies ten settings from a fresh DPCC, so changing that class's defaults changes the
		/// starting values here too.
		/// </summary>
		public DPCCSettings()
		{
			OA_BusinessObject.DPCC DPCC = new OA_BusinessObject.DPCC();

			this.CostCentreIDs = DPCC.CostCentreIDs;
			this.CostUnitIDs = DPCC.CostUnitIDs;
			this.CrossRateCurrency = DPCC.CrossRateCurrency;
			this.Date = DPCC.Date;
			this.DiapazonStartDate = DPCC.DiapazonStartDate;
			this.DiapazonEndDate = DPCC.DiapazonEndDate;
			this.DiapazonSplitPeriod = DPCC.DiapazonSplitPeriod;
			this.DiapazonSplitPeriodName = DPCC.DiapazonSplitPeriodName;
			this.IncludeInternalTurns = DPCC.IncludeInternalTurns;
			this.StockAccountBalanceAveraging = DPCC.StockAccountBalanceAveraging;
			DPCC = null;
		}

		public string CostCentreIDs { get; set; }
		public string CostUnitIDs { get; set; }
		public string CrossRateCurrency { get; set; }
		/// <summary>
		/// The constructor does not copy this member, so it starts null.
		/// </summary>
		public string CurrenciesIDs { get; set; }
		public DateTime Date { get; set; }
		public DateTime DiapazonStartDate { get; set; }
		public DateTime DiapazonEndDate { get; set; }
		public GalmeBex.SplitPeiodTypeENUM DiapazonSplitPeriod { get; set; }
		public string DiapazonSplitPeriodName { get; set; }
		public bool IncludeInternalTurns { get; set; }
		public bool StockAccountBalanceAveraging { get; set; }
	}
}
