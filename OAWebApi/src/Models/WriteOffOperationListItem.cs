/*
 * One write-off document as shown in a list: the same fields as WriteOffOperation except Token,
 * including its WriteOffOperationItem lines.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    public class WriteOffOperationListItem
    {
        /// <summary>
        /// Non-nullable, so a document read without an id holds 0.
        /// </summary>
        public int OA_TransactionsID { get; set; }   
        public string CostCentre { get; set; }
        public bool? DocumentalConfirm { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        /// <summary>
        /// Numeric here, unlike the string DocumentNumber in the input models.
        /// </summary>
        public int? DocumentNumber { get; set; }
        public string ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string ExpenseForWriteOffAccount { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_ExpenseAccountForFixedAssetWriteOffID { get; set; }
        public int? OA_ExpenseForWriteOffAccountsID { get; set; }
        public int? OA_StatusID { get; set; }
        public int? OA_TransactionTypesID { get; set; }
        public bool? ReflectInformationInEntries { get; set; }
        public string Status { get; set; }
        public List<WriteOffOperationItem> WriteOffOperationItems { get; set; }


        public WriteOffOperationListItem()
        {
            // Empty by default, so a document with no lines enumerates as zero items without a
            // null check.
            WriteOffOperationItems = new List<WriteOffOperationItem>();
        }

        ~WriteOffOperationListItem()
        {
            WriteOffOperationItems = null;
        }
    }

  
}
