/*
 * Holds one person record: flat identity, location, group and price-type fields, plus nested lists
 * of addresses, bank accounts, legal identifiers and phones. The constructor sets every string
 * field to an empty string and creates all four lists. A new instance therefore has no null
 * strings or lists until a caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class PersonListItem
    {
		public int OA_DebitorCreditorID { get; set; }
		public string Address { get; set; }
		public DateTime BirthDay { get; set; }
		public string CityName { get; set; }
		public string ClockNumber { get; set; }
		public string Code { get; set; }
		public string Comment { get; set; }
		public string CountryName { get; set; }
		public string DebitorCreditorGroup { get; set; }
		/// <summary>
		/// BirthDay is a non-nullable DateTime, so it holds DateTime.MinValue when never set;
		/// IsBithDayNull is a separate flag carried beside it.
		/// </summary>
		public bool IsBithDayNull { get; set; }
		public bool IsForeigner { get; set; }
		public string Name { get; set; }
		public int OA_CityID { get; set; }
		public int OA_CountryID { get; set; }
		public int OA_DebitorCreditorGroupID { get; set; }
		public int OA_SalePriceTypesID { get; set; }
		public string SalePriceType { get; set; }
		public int VATType { get; set; }
		public string Zip { get; set; }
		public List<PersonAddress> PersonAddresses { get; set; }
        public List<PersonBankAccount> PersonBankAccounts { get; set; }
        public List<PersonLegalIdentifier> PersonLegalIdentifiers { get; set; }
        public List<PersonPhone> PersonPhones { get; set; }
        public PersonListItem()
		{
			Address = "";
			CityName = "";
			ClockNumber = "";
			Code = "";
			Comment = "";
			CountryName = "";
			DebitorCreditorGroup = "";
			Name = "";
			SalePriceType = "";
			// VATType starts at -1, while the other int fields keep the default 0.
			VATType = -1;
			Zip = "";
			PersonAddresses = new List<PersonAddress>();
			PersonBankAccounts = new List<PersonBankAccount>();
			PersonLegalIdentifiers = new List<PersonLegalIdentifier>();
			PersonPhones = new List<PersonPhone>();
		}
		~PersonListItem()
		{
			PersonAddresses = null;
			PersonBankAccounts = null;
			PersonLegalIdentifiers = null;
			PersonPhones = null;
		}
	}
}
