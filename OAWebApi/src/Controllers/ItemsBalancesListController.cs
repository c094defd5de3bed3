/*
 * Returns stock balances for one date as a paged JSON list. Once LogOn.Connect accepts the token,
 * each nullable setting in the request that is present is copied onto a DPCC instance. That
 * instance goes with the paging, filter and sort values into ItemsBalances.GetDataTable. If the
 * query records no errors on D, ListResult turns the table and the row and page counts into the
 * JSON string returned with Ok. Otherwise, and also on a failed connect or an exception, the
 * errors from D and ConnectionStringErrors are returned as BadRequest.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using GalmeBex;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System.Data;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace OAWebAPI.Controllers
{
  /// <summary>
  /// This endpoint returns stock balances at one date, paged, with optional currency, cost centre
  /// and cost unit filters.
  /// </summary>
  [Route("api/[controller]")]
  [ApiController]
  [ApiExplorerSettings(GroupName = "Menegerial accounting - results")]
  public class ItemsBalancesListController : ControllerBase
  {
    private readonly ILogger<ItemsBalancesListController> _logger;

    public ItemsBalancesListController(ILogger<ItemsBalancesListController> logger)
    {
      _logger = logger;
    }

    [HttpPost]
    public async Task<ActionResult<string>> PostItemsBalancesListFilter(OAWebAPI.Models.ItemsBalancesListFilter itemsBalancesListFilter)
    {
      String LoginKey = "";

      String ConnectionStringErrors = "";
      String MessageToUser = "";

      String JSONResult = "";
      DateTime RelevantDate = DateTime.MinValue;

      DataBase D = new DataBase();
      // DPCC is created before the try so that the missing-date branch and the success branch can
      // both dispose it.
      DPCC DPCC = new DPCC();
      List<OAWebAPI.Models.Error> L = new List<OAWebAPI.Models.Error>();

      Tools T = new OAWebAPI.Controllers.Tools();
      LogOn LO = new OAWebAPI.Controllers.LogOn();

      try
      {
        if (LO.Connect(itemsBalancesListFilter.Token, ref D, ref ConnectionStringErrors))
        {
          // This check runs after Connect, so an invalid token is reported before a missing date.
          if (itemsBalancesListFilter.Date == null)
          {
            // Code -1 and the controller and method names match those in the catch block, so a
            // missing date is reported in the same shape as an exception.
            T.AddError(D, -1, "Date value not specified !", "", "", "ItemsBalancesListController", "PostItemsBalancesListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            L = T.CombineErrors(D, ConnectionStringErrors);

            D.CloseDatabase();
            D.Dispose();

            DPCC.Dispose();

            T = null;
            return BadRequest(L);
          }
          // This cast cannot throw, because a null Date has already returned above.
          DPCC.Date = (DateTime)itemsBalancesListFilter.Date;

          // Each optional setting is copied only when supplied, so an omitted one keeps whatever
          // value the new DPCC already has.
          if (itemsBalancesListFilter.CurrenciesIDs != null)
            DPCC.CurrenciesIDs = itemsBalancesListFilter.CurrenciesIDs;

          if (itemsBalancesListFilter.CostCentreIDs != null)
            DPCC.CostCentreIDs = itemsBalancesListFilter.CostCentreIDs;

          if (itemsBalancesListFilter.CostUnitIDs != null)
            DPCC.CostUnitIDs = itemsBalancesListFilter.CostUnitIDs;

          // These nullable bools are cast only inside their null checks, so the casts cannot
          // throw.
          if (itemsBalancesListFilter.ShowZeroResults != null)
            DPCC.ShowZeroResults = (bool)itemsBalancesListFilter.ShowZeroResults;

          if (itemsBalancesListFilter.ShowStockValues != null)
            DPCC.ShowStockValues = (bool)itemsBalancesListFilter.ShowStockValues;

          if (itemsBalancesListFilter.ShowFinanceValues != null)
            DPCC.ShowFinanceValues = (bool)itemsBalancesListFilter.ShowFinanceValues;

          // A missing sale price type is passed as 0.
          int OA_SalePriceTypesID = 0;
          if (itemsBalancesListFilter.OA_SalePriceTypesID != null)
            OA_SalePriceTypesID = (int)itemsBalancesListFilter.OA_SalePriceTypesID;

          OA_BusinessObject.ItemsBalances I = new OA_BusinessObject.ItemsBalances();
          // ShowResultsInSaleUnit and ShowOnlyTotalResults are passed through unchanged. Only the
          // DPCC settings are validated here.
          DataTable DT = I.GetDataTable(D, DPCC, itemsBalancesListFilter.TopRecordsCount,
            itemsBalancesListFilter.Filter, itemsBalancesListFilter.Sort,
            itemsBalancesListFilter.ShowResultsInSaleUnit, itemsBalancesListFilter.ShowOnlyTotalResults, itemsBalancesListFilter.PageNumber, OA_SalePriceTypesID);

          // The result is accepted only when no errors were recorded on D during the query.
          if (D.ErrorsCount() == 0)
          {
            OAWebAPI.ListResult Res = new OAWebAPI.ListResult();
            JSONResult = Res.GetListResult(I.RowCount, I.PageCount, itemsBalancesListFilter.TopRecordsCount, itemsBalancesListFilter.PageNumber, DT);
            Res.Dispose();
            Res = null;

            if (DT != null)
              DT = null;

            I.Dispose();
            D.CloseDatabase();
            D.Dispose();

            DPCC.Dispose();

            return Ok(JSONResult);
          }
          else
          {
            I.Dispose();
          }
        }
      }
      catch (Exception ex)
      {
        T.AddError(D, -1, ex.Message, "", "", "ItemsBalancesListController", "PostItemsBalancesListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
      }

      // This is the common failure exit for a false Connect, errors recorded during the query, or
      // a caught exception.
      L = T.CombineErrors(D, ConnectionStringErrors);

      D.CloseDatabase();
      D.Dispose();

      return BadRequest(L);
    }

  }
}
