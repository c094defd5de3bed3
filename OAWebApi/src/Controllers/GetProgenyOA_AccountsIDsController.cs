/*
 * Returns the ID string that Account.GetProgenyOA_AccountsIDs builds for the request's ParentID,
 * together with the Account's IDFieldName, in a ReturnIDs model. The token opens the DataBase
 * session through LogOn.Connect, and on success the session is closed before the response is
 * filled. A refused connection or an exception falls through to one exit that returns the combined
 * errors as BadRequest.
 */
using Microsoft.AspNetCore.Mvc;
using OAWebAPI.Controllers;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Accounting - Chart of accounts")]
    public class GetProgenyOA_AccountsIDsController : ControllerBase
    {
        private readonly ILogger<GetProgenyOA_AccountsIDsController> _logger;

        public GetProgenyOA_AccountsIDsController(ILogger<GetProgenyOA_AccountsIDsController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<OAWebAPI.Models.ReturnIDs>> PostGetProgenyOA_AccountsIDs(OAWebAPI.Models.GetProgenyOA_AccountsIDs getProgenyOA_AccountsIDs)
        {
            // Declared before the try so the catch and the exit below can record errors on it and
            // close it.
            OA_BusinessObject.DataBase s;

            string x = "";
            DateTime dateTimeValue = DateTime.MinValue;
            List<OAWebAPI.Models.Error> errors = new List<OAWebAPI.Models.Error>();

            s = new OA_BusinessObject.DataBase();
            OAWebAPI.Controllers.Tools t = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn lo = new OAWebAPI.Controllers.LogOn();

            string strIDs = "";
            OAWebAPI.Models.ReturnIDs returnIDs = new OAWebAPI.Models.ReturnIDs();

            try
            {
                // The connection message is collected in x, which the final CombineErrors call
                // receives.
                if (lo.Connect(getProgenyOA_AccountsIDs.Token, ref s, ref x))
                {
                    OA_BusinessObject.Account account = new OA_BusinessObject.Account();


                    // ParentID is cast to int before the call, and the returned string is stored
                    // unchanged in ReturnIDs.ID.
                    strIDs = account.GetProgenyOA_AccountsIDs((int)getProgenyOA_AccountsIDs.ParentID, s);


                    account.Dispose();
                    s.CloseDatabase();
                    s.Dispose();

                    returnIDs.ID = strIDs;
                    returnIDs.IDFieldName = account.IDFieldName;

                    return Ok(returnIDs);
                }

            }
            catch (Exception ex)
            {
                t.AddError(s, -1, ex.Message, "", "", "GetProgenyOA_AccountsIDsController", "PostGetProgenyOA_AccountsIDs", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);

            }

            // Reached when Connect returns false or the catch has recorded an exception through
            // AddError.
            errors = t.CombineErrors(s, x);

            s.CloseDatabase();
            s.Dispose();

            return BadRequest(errors);
        }
    }
}
