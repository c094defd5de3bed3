namespace OAWebAPI.Models
{
	/// <summary>
	/// Request to add a partner group by name.
	/// </summary>
	public class DebitorCredtorGroupAdd
	{
		public DebitorCredtorGroupAdd()
		{
			this.Token = @"";
		}

		// Token (used for all functions)
		public string Token { get; set; }

		// DebitorCreditorGroup (DebitorCreditorGroups)
		public string Name { get; set; }
	}
}
