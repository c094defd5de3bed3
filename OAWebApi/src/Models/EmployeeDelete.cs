namespace OAWebAPI.Models
{
	/// <summary>
	/// Request to delete one employee by ID.
	/// </summary>
	public class EmployeeDelete
	{
		public EmployeeDelete()
		{
			this.Token = @"";
		}

		// Token (used for all functions)
		public string Token { get; set; }

		// Employee (Employees)
		public int OA_EmployeeID { get; set; }
	}
}
