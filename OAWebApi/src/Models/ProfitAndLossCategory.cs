/*
 * Holds one profit and loss category with its account and parent links, where OA_AccountsID and
 * ProfitAndLossCategoryParentID are nullable. The constructor sets Token to an empty string so
 * that it starts out not null.
 */
namespace OAWebAPI.Models
{
    public class ProfitAndLossCategory
    {
        public string Token { get; set; }
        public int OA_ProfitAndLossCategoriesID { get; set; }
        public string Account { get; set; }
        public int? OA_AccountsID { get; set; }
        public string ParentProfitAndLossCategory { get; set; }
        public string ProfitAndLossCategoryName { get; set; }
        public int? ProfitAndLossCategoryParentID { get; set; }
        public ProfitAndLossCategory()
        {
            Token = "";
        }
    }
}
