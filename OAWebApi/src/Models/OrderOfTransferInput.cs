/*
 * Defines the request bodies for transfer orders: a general input, and one each for adding,
 * updating and deleting. Each carries Token beside the order data. The add form has no
 * OA_TransactionsID, while the update and delete forms carry it to name an existing order. Line
 * lists use a separate type per operation, so added lines carry no row ID and updated lines can
 * name an existing row.
 */
using System;
using System.Collections.Generic;

namespace OAWebAPI.Models;

public class OrderOfTransferInput
{
    public string Token { get; set; }
    public int OA_TransactionsID { get; set; }
    public string? CostCentreFrom { get; set; }
    public string? CostCentreTo { get; set; }
    public string? DocumentComment { get; set; }
    public DateTime? DocumentDate { get; set; }
    /// <summary>
    /// DocumentNumber is a string here, but OrderOfTransfer and OrderOfTransferListItem hold it as
    /// int?, so a value must be converted when it moves between them.
    /// </summary>
    public string? DocumentNumber { get; set; }
    public int? OA_CostCentreID { get; set; }
    public int? OA_SalePriceTypesID { get; set; }
    public int? OA_StatusID { get; set; }
    public string? SalePriceType { get; set; }
    public string? Status { get; set; }
    public int? ToOA_CostCentreID { get; set; }
    public List<OrderOfTransferItem> OrderOfTransferItems { get; set; }

    public OrderOfTransferInput()
    {
        Token = "";
        OrderOfTransferItems = new List<OrderOfTransferItem>();
    }

    ~OrderOfTransferInput()
    {
        OrderOfTransferItems = null;
    }

}

public class OrderOfTransferInputAdd
{
    public string Token { get; set; }
    public string? CostCentreFrom { get; set; }
    public string? CostCentreTo { get; set; }
    public string? DocumentComment { get; set; }
    public DateTime? DocumentDate { get; set; }
    public string? DocumentNumber { get; set; }
    public int? OA_CostCentreID { get; set; }
    public int? OA_SalePriceTypesID { get; set; }
    public int? OA_StatusID { get; set; }
    public string? SalePriceType { get; set; }
    public string? Status { get; set; }
    public int? ToOA_CostCentreID { get; set; }
    /// <summary>
    /// The add form's lines are OrderOfTransferItemAdd, which lacks the row ID and the fields that
    /// only the full line type has.
    /// </summary>
    public List<OrderOfTransferItemAdd> OrderOfTransferItems { get; set; }

    public OrderOfTransferInputAdd()
    {
        Token = "";
        OrderOfTransferItems = new List<OrderOfTransferItemAdd>();
    }

    ~OrderOfTransferInputAdd()
    {
        OrderOfTransferItems = null;
    }

}

public class OrderOfTransferInputUpdate
{
    public string Token { get; set; }
    public int OA_TransactionsID { get; set; }
    public string? CostCentreFrom { get; set; }
    public string? CostCentreTo { get; set; }
    public string? DocumentComment { get; set; }
    public DateTime? DocumentDate { get; set; }
    public string? DocumentNumber { get; set; }
    public int? OA_CostCentreID { get; set; }
    public int? OA_SalePriceTypesID { get; set; }
    public int? OA_StatusID { get; set; }
    public string? SalePriceType { get; set; }
    public string? Status { get; set; }
    public int? ToOA_CostCentreID { get; set; }
    /// <summary>
    /// ClearItems appears only on the update form. As a nullable bool it has three states, so an
    /// omitted value stays null, which differs from an explicit false.
    /// </summary>
    public bool? ClearItems { get; set; }
    public List<OrderOfTransferItemUpdate> OrderOfTransferItems { get; set; }

    public OrderOfTransferInputUpdate()
    {
        Token = "";
        OrderOfTransferItems = new List<OrderOfTransferItemUpdate>();
    }

    ~OrderOfTransferInputUpdate()
    {
        OrderOfTransferItems = null;
    }

}

/// <summary>
/// Needs only Token and the order ID, and builds no line list.
/// </summary>
public class OrderOfTransferInputDelete
{
    public string Token { get; set; }
    public int OA_TransactionsID { get; set; }
}
