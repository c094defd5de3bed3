/*
 * A country as listed. NumericCode is an int here, though the add and update bodies send it as a
 * string.
 */
namespace OAWebAPI.Models
{
    public class CountryListItem
    {
        public int OA_CountryID { get; set; }
        public string CountryCode { get; set; } = "";

        public string Name { get; set; } = "";

        public int NumericCode { get; set; }
    }
}
