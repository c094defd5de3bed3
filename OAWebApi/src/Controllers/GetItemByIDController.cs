/*
 * Checks the request token, loads one item by its ID, and returns the item's fields together with
 * three child lists: stock units, locations and responsible persons. LogOn.Connect receives the
 * token and gets Database and LogOns_GUID by ref. Item.GetByID then loads the item from that
 * connection, and its three DataTables are turned row by row into response objects. Each failure
 * branch and the exception handler returns BadRequest with the result of
 * tl.CombineErrors(Database, LogOns_GUID). Every return path closes and disposes Database before
 * it returns.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using OA_BusinessObject;
using OAWebAPI;
using OAWebAPI.Models;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Data;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// /// SYSTEM feature:
    ///  
    ///   1. Receive Item ID and return Item object
    /// 
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class GetItemByIDController : ControllerBase
	{
        private readonly ILogger<GetItemByIDController> _logger;

        public GetItemByIDController(ILogger<GetItemByIDController> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Return item by ID
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        /// 
        [HttpPost]
        public async Task<ActionResult<ItemByID>> PostItem(OAWebAPI.Models.Item Item)
        {
			DataBase Database = null;
			string CompanyGUID = "";
			string LogOns_GUID = "";
			string Msg = "";
			int i;
			DateTime dtDateOfExpiration = DateTime.MinValue;
			List<Error> Errors = new List<Error>();

            // Database is created before the try so the catch block always has an instance to pass
            // to AddError and CombineErrors; Connect takes it by ref and so may replace it.
            Database = new DataBase();
            Tools tl = new Tools();
			LogOn log = new LogOn();
            try
            {
				// When Connect returns false, control goes to the else branch, which has no item
				// to dispose and returns only the combined errors.
				if (log.Connect(Item.Token, ref Database, ref LogOns_GUID))
				{
					OA_BusinessObject.Item item = new OA_BusinessObject.Item();
					// A request without OA_SalePriceTypesID is sent to GetByID with 0. For
					// example, a null value gives 0 and a value of 3 gives 3.
					int SalePriceTypesID = 0;
					if (Item.OA_SalePriceTypesID.HasValue)
					{
						SalePriceTypesID = Item.OA_SalePriceTypesID.Value;
					}
					// When the load fails, the item is disposed and the connection is closed here,
					// because this early return skips the cleanup at the end of the success path.
					if (!item.GetByID(Item.OA_ItemsID, Database, false, SalePriceTypesID))
					{
						Errors = tl.CombineErrors(Database, LogOns_GUID);
						item.Dispose();
						Database.CloseDatabase();
						Database.Dispose();
						return BadRequest(Errors);
					}
					ItemByID re = new ItemByID();
					re.OA_ItemsID = item.ID;
					re.CloseDate = item.CloseDate;
					re.Code = item.Code;
					re.CodeContainsWeight = item.CodeContainsWeight;
					re.Comment = item.Comment;
					re.Currencies = item.Currencies;
					re.DateOfExpiration = item.DateOfExpiration;
					re.ExciseRate = item.ExciseRate;
					re.ExciseUnit = item.ExciseUnit;
					re.HasDoubleRegisterUnit = item.HasDoubleRegisterUnit;
					re.InventoryNumber = item.InventoryNumber;
					re.ItemGroup = item.ItemGroup;
					// GetHashCode turns the type into the integer that the response field holds;
					// for an int-based enum this is the member's numeric value, and the same
					// applies to VATType below.
					re.ItemType = item.ItemType.GetHashCode();
					re.ItemWriteOffExpenseAccount = item.ItemWriteOffExpenseAccount;
					re.Manufacturer = item.Manufacturer;
					re.ManufacturerNumber = item.ManufacturerNumber;
					re.Name = item.Name;
					re.OA_AccountsID = item.OA_AccountsID;
					re.OA_AccountsIDExpenseAccount = item.OA_AccountsIDExpenseAccount;
					re.OA_CurrenciesID = item.OA_CurrenciesID;
					re.OA_DebitorCreditorID = item.OA_DebitorCreditorID;
					re.OA_ItemGroupID = item.OA_ItemGroupID;
					re.OA_ManufacturersID = item.OA_ManufacturersID;
					re.OA_StockUnitsID = item.OA_StockUnitsID;
					re.OA_StockUnitsID_ExciseUnit = item.OA_StockUnitsID_ExciseUnit;
					re.OA_StockUnitsID_SaleUnit = item.OA_StockUnitsID_SaleUnit;
					re.PriceIncreasePercentage = item.PriceIncreasePercentage;
					re.RegisterParentAccount = item.RegisterParentAccount;
					re.ResponsiblePerson = item.ResponsiblePerson;
					re.ResponsiblePersonIdentityNumber = item.ResponsiblePersonIdentityNumber;
					re.SalePrice = item.SalePrice;
					re.SaleUnit = item.SaleUnit;
					re.Unit = item.Unit;
					re.VATType = item.VATType.GetHashCode();
					DataTable DataTableItemLocations = item.GetDataTableLocations(0);
					DataTable DataTableItemResponsiblePerson = item.GetDataTableResponsiblePerson(0);
					DataTable DataTableItemUnits = item.GetDataTableItemUnits(0);

					// An empty table skips the loop and adds nothing to ItemUnits; the same holds
					// for locations and responsible persons.
					if (DataTableItemUnits.Rows.Count > 0)
					{
						for (i = 0; i < DataTableItemUnits.Rows.Count; i++)
						{
							ItemUnitsByID iu = new ItemUnitsByID();
							// ID columns default to 0 when the cell is DBNull; otherwise the
							// direct (int) cast needs an Int32 value, and any other type throws
							// into the catch block, which returns BadRequest.
							iu.OA_ItemStockUnitsID = 0;
							if (!Convert.IsDBNull(DataTableItemUnits.Rows[i]["OA_ItemStockUnitsID"]))
							{
								iu.OA_ItemStockUnitsID = (int)DataTableItemUnits.Rows[i]["OA_ItemStockUnitsID"];
							}

							iu.Measure = (Convert.ToDouble(Tools.NullValue(DataTableItemUnits.Rows[i]["Measure"], "0")));
							iu.StockRegisterRate = (Convert.ToDouble(Tools.NullValue(DataTableItemUnits.Rows[i]["Stock register rate"], "0")));
							iu.RelatedOA_StockUnitsID = 0;
							if (!Convert.IsDBNull(DataTableItemUnits.Rows[i]["RelatedOA_StockUnitsID"]))
							{
								iu.RelatedOA_StockUnitsID = (int)DataTableItemUnits.Rows[i]["RelatedOA_StockUnitsID"];
							}

							iu.RelatedUnit = Tools.NullValue(DataTableItemUnits.Rows[i]["Related unit"], "");
							iu.RegisterUnit = Tools.NullValue(DataTableItemUnits.Rows[i]["Register unit"], "");
							iu.RelatedUnitQuantity = (Convert.ToDouble(Tools.NullValue(DataTableItemUnits.Rows[i]["Related unit quantity"], "0")));
							re.ItemUnits.Add(iu);
						}
					}

					if (DataTableItemLocations.Rows.Count > 0)
					{
						for (i = 0; i < DataTableItemLocations.Rows.Count; i++)
						{
							ItemLocationsByID il = new ItemLocationsByID();
							il.OA_ItemLocationsID = 0;
							if (!Convert.IsDBNull(DataTableItemLocations.Rows[i]["OA_ItemLocationsID"]))
							{
								il.OA_ItemLocationsID = (int)DataTableItemLocations.Rows[i]["OA_ItemLocationsID"];
							}
							il.OA_CostCentreLocationsID = 0;
							if (!Convert.IsDBNull(DataTableItemLocations.Rows[i]["OA_CostCentreLocationsID"]))
							{
								il.OA_CostCentreLocationsID = (int)DataTableItemLocations.Rows[i]["OA_CostCentreLocationsID"];
							}
							il.Location = Tools.NullValue(DataTableItemLocations.Rows[i]["Location"], "");
							il.OA_CostCentreID = 0;
							if (!Convert.IsDBNull(DataTableItemLocations.Rows[i]["OA_CostCentreID"]))
							{
								il.OA_CostCentreID = (int)DataTableItemLocations.Rows[i]["OA_CostCentreID"];
							}
							il.CostCentre = Tools.NullValue(DataTableItemLocations.Rows[i]["Cost centre"], "");
							il.SequenceNumber = 0;
							if (!Convert.IsDBNull(DataTableItemLocations.Rows[i]["SequenceNumber"]))
							{
								il.SequenceNumber = (int)DataTableItemLocations.Rows[i]["SequenceNumber"];
							}

							re.ItemLocations.Add(il);
						}
					}

					if (DataTableItemResponsiblePerson.Rows.Count > 0)
					{
						for (i = 0; i < DataTableItemResponsiblePerson.Rows.Count; i++)
						{
							ItemResponsiblePersonsByID ir = new ItemResponsiblePersonsByID();
							ir.OA_ItemResponsiblePersonID = 0;
							if (!Convert.IsDBNull(DataTableItemResponsiblePerson.Rows[i]["OA_ItemResponsiblePersonID"]))
							{
								ir.OA_ItemResponsiblePersonID = (int)DataTableItemResponsiblePerson.Rows[i]["OA_ItemResponsiblePersonID"];
							}
							ir.OA_DebitorCreditorID = 0;
							if (!Convert.IsDBNull(DataTableItemResponsiblePerson.Rows[i]["OA_DebitorCreditorID"]))
							{
								ir.OA_DebitorCreditorID = (int)DataTableItemResponsiblePerson.Rows[i]["OA_DebitorCreditorID"];
							}
							// A null Transmetted falls back to DateTime.MinValue.ToString(), which
							// Convert.ToDateTime parses back under the same culture, so the value
							// round-trips to DateTime.MinValue.
							ir.Transmetted = (Convert.ToDateTime(Tools.NullValue(DataTableItemResponsiblePerson.Rows[i]["Transmetted"], DateTime.MinValue.ToString())));

							ir.OA_CostCentreID = 0;
							if (!Convert.IsDBNull(DataTableItemResponsiblePerson.Rows[i]["OA_CostCentreID"]))
							{
								ir.OA_CostCentreID = (int)DataTableItemResponsiblePerson.Rows[i]["OA_CostCentreID"];
							}
							ir.ResponsiblePerson = Tools.NullValue(DataTableItemResponsiblePerson.Rows[i]["Responsible person"], "");
							ir.CostCentre = Tools.NullValue(DataTableItemResponsiblePerson.Rows[i]["Cost centre"], "");
							ir.SequenceNumber = 0;
							if (!Convert.IsDBNull(DataTableItemResponsiblePerson.Rows[i]["SequenceNumber"]))
							{
								ir.SequenceNumber = (int)DataTableItemResponsiblePerson.Rows[i]["SequenceNumber"];
							}

							re.ItemResponsiblePersons.Add(ir);
						}
					}

					// The item and the connection are released before returning; returning re from
					// an ActionResult<ItemByID> produces a 200 response with re as the body.
					item.Dispose();
					Database.CloseDatabase();
					Database.Dispose();
					return re;
				}
				else
				{
					Errors = tl.CombineErrors(Database, LogOns_GUID);
					Database.CloseDatabase();
					Database.Dispose();
					return BadRequest(Errors);
				}
            }
            catch (Exception ex)
            {
				// AddError and CombineErrors both receive the same Database, so the exception
				// message is recorded on that connection before the errors are gathered for the
				// 400 response.
				tl.AddError(Database, -1, ex.Message, "", "", "GetItemByIDController", "PostItem",
					"JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
				Errors = tl.CombineErrors(Database, LogOns_GUID);
				Database.CloseDatabase();
				Database.Dispose();
				return BadRequest(Errors);
			}
		}
	}
}
