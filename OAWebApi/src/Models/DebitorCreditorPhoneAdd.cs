/*
 * One phone number and comment for a new debitor/creditor, without a row ID.
 */
namespace OAWebAPI.Models
{
	public class DebitorCreditorPhoneAdd
	{
		public string Phone { get; set; }
		public string Comment { get; set; }
	}
}
