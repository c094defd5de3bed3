/*
 * Creates, updates and deletes sale price types through POST, PUT and DELETE on one route. Each
 * action follows the same order: log on with the request token, work on a SalePriceTypes object
 * bound to that DataBase, and on success return a ReturnID with 200. Failures from logon, lookup,
 * update, delete or an exception reach a shared exit that collects errors from the DataBase and
 * the logon text and returns them with 400. The DataBase opened by Connect must stay open until
 * the business object has finished Update or Delete, so it is closed only after the ReturnID has
 * been filled or the errors gathered.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OA_BusinessObject;
using System.Collections.Generic;


namespace OAWebAPI.Controllers
{
    /// <summary>
    /// With [ApiController], the complex request parameters of all three actions bind from the
    /// body, including on DELETE.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class SalePriceTypeController : ControllerBase
    {
        private readonly ILogger<SalePriceTypeController> _logger;

        public SalePriceTypeController(ILogger<SalePriceTypeController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Adds a record: AddNew prepares SPT on DB, request fields that were sent overwrite its
        /// values, and Update writes it.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostSalePriceType(SalePriceTypeAdd salePriceType)
        {
            DataBase DB;
            string sError = "", sWarning = "", sLogOn = "";
            int SalePriceTypeID = 0;
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> lErrors = new List<Error>();
            DB = new DataBase();
            Tools TL = new Tools();
            LogOn LG = new LogOn();

            try
            {
                if (LG.Connect(salePriceType.Token, ref DB, ref sLogOn))
                {
                    SalePriceTypes SPT = new SalePriceTypes();
                    SPT.AddNew(DB);

                    // A null Description means the field was not sent, so the value prepared by
                    // AddNew is kept; IsClosed works the same way through HasValue.
                    if (salePriceType.Description != null)
                    {
                        SPT.Description = salePriceType.Description;
                    }

                    if (salePriceType.IsClosed.HasValue)
                    {
                        SPT.IsClosed = salePriceType.IsClosed.Value;
                    }

                    // Update reports success as a bool; on false, messages are expected on DB for
                    // CombineErrors to pick up.
                    bool bUpdate = SPT.Update();

                    if (bUpdate)
                    {
                        // ID and IDFieldName are read before Dispose, because the object cannot be
                        // used for them afterwards.
                        ReturnID ReID = new ReturnID();
                        ReID.ID = SPT.ID;
                        ReID.IDFieldName = SPT.IDFieldName;

                        SPT.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ReID);
                    }
                    SPT.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception message is stored on DB with code -1 so it is returned alongside
                // any errors already recorded there.
                TL.AddError(DB, -1, ex.Message, "", "", "SalePriceTypesController", "PostSalePriceType", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            lErrors = TL.CombineErrors(DB, sLogOn);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }

        /// <summary>
        /// Loads the record by OA_SalePriceTypesID and changes only fields present in the request;
        /// a field left null keeps its stored value.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutSalePriceType(SalePriceTypeUpdate salePriceType)
        {
            DataBase DB;
            string sError = "", sWarning = "", sLogOn = "";
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> lErrors = new List<Error>();
            DB = new DataBase();
            Tools TL = new Tools();
            LogOn LG = new LogOn();

            try
            {
                if (LG.Connect(salePriceType.Token, ref DB, ref sLogOn))
                {
                    SalePriceTypes SPT = new SalePriceTypes();
                    bool bGetByID = SPT.GetByID(salePriceType.OA_SalePriceTypesID, DB, false);

                    // A failed lookup returns at once with its own cleanup, so Update is never
                    // called on an unloaded object.
                    if (!bGetByID)
                    {
                        lErrors = TL.CombineErrors(DB, sLogOn);
                        SPT.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(lErrors);
                    }

                    if (salePriceType.Description != null)
                    {
                        SPT.Description = salePriceType.Description;
                    }

                    if (salePriceType.IsClosed.HasValue)
                    {
                        SPT.IsClosed = salePriceType.IsClosed.Value;
                    }


                    bool bUpdate = SPT.Update();

                    if (bUpdate)
                    {
                        ReturnID ReID = new ReturnID();
                        ReID.ID = SPT.ID;
                        ReID.IDFieldName = SPT.IDFieldName;

                        SPT.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(ReID);
                    }

                    SPT.Dispose();
                }
            }
            catch (Exception ex)
            {
                TL.AddError(DB, -1, ex.Message, "", "", "SalePriceTypesController", "PutSalePriceType", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            lErrors = TL.CombineErrors(DB, sLogOn);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }

        /// <summary>
        /// Removes the record named by OA_SalePriceTypesID and answers with the same ReturnID shape
        /// as the other actions.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteSalePriceType(SalePriceTypeDelete salePriceType)
        {
            DataBase DB;
            string sError = "", sWarning = "", sLogOn = "";
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> lErrors = new List<Error>();
            DB = new DataBase();
            Tools TL = new Tools();
            LogOn LG = new LogOn();

            try
            {
                if (LG.Connect(salePriceType.Token, ref DB, ref sLogOn))
                {
                    SalePriceTypes SPT = new SalePriceTypes();
                    // Delete both looks up and removes the row, so no separate GetByID step is
                    // needed here; false falls through to the shared 400 exit.
                    bool bGetByID = SPT.Delete(salePriceType.OA_SalePriceTypesID, DB, false);

                    if (bGetByID)
                    {
                        ReturnID ReID = new ReturnID();
                        ReID.ID = SPT.ID;
                        ReID.IDFieldName = SPT.IDFieldName;

                        SPT.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(ReID);
                    }
                    SPT.Dispose();
                }
            }
            catch (Exception ex)
            {
                TL.AddError(DB, -1, ex.Message, "", "", "SalePriceTypesController", "DeleteSalePriceType", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            lErrors = TL.CombineErrors(DB, sLogOn);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(lErrors);
        }
    }
}
