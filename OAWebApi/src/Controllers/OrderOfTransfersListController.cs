using Microsoft.AspNetCore.Mvc;
using System.Data;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.Intrinsics.X86;

using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OA_BusinessObject;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// List of order of transfers
    /// </summary>
    [ApiController]
    [Route("api/[controller]")]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class OrderOfTransfersListController : ControllerBase
    {
        /// <summary>
        /// The logger is never used; errors go through Tools.AddError into the DB error list.
        /// </summary>
        private readonly ILogger<OrderOfTransfersListController> _logger;

        public OrderOfTransfersListController(ILogger<OrderOfTransfersListController> logger)
        {

            _logger = logger;
        }

        /// <summary>
        /// List of order of transfer documents
        /// </summary>
        /// <remarks>
        ///Columns:    <br />
        ///          Type     OrderOfTransfer    <br />
        ///          Number     DocumentNumber    <br />
        ///          Date     DocumentDate    <br />
        ///          Periode     DocumentPeriode    <br />
        ///          Cost centre     CostCentre    <br />
        ///          Evidence number     EvidenceNumber    <br />
        ///          Document currency     DocumentCurrency    <br />
        ///          Exchange rate     DocumentCourse    <br />
        ///          Registration date     RegistrationDate    <br />
        ///          Cost centre from     CostCentreFrom    <br />
        ///          Cost centre to     CostCentreTo    <br />
        ///          Is base document     IsBaseDocument    <br />
        ///          Document comment     DocumentComment    <br />
        ///          Last modified time     LastModifiedTime    <br />
        ///          Sale price type     SalePriceType    <br />
        ///          Status     Status    <br />
        ///          Total     Total    <br />
        ///          Total received     TotalReceived    <br />
        ///          VAT total     VATTotal    <br />
        ///          VAT received     VATReceived    <br />
        ///          Priority     Priority    <br />
        ///          Customer code     CustomerCode    <br />
        ///          OA_TransactionsID     OA_TransactionsID    <br />
        ///          Evidences     Evidences    <br />
        ///Sort list:
        ///          DocumentNumber    <br />
        ///          DocumentDate    <br />
        ///          DocumentPeriod    <br />
        ///          CostCentre    <br />
        ///          EvidenceNumber    <br />
        ///          DocumentCurrency    <br />
        ///          DocumentCourse    <br />
        ///          RegistrationDate    <br />
        ///          CostCentreFrom    <br />
        ///          CostCentreTo    <br />
        ///          IsBaseDocument    <br />
        ///          DocumentComment    <br />
        ///          LastModifiedTime    <br />
        ///          SalePriceType    <br />
        ///          Status    <br />
        ///          Total    <br />
        ///          TotalReceived    <br />
        ///          VATTotal    <br />
        ///          VATReceived    <br />
        ///          Priority    <br />
        ///          CustomerCode    <br />
        ///          OA_TransactionsID    <br />
        ///          Evidences    <br />
        ///Filter properties: see the ORIS application search manual<br />
        ///Order of filter execution:
        ///          Type = 'H6'    <br />
        ///Remarks: 
        ///Simbols: < less    <br /> 
        ///<![CDATA[ <= less or equal    <br /> 
        ///= equal    <br /> 
        ///< > not equal    <br /> 
        /// >= great er or equal    <br /> 
        ///> great er    <br />]]> 
        ///Keywords:
        /// AND    <br /> 
        ///OR    <br /> 
        ///NULL    <br /> 
        ///TRUE    <br /> 
        ///FALSE    <br /> 
        /// STARTS     <br /> 
        /// IN     <br />
        ///Execution order is based on the property index from lowest to highest.
        /// </remarks>
        [HttpPost]
        public async Task<ActionResult<String>> PostListProps(ListProps LP)
        {
            OA_BusinessObject.DataBase DB;
            string IPAddress = "", HostName = "", OSUserName = "", s;
            DateTime EventTime = new DateTime();
            List<Error> errors = new List<Error>();

            // DB is created outside the try so the catch and the exit below can log to it and
            // close it whatever happens.
            DB = new OA_BusinessObject.DataBase();
            Tools t = new Tools();
            LogOn lg = new LogOn();

            try
            {
                // An invalid token skips the query entirely and returns the errors Connect
                // recorded.
                if (lg.Connect(LP.Token, ref DB, ref OSUserName))
                {
                    OA_BusinessObject.OrdersOfTransfers S = new OA_BusinessObject.OrdersOfTransfers();
                    // The filter string is parsed and the paging is applied by GetDataTable; this
                    // call also fills RowCount and PageCount, which are read below.
                    DataTable dt = S.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Errors are checked on DB rather than on dt, since a bad filter or sort is
                    // reported through the error list rather than by a null table.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        // The list result is built as one string from the row and page counts, the
                        // requested page size and number, and the rows themselves.
                        s = lr.GetListResult(S.RowCount, S.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);

                        lr.Dispose();
                        lr = null;

                        if (dt != null) dt = null;

                        S.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();
                        // The connection is closed before returning, so the result string must
                        // already hold all the data.
                        return Ok(s);
                    }
                    else
                    {
                        S.Dispose();                       
                    }
                }
            }
            catch (Exception ex)
            {
                t.AddError(DB, -1, ex.Message, "", "", "OrderOfTransfersListController", "PostListProps", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Shared failure exit for a bad token, query errors or an exception; it always closes
            // the connection.
            errors = t.CombineErrors(DB, OSUserName);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(errors);
        }
    }
}
