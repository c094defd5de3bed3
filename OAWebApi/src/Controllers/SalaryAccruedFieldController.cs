/*
 * Exposes create, change and delete of salary accrued fields over POST, PUT and DELETE on one
 * route. Each handler turns the request token into a database session through LogOn and acts
 * through a SalaryAccruedFields object on that session. On success it answers 200 with a ReturnID
 * holding the record's ID and ID field name. Create and change copy only the non-null Declaration,
 * Name and RepeatableField values. Change loads the record by OA_SalaryAccruedFieldsID, while
 * delete locates it by Name. Every failure gathers the session's errors with Tools.CombineErrors,
 * closes the session and answers 400 with them.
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
    /// The route resolves to api/SalaryAccruedField; POST, PUT and DELETE on it reach the three
    /// handlers below.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class SalaryAccruedFieldController : ControllerBase
    {
        private readonly ILogger<SalaryAccruedFieldController> _logger;

        public SalaryAccruedFieldController(ILogger<SalaryAccruedFieldController> logger)
        {
            _logger = logger;
        }

    
        /// <summary>
        /// Add new accrued field
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostSalaryAccruedField(OAWebAPI.Models.SalaryAccruedField salaryAccruedField)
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
                // Connect may replace DBa and sets dbUSER. On false nothing is written, and the
                // shared error response reports what the session recorded.
                if (Log.Connect(salaryAccruedField.Token, ref DBa, ref dbUSER))
                {
                    SalaryAccruedFields S_AccruedField = new SalaryAccruedFields();   
                    // AddNew readies the object for a new record on this session, so it comes
                    // before the assignments and the Update that act on that record.
                    S_AccruedField.AddNew(DBa);   

                    if (salaryAccruedField.Declaration != null)
                        S_AccruedField.Declaration = salaryAccruedField.Declaration;
                    if (salaryAccruedField.Name != null)
                        S_AccruedField.Name = salaryAccruedField.Name;
                    // RepeatableField is nullable in the request and is unwrapped only after the
                    // null check, so leaving it out keeps the value the object already holds.
                    if (salaryAccruedField.RepeatableField != null)
                        S_AccruedField.RepeatableField = salaryAccruedField.RepeatableField.Value;
                    

                    // On false the object is disposed and control falls to the error response
                    // built from the session's errors.
                    bool a = S_AccruedField.Update();
                    if (a)
                    {
                        ReturnID RI = new ReturnID();
                        RI.ID = S_AccruedField.ID;
                        RI.IDFieldName = S_AccruedField.IDFieldName;
                        S_AccruedField.Dispose();
                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return Ok(RI);
                    }
                    else
                        S_AccruedField.Dispose();
                }

            }
            catch (Exception ex)
            {


                // Recording the exception on the session lets the CombineErrors call below include
                // its message in the 400 body.
                T.AddError(DBa, -1, ex.Message, DB, USER, "SalaryAccruedFieldsController", "PostSalaryAccruedField", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }


            cETT = T.CombineErrors(DBa, dbUSER);


            DBa.CloseDatabase();
            DBa.Dispose();


            return BadRequest(cETT);
        }


        /// <summary>
        /// Change a accrued field
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutSalaryAccruedField(OAWebAPI.Models.SalaryAccruedField salaryAccruedField)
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
                if (Log.Connect(salaryAccruedField.Token, ref DBa, ref dbUSER))
                {
                    SalaryAccruedFields S_AccruedField = new SalaryAccruedFields();
                    // The record is loaded by OA_SalaryAccruedFieldsID. A failed load answers 400
                    // at once, so Update never runs on an object that was not loaded.
                    bool a = S_AccruedField.GetByID(salaryAccruedField.OA_SalaryAccruedFieldsID, DBa, false);
                    if (!a)
                    {
                        cETT = T.CombineErrors(DBa, dbUSER);
                        S_AccruedField.Dispose();
                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return BadRequest(cETT);
                    }

                    // Only supplied fields overwrite the loaded record. For example, a request
                    // with just RepeatableField set changes that flag and keeps Name and
                    // Declaration as read.
                    if (salaryAccruedField.Declaration != null)
                        S_AccruedField.Declaration = salaryAccruedField.Declaration;
                    if (salaryAccruedField.Name != null)
                        S_AccruedField.Name = salaryAccruedField.Name;
                    if (salaryAccruedField.RepeatableField != null)
                        S_AccruedField.RepeatableField = salaryAccruedField.RepeatableField.Value;


                    bool b = S_AccruedField.Update();
                    if (b)
                    {
                        ReturnID RI = new ReturnID();
                        RI.ID = S_AccruedField.ID;
                        RI.IDFieldName = S_AccruedField.IDFieldName;
                        S_AccruedField.Dispose();
                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return Ok(RI);
                    }
                    else
                        S_AccruedField.Dispose();
                }

            }
            catch (Exception ex)
            {


                T.AddError(DBa, -1, ex.Message, DB, USER, "SalaryAccruedFieldsController", "PutSalaryAccruedField", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }


            cETT = T.CombineErrors(DBa, dbUSER);


            DBa.CloseDatabase();
            DBa.Dispose();


            return BadRequest(cETT);
        }



        /// <summary>
        /// Delete a accrued field
        /// </summary>

        [HttpDelete]
        public async Task<IActionResult> DeleteSalaryAccruedField(OAWebAPI.Models.SalaryAccruedField salaryAccruedField)
        {
            DataBase DBa;
            string dbUSER = "";

            string DB = "";
            string USER = "";
            List<Error> cETT = new List<Error>();

            DBa = new DataBase();
            Tools T = new Tools();
            LogOn Log = new LogOn();

            bool a;
            // Name is declared outside the try and is filled from the request only when the
            // request supplied it.
            string Name = "";

            try
            {
                if (Log.Connect(salaryAccruedField.Token, ref DBa, ref dbUSER))
                {
                    SalaryAccruedFields S_AccruedField = new SalaryAccruedFields();

                    if(salaryAccruedField.Name != null)
                        Name = salaryAccruedField.Name;

                    // Delete is keyed by the field's name, not by OA_SalaryAccruedFieldsID. The ID
                    // in the reply is read from the object after the delete.
                    a = S_AccruedField.Delete(Name, DBa, false);

                    if (a)
                    {
                        ReturnID RI = new ReturnID();
                        RI.ID = S_AccruedField.ID;
                        RI.IDFieldName = S_AccruedField.IDFieldName;
                        S_AccruedField.Dispose();
                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return Ok(RI);
                    }
                    else
                        S_AccruedField.Dispose();
                }

            }
            catch (Exception ex)
            {
                T.AddError(DBa, -1, ex.Message, DB, USER, "SalaryAccruedFieldsController", "DeleteSalaryAccruedField", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // CombineErrors is handed DBa, so it runs before the session is closed and disposed.
            cETT = T.CombineErrors(DBa, dbUSER);


            DBa.CloseDatabase();
            DBa.Dispose();


            return BadRequest(cETT);
        }



    }
}
