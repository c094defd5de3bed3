/*
 * Carries a single inventory operation back to the client as plain get/set properties, with no
 * logic beyond creating the row list. Most references come in pairs of an OA_...ID key and a
 * readable text, such as OA_CostCentreID with CostCentreName or OA_CurrenciesID with Currency, so
 * both the key and the text are carried.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    /// <summary>
    /// An inventory operation as it is read by ID: the document's header and its rows.
    /// </summary>
    public class InventoryOperationListItem
    {
        /// <summary>
        /// The row list is created here, so a new item has an empty list rather than null until
        /// rows are added or the property is replaced.
        /// </summary>
        public InventoryOperationListItem()
        {
            InventoryOperationItems = new List<InventoryOperationItem>();
        }

        public int OA_TransactionsID { get; set; }
        public double Amount { get; set; }
        public string CorrespondentExpenseAccount { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public bool DocumentalConfirm { get; set; }
        public string DocumentComment { get; set; }
        public DateTime DocumentDate { get; set; }
        public int DocumentNumber { get; set; }
        public double Excise { get; set; }
        public string ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string ExpenseForWriteOffAccount { get; set; }
        public string IncomesAccountForSupply { get; set; }
        public string IncomesAccountForUntaxed { get; set; }
        public string IncomesAccountForZeroVAT { get; set; }
        public bool IsRateFixed { get; set; }
        public string NonOperatingProfitAccount { get; set; }
        /// <summary>
        /// Each account role has an ID here and a matching text property above. For example,
        /// OA_IncomesAccountForSupplyID pairs with IncomesAccountForSupply, and
        /// OA_PayableExciseAccountsID with PayableExciseAccount.
        /// </summary>
        public int OA_CorrespondentExpenseAccountID { get; set; }
        public int OA_CostCentreID { get; set; }
        public int OA_CurrenciesID { get; set; }
        public int OA_ExpenseAccountForFixedAssetWriteOffID { get; set; }
        public int OA_ExpenseForWriteOffAccountsID { get; set; }
        public int OA_IncomesAccountForSupplyID { get; set; }
        public int OA_IncomesAccountForUntaxedID { get; set; }
        public int OA_IncomesAccountForZeroVATID { get; set; }
        public int OA_NonOperatingProfitAccountID { get; set; }
        public int OA_ParentForResponsiblePersonsID { get; set; }
        public int OA_PayableExciseAccountsID { get; set; }
        public int OA_ProfitTaxPayableAccountID { get; set; }
        public int OA_SalePriceTypesID { get; set; }
        public int OA_StatusID { get; set; }
        public int OA_TransactionTypesID { get; set; }
        public DateTime OrderDate { get; set; }
        public string OrderNumber { get; set; }
        public int OwnerVATType { get; set; }
        public string ParentForResponsiblePerson { get; set; }
        public string PayableExciseAccount { get; set; }
        public string PayableVATAccount { get; set; }
        public string ProfitTaxPayableAccount { get; set; }
        public double ProfitTaxRate { get; set; }
        /// <summary>
        /// Rate and IsRateFixed are held as given; nothing in this class relates them to Currency
        /// or Amount.
        /// </summary>
        public double Rate { get; set; }
        public bool ReflectInformationInEntries { get; set; }
        public string Status { get; set; }
        public string SalePriceType { get; set; }
        /// <summary>
        /// These are the operation's rows. The public setter lets the whole list be replaced,
        /// including with null.
        /// </summary>
        public List<InventoryOperationItem> InventoryOperationItems { get; set; }
    }
}
