namespace OAWebAPI.Models
{
    /// <summary>
    /// The identification of the record that was added, updated or deleted.
    /// </summary>
    public class ReturnID
    {
        public int ID { get; set; }
        public string IDFieldName { get; set; }
    }

    /// <summary>
    /// Several identifications joined with commas.
    /// </summary>
    public class ReturnIDs
    {
        public ReturnIDs()
        {
            ID = "";
        }

        public string ID { get; set; }
        public string IDFieldName { get; set; }
    }
}
