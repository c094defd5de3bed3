/*
 * Input for creating an employee department, with an optional ParentID and a list of positions to
 * add along with it.
 */
using System.Collections.Generic;

namespace OAWebAPI.Models
{
	public class EmployeeDepartmentAdd
	{
		/// <summary>
		/// Token starts empty and the position list starts empty, so positions can be appended
		/// directly.
		/// </summary>
		public EmployeeDepartmentAdd()
		{
			this.Token = @"";
			this.EmployeePosition = new List<EmployeePositionsAdd>();
		}
		~EmployeeDepartmentAdd()
		{
			this.EmployeePosition = null;
		}

		// Token (used for all functions)
		public string Token { get; set; }

		// EmployeeDepartment table (EmployeeDepartments)
		public string Comment { get; set; }
		public string Name { get; set; }
		public int? ParentID { get; set; }

		// EmployeePosition (EmployeePositions)
		public List<EmployeePositionsAdd> EmployeePosition { get; set; }
	}
}
