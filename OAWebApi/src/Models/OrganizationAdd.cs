/*
 * Carries the fields for a new organization, together with a Token string and lists of address,
 * bank account and phone entries to add. It has no OA_DebitorCreditorID, and its child types carry
 * no row IDs either. The constructor sets Token to "" and creates the three lists empty, so a
 * missing token reads as an empty string and the lists start out non-null.
 */
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class OrganizationAdd
    {
        public string Token { get; set; }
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
        /// Nullable here, unlike the plain int in Organization, so an unset VAT type stays null
        /// rather than 0.
        /// </summary>
        public int? VATType { get; set; }
        public string Zip { get; set; }

        public List<OrganizationAddressAdd> OrganizationAddresses { get; set; }
        public List<OrganizationBankAccountAdd> OrganizationBankAccounts { get; set; }
        public List<OrganizationPhoneAdd> OrganizationPhones { get; set; }


        public OrganizationAdd()
        {
            Token = "";
            OrganizationAddresses = new List<OrganizationAddressAdd>();
            OrganizationBankAccounts = new List<OrganizationBankAccountAdd>();
            OrganizationPhones = new List<OrganizationPhoneAdd>();          
        }

        /// <summary>
        /// Finalizer: runs only when the garbage collector reclaims the instance, and only sets the
        /// list references to null.
        /// </summary>
        ~OrganizationAdd()
        {
            OrganizationAddresses = null;
            OrganizationBankAccounts = null;
            OrganizationPhones = null;
        }

    }
}
