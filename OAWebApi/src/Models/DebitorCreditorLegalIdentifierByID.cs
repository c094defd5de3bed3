/*
 * Existing legal identifier row keyed by OA_LegalIdentifiersID; its other fields match
 * DebitorCreditorLegalIdentifierAdd.
 */
using System;

namespace OAWebAPI.Models
{
	public class DebitorCreditorLegalIdentifierByID
	{
		public int? OA_LegalIdentifiersID { get; set; }
		public string Number { get; set; }
		public DateTime? Date { get; set; }
		public string IssuedBy { get; set; }
		public string Comment { get; set; }
	}
}
