/*
 * Full debitor/creditor record as a list item, with its ID and four child lists holding ByID
 * items. Unlike the Add and Update shapes, the scalar members are non-nullable. A new instance
 * therefore holds empty strings, zeros and false rather than null, except VATType, which gets its
 * own starting value.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
	public class DebitorCreditorListItem
	{
		/// <summary>
		/// Starts every string member and every list empty, so readers can use them without null
		/// checks unless a setter later assigns null.
		/// </summary>
		public DebitorCreditorListItem()
		{
			this.Address = @"";
			this.CityName = @"";
			this.ClockNumber = @"";
			this.Code = @"";
			this.Comment = @"";
			this.CountryName = @"";
			this.DebitorCreditorGroup = @"";
			this.FirstPerson = @"";
			this.Name = @"";
			this.SalePriceType = @"";
			this.SecondPerson = @"";
			this.SWIFT_Code = @"";
			this.TreasuryCode = @"";
			// VATType starts at -1, while the other int members keep their default of zero.
			this.VATType = -1;
			this.Zip = @"";
			this.DebitorCreditorAddresses = new List<DebitorCreditorAddressByID>();
			this.DebitorCreditorBankAccounts = new List<DebitorCreditorBankAccountByID>();
			this.DebitorCreditorLegalIdentifiers = new List<DebitorCreditorLegalIdentifierByID>();
			this.DebitorCreditorPhones = new List<DebitorCreditorPhoneByID>();
		}
		/// <summary>
		/// The finalizer clears the four list references when the object is finalized.
		/// </summary>
		~DebitorCreditorListItem()
		{
			this.DebitorCreditorAddresses = null;
			this.DebitorCreditorBankAccounts = null;
			this.DebitorCreditorLegalIdentifiers = null;
			this.DebitorCreditorPhones = null;
		}

		public int OA_DebitorCreditorID { get; set; }
		public string Address { get; set; }
		/// <summary>
		/// BirthDay is a non-nullable DateTime that starts at DateTime.MinValue; IsBithDayNull is a
		/// separate flag that starts false.
		/// </summary>
		public DateTime BirthDay { get; set; }
		public string CityName { get; set; }
		public string ClockNumber { get; set; }
		public string Code { get; set; }
		public string Comment { get; set; }
		public string CountryName { get; set; }
		public string DebitorCreditorGroup { get; set; }
		public string FirstPerson { get; set; }
		public bool IsBithDayNull { get; set; }
		public bool IsForeigner { get; set; }
		public bool IsPerson { get; set; }
		public string Name { get; set; }
		public int OA_CityID { get; set; }
		public int OA_CountryID { get; set; }
		public int OA_DebitorCreditorGroupID { get; set; }
		public int OA_SalePriceTypesID { get; set; }
		public string SalePriceType { get; set; }
		public string SecondPerson { get; set; }
		public string SWIFT_Code { get; set; }
		public string TreasuryCode { get; set; }
		public int VATType { get; set; }
		public string Zip { get; set; }
		public List<DebitorCreditorAddressByID> DebitorCreditorAddresses { get; set; }
		public List<DebitorCreditorBankAccountByID> DebitorCreditorBankAccounts { get; set; }
		public List<DebitorCreditorLegalIdentifierByID> DebitorCreditorLegalIdentifiers { get; set; }
		public List<DebitorCreditorPhoneByID> DebitorCreditorPhones { get; set; }
	}
}
