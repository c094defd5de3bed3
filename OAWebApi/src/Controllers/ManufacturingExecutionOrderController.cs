/*
 * Exposes create, update and delete of manufacturing execution orders over HTTP, and each action
 * follows one pattern: open a DataBase through LogOn.Connect with the token carried in the request
 * body, work on an OA_BusinessObject.ManufacturingExecutionOrder, and answer with a ReturnID on
 * success. Every failure ends in one shared tail that asks Tools.CombineErrors for the error list,
 * closes and disposes the DataBase, and returns 400. That covers a refused token, a load or save
 * that returns false, and a thrown exception. The request model and the business object share a
 * name, so both are always written fully qualified.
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
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Newtonsoft.Json;
using System.Linq.Expressions;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route token resolves to api/ManufacturingExecutionOrder. POST, PUT and DELETE all use
    /// that one path and are told apart only by HTTP method.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class ManufacturingExecutionOrderController : ControllerBase
    {
        private readonly ILogger<ManufacturingExecutionOrderController> _logger;
        /// <summary>
        /// The logger comes from ASP.NET Core dependency injection. Each action builds its own
        /// DataBase, Tools and LogOn rather than receiving them here.
        /// </summary>
        public ManufacturingExecutionOrderController(ILogger<ManufacturingExecutionOrderController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a record. AddNew attaches a fresh business object to the open connection, and
        /// then only the fields present in the body are copied in. An omitted Date, DocumentNumber,
        /// RedistributeTotalCost, WorkInProcessOA_AccountsID or Comment keeps whatever AddNew set.
        /// Example: a body with only Date and Comment leaves the other three as AddNew left them.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostManufacturingExecutionOrder(OAWebAPI.Models.ManufacturingExecutionOrder manufacturingExecutionOrder)
        {
            DataBase DB;
            string Username = "", Password = "", sToken = "", Message = "", sAction = "";
            int? iAccountID;
            DateTime dTokenExpirationDate, dManufacturingDate = DateTime.MinValue;
            OA_BusinessObject.ManufacturingExecutionOrder manufacturingExecutionOrderBO;
            OAWebAPI.Models.ReturnID returnID = new OAWebAPI.Models.ReturnID();
            List<OAWebAPI.Models.Error> lErrors = new List<OAWebAPI.Models.Error>();

            // The DataBase is created before the try, so the catch block and the shared tail can
            // always reach it for error collection and cleanup.
            DB = new DataBase();
            OAWebAPI.Controllers.Tools tTools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn tLogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                // Connect validates the token and opens DB through the ref parameter. On false it
                // leaves its explanation in Message, and control skips straight to the shared
                // tail.
                if (tLogOn.Connect(manufacturingExecutionOrder.Token, ref DB, ref Message))
                {
                    bool bResult;
                    manufacturingExecutionOrderBO = new OA_BusinessObject.ManufacturingExecutionOrder();
                    // AddNew must run before any property is set, because the assignments below
                    // fill the new record it prepares on DB.
                    manufacturingExecutionOrderBO.AddNew(DB);

                    if (manufacturingExecutionOrder.Date.HasValue)
                    {
                        manufacturingExecutionOrderBO.Date = manufacturingExecutionOrder.Date.Value;
                    }
                    if(manufacturingExecutionOrder.DocumentNumber.HasValue)
                    {
                        manufacturingExecutionOrderBO.DocumentNumber = manufacturingExecutionOrder.DocumentNumber.Value;
                    }

                    if(manufacturingExecutionOrder.RedistributeTotalCost.HasValue)
                    {
                        manufacturingExecutionOrderBO.RedistributeTotalCost = manufacturingExecutionOrder.RedistributeTotalCost.Value;
                    }

                    if(manufacturingExecutionOrder.WorkInProcessOA_AccountsID.HasValue)
                    {
                        manufacturingExecutionOrderBO.WorkInProcessOA_AccountsID = manufacturingExecutionOrder.WorkInProcessOA_AccountsID.Value;
                    }
                    if (manufacturingExecutionOrder.Comment != null)
                    {
                        manufacturingExecutionOrderBO.Comment = manufacturingExecutionOrder.Comment;
                    }
                    // Saves with the argument false, the same value that the load and delete calls
                    // below pass.
                    bResult = manufacturingExecutionOrderBO.Update(false);
                    if (bResult)
                    {
                        // ID and IDFieldName are read before Dispose, which is why the object is
                        // disposed only after the ReturnID is filled.
                        returnID = new OAWebAPI.Models.ReturnID(); returnID.ID = manufacturingExecutionOrderBO.ID;
                        returnID.IDFieldName = manufacturingExecutionOrderBO.IDFieldName;
                        manufacturingExecutionOrderBO.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }

                    // The save returned false. The object is disposed here, and the shared tail
                    // then works from DB and Message.
                    manufacturingExecutionOrderBO.Dispose();
                }
            }
            catch (Exception Ex)
            {
                // The exception text is recorded against DB with code -1. This is the same DB that
                // CombineErrors is given next.
                tTools.AddError(DB, -1, Ex.Message, "", "", "ManufacturingExecutionOrdersController", "PostManufacturingExecutionOrder", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // Reached on every failure. Message holds any text Connect produced, and DB holds
            // errors added during the request. The connection is closed and disposed here because
            // no success branch ran.
            lErrors = tTools.CombineErrors(DB, Message);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }

        /// <summary>
        /// Updates an existing record. It is loaded by OA_ManufacturingExecutionOrdersID first, and
        /// then only the supplied fields overwrite the loaded values. A body with just a Comment
        /// changes the comment and keeps the rest.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutManufacturingExecutionOrder(OAWebAPI.Models.ManufacturingExecutionOrder manufacturingExecutionOrder)
        {
            DataBase DB;
            string Username = "", Password = "", sToken = "", Message = "", sAction = "";
            DateTime dTokenExpirationDate, dManufacturingDate = DateTime.MinValue;
            OA_BusinessObject.ManufacturingExecutionOrder manufacturingExecutionOrderBO;
            OAWebAPI.Models.ReturnID returnID = new OAWebAPI.Models.ReturnID();
            List<OAWebAPI.Models.Error> lErrors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            OAWebAPI.Controllers.Tools tTools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn tLogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (tLogOn.Connect(manufacturingExecutionOrder.Token, ref DB, ref Message))
                {
                    bool bResult;
                    manufacturingExecutionOrderBO = new OA_BusinessObject.ManufacturingExecutionOrder();

                    // If the load returns false, the action answers 400 at once with its own
                    // cleanup and never saves an unloaded object.
                    bool bRetVal = manufacturingExecutionOrderBO.GetByID(manufacturingExecutionOrder.OA_ManufacturingExecutionOrdersID, DB, false);
                    if (!bRetVal)
                    {
                        lErrors = tTools.CombineErrors(DB, Message);
                        manufacturingExecutionOrderBO.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(lErrors);
                    }

                    if (manufacturingExecutionOrder.Date.HasValue)
                    {
                        manufacturingExecutionOrderBO.Date = manufacturingExecutionOrder.Date.Value;
                    }
                    if (manufacturingExecutionOrder.DocumentNumber.HasValue)
                    {
                        manufacturingExecutionOrderBO.DocumentNumber = manufacturingExecutionOrder.DocumentNumber.Value;
                    }

                    if (manufacturingExecutionOrder.RedistributeTotalCost.HasValue)
                    {
                        manufacturingExecutionOrderBO.RedistributeTotalCost = manufacturingExecutionOrder.RedistributeTotalCost.Value;
                    }

                    if (manufacturingExecutionOrder.WorkInProcessOA_AccountsID.HasValue)
                    {
                        manufacturingExecutionOrderBO.WorkInProcessOA_AccountsID = manufacturingExecutionOrder.WorkInProcessOA_AccountsID.Value;
                    }
                    if (manufacturingExecutionOrder.Comment != null)
                    {
                        manufacturingExecutionOrderBO.Comment = manufacturingExecutionOrder.Comment;
                    }
                    // Saves the loaded record with the same false argument the create path uses. A
                    // false result falls through to the shared tail.
                    bResult = manufacturingExecutionOrderBO.Update(false);
                    if (bResult)
                    {
                        returnID = new OAWebAPI.Models.ReturnID(); returnID.ID = manufacturingExecutionOrderBO.ID;
                        returnID.IDFieldName = manufacturingExecutionOrderBO.IDFieldName;
                        manufacturingExecutionOrderBO.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);
                    }

                    manufacturingExecutionOrderBO.Dispose();
                }
            }
            catch (Exception Ex)
            {
                tTools.AddError(DB, -1, Ex.Message, "", "", "ManufacturingExecutionOrdersController", "PutManufacturingExecutionOrder", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            lErrors = tTools.CombineErrors(DB, Message);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }

        /// <summary>
        /// Deletes by OA_ManufacturingExecutionOrdersID alone. The other body fields are bound but
        /// play no part, and there is no separate load beforehand.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteManufacturingExecutionOrder(OAWebAPI.Models.ManufacturingExecutionOrder manufacturingExecutionOrder)
        {
            DataBase DB;
            string Username = "", Password = "", sToken = "", Message = "", sAction = "";
            DateTime dTokenExpirationDate, dManufacturingDate = DateTime.MinValue;
            OA_BusinessObject.ManufacturingExecutionOrder manufacturingExecutionOrderBO;
            OAWebAPI.Models.ReturnID returnID = new OAWebAPI.Models.ReturnID();
            List<OAWebAPI.Models.Error> lErrors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            OAWebAPI.Controllers.Tools tTools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn tLogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (tLogOn.Connect(manufacturingExecutionOrder.Token, ref DB, ref Message))
                {
                    bool bResult;
                    manufacturingExecutionOrderBO = new OA_BusinessObject.ManufacturingExecutionOrder();
                    bResult = manufacturingExecutionOrderBO.Delete(manufacturingExecutionOrder.OA_ManufacturingExecutionOrdersID, DB, false);
                    if (bResult)
                    {
                        // The ID reported back is whatever the business object holds after Delete
                        // returned true.
                        returnID = new OAWebAPI.Models.ReturnID(); returnID.ID = manufacturingExecutionOrderBO.ID;
                        returnID.IDFieldName = manufacturingExecutionOrderBO.IDFieldName;
                        manufacturingExecutionOrderBO.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(returnID);

                    }

                    manufacturingExecutionOrderBO.Dispose();
                }
            }
            catch (Exception Ex)
            {
                tTools.AddError(DB, -1, Ex.Message, "", "", "ManufacturingExecutionOrdersController", "DeleteManufacturingExecutionOrder", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            lErrors = tTools.CombineErrors(DB, Message);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }
    }
    }
