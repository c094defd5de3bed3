/*
 * Defines purchase accept-operation shapes: row models for adding and updating goods lines, and a
 * full document response with its lines and invoice expense sharing rows. The row models carry no
 * Token, and every field in the add row is nullable. The update row adds a required
 * OA_ManagerialEntriesID key and a DeleteRow flag. The response class uses mostly non-nullable
 * values, sets its strings to empty and both lists to new empty lists in its constructor, and
 * clears the lists in its finalizer.
 */
using System.ComponentModel.DataAnnotations;

namespace OAWebAPI.Models
{
    /// <summary>
    /// Unit and cost centre appear both as text and as an id (Unit with OA_StockUnitsID, CostCentre
    /// with OA_CostCentreID). Nothing here requires either one or keeps the pair in agreement.
    /// </summary>
    public class AcceptOperationItemAdd
    {
        public string? Code { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string? Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public double? VATRate { get; set; }
        public double? VAT { get; set; }
        public double? ExciseRate { get; set; }
        public double? Excise { get; set; }
        /// <summary>
        /// Quantity and QuantityInRegisterUnit are independent fields. No conversion between them
        /// happens in this class.
        /// </summary>
        public double? QuantityInRegisterUnit { get; set; }
        public string? SupplierItemCode { get; set; }
        public string? SupplierItemName { get; set; }
        public string? SupplierItemUnit { get; set; }
        public bool? IsInvoiceExpense { get; set; }
        public int? OA_AccountsID { get; set; }
        public string? RegisterParentAccount { get; set; }
        public int? SupplierItemVATType { get; set; }
        public bool? FreeAccept { get; set; }
        public string? CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string? Comment { get; set; }
    }

    public class AcceptOperationItemUpdate
    {
        /// <summary>
        /// Non-nullable key of the row being changed. A request that leaves it out keeps 0.
        /// </summary>
        public int OA_ManagerialEntriesID { get; set; }
        /// <summary>
        /// Nullable, so leaving it out can be told apart from sending false.
        /// </summary>
        public bool? DeleteRow { get; set; }
        public string? Code { get; set; }
        public int? OA_ItemsID { get; set; }
        public double? Quantity { get; set; }
        public string? Unit { get; set; }
        public int? OA_StockUnitsID { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public double? VATRate { get; set; }
        public double? VAT { get; set; }
        public double? ExciseRate { get; set; }
        public double? Excise { get; set; }
        public double? QuantityInRegisterUnit { get; set; }
        public string? SupplierItemCode { get; set; }
        public string? SupplierItemName { get; set; }
        public string? SupplierItemUnit { get; set; }
        public bool? IsInvoiceExpense { get; set; }
        public int? OA_AccountsID { get; set; }
        public string? RegisterParentAccount { get; set; }
        public int? SupplierItemVATType { get; set; }
        public bool? FreeAccept { get; set; }
        public string? CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public string? Comment { get; set; }
    }

    /// <summary>
    /// Response shape for one accept document. Most ids, amounts and flags are non-nullable, so
    /// values never filled read as 0 or false. Only DocumentDate and DueDate can be null among the
    /// non-string fields.
    /// </summary>
    public class AcceptOperationListItem
    {
        public int OA_TransactionsID { get; set; }
        public double Amount { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public int DebitorCreditorVATType { get; set; }
        public bool DocumentalConfirm { get; set; }
        public string DocumentComment { get; set; }
        public DateTime? DocumentDate { get; set; }
        public int DocumentNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public double Excise { get; set; }
        public string IncomesAccountForFreeAccept { get; set; }
        public bool IsRateFixed { get; set; }
        public int OA_CostCentreID { get; set; }
        public int OA_CurrenciesID { get; set; }
        public int OA_IncomesAccountForFreeAcceptID { get; set; }
        public int OA_ParentAccountForSellerID { get; set; }
        public int OA_PayedExciseAccountID { get; set; }
        public int OA_PayedVATAccountID { get; set; }
        public int OA_StatusID { get; set; }
        public int OA_TransactionTypesID { get; set; }
        public int OwnerVATType { get; set; }
        public double Rate { get; set; }
        public string Receiver { get; set; }
        public string ReceiverAddress { get; set; }
        public int ReceiverAddressesID { get; set; }
        public double RedistributableInvoiceExpense { get; set; }
        public bool ReflectInformationInEntries { get; set; }
        public int RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public int RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public int SalePriceChangingLastReason { get; set; }
        public string SellerCode { get; set; }
        public int SellerID { get; set; }
        public string SellerName { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public int SupplierAddressID { get; set; }
        public string SupplierCode { get; set; }
        public int SupplierID { get; set; }
        public string SupplierName { get; set; }
        public double VAT { get; set; }
        /// <summary>
        /// Both lists start empty from the constructor, so a document without lines or expense
        /// sharing rows returns empty lists rather than null.
        /// </summary>
        public List<AcceptOperationItem> AcceptOperationItems { get; set; }
        public List<AcceptOperationInvoiceExpensesSharingItem> AcceptOperationInvoiceExpensesSharingItems { get; set; }

        public AcceptOperationListItem()
        {
            CostCentreName = "";
            Currency = "";
            DocumentComment = "";
            IncomesAccountForFreeAccept = "";
            Receiver = "";
            ReceiverAddress = "";
            RS_TaxDocument_Number = "";
            RS_VAT_Number = "";
            RS_Waybill_Number = "";
            SellerCode = "";
            SellerName = "";
            Status = "";
            SupplierAddress = "";
            SupplierCode = "";
            SupplierName = "";
            AcceptOperationItems = new List<AcceptOperationItem>();
            AcceptOperationInvoiceExpensesSharingItems = new List<AcceptOperationInvoiceExpensesSharingItem>();
        }

        /// <summary>
        /// Finalizer that sets both lists to null when the garbage collector finalizes the
        /// instance.
        /// </summary>
        ~AcceptOperationListItem()
        {
            AcceptOperationItems = null;
            AcceptOperationInvoiceExpensesSharingItems = null;
        }
    }
}
