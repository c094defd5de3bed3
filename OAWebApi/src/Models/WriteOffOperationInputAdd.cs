/*
 * Request body for creating a write-off document. It has no OA_TransactionsID or
 * OA_TransactionTypesID, and its lines are WriteOffOperationItemAdd, which carry no row ids
 * either.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class WriteOffOperationInputAdd
    {
        /// <summary>
        /// Токен идентификации пользователя
        /// </summary>
        public string Token { get; set; }
                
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
        /// Nullable, so a request can leave it unset (null) as well as send true or false.
        /// </summary>
        public bool? CreateAccountingEntries { get; set; }


        public List<WriteOffOperationItemAdd> WriteOffOperationItems { get; set; }


        public WriteOffOperationInputAdd()
        {
            Token = "";
            // Empty by default, so lines can be appended without a null check.
            WriteOffOperationItems = new List<WriteOffOperationItemAdd>();
        }

        ~WriteOffOperationInputAdd()
        {
            WriteOffOperationItems = null;
        }
    }
}
