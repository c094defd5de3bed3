/*
 * Holds the paging, filtering and sorting parameters for list requests, along with a token; the
 * empty subclasses give each list endpoint its own parameter type.
 */
namespace OAWebAPI.Models
{
    public class ListProps
    {
        /// <summary>
        /// Starts from zero counts and empty strings, so Filter and Sort are empty rather than null
        /// unless a caller sets them.
        /// </summary>
        public ListProps()
        {
            TopRecordsCount = 0;
            Token = "";
            Filter = "";
            Sort = "";
            PageNumber = 0;
        }

        public string Token { get; set; }
        public int TopRecordsCount { get; set; }
        public string? Filter { get; set; }
        public string? Sort { get; set; }
        public int PageNumber { get; set; }
    }

    public class AccountsListProps : ListProps { }
    public class BankTransferListProps : ListProps { }
    public class BankTransferForeignListProps : ListProps { }
    public class CashIncomeOrdersListProps : ListProps { }
    public class CashOutLayOrdersListProps : ListProps { }
}
