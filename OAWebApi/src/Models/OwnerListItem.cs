/*
 * Holds the owner as a list entry with header fields and address, bank account and phone lists.
 * The constructor sets each string to "" and creates the three lists empty, so they start out
 * non-null. VATType is not set there, so it keeps the default of VATTypeENUM, the enum's zero
 * value, whereas OrganizationListItem sets Undefined explicitly.
 */
using OA_BusinessObject;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class OwnerListItem
    {
        public string Address { get; set; }
        public string CityName { get; set; }
        public string Code { get; set; }
        public string CountryName { get; set; }
        public string FirstPerson { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Plain ints, so an unset city or country reads as 0.
        /// </summary>
        public int OA_CityID { get; set; }
        public int OA_CountryID { get; set; }
        public string SecondPerson { get; set; }
        public VATTypeENUM VATType { get; set; }
        public string Zip { get; set; }

        public List<OwnerAddress> OwnerAddresses { get; set; }
        public List<OwnerBankAccount> OwnerBankAccounts { get; set; }
        public List<OwnerPhone> OwnerPhones { get; set; }

        public OwnerListItem()
        {
            Address = "";
            CityName = "";
            Code = "";
            CountryName = "";
            FirstPerson = "";
            Name = "";
            SecondPerson = "";
            Zip = "";
            OwnerAddresses = new List<OwnerAddress>();
            OwnerBankAccounts = new List<OwnerBankAccount>();
            OwnerPhones = new List<OwnerPhone>();
        }

        /// <summary>
        /// Finalizer: runs only when the garbage collector reclaims the instance, and only sets the
        /// three list references to null.
        /// </summary>
        ~OwnerListItem()
        {
            OwnerAddresses = null;
            OwnerBankAccounts = null;
            OwnerPhones = null;
        }
        
    }
}
