/*
 * Exposes create, change and delete of salary accounts over POST, PUT and DELETE on one route.
 * Each handler opens a database session from the request token through LogOn and works through a
 * SalaryAccounts object bound to that session. On success it answers 200 with a ReturnID carrying
 * the record's ID and the name of its ID field. Create and change copy only the request fields
 * that are not null, so omitted fields keep the values the object already holds. Every failure
 * path gathers the errors recorded on the session with Tools.CombineErrors, closes and disposes
 * the session, and answers 400 with that list.
 */
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using OAWebAPI.Controllers;

using Microsoft.AspNetCore.Mvc;

namespace OAWebAPI.Controllers
{


    /// <summary>
    /// The route resolves to api/SalaryAccount; the three handlers share it and are told apart by
    /// HTTP verb. [ApiController] binds the complex model parameter from the request body.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class SalaryAccountController : ControllerBase
    {
        private readonly ILogger<SalaryAccountController> _logger;

        public SalaryAccountController(ILogger<SalaryAccountController> logger)
        {
            _logger = logger;
        }



        /// <summary>
        /// Add new salary account
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostSalaryAccount(OAWebAPI.Models.SalaryAccount salaryAccount)
        {
            DataBase DBa;
            string dbUSER = "";

            string DB = "";
            string USER = "";
            List<Error> cETT = new List<Error>();

            DBa = new DataBase();
            Tools T = new Tools();
            LogOn Log = new LogOn();

            try
            {
                // Connect may swap in a session for DBa and fills dbUSER. If it returns false the
                // handler skips to the shared error response, which reads the errors recorded on
                // DBa.
                if (Log.Connect(salaryAccount.Token, ref DBa, ref dbUSER))
                {
                    SalaryAccounts S_Account = new SalaryAccounts();
                    // AddNew readies the object for a new record on this session, so it comes
                    // before the field assignments and the Update that act on that record.
                    S_Account.AddNew(DBa);

                    // Each field is copied only when supplied; nullable value fields are unwrapped
                    // with .Value after their null check, so an omitted field never overwrites the
                    // object's current value.
                    if (salaryAccount.CreateSubAccounts != null)
                        S_Account.CreateSubAccounts = salaryAccount.CreateSubAccounts.Value;
                    if (salaryAccount.Description != null)
                        S_Account.Description = salaryAccount.Description;
                    if (salaryAccount.Name != null)
                        S_Account.Name = salaryAccount.Name;
                    if (salaryAccount.OA_AccountsID != null)
                        S_Account.OA_AccountsID = salaryAccount.OA_AccountsID.Value;
                    if (salaryAccount.OA_EmployeeDepartmentID != null)
                        S_Account.OA_EmployeeDepartmentID = salaryAccount.OA_EmployeeDepartmentID.Value;


                    // On false the object is disposed and control reaches the shared error
                    // response below, whose content comes from the session.
                    bool a = S_Account.Update();
                    if (a)
                    {
                        ReturnID RI = new ReturnID();
                        // ID and IDFieldName are read from the object before it is disposed two
                        // lines below.
                        RI.ID = S_Account.ID;
                        RI.IDFieldName = S_Account.IDFieldName;
                        S_Account.Dispose();
                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return Ok(RI);
                    }
                    else
                        S_Account.Dispose();
                }

            }
            catch (Exception ex)
            {


                // The exception message is recorded on the session as an error, so the
                // CombineErrors call below puts it in the 400 body.
                T.AddError(DBa, -1, ex.Message, DB, USER, "SalaryAccountsController", "PostSalaryAccount", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }


            // CombineErrors is handed DBa, so it must run before the session is closed and
            // disposed.
            cETT = T.CombineErrors(DBa, dbUSER);


            DBa.CloseDatabase();
            DBa.Dispose();


            return BadRequest(cETT);
        }


        /// <summary>
        /// Change a salary account
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutSalaryAccount(OAWebAPI.Models.SalaryAccount salaryAccount)
        {
            DataBase DBa;
            string dbUSER = "";

            string DB = "";
            string USER = "";
            List<Error> cETT = new List<Error>();

            DBa = new DataBase();
            Tools T = new Tools();
            LogOn Log = new LogOn();
            try
            {
                if (Log.Connect(salaryAccount.Token, ref DBa, ref dbUSER))
                {
                    SalaryAccounts S_Account = new SalaryAccounts();
                    // The record is loaded by OA_SalaryAccountsID first. A failed load answers 400
                    // at once with the recorded errors, so Update never runs on an object that was
                    // not loaded.
                    bool a = S_Account.Get(salaryAccount.OA_SalaryAccountsID, DBa, false);
                    if (!a)
                    {
                        cETT = T.CombineErrors(DBa, dbUSER);
                        S_Account.Dispose();
                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return BadRequest(cETT);
                    }

                    // After the load, only non-null request fields overwrite loaded values. For
                    // example, a request carrying only Name changes the name and leaves
                    // Description, CreateSubAccounts and both linked IDs as they were read.
                    if (salaryAccount.CreateSubAccounts != null)
                        S_Account.CreateSubAccounts = salaryAccount.CreateSubAccounts.Value;
                    if (salaryAccount.Description != null)
                        S_Account.Description = salaryAccount.Description;
                    if (salaryAccount.Name != null)
                        S_Account.Name = salaryAccount.Name;
                    if (salaryAccount.OA_AccountsID != null)
                        S_Account.OA_AccountsID = salaryAccount.OA_AccountsID.Value;
                    if (salaryAccount.OA_EmployeeDepartmentID != null)
                        S_Account.OA_EmployeeDepartmentID = salaryAccount.OA_EmployeeDepartmentID.Value;

                    bool b = S_Account.Update();
                    if (b)
                    {
                        ReturnID RI = new ReturnID();
                        RI.ID = S_Account.ID;
                        RI.IDFieldName = S_Account.IDFieldName;
                        S_Account.Dispose();
                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return Ok(RI);
                    }
                    else
                        S_Account.Dispose();
                }

            }
            catch (Exception ex)
            {
                T.AddError(DBa, -1, ex.Message, DB, USER, "SalaryAccountsController", "PutSalaryAccount", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }

            cETT = T.CombineErrors(DBa, dbUSER);

            DBa.CloseDatabase();
            DBa.Dispose();
            return BadRequest(cETT);
        }


        /// <summary>
        /// Delete a salary account
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteSalaryAccount(OAWebAPI.Models.SalaryAccount salaryAccount)
        {
            DataBase DBa;
            string dbUSER = "";

            string DB = "";
            string USER = "";
            List<Error> cETT = new List<Error>();

            DBa = new DataBase();
            Tools T = new Tools();
            LogOn Log = new LogOn();

            try
            {
                if (Log.Connect(salaryAccount.Token, ref DBa, ref dbUSER))
                {
                    SalaryAccounts S_Account = new SalaryAccounts();
                    // Delete is driven by OA_SalaryAccountsID alone, and the other request fields
                    // are ignored. The ID in the reply is read from the object after the delete.
                    bool a = S_Account.Delete(salaryAccount.OA_SalaryAccountsID, DBa, false);

                    if (a)
                    {
                        ReturnID RI = new ReturnID();
                        RI.ID = S_Account.ID;
                        RI.IDFieldName = S_Account.IDFieldName;
                        S_Account.Dispose();
                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return Ok(RI);
                    }
                    else
                        S_Account.Dispose();
                }

            }
            catch (Exception ex)
            {
                T.AddError(DBa, -1, ex.Message, DB, USER, "SalaryAccountsController", "DeleteSalaryAccount", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // The errors are gathered while DBa is still open, before the close and dispose that
            // follow.
            cETT = T.CombineErrors(DBa, dbUSER);

            DBa.CloseDatabase();
            DBa.Dispose();


            return BadRequest(cETT);
        }



    }
}
