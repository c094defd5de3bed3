/*
 * Builds one return-from-customer item row from the POST body and returns it serialized as text.
 * After LogOn.Connect accepts the token, a new ReturnFromCustomer is started with AddNew and given
 * any header values that were supplied. Its item table is then cleared and given a single row
 * filled from the request. If the database records no errors, ListResult turns the table into a
 * string that is returned with 200. A failed connect, recorded errors or an exception all go to
 * one shared path that returns the combined error list as 400.
 */
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using System.Runtime.CompilerServices;
using OA_BusinessObject;

namespace OAWebAPI.Controllers
{
	/// <summary>
        /// ! GetReturnFromCustomerOperationItemController class.
        /// </summary>
	[ApiController]
	[ApiExplorerSettings(GroupName = "Menegerial accounting")]
	[Route("api/[controller]")]
	public class GetReturnFromCustomerOperationItemController : ControllerBase
	{	private readonly ILogger<GetReturnFromCustomerOperationItemController> _logger;
	/// <summary>
	/// The logger is supplied by ASP.NET Core dependency injection.
	/// </summary>
	public GetReturnFromCustomerOperationItemController(ILogger<GetReturnFromCustomerOperationItemController> logger)
	{
		_logger = logger;
	}
						
	/// <summary>
	/// With [ApiController], the request model is bound from the JSON body at
	/// api/GetReturnFromCustomerOperationItem.
	/// </summary>
	[HttpPost]
		public async Task<ActionResult<string>> PostGetReturnFromCustomerOperationItem(GetReturnFromCustomerOperationItemAdd GetReturnFromCustomerOperationItem)
		{	DataBase database;
			string strFilter = "";
			string strHashKeyFilter = "";
			string sErrMsg = "";
			int index;
			DateTime v_documentDate = DateTime.MinValue;
			List<OAWebAPI.Models.Error> customErrorList = new List<OAWebAPI.Models.Error>();

			// Both objects are created before the try so the shared error path at the end can
			// release them whatever happened.
			database = new DataBase();
			OA_BusinessObject.ReturnFromCustomer managerial = new OA_BusinessObject.ReturnFromCustomer();
			OAWebAPI.Controllers.Tools additiony_Tools = new OAWebAPI.Controllers.Tools();
			OAWebAPI.Controllers.LogOn logOn = new OAWebAPI.Controllers.LogOn();
			try
			{	if (logOn.Connect(GetReturnFromCustomerOperationItem.Token, ref database, ref sErrMsg))
				{	managerial.AddNew(database);

					// Each nullable request field is copied only when it is present; omitted
					// fields keep what AddNew gave the document.
					if (GetReturnFromCustomerOperationItem.DocumentDate != null)
					{	managerial.DocumentDate = (DateTime)GetReturnFromCustomerOperationItem.DocumentDate;				}

					if (GetReturnFromCustomerOperationItem.ReceiverCode != null)
					{	managerial.ReceiverCode = GetReturnFromCustomerOperationItem.ReceiverCode;				}
					if (GetReturnFromCustomerOperationItem.ReceiverID != null)
					{	managerial.ReceiverID = (int)GetReturnFromCustomerOperationItem.ReceiverID;				}

					if (GetReturnFromCustomerOperationItem.CostCentreName != null)
					{	managerial.CostCentreName = GetReturnFromCustomerOperationItem.CostCentreName;				}
					if (GetReturnFromCustomerOperationItem.OA_CostCentreID != null)
					{	managerial.OA_CostCentreID = (int)GetReturnFromCustomerOperationItem.OA_CostCentreID;				}

					if (GetReturnFromCustomerOperationItem.Currency != null)
					{	managerial.Currency = GetReturnFromCustomerOperationItem.Currency;				}
					if (GetReturnFromCustomerOperationItem.OA_CurrenciesID != null)
					{	managerial.OA_CurrenciesID = (int)GetReturnFromCustomerOperationItem.OA_CurrenciesID;				}

					if (GetReturnFromCustomerOperationItem.IsRateFixed != null)
					{	managerial.IsRateFixed = (bool)GetReturnFromCustomerOperationItem.IsRateFixed;				}

					if (GetReturnFromCustomerOperationItem.Rate != null)
					{	managerial.Rate = (double)GetReturnFromCustomerOperationItem.Rate;				}

					System.Data.DataTable dataTable = managerial.GetDataTableItems();
					// Clearing the table first makes the new row the only one, so the serialized
					// result describes just this request.
					dataTable.Clear();

					System.Data.DataRow row = dataTable.NewRow();
					dataTable.Rows.Add(row);

					// After Clear and a single Add, Count is 1, so index is always 0.
					index = (int)(dataTable.Rows.Count) - 1;

					// Columns that are not supplied keep the new row's defaults, which are DBNull
					// unless the column defines a DefaultValue.
					if (GetReturnFromCustomerOperationItem.OA_ItemsID != null)
					{	dataTable.Rows[index]["OA_ItemsID"] = (int)GetReturnFromCustomerOperationItem.OA_ItemsID;					}
					if (GetReturnFromCustomerOperationItem.Unit != null)
					{	dataTable.Rows[index]["Unit"] = GetReturnFromCustomerOperationItem.Unit;					}
					if (GetReturnFromCustomerOperationItem.OA_StockUnitsID != null)
					{	dataTable.Rows[index]["OA_StockUnitsID"] = (int)GetReturnFromCustomerOperationItem.OA_StockUnitsID;					}
					if (GetReturnFromCustomerOperationItem.Quantity != null)
					{	dataTable.Rows[index]["Quantity"] = (double)GetReturnFromCustomerOperationItem.Quantity;					}
					if (GetReturnFromCustomerOperationItem.Price != null)
					{	dataTable.Rows[index]["Price"] = (double)GetReturnFromCustomerOperationItem.Price;					}

					// Any error already recorded on the database skips serialization and sends the
					// request to the shared 400 path below.
					if (database.ErrorsCount() == 0)
					{	OAWebAPI.ListResult listResult = new OAWebAPI.ListResult();
						// The table, holding the single row, is turned into the string that
						// becomes the response body.
						string jbGetReturnFromCustomerOperationItem = listResult.GetListResult(1, dataTable);
                        listResult.Dispose();
                        listResult = null;
						if (dataTable != null)
                        {   dataTable = null;   }

						managerial.Dispose();
						database.CloseDatabase();
						database.Dispose(); 

						// Ok with a string gives a 200 response whose body is that serialized
						// text.
						return Ok(jbGetReturnFromCustomerOperationItem);
					}
					managerial.Dispose();
				}
			}
			catch (Exception ex)
			{	additiony_Tools.AddError(database, -1, ex.Message, "", "", "GetReturnFromCustomerOperationItemsController", "PostGetReturnFromCustomerOperationItem", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
			}

			// Reached after a failed connect, after recorded errors, or after an exception, which
			// the catch has already added to the database's error list.
			customErrorList = additiony_Tools.CombineErrors(database, sErrMsg);

			managerial.Dispose();
			database.CloseDatabase();
			database.Dispose();
			return BadRequest(customErrorList);
		}
	}
}
