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
    /// List of orders from byuers
    /// </summary>
    [ApiController]
    [Route("api/[controller]")]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class OrdersFromByuersListController : ControllerBase
    {
        private readonly ILogger<OrdersFromByuersListController> _logger;

        public OrdersFromByuersListController(ILogger<OrdersFromByuersListController> logger)
        {

            _logger = logger;
        }

        /// <summary>
        /// List of order from byuers documents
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
        ///          Pasive partner     AddressName    <br />
        ///          Pasive partner no.     CustomerID    <br />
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
        ///          AddressName    <br />
        ///          CustomerID    <br />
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
        ///          OA_TransactionsID    <br />
        ///          Evidences    <br />
        ///Filter properties: see the ORIS application search manual<br />
        ///Order of filter execution:
        ///          Type = 'H8'    <br />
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

            // DB is created outside the try so that errors can still be recorded against it, and
            // it can be closed, if Connect or the query throws.
            DB = new OA_BusinessObject.DataBase();
            Tools t = new Tools();
            LogOn lg = new LogOn();

            try
            {
                // If Connect fails, the query is skipped and the 400 carries the errors Connect
                // recorded.
                if (lg.Connect(LP.Token, ref DB, ref OSUserName))
                {
                    OA_BusinessObject.OrdersFromByuers S = new OA_BusinessObject.OrdersFromByuers();
                    // GetDataTable applies the filter, sort, and page, and sets RowCount and
                    // PageCount on S as it does; those values feed the result below.
                    DataTable dt = S.GetDataTable(DB, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);

                    // Query problems such as an unknown sort column surface as errors in DB rather
                    // than as an exception, so they are checked here.
                    if (DB.ErrorsCount() == 0)
                    {
                        ListResult lr = new ListResult();
                        // The page number and page size are echoed into the result along with the
                        // totals, so clients can page through the list.
                        s = lr.GetListResult(S.RowCount, S.PageCount, LP.TopRecordsCount, LP.PageNumber, dt);

                        lr.Dispose();
                        lr = null;

                        if (dt != null) dt = null;

                        S.Dispose();

                        DB.CloseDatabase();
                        DB.Dispose();
                        // All data is already serialized into s, so closing the connection before
                        // the return is fine.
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
                t.AddError(DB, -1, ex.Message, "", "", "OrderFromBuyersListController", "PostListProps", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // Every failure path converges here: the recorded errors are combined, the connection
            // is closed, and they are returned as a 400.
            errors = t.CombineErrors(DB, OSUserName);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(errors);
        }
    }
}
