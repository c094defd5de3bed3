/*
 * One vehicle row for listing; its id is a non-nullable int, reading 0 when unset, and all four
 * text fields start as empty strings rather than null.
 */
namespace OAWebAPI.Models
{
    public class VehicleListItem
    {
        public int OA_VehiclesID { get; set; }
        public string Number { get; set; }
        public string Mark { get; set; }
        public string Trailer { get; set; }
        public string Comment { get; set; }

        public VehicleListItem()
        {
            Number = "";
            Mark = "";
            Trailer = "";
            Comment = "";

        }
    }
}
