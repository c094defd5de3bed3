namespace OAWebAPI.Models
{
	/// <summary>
	/// Request to delete one business partner by ID; only Token gets a default.
	/// </summary>
	public class DebitorCreditorDelete
	{
		public DebitorCreditorDelete()
		{
			this.Token = @"";
		}

		// Token (used for all functions)
		public string Token { get; set; }

		// DebitorCreditor (DebitorCreditor)
		public int OA_DebitorCreditorID { get; set; }
	}
}
