/*
 * A cash flow category as listed. Unlike CashflowCategory, nothing is nullable, so a missing
 * parent ID reads as 0 and missing text as an empty string.
 */
namespace OAWebAPI.Models
{
    public class CashflowCategoryListItem
    {
        public int OA_CashflowCategoriesID { get; set; }

        public string CashflowAbridgement { get; set; } = "";

        public string CashflowAlternativeComment { get; set; } = "";

        public string CashflowComment { get; set; } = "";

        public bool CashflowIsLeaf { get; set; }

        public int CashflowParentID { get; set; }

        public string ParentAbridgement { get; set; } = "";
    }
}
