/*
 * Handles a POST that reads one order from a buyer by its transaction ID and returns it as an API
 * model with its header fields and item lines. The token in the request opens a database session,
 * an order business object loads the record through that session, and its properties and each row
 * of its items table are copied into the response model. Each return path closes and disposes the
 * database object. A failed logon, a failed load or any exception becomes a 400 response whose
 * body is the error list gathered from the database object and the connection string.
 */
using Microsoft.AspNetCore.Mvc;
using System.Data;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using System.Data.SqlServerCe;
using System.Reflection.Metadata;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using OAWebAPI.Models;
using System.Data.SqlClient;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// The "[controller]" token resolves to the class name without its "Controller" suffix, so the
    /// endpoint is api/GetOrderFromByuerByID, listed under the named API explorer group.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetOrderFromByuerByIDController : ControllerBase
    {
        private readonly ILogger<GetOrderFromByuerByIDController> _logger;

        /// <summary>
        /// The logger comes from dependency injection; the action below does not use it and reports
        /// errors through the database object instead.
        /// </summary>
        public GetOrderFromByuerByIDController(ILogger<GetOrderFromByuerByIDController> logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// The lookup is exposed as POST, so the token and the transaction ID travel in the request
        /// body as a Transaction model; only those two properties are read. ActionResult lets the
        /// action return either the model (200) or a BadRequest error list.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult<OAWebAPI.Models.OrderFromByuerListItem>> PostOrderFromByuerListItem(OAWebAPI.Models.Transaction orderFromByuer)
        {
            OA_BusinessObject.DataBase myDataBase;
            string Results;
            string sOutData = "";
            string sQuery = "";
            string sConnection = "";
            int j = 0;
            DateTime dTemp = new DateTime();
            List<Error> myErrors = new List<Error>();
            // The database object is created before the try block so the catch block can record
            // the exception on it and close it.
            myDataBase = new OA_BusinessObject.DataBase();
            Tools myTools = new Tools();
            LogOn mylogon = new LogOn();

            try
            {
                // Connect gets the token and fills myDataBase and sConnection by reference; both
                // are later needed by CombineErrors to build the error list on any failure path.
                if (mylogon.Connect(orderFromByuer.Token, ref myDataBase, ref sConnection))
                {
                    OAWebAPI.Models.OrderFromByuerListItem myOrderFromByuerListItem;
                    OAWebAPI.Models.OrderFromByuerItem myOrderFromByuerItem;
                    OA_BusinessObject.OrdersFromByuers OrderFromByuer = new OA_BusinessObject.OrdersFromByuers();
                    // When Get returns false the order is not mapped; the errors are collected
                    // before anything is disposed, because CombineErrors reads them from the
                    // still-open database object.
                    if (!OrderFromByuer.Get(orderFromByuer.OA_TransactionsID, myDataBase, false))
                    {
                        myErrors = myTools.CombineErrors(myDataBase, sConnection);
                        OrderFromByuer.Dispose();
                        myDataBase.CloseDatabase();
                        myDataBase.Dispose();

                        return BadRequest(myErrors);
                    }

                    // Header mapping copies each scalar property one to one from the business
                    // object into the response model.
                    myOrderFromByuerListItem = new OAWebAPI.Models.OrderFromByuerListItem();
                    myOrderFromByuerListItem.OA_TransactionsID = OrderFromByuer.ID;
                    myOrderFromByuerListItem.Amount = OrderFromByuer.Amount;
                    myOrderFromByuerListItem.BuyerCode = OrderFromByuer.BuyerCode;
                    myOrderFromByuerListItem.BuyerID = OrderFromByuer.BuyerID;
                    myOrderFromByuerListItem.BuyerName = OrderFromByuer.BuyerName;
                    myOrderFromByuerListItem.CostCentreName = OrderFromByuer.CostCentreName;
                    myOrderFromByuerListItem.Currency = OrderFromByuer.Currency;
                    myOrderFromByuerListItem.DebitorCreditorVATType = OrderFromByuer.DebitorCreditorVATType;
                    // The delivery date is copied only when its null flag is clear, so a null date
                    // leaves the model's property at its initial value.
                    if (!OrderFromByuer.IsDeliveryDateNULL)
                    {
                        myOrderFromByuerListItem.DeliveryDate = OrderFromByuer.DeliveryDate;
                    }
                    myOrderFromByuerListItem.DocumentComment = OrderFromByuer.DocumentComment;
                    myOrderFromByuerListItem.DocumentDate = OrderFromByuer.DocumentDate;
                    myOrderFromByuerListItem.DocumentNumber = OrderFromByuer.DocumentNumber;
                    // The due date uses the same null-flag check as the delivery date.
                    if (!OrderFromByuer.IsDueDateNULL)
                        myOrderFromByuerListItem.DueDate = OrderFromByuer.DueDate;
                    myOrderFromByuerListItem.Excise = OrderFromByuer.Excise;
                    myOrderFromByuerListItem.IsRateFixed = OrderFromByuer.IsRateFixed;
                    myOrderFromByuerListItem.OA_CostCentreID = OrderFromByuer.OA_CostCentreID;
                    myOrderFromByuerListItem.OA_CurrenciesID = OrderFromByuer.OA_CurrenciesID;
                    myOrderFromByuerListItem.OA_SalePriceTypesID = OrderFromByuer.OA_SalePriceTypesID;
                    myOrderFromByuerListItem.OA_StatusID = OrderFromByuer.OA_StatusID;
                    myOrderFromByuerListItem.OA_TransactionTypesID = OrderFromByuer.OA_TransactionTypesID;
                    myOrderFromByuerListItem.OwnerVATType = OrderFromByuer.OwnerVATType;
                    myOrderFromByuerListItem.Rate = OrderFromByuer.Rate;
                    myOrderFromByuerListItem.ReceiverCode = OrderFromByuer.ReceiverCode;
                    myOrderFromByuerListItem.ReceiverID = OrderFromByuer.ReceiverID;
                    myOrderFromByuerListItem.ReceiverName = OrderFromByuer.ReceiverName;
                    myOrderFromByuerListItem.ReceiverAddressesID = OrderFromByuer.ReceiverAddressesID;
                    myOrderFromByuerListItem.ReceiverAddress = OrderFromByuer.ReceiverAddress;
                    myOrderFromByuerListItem.ReflectInformationInEntries = OrderFromByuer.ReflectInformationInEntries;
                    // The last sale price change reason is cast to int because the model's
                    // property holds it as a number.
                    myOrderFromByuerListItem.SalePriceChangingLastReason = (int)OrderFromByuer.SalePriceChangingLastReason;
                    myOrderFromByuerListItem.SalePriceType = OrderFromByuer.SalePriceType;
                    myOrderFromByuerListItem.Status = OrderFromByuer.Status;
                    myOrderFromByuerListItem.Supplier = OrderFromByuer.Supplier;
                    myOrderFromByuerListItem.SupplierID = OrderFromByuer.SupplierID;
                    myOrderFromByuerListItem.SupplierAddressesID = OrderFromByuer.SupplierAddressesID;
                    myOrderFromByuerListItem.SupplierAddress = OrderFromByuer.SupplierAddress;
                    myOrderFromByuerListItem.VAT = OrderFromByuer.VAT;
                    DataTable dt1;
                    // The items table's column names, including those with spaces such as "Item
                    // type", must match the keys used below exactly, or the indexer throws and the
                    // catch returns 400.
                    dt1 = OrderFromByuer.GetDataTableItems();
                    // With zero rows no item lines are added to the model.
                    if (dt1.Rows.Count > 0)
                    {
                        for (j = 0; j < dt1.Rows.Count; j++)
                        {
                            myOrderFromByuerItem = new OAWebAPI.Models.OrderFromByuerItem();
                            // The two ID columns use direct (int) casts, so a DBNull or non-int
                            // value throws and ends in the catch block.
                            myOrderFromByuerItem.OA_ManagerialEntriesID = (int)dt1.Rows[j]["OA_ManagerialEntriesID"];
                            myOrderFromByuerItem.OA_TransactionsID = (int)dt1.Rows[j]["OA_TransactionsID"];
                            myOrderFromByuerItem.OA_ItemsID = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["OA_ItemsID"], "0"));
                            myOrderFromByuerItem.OA_StockUnitsID = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["OA_StockUnitsID"], "0"));
                            myOrderFromByuerItem.Unit = Tools.NullValue(dt1.Rows[j]["Unit"], "");
                            myOrderFromByuerItem.Amount = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["Amount"], "0"));
                            myOrderFromByuerItem.Price = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["Price"], "0"));
                            myOrderFromByuerItem.Excise = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["Excise"], "0"));
                            myOrderFromByuerItem.ExciseRate = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["ExciseRate"], "0"));
                            myOrderFromByuerItem.Quantity = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["Quantity"], "0"));
                            myOrderFromByuerItem.VAT = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["VAT"], "0"));
                            myOrderFromByuerItem.VATRate = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["VATRate"], "0"));
                            myOrderFromByuerItem.ItemType = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["Item type"], "0"));
                            myOrderFromByuerItem.Code = Tools.NullValue(dt1.Rows[j]["Code"], "");
                            myOrderFromByuerItem.Item = Tools.NullValue(dt1.Rows[j]["Item"], "");
                            myOrderFromByuerItem.RSItemCode = Tools.NullValue(dt1.Rows[j]["RS item code"], "");
                            myOrderFromByuerItem.RSItemName = Tools.NullValue(dt1.Rows[j]["RS item name"], "");
                            myOrderFromByuerItem.RSItemUnit = Tools.NullValue(dt1.Rows[j]["RS item unit"], "");
                            myOrderFromByuerItem.ErrorPointer = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["ErrorPointer"], "0"));
                            myOrderFromByuerItem.ItemVATType = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["Item VAT type"], "0"));
                            myOrderFromByuerItem.RSItemVATType = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["RS item VAT type"], "0"));
                            myOrderFromByuerItem.ItemSalePrice = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["Item sale price"], "0"));
                            myOrderFromByuerItem.ItemSalePriceOA_CurrenciesID = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["ItemSalePriceOA_CurrenciesID"], "0"));
                            myOrderFromByuerItem.ItemSalePriceCurrency = Tools.NullValue(dt1.Rows[j]["Item sale price currency"], "");
                            myOrderFromByuerItem.ItemSalePriceOA_StockUnitsID = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["ItemSalePriceOA_StockUnitsID"], "0"));
                            myOrderFromByuerItem.ItemSalePriceUnit = Tools.NullValue(dt1.Rows[j]["Item sale price unit"], "");
                            myOrderFromByuerItem.ItemSalePriceInSaleCurrencyAndUnit = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["Item sale price in sale currency and unit"], "0"));
                            myOrderFromByuerItem.OA_AccountsID = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["OA_AccountsID"], "0"));
                            myOrderFromByuerItem.RegisterParentAccount = Tools.NullValue(dt1.Rows[j]["Register parent account"], "");
                            myOrderFromByuerItem.QuantityInRegisterUnit = Convert.ToDouble(Tools.NullValue(dt1.Rows[j]["Quantity in register unit"], "0"));
                            // Convert.ToBoolean parses the "false" fallback to false, so this flag
                            // reads as false whenever NullValue returns its fallback.
                            myOrderFromByuerItem.HasADoubleRegistrationUnit = Convert.ToBoolean(Tools.NullValue(dt1.Rows[j]["Has a double registration unit"], "false"));
                            myOrderFromByuerItem.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["OA_StockUnitsIDRegisterUnit"], "0"));
                            myOrderFromByuerItem.RegisterUnit = Tools.NullValue(dt1.Rows[j]["Register unit"], "");
                            myOrderFromByuerItem.OA_CostCentreID = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["OA_CostCentreID"], "0"));
                            myOrderFromByuerItem.CostCentre = Tools.NullValue(dt1.Rows[j]["Cost centre"], "");
                            myOrderFromByuerItem.SequenceNumber = Convert.ToInt32(Tools.NullValue(dt1.Rows[j]["SequenceNumber"], "0"));
                            myOrderFromByuerItem.Comment = Tools.NullValue(dt1.Rows[j]["Comment"], "");
                            // Lines are appended in row order, so the response lists items in the
                            // order the table holds them.
                            myOrderFromByuerListItem.OrdersFromByuerItems.Add(myOrderFromByuerItem);
                        }
                    }

                    // Every value has already been copied into the model, so the order object and
                    // the database can be released before the model is returned.
                    OrderFromByuer.Dispose();
                    myDataBase.CloseDatabase();
                    myDataBase.Dispose();
                    return myOrderFromByuerListItem;
                }
                else
                {
                    // On a failed logon no order object exists yet, so only the database object is
                    // closed and disposed after the errors are gathered.
                    myErrors = myTools.CombineErrors(myDataBase, sConnection);
                    myDataBase.CloseDatabase();
                    myDataBase.Dispose();
                    return BadRequest(myErrors);
                }
            }
            catch (Exception ex1)
            {
                // The exception message is recorded on the database object as an Error-type entry
                // with code -1, along with the controller and method names. That way CombineErrors
                // returns it together with any errors already recorded.
                myTools.AddError(myDataBase, -1, ex1.Message, "", "",
              "GetOrderFromByuerByIDController", "PostOrderFromByuer",
              "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
                myErrors = myTools.CombineErrors(myDataBase, sConnection);
                myDataBase.CloseDatabase();
                myDataBase.Dispose();
                return BadRequest(myErrors);
            }
        }
    }
}
