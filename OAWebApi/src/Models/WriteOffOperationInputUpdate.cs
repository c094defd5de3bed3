/*
 * Request body for changing an existing write-off document, picked by OA_TransactionsID. Beyond
 * the add request's fields it carries ClearItems, and its lines are WriteOffOperationItemUpdate,
 * each naming its own row by OA_ManagerialEntriesID and able to carry DeleteRow.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class WriteOffOperationInputUpdate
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
        public string DocumentNumber { get; set; }
        public string ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string ExpenseForWriteOffAccount { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_ExpenseAccountForFixedAssetWriteOffID { get; set; }
        public int? OA_ExpenseForWriteOffAccountsID { get; set; }
        public int? OA_StatusID { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// Both flags are nullable, so three states reach the code that reads them: true, false, or
        /// left unset.
        /// </summary>
        public bool? CreateAccountingEntries { get; set; }
        public bool? ClearItems { get; set; }


        public List<WriteOffOperationItemUpdate> WriteOffOperationItems { get; set; }


        public WriteOffOperationInputUpdate()
        {
            Token = "";
            // Starts empty so lines can be added without a null check.
            WriteOffOperationItems = new List<WriteOffOperationItemUpdate>();
        }

        ~WriteOffOperationInputUpdate()
        {
            WriteOffOperationItems = null;
        }
    }
}
