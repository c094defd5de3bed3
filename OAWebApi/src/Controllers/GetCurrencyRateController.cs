/*
 * Serves a POST endpoint that returns one currency's rate on a given date. The request token goes
 * to LogOn.Connect, which fills DB and username by reference, and a Currency object is asked for
 * the rate only when Connect returns true. On success the response is a CyrrencyRateByCurrenciesID
 * built from the request's ID and date plus the rate Currency holds afterwards. Every other path,
 * including a thrown exception, ends at one shared exit that collects the errors recorded against
 * DB and returns them as 400 Bad Request.
 */
using Microsoft.AspNetCore.Mvc;
using OA_BusinessObject;
using OAWebAPI.Controllers;
using OAWebAPI.Models;
using OAWebAPI.Models;
using Newtonsoft.Json;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]
    public class GetCurrencyRateController : ControllerBase
    {
        private readonly ILogger<GetCurrencyRateController> _logger;
        public GetCurrencyRateController(ILogger<GetCurrencyRateController> logger)
        {
            _logger = logger;
        }

        // POST api/<GetCurrencyRateController>
        [HttpPost]
        public async Task<ActionResult<CyrrencyRateByCurrenciesID>> PostListProps(CyrrencyRateFilter LP)
        {
            DataBase DB;
            string username = "";
            string password = "";
            string applcode = "";
            string token = "";
            string operation = "GetCurrencyRateController";
            DateTime OperationDateTime = DateTime.MinValue;
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            DB = new DataBase();
            Tools T = new Tools();
            LogOn LO = new LogOn();
            try
            {
                // When Connect returns false, no lookup is attempted and control falls straight to
                // the shared error exit.
                if (LO.Connect(LP.Token,  ref DB, ref username))
                {
                    Currency C = new Currency();
                    double v;
                    // With lifted nullable comparison, null > 0 is false, so a null, zero or
                    // negative ID skips the lookup and reaches the error exit without adding an
                    // error of its own.
                    if (LP.OA_CurrenciesID != null & LP.OA_CurrenciesID > 0)
                    {
                        // Date is cast from a nullable value, so a missing Date throws here and is
                        // recorded by the catch block.
                        v = C.GetRate(LP.OA_CurrenciesID, (DateTime)LP.Date, DB);
                        // Success is judged by DB's error count, and the rate placed in the
                        // response is read from C.CurrencyRate after GetRate has run.
                        if (DB.ErrorsCount() == 0)
                        {
                            CyrrencyRateByCurrenciesID getDataTableListProps = new CyrrencyRateByCurrenciesID();
                            getDataTableListProps.Date = LP.Date;
                            getDataTableListProps.OA_CurrenciesID = (int)LP.OA_CurrenciesID;
                            getDataTableListProps.CurrencyRate = C.CurrencyRate;
                            C.Dispose();
                            DB.CloseDatabase();
                            DB.Dispose();
                            return getDataTableListProps;
                        }
                    }
                    C.Dispose();
                }
            }
            catch (Exception ex)
            {
                T.AddError(DB, -1, ex.Message, "", "", operation, nameof(PostListProps).ToString(), "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
            }
            // CombineErrors is given DB, so it runs before the database is closed and disposed.
            Errors = T.CombineErrors(DB, username);
            DB.CloseDatabase();
            DB.Dispose();
            return BadRequest(Errors);
        }
    }
}
