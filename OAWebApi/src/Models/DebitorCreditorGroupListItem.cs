/*
 * One debitor/creditor group in a list: its ID and a name that starts empty.
 */
namespace OAWebAPI.Models
{
	public class DebitorCreditorGroupListItem
	{
		public DebitorCreditorGroupListItem()
		{
			this.Name = @"";
		}
		public int OA_DebitorCreditorGroupID { get; set; }
		public string Name { get; set; }
	}
}
