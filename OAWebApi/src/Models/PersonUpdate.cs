/*
 * Carries changes to the person with the given OA_DebitorCreditorID: a Token, nullable header
 * fields, four nullable Clear flags and four lists of child updates, one each for addresses, bank
 * accounts, legal identifiers and phones. Every header value field is nullable, so an unset field
 * stays null and can be told apart from false or 0. The constructor sets Token to "" and creates
 * the four lists empty.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class PersonUpdate
    {
        public string Token { get; set; }
        public int OA_DebitorCreditorID { get; set; }
        public string Address { get; set; }
        public DateTime? BirthDay { get; set; }
        public string CityName { get; set; }
        public string ClockNumber { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public string CountryName { get; set; }
        public string DebitorCreditorGroup { get; set; }
        /// <summary>
        /// Kept apart from BirthDay; both are nullable and set independently, so a request may
        /// carry either, both or neither.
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

        /// <summary>
        /// Nullable flags, so each holds null, true or false, and an unset flag is distinct from an
        /// explicit false.
        /// </summary>
        public bool? ClearPersonAddresses { get; set; }
        public bool? ClearPersonBankAccounts { get; set; }
        public bool? ClearPersonLegalIdentifiers { get; set; }
        public bool? ClearPersonPhones { get; set; }

        public List<PersonAddressUpdate> PersonAddresses { get; set; }
        public List<PersonBankAccountUpdate> PersonBankAccounts { get; set; }
        public List<PersonLegalIdentifierUpdate> PersonLegalIdentifiers { get; set; }
        public List<PersonPhoneUpdate> PersonPhones { get; set; }

        public PersonUpdate()
        {
            Token = "";
            PersonAddresses = new List<PersonAddressUpdate>();
            PersonBankAccounts = new List<PersonBankAccountUpdate>();
            PersonLegalIdentifiers = new List<PersonLegalIdentifierUpdate>();
            PersonPhones = new List<PersonPhoneUpdate>();
        }

        /// <summary>
        /// Finalizer: runs only when the garbage collector reclaims the instance, and only sets the
        /// four list references to null.
        /// </summary>
        ~PersonUpdate()
        {
            PersonAddresses = null;
            PersonBankAccounts = null;
            PersonLegalIdentifiers = null;
            PersonPhones = null;
        }


    }
}
