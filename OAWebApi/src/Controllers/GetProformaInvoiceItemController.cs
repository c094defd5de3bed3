/*
 * Starts a new proforma invoice, copies in whichever header fields the request supplies, adds a
 * single item row from the request's item fields, and returns that row as a JSON string produced
 * by ListResult. The token opens a DataBase session through LogOn.Connect. The ProformaInvoices
 * object is started on that session with AddNew, its header setters are fed first, and its items
 * table is then reset to one row. The JSON result is built only when the DataBase reports no
 * errors after all assignments. A refused connection, a non-zero error count and a caught
 * exception all fall through to one shared exit that returns BadRequest.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using System.Data;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Served at api/GetProformaInvoiceItem, because the [controller] token drops the Controller
    /// suffix from the class name.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetProformaInvoiceItemController : ControllerBase
    {
        private readonly ILogger<GetProformaInvoiceItemController> _logger;

        public GetProformaInvoiceItemController(ILogger<GetProformaInvoiceItemController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<string>> PostGetProformaInvoiceItem(Models.GetProformaInvoiceItemAdd GetProformaInvoiceItem)
        {
            // Declared before the try so the catch and the shared exit below can still use and
            // close it.
            OA_BusinessObject.DataBase s;

            string x = "";
            string AccessError = "";
            string ConnectionError = ""; ;
            string JSONresult = "";
            int errorsCount = 0;
            DateTime dateTimeValue = DateTime.MinValue;
            List<OAWebAPI.Models.Error> errors = new List<OAWebAPI.Models.Error>();

            s = new OA_BusinessObject.DataBase();


            // Created outside the try so the shared exit can dispose it on every path, including a
            // refused connection where AddNew is never called.
            OA_BusinessObject.ProformaInvoices newProformaInvoice = new OA_BusinessObject.ProformaInvoices();

            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn lo = new OAWebAPI.Controllers.LogOn();
            try
            {
                if (lo.Connect(GetProformaInvoiceItem.Token, ref s, ref ConnectionError))
                {
                    newProformaInvoice.AddNew(s);

                    // Each header field is copied only when the request supplies it (a non-null
                    // reference or HasValue). Omitted fields keep whatever value the new document
                    // already holds.
                    if (GetProformaInvoiceItem.DocumentDate.HasValue == true)
                    {
                        newProformaInvoice.DocumentDate = (DateTime)GetProformaInvoiceItem.DocumentDate;
                    }

                    if (GetProformaInvoiceItem.ReceiverCode != null)
                    {
                        newProformaInvoice.ReceiverCode = GetProformaInvoiceItem.ReceiverCode;
                    }

                    if (GetProformaInvoiceItem.ReceiverID.HasValue == true)
                    {
                        newProformaInvoice.ReceiverID = (int)GetProformaInvoiceItem.ReceiverID;
                    }

                    if (GetProformaInvoiceItem.CostCentreName != null)
                    {
                        newProformaInvoice.CostCentreName = GetProformaInvoiceItem.CostCentreName;
                    }

                    if (GetProformaInvoiceItem.OA_CostCentreID.HasValue == true)
                    {
                        newProformaInvoice.OA_CostCentreID = (int)GetProformaInvoiceItem.OA_CostCentreID;
                    }

                    if (GetProformaInvoiceItem.Currency != null)
                    {
                        newProformaInvoice.Currency = GetProformaInvoiceItem.Currency;
                    }


                    if (GetProformaInvoiceItem.OA_CurrenciesID.HasValue == true)
                    {
                        newProformaInvoice.OA_CurrenciesID = (int)GetProformaInvoiceItem.OA_CurrenciesID;
                    }

                    if (GetProformaInvoiceItem.IsRateFixed.HasValue == true)
                    {
                        newProformaInvoice.IsRateFixed = (bool)GetProformaInvoiceItem.IsRateFixed;
                    }
                    if (GetProformaInvoiceItem.Rate.HasValue == true)
                    {
                        newProformaInvoice.Rate = (double)GetProformaInvoiceItem.Rate;
                    }
                    if (GetProformaInvoiceItem.SalePriceType != null)
                    {
                        newProformaInvoice.SalePriceType = GetProformaInvoiceItem.SalePriceType;
                    }


                    if (GetProformaInvoiceItem.OA_SalePriceTypesID.HasValue == true)
                    {
                        newProformaInvoice.OA_SalePriceTypesID = (int)GetProformaInvoiceItem.OA_SalePriceTypesID;
                    }

                    DataTable t_Items = newProformaInvoice.GetDataTableItems();

                    // The items table is emptied and one fresh row is added, so idxRow comes out
                    // as 0: Clear leaves 0 rows, Add makes Count 1, and 1 - 1 = 0.
                    t_Items.Clear();

                    DataRow r = t_Items.NewRow();

                    t_Items.Rows.Add(r);

                    int idxRow = t_Items.Rows.Count - 1;


                    // Item cells follow the same rule as the header. An absent value leaves the
                    // cell as NewRow created it, holding the column's DefaultValue, which is
                    // DBNull unless the column sets one.
                    if (GetProformaInvoiceItem.OA_ItemsID.HasValue == true)
                    {
                        t_Items.Rows[idxRow]["OA_ItemsID"] = GetProformaInvoiceItem.OA_ItemsID;
                    }

                    if (GetProformaInvoiceItem.Unit != null)
                    {
                        t_Items.Rows[idxRow]["Unit"] = GetProformaInvoiceItem.Unit;
                    }


                    if (GetProformaInvoiceItem.OA_StockUnitsID.HasValue == true)
                    {
                        t_Items.Rows[idxRow]["OA_StockUnitsID"] = GetProformaInvoiceItem.OA_StockUnitsID;
                    }


                    if (GetProformaInvoiceItem.Quantity.HasValue == true)
                    {
                        t_Items.Rows[idxRow]["Quantity"] = GetProformaInvoiceItem.Quantity;
                    }

                    if (GetProformaInvoiceItem.Price.HasValue == true)
                    {
                        t_Items.Rows[idxRow]["Price"] = GetProformaInvoiceItem.Price;
                    }


                    // ErrorsCount is read after every setter and cell write, so any error
                    // registered on the DataBase by the calls above blocks the JSON result and
                    // sends the request to the 400 exit.
                    if (s.ErrorsCount() == 0)
                    {
                        ListResult listResult = new ListResult();

                        // ListResult turns the one-row table into the string returned in the 200
                        // body, and it is disposed straight afterwards.
                        JSONresult = listResult.GetListResult(1, t_Items);

                        listResult.Dispose();
                        listResult = null;

                        if (t_Items != null)
                        {
                            t_Items = null;
                        }

                        newProformaInvoice.Dispose();
                        s.CloseDatabase();
                        s.Dispose();

                        return Ok(JSONresult);
                    }
                    newProformaInvoice.Dispose();
                }

            }
            catch (Exception ex)
            {
                t.AddError(s, -1, ex.Message, "", "", "GetProformaInvoiceItemsController", "PostGetProformaInvoiceItem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            }

            // This is the shared exit for a refused connection, a non-zero error count and a
            // caught exception. On the exception path, AddError has already put the message on the
            // DataBase object that CombineErrors receives.
            errors = t.CombineErrors(s, ConnectionError);

            newProformaInvoice.Dispose();
            s.CloseDatabase();
            s.Dispose();

            return BadRequest(errors);
        }
    }
}
