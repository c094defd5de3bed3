/*
 * Existing phone row keyed by OA_DebitorCreditorPhonesID, with its phone and comment.
 */
namespace OAWebAPI.Models
{
	public class DebitorCreditorPhoneByID
	{
		public int? OA_DebitorCreditorPhonesID { get; set; }
		public string Phone { get; set; }
		public string Comment { get; set; }
	}
}
