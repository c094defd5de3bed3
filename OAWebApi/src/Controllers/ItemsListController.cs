/*
 * Returns items as a paged JSON list, priced by an optional sale price type. Once LogOn.Connect
 * accepts the token, Item.GetDataTable runs with the request's paging, filter, sort and price
 * type. ListResult then turns the table and I's row and page counts into the JSON string returned
 * with Ok. Any error recorded on D, a failed connect or an exception ends in BadRequest with the
 * combined error list.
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
  [Route("api/[controller]")]
  [ApiController]
  [ApiExplorerSettings(GroupName = "Related tables")]
  public class ItemsListController : ControllerBase
  {
    private readonly ILogger<ItemsListController> _logger;

    public ItemsListController(ILogger<ItemsListController> logger)
    {
      _logger = logger;
    }

    [HttpPost]
    public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ItemsListProps LP)
    {
      String LoginKey = "";

      String ConnectionStringErrors = "";
      String MessageToUser = "";

      String JSONResult = "";
      DateTime RelevantDate = DateTime.MinValue;

      DataBase D = new DataBase();
      List<OAWebAPI.Models.Error> L = new List<OAWebAPI.Models.Error>();

      Tools T = new OAWebAPI.Controllers.Tools();
      LogOn LO = new OAWebAPI.Controllers.LogOn();

      try
      {
        if (LO.Connect(LP.Token, ref D, ref ConnectionStringErrors))
        {
          OA_BusinessObject.Item I = new OA_BusinessObject.Item();
          // An omitted OA_SalePriceTypesID is sent to GetDataTable as 0.
          int OA_SalePriceTypesID = 0;
          if (LP.OA_SalePriceTypesID != null)
            OA_SalePriceTypesID = (int)LP.OA_SalePriceTypesID;
          DataTable DT = I.GetDataTable(D, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber, OA_SalePriceTypesID);
          // Success is judged by the error count on D, not by whether DT is null.
          if (D.ErrorsCount() == 0)
          {
            OAWebAPI.ListResult Res = new OAWebAPI.ListResult();
            // RowCount and PageCount are valid only after GetDataTable, which is why they are read
            // here.
            JSONResult = Res.GetListResult(I.RowCount, I.PageCount, LP.TopRecordsCount, LP.PageNumber, DT);
            Res.Dispose();
            Res = null;

            if (DT != null)
              DT = null;

            I.Dispose();
            D.CloseDatabase();
            D.Dispose();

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
        T.AddError(D, -1, ex.Message, "", "", "ItemsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
      }

      // This is reached by a false Connect, query errors recorded on D, or a caught exception.
      L = T.CombineErrors(D, ConnectionStringErrors);

      D.CloseDatabase();
      D.Dispose();

      return BadRequest(L);
    }

  }
}
