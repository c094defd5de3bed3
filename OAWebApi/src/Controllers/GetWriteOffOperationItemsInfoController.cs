/*
 * Returns an items summary for a write-off from a single cost centre, built the same way as the
 * transfer summary. LogOn checks the token, a new WriteOffOperation takes the supplied header
 * fields, and one items-table row is filled per request item. ListResult.GetListResult serialises
 * the rows; no total amount is requested and no price column is written. TheData is shared by the
 * logon, the operation and Tools, so it holds all errors, and any error ends in a 400 response
 * listing them.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Models;
using Microsoft.Extensions.Primitives;
using System.Data;
using Microsoft.AspNetCore.Http.HttpResults;
using System.ServiceModel.Channels;
using OAWebAPI;
using System.Text.Json;
using System.Text.Encodings.Web;
using System.Resources;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetWriteOffOperationItemsInfoController : ControllerBase
    {
        private readonly ILogger<GetWriteOffOperationItemsInfoController> _logger;

        public GetWriteOffOperationItemsInfoController(ILogger<GetWriteOffOperationItemsInfoController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetWriteOffOperationItemsInfo(GetWriteOffOperationItemsInfoInput Input)
        {
            DataBase TheData;
            string Token = "";
            string transactinListAsJson = "";
            int TotalPages = 0;
            DateTime EndPeriod = DateTime.MinValue;
            List<Error> ErrorList = new List<Error>();

            TheData = new DataBase();
            OA_BusinessObject.WriteOffOperation TheWriteOffOperation = new OA_BusinessObject.WriteOffOperation();
            Tools TheTools = new Tools();

            try
            {
                LogOn TheLogOn = new LogOn();
                // On a failed logon nothing is built, and control drops to the error response
                // below.
                if (TheLogOn.Connect(Input.Token, ref TheData, ref Token))
                {
                    TheWriteOffOperation.AddNew(TheData);

                    // Only non-null inputs overwrite the values AddNew gave the new write-off.
                    if (Input.DocumentDate != null) { TheWriteOffOperation.DocumentDate = (DateTime)Input.DocumentDate; }
                    if (Input.CostCentre != null) { TheWriteOffOperation.CostCentre = Input.CostCentre; }
                    if (Input.OA_CostCentreID != null) { TheWriteOffOperation.OA_CostCentreID = (int)Input.OA_CostCentreID; }

                    DataTable TheDataTable = TheWriteOffOperation.GetDataTableItems();
                    // The table is emptied first, so rows left by AddNew cannot mix with the
                    // request's items.
                    TheDataTable.Clear();

                    for (int I = 0; I < Input.Items.Count; I++)
                    {
                        DataRow TheDataRow = TheDataTable.NewRow();
                        int RowID = TheDataTable.Rows.Count - 1;

                        // Each item field is written only when present. A missing Quantity, for
                        // example, leaves that cell at the NewRow default.
                        if (Input.Items[I].OA_ItemsID != null) { TheDataRow["OA_ItemsID"] = Input.Items[I].OA_ItemsID; }
                        if (Input.Items[I].Unit != null) { TheDataRow["Unit"] = Input.Items[I].Unit; }
                        if (Input.Items[I].OA_StockUnitsID != null) { TheDataRow["OA_StockUnitsID"] = Input.Items[I].OA_StockUnitsID; }
                        if (Input.Items[I].Quantity != null) { TheDataRow["Quantity"] = Input.Items[I].Quantity; }

                        TheDataTable.Rows.Add(TheDataRow);
                    }

                    // Errors already recorded in TheData block the success branch.
                    if (TheData.ErrorsCount() == 0)
                    {
                        ListResult TheListResult = new ListResult();
                        // The item count goes into GetListResult along with the table. Unlike the
                        // transfer endpoint, no total amount is requested.
                        transactinListAsJson = TheListResult.GetListResult(Input.Items.Count, TheDataTable);
                        TheListResult.Dispose();
                        TheListResult = null;
                        if (TheDataTable != null) { TheDataTable = null; }
                        TheWriteOffOperation.Dispose();
                        TheData.CloseDatabase();
                        TheData.Dispose();
                        return Ok(transactinListAsJson);
                    }
                    TheWriteOffOperation.Dispose();
                }
            }
            catch (Exception Ex) { TheTools.AddError(TheData, -1, Ex.Message, "", "", "GetWriteOffOperationItemsInfoController", "PostGetWriteOffOperationItemsInfo", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error); }
            // Exceptions are recorded on TheData with code -1. CombineErrors then gathers
            // everything held there, together with the value Connect wrote into Token.
            ErrorList = TheTools.CombineErrors(TheData, Token);
            TheWriteOffOperation.Dispose();
            TheData.CloseDatabase();
            TheData.Dispose();
            return BadRequest(ErrorList);
        }
    }
}
