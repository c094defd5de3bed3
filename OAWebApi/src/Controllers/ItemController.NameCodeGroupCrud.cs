/*
 * Create, update and delete endpoints for items, each taking a token in the request body. The
 * token is passed to LogOn.Connect to open the DataBase D, and an OA_BusinessObject.Item then does
 * the work against D. Errors recorded on D by Tools.AddError are merged with the connection error
 * text by Tools.CombineErrors into the list returned with BadRequest. Each handler connects, acts,
 * and on success returns a ReturnID with the row ID and its ID field name, closing and disposing D
 * first. Failures and exceptions fall through to a shared tail that combines errors, closes D and
 * returns BadRequest.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using GalmeBex;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
  [Route("api/[controller]")]
  [ApiController]
  [ApiExplorerSettings(GroupName = "Additional tables")]
  public class ItemController : ControllerBase
  {
    private readonly ILogger<ItemController> _logger;

    public ItemController(ILogger<ItemController> logger)
    {
      _logger = logger;
    }

    /// <summary>
    /// Creates an item after resolving its group: Code and OA_ItemGroupID are cross-checked against
    /// an existing group and a missing Name is rejected. All validation errors are collected before
    /// any is returned, so a caller sees every problem in one response.
    /// </summary>
    [HttpPost]
    public async Task<ActionResult> PostItem(OAWebAPI.Models.ItemAdd item)
    {
      String LoginKey = "";
      String ConnectionStringErrors = "";
      String MessageToUser = "";

      int ItemGroupID = 0;
      DateTime RelevantDate = DateTime.MinValue;

      DataBase D = new DataBase();
      List<OAWebAPI.Models.Error> L = new List<OAWebAPI.Models.Error>();

      OAWebAPI.Controllers.Tools T = new OAWebAPI.Controllers.Tools();
      OAWebAPI.Controllers.LogOn LO = new OAWebAPI.Controllers.LogOn();

      try
      {
        if (!LO.Connect(item.Token, ref D, ref ConnectionStringErrors))
          return BadRequest(T.CombineErrors(D, ConnectionStringErrors));

        OA_BusinessObject.ItemGroup IG = new OA_BusinessObject.ItemGroup();
        // Code is looked up as an item group code. Example: if Code matches group 5 and
        // OA_ItemGroupID is null, ItemGroupID becomes 5; if OA_ItemGroupID is 7, the mismatch is
        // reported; if no group has the code, OA_ItemGroupID must be supplied.
        if (item.Code != null)
        {
          if (!IG.GetByCode(item.Code, D))
          {
            if (item.OA_ItemGroupID == null)
              T.AddError(D, -1, "OA_ItemGroupID value not specified !", "", "", "ItemController", "PostItem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
          }
          else
          {
            if (item.OA_ItemGroupID == null)
              ItemGroupID = IG.ID;
            else if (item.OA_ItemGroupID != IG.ID)
              T.AddError(D, -1, "OA_ItemGroupID code does not match specified OA_ItemGroupID !", "", "", "ItemController", "PostItem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
          }
        }
        else
        {
          if (item.OA_ItemGroupID == null)
            T.AddError(D, -1, "OA_ItemGroupID value not specified !", "", "", "ItemController", "PostItem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
        }
        // An explicit OA_ItemGroupID overrides the group found by code; when the two differ, an
        // error has already been recorded and the check below stops the request.
        if (item.OA_ItemGroupID != null)
          ItemGroupID = item.OA_ItemGroupID.Value;

        if (item.Name == null)
          T.AddError(D, -1, "Name value not specified !", "", "", "ItemController", "PostItem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);

        // Validation errors are held on D, so this combined list decides whether anything is
        // written; D is closed on this early return as well.
        List<OAWebAPI.Models.Error> LIG = T.CombineErrors(D, ConnectionStringErrors);
        if (LIG.Count > 0)
        {
          D.CloseDatabase();
          D.Dispose();

          return BadRequest(LIG);
        }

        OA_BusinessObject.Item I = new OA_BusinessObject.Item();
        // AddNew prepares a new row on D before the fields are set; nothing is written until
        // Update.
        I.AddNew(D, 0);
        I.Name = item.Name;
        I.Code = item.Code;
        I.OA_ItemGroupID = ItemGroupID;

        bool OK = I.Update();
        // A failed Update falls through to the shared tail, which reports whatever errors D holds.
        if (OK)
        {
          OAWebAPI.Models.ReturnID ri = new OAWebAPI.Models.ReturnID();
          ri.ID = I.ID;
          ri.IDFieldName = I.IDFieldName;

          I.Dispose();

          D.CloseDatabase();
          D.Dispose();

          return Ok(ri);
        }
        else
        {
          I.Dispose();
        }
      }
      catch (Exception ex)
      {
        // Exceptions become ordinary error entries on D, so they reach the caller through the same
        // combined list.
        T.AddError(D, -1, ex.Message, "", "", "ItemController", "PostItem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
      }

      L = T.CombineErrors(D, ConnectionStringErrors);

      D.CloseDatabase();
      D.Dispose();

      return BadRequest(T.CombineErrors(D, ConnectionStringErrors));
    }


    /// <summary>
    /// Partially updates an existing item: only fields sent as non-null replace the loaded values,
    /// and unlike PostItem the group ID is not checked against Code.
    /// </summary>
    [HttpPut]
    public async Task<IActionResult> PutItem(OAWebAPI.Models.ItemUpdate item)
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
        // A failed Connect does not return early; it drops to the tail, where the connection error
        // text is combined into the response.
        if (LO.Connect(item.Token, ref D, ref ConnectionStringErrors))
        {
          OA_BusinessObject.Item I = new OA_BusinessObject.Item();
          // A missing or unreadable item ends the request here with D's errors.
          bool OK = I.GetByID(item.OA_ItemID, D, false);
          if (!OK)
          {
            L = T.CombineErrors(D, ConnectionStringErrors);

            I.Dispose();
            D.CloseDatabase();
            D.Dispose();

            return BadRequest(L);
          }

          if (item.Name != null)
            I.Name = item.Name;

          if (item.Code != null)
            I.Code = item.Code;

          if (item.OA_ItemGroupID != null)
            I.OA_ItemGroupID = item.OA_ItemGroupID.Value;

          OK = I.Update();

          if (OK)
          {
            OAWebAPI.Models.ReturnID ri = new OAWebAPI.Models.ReturnID();
            ri.ID = I.ID;
            ri.IDFieldName = I.IDFieldName;

            I.Dispose();

            D.CloseDatabase();
            D.Dispose();

            return Ok(ri);
          }
          else
          {
            I.Dispose();
          }
        }
      }
      catch (Exception ex)
      {
        T.AddError(D, -1, ex.Message, "", "", "ItemController", "PutItem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
      }

      L = T.CombineErrors(D, ConnectionStringErrors);

      D.CloseDatabase();
      D.Dispose();

      return BadRequest(L);
    }

    /// <summary>
    /// Deletes by OA_ItemID and echoes the ID fields read from the Item after Delete; a false
    /// result goes to the shared error tail.
    /// </summary>
    [HttpDelete]
    public async Task<IActionResult> DeleteItem(OAWebAPI.Models.ItemDelete item)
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
        if (LO.Connect(item.Token, ref D, ref ConnectionStringErrors))
        {
          OA_BusinessObject.Item I = new OA_BusinessObject.Item();
          bool OK = I.Delete(item.OA_ItemID, D, false);
          if (OK)
          {
            OAWebAPI.Models.ReturnID ri = new OAWebAPI.Models.ReturnID();
            ri.ID = I.ID;
            ri.IDFieldName = I.IDFieldName;
            I.Dispose();

            D.CloseDatabase();
            D.Dispose();

            return Ok(ri);
          }
          else
          {
            I.Dispose();
          }
        }
      }
      catch (Exception ex)
      {
        T.AddError(D, -1, ex.Message, "", "", "ItemController", "DeleteItem", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);
      }

      L = T.CombineErrors(D, ConnectionStringErrors);

      D.CloseDatabase();
      D.Dispose();

      return BadRequest(L);
    }

  }
}
