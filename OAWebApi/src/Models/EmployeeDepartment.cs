/*
 * Identifies one employee department by ID, with a request token that starts empty.
 */
namespace OAWebAPI.Models
{
	public class EmployeeDepartment
	{
		public EmployeeDepartment()
		{
			this.Token = @"";
		}
		public string Token { get; set; }
		public int OA_EmployeeDepartmentID { get; set; }
	}
}
