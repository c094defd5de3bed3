/*
 * Serves adding, changing and deleting of cost centre records at api/CostCentre. Every action
 * connects with the request token through LogOn.Connect, then drives a CostCentre business object
 * on that connection. Only non-null request fields are copied onto the object before Update.
 * Creation differs from the other tables: AddNew is given either a parent ID or a parent name,
 * chosen from the request. Results follow the shared pattern of a ReturnID on success and a
 * CombineErrors list with status 400 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;

namespace OAWebAPI.Controllers
{
    //---------------------------------------
    //  Controls the adding, updating and deleting of the table COSTCENTRE
    //---------------------------------------
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CostCentreController : ControllerBase
    {
        private readonly ILogger<CostCentreController> _logger;

        public CostCentreController(ILogger<CostCentreController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Creates a cost centre under a parent taken from either CostCentreParentID or
        /// ParentCostCentre, then applies every supplied field and saves.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostCostCentre(CostCentreAdd costCentre)
        {

            //--------------- Setup the standard variables ----------------

            DataBase DB;
            string str = "";
            string CNStr = "";
            string UserMessage = "";
            int LogOnID = 0;
            DateTime DT = DateTime.MinValue;
            List<Error> ERR = new List<Error>();

            DB = new DataBase();
            Tools tls = new Tools();
            LogOn LO = new LogOn();

            //-------------------------------------------------------------

            try
            {
                // Connect fills DB for this request; on false the whole creation block is skipped
                // and UserMessage explains the refusal in the 400 body.
                if (LO.Connect(costCentre.Token, ref DB, ref UserMessage))
                {
                    CostCentre cc = new CostCentre();

                    // Zero stands for no parent ID given; a null CostCentreParentID keeps it at
                    // zero.
                    int ParentID = 0;


                    if (costCentre.CostCentreParentID != null)
                    {
                        ParentID = costCentre.CostCentreParentID.Value;
                    }
                    // The parent name is used only when no positive ID was given: a null ID with
                    // the name "Main" calls the name overload, while an ID of 5 uses the ID
                    // overload whatever the name.
                    if (ParentID < 1 && (!String.IsNullOrEmpty(costCentre.ParentCostCentre)))
                    {
                        cc.AddNew(costCentre.ParentCostCentre, DB);

                    }
                    else
                    {
                        // Also reached when neither a positive ID nor a non-empty name was sent,
                        // in which case AddNew receives ParentID 0.
                        cc.AddNew(ParentID, DB);
                    }

                    // Each property below is assigned only when the request supplied it, so an
                    // omitted field keeps the value AddNew gave it.
                    if (costCentre.Address != null)
                    {
                        cc.Address = costCentre.Address;
                    }
                    if (costCentre.CityName != null)
                    {
                        cc.CityName = costCentre.CityName;
                    }
                    if (costCentre.CostCentreComment != null)
                    {
                        cc.CostCentreComment = costCentre.CostCentreComment;
                    }
                    if (costCentre.CostCentreGroup != null)
                    {
                        cc.CostCentreGroup = costCentre.CostCentreGroup;
                    }
                    // Nullable int fields are unwrapped with .Value only after the null test,
                    // which avoids InvalidOperationException on absent values.
                    if (costCentre.CostCentreGroupID != null)
                    {
                        cc.CostCentreGroupID = costCentre.CostCentreGroupID.Value;
                    }
                    if (costCentre.CostCentreName != null)
                    {
                        cc.CostCentreName = costCentre.CostCentreName;
                    }
                    // The parent ID and the parent name are assigned again after AddNew, whenever
                    // they are non-null.
                    if (costCentre.CostCentreParentID != null)
                    {
                        cc.CostCentreParentID = costCentre.CostCentreParentID.Value;
                    }
                    if (costCentre.OA_CityID != null)
                    {
                        cc.OA_CityID = costCentre.OA_CityID.Value;
                    }
                    if (costCentre.OA_SalePriceTypesID != null)
                    {
                        cc.OA_SalePriceTypesID = costCentre.OA_SalePriceTypesID.Value;
                    }
                    if (costCentre.ParentCostCentre != null)
                    {
                        cc.ParentCostCentre = costCentre.ParentCostCentre;
                    }
                    if (costCentre.SalePriceType != null)
                    {
                        cc.SalePriceType = costCentre.SalePriceType;
                    }
                    if (costCentre.Zip != null)
                    {
                        cc.Zip = costCentre.Zip;
                    }

                    // Writes the new record; the boolean result is the only success check.
                    bool Ret = cc.Update();

                    //-------------- Check if saving worked -----------------
                    if (Ret)
                    {
                        // The new record's key is captured before Dispose and returned as the
                        // ReturnID body.
                        ReturnID RI = new ReturnID();
                        RI.ID = cc.ID;
                        RI.IDFieldName = cc.IDFieldName;

                        cc.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(RI);
                    }

                    // A false Update disposes the object here and continues to the shared failure
                    // tail.
                    cc.Dispose();

                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step above, including the parent choice and the assignments,
                // are recorded through AddError so the common tail can report them.
                tls.AddError(DB, -1, ex.Message, "", "", "CostCentresController", "PostCostCentre", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Collects the errors and the log-on message into one list before the database is
            // closed, then answers 400.
            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);

        }



        /// <summary>
        /// Updates an existing cost centre found by OA_CostCentreID; the parent is changed only
        /// through the CostCentreParentID and ParentCostCentre properties, since no AddNew overload
        /// runs here.
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutCostCentre(CostCentreUpdate costCentre)
        {

            //--------------- Setup the standard variables ----------------

            DataBase DB;
            string str = "";
            string CNStr = "";
            string UserMessage = "";
            DateTime DT = DateTime.MinValue;
            List<Error> ERR = new List<Error>();

            DB = new DataBase();
            Tools tls = new Tools();
            LogOn LO = new LogOn();

            //-------------------------------------------------------------

            try
            {
                if (LO.Connect(costCentre.Token, ref DB, ref UserMessage))
                {

                    //------------- Get a reference to the current item -------------
                    CostCentre cc = new CostCentre();
                    // Nothing is written unless GetByID finds the record on this connection.
                    bool Exists = cc.GetByID(costCentre.OA_CostCentreID, DB);

                    //------------- Check if it exists --------------
                    if (!Exists)
                    {
                        // An unknown ID exits early with the combined errors, after releasing the
                        // object and the database.
                        ERR = tls.CombineErrors(DB, UserMessage);
                        cc.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return BadRequest(ERR);
                    }

                    // The same null-means-keep rule applies here, so a body with only Zip changes
                    // only the postcode and leaves the other columns as loaded.
                    if (costCentre.Address != null)
                    {
                        cc.Address = costCentre.Address;
                    }
                    if (costCentre.CityName != null)
                    {
                        cc.CityName = costCentre.CityName;
                    }
                    if (costCentre.CostCentreComment != null)
                    {
                        cc.CostCentreComment = costCentre.CostCentreComment;
                    }
                    if (costCentre.CostCentreGroup != null)
                    {
                        cc.CostCentreGroup = costCentre.CostCentreGroup;
                    }
                    if (costCentre.CostCentreGroupID != null)
                    {
                        cc.CostCentreGroupID = costCentre.CostCentreGroupID.Value;
                    }
                    if (costCentre.CostCentreName != null)
                    {
                        cc.CostCentreName = costCentre.CostCentreName;
                    }
                    if (costCentre.CostCentreParentID != null)
                    {
                        cc.CostCentreParentID = costCentre.CostCentreParentID.Value;
                    }
                    if (costCentre.OA_CityID != null)
                    {
                        cc.OA_CityID = costCentre.OA_CityID.Value;
                    }
                    if (costCentre.OA_SalePriceTypesID != null)
                    {
                        cc.OA_SalePriceTypesID = costCentre.OA_SalePriceTypesID.Value;
                    }
                    if (costCentre.ParentCostCentre != null)
                    {

                        cc.ParentCostCentre = costCentre.ParentCostCentre;
                    }
                    if (costCentre.SalePriceType != null)
                    {
                        cc.SalePriceType = costCentre.SalePriceType;
                    }
                    if (costCentre.Zip != null)
                    {
                        cc.Zip = costCentre.Zip;
                    }




                    // Saves all the merged changes at once; on false the request falls through to
                    // the 400 tail.
                    bool Ret = cc.Update();

                    //-------------- Check if saving worked -----------------
                    if (Ret)
                    {
                        ReturnID RI = new ReturnID();
                        RI.ID = cc.ID;
                        RI.IDFieldName = cc.IDFieldName;
                        cc.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(RI);
                    }
                    cc.Dispose();
                }
            }
            catch (Exception ex)
            {
                tls.AddError(DB, -1, ex.Message, "", "", "CostCentresController", "PutCostCentre", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);
        }

        /// <summary>
        /// Deletes by OA_CostCentreID directly, with no lookup first; whether the row existed is
        /// known only from Delete's result.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteCostCentre(CostCentreDelete costCentre)
        {

            //--------------- Setup the standard variables ----------------

            DataBase DB;
            string str = "";
            string CNStr = "";
            string UserMessage = "";
            DateTime DT = DateTime.MinValue;
            List<Error> ERR = new List<Error>();

            DB = new DataBase();
            Tools tls = new Tools();
            LogOn LO = new LogOn();

            //-------------------------------------------------------------

            try
            {
                if (LO.Connect(costCentre.Token, ref DB, ref UserMessage))
                {

                    //------------- Delete the current item -------------
                    CostCentre cc = new CostCentre();
                    // Delete runs on the connection opened for this token.
                    bool Ret = cc.Delete(costCentre.OA_CostCentreID, DB);

                    //------------- Check if deleting worked --------------
                    if (Ret)
                    {
                        // The response is built from c's ID and IDFieldName as they stand after
                        // Delete.
                        ReturnID RI = new ReturnID();
                        RI.ID = cc.ID;
                        RI.IDFieldName = cc.IDFieldName;
                        cc.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(RI);
                    }
                    cc.Dispose();
                }
            }
            catch (Exception ex)
            {
                tls.AddError(DB, -1, ex.Message, "", "", "CostCentresController", "DeleteCostCentre", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Final failure exit for DELETE: errors are gathered, and then the connection is
            // closed and disposed.
            ERR = tls.CombineErrors(DB, UserMessage);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(ERR);
        }
    }
}
