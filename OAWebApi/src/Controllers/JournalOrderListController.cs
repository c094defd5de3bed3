/*
 * Returns a journal order report for one account between two dates as a paged JSON list. Once
 * LogOn.Connect accepts the token, three required inputs are checked in this order: start date,
 * end date, account. The first one missing is recorded on D and returned as BadRequest. The
 * optional ID lists and the date range go onto a DPCC instance, which JournalOrder.GetDataTable
 * reads together with the account and paging values. ListResult turns the table into the JSON
 * string returned with Ok, while query errors on D, a failed connect or an exception end in
 * BadRequest.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System.Data;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace OAWebAPI.Controllers
{
  /// <summary>
  /// This endpoint returns a journal order report for one account over a date range, paged.
  /// </summary>
  [Route("api/[controller]")]
  [ApiController]
  [ApiExplorerSettings(GroupName = "Accounting - Results")]
  public class JournalOrderListController : ControllerBase
  {
    private readonly ILogger<JournalOrderListController> _logger;

    public JournalOrderListController(ILogger<JournalOrderListController> logger)
    {
      _logger = logger;
    }

    [HttpPost]
    public async Task<ActionResult<string>> PostJournalOrderListFilter(OAWebAPI.Models.JournalOrderListFilter journalOrderListFilter)
    {
      String LoginKey = "";

      String ConnectionStringErrors = "";
      String MessageToUser = "";

      String JSONResult = "";
      DateTime RelevantDate = DateTime.MinValue;

      DataBase D = new DataBase();
      // DPCC is created before the try so that every early validation return can dispose it.
      DPCC DPCC = new DPCC();
      List<OAWebAPI.Models.Error> L = new List<OAWebAPI.Models.Error>();

      Tools T = new OAWebAPI.Controllers.Tools();
      LogOn LO = new OAWebAPI.Controllers.LogOn();

      try
      {
        if (LO.Connect(journalOrderListFilter.Token, ref D, ref ConnectionStringErrors))
        {
          // The start date is checked first, so a request missing several inputs reports only this
          // one.
          if (journalOrderListFilter.DiapazonStartDate == null)
          {
            T.AddError(D, -1, "DiapazonStartDate value not specified !", "", "", "JournalOrderController", "PostJournalOrderListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            L = T.CombineErrors(D, ConnectionStringErrors);

            D.CloseDatabase();
            D.Dispose();

            DPCC.Dispose();

            T = null;
            return BadRequest(L);
          }

          // This check is reached only when a start date is present.
          if (journalOrderListFilter.DiapazonEndDate == null)
          {
            T.AddError(D, -1, "DiapazonEndDate value not specified !", "", "", "JournalOrderController", "PostJournalOrderListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            L = T.CombineErrors(D, ConnectionStringErrors);

            D.CloseDatabase();
            D.Dispose();

            DPCC.Dispose();

            T = null;
            return BadRequest(L);
          }

          // Whitespace-only accounts are treated as missing. For example, "  " trims to "" and is
          // rejected.
          if (journalOrderListFilter.Account.Trim() == "")
          {
            T.AddError(D, -1, "Account value not specified !", "", "", "JournalOrderController", "PostJournalOrderListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
            L = T.CombineErrors(D, ConnectionStringErrors);

            D.CloseDatabase();
            D.Dispose();

            DPCC.Dispose();

            T = null;
            return BadRequest(L);
          }

          // Only the three ID lists are copied, and each only when supplied. This report takes no
          // ShowZeroResults, stock or finance flags.
          if (journalOrderListFilter.CurrenciesIDs != null)
            DPCC.CurrenciesIDs = journalOrderListFilter.CurrenciesIDs;

          if (journalOrderListFilter.CostCentreIDs != null)
            DPCC.CostCentreIDs = journalOrderListFilter.CostCentreIDs;

          if (journalOrderListFilter.CostUnitIDs != null)
            DPCC.CostUnitIDs = journalOrderListFilter.CostUnitIDs;

          // These casts are safe because both dates were null-checked above. ShowDiapazon turns on
          // range filtering in DPCC.
          DPCC.DiapazonStartDate = (DateTime)journalOrderListFilter.DiapazonStartDate;
          DPCC.DiapazonEndDate = (DateTime)journalOrderListFilter.DiapazonEndDate;
          DPCC.ShowDiapazon = true;

          OA_BusinessObject.JournalOrder I = new OA_BusinessObject.JournalOrder();
          // The account is passed untrimmed, so surrounding spaces reach the query.
          DataTable DT = I.GetDataTable(D, DPCC, journalOrderListFilter.Account, journalOrderListFilter.TopRecordsCount, journalOrderListFilter.PageNumber);

          // The result is returned only if the report query recorded no errors on D.
          if (D.ErrorsCount() == 0)
          {
            OAWebAPI.ListResult Res = new OAWebAPI.ListResult();
            JSONResult = Res.GetListResult(I.RowCount, I.PageCount, journalOrderListFilter.TopRecordsCount, journalOrderListFilter.PageNumber, DT);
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
        T.AddError(D, -1, ex.Message, "", "", "JournalOrderController", "PostJournalOrderListFilter", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
      }

      // This is reached by a false Connect, query errors on D, or a caught exception.
      L = T.CombineErrors(D, ConnectionStringErrors);

      D.CloseDatabase();
      D.Dispose();

      return BadRequest(L);
    }

  }
}
