/*
 * Request and list shapes for stock units: add carries Unit and Comment, update adds the
 * OA_StockUnitsID, and delete carries only that id. The request constructors start Token empty.
 * The list item starts Unit and Comment empty and leaves its id at 0.
 */
namespace OAWebAPI.Models
{
    public class StockUnitAdd
    {
        public string Token { get; set; }
        public string Unit { get; set; }
        public string Comment { get; set; }

        public StockUnitAdd()
        {
            Token = "";
        }
    }

    public class StockUnitUpdate
    {
        public string Token { get; set; }
        /// <summary>
        /// OA_StockUnitsID is a plain int, so an update that never sets it carries 0.
        /// </summary>
        public int OA_StockUnitsID { get; set; }
        public string Unit { get; set; }
        public string Comment { get; set; }

        public StockUnitUpdate()
        {
            Token = "";
        }
    }

    public class StockUnitDelete
    {
        public string Token { get; set; }
        public int OA_StockUnitsID { get; set; }

        public StockUnitDelete()
        {
            Token = "";
        }
    }

    public class StockUnitsListItem
    {
        public int OA_StockUnitsID { get; set; }
        public string Unit { get; set; }
        public string Comment { get; set; }

        public StockUnitsListItem()
        {
            Unit = "";
            Comment = "";
        }
    }
}
