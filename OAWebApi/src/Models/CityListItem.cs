/*
 * A city as listed, with its country ID and name; text fields default to empty strings.
 */
namespace OAWebAPI.Models
{
    public class CityListItem
    {
        public int OA_CityID { get; set; }

        public string Name { get; set; } = "";

        public int OA_CountryID { get; set; }

        public string CountryName { get; set; } = "";
    }
}
