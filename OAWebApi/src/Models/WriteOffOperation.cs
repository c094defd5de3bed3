using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    /// <summary>
    /// A write-off document for goods and fixed assets, with its rows.
    /// </summary>
    public class WriteOffOperation
    {
        /// <summary>
        /// Токен идентификации пользователя
        /// </summary>
        public string Token { get; set; }    

        /// <summary>
        /// Идентификатор документа
        /// </summary>
        public int OA_TransactionsID { get; set; }

        /// <summary>
        /// The cost centre appears both as text here and as an ID in OA_CostCentreID.
        /// </summary>
        public string CostCentre { get; set; }

        /// <summary>
        /// Nullable, so an unset value stays distinct from false.
        /// </summary>
        public bool? DocumentalConfirm { get; set; }

        /// <summary>
        /// Примечание к документу
        /// </summary>
        public string DocumentComment { get; set; }

        /// <summary>
        /// Дата документа
        /// </summary>
        public DateTime? DocumentDate { get; set; }
        
        /// <summary>
        /// Номер документа
        /// </summary>
        public int? DocumentNumber { get; set; }

        /// <summary>
        /// Счет(Статья) расходов на списание(амортизацию) ОС
        /// </summary>
        public string ExpenseAccountForFixedAssetWriteOff { get; set; }

        /// <summary>
        /// Счет(Статья) расходов на списание товаров
        /// </summary>
        public string ExpenseForWriteOffAccount { get; set; }

        /// <summary>
        /// Each account and cost-centre name above has a matching nullable ID here.
        /// </summary>
        public int? OA_CostCentreID { get; set; }
        public int? OA_ExpenseAccountForFixedAssetWriteOffID { get; set; }
        public int? OA_ExpenseForWriteOffAccountsID { get; set; }

        /// <summary>
        /// Статус документа, может принимать значения:
        /// - Подтвержден
        /// - Отменен
        /// - К исполнению
        /// </summary>
        public int? OA_StatusID { get; set; }
        /// <summary>
        /// Nullable, so a transaction type can be left unset.
        /// </summary>
        public int? OA_TransactionTypesID { get; set; }
        public bool? ReflectInformationInEntries { get; set; }

        /// <summary>
        /// Статус документа, может принимать значения:
        /// - Подтвержден
        /// - Отменен
        /// - К исполнению
        /// </summary>
        public string Status { get; set; }
        
        /// <summary>
        /// Each element is one document row.
        /// </summary>
        public List<WriteOffOperationItem> WriteOffOperationItems { get; set; }


        public WriteOffOperation()
        {
            Token = "";
            // Starts empty, so a document with no rows holds an empty list rather than null.
            WriteOffOperationItems = new List<WriteOffOperationItem>();
        }

        ~WriteOffOperation()
        {
            // Runs only at finalization, after the object can no longer be reached, so clearing
            // the list has no visible effect.
            WriteOffOperationItems = null;
        }
    }
}
