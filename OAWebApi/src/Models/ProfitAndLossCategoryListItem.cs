/*
 * Holds a profit and loss category as a list row. Unlike ProfitAndLossCategory, its OA_AccountsID
 * and ProfitAndLossCategoryParentID are plain ints that default to 0. The constructor sets all
 * three name strings to empty strings.
 */
namespace OAWebAPI.Models
{
    public class ProfitAndLossCategoryListItem
    {
        public int OA_ProfitAndLossCategoriesID { get; set; }
        public string Account { get; set; }
        public int OA_AccountsID { get; set; }
        public string ParentProfitAndLossCategory { get; set; }
        public string ProfitAndLossCategoryName { get; set; }
        public int ProfitAndLossCategoryParentID { get; set; }
        public ProfitAndLossCategoryListItem()
        {
            Account = "";
            ParentProfitAndLossCategory = "";
            ProfitAndLossCategoryName = "";
        }
    }
}
