/*
 * Input form of a write-off document: header fields plus a list of WriteOffOperationItem lines.
 * Compared with WriteOffOperation it lacks the DocumentalConfirm and ReflectInformationInEntries
 * flags and carries DocumentNumber as a string.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class WriteOffOperationInput
    {
        /// <summary>
        /// Токен идентификации пользователя
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Идентификатор документа
        /// </summary>
        public int OA_TransactionsID { get; set; }
        public string CostCentre { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// Text here, while WriteOffOperation and WriteOffOperationListItem hold it as int?, so a
        /// value moving between those shapes needs conversion.
        /// </summary>
        public string DocumentNumber { get; set; }
        public string ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string ExpenseForWriteOffAccount { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_ExpenseAccountForFixedAssetWriteOffID { get; set; }
        public int? OA_ExpenseForWriteOffAccountsID { get; set; }
        public int? OA_StatusID { get; set; }
        public int? OA_TransactionTypesID { get; set; }
        public string Status { get; set; }
        
        public List<WriteOffOperationItem> WriteOffOperationItems { get; set; }


        public WriteOffOperationInput()
        {
            Token = "";
            // The item list starts empty so lines can be added without a null check.
            WriteOffOperationItems = new List<WriteOffOperationItem>();
        }

        ~WriteOffOperationInput()
        {
            WriteOffOperationItems = null;
        }
    }
}
