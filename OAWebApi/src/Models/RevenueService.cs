namespace OAWebAPI.Models
{
    /// <summary>
    /// Looks up an organization at the revenue service by its tax code.
    /// </summary>
    public class DownloadCustomerByCodeInput
    {
        public DownloadCustomerByCodeInput()
        {
            Token = "";
        }

        public string Token { get; set; }
        public string? RSUserName { get; set; }
        public string? RSPassword { get; set; }
        public string? Code { get; set; }
    }

    /// <summary>
    /// An organization as the revenue service returns it.
    /// </summary>
    public class OrganizationData
    {
        public int UnID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public bool IsVatPayer { get; set; }
        public bool IsDiplomat { get; set; }
    }
}
