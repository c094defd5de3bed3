using System.Data;
using Microsoft.AspNetCore.Mvc;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Returns order to supplyer by ID.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Menegerial accounting")]
    public class GetOrderToSupplyerByIDController : ControllerBase
    {
        private readonly ILogger<GetOrderToSupplyerByIDController> _logger;

        /// <summary>
        /// Gets order to supplyer from web service.
        /// </summary>
        /// <param name="logger">Used for logging.</param>
        public GetOrderToSupplyerByIDController(ILogger<GetOrderToSupplyerByIDController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Returns order to supplyer by ID.
        /// HMAC security key (for example: "YOUR_SECURITY_KEY")
        /// Token = HMACMD5( "API_Function Identifier", " Terminal Identifier" + " Terminal Creation Data")
        /// ApiFunction - GetOrderToSupplyerByID
        /// str - "Terminal Identifier" + " Terminal Creation Data"
        /// Till terminal identifier is unique one can use same token during the whole session.
        /// </summary>
        /// <param name="orderToSupplyer">Security token and order to supplyer ID.</param>
        /// <returns>Order to supplyer is returned in following format:
        /// json format:
        /// {
        /// "OrderToSupplyer": {
        /// "OA_TransactionsID": int,
        /// "DocumentNumber": int,
        /// "Currency": S,
        /// "Status": S,
        /// "SupplierName": S,
        /// "SellerName": S,
        /// "OwnerVATType": int,
        /// "OA_ProjectsID": int,
        /// "ProjectName": S,
        /// "Receiver": S,
        /// "OA_TransactionTypesID": int
        /// "OA_StatusID": int
        /// "SellerID": int,
        /// "SupplierID": int,
        /// "ReceiverAddressesID": int,
        /// "SupplierAddressID": int,
        /// "IsRateFixed": bool,
        /// "DocumentDate": datetime,
        /// "SellerCode": S,
        /// "SupplierCode": S,
        /// "ReceiverAddress": S,
        /// "SupplierAddress": S,
        /// "OA_CurrenciesID": int,
        /// "Amount": double,
        /// "Excise": double,
        /// "VAT": double,
        /// "Rate": double,
        /// "DocumentComment": S,
        /// "OA_CostCentreID": int,
        /// "CostCentreName": S,
        /// "DebitorCreditorVATType": int,
        /// "DueDate": datetime
        /// "OrderToSupplyerItems": [
        ///      {
        ///     "SequenceNumber": int,
        ///     "OA_TransactionsID": int,
        ///     "OA_ManagerialEntriesID": int,
        ///     "OA_ItemsID": int,
        ///     "Item": S,
        ///     "Code": S,
        ///     "OA_StockUnitsID": int,
        ///     "Unit": S,
        ///     "Quantity": double,
        ///     "Amount": double,
        ///     "Price": double,
        ///     "Excise": double,
        ///     "ExciseRate": double,
        ///     "VAT": double,
        ///     "VATRate": double,
        ///     "OA_AccountsID": int,
        ///     "RegisterParentAccount": S,
        ///     "Quantity in register unit": double,
        ///     "Has a double registration unit": bool,
        ///     "Register unit": S,
        ///     "OA_CostCentreID": int,
        ///     "CostCentre": S,
        ///     "ItemType": int,
        ///     "ItemVATType": int,
        ///     "Supplier item code": S,
        ///     "Supplier item name": S,
        ///     "Supplier item unit": S,
        ///     "SupplierItemVATType": int,
        ///     "Comment": S
        ///      }]}}</returns>
        [HttpPost]
        public async Task<ActionResult<Models.OrderToSupplyerListItem>> PostOrderToSupplyer(Models.Transaction orderToSupplyer)
        {
            OA_BusinessObject.DataBase db = null;
            string error = "";
            int i = 0;
            List<OAWebAPI.Models.Error> eL = new List<OAWebAPI.Models.Error>();

            db = new OA_BusinessObject.DataBase();

            OAWebAPI.Controllers.Tools tools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn controller = new OAWebAPI.Controllers.LogOn();

            try
            {
                // The session is opened from the caller's token; without it nothing is read and
                // the connection errors are returned.
                if (controller.Connect(orderToSupplyer.Token, ref db, ref error))
                {
                    OA_BusinessObject.OrdersToSupplyers b = new OA_BusinessObject.OrdersToSupplyers();

                    // A missing or unreadable order is reported through the errors collected on
                    // db, not as an empty result.
                    if (!b.Get(orderToSupplyer.OA_TransactionsID, db, false))
                    {
                        eL = tools.CombineErrors(db, error);

                        b.Dispose();

                        db.CloseDatabase();
                        db.Dispose();

                        return BadRequest(eL);
                    }

                    Models.OrderToSupplyerListItem om = new Models.OrderToSupplyerListItem();
                    om.OA_TransactionsID = b.ID;
                    om.Amount = b.Amount;
                    om.CostCentreName = b.CostCentreName;
                    om.Currency = b.Currency;
                    om.DebitorCreditorVATType = b.DebitorCreditorVATType;
                    om.DocumentComment = b.DocumentComment;
                    om.DocumentDate = b.DocumentDate;
                    om.DocumentNumber = b.DocumentNumber;
                    // The due date is copied only when it is set in the database; otherwise the
                    // model keeps its default.
                    if (b.IsDueDateNULL == false)
                        om.DueDate = b.DueDate;
                    om.Excise = b.Excise;
                    om.IsRateFixed = b.IsRateFixed;
                    om.OA_CostCentreID = b.OA_CostCentreID;
                    om.OA_CurrenciesID = b.OA_CurrenciesID;
                    om.OA_StatusID = b.OA_StatusID;
                    om.OA_TransactionTypesID = b.OA_TransactionTypesID;
                    om.OwnerVATType = b.OwnerVATType;
                    om.Rate = b.Rate;
                    om.Receiver = b.Receiver;
                    om.ReceiverAddressesID = b.ReceiverAddressesID;
                    om.ReceiverAddress = b.ReceiverAddress;
                    om.SellerCode = b.SellerCode;
                    om.SellerID = b.SellerID;
                    om.SellerName = b.SellerName;
                    om.Status = b.Status;
                    om.SupplierAddressID = b.SupplierAddressID;
                    om.SupplierAddress = b.SupplierAddress;
                    om.SupplierCode = b.SupplierCode;
                    om.SupplierID = b.SupplierID;
                    om.SupplierName = b.SupplierName;
                    om.VAT = b.VAT;

                    DataTable dtItems = b.GetDataTableItems();

                    if (dtItems.Rows.Count > 0)
                    {
                        for (i = 0; i < dtItems.Rows.Count; i++)
                        {
                            Models.OrderToSupplyerItem omI = new Models.OrderToSupplyerItem();
                            // These two ids are cast directly, so each row must have them
                            // non-null; every other column falls back to 0, an empty string or
                            // false.
                            omI.OA_ManagerialEntriesID = (int)dtItems.Rows[i]["OA_ManagerialEntriesID"];
                            omI.OA_TransactionsID = (int)dtItems.Rows[i]["OA_TransactionsID"];
                            // NullValue replaces a database null with the given text before
                            // conversion, e.g. a null Quantity becomes "0" and then 0.0.
                            omI.OA_ItemsID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["OA_ItemsID"], "0"));
                            omI.OA_StockUnitsID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["OA_StockUnitsID"], "0"));
                            omI.Unit = OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Unit"], "");
                            omI.Amount = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Amount"], "0"));
                            omI.Item = OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Item"], "");
                            omI.Price = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Price"], "0"));
                            omI.Excise = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Excise"], "0"));
                            omI.ExciseRate = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["ExciseRate"], "0"));
                            omI.Quantity = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Quantity"], "0"));
                            omI.VAT = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["VAT"], "0"));
                            omI.VATRate = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["VATRate"], "0"));
                            omI.Code = OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Code"], "");
                            omI.SupplierItemCode = OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Supplier item code"], "");
                            omI.SupplierItemName = OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Supplier item name"], "");
                            omI.SupplierItemUnit = OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Supplier item unit"], "");
                            omI.SequenceNumber = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["SequenceNumber"], "0"));
                            // Several source columns use spaced names such as "Item type", so
                            // renaming a column in the items table breaks this mapping at run
                            // time.
                            omI.ItemType = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Item type"], "0"));
                            omI.ItemVATType = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Item VAT type"], "0"));
                            omI.SupplierItemVATType = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Supplier item VAT type"], "0"));
                            omI.OA_AccountsID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["OA_AccountsID"], "0"));
                            omI.RegisterParentAccount = OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Register parent account"], "");
                            omI.QuantityInRegisterUnit = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Quantity in register unit"], "0"));
                            // A null flag becomes "false" and is then parsed to false.
                            omI.HasADoubleRegistrationUnit = Convert.ToBoolean(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Has a double registration unit"], "false"));
                            omI.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["OA_StockUnitsIDRegisterUnit"], "0"));
                            omI.RegisterUnit = OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Register unit"], "");
                            omI.OA_CostCentreID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["OA_CostCentreID"], "0"));
                            omI.CostCentre = OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Cost centre"], "");
                            omI.Comment = OAWebAPI.Controllers.Tools.NullValue(dtItems.Rows[i]["Comment"], "");
                            // Items are appended in table order, so the response keeps the order
                            // the business object returns.
                            om.OrderToSupplyerItems.Add(omI);
                        }
                    }

                    // The business object and connection are released on every exit path before
                    // returning.
                    b.Dispose();

                    db.CloseDatabase();
                    db.Dispose();

                    return om;
                }
                else
                {
                    eL = tools.CombineErrors(db, error);

                    db.CloseDatabase();
                    db.Dispose();

                    return BadRequest(eL);
                }
            }
            catch (Exception eX)
            {
                // Exceptions, including failed casts on a row, are recorded on db and returned as
                // a bad request together with any earlier errors.
                tools.AddError(db, -1, eX.Message, "", "", "GetOrderToSupplyerByIDController", "PostOrderToSupplyer", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);

                eL = tools.CombineErrors(db, error);

                db.CloseDatabase();
                db.Dispose();

                return BadRequest(eL);
            }
        }
    }
}
