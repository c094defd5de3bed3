/*
 * Serves a POST that takes a logon token and a transaction ID, and returns that internal transfer
 * order as an OrderOfTransferListItem with one OrderOfTransferItem per line. LogOn.Connect opens
 * the database from the token first. OrdersOfTransfers.Get then loads the order through that open
 * database, and GetDataTableItems supplies the line table that is copied column by column into the
 * response. Every path closes and disposes the database before it returns. A failed logon, a
 * failed Get or any exception is turned into a 400 carrying the list built by Tools.CombineErrors.
 */
using Microsoft.AspNetCore.Mvc;
using System.Data;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using System.Data.SqlServerCe;
using System.Reflection.Metadata;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using OAWebAPI.Models;
using System.Data.SqlClient;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Returns one internal transfer order by its transaction ID with all its lines; it works like
    /// the customer order endpoint but carries from and to cost centres instead of buyer, receiver
    /// and VAT data.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetOrderOfTransferByIDController : ControllerBase
    {
        private readonly ILogger<GetOrderOfTransferByIDController> _logger;

        public GetOrderOfTransferByIDController(ILogger<GetOrderOfTransferByIDController> logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// Only Token and OA_TransactionsID are read from the Transaction body.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<OAWebAPI.Models.OrderOfTransferListItem>> PostOrderOfTransfer(OAWebAPI.Models.Transaction orderOfTransfer)
        {
            OA_BusinessObject.DataBase myDataBase;
            string Results;
            string sOutData = "";
            string sQuery = "";
            string sConnection = "";
            int j = 0;
            DateTime dTemp = new DateTime();
            List<Error> myErrors = new List<Error>();
            // The database object is created before the try, so the catch can record an error on
            // it and close it even when Connect itself throws.
            myDataBase = new OA_BusinessObject.DataBase();
            Tools myTools = new Tools();
            LogOn mylogon = new LogOn();

            try
            {
                // Connect fills myDataBase and sConnection through ref; sConnection is what each
                // failure path later hands to CombineErrors.
                if (mylogon.Connect(orderOfTransfer.Token, ref myDataBase, ref sConnection))
                {
                    OAWebAPI.Models.OrderOfTransferListItem myOrderOfTransferListItem;
                    OAWebAPI.Models.OrderOfTransferItem myOrderOfTransferItem;
                    // The order object exists only inside the connected branch, so the
                    // logon-failure branch has nothing to dispose but the database.
                    OA_BusinessObject.OrdersOfTransfers OrderOfTransfer = new OA_BusinessObject.OrdersOfTransfers();
                    // On a failed Get the errors are combined from the database before the order
                    // and database are released.
                    if (!OrderOfTransfer.Get(orderOfTransfer.OA_TransactionsID, myDataBase, false))
                    {
                        myErrors = myTools.CombineErrors(myDataBase, sConnection);
                        OrderOfTransfer.Dispose();
                        myDataBase.CloseDatabase();
                        myDataBase.Dispose();

                        return BadRequest(myErrors);
                    }

                    // Header values are copied exactly as the business object holds them; none of
                    // them passes through Tools.NullValue the way the line columns do.
                    myOrderOfTransferListItem = new OAWebAPI.Models.OrderOfTransferListItem();
                    myOrderOfTransferListItem.OA_TransactionsID = OrderOfTransfer.ID;
                    myOrderOfTransferListItem.Amount = OrderOfTransfer.Amount;
                    myOrderOfTransferListItem.CostCentreFrom = OrderOfTransfer.CostCentreFrom;
                    myOrderOfTransferListItem.CostCentreTo = OrderOfTransfer.CostCentreTo;
                    myOrderOfTransferListItem.DocumentComment = OrderOfTransfer.DocumentComment;
                    myOrderOfTransferListItem.DocumentDate = OrderOfTransfer.DocumentDate;
                    myOrderOfTransferListItem.DocumentNumber = OrderOfTransfer.DocumentNumber;
                    myOrderOfTransferListItem.OA_CostCentreID = OrderOfTransfer.OA_CostCentreID;
                    // The header holds both cost centre IDs: the source in OA_CostCentreID and the
                    // destination in ToOA_CostCentreID.
                    myOrderOfTransferListItem.ToOA_CostCentreID = OrderOfTransfer.ToOA_CostCentreID;
                    myOrderOfTransferListItem.OA_SalePriceTypesID = OrderOfTransfer.OA_SalePriceTypesID;
                    myOrderOfTransferListItem.OA_StatusID = OrderOfTransfer.OA_StatusID;
                    myOrderOfTransferListItem.OA_TransactionTypesID = OrderOfTransfer.OA_TransactionTypesID;
                    myOrderOfTransferListItem.ReflectInformationInEntries = OrderOfTransfer.ReflectInformationInEntries;
                    myOrderOfTransferListItem.SalePriceChangingLastReason = (int)OrderOfTransfer.SalePriceChangingLastReason;
                    myOrderOfTransferListItem.SalePriceType = OrderOfTransfer.SalePriceType;
                    myOrderOfTransferListItem.Status = OrderOfTransfer.Status;
                    DataTable dt1;
                    // Every column name read below must match this table exactly, spaces included,
                    // as in "Cost centre from"; a missing name makes the indexer throw and the
                    // whole request ends as a 400.
                    dt1 = OrderOfTransfer.GetDataTableItems();
                    // With no rows the loop is skipped and the header is returned with no lines
                    // added.
                    if (dt1.Rows.Count > 0)
                    {
                        for (j = 0; j < dt1.Rows.Count; j++)
                        {
                            // One model is built per row and appended in table row order;
                            // SequenceNumber is copied as a field and is not used to sort the
                            // lines.
                            myOrderOfTransferItem = new OAWebAPI.Models.OrderOfTransferItem();
                            // These two IDs are unboxed without a NULL guard; a NULL throws and
                            // the request ends in the catch as a 400.
                            myOrderOfTransferItem.OA_ManagerialEntriesID = (int)dt1.Rows[j]["OA_ManagerialEntriesID"];
                            myOrderOfTransferItem.OA_TransactionsID = (int)dt1.Rows[j]["OA_TransactionsID"];
                            // NullValue swaps a NULL for the text default before conversion: a
                            // NULL OA_ItemsID becomes "0" and Convert.ToInt32 gives 0. A value
                            // that is not numeric still makes Convert throw.
                            myOrderOfTransferItem.OA_ItemsID = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["OA_ItemsID"], "0"));
                            myOrderOfTransferItem.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["OA_StockUnitsID"], "0"));
                            myOrderOfTransferItem.Unit = Tools.NullValue(dt1.Rows[j]["Unit"], "");
                            myOrderOfTransferItem.Quantity = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["Quantity"], "0"));
                            myOrderOfTransferItem.ItemType = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["Item type"], "0"));
                            // Transfer lines carry OA_EntriesID, a column the customer order lines
                            // do not read.
                            myOrderOfTransferItem.OA_EntriesID = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["OA_EntriesID"], "0"));
                            myOrderOfTransferItem.Code = Tools.NullValue(dt1.Rows[j]["Code"], "");
                            myOrderOfTransferItem.Item = Tools.NullValue(dt1.Rows[j]["Item"], "");
                            myOrderOfTransferItem.ErrorPointer = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["ErrorPointer"], "0"));
                            myOrderOfTransferItem.Price = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["Price"], "0"));
                            myOrderOfTransferItem.Amount = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["Amount"], "0"));
                            myOrderOfTransferItem.OA_AccountsID = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["OA_AccountsID"], "0"));
                            myOrderOfTransferItem.RegisterParentAccount = Tools.NullValue(dt1.Rows[j]["Register parent account"], "");
                            myOrderOfTransferItem.QuantityInRegisterUnit = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["Quantity in register unit"], "0"));
                            // The default is the text "false" because Convert.ToBoolean parses
                            // that string, so a NULL flag comes back as false.
                            myOrderOfTransferItem.HasADoubleRegistrationUnit = Convert.ToBoolean(Tools.NullValue(dt1.Rows[j]["Has a double registration unit"], "false"));
                            myOrderOfTransferItem.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["OA_StockUnitsIDRegisterUnit"], "0"));
                            myOrderOfTransferItem.RegisterUnit = Tools.NullValue(dt1.Rows[j]["Register unit"], "");
                            myOrderOfTransferItem.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["OA_CostCentreID"], "0"));
                            myOrderOfTransferItem.CostCentreFrom = Tools.NullValue(dt1.Rows[j]["Cost centre from"], "");
                            // Each line has its own source and destination cost centre, read from
                            // its row and not taken from the header.
                            myOrderOfTransferItem.ToOA_CostCentreID = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["ToOA_CostCentreID"], "0"));
                            myOrderOfTransferItem.CostCentreTo = Tools.NullValue(dt1.Rows[j]["Cost centre to"], "");
                            myOrderOfTransferItem.SequenceNumber = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["SequenceNumber"], "0"));
                            // As with the other text columns, a NULL comment here becomes an
                            // empty string.
                            myOrderOfTransferItem.Comment = Tools.NullValue(dt1.Rows[j]["Comment"], "");
                            myOrderOfTransferListItem.OrderOfTransferItems.Add(myOrderOfTransferItem);

                        }
                    }

                    // The model holds only values copied above, so it is returned after the order
                    // and the database have been released.
                    OrderOfTransfer.Dispose();
                    myDataBase.CloseDatabase();
                    myDataBase.Dispose();
                    return myOrderOfTransferListItem;
                }
                else
                {
                    // Errors are gathered from the database object that Connect was working on,
                    // then it is closed and disposed.
                    myErrors = myTools.CombineErrors(myDataBase, sConnection);
                    myDataBase.CloseDatabase();
                    myDataBase.Dispose();
                    return BadRequest(myErrors);
                }
            }
            catch (Exception ex1)
            {
                // Any exception, including a failed cast while reading the lines, is recorded on
                // the database so it is returned in the error list.
                myTools.AddError(myDataBase, -1, ex1.Message, "", "",
              "GetOrderOfTransferByIDController", "PostOrderOfTransfer",
              "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
                // CombineErrors runs after AddError, so the exception message is returned
                // alongside any errors already recorded on the database.
                myErrors = myTools.CombineErrors(myDataBase, sConnection);
                myDataBase.CloseDatabase();
                myDataBase.Dispose();
                return BadRequest(myErrors);
            }
        }
    }
}
