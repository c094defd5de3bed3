/*
 * Exposes create, change and delete of salary result fields over POST, PUT and DELETE on one
 * route. Each handler opens a database session from the request token through LogOn and acts
 * through a SalaryResultFields object on that session. On success it answers 200 with a ReturnID
 * holding the record's ID and ID field name. Create and change copy only the non-null Declaration,
 * EnablePrint, Name and PrintSequenceNumber values. Change loads and delete removes the record by
 * OA_SalaryResultFieldsID. Every failure gathers the session's errors with Tools.CombineErrors,
 * closes and disposes the session, and answers 400 with them.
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
    /// The route resolves to api/SalaryResultField; the handlers share it and are chosen by HTTP
    /// verb. [ApiController] binds the model parameter from the request body.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class SalaryResultFieldController : ControllerBase
    {
        private readonly ILogger<SalaryResultFieldController> _logger;

        public SalaryResultFieldController(ILogger<SalaryResultFieldController> logger)
        {
            _logger = logger;
        }

    
        /// <summary>
        /// Add new result field
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> PostSalaryResultField(OAWebAPI.Models.SalaryResultField salaryResultField)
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
                if (Log.Connect(salaryResultField.Token, ref DBa, ref dbUSER))
                {
                    SalaryResultFields S_ResultField = new SalaryResultFields();   
                    // AddNew readies the object for a new record on this session, so it comes
                    // before the assignments and the Update that act on that record.
                    S_ResultField.AddNew(DBa);   

                    if (salaryResultField.Declaration != null)
                        S_ResultField.Declaration = salaryResultField.Declaration;
                    // EnablePrint and PrintSequenceNumber are nullable in the request and are
                    // unwrapped with .Value only after their null checks, so an omitted value
                    // leaves the object's own value in place.
                    if (salaryResultField.EnablePrint != null)
                        S_ResultField.EnablePrint = salaryResultField.EnablePrint.Value;
                    if(salaryResultField.Name != null)
                        S_ResultField.Name = salaryResultField.Name;
                    if (salaryResultField.PrintSequenceNumber != null)
                        S_ResultField.PrintSequenceNumber = salaryResultField.PrintSequenceNumber.Value;
                    

                    // On false the object is disposed and control reaches the error response built
                    // from the session's errors.
                    bool a = S_ResultField.Update();
                    if (a)
                    {
                        ReturnID RI = new ReturnID();
                        // ID and IDFieldName are read from the object before it is disposed.
                        RI.ID = S_ResultField.ID;
                        RI.IDFieldName = S_ResultField.IDFieldName;
                        S_ResultField.Dispose();
                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return Ok(RI);
                    }
                    else
                        S_ResultField.Dispose();
                }

            }
            catch (Exception ex)
            {


                // Recording the exception on the session lets the CombineErrors call below include
                // its message in the 400 body.
                T.AddError(DBa, -1, ex.Message, DB, USER, "SalaryResultFieldsController", "PostSalaryResultField", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }


            cETT = T.CombineErrors(DBa, dbUSER);


            DBa.CloseDatabase();
            DBa.Dispose();


            return BadRequest(cETT);
        }


        /// <summary>
        /// Change a result field
        /// </summary>
        [HttpPut]
        public async Task<IActionResult> PutSalaryResultField(OAWebAPI.Models.SalaryResultField salaryResultField)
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
                if (Log.Connect(salaryResultField.Token, ref DBa, ref dbUSER))
                {
                    SalaryResultFields S_ResultField = new SalaryResultFields();
                    // The record is loaded by OA_SalaryResultFieldsID. A failed load answers 400
                    // at once with the recorded errors, so Update never runs on an object that was
                    // not loaded.
                    bool a = S_ResultField.GetByID(salaryResultField.OA_SalaryResultFieldsID, DBa, false);
                    if (!a)
                    {
                        cETT = T.CombineErrors(DBa, dbUSER);
                        S_ResultField.Dispose();
                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return BadRequest(cETT);
                    }

                    // Only supplied fields overwrite the loaded record. For example, a request
                    // with just PrintSequenceNumber set changes that number and keeps Name,
                    // Declaration and EnablePrint as read.
                    if (salaryResultField.Declaration != null)
                        S_ResultField.Declaration = salaryResultField.Declaration;
                    if (salaryResultField.EnablePrint != null)
                        S_ResultField.EnablePrint = salaryResultField.EnablePrint.Value;
                    if (salaryResultField.Name != null)
                        S_ResultField.Name = salaryResultField.Name;
                    if (salaryResultField.PrintSequenceNumber != null)
                        S_ResultField.PrintSequenceNumber = salaryResultField.PrintSequenceNumber.Value;


                    bool b = S_ResultField.Update();
                    if (b)
                    {
                        ReturnID RI = new ReturnID();
                        RI.ID = S_ResultField.ID;
                        RI.IDFieldName = S_ResultField.IDFieldName;
                        S_ResultField.Dispose();
                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return Ok(RI);
                    }
                    else
                        S_ResultField.Dispose();
                }

            }
            catch (Exception ex)
            {


                T.AddError(DBa, -1, ex.Message, DB, USER, "SalaryResultFieldsController", "PutSalaryResultField", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }


            cETT = T.CombineErrors(DBa, dbUSER);


            DBa.CloseDatabase();
            DBa.Dispose();


            return BadRequest(cETT);
        }



        /// <summary>
        /// Delete a result field
        /// </summary>

        [HttpDelete]
        public async Task<IActionResult> DeleteSalaryResultField(OAWebAPI.Models.SalaryResultField salaryResultField)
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
                if (Log.Connect(salaryResultField.Token, ref DBa, ref dbUSER))
                {
                    SalaryResultFields S_ResultField = new SalaryResultFields();
                    // Delete is driven by OA_SalaryResultFieldsID alone. The ID in the reply is
                    // read from the object after the delete.
                    bool a = S_ResultField.Delete(salaryResultField.OA_SalaryResultFieldsID, DBa, false);

                    if (a)
                    {
                        ReturnID RI = new ReturnID();
                        RI.ID = S_ResultField.ID;
                        RI.IDFieldName = S_ResultField.IDFieldName;
                        S_ResultField.Dispose();
                        DBa.CloseDatabase();
                        DBa.Dispose();
                        return Ok(RI);
                    }
                    else
                        S_ResultField.Dispose();
                }

            }
            catch (Exception ex)
            {
                T.AddError(DBa, -1, ex.Message, DB, USER, "SalaryResultFieldsController", "DeleteSalaryResultField", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // CombineErrors is handed DBa, so it runs before the session is closed and disposed.
            cETT = T.CombineErrors(DBa, dbUSER);


            DBa.CloseDatabase();
            DBa.Dispose();


            return BadRequest(cETT);
        }



    }
}
