/*
 * Carries changes to the organization with the given OA_DebitorCreditorID: a Token, the header
 * fields, three nullable Clear flags and three lists of child updates. Every header value field is
 * nullable, so a field left unset stays null and can be told apart from a real false or 0. The
 * constructor sets Token to "" and creates the three update lists empty.
 */
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class OrganizationUpdate
    {
        public string Token { get; set; }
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
        public int? VATType { get; set; }
        public string Zip { get; set; }

        /// <summary>
        /// Nullable flags, so each holds null, true or false, and an unset flag is distinct from an
        /// explicit false.
        /// </summary>
        public bool? ClearOrganizationAddresses { get; set; }
        public bool? ClearOrganizationBankAccounts { get; set; }
        /// <summary>
        /// Named with DebitorCreditor while its two siblings use Organization, so code setting it
        /// must use this exact name.
        /// </summary>
        public bool? ClearDebitorCreditorPhones { get; set; }

        public List<OrganizationAddressUpdate> OrganizationAddresses { get; set; }
        public List<OrganizationBankAccountUpdate> OrganizationBankAccounts { get; set; }
        public List<OrganizationPhoneUpdate> OrganizationPhones { get; set; }

        public OrganizationUpdate()
        {
            Token = "";
            OrganizationAddresses = new List<OrganizationAddressUpdate>();
            OrganizationBankAccounts = new List<OrganizationBankAccountUpdate>();
            OrganizationPhones = new List<OrganizationPhoneUpdate>();
        }

        /// <summary>
        /// Finalizer: runs only when the garbage collector reclaims the instance, and only sets the
        /// list references to null.
        /// </summary>
        ~OrganizationUpdate()
        {
            OrganizationAddresses = null;
            OrganizationBankAccounts = null;
            OrganizationPhones = null;
        }

    }
}
