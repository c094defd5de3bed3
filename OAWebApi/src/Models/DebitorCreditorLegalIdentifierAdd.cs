/*
 * One legal identifier to attach to a new debitor/creditor, with no row ID.
 */
using System;

namespace OAWebAPI.Models
{
	public class DebitorCreditorLegalIdentifierAdd
	{
		public string Number { get; set; }
		public DateTime? Date { get; set; }
		public string IssuedBy { get; set; }
		public string Comment { get; set; }
	}
}
