/*
 * Creates, updates and deletes cash flow categories through POST, PUT and DELETE on one route.
 * Every action checks the request token with LogOn.Connect before touching the body. It then
 * drives a CashflowCategories business object on the connection Connect returns. A successful save
 * or delete answers 200 with the object's ID and IDFieldName. A failed logon, a missing record, a
 * false Update or Delete, or an exception answers 400 with the list built by Tools.CombineErrors.
 * The success paths close and dispose the connection before their own return.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class CashflowCategoryController : ControllerBase
    {
        private readonly ILogger<CashflowCategoryController> _logger;
        
        public CashflowCategoryController(ILogger<CashflowCategoryController> logger) => _logger = logger;
        

        // POST: api/CashflowCategory/ 
        [HttpPost]
        public async Task<ActionResult> PostCashflowCategory(CashflowCategory cashflowCategory)
        {
            DataBase con;
            string sql = "";
            string LogOnSQL = "";
            string LogOnOA_APIKeysID = "";
            int ParentID=0;
            DateTime LastUpdateDate=DateTime.MinValue;
            List<Error> l = new List<Error>();

            con = new DataBase();

            Tools To = new Tools();

            LogOn LO = new LogOn();
            try
            {
                // When Connect returns false nothing else runs and the method falls through to the
                // error response.
                if (LO.Connect(cashflowCategory.Token, ref con, ref LogOnOA_APIKeysID))
                {
                    CashflowCategories CC = new CashflowCategories();
                    // A category sent without CashflowParentID gets parent 0; POST passes the
                    // parent to AddNew and sets no parent afterwards, unlike PUT.
                    int Iparent=0;
                    if (cashflowCategory.CashflowParentID != null) Iparent = cashflowCategory.CashflowParentID.Value;
                    CC.AddNew(Iparent, con);
                    // The request's CashflowAbridgement is copied into the object's
                    // CashflowAbridgment; text fields left null keep the values AddNew gave them.
                    if (cashflowCategory.CashflowAbridgement != null) CC.CashflowAbridgment = cashflowCategory.CashflowAbridgement;
                    if (cashflowCategory.CashflowComment != null) CC.CashflowComment = cashflowCategory.CashflowComment;
                    if (cashflowCategory.CashflowAlternativeComment != null) CC.CashflowAlternativeComment = cashflowCategory.CashflowAlternativeComment;

                    // Update writes the new record; on success CC.ID and CC.IDFieldName are
                    // returned to the caller.
                    bool updated = CC.Update();
                    if (updated)
                    {
                        ReturnID rID = new ReturnID();
                        rID.ID = CC.ID;
                        rID.IDFieldName = CC.IDFieldName;
                        CC.Dispose();
                        con.CloseDatabase();
                        con.Dispose();
                        return Ok(rID);
                    }
                    else
                    {
                        CC.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                To.AddError(con, -1, ex.Message, "", "", "CashflowCategoriesController", "PostCashflowCategory", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a failed logon, a false Update or an exception; the errors are
            // collected while con is still open.
            l = To.CombineErrors(con, LogOnOA_APIKeysID);
            
            con.CloseDatabase();
            con.Dispose();

            return BadRequest(l);
        }
        
        // PUT: api/CashflowCategory/ 
        [HttpPut]

        public async Task<IActionResult> PutCashflowCategory(CashflowCategory cashflowCategory)
        {
            DataBase con;
            string sql = "";
            string LogOnSQL = "";
            string LogOnOA_APIKeysID = "";
            DateTime LastUpdateDate=DateTime.MinValue;
            List<Error> l = new List<Error>();

            con = new DataBase();

            Tools To = new Tools();

            LogOn LO = new LogOn();
            try
            {
                if (LO.Connect(cashflowCategory.Token, ref con, ref LogOnOA_APIKeysID))
                {
                    CashflowCategories CC = new CashflowCategories();
                    // PUT only edits an existing category: if GetByID finds nothing, the errors
                    // are returned immediately and no field is changed.
                    bool found = CC.GetByID(cashflowCategory.OA_CashflowCategoriesID, con);
                    if (!found)
                    {
                        l = To.CombineErrors(con, LogOnOA_APIKeysID);

                        CC.Dispose();
                        con.CloseDatabase();
                        con.Dispose();

                        return BadRequest(l);
                    }
                    // Only fields present in the request replace the loaded values, and PUT can
                    // also move a category under a new parent.
                    if (cashflowCategory.CashflowAbridgement != null) CC.CashflowAbridgment = cashflowCategory.CashflowAbridgement;
                    if (cashflowCategory.CashflowComment != null) CC.CashflowComment = cashflowCategory.CashflowComment;
                    if (cashflowCategory.CashflowAlternativeComment != null) CC.CashflowAlternativeComment = cashflowCategory.CashflowAlternativeComment;
                    if (cashflowCategory.CashflowParentID != null) CC.CashflowParentID = cashflowCategory.CashflowParentID.Value;

                    bool updated = CC.Update();
                    if (updated)
                    {
                        ReturnID rID = new ReturnID();
                        rID.ID = CC.ID;
                        rID.IDFieldName = CC.IDFieldName;
                        CC.Dispose();
                        con.CloseDatabase();
                        con.Dispose();
                        return Ok(rID);
                    }
                    else
                    {
                        CC.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is recorded through AddError on the connection before the
                // shared error response.
                To.AddError(con, -1, ex.Message, "", "", "CashflowCategoriesController", "PutCashflowCategory", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            l = To.CombineErrors(con, LogOnOA_APIKeysID);
            
            con.CloseDatabase();
            con.Dispose();

            return BadRequest(l);
        }

        // DELETE: api/CashflowCategory/ 
        [HttpDelete]
        
        public async Task<IActionResult> DeleteCashflowCategory(CashflowCategory cashflowCategory)
        {
            DataBase con;
            string sql = "";
            string LogOnSQL = "";
            string LogOnOA_APIKeysID = "";
            DateTime LastUpdateDate=DateTime.MinValue;
            List<Error> l = new List<Error>();

            con = new DataBase();

            Tools To = new Tools();

            LogOn LO = new LogOn();
            try
            {
                if (LO.Connect(cashflowCategory.Token, ref con, ref LogOnOA_APIKeysID))
                {
                    CashflowCategories CC = new CashflowCategories();
                    // Delete receives OA_CashflowCategoriesID as sent, with no check beforehand; a
                    // false result, for an id of 0 or any other rejected id, leads to the error
                    // response.
                    bool deleted = CC.Delete(cashflowCategory.OA_CashflowCategoriesID, con);
                    if (deleted)
                    {
                        ReturnID rID = new ReturnID();
                        // The response reports whatever ID and IDFieldName the object holds after
                        // Delete.
                        rID.ID = CC.ID;
                        rID.IDFieldName = CC.IDFieldName;
                        CC.Dispose();
                        con.CloseDatabase();
                        con.Dispose();
                        return Ok(rID);
                    }
                    else
                    {
                        CC.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                To.AddError(con, -1, ex.Message, "", "", "CashflowCategoriesController", "DeleteCashflowCategory", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a failed logon, a false Delete or an exception.
            l = To.CombineErrors(con, LogOnOA_APIKeysID);
            
            con.CloseDatabase();
            con.Dispose();

            return BadRequest(l);
        }
    }
}
