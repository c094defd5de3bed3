/*
 * Holds one transfer order read back in full. It has header fields naming the cost centres it
 * moves from and to, document data, status and sale price type, and its lines are in
 * OrderOfTransferItems.
 */
using Microsoft.OpenApi.Any;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json.Nodes;

namespace OAWebAPI.Models;

public class OrderOfTransfer
{
    public string? Token { get; set; }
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
    /// Token and the line list start non-null, so code can read Token or append lines to a freshly
    /// built object without a null check.
    /// </summary>
    public OrderOfTransfer()
    {
        Token = "";
        OrderOfTransferItems = new List<OrderOfTransferItem>();
    }

    ~OrderOfTransfer()
    {
        OrderOfTransferItems = null;
    }

}
