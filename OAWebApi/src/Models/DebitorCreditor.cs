/*
 * Identifies one debitor/creditor by ID, together with the request token.
 */
namespace OAWebAPI.Models
{
	public class DebitorCreditor
	{
		public string Token { get; set; }
		public int OA_DebitorCreditorID { get; set; }
	}
}
