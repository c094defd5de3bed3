/*
 * Request body naming a country to delete by OA_CountryID.
 */
namespace OAWebAPI.Models
{
    public class CountryDelete
    {
        public string Token { get; set; } = "";

        public int OA_CountryID { get; set; }
    }
}
