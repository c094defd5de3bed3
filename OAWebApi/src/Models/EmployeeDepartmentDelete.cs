namespace OAWebAPI.Models
{
	/// <summary>
	/// Request to delete one department by ID.
	/// </summary>
	public class EmployeeDepartmentDelete
	{
		public EmployeeDepartmentDelete()
		{
			this.Token = @"";
		}

		// Token (used for all functions)
		public string Token { get; set; }

		// EmployeeDepartment table (EmployeeDepartments)
		public int OA_EmployeeDepartmentID { get; set; }
	}
}
