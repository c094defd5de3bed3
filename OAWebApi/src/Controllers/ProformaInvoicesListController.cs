/*
 * Returns a filtered, sorted and paged list of proforma invoices as a string built by ListResult.
 * After LogOn.Connect prepares the database from the token, ProformaInvoices.GetDataTable reads
 * the rows. M.RowCount and M.PageCount are then read and combined with the request's paging
 * settings. Success depends on DB.ErrorsCount being zero. Otherwise, or after an exception, the
 * errors are combined into a 400 response.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using OAWebAPI.Controllers;
using System.Collections.Generic;
using OAWebAPI.Models;
using Newtonsoft.Json;
using System.Data;
using System.Reflection;
using OA_BusinessObject;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class ProformaInvoicesListController : ControllerBase
    {
        private readonly ILogger<ProformaInvoicesListController> _logger;

        public ProformaInvoicesListController(ILogger<ProformaInvoicesListController> logger)
        {
            _logger = logger;
        }

        
        /// <summary>
        /// Takes the token, filter, sort and paging settings from the request body. It returns 200
        /// with the list text or 400 with errors.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ListProps LP)
        {


            string AppURL = "";
            string AssemblyName = "";
            string ErrorText = "";
            string Result = "";
            DateTime LogOnTime = DateTime.MinValue;
            List<Error> Errors = new List<Error>();


            DataBase DB = new DataBase();
            Tools t = new Tools();

            LogOn l = new LogOn();

            try
            {
                if (l.Connect(LP.Token, ref DB, ref ErrorText))
                {
                    ProformaInvoices M = new ProformaInvoices();
                    DataTable Table = M.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                 
                    // GetDataTable reports problems through DB rather than through its return
                    // value, so any error count above zero counts as failure.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult ListResult = new ListResult();
                        // RowCount and PageCount are read from M after GetDataTable and passed
                        // along with the request's TopRecordsCount and PageNumber.
                        Result = ListResult.GetListResult(M.RowCount, M.PageCount, LP.TopRecordsCount, LP.PageNumber, Table);

                        ListResult.Dispose();
                        ListResult = null;
                        if (Table != null) { Table = null; }
                        M.Dispose();
                        DB.CloseDatabase();
                        DB.Dispose();

                        return Ok(Result);
                    }
                    else
                    {
                        M.Dispose();
                    }


                }
            }
            catch (Exception exc)
            {
                // The exception message is recorded against DB so that CombineErrors below
                // includes it.
                t.AddError(DB, -1, exc.Message, "", "", "ProformaInvoicesListController", "PostListProps", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }


            // This exit is reached when Connect fails, when DB holds errors, or after an
            // exception.
            Errors = t.CombineErrors(DB, ErrorText);

            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }    }
    }
