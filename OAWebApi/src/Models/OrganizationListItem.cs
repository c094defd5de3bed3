/*
 * Holds one organization as a list entry whose value-type fields are all non-nullable, so an unset
 * bool reads false and an unset int reads 0. The constructor sets each string to "" and creates
 * the address, bank account and phone lists empty, so readers can use string and list members
 * without null checks unless a setter later stores null. VATType is typed as VATTypeENUM, not as
 * the int used by Organization and OrganizationAdd.
 */
using OA_BusinessObject;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class OrganizationListItem
    {
        public int OA_DebitorCreditorID { get; set; }

        public string Address { get; set; }
        public string CityName { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public string CountryName { get; set; }
        public string DebitorCreditorGroup { get; set; }
        public string FirstPerson { get; set; }
        public bool IsForeigner { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Plain ints, so an unset city, country, group or price type reads as 0 and cannot be told
        /// apart from an ID of 0.
        /// </summary>
        public int OA_CityID { get; set; }
        public int OA_CountryID { get; set; }
        public int OA_DebitorCreditorGroupID { get; set; }
        public int OA_SalePriceTypesID { get; set; }
        public string SalePriceType { get; set; }
        public string SecondPerson { get; set; }
        public string SWIFT_Code { get; set; }
        public string TreasuryCode { get; set; }
        public VATTypeENUM VATType { get; set; }
        public string Zip { get; set; }

        public List<OrganizationAddress> OrganizationAddresses { get; set; }
        public List<OrganizationBankAccount> OrganizationBankAccounts { get; set; }
        public List<OrganizationPhone> OrganizationPhones { get; set; }

        public OrganizationListItem()
        {
            Address = "";
            CityName = "";
            Code = "";
            Comment = "";
            CountryName = "";
            DebitorCreditorGroup = "";
            FirstPerson = "";
            Name = "";
            SalePriceType = "";
            SecondPerson = "";
            SWIFT_Code = "";
            TreasuryCode = "";
            // Defaults to Undefined, so an entry with no VAT type set is not left at the enum's zero
            // value by accident.
            VATType = VATTypeENUM.Undefined;
            Zip = "";
            OrganizationAddresses = new List<OrganizationAddress>();
            OrganizationBankAccounts = new List<OrganizationBankAccount>();
            OrganizationPhones = new List<OrganizationPhone>();
        }

        /// <summary>
        /// Finalizer: runs only when the garbage collector reclaims the instance, and only sets the
        /// three list references to null.
        /// </summary>
        ~OrganizationListItem()
        {
            OrganizationAddresses = null;
            OrganizationBankAccounts = null;
            OrganizationPhones = null;
        }


    }
}
