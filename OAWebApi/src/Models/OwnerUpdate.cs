/*
 * Carries changes to the owner: a Token, nullable header fields, three nullable Clear flags, and
 * lists of address, bank account and phone updates; it has no key field. VATType is a nullable
 * VATTypeENUM, so leaving it unset gives null instead of the enum's zero value. The constructor
 * sets Token to "" and creates the three lists empty.
 */
using OA_BusinessObject;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class OwnerUpdate
    {
        public string Token { get; set; }
        public string Address { get; set; }
        public string CityName { get; set; }
        public string Code { get; set; }
        public string CountryName { get; set; }
        public string FirstPerson { get; set; }
        public string Name { get; set; }
        public int? OA_CityID { get; set; }
        public int? OA_CountryID { get; set; }
        public string SecondPerson { get; set; }
        public VATTypeENUM? VATType { get; set; }
        public string Zip { get; set; }

        public bool? ClearOwnerAddresses { get; set; }
        public bool? ClearOwnerBankAccounts { get; set; }
        public bool? ClearOwnerPhones { get; set; }

        public List<OwnerAddressUpdate> OwnerAddresses { get; set; }
        public List<OwnerBankAccountUpdate> OwnerBankAccounts { get; set; }
        public List<OwnerPhoneUpdate> OwnerPhones { get; set; }

        public OwnerUpdate()
        {
            Token = "";
            OwnerAddresses = new List<OwnerAddressUpdate>();
            OwnerBankAccounts = new List<OwnerBankAccountUpdate>();
            OwnerPhones = new List<OwnerPhoneUpdate>();
        }

        /// <summary>
        /// Finalizer: runs only when the garbage collector reclaims the instance, and only sets the
        /// three list references to null.
        /// </summary>
        ~OwnerUpdate()
        {
            OwnerAddresses = null;
            OwnerBankAccounts = null;
            OwnerPhones = null;
        }
    }
}
