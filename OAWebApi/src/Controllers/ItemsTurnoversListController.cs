/*
 * Returns item turnovers between two dates as a paged JSON list. Once LogOn.Connect accepts the
 * token, both range dates are required: a missing one is recorded on D and returned at once as
 * BadRequest. The optional ID lists and display flags are then copied onto a DPCC instance, and
 * the range is set with ShowDiapazon on. ItemsTurnover.GetDataTable reads that DPCC together with
 * the paging, filter and sort values. ListResult turns the table into the JSON string returned
 * with Ok, while errors from D, a failed connect or an exception end in BadRequest.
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
  /// This endpoint returns item turnovers over a date range, paged, with the same optional filters
  /// as the balances list.
  /// </summary>
  [Route("api/[controller]")]
  [ApiController]
  [ApiExplorerSettings(GroupName = "Menegerial accounting - results")]
  public class ItemsTurnoversListController : ControllerBase
  {
    private readonly ILogger<ItemsTurnoversListController> _logger;

    public ItemsTurnoversListController(ILogger<ItemsTurnoversListController> logger)
    {
      _logger = logger;
    }

    [HttpPost]
    public async Task<ActionResult<string>> PostItemsTurnoversListFilter(OAWebAPI.Models.ItemsTurnoversListFilter itemsTurnoversListFilter)
    {
      String LoginKey = "";

      String ConnectionStringErrors = "";
      String MessageToUser = "";

      String JSONResult = "";
      DateTime RelevantDate = DateTime.MinValue;

      DataBase D = new DataBase();
      // DPCC is created before the try so that each early return for a missing date can dispose
      // it.
      DPCC DPCC = new DPCC();
      List<OAWebAPI.Models.Error> L = new List<OAWebAPI.Models.Error>();

      Tools T = new OAWebAPI.Controllers.Tools();
      LogOn LO = new OAWebAPI.Controllers.LogOn();

      try
      {
        if (LO.Connect(itemsTurnoversListFilter.Token, ref D, ref ConnectionStringErrors))
        {
          // The start date is checked before the end date, so a request missing both reports only
          // the start date.
          if (itemsTurnoversListFilter.DiapazonStartDate == null)
          {
            T.AddError(D, -1, "DiapazonStartDate value not specified !", "", "", "ItemsTurnoversListController", "PostItemsTurnoversListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            L = T.CombineErrors(D, ConnectionStringErrors);

            D.CloseDatabase();
            D.Dispose();

            DPCC.Dispose();

            T = null;
            return BadRequest(L);
          }

          // This branch has the same shape as the start-date check: record the error on D,
          // combine, close D, dispose DPCC and return BadRequest.
          if (itemsTurnoversListFilter.DiapazonEndDate == null)
          {
            T.AddError(D, -1, "DiapazonEndDate value not specified !", "", "", "ItemsTurnoversListController", "PostItemsTurnoversListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            L = T.CombineErrors(D, ConnectionStringErrors);

            D.CloseDatabase();
            D.Dispose();

            DPCC.Dispose();

            T = null;
            return BadRequest(L);
          }

          // Each optional ID list or flag is copied only when supplied, so an omitted one keeps
          // whatever value the new DPCC already has.
          if (itemsTurnoversListFilter.CurrenciesIDs != null)
            DPCC.CurrenciesIDs = itemsTurnoversListFilter.CurrenciesIDs;

          if (itemsTurnoversListFilter.CostCentreIDs != null)
            DPCC.CostCentreIDs = itemsTurnoversListFilter.CostCentreIDs;

          if (itemsTurnoversListFilter.CostUnitIDs != null)
            DPCC.CostUnitIDs = itemsTurnoversListFilter.CostUnitIDs;

          // The nullable bools are cast only inside their null checks.
          if (itemsTurnoversListFilter.ShowZeroResults != null)
            DPCC.ShowZeroResults = (bool)itemsTurnoversListFilter.ShowZeroResults;

          if (itemsTurnoversListFilter.ShowStockValues != null)
            DPCC.ShowStockValues = (bool)itemsTurnoversListFilter.ShowStockValues;

          if (itemsTurnoversListFilter.ShowFinanceValues != null)
            DPCC.ShowFinanceValues = (bool)itemsTurnoversListFilter.ShowFinanceValues;

          // The dates are copied only after both null checks, so these casts cannot throw.
          // ShowDiapazon switches DPCC to range mode.
          DPCC.DiapazonStartDate = (DateTime)itemsTurnoversListFilter.DiapazonStartDate;
          DPCC.DiapazonEndDate = (DateTime)itemsTurnoversListFilter.DiapazonEndDate;
          DPCC.ShowDiapazon = true;

          OA_BusinessObject.ItemsTurnover I = new OA_BusinessObject.ItemsTurnover();
          // The final argument is a fixed 0, unlike the balances list, which forwards a
          // caller-chosen sale price type.
          DataTable DT = I.GetDataTable(D, DPCC, itemsTurnoversListFilter.TopRecordsCount,
            itemsTurnoversListFilter.Filter, itemsTurnoversListFilter.Sort, itemsTurnoversListFilter.PageNumber, 0);

          // Any error recorded on D during the query sends the request to the shared BadRequest
          // path below.
          if (D.ErrorsCount() == 0)
          {
            OAWebAPI.ListResult Res = new OAWebAPI.ListResult();
            JSONResult = Res.GetListResult(I.RowCount, I.PageCount, itemsTurnoversListFilter.TopRecordsCount, itemsTurnoversListFilter.PageNumber, DT);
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
        T.AddError(D, -1, ex.Message, "", "", "ItemsTurnoversListController", "PostItemsTurnoversListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
      }

      // This is reached by a false Connect, query errors on D, or a caught exception.
      L = T.CombineErrors(D, ConnectionStringErrors);

      D.CloseDatabase();
      D.Dispose();

      return BadRequest(L);
    }

  }
}
