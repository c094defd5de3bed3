/*
 * Full employee record keyed by OA_EmployeeID. It combines personal, bank, ID-card, phone and
 * department values with ID fields such as OA_BanksID and OA_DebitorCreditorID. Every member
 * except Token and OA_EmployeeID is nullable or a reference type, so a new instance has only Token
 * set, to an empty string, and OA_EmployeeID at zero.
 */
using System;

namespace OAWebAPI.Models
{
	public class Employee
	{
		public Employee()
		{
			this.Token = @"";
		}
		public string Token { get; set; }
		public int OA_EmployeeID { get; set; }
		public string Address { get; set; }
		public string BankAccount { get; set; }
		public string BankCode { get; set; }
		public string BankName { get; set; }
		public DateTime? BirthDay { get; set; }
		public string City { get; set; }
		public string ClockNumber { get; set; }
		public DateTime? CloseDate { get; set; }
		public string Comment { get; set; }
		public string CostCentre { get; set; }
		public string Country { get; set; }
		/// <summary>
		/// CurrentMonth and CurrentYear are nullable ints, not dates.
		/// </summary>
		public int? CurrentMonth { get; set; }
		public int? CurrentYear { get; set; }
		public string Department { get; set; }
		public DateTime? IDCardDate { get; set; }
		public string IDCardIssuedBy { get; set; }
		public string IDCardNumber { get; set; }
		public string IdentityNumber { get; set; }
		/// <summary>
		/// IsCloseDateNULL and IsValidFromNULL are separate nullable flags kept beside the already
		/// nullable CloseDate and ValidFrom.
		/// </summary>
		public bool? IsCloseDateNULL { get; set; }
		public bool? IsValidFromNULL { get; set; }
		public string LegalName { get; set; }
		public int? OA_BanksID { get; set; }
		public int? OA_CostCentreID { get; set; }
		public int? OA_DebitorCreditorBankAccountsID { get; set; }
		public int? OA_DebitorCreditorID { get; set; }
		public int? OA_DebitorCreditorPhonesID { get; set; }
		public int? OA_EmployeeDepartmentID { get; set; }
		public int? OA_EmployeePositionTitleID { get; set; }
		public int? OA_LegalIdentifiersID { get; set; }
		public string Phone { get; set; }
		public string PositionTitle { get; set; }
		public int? SalaryResultMonthInArchive { get; set; }
		public DateTime? ValidFrom { get; set; }
	}
}
