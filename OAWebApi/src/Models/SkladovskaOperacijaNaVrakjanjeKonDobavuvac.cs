/*
 * Models a return of goods to a supplier as a header with a list of line items.
 * ReturnToSupplierListItem is the header: document data, supplier and seller, accounts, VAT and
 * excise totals, and ReturnToSupplierItems, a list its constructor creates empty.
 * ReturnToSupplierItem is a full line, keyed by OA_ManagerialEntriesID and carrying
 * OA_TransactionsID, the same id field the header has. ReturnToSupplierItemAdd is a new line
 * without ids of its own. ReturnToSupplierItemUpdate names an existing line by
 * OA_ManagerialEntriesID and carries a DeleteRow flag.
 */
using System.Collections.Generic;

namespace OAWebAPI.Models
{
    /// <summary>
    /// Beyond every field of ReturnToSupplierItemAdd, this line also carries
    /// OA_ManagerialEntriesID, OA_TransactionsID, Item, SequenceNumber, OA_EntriesID, ErrorPointer,
    /// ItemType, ItemVATType, HasADoubleRegistrationUnit, OA_StockUnitsIDRegisterUnit and
    /// RegisterUnit.
    /// </summary>
    public class ReturnToSupplierItem
    {
        /// <summary>
        /// OA_ManagerialEntriesID is the only non-nullable field of the line, so it reads 0 when
        /// unset; every other number and flag here is nullable and every string starts null.
        /// </summary>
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
        public double? QuantityInRegisterUnit { get; set; }
        public string SupplierItemCode { get; set; }
        public string SupplierItemName { get; set; }
        public string SupplierItemUnit { get; set; }
        public int? SequenceNumber { get; set; }
        public int? OA_EntriesID { get; set; }
        public int? OA_AccountsID { get; set; }
        public string RegisterParentAccount { get; set; }
        public int? ErrorPointer { get; set; }
        public int? ItemType { get; set; }
        public int? ItemVATType { get; set; }
        public int? SupplierItemVATType { get; set; }
        public bool? HasADoubleRegistrationUnit { get; set; }
        public int? OA_StockUnitsIDRegisterUnit { get; set; }
        public string RegisterUnit { get; set; }
        public string CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_AccountsIDExpenseAccount { get; set; }
        public string ItemWriteOffExpenseAccount { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// Carries the fields for a new line, with no line ids and none of Item, ItemType, ItemVATType,
    /// SequenceNumber or the register unit fields. There is no constructor, so every field, all
    /// strings or nullable values, starts null.
    /// </summary>
    public class ReturnToSupplierItemAdd 
    {
        public string Code { get; set; }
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
        public double? QuantityInRegisterUnit { get; set; }
        public string SupplierItemCode { get; set; }
        public string SupplierItemName { get; set; }
        public string SupplierItemUnit { get; set; }
        public int? OA_AccountsID { get; set; }
        public string RegisterParentAccount { get; set; }
        public int? SupplierItemVATType { get; set; }
        public string CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_AccountsIDExpenseAccount { get; set; }
        public string ItemWriteOffExpenseAccount { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// Carries the same fields as ReturnToSupplierItemAdd plus two more: the non-nullable
    /// OA_ManagerialEntriesID that names the line and the nullable DeleteRow flag.
    /// </summary>
    public class ReturnToSupplierItemUpdate
    {
        public int OA_ManagerialEntriesID { get; set; }
        /// <summary>
        /// DeleteRow is bool?, so it can be left null, distinct from false.
        /// </summary>
        public bool? DeleteRow { get; set; }
        public string Code { get; set; }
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
        public double? QuantityInRegisterUnit { get; set; }
        public string SupplierItemCode { get; set; }
        public string SupplierItemName { get; set; }
        public string SupplierItemUnit { get; set; }
        public int? OA_AccountsID { get; set; }
        public string RegisterParentAccount { get; set; }
        public int? SupplierItemVATType { get; set; }
        public string CostCentre { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_AccountsIDExpenseAccount { get; set; }
        public string ItemWriteOffExpenseAccount { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// The header mixes non-nullable fields (OA_TransactionsID, Excise, OwnerVATType and VAT),
    /// which read 0 when unset, with nullable ones that stay null.
    /// </summary>
    public class ReturnToSupplierListItem
    {
        public int OA_TransactionsID { get; set; }
        public double? Amount { get; set; }
        public string CostCentreName { get; set; }
        public string Currency { get; set; }
        public int? DebitorCreditorVATType { get; set; }
        public bool? DocumentalConfirm { get; set; }
        public string DocumentComment { get; set; }
        public System.DateTime? DocumentDate { get; set; }
        public int? DocumentNumber { get; set; }
        public System.DateTime? DueDate { get; set; }
        /// <summary>
        /// Excise and VAT are plain doubles while Amount is nullable, so a header with no totals
        /// set gives 0 for Excise and VAT but null for Amount.
        /// </summary>
        public double Excise { get; set; }
        public string ExpenseAccountForFixedAssetWriteOff { get; set; }
        public string ExpenseForWriteOffAccount { get; set; }
        public bool? IsRateFixed { get; set; }
        public int? OA_CostCentreID { get; set; }
        public int? OA_CurrenciesID { get; set; }
        public int? OA_ExpenseAccountForFixedAssetWriteOffID { get; set; }
        public int? OA_ExpenseForWriteOffAccountsID { get; set; }
        public int? OA_ParentAccountOfSupplierID { get; set; }
        public int? OA_PayedExciseAccountsID { get; set; }
        public int? OA_PayedVATAccountID { get; set; }
        public int? OA_PurchasedItemReturnAccountID { get; set; }
        public int? OA_StatusID { get; set; }
        public int? OA_TransactionTypesID { get; set; }
        public int OwnerVATType { get; set; }
        public string PayedExciseAccount { get; set; }
        public double? Rate { get; set; }
        public string Receiver { get; set; }
        public string ReceiverAddress { get; set; }
        public int? ReceiverAddressesID { get; set; }
        public bool? ReflectInformationInEntries { get; set; }
        /// <summary>
        /// RS_TaxDocument, RS_VAT and RS_Waybill each come as a nullable id with a matching number
        /// string.
        /// </summary>
        public int? RS_TaxDocument_ID { get; set; }
        public string RS_TaxDocument_Number { get; set; }
        public int? RS_VAT_ID { get; set; }
        public string RS_VAT_Number { get; set; }
        public int? RS_Waybill_ID { get; set; }
        public string RS_Waybill_Number { get; set; }
        public string SellerCode { get; set; }
        public int? SellerID { get; set; }
        public string SellerName { get; set; }
        public string Status { get; set; }
        public string SupplierAddress { get; set; }
        public int? SupplierAddressID { get; set; }
        public string SupplierCode { get; set; }
        public int? SupplierID { get; set; }
        public string SupplierName { get; set; }
        public double VAT { get; set; }
        public List<ReturnToSupplierItem> ReturnToSupplierItems { get; set; }

        /// <summary>
        /// Creating the list here lets callers add lines to ReturnToSupplierItems without a null
        /// check; a new header starts with zero lines.
        /// </summary>
        public ReturnToSupplierListItem()
        {
            ReturnToSupplierItems = new List<ReturnToSupplierItem>();
        }

        ~ReturnToSupplierListItem()
        {
            ReturnToSupplierItems = null;
        }
    }
}
