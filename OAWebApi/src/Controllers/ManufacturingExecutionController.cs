/*
 * Records, changes and deletes a manufacturing execution together with its BOM of consumed
 * materials, and posts the resulting transaction. POST and PUT map the request onto an
 * OA_BusinessObject.ManufacturingExecution and replace its BOM table with the request rows. They
 * then save the record and call CreateTransaction inside one database transaction opened through
 * OA_BusinessObject.Tools, and commit only when both steps succeed. DELETE removes the record by
 * OA_TransactionsID without that transaction. The string filled by LogOn.Connect is later passed
 * to CombineErrors; every failure returns the combined errors with 400, and success returns the
 * record's ID and ID field name with 200.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic;
using System.Threading.Tasks;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using Microsoft.AspNetCore.Http.HttpResults;
using OAWebAPI.Models;
using System.Data;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Newtonsoft.Json;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Routed at api/ManufacturingExecution; POST, PUT and DELETE on that path choose the action,
    /// which is listed under Manufacturing in the API description.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class ManufacturingExecutionController : ControllerBase
    {
        private readonly ILogger<ManufacturingExecutionController> _logger;
        /// <summary>
        /// The logger is supplied by ASP.NET Core dependency injection and kept in _logger.
        /// </summary>
        public ManufacturingExecutionController(ILogger<ManufacturingExecutionController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult> PostManufacturingExecution(ManufacturingExecutionInput manufacturingExecution )
        {
            DataBase DB;
            string Username = "", Password = "", sToken = "", Message = "", sAction = "";
            DateTime dTokenExpirationDate, dManufacturingDate = DateTime.MinValue;
            OA_BusinessObject.ManufacturingExecution manufacturingExecutionBO;
            OAWebAPI.Models.ReturnID returnID = new OAWebAPI.Models.ReturnID();
            List<OAWebAPI.Models.Error> lErrors = new List<OAWebAPI.Models.Error>();

            // DB is created before the try so the catch and the shared tail can record errors on
            // it, roll back and close it on every path.
            DB = new DataBase();
            OAWebAPI.Controllers.Tools tTools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn tLogOn = new OAWebAPI.Controllers.LogOn();
            // This business-layer Tools issues the begin, commit and rollback calls, while tTools
            // records and combines errors.
            OA_BusinessObject.Tools BO_Tools = new OA_BusinessObject.Tools();
            bool bResult;
            DataRow drRow;
            // Missing IDs stay 0, so AddNew always receives four ints; for example, a request with
            // only OA_ManufacturingDesignID = 7 calls AddNew(DB, 0, 0, 7, 0).
            int iOrderId = 0, iCostCentreId = 0, iDesignId = 0, iPlanningId = 0;

            try
            {
                // Message is passed by reference here and the same string goes to CombineErrors on
                // every error path; a rejected token skips straight to the tail.
                if (tLogOn.Connect(manufacturingExecution.Token, ref DB, ref Message))
                {
                    manufacturingExecutionBO = new OA_BusinessObject.ManufacturingExecution();

                    if (manufacturingExecution.OA_ManufacturingExecutionOrderID.HasValue)
                    {
                        iOrderId = manufacturingExecution.OA_ManufacturingExecutionOrderID.Value;
                    }

                    if (manufacturingExecution.OA_CostCentreID.HasValue)
                    {
                        iCostCentreId = manufacturingExecution.OA_CostCentreID.Value;
                    }

                    if (manufacturingExecution.OA_ManufacturingDesignID.HasValue)
                    {
                        iDesignId = manufacturingExecution.OA_ManufacturingDesignID.Value;
                    }

                    if (manufacturingExecution.OA_ManufacturingPlanningID.HasValue)
                    {
                        iPlanningId = manufacturingExecution.OA_ManufacturingPlanningID.Value;
                    }

                    // The order, cost centre, design and planning IDs go in through AddNew and are
                    // not set again below; the order ID is also kept in iOrderId for
                    // CreateTransaction.
                    manufacturingExecutionBO.AddNew(DB, iOrderId, iCostCentreId, iDesignId, iPlanningId);

                    // Each optional field is copied only when the request sends it; absent ones
                    // keep what AddNew set.
                    if (manufacturingExecution.Comment != null)
                    {
                        manufacturingExecutionBO.Comment = manufacturingExecution.Comment;
                    }

                    if (manufacturingExecution.CostCentreName != null)
                    {
                        manufacturingExecutionBO.CostCentreName = manufacturingExecution.CostCentreName;
                    }

                    if (manufacturingExecution.Date.HasValue)
                    {
                        manufacturingExecutionBO.Date = manufacturingExecution.Date.Value;
                    }

                    if (manufacturingExecution.OA_ItemsID.HasValue)
                    {
                        manufacturingExecutionBO.OA_ItemsID = manufacturingExecution.OA_ItemsID.Value;
                    }

                    if(manufacturingExecution.OA_ManufacturingPlanningOrderID.HasValue)
                    {
                        manufacturingExecutionBO.OA_ManufacturingPlanningOrderID = manufacturingExecution.OA_ManufacturingPlanningOrderID.Value;
                    }

                    if (manufacturingExecution.OA_StockUnitsID.HasValue)
                    {
                        manufacturingExecutionBO.OA_StockUnitsID = manufacturingExecution.OA_StockUnitsID.Value;
                    }

                    if (manufacturingExecution.OA_TransactionTypesID.HasValue)
                    {
                        manufacturingExecutionBO.OA_TransactionTypesID = manufacturingExecution.OA_TransactionTypesID.Value;
                    }

                    if (manufacturingExecution.ProducedQuantity.HasValue)
                    {
                        // ProducedQuantity is cast to double before it is assigned to the business
                        // object.
                        manufacturingExecutionBO.ProducedQuantity = (double)manufacturingExecution.ProducedQuantity.Value;
                    }

                    if (manufacturingExecution.Unit != null)
                    {
                        manufacturingExecutionBO.Unit = manufacturingExecution.Unit;
                    }

                    // The BOM DataTable belongs to the business object, so the rows added here are
                    // what Update saves. Clear discards any existing rows, and an empty list saves
                    // no BOM rows. A null list throws on Count and ends in the catch.
                    DataTable MITable = manufacturingExecutionBO.GetDataTableManufacturingExecutionBOM();
                    MITable.Clear();

                    if(manufacturingExecution.ManufacturingExecutionBOMTable.Count > 0)
                    {
                        for(int i = 0; i < manufacturingExecution.ManufacturingExecutionBOMTable.Count; i++)
                        {
                            // Each row starts from NewRow and carries the table's column defaults;
                            // a null member leaves its column at that default.
                            drRow = MITable.NewRow();

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_ManagerialEntriesID.HasValue)
                            {
                                // A nullable with a value is stored as its underlying value.
                                // Column names with spaces, such as Used quantity and Material
                                // parent account, must match the table exactly, or the indexer
                                // throws into the catch.
                                drRow["OA_ManagerialEntriesID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_ManagerialEntriesID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_TransactionsID.HasValue)
                            {
                                drRow["OA_TransactionsID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_TransactionsID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_ItemsID.HasValue)
                            {
                                drRow["OA_ItemsID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_ItemsID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_StockUnitsID.HasValue)
                            {
                                drRow["OA_StockUnitsID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_StockUnitsID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_CostCentreID.HasValue)
                            {
                                drRow["OA_CostCentreID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_CostCentreID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].Code != null)
                            {
                                drRow["Code"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].Code;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].Unit != null)
                            {
                                drRow["Unit"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].Unit;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].CostCentreName != null)
                            {
                                drRow["Cost centre name"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].CostCentreName;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].ItemType.HasValue)
                            {
                                drRow["Item type"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].ItemType;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].MaterialName != null)
                            {
                                drRow["Material name"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].MaterialName;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].UsedQuantity.HasValue)
                            {
                                drRow["Used quantity"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].UsedQuantity;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].QuantityForOneProduct.HasValue)
                            {
                                drRow["Quantity for one product"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].QuantityForOneProduct;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_CostDriverID.HasValue)
                            {
                                drRow["OA_CostDriverID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_CostDriverID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].CostDriver != null)
                            {
                                drRow["Cost driver"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].CostDriver;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].MaterialOA_AccountsID.HasValue)
                            {
                                drRow["MaterialOA_AccountsID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].MaterialOA_AccountsID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].MaterialParentAccount != null)
                            {
                                drRow["Material parent account"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].MaterialParentAccount;
                            }

                            // Rows are added only after all columns are set, so a row that throws
                            // partway is never added to the table.
                            MITable.Rows.Add(drRow);
                        }
                    }

                    // the execution and its posting are saved in one transaction, so a refused posting leaves no execution
                    BO_Tools.DBBeginTransaction(DB);
                    // Update runs first inside the open transaction, and CreateTransaction is
                    // called only if it returns true.
                    bResult = manufacturingExecutionBO.Update(false);

                    if (!bResult)
                    {
                        // A failed save is rolled back here and returns at once, so the tail's
                        // rollback is not reached on this path.
                        BO_Tools.DBRollbackTransaction(DB);
                        lErrors = tTools.CombineErrors(DB, Message);
                        manufacturingExecutionBO.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(lErrors);
                    }

                    // CreateTransaction gets the order ID taken from the request, or 0 when none
                    // was sent, and the same DB on which the transaction was begun.
                    bResult = manufacturingExecutionBO.CreateTransaction(iOrderId, DB);

                    if (bResult)
                    {
                        // The commit happens only after both the save and the posting succeeded;
                        // the ID is read before the object is disposed.
                        BO_Tools.DBCommitTransaction(DB);
                        returnID = new OAWebAPI.Models.ReturnID(); returnID.ID = manufacturingExecutionBO.ID; returnID.IDFieldName = manufacturingExecutionBO.IDFieldName;
                        manufacturingExecutionBO.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }

                    // A false CreateTransaction falls through to the tail, whose rollback also
                    // undoes the saved execution.
                    manufacturingExecutionBO.Dispose();
                }
            }
            catch (Exception Ex)
            {
                // The exception message is recorded against DB with code -1 and an error type, so
                // CombineErrors returns it; the tail then rolls back any transaction opened above.
                tTools.AddError(DB, -1, Ex.Message, "", "", "ManufacturingExecutionsController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // The tail runs after a rejected token, a failed posting or an exception, so this
            // rollback is also reached when no transaction was begun, as after a rejected token.
            BO_Tools.DBRollbackTransaction(DB);
            lErrors = tTools.CombineErrors(DB, Message);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }

        [HttpPut]
        public async Task<IActionResult> PutManufacturingExecution(ManufacturingExecutionInput manufacturingExecution)
        {
            DataBase DB;
            string Username = "", Password = "", sToken = "", Message = "", sAction = "";
            DateTime dTokenExpirationDate, dManufacturingDate = DateTime.MinValue;
            OA_BusinessObject.ManufacturingExecution manufacturingExecutionBO;
            OAWebAPI.Models.ReturnID returnID = new OAWebAPI.Models.ReturnID();
            List<OAWebAPI.Models.Error> lErrors = new List<OAWebAPI.Models.Error>();
            // As in POST, DB exists before the try so every path below can record errors on it and
            // close it.
            DB = new DataBase();
            OAWebAPI.Controllers.Tools tTools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn tLogOn = new OAWebAPI.Controllers.LogOn(); bool bResult; DataRow drRow; int iOrderId = 0, i = 0;
            OA_BusinessObject.Tools BO_Tools = new OA_BusinessObject.Tools();

            try
            {
                // The same Connect contract as POST applies: Message is filled by reference and
                // later passed to CombineErrors.
                if (tLogOn.Connect(manufacturingExecution.Token, ref DB, ref Message))
                {
                    manufacturingExecutionBO = new OA_BusinessObject.ManufacturingExecution();
                    // The execution to change is loaded by OA_TransactionsID; if the load fails,
                    // the recorded errors are returned without saving or opening a transaction.
                    bResult = manufacturingExecutionBO.Get(manufacturingExecution.OA_TransactionsID, DB, false);

                    if (!bResult)
                    {
                        lErrors = tTools.CombineErrors(DB, Message);
                        manufacturingExecutionBO.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(lErrors);
                    }

                    // Only fields the request sends overwrite the loaded ones, so omitted header
                    // fields keep their stored values.
                    if (manufacturingExecution.Comment != null)
                    {
                        manufacturingExecutionBO.Comment = manufacturingExecution.Comment;
                    }

                    if (manufacturingExecution.CostCentreName != null)
                    {
                        manufacturingExecutionBO.CostCentreName = manufacturingExecution.CostCentreName;
                    }

                    if (manufacturingExecution.Date.HasValue)
                    {
                        manufacturingExecutionBO.Date = manufacturingExecution.Date.Value;
                    }

                    // POST passes the IDs through AddNew, whereas PUT assigns the cost centre and
                    // order IDs directly on the loaded object.
                    if (manufacturingExecution.OA_CostCentreID.HasValue)
                    {
                        manufacturingExecutionBO.OA_CostCentreID = manufacturingExecution.OA_CostCentreID.Value;
                    }

                    if (manufacturingExecution.OA_ItemsID.HasValue)
                    {
                        manufacturingExecutionBO.OA_ItemsID = manufacturingExecution.OA_ItemsID.Value;
                    }


                    // iOrderId is set only from the request; when OA_ManufacturingExecutionOrderID
                    // is absent, CreateTransaction below receives 0 even though the loaded record
                    // keeps its own order ID.
                    if (manufacturingExecution.OA_ManufacturingExecutionOrderID.HasValue)
                    {
                        manufacturingExecutionBO.OA_ManufacturingExecutionOrderID = manufacturingExecution.OA_ManufacturingExecutionOrderID.Value;
                        iOrderId = manufacturingExecution.OA_ManufacturingExecutionOrderID.Value;
                    }

                    if (manufacturingExecution.OA_ManufacturingPlanningOrderID.HasValue)
                    {
                        manufacturingExecutionBO.OA_ManufacturingPlanningOrderID = manufacturingExecution.OA_ManufacturingPlanningOrderID.Value;
                    }

                    if (manufacturingExecution.OA_StockUnitsID.HasValue)
                    {
                        manufacturingExecutionBO.OA_StockUnitsID = manufacturingExecution.OA_StockUnitsID.Value;
                    }

                    if (manufacturingExecution.OA_TransactionTypesID.HasValue)
                    {
                        manufacturingExecutionBO.OA_TransactionTypesID = manufacturingExecution.OA_TransactionTypesID.Value;
                    }

                    if (manufacturingExecution.ProducedQuantity.HasValue)
                    {
                        manufacturingExecutionBO.ProducedQuantity = (double)manufacturingExecution.ProducedQuantity.Value;
                    }

                    if (manufacturingExecution.Unit != null)
                    {
                        manufacturingExecutionBO.Unit = manufacturingExecution.Unit;
                    }

                    // The BOM is replaced, not merged: Clear drops the loaded rows and the request
                    // list becomes the whole BOM, so an empty list leaves the execution with no
                    // BOM rows.
                    DataTable MITable = manufacturingExecutionBO.GetDataTableManufacturingExecutionBOM();
                    MITable.Clear();

                    if (manufacturingExecution.ManufacturingExecutionBOMTable.Count > 0)
                    {
                        for (i = 0; i < manufacturingExecution.ManufacturingExecutionBOMTable.Count; i++)
                        {
                            drRow = MITable.NewRow();

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_ManagerialEntriesID.HasValue)
                            {
                                drRow["OA_ManagerialEntriesID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_ManagerialEntriesID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_TransactionsID.HasValue)
                            {
                                drRow["OA_TransactionsID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_TransactionsID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_ItemsID.HasValue)
                            {
                                drRow["OA_ItemsID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_ItemsID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_StockUnitsID.HasValue)
                            {
                                drRow["OA_StockUnitsID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_StockUnitsID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_CostCentreID.HasValue)
                            {
                                drRow["OA_CostCentreID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_CostCentreID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].Code != null)
                            {
                                drRow["Code"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].Code;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].Unit != null)
                            {
                                drRow["Unit"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].Unit;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].CostCentreName != null)
                            {
                                drRow["Cost centre name"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].CostCentreName;
                            }

                            // SequenceNumber is copied here, while the POST mapping does not set
                            // this column.
                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].SequenceNumber.HasValue)
                            {
                                drRow["SequenceNumber"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].SequenceNumber;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].ItemType.HasValue)
                            {
                                drRow["Item type"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].ItemType;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].MaterialName != null)
                            {
                                drRow["Material name"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].MaterialName;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].UsedQuantity.HasValue)
                            {
                                drRow["Used quantity"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].UsedQuantity;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].QuantityForOneProduct.HasValue)
                            {
                                drRow["Quantity for one product"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].QuantityForOneProduct;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_CostDriverID.HasValue)
                            {
                                drRow["OA_CostDriverID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].OA_CostDriverID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].CostDriver != null)
                            {
                                drRow["Cost driver"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].CostDriver;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].MaterialOA_AccountsID.HasValue)
                            {
                                drRow["MaterialOA_AccountsID"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].MaterialOA_AccountsID;
                            }

                            if (manufacturingExecution.ManufacturingExecutionBOMTable[i].MaterialParentAccount != null)
                            {
                                drRow["Material parent account"] = manufacturingExecution.ManufacturingExecutionBOMTable[i].MaterialParentAccount;
                            }

                            MITable.Rows.Add(drRow);
                        }
                    }

                    // The update and the posting share one transaction, so a failed
                    // CreateTransaction also undoes the update.
                    BO_Tools.DBBeginTransaction(DB);
                    bResult = manufacturingExecutionBO.Update(false);

                    if (!bResult)
                    {
                        // A failed update is rolled back and returned here, so the tail's rollback
                        // is not reached on this path.
                        BO_Tools.DBRollbackTransaction(DB);
                        lErrors = tTools.CombineErrors(DB, Message);
                        manufacturingExecutionBO.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(lErrors);
                    }

                    // CreateTransaction receives iOrderId as set above, which is 0 unless the
                    // request carried an order ID.
                    bResult = manufacturingExecutionBO.CreateTransaction(iOrderId, DB);

                    if (bResult)
                    {
                        // The commit follows only a successful save and posting; the ID is read
                        // before Dispose.
                        BO_Tools.DBCommitTransaction(DB);
                        returnID = new OAWebAPI.Models.ReturnID(); returnID.ID = manufacturingExecutionBO.ID; returnID.IDFieldName = manufacturingExecutionBO.IDFieldName;
                        manufacturingExecutionBO.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }

                    // A false CreateTransaction reaches the tail, whose rollback discards the
                    // update as well.
                    manufacturingExecutionBO.Dispose();
                }
            }
            catch (Exception Ex)
            {
                tTools.AddError(DB, -1, Ex.Message, "", "", "ManufacturingExecutionsController", "PutTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Reached after a rejected token, a failed load has already returned, so this covers a
            // failed posting or an exception.
            BO_Tools.DBRollbackTransaction(DB);
            lErrors = tTools.CombineErrors(DB, Message);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }

        [HttpDelete]
        public async Task<IActionResult> DeleteManufacturingExecution(ManufacturingExecutionInput manufacturingExecution)
        {
            DataBase DB;
            string Username = "", Password = "", sToken = "", Message = "", sAction = "";
            DateTime dTokenExpirationDate, dManufacturingDate = DateTime.MinValue;
            OA_BusinessObject.ManufacturingExecution manufacturingExecutionBO;
            OAWebAPI.Models.ReturnID returnID = new OAWebAPI.Models.ReturnID();
            List<OAWebAPI.Models.Error> lErrors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            OAWebAPI.Controllers.Tools tTools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn tLogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                // Only Token and OA_TransactionsID of the bound input are used.
                if (tLogOn.Connect(manufacturingExecution.Token, ref DB, ref Message))
                {
                    bool bResult;
                    manufacturingExecutionBO = new OA_BusinessObject.ManufacturingExecution();
                    // Delete is called by OA_TransactionsID without opening a transaction, so none
                    // of its paths roll back.
                    bResult = manufacturingExecutionBO.Delete(manufacturingExecution.OA_TransactionsID, DB, false);
                    if (bResult)
                    {
                        // The ID and field name returned are whatever the object holds after
                        // Delete.
                        returnID = new OAWebAPI.Models.ReturnID(); returnID.ID = manufacturingExecutionBO.ID; returnID.IDFieldName = manufacturingExecutionBO.IDFieldName;
                        manufacturingExecutionBO.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);

                    }

                    manufacturingExecutionBO.Dispose();
                }
            }
            catch (Exception Ex)
            {
                tTools.AddError(DB, -1, Ex.Message, "", "", "ManufacturingExecutionsController", "DeleteTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Reached after a rejected token, a false Delete or an exception.
            lErrors = tTools.CombineErrors(DB, Message);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }

    }
}
