/*
 * Holds one transfer order as a row in a list, with the same header fields as OrderOfTransfer but
 * no Token.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models;

public class OrderOfTransferListItem
{
    /// <summary>
    /// OA_TransactionsID is the only non-nullable field and reads 0 until set.
    /// </summary>
    public int OA_TransactionsID { get; set; }

    public double? Amount { get; set; }
    public string? CostCentreFrom { get; set; }
    public string? CostCentreTo { get; set; }
    public string? DocumentComment { get; set; }
    public DateTime? DocumentDate { get; set; }
    public int? DocumentNumber { get; set; }
    public int? OA_CostCentreID { get; set; }
    public int? OA_SalePriceTypesID { get; set; }
    public int? OA_StatusID { get; set; }
    public int? OA_TransactionTypesID { get; set; }
    public bool? ReflectInformationInEntries { get; set; }
    public int? SalePriceChangingLastReason { get; set; }
    public string? SalePriceType { get; set; }
    public string? Status { get; set; }
    public int? ToOA_CostCentreID { get; set; }

    public List<OrderOfTransferItem> OrderOfTransferItems { get; set; }

    /// <summary>
    /// The constructor starts OrderOfTransferItems as an empty list, so a row with no lines reports
    /// zero items instead of null.
    /// </summary>
    public OrderOfTransferListItem()
    {
        OrderOfTransferItems = new List<OrderOfTransferItem>();
    }

    ~OrderOfTransferListItem()
    {
        OrderOfTransferItems = null;
    }
}
