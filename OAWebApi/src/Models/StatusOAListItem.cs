/*
 * List row for a status: its OA_StatusID and a Name started as an empty string.
 */
namespace OAWebAPI.Models
{
    public class StatusOAListItem
    {
        public int OA_StatusID { get; set; }
        public string Name { get; set; }

        public StatusOAListItem()
        {
            Name = "";
        }
    }
}
