using System;

namespace OAWebAPI.Models
{
	/// <summary>
	/// One identity document row in an update request.
	/// </summary>
	public class DebitorCreditorLegalIdentifierUpdate
	{
		/// <summary>
		/// Null ID adds a row; a filled ID updates or, with DeleteRow, deletes that row.
		/// </summary>
		public int? OA_LegalIdentifiersID { get; set; } // <- (ID) -> Only for update existing DebitorCreditorLegalIdentifiers.
		public bool? DeleteRow { get; set; }            // <- Only if filled and true, delete row
		public string Number { get; set; }
		public DateTime? Date { get; set; }
		public string IssuedBy { get; set; }
		public string Comment { get; set; }
	}
}
