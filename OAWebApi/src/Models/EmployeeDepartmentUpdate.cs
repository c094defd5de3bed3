using System.Collections.Generic;

namespace OAWebAPI.Models
{
	/// <summary>
	/// Request to update the department given by OA_EmployeeDepartmentID and its positions.
	/// </summary>
	public class EmployeeDepartmentUpdate
	{
		public EmployeeDepartmentUpdate()
		{
			this.Token = @"";
			this.EmployeePosition = new List<EmployeePositionsUpdate>();
		}
		~EmployeeDepartmentUpdate()
		{
			this.EmployeePosition = null;
		}

		// Token (used for all functions)
		public string Token { get; set; }

		// EmployeeDepartment table (EmployeeDepartments)
		public int OA_EmployeeDepartmentID { get; set; }
		public string Comment { get; set; }
		public string Name { get; set; }
		public int? ParentID { get; set; }
		
		// EmployeePosition (EmployeePositions)
		public bool? ClearEmployeePosition { get; set; } // Only if filled, clears "EmployeePosition"
		public List<EmployeePositionsUpdate> EmployeePosition { get; set; }
	}
}
