/*
 * Input for creating an employee: the request token plus a subset of Employee's fields, each of
 * which can be null. It refers to other rows through IDs such as OA_DebitorCreditorID and
 * OA_LegalIdentifiersID.
 */
using System;

namespace OAWebAPI.Models
{
	public class EmployeeAdd
	{
		public EmployeeAdd()
		{
			this.Token = @"";
		}

		// Token (used for all functions)
		public string Token { get; set; }

		// Employee (Employees)
		public string BankAccount { get; set; }
		/// <summary>
		/// As in Employee, CloseDate and ValidFrom each pair with a nullable IsNULL flag.
		/// </summary>
		public DateTime? CloseDate { get; set; }
		public string Comment { get; set; }
		public string CostCentre { get; set; }
		public string Department { get; set; }
		public string IDCardNumber { get; set; }
		public string IdentityNumber { get; set; }
		public bool? IsCloseDateNULL { get; set; }
		public bool? IsValidFromNULL { get; set; }
		public int? OA_CostCentreID { get; set; }
		public int? OA_DebitorCreditorBankAccountsID { get; set; }
		public int? OA_DebitorCreditorID { get; set; }
		public int? OA_DebitorCreditorPhonesID { get; set; }
		public int? OA_EmployeeDepartmentID { get; set; }
		public int? OA_EmployeePositionTitleID { get; set; }
		public int? OA_LegalIdentifiersID { get; set; }
		public string Phone { get; set; }
		public string PositionTitle { get; set; }
		public DateTime? ValidFrom { get; set; }
	}
}
