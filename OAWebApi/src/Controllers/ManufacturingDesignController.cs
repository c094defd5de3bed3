/*
 * Creates, updates and deletes a manufacturing design together with its bill-of-materials rows.
 * Each action opens a database session from the request token through LogOn and works on an
 * OA_BusinessObject.ManufacturingDesign. On success it returns a ReturnID carrying the record's ID
 * and ID field name with 200. POST and PUT map the request the same way: only header fields the
 * request sends are written, while the BOM table is cleared and rebuilt from the request list, so
 * the request's rows replace the stored ones. Every failure, including a rejected token or an
 * exception, ends in a tail that combines the errors recorded on DB, closes the session and
 * returns them with 400.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;


namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The route resolves to api/ManufacturingDesign, so POST, PUT and DELETE on that one path
    /// select the action; the group name places it under Manufacturing in the API description.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Manufacturing")]
    public class ManufacturingDesignController : ControllerBase
    {
        private readonly ILogger<ManufacturingDesignController> _logger;

        /// <summary>
        /// The logger is supplied by ASP.NET Core dependency injection and kept in _logger.
        /// </summary>
        public ManufacturingDesignController(ILogger<ManufacturingDesignController> logger)
        {
            _logger = logger;
        }

        ///<summary>Add new ManufacturingDesign</summary>
        [HttpPost]
        public async Task<ActionResult> PostManufacturingDesign(OAWebAPI.Models.ManufacturingDesign manufacturingDesign)
        {
            DataBase DB;
            string RetVal = string.Empty;
            string ErrorScreen = string.Empty;
            string User_GUID = string.Empty;
            int nRowsAffacted = 0;
            int nRow;
            DateTime dtNull = DateTime.MinValue;

            System.Collections.Generic.List<OAWebAPI.Models.Error> Errors = new System.Collections.Generic.List<OAWebAPI.Models.Error>();

            // DB is created before the try so the catch and the tail can record errors on it and
            // close it on every path.
            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();

            try
            {
                // For a token Connect rejects, no design is created and the request ends in the
                // error tail.
                if (LO.Connect(manufacturingDesign.Token, ref DB, ref User_GUID))
                {
                    bool bRes;

                    OA_BusinessObject.ManufacturingDesign ManufacturingDesraw = new OA_BusinessObject.ManufacturingDesign();
                    // AddNew prepares a new record on DB before any field is set, so the
                    // assignments below fill that new record.
                    ManufacturingDesraw.AddNew(DB);
                    // A null field leaves the value AddNew gave it; the nullable numbers are cast
                    // only after the null check, so the casts cannot throw.
                    if (manufacturingDesign.Comment != null) {ManufacturingDesraw.Comment = manufacturingDesign.Comment;}
                    if (manufacturingDesign.OA_ItemsID != null){ ManufacturingDesraw.OA_ItemsID = (int)manufacturingDesign.OA_ItemsID;}
                    if (manufacturingDesign.OA_StockUnitsID != null){ ManufacturingDesraw.OA_StockUnitsID = (int)manufacturingDesign.OA_StockUnitsID;}
                    if (manufacturingDesign.Quantity != null){ ManufacturingDesraw.Quantity = (double)manufacturingDesign.Quantity;}
                    if (manufacturingDesign.Unit != null){ ManufacturingDesraw.Unit = manufacturingDesign.Unit;}
                    // The BOM table comes from the business object, so the rows added here are
                    // what Update saves. Clear makes the request list the whole BOM, and an empty
                    // list saves a design with no BOM rows. A null list throws on Count and ends
                    // in the catch.
                    var ManufacturingDesignBOM = ManufacturingDesraw.GetDataTableManufacturingDesignBOM();
                    ManufacturingDesignBOM.Clear();
                    if (manufacturingDesign.ManufacturingDesignBOMs.Count > 0)
                    {
                        for (nRow = 0; nRow < manufacturingDesign.ManufacturingDesignBOMs.Count; nRow++)
                        {
                            var dr = ManufacturingDesignBOM.NewRow();
                            // Column names, including the spaced ones such as Item type and Cost
                            // driver, must match the table's columns exactly, or the indexer
                            // throws and the request ends in the catch. A null member leaves that
                            // column at the new row's default.
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].OA_ItemsID != null){ dr["OA_ItemsID"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].OA_ItemsID;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].OA_StockUnitsID != null){ dr["OA_StockUnitsID"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].OA_StockUnitsID;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].Code != null) {dr["Code"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].Code;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].Unit != null) {dr["Unit"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].Unit;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].SequenceNumber != null) {dr["SequenceNumber"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].SequenceNumber;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].ItemType != null) {dr["Item type"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].ItemType;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].MaterialName != null) {dr["Material name"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].MaterialName;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].Quantity != null) {dr["Quantity"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].Quantity;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].OA_CostDriverID != null){ dr["OA_CostDriverID"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].OA_CostDriverID;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].CostDriver != null){ dr["Cost driver"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].CostDriver;} 
                            // Each row is added only after all its columns are set, so a row that
                            // throws partway never reaches the table.
                            ManufacturingDesignBOM.Rows.Add(dr);
                        }
                    }
                    // now we update the record
                    bRes = ManufacturingDesraw.Update(false);
                    // If Update Ok - return OK
                    if (bRes)
                    {
                        // ID and IDFieldName are read after Update succeeds and before Dispose, so
                        // they describe the record just saved.
                        OAWebAPI.Models.ReturnID Output = new OAWebAPI.Models.ReturnID(); ;
                        Output.ID = ManufacturingDesraw.ID;
                        Output.IDFieldName = ManufacturingDesraw.IDFieldName;
                        ManufacturingDesraw.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(Output);
                    }
                    // When Update returns false, the object is disposed and the tail reports
                    // whatever errors were recorded on DB.
                    ManufacturingDesraw.Dispose();
                }
            }
            catch (Exception aErr)
            {
                // The exception message is recorded against DB with code -1 so that CombineErrors
                // below returns it with the other errors.
                T.AddError(DB, -1, aErr.Message, "", "", "ManufacturingDesignsController", "PostManufacturingDesign", "JaldaDorWebService", "JaldaDor");
            }
            // This tail runs for a rejected token, a failed Update or any exception; a successful
            // save has already returned.
            Errors = T.CombineErrors(DB, User_GUID);
            DB.CloseDatabase();


            DB.Dispose();

            return BadRequest((Errors));
        }

        /// <summary>Update existing ManufacturingDesign</summary>
        [HttpPut]
        public async Task<IActionResult> PutManufacturingDesign(OAWebAPI.Models.ManufacturingDesign manufacturingDesign)
        {
            DataBase DB;
            string RetVal = string.Empty;
            string ErrorScreen = string.Empty;
            string User_GUID = string.Empty;
            DateTime dtNull = DateTime.MinValue;
            System.Collections.Generic.List<OAWebAPI.Models.Error> Errors = new System.Collections.Generic.List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();

            try
            {
                if (LO.Connect(manufacturingDesign.Token, ref DB, ref User_GUID))
                {
                    bool bRes;
                    int nRow;
                    OA_BusinessObject.ManufacturingDesign ManufacturingDesraw = new OA_BusinessObject.ManufacturingDesign();
                    // The design is loaded by OA_ManufacturingDesignID before anything is changed.
                    // A missing ID makes the cast throw and ends in the catch, and a failed load
                    // returns the recorded errors at once without saving.
                    if (!ManufacturingDesraw.GetByID((int)manufacturingDesign.OA_ManufacturingDesignID, DB, false))
                    {
                        Errors = T.CombineErrors(DB, User_GUID);
                        ManufacturingDesraw.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return BadRequest(Errors);
                    }
                    // Header fields the request omits keep their loaded values, so PUT works as a
                    // partial update of the header.
                    if (manufacturingDesign.Comment != null) { ManufacturingDesraw.Comment = manufacturingDesign.Comment; }
                    if (manufacturingDesign.OA_ItemsID != null){ ManufacturingDesraw.OA_ItemsID = (int)manufacturingDesign.OA_ItemsID;}
                    if (manufacturingDesign.OA_StockUnitsID != null){ ManufacturingDesraw.OA_StockUnitsID = (int)manufacturingDesign.OA_StockUnitsID;}
                    if (manufacturingDesign.Quantity != null){ ManufacturingDesraw.Quantity = (double)manufacturingDesign.Quantity;}
                    if (manufacturingDesign.Unit != null){ ManufacturingDesraw.Unit = manufacturingDesign.Unit;}
                    // The BOM is not merged the way the header is: Clear discards the loaded rows
                    // and the request list becomes the full BOM, so a PUT with an empty list
                    // removes every BOM row of the design.
                    var ManufacturingDesignBOM = ManufacturingDesraw.GetDataTableManufacturingDesignBOM();
                    ManufacturingDesignBOM.Clear();
                    if (manufacturingDesign.ManufacturingDesignBOMs.Count > 0)
                    {
                        for (nRow = 0; nRow < manufacturingDesign.ManufacturingDesignBOMs.Count; nRow++)
                        {
                            var dr = ManufacturingDesignBOM.NewRow();
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].OA_ItemsID != null){ dr["OA_ItemsID"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].OA_ItemsID;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].OA_StockUnitsID != null){ dr["OA_StockUnitsID"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].OA_StockUnitsID;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].Code != null){ dr["Code"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].Code;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].Unit != null){ dr["Unit"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].Unit;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].SequenceNumber != null){ dr["SequenceNumber"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].SequenceNumber;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].ItemType != null){ dr["Item type"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].ItemType;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].MaterialName != null){ dr["Material name"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].MaterialName;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].Quantity != null){ dr["Quantity"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].Quantity;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].OA_CostDriverID != null) { dr["OA_CostDriverID"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].OA_CostDriverID;}
                            if (manufacturingDesign.ManufacturingDesignBOMs[nRow].CostDriver != null){ dr["Cost driver"] = manufacturingDesign.ManufacturingDesignBOMs[nRow].CostDriver;}
                            ManufacturingDesignBOM.Rows.Add(dr);
                        }
                    }
                    // now we update the record
                    bRes = ManufacturingDesraw.Update(false);
                    // If Update Ok - return OK
                    if (bRes)
                    {
                        // The identity is read from the loaded-and-saved object before it is
                        // disposed.
                        OAWebAPI.Models.ReturnID Output = new OAWebAPI.Models.ReturnID(); ;
                        Output.ID = ManufacturingDesraw.ID;
                        Output.IDFieldName = ManufacturingDesraw.IDFieldName;
                        ManufacturingDesraw.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(Output);
                    }
                    // When Update returns false, control falls through to the tail, which returns
                    // the errors recorded on DB.
                    ManufacturingDesraw.Dispose();
                }
            }
            catch (Exception aErr)
            {
                T.AddError(DB, -1, aErr.Message, "", "", "ManufacturingDesignsController", "PutManufacturingDesign", "JaldaDorWebService", "JaldaDor");
            }
            // Reached after a rejected token, a failed Update or an exception.
            Errors = T.CombineErrors(DB, User_GUID);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest((Errors));
        }

        /// <summary>Delete existing ManufacturingDesign</summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteManufacturingDesign(OAWebAPI.Models.ManufacturingDesign manufacturingDesign) 
        {
            DataBase DB;
            string RetVal = string.Empty;
            string ErrorScreen = string.Empty;
            string User_GUID = string.Empty;
            DateTime dtNull = DateTime.MinValue;
            System.Collections.Generic.List<OAWebAPI.Models.Error> Errors = new System.Collections.Generic.List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();

            try
            {
                // Only Token and OA_ManufacturingDesignID of the bound model are read; other
                // fields in the body are ignored.
                if (LO.Connect(manufacturingDesign.Token, ref DB, ref User_GUID))
                {
                    bool bRes;
                    OA_BusinessObject.ManufacturingDesign ManufacturingDesraw = new OA_BusinessObject.ManufacturingDesign();
                    
                    // Delete works from the ID and DB alone, without a prior load; a null ID makes
                    // the cast throw and the request ends in the catch.
                    bRes = ManufacturingDesraw.Delete((int)manufacturingDesign.OA_ManufacturingDesignID, DB, false);
                    if (bRes)
                    {
                        OAWebAPI.Models.ReturnID Output = new OAWebAPI.Models.ReturnID(); ;
                        // The returned ID and IDFieldName are whatever the object holds after
                        // Delete returns.
                        Output.ID = ManufacturingDesraw.ID;
                        Output.IDFieldName = ManufacturingDesraw.IDFieldName;
                        ManufacturingDesraw.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();
                        return Ok(Output);
                    }
                    ManufacturingDesraw.Dispose();
                }
            }
            catch (Exception aErr)
            {
                T.AddError(DB, -1, aErr.Message, "", "", "ManufacturingDesignsController", "DeleteManufacturingDesign", "JaldaDorWebService", "JaldaDor");
            }
            // Reached after a rejected token, a false Delete or an exception.
            Errors = T.CombineErrors(DB, User_GUID);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest((Errors));
        }
    }
}
