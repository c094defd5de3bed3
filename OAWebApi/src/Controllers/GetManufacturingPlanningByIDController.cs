/*
 * Serves a POST endpoint that takes a token and a manufacturing planning ID, opens a database
 * session through LogOn.Connect, loads that planning record through the business object and
 * returns it as a ManufacturingPlanningListItem carrying its bill-of-materials rows with their
 * purchase, currency and VAT values. A failed log-on, a failed load and a thrown exception each
 * turn the errors collected on the DataBase into a 400 response with Tools.CombineErrors. The one
 * DataBase instance is shared by the log-on, the business object and the error collection, and
 * each return path closes and disposes it, after combining errors where there are any.
 */
using System.Data;

using Microsoft.AspNetCore.Mvc;

using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/GetManufacturingPlanningByID, grouped under Manufacturing in the
    /// API explorer.
    /// </summary>
    [Route("api/[controller]")]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    [ApiController]
    public class GetManufacturingPlanningByIDController : Microsoft.AspNetCore.Mvc.ControllerBase
    {

        private readonly ILogger<GetManufacturingPlanningByIDController> _logger;

        public GetManufacturingPlanningByIDController(ILogger<GetManufacturingPlanningByIDController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The token and OA_ManufacturingPlanningID both arrive in the request body model.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<ManufacturingPlanningListItem>> PostManufacturingPlanning(OAWebAPI.Models.ManufacturingPlanning manufacturingPlanning)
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
                // Connect takes DB by ref and may swap the instance used afterwards;
                // ErrFunctionName, also by ref, is what CombineErrors later receives.
                if (logOn.Connect(manufacturingPlanning.Token, ref DB, ref ErrFunctionName))
                {
                    OA_BusinessObject.ManufacturingPlanning opc = new OA_BusinessObject.ManufacturingPlanning();

                    // On false, the errors stored on DB become the 400 body, and the business
                    // object and connection are released first.
                    bool result = opc.Get(manufacturingPlanning.OA_ManufacturingPlanningID, DB, false);

                    if (!result)
                    {
                        // CombineErrors must run before CloseDatabase and Dispose, since it reads
                        // from DB.
                        Errors = tools.CombineErrors(DB, ErrFunctionName);

                        opc.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return BadRequest(Errors);
                    }
                    else
                    {
                        ManufacturingPlanningListItem mpld = new ManufacturingPlanningListItem();

                        // The business object's ID is returned as OA_ManufacturingPlanningID, and
                        // the remaining header fields are copied one to one.
                        mpld.OA_ManufacturingPlanningID = opc.ID;
                        mpld.Code = opc.Code;
                        mpld.Comment = opc.Comment;
                        mpld.Name = opc.Name;
                        mpld.OA_DebitorCreditorID = opc.OA_DebitorCreditorID;
                        mpld.OA_ItemsID = opc.OA_ItemsID;
                        mpld.OA_ManufacturingPlanningOrderID = opc.OA_ManufacturingPlanningOrderID;
                        mpld.OA_StockUnitsID = opc.OA_StockUnitsID;
                        mpld.OA_StockUnitsIDItem = opc.OA_StockUnitsIDItem;
                        mpld.OrderDate = opc.OrderDate;
                        mpld.Orderer = opc.Orderer;
                        mpld.OrdererCode = opc.OrdererCode;
                        mpld.OrdererVATType = opc.OrdererVATType;
                        mpld.OrderNumber = opc.OrderNumber;
                        mpld.OwnerVATType = opc.OwnerVATType;
                        mpld.Quantity = opc.Quantity;
                        mpld.QuantityInRegisterUnit = opc.QuantityInRegisterUnit;
                        mpld.RegisterUnit = opc.RegisterUnit;
                        mpld.StockRegisterRate = opc.StockRegisterRate;
                        mpld.Unit = opc.Unit;

                        // Each BOM row is mapped to one ManufacturingPlanningBOM; an empty table
                        // skips the loop and leaves the BOM list as created with the item.
                        DataTable dt = opc.GetDataTableManufacturingPlanningBOM();

                        if (dt.Rows.Count > 0)
                        {
                            for (i = 0; i < dt.Rows.Count; i++)
                            {
                                ManufacturingPlanningBOM om = new ManufacturingPlanningBOM();

                                om.OA_ManufacturingPlanningBOMID = (int)dt.Rows[i]["OA_ManufacturingPlanningBOMID"];
                                om.OA_ManufacturingPlanningID = (int)dt.Rows[i]["OA_ManufacturingPlanningID"];
                                om.OA_ItemsID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_ItemsID"],"0"));
                                om.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_StockUnitsID"], "0"));
                                om.OA_CostDriverID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_CostDriverID"], "0"));
                                om.Quantity = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Quantity"], "0"));
                                om.Unit = Tools.NullValue(dt.Rows[i]["Unit"], "");
                                om.QuantityForOneProduct = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Quantity for one product"], "0"));
                                om.StockRegisterRate = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Stock register rate"], "0"));
                                om.QuantityInRegisterUnit = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Quantity in register unit"], "0"));
                                om.OA_StockUnitsIDItem = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_StockUnitsIDItem"], "0"));

                                om.RegisterUnit = Tools.NullValue(dt.Rows[i]["Register unit"], "");
                                om.SequenceNumber = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["SequenceNumber"], "0"));
                                om.Code = Tools.NullValue(dt.Rows[i]["Code"], "");
                                om.MaterialName = Tools.NullValue(dt.Rows[i]["Material name"], "");
                                om.ItemType = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["Item type"], "0"));
                                om.CostDriver = Tools.NullValue(dt.Rows[i]["Cost driver"], "");
                                om.PurchasePrice = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Purchase price"], "0"));
                                om.PurchaseAmount = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Purchase amount"], "0"));
                                om.PurchaseEquivalent = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Purchase equivalent"], "0"));

                                om.PurchaseEquivalent2 = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Purchase equivalent2"], "0"));
                                om.OA_CurrenciesID = Convert.ToInt32(Tools.NullValue(dt.Rows[i]["OA_CurrenciesID"], "0"));
                                om.PurchaseCurrency = Tools.NullValue(dt.Rows[i]["Purchase currency"], "");
                                om.VATRate = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["VATRate"], "0"));
                                om.VAT = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["VAT"], "0"));
                                om.PurchaseAmountWithoutVAT = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Purchase amount without VAT"], "0"));
                                om.PurchaseEquivalentWithoutVAT = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Purchase equivalent without VAT"], "0"));
                                om.PurchaseEquivalent2WithoutVAT = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Purchase equivalent2 without VAT"], "0"));

                                // PriceLastUpdateDate is set only when the column holds a date;
                                // otherwise it keeps the value the new ManufacturingPlanningBOM
                                // gave it.
                                if (Tools.IsDate(dt.Rows[i]["Price last update date"]))
                                {
                                    om.PriceLastUpdateDate = Convert.ToDateTime(dt.Rows[i]["Price last update date"]);
                                }

                                om.PurchaseRate = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Purchase rate"], "0"));
                                om.PurchaseRate2 = Convert.ToDouble(Tools.NullValue(dt.Rows[i]["Purchase rate2"], "0"));
                                // The fallback is the text False, so a null column gives false;
                                // Convert.ToBoolean on any text other than True or False throws
                                // FormatException, which is caught below.
                                om.PurchaseRateIsFixed = Convert.ToBoolean(Tools.NullValue(dt.Rows[i]["Purchase rate is fixed"], "False"));

                                mpld.ManufacturingPlanningBOMTable.Add(om);
                            }
                        }

                        // The business object is disposed before the DB it used.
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
                // The exception message is added to DB's errors with code -1 and this controller
                // and method name, so CombineErrors returns it along with any error logged before
                // the throw.
                tools.AddError(DB, -1, e.Message, "", "", "GetManufacturingPlanningByIDController", "PostManufacturingPlanning",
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
