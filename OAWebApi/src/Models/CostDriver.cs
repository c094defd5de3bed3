/*
 * Request body for one cost driver with a code, name, description and item ID. It also holds a
 * non-nullable flag that is false when the body omits it.
 */
namespace OAWebAPI.Models
{
    public class CostDriver
    {
        public string Token { get; set; } = "";

        public int OA_CostDriverID { get; set; }

        public string? Code { get; set; }

        public string? Description { get; set; }

        public string? Name { get; set; }

        public int? OA_ItemsID { get; set; }

        public bool After_update_fill_ID_field_values_in_BOM_datatable { get; set; }
    }
}
