namespace OAWebAPI.Models
{
	/// <summary>
	/// Request to delete one partner group by ID.
	/// </summary>
	public class DebitorCredtorGroupDelete
	{
		public DebitorCredtorGroupDelete()
		{
			this.Token = @"";
		}

		// Token (used for all functions)
		public string Token { get; set; }

		// DebitorCreditorGroup (DebitorCreditorGroups)
		public int OA_DebitorCreditorGroupID { get; set; }
	}
}
