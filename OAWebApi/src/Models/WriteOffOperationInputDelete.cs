namespace OAWebAPI.Models
{
    /// <summary>
    /// Only the token and the document ID are needed to delete a document.
    /// </summary>
    public class WriteOffOperationInputDelete
    {
        /// <summary>
        /// Токен идентификации пользователя
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Идентификатор документа
        /// </summary>
        public int OA_TransactionsID { get; set; }
    }
      
}
