using System.Data;
using Microsoft.AspNetCore.Mvc;

namespace OAWebAPI.Controllers
{
    /// <summary>
    /// Returns organization/debitor/creditor by ID.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Related tables")]

    public class GetOrganizationByIDController : ControllerBase
    {
        private readonly ILogger<GetOrganizationByIDController> _logger;

        /// <summary>
        /// Gets organization from web service.
        /// </summary>
        /// <param name="logger">Used for logging.</param>
        public GetOrganizationByIDController(ILogger<GetOrganizationByIDController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Returns organ/debitor/creditor by ID.
        /// HMAC security key (for example: "YOUR_SECURITY_KEY")
        /// Token = HMACMD5( "API_Function Identifier", " Terminal Identifier" + " Terminal Creation Data")
        /// ApiFunction - GetOrganizationByID
        /// str - "Terminal Identifier" + " Terminal Creation Data"
        /// Till terminal identifier is unique one can use same token during the whole session.
        /// </summary>
        /// <param name="organization">Security token and organ/debitor/creditor ID.</param>
        /// <returns>Org/deb/cred is returned in following format:
        /// json format:
        /// {
        ///   "Organization": {
        ///     "OA_DebitorCreditorID": 0, // not required, not taken into account, always as defined by backend
        ///     "Code": "string",
        ///     "Name": "string",
        ///     "Comment": "string",
        ///     "OA_DebitorCreditorGroupID": 0,
        ///     "DebitorCreditorGroup": "string",
        ///     "VATType": 0,
        ///     "FirstPerson": "string",
        ///     "SecondPerson": "string",
        ///     "Zip": "string",
        ///     "OA_CityID": 0,
        ///     "CityName": "string",
        ///     "OA_CountryID": 0,
        ///     "CountryName": "string",
        ///     "Address": "string",
        ///     "OA_SalePriceTypesID": 0,
        ///     "SalePriceType": "string",
        ///     "IsForeigner": true,
        ///     "TreasuryCode": "string",
        ///     "SWIFT_Code": "string",
        ///     "OrganizationAddresses": [
        ///       {
        ///         "OA_DebitorCreditorAddressesID": 0, // not required, not taken into account, always as defined by backend
        ///         "Address": "string",
        ///         "Comment": "string",
        ///         "City": "string",
        ///         "Zip": "string",
        ///         "OA_CityID": 0,
        ///         "OA_CountryID": 0,
        ///         "Country": "string"
        ///       }
        ///     ],
        ///     "OrganizationBankAccounts": [
        ///       {
        ///         "OA_DebitorCreditorBankAccountsID": 0, // not required, not taken into account, always as defined by backend
        ///         "OA_BanksID": 0,
        ///         "Account": "string",
        ///         "Comment": "string",
        ///         "BankCode": "string",
        ///         "BankName": "string"
        ///       }
        ///     ],
        ///     "OrganizationPhones": [
        ///       {
        ///         "OA_DebitorCreditorPhonesID": 0, // not required, not taken into account, always as defined by backend
        ///         "Phone": "string",
        ///         "Comment": "string"
        ///       }
        ///     ]
        ///   }
        /// }</returns>
        [HttpPost]
        public async Task<ActionResult<Models.Organization>> PostOrganization(Models.OrganizationByID organization)
        {
            OA_BusinessObject.DataBase db = null;
            string error = "";
            int i = 0;
            List<OAWebAPI.Models.Error> eL = new List<OAWebAPI.Models.Error>();

            db = new OA_BusinessObject.DataBase();

            OAWebAPI.Controllers.Tools tools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn controller = new OAWebAPI.Controllers.LogOn();

            try
            {
                // The session is opened from the caller's token; a failure returns the connection
                // errors without reading anything.
                if (controller.Connect(organization.Token, ref db, ref error))
                {

                    OA_BusinessObject.Organization oOrg = new OA_BusinessObject.Organization();


                    // A missing organization is reported through the errors collected on db as a
                    // bad request.
                    if (!oOrg.GetByID(organization.OA_DebitorCreditorID, db, false))
                    {
                        eL = tools.CombineErrors(db, error);

                        oOrg.Dispose();

                        db.CloseDatabase();
                        db.Dispose();

                        return BadRequest(eL);
                    }

                    Models.Organization om = new Models.Organization();
                    om.OA_DebitorCreditorID = oOrg.ID;
                    om.Address = oOrg.Address;
                    om.CityName = oOrg.CityName;
                    om.Code = oOrg.Code;
                    om.Comment = oOrg.Comment;
                    om.CountryName = oOrg.CountryName;
                    om.DebitorCreditorGroup = oOrg.DebitorCreditorGroup;
                    om.FirstPerson = oOrg.FirstPerson;
                    om.IsForeigner = oOrg.IsForeigner;
                    om.Name = oOrg.Name;
                    om.OA_CityID = oOrg.OA_CityID;
                    om.OA_CountryID = oOrg.OA_CountryID;
                    om.OA_DebitorCreditorGroupID = oOrg.OA_DebitorCreditorGroupID;
                    om.OA_SalePriceTypesID = oOrg.OA_SalePriceTypesID;
                    om.SalePriceType = oOrg.SalePriceType;
                    om.SecondPerson = oOrg.SecondPerson;
                    om.SWIFT_Code = oOrg.SWIFT_Code;
                    om.TreasuryCode = oOrg.TreasuryCode;
                    // VATType is cast to int for the response model.
                    om.VATType = (int)oOrg.VATType;
                    om.Zip = oOrg.Zip;

                    //Addresses
                    DataTable dtAdd = oOrg.GetDataTableOrganizationAddresses(0);
                    if (dtAdd.Rows.Count > 0)
                    {
                        for (i = 0; i < dtAdd.Rows.Count; i++)
                        {
                            Models.OrganizationAddress oma = new Models.OrganizationAddress();
                            // The row id is cast directly and must be non-null; other columns fall
                            // back to an empty string or 0.
                            oma.OA_DebitorCreditorAddressesID = (int)dtAdd.Rows[i]["OA_DebitorCreditorAddressesID"];
                            oma.Address = OAWebAPI.Controllers.Tools.NullValue(dtAdd.Rows[i]["Address"], "");
                            oma.Comment = OAWebAPI.Controllers.Tools.NullValue(dtAdd.Rows[i]["Comment"], "");
                            oma.City = OAWebAPI.Controllers.Tools.NullValue(dtAdd.Rows[i]["City"], "");
                            oma.Zip = OAWebAPI.Controllers.Tools.NullValue(dtAdd.Rows[i]["Zip"], "");
                            // A null city or country id becomes "0" and then 0.
                            oma.OA_CityID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dtAdd.Rows[i]["OA_CityID"], "0"));
                            oma.OA_CountryID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dtAdd.Rows[i]["OA_CountryID"], "0"));
                            oma.Country = OAWebAPI.Controllers.Tools.NullValue(dtAdd.Rows[i]["Country"], "");
                            om.OrganizationAddresses.Add(oma);
                        }
                    }

                    //Bank accounts
                    DataTable dtBnk = oOrg.GetDataTableOrganizationBankAccounts(0);
                    if (dtBnk.Rows.Count > 0)
                    {
                        for (i = 0; i < dtBnk.Rows.Count; i++)
                        {
                            Models.OrganizationBankAccount omb = new Models.OrganizationBankAccount();
                            omb.OA_DebitorCreditorBankAccountsID = (int)dtBnk.Rows[i]["OA_DebitorCreditorBankAccountsID"];
                            omb.OA_BanksID = Convert.ToInt32(OAWebAPI.Controllers.Tools.NullValue(dtBnk.Rows[i]["OA_BanksID"], "0"));
                            omb.Account = OAWebAPI.Controllers.Tools.NullValue(dtBnk.Rows[i]["Account"], "");
                            // Bank code and name come from columns with spaced names, so they must
                            // match the table exactly.
                            omb.BankCode = OAWebAPI.Controllers.Tools.NullValue(dtBnk.Rows[i]["Bank code"], "");
                            omb.BankName = OAWebAPI.Controllers.Tools.NullValue(dtBnk.Rows[i]["Bank name"], "");
                            omb.Comment = OAWebAPI.Controllers.Tools.NullValue(dtBnk.Rows[i]["Comment"], "");
                            om.OrganizationBankAccounts.Add(omb);
                        }
                    }

                    DataTable dtPho = oOrg.GetDataTableOrganizationPhones(0);
                    if (dtPho.Rows.Count > 0)
                    {
                        for (i = 0; i < dtPho.Rows.Count; i++)
                        {
                            Models.OrganizationPhone omp = new Models.OrganizationPhone();
                            // Phone row ids are cast directly; phone and comment fall back to an
                            // empty string when null.
                            omp.OA_DebitorCreditorPhonesID = (int)dtPho.Rows[i]["OA_DebitorCreditorPhonesID"];
                            omp.Phone = OAWebAPI.Controllers.Tools.NullValue(dtPho.Rows[i]["Phone"], "");
                            omp.Comment = OAWebAPI.Controllers.Tools.NullValue(dtPho.Rows[i]["Comment"], "");
                            om.OrganizationPhones.Add(omp);
                        }
                    }

                    // The business object and connection are released before the model is
                    // returned.
                    oOrg.Dispose();

                    db.CloseDatabase();
                    db.Dispose();

                    return om;
                }
                else
                {
                    eL = tools.CombineErrors(db, error);

                    db.CloseDatabase();
                    db.Dispose();

                    return BadRequest(eL);
                }
            }
            catch (Exception eX)
            {
                // Exceptions, including a failed cast on a child row, are recorded on db and
                // returned with any other collected errors.
                tools.AddError(db, -1, eX.Message, "", "", "GetOrganizationByIDController", "PostOrganization", "JaldaDorWebService", "JaldaDor", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error);

                eL = tools.CombineErrors(db, error);

                db.CloseDatabase();
                db.Dispose();

                return BadRequest(eL);
            }
        }
    }
}
