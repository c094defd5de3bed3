/*
 * Serves a POST endpoint that takes a token and a transaction ID, opens a database session through
 * LogOn.Connect, loads one manufacturing execution record through the business object and returns
 * it as a ManufacturingExecutionListItem with its bill-of-materials rows attached. A failed
 * log-on, a failed load and a thrown exception each build an error list from the DataBase with
 * Tools.CombineErrors and return 400 with it, while success returns the filled item. The one
 * DataBase instance is shared by the log-on, the business object and the error collection, and it
 * is closed and disposed on every return path.
 */
using System.Data;

using Microsoft.AspNetCore.Mvc;

using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The [controller] token drops the Controller suffix, so the route is
    /// api/GetManufacturingExecutionByID, listed under the Manufacturing group in the API explorer.
    /// </summary>
    [Route("api/[controller]")]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    [ApiController]
    public class GetManufacturingExecutionByIDController : Microsoft.AspNetCore.Mvc.ControllerBase
    {

        private readonly ILogger<GetManufacturingExecutionByIDController> _logger;

        public GetManufacturingExecutionByIDController(ILogger<GetManufacturingExecutionByIDController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Both the token and the record ID come from the request body model.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<ManufacturingExecutionListItem>> PostManufacturingExecution(OAWebAPI.Models.ManufacturingExecution manufacturingExecution)
        {

            string ErrFunctionName = "";
            string ErrModuleName = "";

            string ErrMessage = "";
            int i;
            DateTime mm_LastUpdateDate = DateTime.MinValue;


            DataBase? DB;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools tools = new Tools();
            LogOn logOn = new LogOn();


            try
            {
                // DB is passed by ref, so Connect can replace the instance that everything below
                // uses; ErrFunctionName is also by ref and is later handed to CombineErrors with
                // whatever value Connect left in it.
                if (logOn.Connect(manufacturingExecution.Token, ref DB, ref ErrFunctionName))
                {
                    OA_BusinessObject.ManufacturingExecution opc = new OA_BusinessObject.ManufacturingExecution();

                    // A false result sends the request down the error path, where the response
                    // list is built from errors held by DB.
                    bool result = opc.Get(manufacturingExecution.OA_TransactionsID, DB, false);

                    if (!result)
                    {
                        // Errors are combined before the connection is closed, because
                        // CombineErrors reads them from DB.
                        Errors = tools.CombineErrors(DB, ErrFunctionName);

                        opc.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return BadRequest(Errors);
                    }
                    else
                    {
                        ManufacturingExecutionListItem mpld = new ManufacturingExecutionListItem();

                        // The business object's ID is returned as OA_TransactionsID, and the other
                        // scalar fields are copied one to one.
                        mpld.OA_TransactionsID = opc.ID;
                        mpld.Code = opc.Code;
                        mpld.Comment = opc.Comment;
                        mpld.CostCentreName = opc.CostCentreName;
                        mpld.Date = opc.Date;
                        mpld.ExecutionOrderDate = opc.ExecutionOrderDate;
                        mpld.ExecutionOrderDocumentNumber = opc.ExecutionOrderDocumentNumber;
                        mpld.HasEntries = opc.HasEntries;
                        mpld.Name = opc.Name;
                        mpld.OA_CostCentreID = opc.OA_CostCentreID;
                        mpld.OA_ItemsID = opc.OA_ItemsID;
                        mpld.OA_ManufacturingExecutionOrderID = opc.OA_ManufacturingExecutionOrderID;
                        mpld.OA_ManufacturingPlanningOrderID = opc.OA_ManufacturingPlanningOrderID;
                        mpld.OA_StockUnitsID = opc.OA_StockUnitsID;
                        mpld.OA_TransactionTypesID = opc.OA_TransactionTypesID;
                        mpld.ProducedQuantity = opc.ProducedQuantity;
                        mpld.Unit = opc.Unit;
                        mpld.WorkInProcess_Account = opc.WorkInProcess_Account;
                        mpld.WorkInProcessOA_AccountsID = opc.WorkInProcessOA_AccountsID;

                        // Each row of the table becomes one ManufacturingExecutionBOM; with zero
                        // rows the loop is skipped and the BOM list stays as the new item created
                        // it.
                        DataTable dt = opc.GetDataTableManufacturingExecutionBOM();

                        if (dt.Rows.Count > 0)
                        {
                            for (i = 0; i < dt.Rows.Count; i++)
                            {
                                ManufacturingExecutionBOM om = new ManufacturingExecutionBOM();

                                // These two ID columns are cast directly, so a DBNull or non-int
                                // value throws and ends in the catch block as a 400; the other
                                // columns go through Tools.NullValue with a "0" or "" fallback
                                // before conversion. Every column name, including those with
                                // spaces, must exist in the table, or the DataRow indexer throws
                                // ArgumentException.
                                om.OA_ManagerialEntriesID = (int)dt.Rows[i]["OA_ManagerialEntriesID"];
                                om.OA_TransactionsID = (int)dt.Rows[i]["OA_TransactionsID"];
                                om.OA_ItemsID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_ItemsID"], "0"));
                                om.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_StockUnitsID"], "0"));
                                om.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_CostCentreID"], "0"));
                                om.Code = Tools.NullValue(dt.Rows[i]["Code"], "");
                                om.Unit = Tools.NullValue(dt.Rows[i]["Unit"], "");
                                om.CostCentreName = Tools.NullValue(dt.Rows[i]["Cost centre name"], "");
                                om.SequenceNumber = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["SequenceNumber"], "0"));
                                om.ItemType = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Item type"], "0"));
                                om.MaterialName = Tools.NullValue(dt.Rows[i]["Material name"], "");
                                om.UsedQuantity = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Used quantity"], "0"));
                                om.QuantityForOneProduct = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Quantity for one product"], "0"));

                                om.OA_CostDriverID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_CostDriverID"], "0"));
                                om.CostDriver = Tools.NullValue(dt.Rows[i]["Cost driver"], "");
                                om.MaterialOA_AccountsID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["MaterialOA_AccountsID"], "0"));
                                om.MaterialParentAccount = Tools.NullValue(dt.Rows[i]["Material parent account"], "");
                                om.OA_EntriesID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_EntriesID"], "0"));

                                mpld.ManufacturingExecutionBOMTable.Add(om);
                            }
                        }

                        // The business object is disposed before the DB it read from.
                        opc.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        // Successful return with result.
                        return mpld;
                    }
                }
                else
                {
                    Errors = tools.CombineErrors(DB, ErrFunctionName);

                    DB.CloseDatabase();
                    DB.Dispose();

                    return BadRequest(Errors);
                }
            }
            catch (Exception e)
            {
                // The exception message is stored in DB's error collection with code -1 and this
                // controller and method name, so the following CombineErrors returns it together
                // with any error recorded before the throw.
                tools.AddError(DB, -1, e.Message, "", "", "GetManufacturingExecutionByIDController", "PostManufacturingExecution",
                    "JaldaDorWebService", "JaldaDor",
                    OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);

                Errors = tools.CombineErrors(DB, ErrFunctionName);

                DB.CloseDatabase();
                DB.Dispose();

                return BadRequest(Errors);

            }

        }
    }
}
