namespace OAWebAPI.Models
{
	/// <summary>
	/// Request to rename the partner group given by ID.
	/// </summary>
	public class DebitorCredtorGroupUpdate
	{
		public DebitorCredtorGroupUpdate()
		{
			this.Token = @"";
		}

		// Token (used for all functions)
		public string Token { get; set; }

		// DebitorCreditorGroup (DebitorCreditorGroups)
		public int OA_DebitorCreditorGroupID { get; set; }
		/// <summary>
		/// New name for the group.
		/// </summary>
		public string Name { get; set; }
	}
}
