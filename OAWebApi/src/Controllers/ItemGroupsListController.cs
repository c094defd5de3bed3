/*
 * Returns a page of item groups as a JSON string. The token opens D through LogOn.Connect, and
 * ItemGroup.GetDataTable runs the query with the caller's row limit, filter, sort and page number.
 * ListResult.GetListResult then wraps the table with row and page counts. Errors on D or an
 * exception produce a BadRequest carrying the Tools.CombineErrors output.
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
  [ApiExplorerSettings(GroupName = "Additional tables")]
  public class ItemGroupsListController : ControllerBase
  {
    private readonly ILogger<ItemGroupsListController> _logger;

    public ItemGroupsListController(ILogger<ItemGroupsListController> logger)
    {
      _logger = logger;
    }

    [HttpPost]
    public async Task<ActionResult<string>> PostListProps(OAWebAPI.Models.ListProps LP)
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
          OA_BusinessObject.ItemGroup I = new OA_BusinessObject.ItemGroup();
          DataTable DT = I.GetDataTable(D, LP.TopRecordsCount, LP.Filter, LP.Sort, LP.PageNumber);
          // Success is judged by D's error count rather than by DT, so a query that records an
          // error returns BadRequest even if a table came back.
          if (D.ErrorsCount() == 0)
          {
            OAWebAPI.ListResult Res = new OAWebAPI.ListResult();
            // RowCount and PageCount are read from the group object after GetDataTable has run,
            // and the requested limit and page number are passed along with them.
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
        T.AddError(D, -1, ex.Message, "", "", "ItemGroupsListController", "PostListProps", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
      }

      // Reached when Connect fails, errors were recorded or an exception was caught; D is closed
      // here because those paths skip the success return.
      L = T.CombineErrors(D, ConnectionStringErrors);

      D.CloseDatabase();
      D.Dispose();

      return BadRequest(L);
    }

  }
}
