/*
 * Carries the fields for a new person: a Token, header fields including BirthDay and ClockNumber,
 * and lists of address, bank account, legal identifier and phone entries to add. All value fields
 * are nullable, so unset ones stay null rather than 0 or false. The constructor sets Token to ""
 * and creates the four lists empty, so entries can be added without null checks.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class PersonAdd
    {
        public string Token { get; set; }
        public string Address { get; set; }
        public DateTime? BirthDay { get; set; }
        public string CityName { get; set; }
        public string ClockNumber { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public string CountryName { get; set; }
        public string DebitorCreditorGroup { get; set; }
        /// <summary>
        /// A separate nullable flag next to BirthDay, which is itself a nullable DateTime; the two
        /// are set independently, so setting one does not change the other.
        /// </summary>
        public bool? IsBithDayNull { get; set; }
        public bool? IsForeigner { get; set; }
        public string Name { get; set; }
        public int? OA_CityID { get; set; }
        public int? OA_CountryID { get; set; }
        public int? OA_DebitorCreditorGroupID { get; set; }
        public int? OA_SalePriceTypesID { get; set; }
        public string SalePriceType { get; set; }
        public int? VATType { get; set; }
        public string Zip { get; set; }

        public List<PersonAddressAdd> PersonAddresses { get; set; }
        public List<PersonBankAccountAdd> PersonBankAccounts { get; set; }
        public List<PersonLegalIdentifierAdd> PersonLegalIdentifiers { get; set; }
        public List<PersonPhoneAdd> PersonPhones { get; set; }        

        public PersonAdd()
        {
            Token = "";
            PersonAddresses = new List<PersonAddressAdd>();
            PersonBankAccounts = new List<PersonBankAccountAdd>();
            PersonLegalIdentifiers = new List<PersonLegalIdentifierAdd>();
            PersonPhones = new List<PersonPhoneAdd>();
        }

        /// <summary>
        /// Finalizer: runs only when the garbage collector reclaims the instance, and only sets the
        /// four list references to null.
        /// </summary>
        ~PersonAdd()
        {
            PersonAddresses = null;
            PersonBankAccounts = null;
            PersonLegalIdentifiers = null;
            PersonPhones = null;
        }


    }
}
