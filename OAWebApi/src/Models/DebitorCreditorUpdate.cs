/*
 * Input for changing an existing debitor/creditor chosen by OA_DebitorCreditorID. Scalar fields
 * can be null, so a caller can leave any of them unset. Each of the four child lists holds Update
 * items that carry an optional row ID and a DeleteRow flag, and four Clear flags sit beside the
 * lists.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
	public class DebitorCreditorUpdate
	{
		/// <summary>
		/// Token starts empty and all four child lists start empty rather than null;
		/// OA_DebitorCreditorID starts at zero until set.
		/// </summary>
		public DebitorCreditorUpdate()
		{
			this.Token = @"";
			this.DebitorCreditorAddresses = new List<DebitorCreditorAddressUpdate>();
			this.DebitorCreditorBankAccounts = new List<DebitorCreditorBankAccountUpdate>();
			this.DebitorCreditorLegalIdentifiers = new List<DebitorCreditorLegalIdentifierUpdate>();
			this.DebitorCreditorPhones = new List<DebitorCreditorPhoneUpdate>();
		}
		/// <summary>
		/// The finalizer drops the four list references when the object is finalized.
		/// </summary>
		~DebitorCreditorUpdate()
		{
			this.DebitorCreditorAddresses = null;
			this.DebitorCreditorBankAccounts = null;
			this.DebitorCreditorLegalIdentifiers = null;
			this.DebitorCreditorPhones = null;
		}

		// Token (used for all functions)
		public string Token { get; set; }

		// DebitorCreditor (DebitorCreditor)
		public int OA_DebitorCreditorID { get; set; }
		/// <summary>
		/// From here to Zip, the members match DebitorCreditorAdd one for one, with the same
		/// nullable types.
		/// </summary>
		public string Address { get; set; }
		public DateTime? BirthDay { get; set; }
		public string CityName { get; set; }
		public string ClockNumber { get; set; }
		public string Code { get; set; }
		public string Comment { get; set; }
		public string CountryName { get; set; }
		public string DebitorCreditorGroup { get; set; }
		public string FirstPerson { get; set; }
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

		/// <summary>
		/// Each Clear flag is a nullable bool, so null, false and true are three distinct states.
		/// </summary>
		public bool? ClearDebitorCreditorAddresses { get; set; }	// Only if filled, clears "DebitorCreditorAddresses"
		public bool? ClearDebitorCreditorBankAccounts { get; set; }	// Only if filled, clears "DebitorCreditorBankAccounts"
		public bool? ClearDebitorCreditorLegalIdentifiers { get; set; }	// Only if filled, clears "DebitorCreditorLegalIdentifiers"
		public bool? ClearDebitorCreditorPhones { get; set; }	// Only if filled, clears "DebitorCreditorPhones"

		// DebitorCreditorAddresses
		public List<DebitorCreditorAddressUpdate> DebitorCreditorAddresses { get; set; }
		
		// DebitorCreditorBankAccounts
		public List<DebitorCreditorBankAccountUpdate> DebitorCreditorBankAccounts { get; set; }
		
		// DebitorCreditorLegalIdentifiers
		public List<DebitorCreditorLegalIdentifierUpdate> DebitorCreditorLegalIdentifiers { get; set; }
		
		// DebitorCreditorPhones
		public List<DebitorCreditorPhoneUpdate> DebitorCreditorPhones { get; set; }
	}
}
