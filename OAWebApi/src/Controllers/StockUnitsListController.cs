/*
 * Serves a POST endpoint that returns one page of stock unit rows as a list string. It connects
 * with the token from the request body. It then asks the stock units object for a data table using
 * the requested record count, filter, sort and page number, and hands the row and page counts with
 * that table to ListResult to build the reply. Any error recorded on the connection or thrown
 * along the way ends in a 400 response carrying the combined error list. The connection is closed
 * and disposed on both paths.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;


namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class StockUnitsListController : ControllerBase
    {

        private readonly ILogger<StockUnitsListController> _logger;

        public StockUnitsListController(ILogger<StockUnitsListController> logger)
        {
            _logger = logger;
        }
        [HttpPost]
        public async Task<ActionResult<String>> PostListProps(ListProps LP)
        {
            OA_BusinessObject.DataBase FConn;
            string Result = "";
            string Token = "";
            string CurrUsr ="";
            string LResult = "";
            DateTime LDT = DateTime.MinValue;
            List<OAWebAPI.Models.Error> ErrList = new List<OAWebAPI.Models.Error>();

            FConn = new OA_BusinessObject.DataBase();
            Tools OATool = new Tools();
            LogOn OALogin = new LogOn();
            try
            {
                // A failed connect skips the query and falls through to the error path with
                // whatever errors the connection holds.
                if (OALogin.Connect(LP.Token, ref FConn, ref CurrUsr))
                {
                    OA_BusinessObject.StockUnits Str = new OA_BusinessObject.StockUnits();
                    System.Data.DataTable LDT2 = Str.GetDataTable(FConn, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
                    // Query problems are read from the connection's error count rather than caught
                    // as exceptions, so a nonzero count leads to the 400 path.
                    if (FConn.ErrorsCount() == 0)
                    {
                        ListResult LLS = new ListResult();
                        // Str's row and page counts are read only after GetDataTable has run on
                        // it.
                        LResult = LLS.GetListResult(Str.RowCount, Str.PageCount, LP.TopRecordsCount, LP.PageNumber, LDT2);
                        LLS.Dispose();
                        LLS = null;
                        if(LDT2 != null)
                        {                            
                            LDT2 = null;
                        }
                        Str.Dispose();
                        // The connection is closed here because this path returns before the
                        // shared cleanup below.
                        FConn.CloseDatabase();
                        FConn.Dispose();
                        return Ok(LResult);
                    }
                    Str.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded on the connection so CombineErrors below returns it
                // alongside any errors already stored there.
                OATool.AddError(FConn, -1, ex.Message, "", "", "StockUnitListController", "PostListProps", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }
            // CurrUsr is still empty here if Connect failed or threw before setting it.
            ErrList = OATool.CombineErrors(FConn, CurrUsr);
            FConn.CloseDatabase();
            FConn.Dispose();
            return BadRequest(ErrList);
        }
    }
}
