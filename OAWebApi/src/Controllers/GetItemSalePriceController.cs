/*
 * Checks the request token, loads an item with sale price type 0, and returns its base sale price
 * and currency. The price and currency are replaced by those of the requested sale price type when
 * that lookup succeeds. A response is returned only when both Connect and GetByID succeed. A false
 * result from either, or an exception, falls through to the shared tail, which combines errors
 * keyed by the CompanyGUID that Connect filled in and returns BadRequest.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using OA_BusinessObject;
using OAWebAPI;
using OAWebAPI.Models;
using OAWebAPI;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// /// SYSTEM feature:
    ///  
    ///   1. Receive Item ID and SalePriceTypeID and return sale price
    /// 
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class GetItemSalePriceController : ControllerBase
	{
        private readonly ILogger<GetItemSalePriceController> _logger;

        public GetItemSalePriceController(ILogger<GetItemSalePriceController> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Return item sale price by sale price type
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        /// 
        [HttpPost]
        public async Task<ActionResult<ItemSalePriceBySalePriceTypeID>> PostItem(ItemSalePrice Item)
        {
			DataBase Database = null;
			string CompanyGUID = "";
			DateTime dtDateOfExpiration = DateTime.MinValue;
			List<Error> Errors = new List<Error>();

			Database = new DataBase();
            Tools tl = new Tools();
			LogOn log = new LogOn();
            try
            {
				if (log.Connect(Item.Token, ref Database, ref CompanyGUID))
				{
					OA_BusinessObject.Item item = new OA_BusinessObject.Item();
					if (item.GetByID(Item.OA_ItemsID, Database, false, 0))
					{
						ItemSalePriceBySalePriceTypeID isp = new ItemSalePriceBySalePriceTypeID();
						isp.OA_ItemsID = item.ID;
						// An item currency of 0 falls back to the database's RegisterCurrenciesID.
						// For example, an item with currency 0 on a connection whose register
						// currency is 1 reports currency 1.
						if (item.OA_CurrenciesID == 0)
						{
							isp.OA_CurrenciesID = Database.RegisterCurrenciesID;
						}
						else
						{
							isp.OA_CurrenciesID = item.OA_CurrenciesID;
						}
						
						// 0 marks the base price in the response and stays 0 unless the typed
						// lookup below succeeds.
						isp.OA_SalePriceTypesID = 0;
						isp.SalePrice = item.SalePrice;

                        int CurrenciesID = 0;
                        double d = 0;
                        // A typed price replaces the base price when the lookup succeeds; a failed
                        // lookup keeps the base price.
                        if (item.GetSalePriceBySalePriceTypes(ref d, ref CurrenciesID, Item.OA_SalePriceTypesID))
                        {
							// A lookup that succeeds but returns CurrenciesID 0 keeps the currency
							// chosen above, while the typed price in d still replaces the base
							// price.
							if (CurrenciesID != 0)
							{
								isp.OA_CurrenciesID = CurrenciesID;
							}

                            isp.OA_SalePriceTypesID = Item.OA_SalePriceTypesID;
                            isp.SalePrice = d;
                        }
                        item.Dispose();
						Database.CloseDatabase();
						Database.Dispose();
						return isp;
					}
				}
            }
            catch (Exception ex)
            {
				tl.AddError(Database, -1, ex.Message, "", "", "GetItemSalePriceBySalePriceTypeIDController", "PostItem",
					"JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
			}
            // Reached when Connect returns false, when GetByID returns false, or after the catch
            // block has recorded an exception.
            Errors = tl.CombineErrors(Database, CompanyGUID);
            Database.CloseDatabase();
			Database.Dispose();
			return BadRequest(Errors);
        }
	}
}
