/*
 * Checks the request token and returns the stock register rate of an item in a given stock unit.
 * The rate comes straight from Item.StockRegisterRate, without loading the item through GetByID
 * first. The response echoes the item and unit IDs from the request next to the computed rate. A
 * failed Connect or an exception falls through to the shared tail, which returns BadRequest with
 * the errors combined for the CompanyGUID filled in by Connect.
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
    ///   1. Receive Item ID and StockUnitsID and return stock register rate
    /// 
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class GetItemStockRegisterRateController : ControllerBase
	{
        private readonly ILogger<GetItemStockRegisterRateController> _logger;

        public GetItemStockRegisterRateController(ILogger<GetItemStockRegisterRateController> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Return item stock register rate by stock unit
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        /// 
        [HttpPost]
        public async Task<ActionResult<ItemStockRegisterRateByStockUnitsID>> PostItem(ItemStockRegisterRate Item)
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
					// The Item instance only provides the rate method: the IDs come from the
					// request and are given to it together with the open Database.
					double d = item.StockRegisterRate(Item.OA_ItemsID, Item.OA_StockUnitsID, Database, "");
					ItemStockRegisterRateByStockUnitsID isr = new ItemStockRegisterRateByStockUnitsID();
					isr.OA_ItemsID = Item.OA_ItemsID;
					isr.OA_StockUnitsID = Item.OA_StockUnitsID;
					isr.StockRegisterRate = d;

                    item.Dispose();
					Database.CloseDatabase();
					Database.Dispose();
					return isr;
				}
            }
            catch (Exception ex)
            {
				tl.AddError(Database, -1, ex.Message, "", "", "GetItemStockRegisterRateBySalePriceTypeIDController", "PostItem",
					"JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
			}
            // Reached when Connect returns false or after the catch block has recorded an
            // exception; the success path returns before this point.
            Errors = tl.CombineErrors(Database, CompanyGUID);
            Database.CloseDatabase();
			Database.Dispose();
			return BadRequest(Errors);
        }
	}
}
