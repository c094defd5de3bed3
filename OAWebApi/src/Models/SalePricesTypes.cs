/*
 * Request and list shapes for sale price types: add takes a Description and an optional IsClosed,
 * update adds the OA_SalePriceTypesID of the record, and delete takes only that id. The list item
 * gives IsClosed as a plain bool.
 */
namespace OAWebAPI.Models
{
    public class SalePriceTypeAdd
    {
        public string Token { get; set; }

        public string Description { get; set; }
        /// <summary>
        /// bool? lets a request leave IsClosed unset as null, distinct from false; the list item's
        /// plain bool defaults to false instead.
        /// </summary>
        public bool? IsClosed { get; set; }

        public SalePriceTypeAdd()
        {
            Token = "";
        }
    }

    public class SalePriceTypeUpdate
    {
        public string Token { get; set; }

        public int OA_SalePriceTypesID { get; set; }
        public string Description { get; set; }
        public bool? IsClosed { get; set; }

        public SalePriceTypeUpdate()
        {
            Token = "";
        }
    }

    public class SalePriceTypeDelete
    {
        public string Token { get; set; }

        public int OA_SalePriceTypesID { get; set; }

        public SalePriceTypeDelete()
        {
            Token = "";
        }
    }

    public class SalePriceTypeListItem
    {
        public int OA_SalePriceTypesID { get; set; }
        public string Description { get; set; }
        public bool IsClosed { get; set; }

        public SalePriceTypeListItem()
        {
            Description = "";
        }
    }
}
