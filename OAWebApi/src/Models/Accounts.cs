/*
 * Two shapes of one salary account record. SalaryAccount uses nullable fields, so an unset value
 * stays null and is told apart from false or 0, and it starts Token as an empty string.
 * SalaryAccountListItem uses plain bool, int and Int64 fields that default to false and 0, and it
 * starts Description and Name as empty strings so they are not null at construction.
 */
using System;

namespace OAWebAPI.Models
{
	public class SalaryAccount
    {
        public string Token { get; set; }

        public int OA_SalaryAccountsID { get; set; }
        public Nullable<bool> CreateSubAccounts { get; set; }
        public String Description { get; set; }
        public Nullable<bool> IsDefault { get; }
        public String Name { get; set; }
        public Nullable<int> OA_AccountsID { get; set; }
        public Nullable<int> OA_EmployeeDepartmentID { get; set; }
        public Nullable<int> OA_SalaryDepartmentAccountsID { get; }

        public SalaryAccount()
        {
            Token = "";
        }
    }

    public class SalaryAccountListItem
    {
        /// <summary>
        /// Id is a 64-bit Int64, wider than the int OA_SalaryAccountsID beside it.
        /// </summary>
        public Int64 Id { get; set; }
        
        public int OA_SalaryAccountsID { get; set; }
        public bool CreateSubAccounts { get; set; }
        public String Description { get; set; }
        /// <summary>
        /// Carries the account's default flag; serializes as false when not assigned.
        /// </summary>
        public bool IsDefault { get; set; }
        public String Name { get; set; }
        public int OA_AccountsID { get; set; }
        public int OA_EmployeeDepartmentID { get; set; }
        /// <summary>
        /// Linked salary department account id; serializes as 0 when not assigned.
        /// </summary>
        public int OA_SalaryDepartmentAccountsID { get; set; }

        public SalaryAccountListItem()
        {
            Description = "";
            Name = "";
        }
    }
}
