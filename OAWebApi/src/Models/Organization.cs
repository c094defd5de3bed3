/*
 * Carries one organization with its header fields and its address, bank account and phone child
 * lists. The constructor creates all three lists empty, so a new instance can be filled with Add
 * calls without null checks. The key OA_DebitorCreditorID and VATType are plain ints and read 0
 * when unset, while the other numeric and flag fields are nullable and stay null.
 */
using OA_BusinessObject;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class Organization
    {
        public int OA_DebitorCreditorID { get; set; }

        public string Address { get; set; }
        public string CityName { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public string CountryName { get; set; }
        public string DebitorCreditorGroup { get; set; }
        public string FirstPerson { get; set; }
        public bool? IsForeigner { get; set; }
        public string Name { get; set; }
        public int? OA_CityID { get; set; }
        public int? OA_CountryID { get; set; }
        public int? OA_DebitorCreditorGroupID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public string SalePriceType { get; set; }
        public string SecondPerson { get; set; }
        public string SWIFT_Code { get; set; }
        public string TreasuryCode { get; set; }
        /// <summary>
        /// Plain int here, while OrganizationListItem types this field as VATTypeENUM, so any
        /// integer can be stored without a check against the enum.
        /// </summary>
        public int VATType { get; set; }
        public string Zip { get; set; }

        public List<OrganizationAddress> OrganizationAddresses { get; set; }
        public List<OrganizationBankAccount> OrganizationBankAccounts { get; set; }
        public List<OrganizationPhone> OrganizationPhones { get; set; }

        public Organization()
        {
            OrganizationAddresses = new List<OrganizationAddress>();
            OrganizationBankAccounts = new List<OrganizationBankAccount>();
            OrganizationPhones = new List<OrganizationPhone>();
        }
                

        /// <summary>
        /// Finalizer: runs only when the garbage collector reclaims the instance, and only drops
        /// the three list references.
        /// </summary>
        ~Organization()
        {
            OrganizationAddresses = null;
            OrganizationBankAccounts = null;
            OrganizationPhones = null;
        }

    }
}
