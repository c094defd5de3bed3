/*
 * Defines JSON bodies for accept operations: a full record, separate add, update and delete
 * request shapes, and row types for goods items and invoice-expense sharing items. The add shape
 * has no transaction id, while update and delete carry OA_TransactionsID. Update also adds
 * ClearItems, ClearInvExpenses and a per-row DeleteRow. Most members are nullable, so an absent
 * JSON property stays null and can be told apart from zero or false. Constructors give Token an
 * empty string and each list an empty instance, so a body that omits them still yields non-null
 * collections.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    /// <summary>
    /// Carries both ID and text forms of references such as currency, cost centre, status and
    /// accounts; nothing here ties an ID to its text, so the two can disagree.
    /// </summary>
    public class AcceptOperation
    {

        public string Token { get; set; }
        /// <summary>
        /// Non-nullable, so a body without this property deserializes to 0.
        /// </summary>
        public int OA_TransactionsID { get; set; }
        /// <summary>
        /// Rows use AcceptOperationItemAdd, the same type AcceptOperationAdd uses.
        /// </summary>
        public List<AcceptOperationItemAdd> AcceptOperationItems { get; set; }

        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Nullable like the other flags here: null means not supplied, which is distinct from
        /// false.
        /// </summary>
        public bool? DocumentalConfirm { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public string IncomesAccountForFreeAccept { get; set; }
        public bool? IsRateFixed { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_IncomesAccountForFreeAcceptID { get; set; }
        public int? OA_ParentAccountForSellerID { get; set; }
        public int? OA_PayedExciseAccountID { get; set; }
        public int? OA_PayedVATAccountID { get; set; }
        public int? OA_StatusID { get; set; }
        public string ParentAccountForSeller { get; set; }
        public string PayedExciseAccount { get; set; }
        public string PayedVATAccount { get; set; }
        /// <summary>
        /// Rates and amounts throughout these models are double, not decimal.
        /// </summary>
        public double? Rate { get; set; }
        public string Receiver { get; set; }
        public string ReceiverAddress { get; set; }
        public int? ReceiverAddressesID { get; set; }
        /// <summary>
        /// Unlike most numeric members this is not nullable, so it reads 0 when absent and cannot
        /// signal that no value was sent.
        /// </summary>
        public double RedistributableInvoiceExpense { get; set; }
        public int? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string SellerCode { get; set; }
        public int? SellerID { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public int? SupplierAddressID { get; set; }
        public string SupplierCode { get; set; }
        public int? SupplierID { get; set; }
        /// <summary>
        /// Full-form sharing rows carry descriptive fields that the add and update row types leave
        /// out.
        /// </summary>
        public List<AcceptOperationInvoiceExpensesSharingItem> AcceptOperationInvoiceExpensesSharingItems { get; set; }
       

        public AcceptOperation()
        {
            // An absent Token keeps this empty string, but an explicit JSON null still overwrites
            // it.
            Token = "";

            AcceptOperationItems = new List<AcceptOperationItemAdd>();
            AcceptOperationInvoiceExpensesSharingItems = new List<AcceptOperationInvoiceExpensesSharingItem>();
        }

        ~AcceptOperation()
        {
            AcceptOperationItems = null;
            AcceptOperationInvoiceExpensesSharingItems = null;
        }
      

    }

    /// <summary>
    /// Same header fields as AcceptOperation except OA_TransactionsID, DocumentalConfirm, Receiver
    /// and RedistributableInvoiceExpense, with CreateAccountingEntries added.
    /// </summary>
    public class AcceptOperationAdd
    {

        public string Token { get; set; }
        public List<AcceptOperationItemAdd> AcceptOperationItems { get; set; }

        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public string IncomesAccountForFreeAccept { get; set; }
        public bool? IsRateFixed { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_IncomesAccountForFreeAcceptID { get; set; }
        public int? OA_ParentAccountForSellerID { get; set; }
        public int? OA_PayedExciseAccountID { get; set; }
        public int? OA_PayedVATAccountID { get; set; }
        public int? OA_StatusID { get; set; }
        public string ParentAccountForSeller { get; set; }
        public string PayedExciseAccount { get; set; }
        public string PayedVATAccount { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public int? ReceiverAddressesID { get; set; }
        public int? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string SellerCode { get; set; }
        public int? SellerID { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public int? SupplierAddressID { get; set; }
        public string SupplierCode { get; set; }
        public int? SupplierID { get; set; }
        /// <summary>
        /// Appears only in the add and update shapes.
        /// </summary>
        public bool? CreateAccountingEntries { get; set; }
        /// <summary>
        /// Each sharing row here holds only an entry id, an amount and a sequence number.
        /// </summary>
        public List<AcceptOperationInvoiceExpensesSharingItemAdd> AcceptOperationInvoiceExpensesSharingItems { get; set; }


        public AcceptOperationAdd()
        {
            Token = "";

            AcceptOperationItems = new List<AcceptOperationItemAdd>();
            AcceptOperationInvoiceExpensesSharingItems = new List<AcceptOperationInvoiceExpensesSharingItemAdd>();
        }

        ~AcceptOperationAdd()
        {
            AcceptOperationItems = null;
            AcceptOperationInvoiceExpensesSharingItems = null;
        }


    }

    /// <summary>
    /// AcceptOperationAdd's fields plus OA_TransactionsID, ClearItems and ClearInvExpenses, with
    /// item and sharing lists of their own Update types.
    /// </summary>
    public class AcceptOperationUpdate
    {

        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }
        public List<AcceptOperationItemUpdate> AcceptOperationItems { get; set; }

        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public string IncomesAccountForFreeAccept { get; set; }
        public bool? IsRateFixed { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_IncomesAccountForFreeAcceptID { get; set; }
        public int? OA_ParentAccountForSellerID { get; set; }
        public int? OA_PayedExciseAccountID { get; set; }
        public int? OA_PayedVATAccountID { get; set; }
        public int? OA_StatusID { get; set; }
        public string ParentAccountForSeller { get; set; }
        public string PayedExciseAccount { get; set; }
        public string PayedVATAccount { get; set; }
        public double? Rate { get; set; }
        public string ReceiverAddress { get; set; }
        public int? ReceiverAddressesID { get; set; }
        public int? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string SellerCode { get; set; }
        public int? SellerID { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public int? SupplierAddressID { get; set; }
        public string SupplierCode { get; set; }
        public int? SupplierID { get; set; }
        public bool? CreateAccountingEntries { get; set; }
        /// <summary>
        /// One nullable flag for each list, so null, false and true can be sent separately for
        /// items and for sharing rows.
        /// </summary>
        public bool? ClearItems { get; set; }
        public bool? ClearInvExpenses { get; set; }
        /// <summary>
        /// Each row can carry OA_InvoiceExpensesItemsID and DeleteRow alongside the add row's
        /// values.
        /// </summary>
        public List<AcceptOperationInvoiceExpensesSharingItemUpdate> AcceptOperationInvoiceExpensesSharingItems { get; set; }

        public AcceptOperationUpdate()
        {
            Token = "";

            AcceptOperationItems = new List<AcceptOperationItemUpdate>();
            AcceptOperationInvoiceExpensesSharingItems = new List<AcceptOperationInvoiceExpensesSharingItemUpdate>();
        }

        ~AcceptOperationUpdate()
        {
            AcceptOperationItems = null;
            AcceptOperationInvoiceExpensesSharingItems = null;
        }


    }

    /// <summary>
    /// Holds only the token and the transaction id. The empty constructor leaves Token null, unlike
    /// the other request shapes.
    /// </summary>
    public class AcceptOperationDelete
    {

        public string Token { get; set; }
        public int OA_TransactionsID { get; set; }



        public AcceptOperationDelete()
        {
              
        }

        
    }

    /// <summary>
    /// Every member is nullable. The row holds ids for the transaction, related transaction, entry,
    /// account, item, units and cost centre, plus invoice figures.
    /// </summary>
    public class AcceptOperationInvoiceExpensesSharingItem
    {
        public int? OA_InvoiceExpensesItemsID{ get; set; }
        public int? OA_TransactionsID { get; set; }
        public int? Related_OA_TransactionsID { get; set; }
        public int? OA_EntriesID{ get; set; }
        public int? OA_AccountsID{ get; set; }
        public int? OA_StockUnitsID { get; set; }
        public int? OA_ItemsID { get; set; }
        public string Code { get; set; }
        public string Item { get; set; }
        public int? ItemType { get; set; }
        public string Unit { get; set; }
        public double? ExpenseAmount { get; set; }
        public int? OA_ParentAccountsID { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public double? InvoiceQuantity { get; set; }
        public double? InvoiceAmount { get; set; }
        public int? OA_InvoiceCurrenciesID { get; set; }
        public string InvoiceCurrency { get; set; }
        public double? InvoiceEquivalent { get; set; }
        public double? InvoiceEquivalent2 { get; set; }
        /// <summary>
        /// JSON bodies must use the property name InvoceStock exactly as declared to fill this
        /// member.
        /// </summary>
        public double? InvoceStock { get; set; }
        public int? OA_InvoiceStockUnitsID { get; set; }
        public string InvoiceUnit { get; set; }
        public int? ManagerialEntrySequenceNumber { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string CostCentre { get; set; }







    }


    /// <summary>
    /// Minimal row for creation: the entry id, ExpenseAmount and ManagerialEntrySequenceNumber
    /// only.
    /// </summary>
    public class AcceptOperationInvoiceExpensesSharingItemAdd
    {
       
        public int? OA_EntriesID { get; set; }
        public double? ExpenseAmount { get; set; }
        public int? ManagerialEntrySequenceNumber { get; set; }



    }
    /// <summary>
    /// Adds OA_InvoiceExpensesItemsID and DeleteRow to the three values of the add row.
    /// </summary>
    public class AcceptOperationInvoiceExpensesSharingItemUpdate
    {
        public int? OA_InvoiceExpensesItemsID { get; set; }
        public bool? DeleteRow{ get; set; }
        public int? OA_EntriesID { get; set; }
        public double? ExpenseAmount { get; set; }
        public int? ManagerialEntrySequenceNumber { get; set; }
    }
    /// <summary>
    /// Item row with quantities, price, amount and VAT and excise figures. OA_ManagerialEntriesID
    /// is its only non-nullable member, so it is 0 when absent.
    /// </summary>
    public class AcceptOperationItem
    {
        public int OA_ManagerialEntriesID { get; set; }
        public int? OA_TransactionsID { get; set; }
        public string Code { get; set; }
        public string Item { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public double? VATRate { get; set; }
        public double? VAT { get; set; }
        public double? ExciseRate { get; set; }
        public double? Excise { get; set; }
        /// <summary>
        /// Held separately from Quantity; nothing in this class converts one into the other.
        /// </summary>
        public double? QuantityInRegisterUnit { get; set; }
        public int? OA_EntriesID { get; set; }
        public string SupplierItemCode { get; set; }
        public string SupplierItemName { get; set; }
        public string SupplierItemUnit { get; set; }
        public bool? IsInvoiceExpense { get; set; }
        public int? OA_AccountsID { get; set; }
        public string RegisterParentAccount { get; set; }
        public int? ItemType { get; set; }
        public int? ItemVATType { get; set; }
        public int? SupplierItemVATType { get; set; }
        public bool? FreeAccept { get; set; }
        /// <summary>
        /// With OA_StockUnitsIDRegisterUnit and RegisterUnit, a row can carry a second unit
        /// reference beside Unit and OA_StockUnitsID.
        /// </summary>
        public bool? HasADoubleRegistrationUnit { get; set; }
        public int? OA_StockUnitsIDRegisterUnit { get; set; }
        public string RegisterUnit { get; set; }
        public string CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? SequenceNumber { get; set; }
        public string Comment { get; set; }




    }
}
