/*
 * Request body for one cash flow category, carrying its abridgement, comments, a parent ID with
 * the parent's abridgement, and a leaf flag; every field but the key is nullable.
 */
namespace OAWebAPI.Models
{
    public class CashflowCategory
    {
        public string Token { get; set; } = "";

        public int OA_CashflowCategoriesID { get; set; }

        public string? CashflowAbridgement { get; set; }

        public string? CashflowAlternativeComment { get; set; }

        public string? CashflowComment { get; set; }

        public bool? CashflowIsLeaf { get; set; }

        public int? CashflowParentID { get; set; }

        public string? ParentAbridgement { get; set; }
    }
}
