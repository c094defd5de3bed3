/*
 * Creates, updates and deletes a manufacturing plan and its material lines over HTTP. Each action
 * makes its own DataBase, opens it through LogOn.Connect with the token sent in the request body,
 * and then works through a new OA_BusinessObject.ManufacturingPlanning. Create and update copy the
 * non-null header fields onto that object, rebuild its material-line table from the request and
 * call Update(false); delete calls Delete with the plan ID. Success returns 200 with a ReturnID.
 * Every failure path merges the errors gathered on oDataBase with the logon error text and returns
 * 400 with that list. The connection is closed and disposed on each exit.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using OA_BusinessObject;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

using OAWebAPI.Models;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/ManufacturingPlanning from the [controller] token. [ApiController]
    /// binds the complex action parameters from the request body, DELETE included, and rejects
    /// invalid models with 400 before any action runs.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class ManufacturingPlanningController : ControllerBase
    {
        /// <summary>
        /// The only instance field, so the controller holds no state between requests beyond this
        /// logger.
        /// </summary>
        private readonly ILogger<ManufacturingPlanningController> _logger;

        /// <summary>
        /// ASP.NET Core dependency injection supplies the logger when it creates the controller for
        /// a request.
        /// </summary>
        public ManufacturingPlanningController(ILogger<ManufacturingPlanningController> logger)
        {
            _logger = logger;
        }

        // POST: api/ManufacturingPlanning
        [HttpPost]
        public async Task<ActionResult> PostManufacturingPlanning(OAWebAPI.Models.ManufacturingPlanningInput manufacturingPlanning)
        {
            // The method has no await, so it runs synchronously and returns a completed task.
            // oDataBase is created before the try so that the catch block and the shared exit can
            // record errors on it and close it, even when Connect fails.
            DataBase oDataBase;
            string ConnectionString = "";
            string Token = "";
            // Passed by ref to Connect, which can write the logon failure text into it; every
            // failure exit hands it to CombineErrors.
            string ErrorString = "";
            int SQLReturn;
            DateTime Now = DateTime.MinValue;
            // Only the failure exit assigns this list, from CombineErrors; the success path never
            // uses it.
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            oDataBase = new DataBase();
            // Tools supplies AddError, which records an exception on oDataBase, and CombineErrors,
            // which builds the error list for the 400 response.
            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn LogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                // The token comes from the request body and not from a header, so each request
                // carries its own credentials for opening the database.
                if (LogOn.Connect(manufacturingPlanning.Token, ref oDataBase, ref ErrorString))
                {
                    // A new business object for each request, so no plan data carries over from
                    // one call to the next.
                    OA_BusinessObject.ManufacturingPlanning oManufacturingPlanning = new OA_BusinessObject.ManufacturingPlanning();
                    // AddNew has to run before the fields are set, because it prepares the object
                    // that the assignments below change.
                    oManufacturingPlanning.AddNew(oDataBase, 0);
                    // Only non-null request values are copied, so a field the client leaves out
                    // keeps whatever value AddNew left on the object.
                    if (manufacturingPlanning.Comment != null) { oManufacturingPlanning.Comment = manufacturingPlanning.Comment; }
                    // The cast unwraps the nullable request value, which the null check has just
                    // shown to be present.
                    if (manufacturingPlanning.OA_ItemsID != null) { oManufacturingPlanning.OA_ItemsID = (int)manufacturingPlanning.OA_ItemsID; }
                    if (manufacturingPlanning.OA_ManufacturingPlanningOrderID != null) { oManufacturingPlanning.OA_ManufacturingPlanningOrderID = (int)manufacturingPlanning.OA_ManufacturingPlanningOrderID; }
                    if (manufacturingPlanning.OA_StockUnitsID != null) { oManufacturingPlanning.OA_StockUnitsID = (int)manufacturingPlanning.OA_StockUnitsID; }
                    // Quantity is unwrapped to double to match the business object's property; a
                    // missing quantity leaves the AddNew value in place.
                    if (manufacturingPlanning.Quantity != null) { oManufacturingPlanning.Quantity = (double)manufacturingPlanning.Quantity; }
                    if (manufacturingPlanning.Unit != null) { oManufacturingPlanning.Unit = manufacturingPlanning.Unit; }

                    // The material lines are written into the table the business object holds, and
                    // Update persists them from there, so they must be filled in before Update is
                    // called.
                    DataTable DataTable = oManufacturingPlanning.GetDataTableManufacturingPlanningBOM();

                    // Clear empties the table first so that the stored lines end up being exactly
                    // the lines in the request.
                    DataTable.Clear();
                    // A null ManufacturingPlanningBOMTable throws here and is reported through the
                    // catch block; an empty list saves the plan with no material lines.
                    if (manufacturingPlanning.ManufacturingPlanningBOMTable.Count > 0)
                    {
                        // Each request line becomes one row, added in list order; for example, a
                        // list of three lines gives three rows, with i running 0, 1, 2.
                        for (int i = 0; i < manufacturingPlanning.ManufacturingPlanningBOMTable.Count; i++)
                        {
                            // A null value in a line leaves that column at its default, so omitted
                            // values are not set explicitly.
                            DataRow DataRow = DataTable.NewRow();
                            // These column names, spaces included, must match the table from
                            // GetDataTableManufacturingPlanningBOM exactly; any mismatch throws
                            // and the whole request fails.
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_ItemsID != null) { DataRow["OA_ItemsID"] = (int)manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_ItemsID; }
                            // The same pattern repeats for each column: test the request value for
                            // null, unwrap it to the column's type, then store it.
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_StockUnitsID != null) { DataRow["OA_StockUnitsID"] = (int)manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_StockUnitsID; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_CostDriverID != null) { DataRow["OA_CostDriverID"] = (int)manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_CostDriverID; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].Quantity != null) { DataRow["Quantity"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].Quantity; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].Unit != null) { DataRow["Unit"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].Unit; }
                            // Request property names and column names differ in spelling:
                            // QuantityForOneProduct is stored under "Quantity for one product".
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].QuantityForOneProduct != null) { DataRow["Quantity for one product"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].QuantityForOneProduct; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].StockRegisterRate != null) { DataRow["Stock register rate"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].StockRegisterRate; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].QuantityInRegisterUnit != null) { DataRow["Quantity in register unit"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].QuantityInRegisterUnit; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_StockUnitsIDItem != null) { DataRow["OA_StockUnitsIDItem"] = (int)manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_StockUnitsIDItem; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].RegisterUnit != null) { DataRow["Register unit"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].RegisterUnit; }
                            // SequenceNumber is copied from the request and not taken from i, so
                            // line order in the stored plan depends on what the client sends.
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].SequenceNumber != null) { DataRow["SequenceNumber"] = (int)manufacturingPlanning.ManufacturingPlanningBOMTable[i].SequenceNumber; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].Code != null) { DataRow["Code"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].Code; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].MaterialName != null) { DataRow["Material name"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].MaterialName; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].ItemType != null) { DataRow["Item type"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].ItemType; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].CostDriver != null) { DataRow["Cost driver"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].CostDriver; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchasePrice != null) { DataRow["Purchase price"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchasePrice; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseAmount != null) { DataRow["Purchase amount"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseAmount; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalent != null) { DataRow["Purchase equivalent"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalent; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalent2 != null) { DataRow["Purchase equivalent2"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalent2; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_CurrenciesID != null) { DataRow["OA_CurrenciesID"] = (int)manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_CurrenciesID; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseCurrency != null) { DataRow["Purchase currency"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseCurrency; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].VATRate != null) { DataRow["VATRate"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].VATRate; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].VAT != null) { DataRow["VAT"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].VAT; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseAmountWithoutVAT != null) { DataRow["Purchase amount without VAT"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseAmountWithoutVAT; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalentWithoutVAT != null) { DataRow["Purchase equivalent without VAT"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalentWithoutVAT; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalent2WithoutVAT != null) { DataRow["Purchase equivalent2 without VAT"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalent2WithoutVAT; }
                            // The date is unwrapped to DateTime; leaving it out keeps the column's
                            // default for the new row.
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PriceLastUpdateDate != null) { DataRow["Price last update date"] = (DateTime)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PriceLastUpdateDate; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseRate != null) { DataRow["Purchase rate"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseRate; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseRate2 != null) { DataRow["Purchase rate2"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseRate2; }
                            // Unlike the other non-string fields, this value is assigned without a
                            // cast; the column's own type decides whether the row accepts it.
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseRateIsFixed != null) { DataRow["Purchase rate is fixed"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseRateIsFixed; }
                            // NewRow only creates a detached row with the table's schema, and the
                            // line reaches the table only through Rows.Add. A constraint broken
                            // here, such as a missing required value, throws, and the catch block
                            // reports it.
                            DataTable.Rows.Add(DataRow);
                        }
                    }

                    // Declared here and set only by Update; the success branch reads it right
                    // away.
                    bool Success;
                    // When Update returns false, its errors are already on oDataBase and are
                    // returned by CombineErrors below.
                    Success = oManufacturingPlanning.Update(false);
                    if (Success)
                    {
                        // ReturnID is the body of the 200 response and carries the stored record's
                        // identifier together with its field name.
                        ReturnID ReturnID = new ReturnID();
                        // The ID is read after Update so that the caller receives the identifier
                        // of the stored record.
                        ReturnID.ID = oManufacturingPlanning.ID;
                        // IDFieldName is passed on unchanged from the business object, next to the
                        // ID.
                        ReturnID.IDFieldName = oManufacturingPlanning.IDFieldName;

                        // The business object is disposed before its database is closed, and the
                        // success path does both here because it returns before reaching the
                        // shared exit.
                        oManufacturingPlanning.Dispose();
                        oDataBase.CloseDatabase();
                        oDataBase.Dispose();

                        // The ReturnID is serialized as the JSON body of the 200 response.
                        return Ok(ReturnID);
                    }
                    else { oManufacturingPlanning.Dispose(); }
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded on oDataBase so that CombineErrors includes it
                // in the 400 response.
                t.AddError(oDataBase, -1, ex.Message, "", "", "ManufacturingPlanningsController", "PostTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Shared failure exit for logon failure, update failure and exceptions; the connection
            // is closed here because none of the success paths reached this point.
            Errors = t.CombineErrors(oDataBase, ErrorString);

            // Closing happens whether or not Connect succeeded, so CloseDatabase is also called on
            // a connection that may never have opened.
            oDataBase.CloseDatabase();
            oDataBase.Dispose();
            // The 400 body is the list from CombineErrors, so clients receive the same error
            // format from logon, validation, update and exception failures.
            return BadRequest(Errors);
        }

        // PUT api/<ManufacturingPlanningController>
        [HttpPut]
        public async Task<IActionResult> PutManufacturingPlanning(OAWebAPI.Models.ManufacturingPlanningInput manufacturingPlanning)
        {
            // Same setup as the create action: the connection object exists before the try so that
            // every exit can close it.
            DataBase oDataBase;
            string ConnectionString = "";
            string Token = "";
            // Filled by Connect on a failed logon, and passed to CombineErrors both on the early
            // Get-failure return and at the shared exit.
            string ErrorString = "";

            DateTime Now = DateTime.MinValue;
            // Assigned on the Get-failure return and at the shared exit; the success path leaves
            // it empty.
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            oDataBase = new DataBase();
            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn LogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                // The token is checked before the plan is looked up, so an unauthorised request
                // never reaches Get.
                if (LogOn.Connect(manufacturingPlanning.Token, ref oDataBase, ref ErrorString))
                {
                    // A new object for each request; Get then fills it from the stored plan with
                    // the ID taken from the body.
                    OA_BusinessObject.ManufacturingPlanning oManufacturingPlanning = new OA_BusinessObject.ManufacturingPlanning();
                    // Get loads the current record first, so that header fields left out of the
                    // request keep their stored values.
                    bool Success=oManufacturingPlanning.Get(manufacturingPlanning.OA_ManufacturingPlanningID, oDataBase, false);
                    // A plan that is not found, or fails to load, returns 400 at once and the
                    // connection is closed on this path as well.
                    if (!Success) { Errors = t.CombineErrors(oDataBase, ErrorString);
                        // On this early return the business object is disposed before the
                        // database, in the same order as on the success path.
                        oManufacturingPlanning.Dispose();
                        oDataBase.CloseDatabase();
                        oDataBase.Dispose();

                        // This 400 carries the errors from Get together with ErrorString, in the
                        // same form as the shared exit.
                        return BadRequest(Errors);
                    }

                    // The header fields are applied on top of the loaded values, so a null in the
                    // request keeps the stored value; this endpoint has no way to clear a header
                    // field.
                    if (manufacturingPlanning.Comment != null) { oManufacturingPlanning.Comment = manufacturingPlanning.Comment; }
                    // Item, order and stock unit IDs are unwrapped to int only when they are
                    // present.
                    if (manufacturingPlanning.OA_ItemsID != null) { oManufacturingPlanning.OA_ItemsID = (int)manufacturingPlanning.OA_ItemsID; }
                    if (manufacturingPlanning.OA_ManufacturingPlanningOrderID != null) { oManufacturingPlanning.OA_ManufacturingPlanningOrderID = (int)manufacturingPlanning.OA_ManufacturingPlanningOrderID; }
                    if (manufacturingPlanning.OA_StockUnitsID != null) { oManufacturingPlanning.OA_StockUnitsID = (int)manufacturingPlanning.OA_StockUnitsID; }
                    if (manufacturingPlanning.Quantity != null) { oManufacturingPlanning.Quantity = (double)manufacturingPlanning.Quantity; }
                    if (manufacturingPlanning.Unit != null) { oManufacturingPlanning.Unit = manufacturingPlanning.Unit; }

                    // The table is taken only after Get, so it belongs to the loaded plan.
                    DataTable DataTable= oManufacturingPlanning.GetDataTableManufacturingPlanningBOM();

                    // Clearing drops every existing material line, so a request that sends an
                    // empty list removes all lines from the plan.
                    DataTable.Clear();
                    // A null list throws NullReferenceException here and ends at the catch block.
                    // With Count 0 the loop would not run either, so both cases leave the table
                    // empty.
                    if (manufacturingPlanning.ManufacturingPlanningBOMTable.Count > 0)
                    {
                        // Unlike the header fields, material lines are replaced as a whole: every
                        // line kept after the update has to be sent again in full.
                        for (int i = 0; i < manufacturingPlanning.ManufacturingPlanningBOMTable.Count; i++)
                        {
                            // The new row starts with the table's column defaults; only the
                            // non-null request values below overwrite them.
                            DataRow DataRow=DataTable.NewRow();
                            // These column names must match the create path and the business
                            // object's table exactly.
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_ItemsID != null) { DataRow["OA_ItemsID"] = (int)manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_ItemsID; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_StockUnitsID != null) { DataRow["OA_StockUnitsID"] = (int)manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_StockUnitsID; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_CostDriverID != null) { DataRow["OA_CostDriverID"] = (int)manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_CostDriverID; }
                            // Quantity on a line is separate from the plan header's Quantity, and
                            // the two are copied independently.
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].Quantity != null) { DataRow["Quantity"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].Quantity; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].Unit != null) { DataRow["Unit"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].Unit; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].QuantityForOneProduct != null) { DataRow["Quantity for one product"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].QuantityForOneProduct; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].StockRegisterRate != null) { DataRow["Stock register rate"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].StockRegisterRate; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].QuantityInRegisterUnit != null) { DataRow["Quantity in register unit"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].QuantityInRegisterUnit; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_StockUnitsIDItem != null) { DataRow["OA_StockUnitsIDItem"] = (int)manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_StockUnitsIDItem; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].RegisterUnit != null) { DataRow["Register unit"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].RegisterUnit; }
                            // The stored SequenceNumber comes only from the request; nothing here
                            // renumbers lines after the replacement.
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].SequenceNumber != null) { DataRow["SequenceNumber"] = (int)manufacturingPlanning.ManufacturingPlanningBOMTable[i].SequenceNumber; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].Code != null) { DataRow["Code"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].Code; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].MaterialName != null) { DataRow["Material name"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].MaterialName; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].ItemType != null) { DataRow["Item type"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].ItemType; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].CostDriver != null) { DataRow["Cost driver"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].CostDriver; }
                            // Purchase price, amount and equivalents are stored exactly as the
                            // client sends them; none of these values is computed here.
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchasePrice != null) { DataRow["Purchase price"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchasePrice; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseAmount != null) { DataRow["Purchase amount"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseAmount; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalent != null) { DataRow["Purchase equivalent"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalent; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalent2 != null) { DataRow["Purchase equivalent2"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalent2; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_CurrenciesID != null) { DataRow["OA_CurrenciesID"] = (int)manufacturingPlanning.ManufacturingPlanningBOMTable[i].OA_CurrenciesID; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseCurrency != null) { DataRow["Purchase currency"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseCurrency; }
                            // VAT rate and VAT amount are set independently, so nothing here keeps
                            // them consistent with each other.
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].VATRate != null) { DataRow["VATRate"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].VATRate; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].VAT != null) { DataRow["VAT"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].VAT; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseAmountWithoutVAT != null) { DataRow["Purchase amount without VAT"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseAmountWithoutVAT; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalentWithoutVAT != null) { DataRow["Purchase equivalent without VAT"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalentWithoutVAT; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalent2WithoutVAT != null) { DataRow["Purchase equivalent2 without VAT"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseEquivalent2WithoutVAT; }
                            // Cast to DateTime in the same way as on the create path.
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PriceLastUpdateDate != null) { DataRow["Price last update date"] = (DateTime)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PriceLastUpdateDate; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseRate != null) { DataRow["Purchase rate"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseRate; }
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseRate2 != null) { DataRow["Purchase rate2"] = (double)manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseRate2; }
                            // Assigned without a cast, as on the create path, so the column type
                            // decides whether the row accepts the value.
                            if (manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseRateIsFixed != null) { DataRow["Purchase rate is fixed"] = manufacturingPlanning.ManufacturingPlanningBOMTable[i].PurchaseRateIsFixed; }
                            // Without Rows.Add the row stays detached and Update would not see it.
                            DataTable.Rows.Add(DataRow);
                        }
                    }

                    // A failed update falls through to the shared error exit below, which returns
                    // whatever errors Update recorded.
                    Success=oManufacturingPlanning.Update(false);
                    // On false, the business object is disposed in the else branch and control
                    // goes on to the shared exit.
                    if (Success)
                    {
                        // For an update the returned ID is that of the plan loaded by Get, read
                        // back after Update.
                        ReturnID ReturnID=new ReturnID();
                        ReturnID.ID = oManufacturingPlanning.ID;
                        ReturnID.IDFieldName = oManufacturingPlanning.IDFieldName;

                        // The success path disposes and closes here because it returns before
                        // reaching the shared exit.
                        oManufacturingPlanning.Dispose();
                        oDataBase.CloseDatabase();
                        oDataBase.Dispose();

                        // 200 with the same ReturnID shape as the create action, so clients can
                        // handle both responses the same way.
                        return Ok(ReturnID);
                    } else { oManufacturingPlanning.Dispose(); }
                }
            }
            catch (Exception ex)
            {
                // The message is recorded on oDataBase so that CombineErrors returns it.
                t.AddError(oDataBase, -1, ex.Message, "", "", "ManufacturingPlanningsController", "PutTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Collects whatever Update or the caught exception recorded on oDataBase, together
            // with any logon error text.
            Errors = t.CombineErrors(oDataBase, ErrorString);

            // The connection is closed on every failure path that gets this far, including a
            // failed logon.
            oDataBase.CloseDatabase();
            oDataBase.Dispose();
            // Same 400 error-list format as the other two actions.
            return BadRequest(Errors);
        }

        // DELETE api/<ManufacturingPlanningController>
        [HttpDelete]
        public async Task<IActionResult> DeleteManufacturingPlanning(OAWebAPI.Models.ManufacturingPlanningInput manufacturingPlanning)
        {

            // No error list is declared up front here; it is created only at the failure exit
            // below.
            DataBase oDataBase;
            string ConnectionString = "";
            string Token = "";
            string ErrorString = "";
            DateTime Now = DateTime.MinValue;

            // Created before the try so the catch block and the exit below can always use it.
            oDataBase = new DataBase();
            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn LogOn = new OAWebAPI.Controllers.LogOn();

            try
            {
                // Only Token and OA_ManufacturingPlanningID from the body are used by this action;
                // the other fields are ignored.
                if (LogOn.Connect(manufacturingPlanning.Token, ref oDataBase, ref ErrorString))
                {
                    // No Get is called, so a failed Delete, such as an unknown ID, is reported
                    // through the errors Delete records on oDataBase.
                    OA_BusinessObject.ManufacturingPlanning oManufacturingPlanning = new OA_BusinessObject.ManufacturingPlanning();
                    // Delete takes the ID itself, so no Get is needed first.
                    bool Success=oManufacturingPlanning.Delete(manufacturingPlanning.OA_ManufacturingPlanningID, oDataBase, false);
                    // On false, the business object is disposed in the else branch and control
                    // falls through to the error exit.
                    if (Success)
                    {
                        // Returns the same ReturnID shape as create and update, which lets one
                        // client handler cover all three actions.
                        ReturnID ReturnID = new ReturnID();
                        // The ID and IDFieldName returned here are read from the object after
                        // Delete.
                        ReturnID.ID = oManufacturingPlanning.ID;
                        // IDFieldName is read after Delete, just like the ID.
                        ReturnID.IDFieldName = oManufacturingPlanning.IDFieldName;

                        // Disposed and closed here because this return bypasses the shared exit.
                        oManufacturingPlanning.Dispose();
                        oDataBase.CloseDatabase();
                        oDataBase.Dispose();

                        // 200 with the ReturnID once the delete has succeeded.
                        return Ok(ReturnID);
                    } else { oManufacturingPlanning.Dispose(); }
                }
            }
            catch (Exception ex)
            {
                // The controller and action names passed here are literal strings that label the
                // error record; renaming the method does not change them.
                t.AddError(oDataBase, -1, ex.Message, "", "", "ManufacturingPlanningsController", "DeleteTransaction", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Shared failure exit for a failed logon, a failed delete or an exception.
            List<OAWebAPI.Models.Error> Errors = t.CombineErrors(oDataBase, ErrorString);

            // Reached after a failed logon, a failed delete or an exception, and closes the
            // connection in each case.
            oDataBase.CloseDatabase();
            oDataBase.Dispose();

            // 400 with the combined error list, in the same format as the create and update
            // actions.
            return BadRequest(Errors);
        }
    }
}
