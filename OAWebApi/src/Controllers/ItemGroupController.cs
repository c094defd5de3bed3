/*
 * Creates, updates and deletes item groups, each action working on its own ItemGroup business
 * object. Every action first passes the request token to LogOn.Connect, which receives D by
 * reference. On success it returns the record's ID and ID field name with Ok. A false Connect, a
 * false business call or a caught exception all fall through to one tail, which merges the errors
 * recorded on D with ConnectionStringErrors through Tools.CombineErrors and returns them as
 * BadRequest. Every exit closes and disposes D.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using GalmeBex;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
  /// <summary>
  /// Token-authenticated create, update and delete for item groups. Each action owns and closes its
  /// own DataBase instance.
  /// </summary>
  [Route("api/[controller]")]
  [ApiController]
  [ApiExplorerSettings(GroupName = "Additional tables")]
  public class ItemGroupController : ControllerBase
  {
    private readonly ILogger<ItemGroupController> _logger;

    public ItemGroupController(ILogger<ItemGroupController> logger)
    {
      _logger = logger;
    }

    [HttpPost]
    public async Task<ActionResult> PostItemGroup(OAWebAPI.Models.ItemGroupAdd itemGroup)
    {
      String LoginKey = "";
      String ConnectionStringErrors = "";
      String MessageToUser = "";
      DateTime RelevantDate = DateTime.MinValue;

      // D is created before the try so that the shared error tail after the catch can still read
      // its errors and close it, even when Connect fails or an exception is thrown.
      DataBase D = new DataBase();
      List<OAWebAPI.Models.Error> L = new List<OAWebAPI.Models.Error>();

      OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
      OAWebAPI.Controllers.LogOn LO = new OAWebAPI.Controllers.LogOn();

      try
      {
        // When Connect returns false, nothing else in the try runs and control goes straight to
        // the error tail, where ConnectionStringErrors is merged into the response.
        if (LO.Connect(itemGroup.Token, ref D, ref ConnectionStringErrors))
        {
          OA_BusinessObject.ItemGroup IG = new OA_BusinessObject.ItemGroup();
          // AddNew prepares a new record bound to D. Nothing is stored until Update succeeds.
          IG.AddNew(D, 0);

          // A null Name leaves the property as AddNew left it, so the request can omit it.
          if (itemGroup.Name != null)
            IG.Name = itemGroup.Name;

          // Update's bool is the only success test. On false, the ItemGroup is disposed and the
          // errors gathered from D form the BadRequest body.
          bool OK = IG.Update();
          if (OK)
          {
            OAWebAPI.Models.ReturnID ri = new OAWebAPI.Models.ReturnID();
            // ID and IDFieldName are copied into the response before IG is disposed, because IG is
            // not used after Dispose.
            ri.ID = IG.ID;
            ri.IDFieldName = IG.IDFieldName;
            IG.Dispose();

            D.CloseDatabase();
            D.Dispose();

            return Ok(ri);
          }
          else
          {
            IG.Dispose();
          }
        }
      }
      catch (Exception ex)
      {
        // The exception message is recorded on D with code -1, so it reaches the client through
        // CombineErrors in the same list as any other error.
        T.AddError(D, -1, ex.Message, "", "", "ItemGroupsController", "PostItemGroup", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
      }

      // This is the shared tail for a false Connect, a false Update or a caught exception.
      L = T.CombineErrors(D, ConnectionStringErrors);

      D.CloseDatabase();
      D.Dispose();

      return BadRequest(L);
    }


    [HttpPut]
    public async Task<IActionResult> PutItemGroup(OAWebAPI.Models.ItemGroupUpdate itemGroup)
    {
      String LoginKey = "";
      String ConnectionStringErrors = "";
      String MessageToUser = "";
      DateTime RelevantDate = DateTime.MinValue;

      DataBase D = new DataBase();
      List<OAWebAPI.Models.Error> L = new List<OAWebAPI.Models.Error>();

      OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
      OAWebAPI.Controllers.LogOn LO = new OAWebAPI.Controllers.LogOn();

      try
      {
        if (LO.Connect(itemGroup.Token, ref D, ref ConnectionStringErrors))
        {
          OA_BusinessObject.ItemGroup IG = new OA_BusinessObject.ItemGroup();
          // The group must exist before its fields change. If it does not, the lookup errors are
          // returned at once.
          bool OK = IG.GetByID(itemGroup.OA_ItemGroupID, D, false);
          if (!OK)
          {
            L = T.CombineErrors(D, ConnectionStringErrors);

            IG.Dispose();
            D.CloseDatabase();
            D.Dispose();

            return BadRequest(L);
          }

          // Only a non-null Name overwrites the loaded value, so a request without Name saves the
          // group with its current name.
          if (itemGroup.Name != null)
            IG.Name = itemGroup.Name;

          OK = IG.Update();

          if (OK)
          {
            OAWebAPI.Models.ReturnID ri = new OAWebAPI.Models.ReturnID();
            ri.ID = IG.ID;
            ri.IDFieldName = IG.IDFieldName;

            IG.Dispose();

            D.CloseDatabase();
            D.Dispose();

            return Ok(ri);
          }
          else
          {
            IG.Dispose();
          }
        }
      }
      catch (Exception ex)
      {
        T.AddError(D, -1, ex.Message, "", "", "ItemGroupsController", "PutItemGroup", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
      }

      // This is reached by a false Connect, a false Update or an exception. A failed GetByID has
      // already returned above.
      L = T.CombineErrors(D, ConnectionStringErrors);

      D.CloseDatabase();
      D.Dispose();

      return BadRequest(L);
    }

    [HttpDelete]
    public async Task<IActionResult> DeleteItemGroup(OAWebAPI.Models.ItemGroupDelete itemGroup)
    {
      String LoginKey = "";
      String ConnectionStringErrors = "";
      String MessageToUser = "";
      DateTime RelevantDate = DateTime.MinValue;

      DataBase D = new DataBase();
      List<OAWebAPI.Models.Error> L = new List<OAWebAPI.Models.Error>();

      OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
      OAWebAPI.Controllers.LogOn LO = new OAWebAPI.Controllers.LogOn();

      try
      {
        if (LO.Connect(itemGroup.Token, ref D, ref ConnectionStringErrors))
        {
          OA_BusinessObject.ItemGroup IG = new OA_BusinessObject.ItemGroup();
          // Delete takes the ID itself, with no GetByID first, and gets the same false third
          // argument that GetByID gets in the update action.
          bool OK = IG.Delete(itemGroup.OA_ItemGroupID, D, false);
          if (OK)
          {
            OAWebAPI.Models.ReturnID ri = new OAWebAPI.Models.ReturnID();
            // The response carries IG.ID and IDFieldName as they stand after Delete.
            ri.ID = IG.ID;
            ri.IDFieldName = IG.IDFieldName;
            IG.Dispose();

            D.CloseDatabase();
            D.Dispose();

            return Ok(ri);
          }
          else
          {
            IG.Dispose();
          }
        }
      }
      catch (Exception ex)
      {
        T.AddError(D, -1, ex.Message, "", "", "ItemGroupsController", "DeleteItemGroup", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
      }

      L = T.CombineErrors(D, ConnectionStringErrors);

      D.CloseDatabase();
      D.Dispose();

      return BadRequest(L);
    }

  }
}
