/*
 * Returns one return-from-customer document, header and items, for the token and transaction ID in
 * the POST body. LogOn.Connect checks the token and opens the DataBase. A ReturnFromCustomer
 * business object is then loaded by ID, and its header values and item table are copied into a
 * ReturnFromCustomerListItem with one ReturnFromCustomerItem per row. A failed connect, a failed
 * load or an exception all end in a 400 response carrying the list that Tools.CombineErrors builds
 * from the database and sErrMsg. Every exit path closes and disposes the database before it
 * returns.
 */
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OA_BusinessObject;

namespace OAWebAPI.Controllers
{
	/// <summary>
        /// ! GetReturnFromCustomerByIDController class.
        /// </summary>
        /// <summary>
        ///  Data is transferred on the basis of the OA_TransactionsID parameter.
	/// 
	///  To login you have to write to the site at the bottom:
        ///  api/LogOn/Login{"XMLInput":{"UserName":"USER_NAME","UserPassword":"PASSWORD"}}
		/// 
		///  As a result of the run, the getLogin information is returned for the generated Token, which is a mandatory parameter for all applications.
		/// 
		///  Input parameters for POST application:
		/// 
        ///  Token
        ///  OA_TransactionsID
        ///  
		///  Example:
		///	 {
		///   "token": "-1",
		///   "OA_TransactionsID": 10
		///	 }
		/// 
		///  If the API execution was successful, the return from customer document with its items is returned.
        /// </summary>
        [ApiController]
	[ApiExplorerSettings(GroupName = "Menegerial accounting")]
    [Route("api/[controller]")]
    public class GetReturnFromCustomerByIDController : ControllerBase
    {	private readonly ILogger<GetReturnFromCustomerByIDController> _logger;
	/// <summary>
	/// The logger is supplied by ASP.NET Core dependency injection when a request creates the
	/// controller.
	/// </summary>
	public GetReturnFromCustomerByIDController(ILogger<GetReturnFromCustomerByIDController> logger)
	{
		_logger = logger;
	}
						
	/// <summary>
	/// With [ApiController], the Transaction parameter is bound from the JSON body, and the route
	/// resolves to api/GetReturnFromCustomerByID.
	/// </summary>
	[HttpPost]
        public async Task<ActionResult<ReturnFromCustomerListItem>> PostReturnFromCustomerInput(OAWebAPI.Models.Transaction returnFromCustomer)
		{	DataBase database;
			string strFilter = "";
			string strHashKeyFilter = "";
			string sErrMsg = "";
			int i;
			DateTime v_documentDate = DateTime.MinValue;
			// Filled only on the failure paths, just before a BadRequest.
			List<OAWebAPI.Models.Error> customErrorList = new List<OAWebAPI.Models.Error>();

			// Created before the try so the catch block can still record an error on it and close
			// it.
			database = new DataBase();
			OAWebAPI.Controllers.Tools additiony_Tools = new OAWebAPI.Controllers.Tools();
			OAWebAPI.Controllers.LogOn logOn = new OAWebAPI.Controllers.LogOn();
			// Connect fills database and sErrMsg through its ref parameters; a false result skips
			// the document lookup and goes to the error return after this block.
			try
			{	if (logOn.Connect(returnFromCustomer.Token, ref database, ref sErrMsg))
				{	ReturnFromCustomerListItem returnFromCustomerListItem;
					ReturnFromCustomerItem returnFromCustomerItem;

					OA_BusinessObject.ReturnFromCustomer returnFromCustomerBO = new OA_BusinessObject.ReturnFromCustomer();
					// The third argument is passed as false; a false result means the document
					// could not be loaded for this ID.
					bool result = returnFromCustomerBO.Get(returnFromCustomer.OA_TransactionsID, database, false);

					if (!result)
					{	customErrorList = additiony_Tools.CombineErrors(database, sErrMsg);

						// This failure path releases the business object, then closes and disposes
						// the database, so the connection is not left open after the 400.
						returnFromCustomerBO.Dispose();
						database.CloseDatabase();
						database.Dispose();
						return BadRequest(customErrorList);
					}

					// Header values are copied one by one from the loaded business object into the
					// response model.
					returnFromCustomerListItem = new ReturnFromCustomerListItem();

					returnFromCustomerListItem.OA_TransactionsID = returnFromCustomerBO.ID;
					returnFromCustomerListItem.Amount = returnFromCustomerBO.Amount;
					returnFromCustomerListItem.BuyerCode = returnFromCustomerBO.BuyerCode;
					returnFromCustomerListItem.BuyerID = returnFromCustomerBO.BuyerID;
					returnFromCustomerListItem.BuyerName = returnFromCustomerBO.BuyerName;
					returnFromCustomerListItem.CostCentreName = returnFromCustomerBO.CostCentreName;
					returnFromCustomerListItem.Currency = returnFromCustomerBO.Currency;
					returnFromCustomerListItem.DebitorCreditorVATType = returnFromCustomerBO.DebitorCreditorVATType;
					returnFromCustomerListItem.DocumentalConfirm = returnFromCustomerBO.DocumentalConfirm;
					returnFromCustomerListItem.DocumentComment = returnFromCustomerBO.DocumentComment;
					returnFromCustomerListItem.DocumentDate = returnFromCustomerBO.DocumentDate;
					returnFromCustomerListItem.DocumentNumber = returnFromCustomerBO.DocumentNumber;
					// DueDate is copied only when the business object says it is set; otherwise
					// the response keeps the value the new list item started with.
					if (!returnFromCustomerBO.IsDueDateNULL)
					{	returnFromCustomerListItem.DueDate = returnFromCustomerBO.DueDate;					}
					returnFromCustomerListItem.Excise = returnFromCustomerBO.Excise;
					returnFromCustomerListItem.IncomeAccountForUntaxed = returnFromCustomerBO.IncomeAccountForUntaxed;
					returnFromCustomerListItem.IncomeAccountForZeroVAT = returnFromCustomerBO.IncomeAccountForZeroVAT;
					returnFromCustomerListItem.IsRateFixed = returnFromCustomerBO.IsRateFixed;
					returnFromCustomerListItem.OA_CostCentreID = returnFromCustomerBO.OA_CostCentreID;
					returnFromCustomerListItem.OA_CurrenciesID = returnFromCustomerBO.OA_CurrenciesID;
					returnFromCustomerListItem.OA_IncomeAccountForEqualizeID = returnFromCustomerBO.OA_IncomeAccountForEqualizeID;
					returnFromCustomerListItem.OA_IncomeAccountForUntaxedID = returnFromCustomerBO.OA_IncomeAccountForUntaxedID;
					returnFromCustomerListItem.OA_IncomeAccountForZeroVATID = returnFromCustomerBO.OA_IncomeAccountForZeroVATID;
					returnFromCustomerListItem.OA_ParentAccountForBuyerID = returnFromCustomerBO.OA_ParentAccountForBuyerID;
					returnFromCustomerListItem.OA_PayedExciseAccountID = returnFromCustomerBO.OA_PayedExciseAccountID;
					returnFromCustomerListItem.OA_PayedVATAccountID = returnFromCustomerBO.OA_PayedVATAccountID;
					returnFromCustomerListItem.OA_ReturnedGoodLossAccountID = returnFromCustomerBO.OA_ReturnedGoodLossAccountID;
					returnFromCustomerListItem.OA_StatusID = returnFromCustomerBO.OA_StatusID;
					returnFromCustomerListItem.OA_TransactionTypesID = returnFromCustomerBO.OA_TransactionTypesID;
					returnFromCustomerListItem.OwnerVATType = returnFromCustomerBO.OwnerVATType;
					returnFromCustomerListItem.Rate = returnFromCustomerBO.Rate;
					returnFromCustomerListItem.ReceiverAddress = returnFromCustomerBO.ReceiverAddress;
					returnFromCustomerListItem.ReceiverAddressID = returnFromCustomerBO.ReceiverAddressID;
					returnFromCustomerListItem.ReceiverCode = returnFromCustomerBO.ReceiverCode;
					returnFromCustomerListItem.ReceiverID = returnFromCustomerBO.ReceiverID;
					returnFromCustomerListItem.ReceiverName = returnFromCustomerBO.ReceiverName;
					returnFromCustomerListItem.ReflectInformationInEntries = returnFromCustomerBO.ReflectInformationInEntries;
					returnFromCustomerListItem.RS_TaxDocument_ID = returnFromCustomerBO.RS_TaxDocument_ID;
					returnFromCustomerListItem.RS_TaxDocument_Number = returnFromCustomerBO.RS_TaxDocument_Number;
					returnFromCustomerListItem.RS_VAT_ID = returnFromCustomerBO.RS_VAT_ID;
					returnFromCustomerListItem.RS_VAT_Number = returnFromCustomerBO.RS_VAT_Number;
					returnFromCustomerListItem.RS_Waybill_ID = returnFromCustomerBO.RS_Waybill_ID;
					returnFromCustomerListItem.RS_Waybill_Number = returnFromCustomerBO.RS_Waybill_Number;
					returnFromCustomerListItem.Status = returnFromCustomerBO.Status;
					returnFromCustomerListItem.Supplier = returnFromCustomerBO.Supplier;
					returnFromCustomerListItem.SupplierAddress = returnFromCustomerBO.SupplierAddress;
					returnFromCustomerListItem.SupplierAddressesID = returnFromCustomerBO.SupplierAddressesID;
					returnFromCustomerListItem.SupplierID = returnFromCustomerBO.SupplierID;
					returnFromCustomerListItem.VAT = returnFromCustomerBO.VAT;

					// Each row of this table becomes one ReturnFromCustomerItem, added in table
					// order.
					System.Data.DataTable dataTable = returnFromCustomerBO.GetDataTableItems();

					// When the table has no rows, no items are added and ReturnFromCustomerItems
					// stays as the new list item created it.
					if (dataTable.Rows.Count > 0)
						for (i = 0; i < dataTable.Rows.Count; i++)
						{	returnFromCustomerItem = new ReturnFromCustomerItem();

							// These two IDs are unboxed straight to int, so a DBNull or non-int
							// value throws InvalidCastException, which the catch turns into a 400.
							returnFromCustomerItem.OA_ManagerialEntriesID = (int)dataTable.Rows[i]["OA_ManagerialEntriesID"];
							returnFromCustomerItem.OA_TransactionsID = (int)dataTable.Rows[i]["OA_TransactionsID"];
							// The remaining columns go through Tools.NullValue with a default text
							// that parses as the target type, for example "0" becomes 0 through
							// Convert.ToInt32.
							returnFromCustomerItem.OA_ItemsID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["OA_ItemsID"], "0"));
							returnFromCustomerItem.OA_StockUnitsID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["OA_StockUnitsID"], "0"));
							returnFromCustomerItem.Unit = OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Unit"], "");
							returnFromCustomerItem.Amount = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Amount"], "0"));
							returnFromCustomerItem.Item = OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Item"], "");
							returnFromCustomerItem.Price = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Price"], "0"));
							returnFromCustomerItem.Excise = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Excise"], "0"));
							returnFromCustomerItem.ExciseRate = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["ExciseRate"], "0"));
							returnFromCustomerItem.Quantity = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Quantity"], "0"));
							returnFromCustomerItem.VAT = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["VAT"], "0"));
							returnFromCustomerItem.VATRate = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["VATRate"], "0"));
							returnFromCustomerItem.Code = OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Code"], "");
							returnFromCustomerItem.OA_EntriesID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["OA_EntriesID"], "0"));
							returnFromCustomerItem.SequenceNumber = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["SequenceNumber"], "0"));
							// Column names containing spaces must match the table's names exactly;
							// a missing column makes the DataRow indexer throw ArgumentException,
							// which ends in the catch.
							returnFromCustomerItem.ItemType = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Item type"], "0"));
							returnFromCustomerItem.UnitPrimeCost = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Unit prime cost"], "0"));
							returnFromCustomerItem.PrimeCost = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Prime cost"], "0"));
							returnFromCustomerItem.OA_AccountsID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["OA_AccountsID"], "0"));
							returnFromCustomerItem.RegisterParentAccount = OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Register parent account"], "");
							returnFromCustomerItem.RSItemCode = OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["RS item code"], "");
							returnFromCustomerItem.RSItemName = OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["RS item name"], "");
							returnFromCustomerItem.RSItemUnit = OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["RS item unit"], "");
							returnFromCustomerItem.ItemVATType = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Item VAT type"], "0"));
							returnFromCustomerItem.RSItemVATType = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["RS item VAT type"], "0"));
							returnFromCustomerItem.QuantityInRegisterUnit = Convert.ToDouble(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Quantity in register unit"], "0"));
							// Convert.ToBoolean accepts "true" or "false" text in any case, so the
							// "false" default gives false.
							returnFromCustomerItem.HasADoubleRegistrationUnit = Convert.ToBoolean(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Has a double registration unit"], "false"));
							returnFromCustomerItem.OA_StockUnitsIDRegisterUnit = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["OA_StockUnitsIDRegisterUnit"], "0"));
							returnFromCustomerItem.RegisterUnit = OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Register unit"], "");
							returnFromCustomerItem.OA_CostCentreID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["OA_CostCentreID"], "0"));
							returnFromCustomerItem.CostCentre = OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Cost centre"], "");
							returnFromCustomerItem.Comment = OAWebAPI.Controllers.Tools.NullValue(dataTable.Rows[i]["Comment"], "");

							// Appending in loop order keeps the response items in the same order
							// as the table rows.
							returnFromCustomerListItem.ReturnFromCustomerItems.Add(returnFromCustomerItem);
						}

					// On success the business object is released and the database closed before
					// the item is returned; ActionResult<T> wraps it as a 200 response.
					returnFromCustomerBO.Dispose();
					database.CloseDatabase();
					database.Dispose();
					return returnFromCustomerListItem;
				}

				// Reached only when Connect returns false, before any business object exists, so
				// only the database needs releasing.
				customErrorList = additiony_Tools.CombineErrors(database, sErrMsg);
				database.CloseDatabase();
				database.Dispose();
				return BadRequest(customErrorList);
			}
			catch (Exception ex)
			{	additiony_Tools.AddError(database, -1, ex.Message, "", "", "GetReturnFromCustomerByIDController", "PostReturnFromCustomer", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
				customErrorList = additiony_Tools.CombineErrors(database, sErrMsg);

				// The database is released here too, so an exception does not leave the connection
				// open.
				database.CloseDatabase();
				database.Dispose();
				return BadRequest(customErrorList);
			}
		}
	}
}
