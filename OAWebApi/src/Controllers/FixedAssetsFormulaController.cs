/*
 * Exposes an HTTP PUT endpoint that changes the stored E, G and S formulas of one fixed-assets
 * formula record. The request token goes to LogOn.Connect, which fills the shared DataBase and the
 * user name by reference. The business object then loads the record by its ID, takes over only the
 * formula strings that are not null, and saves it. Every return path closes and disposes the
 * DataBase. Every failure path uses Tools.CombineErrors to gather the errors collected against
 * that DataBase and user, and returns them as a 400 response.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Additional tables")]
    public class FixedAssetsFormulaController : ControllerBase
    {
        private readonly ILogger<FixedAssetsFormulaController> _logger;

        public FixedAssetsFormulaController(ILogger<FixedAssetsFormulaController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Update fixed assets formula
        /// </summary>
        /// <remarks>
        /// For filling of mandatory fields, use the field names and descriptions below. The field turns red when incorrectly filling them.
        ///</remarks>
        [HttpPut]
        public async Task<IActionResult> PutFixedAssetsFormula(OAWebAPI.Models.FixedAssetsFormula fixedAssetsFormula)
        {
            // The DataBase is created before the try so that the catch block and the shared exit
            // at the end can still record and read errors on it.
            DataBase dataBase;

            string companyName = "";
            string databaseName = "";
            string userName = "";
            DateTime RegDate = DateTime.MinValue;

            List<Error> errors = new List<Error>();

            dataBase = new DataBase();

            Tools tools = new Tools();
            LogOn logOn = new LogOn();

            try
            {
                // When Connect returns false, control skips the whole block and ends in the shared
                // error response below, with userName still empty.
                if (logOn.Connect(fixedAssetsFormula.Token, ref dataBase, ref userName))
                {

                    OA_BusinessObject.FixedAssetsFormula formula = new OA_BusinessObject.FixedAssetsFormula();

                    if(formula.GetByID(fixedAssetsFormula.OA_FixedAssetsFormulaID, dataBase))
                    {
                        // Null means "leave unchanged": a request that sets only EFormula
                        // overwrites that formula and keeps the loaded G and S formulas as they
                        // were.
                        if(fixedAssetsFormula.EFormula != null)
                        {
                            formula.EFormula = fixedAssetsFormula.EFormula;
                        }
                        if(fixedAssetsFormula.GFormula != null)
                        {
                            formula.GFormula = fixedAssetsFormula.GFormula;
                        }
                        if(fixedAssetsFormula.SFormula != null)
                        {
                            formula.SFormula = fixedAssetsFormula.SFormula;
                        }

                        // On success, the response carries only the saved record's ID and the name
                        // of its ID field, not the record itself.
                        if (formula.Update())
                        {
                            ReturnID returnID = new ReturnID();
                            returnID.ID = formula.ID;
                            returnID.IDFieldName = formula.IDFieldName;
                            formula.Dispose();
                            dataBase.CloseDatabase();
                            dataBase.Dispose();

                            return Ok(returnID);
                        }

                    }
                    else
                    {
                        // The lookup by OA_FixedAssetsFormulaID failed, so the errors gathered on
                        // dataBase are returned at once and nothing is written.
                        errors = tools.CombineErrors(dataBase, userName);
                        formula.Dispose();
                        dataBase.CloseDatabase();
                        dataBase.Dispose();

                        return BadRequest(errors);
                    }

                    // Reached only when Update returns false; the object is released here and the
                    // shared exit below reports the collected errors.
                    formula.Dispose();
                    
                }

            }
            catch (Exception ex)
            {

                // The exception message is recorded on dataBase and not rethrown, so the caller
                // gets it in the same error list that the other failure paths return.
                tools.AddError(dataBase, -1, ex.Message, "", "", "FixedAssetsFormulasController", "PutFixedAssetsFormula", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);

            }

            // Shared exit for a rejected token, a false Update or a caught exception; it always
            // answers with 400.
            errors = tools.CombineErrors(dataBase, userName);
            dataBase.CloseDatabase();
            dataBase.Dispose();

            return BadRequest(errors);
        }

    }
}
