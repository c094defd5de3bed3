/*
 * Creates, updates and deletes cash flow account records through POST, PUT and DELETE on one
 * route. Each action checks the request token with LogOn.Connect. It then works through a
 * CashflowAccounts business object on the connection that Connect hands back. On success it
 * answers 200 with the record's ID and IDFieldName. A rejected token, a record that is not found,
 * a false Update or delete result, or an exception ends in 400 with the list from
 * Tools.CombineErrors. Success paths close and dispose the connection themselves before returning.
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
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class CashflowAccountController : ControllerBase
    {
        private readonly ILogger<CashflowAccountController> _logger;
        
        public CashflowAccountController(ILogger<CashflowAccountController> logger) => _logger = logger;
        
        // POST: api/CashflowAccount/ 
        [HttpPost]
        public async Task<ActionResult> PostCashflowAccount(CashflowAccount cashflowAccount)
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
                // The body is read only after Connect succeeds; a false result falls through to
                // the shared error response.
                if (LO.Connect(cashflowAccount.Token, ref con, ref LogOnOA_APIKeysID))
                {
                    CashflowAccounts CA = new CashflowAccounts();
                    // AddNew prepares a new record on this connection before the optional fields
                    // are set, so fields left null in the request keep whatever AddNew gave them.
                    CA.AddNew(con);
                    if (cashflowAccount.NotMoneyAccount != null) CA.NotMoneyAccount = cashflowAccount.NotMoneyAccount.Value;
                    if (cashflowAccount.OA_AccountsID != null) CA.OA_AccountsID = cashflowAccount.OA_AccountsID.Value;

                    // Update writes the record; on success CA.ID and CA.IDFieldName are what the
                    // caller gets back.
                    bool updated = CA.Update();
                    if (updated)
                    {
                        ReturnID rID = new ReturnID();
                        rID.ID = CA.ID;
                        rID.IDFieldName = CA.IDFieldName;
                        CA.Dispose();
                        con.CloseDatabase();
                        con.Dispose();
                        return Ok(rID);
                    }
                    else
                    {
                        CA.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                To.AddError(con, -1, ex.Message, "", "", "CashflowAccountsController", "PostCashflowAccount", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a failed logon, a false Update or an exception; the errors are
            // gathered while con is still open, before it is closed.
            l = To.CombineErrors(con, LogOnOA_APIKeysID);
            
            con.CloseDatabase();
            con.Dispose();

            return BadRequest(l);
        }

        
        // PUT: api/CashflowAccount/ 
        [HttpPut]

        public async Task<IActionResult> PutCashflowAccount(CashflowAccount cashflowAccount)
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
                if (LO.Connect(cashflowAccount.Token, ref con, ref LogOnOA_APIKeysID))
                {
                    CashflowAccounts CA = new CashflowAccounts();
                    // PUT needs an existing record: when GetByID finds nothing for
                    // OA_CashFlowAccountsID, the collected errors are returned at once and Update
                    // is never called.
                    bool found = CA.GetByID(cashflowAccount.OA_CashFlowAccountsID, con);
                    if (!found)
                    {
                        l = To.CombineErrors(con, LogOnOA_APIKeysID);

                        CA.Dispose();
                        con.CloseDatabase();
                        con.Dispose();

                        return BadRequest(l);
                    }
                    // Only fields present in the request overwrite the loaded values, so a PUT
                    // carrying just OA_AccountsID leaves NotMoneyAccount as stored.
                    if (cashflowAccount.NotMoneyAccount != null) CA.NotMoneyAccount = cashflowAccount.NotMoneyAccount.Value;
                    if (cashflowAccount.OA_AccountsID != null) CA.OA_AccountsID = cashflowAccount.OA_AccountsID.Value;

                    bool updated = CA.Update();
                    if (updated)
                    {
                        ReturnID rID = new ReturnID();
                        rID.ID = CA.ID;
                        rID.IDFieldName = CA.IDFieldName;
                        CA.Dispose();
                        con.CloseDatabase();
                        con.Dispose();
                        return Ok(rID);
                    }
                    else
                    {
                        CA.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                To.AddError(con, -1, ex.Message, "", "", "CashflowAccountsController", "PutCashflowAccount", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            l = To.CombineErrors(con, LogOnOA_APIKeysID);
            
            con.CloseDatabase();
            con.Dispose();

            return BadRequest(l);
        }

        // DELETE: api/CashflowAccount/ 
        [HttpDelete]
        
        public async Task<IActionResult> DeleteCashflowAccount(CashflowAccount cashflowAccount)
        {
            DataBase con;
            string sql = "";
            string LogOnSQL = "";
            string LogOnOA_APIKeysID = "";
            DateTime LastUpdateDate=DateTime.MinValue;
            List<Error> l = new List<Error>();
            bool deleted;

            con = new DataBase();

            Tools To = new Tools();

            LogOn LO = new LogOn();
            int OA_AccountsID=0, OA_CashFlowAccountsID=0;
            try
            {
                // Both ids are read and checked before logging on, so a request with neither id
                // above zero is rejected with a plain text message instead of an error list.
                if (cashflowAccount.OA_AccountsID != null) OA_AccountsID = cashflowAccount.OA_AccountsID.Value;
                OA_CashFlowAccountsID = cashflowAccount.OA_CashFlowAccountsID;
                if (OA_AccountsID < 1 && OA_CashFlowAccountsID < 1) return BadRequest("Either OA_CashFlowAccountsID or OA_AccountsID must be greater then 0 !");
                if (LO.Connect(cashflowAccount.Token, ref con, ref LogOnOA_APIKeysID))
                {
                    CashflowAccounts CA = new CashflowAccounts();
                    // The cash flow account id takes precedence. With ids 5 and 7 the record is
                    // deleted by cash flow account id 5. With 0 and 7 it is deleted through
                    // account id 7.
                    if (OA_CashFlowAccountsID > 0)
                    {
                        deleted = CA.DeleteByID(OA_CashFlowAccountsID, con);
                    }
                    else
                    {
                        deleted = CA.Delete(OA_AccountsID, con);
                    }
                    if (deleted)
                    {
                        ReturnID rID = new ReturnID();
                        // The response carries whatever ID and IDFieldName the object holds after
                        // the delete call.
                        rID.ID = CA.ID;
                        rID.IDFieldName = CA.IDFieldName;
                        CA.Dispose();
                        con.CloseDatabase();
                        con.Dispose();
                        return Ok(rID);
                    }
                    else
                    {
                        CA.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                To.AddError(con, -1, ex.Message, "", "", "CashflowAccountsController", "DeleteCashflowAccount", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            // Reached after a failed logon, a false delete result or an exception.
            l = To.CombineErrors(con, LogOnOA_APIKeysID);
            
            con.CloseDatabase();
            con.Dispose();

            return BadRequest(l);
        }

    }
}
