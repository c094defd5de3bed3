/*
 * Defines the request and response shapes for account records: add, update and delete requests,
 * filters for balance and statement listings, and a paged result holder. Each class with a Token
 * sets it to an empty string in its constructor, so it is non-null unless a caller assigns null.
 * The add and update requests share the same optional fields. The update and delete requests add a
 * non-nullable OA_AccountsID that stays 0 unless set. AccountListItem holds paging counters and a
 * result packed into one string.
 */
using System.ComponentModel.DataAnnotations;

namespace OAWebAPI.Models
{
    /// <summary>
    /// Every field except Token is nullable, so a request can leave any account attribute unset.
    /// The integer codes ending in Int are plain integers with no range checks in this class.
    /// </summary>
    public class AccountAdd
    {
        public string Token { get; set; }

        public int? AccountCategoryInt { get; set; }

        public string? AccountComment { get; set; }

        public bool? AccountEnableMinusStockBalance { get; set; }

        public bool? AccountIsClosed { get; set; }

        public string? AccountName { get; set; }

        public bool? AccountNonbalance { get; set; }

        public string? AccountNumber { get; set; }

        public int? AccountTypeInt { get; set; }

        public int? AccountWriteOffMethodInt { get; set; }

        public int? OA_DebitorCreditorID { get; set; }

        public int? OA_ItemsID { get; set; }

        public string? ParentAccountNumber { get; set; }

        public AccountAdd()
        {
            Token = "";
        }
    }

    public class AccountUpdate
    {
        public string Token { get; set; }

        /// <summary>
        /// Non-nullable, so a request that leaves it out keeps 0 rather than null.
        /// </summary>
        public int OA_AccountsID { get; set; }

        public int? AccountCategoryInt { get; set; }

        public string? AccountComment { get; set; }

        public bool? AccountEnableMinusStockBalance { get; set; }

        public bool? AccountIsClosed { get; set; }

        public string? AccountName { get; set; }

        public bool? AccountNonbalance { get; set; }

        public string? AccountNumber { get; set; }

        public int? AccountTypeInt { get; set; }

        public int? AccountWriteOffMethodInt { get; set; }

        public int? OA_DebitorCreditorID { get; set; }

        public int? OA_ItemsID { get; set; }

        public string? ParentAccountNumber { get; set; }

        public AccountUpdate()
        {
            Token = "";
        }
    }

    public class AccountDelete
    {
        public string Token { get; set; }

        public int OA_AccountsID { get; set; }

        public AccountDelete()
        {
            Token = "";
        }
    }

    public class AccountBalancesListFilter
    {
        public string Token { get; set; }

        public DateTime? Date { get; set; }

        public string? Account { get; set; }

        public bool? ShowZeroResults { get; set; }

        /// <summary>
        /// TopRecordsCount and ReportType have no default set, so they are 0 when not supplied.
        /// ShowResultsInSaleUnit is false in the same case.
        /// </summary>
        public int TopRecordsCount { get; set; }

        public int ReportType { get; set; }

        public bool ShowResultsInSaleUnit { get; set; }

        /// <summary>
        /// Page of the report to return, starting at 0 when the client leaves it out.
        /// </summary>
        public int PageNumber { get; set; } = 0;

        public AccountBalancesListFilter()
        {
            Token = "";
        }
    }

    /// <summary>
    /// Holds one page of results: counters for the whole result and for the current page, plus the
    /// rows as a single string. The constructor zeroes every counter and sets ResultTable to empty,
    /// so a new instance holds no nulls.
    /// </summary>
    public class AccountListItem
    {
        public int RowCount { get; set; }

        public int PageCount { get; set; }

        public int PageRowCount { get; set; }

        public int PageNumber { get; set; }

        public string ResultTable { get; set; }

        public AccountListItem()
        {
            RowCount = 0;
            PageCount = 0;
            PageRowCount = 0;
            PageNumber = 0;
            ResultTable = "";
        }
    }

    public class AccountStatementsListFilter
    {
        public string Token { get; set; }

        public string? CurrenciesIDs { get; set; }

        public string? CostCentreIDs { get; set; }

        public string? CostUnitIDs { get; set; }

        /// <summary>
        /// The start and end of the date range are each optional. Nothing here checks that the
        /// start is not after the end.
        /// </summary>
        public DateTime? DiapazonStartDate { get; set; }

        public DateTime? DiapazonEndDate { get; set; }

        public string? Account { get; set; }

        public int TopRecordsCount { get; set; }

        public int PageNumber { get; set; }

        public AccountStatementsListFilter()
        {
            Token = "";
            TopRecordsCount = 0;
            PageNumber = 0;
        }
    }

    /// <summary>
    /// Unlike the account-specific filters, this one also takes Filter and Sort strings. The
    /// constructor sets them to empty strings rather than leaving them null.
    /// </summary>
    public class BalancesListFilter
    {
        public string Token { get; set; }

        public string? CurrenciesIDs { get; set; }

        public string? CostCentreIDs { get; set; }

        public string? CostUnitIDs { get; set; }

        public DateTime? Date { get; set; }

        public bool? ShowZeroResults { get; set; }

        public int TopRecordsCount { get; set; }

        public string? Filter { get; set; }

        public string? Sort { get; set; }

        public int PageNumber { get; set; }

        public BalancesListFilter()
        {
            Token = "";
            Filter = "";
            Sort = "";
            TopRecordsCount = 0;
            PageNumber = 0;
        }
    }
}
