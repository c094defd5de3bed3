/*
 * Existing department with its parent's ID and name and its positions as
 * EmployeePositionsUpdateByID items; the position list starts empty and the finalizer drops it.
 */
using System.Collections.Generic;

namespace OAWebAPI.Models
{
	public class EmployeeDepartmentByID
	{
		public EmployeeDepartmentByID()
		{
			this.EmployeePosition = new List<EmployeePositionsUpdateByID>();
		}
		~EmployeeDepartmentByID()
		{
			this.EmployeePosition = null;
		}
		public int OA_EmployeeDepartmentID { get; set; }
		public string Comment { get; set; }
		public string Name { get; set; }
		public int? ParentID { get; set; }
		public string ParentName { get; set; }
		public List<EmployeePositionsUpdateByID> EmployeePosition { get; set; }
	}
}
