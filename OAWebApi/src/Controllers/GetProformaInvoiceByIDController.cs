/*
 * Looks up one proforma invoice by its transaction ID after logging on with the request token,
 * then copies its header fields and every row of its items table into a response model. Connect
 * prepares the shared DataBase object s. Get reads through s, and any errors are collected on it.
 * On each failure path CombineErrors merges those errors with the logon message into the 400 body.
 * On the success path the invoice object is disposed before s is closed and disposed.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Controllers;
using System.Data;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// POST endpoint that returns one proforma invoice header and its lines. Failures come back as
    /// 400 with an error list.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetProformaInvoiceByIDController : ControllerBase
    {
        private readonly ILogger<GetProformaInvoiceByIDController> _logger;

        public GetProformaInvoiceByIDController(ILogger<GetProformaInvoiceByIDController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The request body is a Transaction model, but only its Token and OA_TransactionsID are
        /// read here.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<Models.ProformaInvoiceListItem>> PostProformaInvoice(Models.Transaction proformaInvoice)
        {
            // s is declared outside the try block so that the catch block and the logon failure
            // path can still record errors on it and close it.
            OA_BusinessObject.DataBase s;

            string x = "";
            string AccessError = "";
            // Connect fills this by ref with the logon failure text, and every CombineErrors call
            // passes it on so that text reaches the caller.
            string ConnectionError = ""; ;
            DateTime dateTimeValue = DateTime.MinValue;
            // Each failure path replaces this list with the result of CombineErrors, so its
            // initial empty value is never what gets returned.
            List<OAWebAPI.Models.Error> errors = new List<OAWebAPI.Models.Error>();

            s = new OA_BusinessObject.DataBase();
            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn lo = new OAWebAPI.Controllers.LogOn();

            try
            {
                if (lo.Connect(proformaInvoice.Token, ref s, ref ConnectionError))
                {
                    OA_BusinessObject.ProformaInvoices c = new OA_BusinessObject.ProformaInvoices();

                    // A missing OA_TransactionsID throws on this cast, and the catch turns it into
                    // an error response.
                    bool b = c.Get((int)proformaInvoice.OA_TransactionsID, s);

                    // False means no invoice was loaded, and the reasons are whatever errors Get
                    // left on s.
                    if (b == false)
                    {
                        errors = t.CombineErrors(s, ConnectionError);
                        // The invoice object is released before the connection is closed, in the
                        // same order as on the success path.
                        c.Dispose();
                        s.CloseDatabase();
                        s.Dispose();

                        return BadRequest(errors);
                    }

                    OAWebAPI.Models.ProformaInvoiceListItem pi = new Models.ProformaInvoiceListItem();

                    // The ID in the response comes from the loaded record, not straight from the
                    // request.
                    pi.OA_TransactionsID = c.ID;
                    pi.Amount = c.Amount;
                    pi.CostCentreName = c.CostCentreName;
                    pi.Currency = c.Currency;
                    pi.DebitorCreditorVATType = c.DebitorCreditorVATType;
                    pi.DocumentComment = c.DocumentComment;
                    pi.DocumentDate = c.DocumentDate;
                    pi.DocumentNumber = c.DocumentNumber;
                    pi.Excise = c.Excise;
                    pi.IsRateFixed = c.IsRateFixed;
                    pi.OA_CostCentreID = c.OA_CostCentreID;
                    pi.OA_CurrenciesID = c.OA_CurrenciesID;
                    pi.OA_SalePriceTypesID = c.OA_SalePriceTypesID;
                    pi.OA_StatusID = c.OA_StatusID;
                    pi.OA_TransactionTypesID = c.OA_TransactionTypesID;
                    pi.OwnerVATType = c.OwnerVATType;
                    pi.Rate = c.Rate;
                    pi.ReceiverAddress = c.ReceiverAddress;
                    pi.ReceiverBankAccount = c.ReceiverBankAccount;
                    pi.ReceiverBankCode = c.ReceiverBankCode;
                    pi.ReceiverBankID = c.ReceiverBankID;
                    pi.ReceiverBankName = c.ReceiverBankName;
                    pi.ReceiverCode = c.ReceiverCode;
                    pi.ReceiverID = c.ReceiverID;
                    pi.ReceiverName = c.ReceiverName;
                    // The enum is sent as its underlying int value.
                    pi.SalePriceChangingLastReason = (int)c.SalePriceChangingLastReason;
                    pi.SalePriceType = c.SalePriceType;
                    pi.Status = c.Status;
                    pi.Supplier = c.Supplier;
                    pi.SupplierAddress = c.SupplierAddress;
                    pi.SupplierBankAccount = c.SupplierBankAccount;
                    pi.SupplierBankCode = c.SupplierBankCode;
                    pi.SupplierBankID = c.SupplierBankID;
                    pi.SupplierBankName = c.SupplierBankName;
                    pi.SupplierCode = c.SupplierCode;
                    pi.SupplierID = c.SupplierID;
                    pi.TransactionDocumentNumber = c.TransactionDocumentNumber;
                    pi.VAT = c.VAT;

                    // Each row of the items table becomes one ProformaInvoiceItem. An empty table
                    // returns an invoice with no lines.
                    DataTable t_ItemLabels = c.GetDataTableItems();

                    if (t_ItemLabels.Rows.Count > 0)
                    {
                        for (int i = 0; i < t_ItemLabels.Rows.Count; i++)
                        {
                            Models.ProformaInvoiceItem item = new Models.ProformaInvoiceItem();

                            // The two key columns are unboxed with a direct cast, so a DBNull or a
                            // non-int value here throws, and the catch turns that into a 400
                            // response.
                            item.OA_ManagerialEntriesID = (int)t_ItemLabels.Rows[i]["OA_ManagerialEntriesID"];
                            item.OA_TransactionsID = (int)t_ItemLabels.Rows[i]["OA_TransactionsID"];
                            // NullValue supplies "0" for a DBNull, and Convert.ToInt32 then gives
                            // 0. For example, a line with no item has OA_ItemsID 0, while a stored
                            // 15 comes back as 15.
                            item.OA_ItemsID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["OA_ItemsID"], "0"));
                            item.OA_StockUnitsID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["OA_StockUnitsID"], "0"));
                            item.Unit = OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Unit"], "");
                            item.Amount = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Amount"], "0"));
                            item.Item = OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Item"], "");
                            item.Price = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Price"], "0"));
                            item.Excise = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Excise"], "0"));
                            item.ExciseRate = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["ExciseRate"], "0"));
                            item.Quantity = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Quantity"], "0"));
                            item.VAT = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["VAT"], "0"));
                            item.VATRate = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["VATRate"], "0"));
                            item.Code = OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Code"], "");
                            // Column names with spaces, such as "Item type", must match exactly
                            // what GetDataTableItems produces.
                            item.ItemType = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Item type"], "0"));
                            // VAT type and item type are sent as plain integer codes, with 0
                            // standing in for a missing value.
                            item.ItemVATType = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Item VAT type"], "0"));
                            item.ItemSalePrice = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Item sale price"], "0"));
                            // The names of this column and of ItemSalePriceOA_StockUnitsID have no
                            // spaces, unlike the columns next to them. Each name must be written
                            // exactly as the DataTable has it.
                            item.ItemSalePriceOA_CurrenciesID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["ItemSalePriceOA_CurrenciesID"], "0"));
                            item.ItemSalePriceCurrency = OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Item sale price currency"], "");
                            item.ItemSalePriceOA_StockUnitsID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["ItemSalePriceOA_StockUnitsID"], "0"));
                            item.ItemSalePriceUnit = OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Item sale price unit"], "");
                            item.ItemSalePriceInSaleCurrencyAndUnit = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Item sale price in sale currency and unit"], "0"));
                            item.QuantityInRegisterUnit = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Quantity in register unit"], "0"));
                            // A null value becomes "false", which Convert.ToBoolean reads as
                            // false.
                            item.HasADoubleRegistrationUnit = Convert.ToBoolean(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Has a double registration unit"], "false"));
                            item.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["OA_StockUnitsIDRegisterUnit"], "0"));
                            item.RegisterUnit = OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Register unit"], "");
                            item.OA_CostCentreID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["OA_CostCentreID"], "0"));
                            item.CostCentre = OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Cost centre"], "");
                            item.SequenceNumber = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["SequenceNumber"], "0"));
                            item.Comment = OAWebAPI.Controllers.Tools.NullValue(t_ItemLabels.Rows[i]["Comment"], "");

                            // Lines are added in the same order as the rows of the DataTable, so
                            // the response keeps the table's order.
                            pi.ProformaInvoiceItems.Add(item);
                        }
                    }

                    // Disposal waits until every column has been read, because the items table
                    // came from c.
                    c.Dispose();
                    s.CloseDatabase();
                    s.Dispose();

                    // Returning the model through ActionResult<T> sends it as a 200 response with
                    // the invoice as the body.
                    return pi;
                }

                // This is reached only when Connect returned false. No invoice object exists on
                // this path, so only s needs closing.
                errors = t.CombineErrors(s, ConnectionError);
                s.CloseDatabase();
                s.Dispose();


                return BadRequest(errors);
            }
            catch (Exception ex)
            {
                // The error is recorded on s first so that CombineErrors includes it in the
                // response.
                t.AddError(s, -1, ex.Message, "", "", "GetProformaInvoiceByIDController", "PostProformaInvoice", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);

                // CombineErrors returns the exception message recorded just above together with
                // any errors s already held and the logon text.
                errors = t.CombineErrors(s, ConnectionError);
                s.CloseDatabase();
                s.Dispose();


                return BadRequest(errors);
            }
        }
    }
}
