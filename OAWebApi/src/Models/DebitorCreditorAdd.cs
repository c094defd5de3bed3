/*
 * Input for creating a debitor/creditor: a token, the main record's fields, and four child lists
 * of addresses, bank accounts, legal identifiers and phones. The child item types carry no row ID,
 * unlike their ByID and Update counterparts. Every member other than Token and the four lists
 * starts null, because each is either a reference type or a nullable value type.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
	public class DebitorCreditorAdd
	{
		/// <summary>
		/// Creates all four child lists empty, so items can be added without a null check; a caller
		/// can still assign null through the setters.
		/// </summary>
		public DebitorCreditorAdd()
		{
			this.Token = @"";
			this.DebitorCreditorAddresses = new List<DebitorCreditorAddressAdd>();
			this.DebitorCreditorBankAccounts = new List<DebitorCreditorBankAccountAdd>();
			this.DebitorCreditorLegalIdentifiers = new List<DebitorCreditorLegalIdentifierAdd>();
			this.DebitorCreditorPhones = new List<DebitorCreditorPhoneAdd>();
		}
		/// <summary>
		/// The finalizer drops the four list references when the object is finalized.
		/// </summary>
		~DebitorCreditorAdd()
		{
			this.DebitorCreditorAddresses = null;
			this.DebitorCreditorBankAccounts = null;
			this.DebitorCreditorLegalIdentifiers = null;
			this.DebitorCreditorPhones = null;
		}

		// Token (used for all functions)
		public string Token { get; set; }

		// DebitorCreditor (DebitorCreditor)
		public string Address { get; set; }
		public DateTime? BirthDay { get; set; }
		public string CityName { get; set; }
		public string ClockNumber { get; set; }
		public string Code { get; set; }
		public string Comment { get; set; }
		public string CountryName { get; set; }
		public string DebitorCreditorGroup { get; set; }
		public string FirstPerson { get; set; }
		/// <summary>
		/// IsForeigner and IsPerson are nullable here, whereas DebitorCreditorListItem uses plain
		/// bools for them.
		/// </summary>
		public bool? IsForeigner { get; set; }
		public bool? IsPerson { get; set; }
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

		// DebitorCreditorAddresses
		public List<DebitorCreditorAddressAdd> DebitorCreditorAddresses { get; set; }

		// DebitorCreditorBankAccounts
		public List<DebitorCreditorBankAccountAdd> DebitorCreditorBankAccounts { get; set; }

		// DebitorCreditorLegalIdentifiers
		public List<DebitorCreditorLegalIdentifierAdd> DebitorCreditorLegalIdentifiers { get; set; }

		// DebitorCreditorPhones
		public List<DebitorCreditorPhoneAdd> DebitorCreditorPhones { get; set; }
	}
}
