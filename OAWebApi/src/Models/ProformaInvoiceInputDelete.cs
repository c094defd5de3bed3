/*
 * Names one proforma invoice transaction by OA_TransactionsID, together with a Token.
 */
namespace OAWebAPI.Models
{
    public class ProformaInvoiceInputDelete
    {
        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }        
    }
}
