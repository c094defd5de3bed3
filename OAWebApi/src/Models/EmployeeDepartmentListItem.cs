/*
 * Flat department row for lists: strings start empty, and ParentID is a plain int that starts at
 * zero.
 */
namespace OAWebAPI.Models
{
	public class EmployeeDepartmentListItem
	{
		public EmployeeDepartmentListItem()
		{
			this.Comment = @"";
			this.Name = @"";
			this.ParentName = @"";
		}
		public int OA_EmployeeDepartmentID { get; set; }
		public string Comment { get; set; }
		public string Name { get; set; }
		public int ParentID { get; set; }
		public string ParentName { get; set; }
	}
}
