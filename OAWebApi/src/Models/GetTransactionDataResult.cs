/*
 * Result holding a transaction's header fields, its entry lines and a Warning text. Warning starts
 * empty and TransactionEntries starts as an empty list, while the other header fields start null.
 * The finalizer only sets the list reference to null.
 */
using OAWebAPI.Models;

namespace OAWebAPI.Models
{
    public class GetTransactionDataResult
    {
        public GetTransactionDataResult()
        {
            Warning = "";
            TransactionEntries = new List<TransactionEntryAdd>();
        }
        ~GetTransactionDataResult()
        {
            TransactionEntries = null;
        }

        public string Warning { get; set; }
        public string TransactionComment { get; set; }
        public DateTime? TransactionDate { get; set; }
        public bool? TransactionDelay { get; set; }
        public bool? TransactionDocumentalConfirm { get; set; }
        public string TransactionDocumentNumber { get; set; }
        public string TransactionTypeGUID { get; set; }

        public List<TransactionEntryAdd> TransactionEntries { get; set; }
    }
}
