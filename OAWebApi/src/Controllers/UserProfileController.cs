/*
 * Returns the profile of the user behind a logon token: the user record, the connected database's
 * register settings (currencies, cost centre, cost unit), that user's retail-sale settings and the
 * list of POS terminals. GetOwner opens the database through LogOn.Connect, which fills robject
 * and uid. It then passes that same DataBase object to Users.Get and to both private helpers, so
 * every read goes through one connection. Every exit closes and disposes robject, and each failure
 * returns the errors gathered on robject by CombineErrors as 400 Bad Request.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OA_BusinessObject;
using GalmeBex;
using OAWebAPI.Models;
using System.Data;
using OAWebAPI.Models;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text.Json;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Main")]
    public class UserProfileController : ControllerBase
    {
        private readonly ILogger<UserProfileController> _logger;

        public UserProfileController(ILogger<UserProfileController> logger)
        {
            _logger = logger;
        }

        [HttpPost]
        public async Task<ActionResult<UserProfileListItem>> GetOwner(UserProfileGet userprofile)
        {
            // robject is created before the try so that the catch block and every error path can
            // still collect errors from it and close it.
            DataBase robject;
            string log = "";
            string filename = "";
            string uid = "";
            DateTime validuntil = DateTime.MinValue;
            List<Error> lerrors = new List<Error>();
            robject = new DataBase();
            OAWebAPI.Controllers.Tools mytools = new OAWebAPI.Controllers.Tools();
            OAWebAPI.Controllers.LogOn mylogon = new OAWebAPI.Controllers.LogOn();

            try
            {
                // On success Connect opens the database into robject and sets uid. On failure it
                // leaves the reasons on robject for CombineErrors in the else branch.
                if (mylogon.Connect(userprofile.Token, ref robject, ref uid))
                {
                    UserProfileListItem up;
                    Users myusers = new Users();

                    // The request carries no user ID, so the user is taken from the connection
                    // that the token resolved (robject.OA_UsersID).
                    bool bok = myusers.Get(robject.OA_UsersID, robject, false);
                    if (!bok)
                    {
                        // Errors are combined before robject is closed and disposed, while the
                        // details left by Get are still on it.
                        lerrors = mytools.CombineErrors(robject, uid);
                        myusers.Dispose();
                        robject.CloseDatabase();
                        robject.Dispose();
                        return BadRequest(lerrors);
                    }

                    up = new UserProfileListItem();
                    up.OA_UsersID = myusers.ID;
                    up.User = myusers.UserName;
                    up.Department = myusers.Department;
                    up.OA_DepartmentsID = myusers.OA_DepartmentsID;

                    up.DatabaseName = robject.DatabaseName;
                    up.DatabaseType = robject.DatabaseType;
                    up.DatabaseLanguage = robject.DatabaseLanguage;

                    up.RegisterCurrenciesID = robject.RegisterCurrenciesID;
                    up.RegisterCurrency = robject.RegisterCurrency;

                    up.RegisterCurrenciesID2 = robject.RegisterCurrenciesID2;
                    up.RegisterCurrency2 = robject.RegisterCurrency2;

                    up.OA_CostCentreID = robject.OA_CostCentreID;
                    up.CostCentre = robject.RegisterCostCentre;

                    up.OA_CostUnitID = robject.OA_CostUnitID;
                    up.CostUnit = robject.RegisterCostUnit;

                    // This call must come after up.OA_CostCentreID is set above, because that
                    // value is the default for the retail-sale cost centre.
                    GetRetailSaleParameters(robject, up, myusers.ID);
                    GetPOSTerminals(robject, up);

                    myusers.Dispose();
                    robject.CloseDatabase();
                    robject.Dispose();

                    return up;
                }
                else
                {
                    lerrors = mytools.CombineErrors(robject, uid);
                    robject.CloseDatabase();
                    robject.Dispose();
                    return BadRequest(lerrors);
                }
            }
            catch (Exception e)
            {
                // The exception message is added to robject so that CombineErrors returns it along
                // with any errors logged before the throw.
                mytools.AddError(robject, -1, e.Message, "", "", "OwnerController", "GetOwner", "JaldaDorWebService", "JaldaDor", ErrorTypeENUM.ErrorType_Error);
                lerrors = mytools.CombineErrors(robject, uid);
                robject.CloseDatabase();
                robject.Dispose();
                return BadRequest(lerrors);
            }
        }

        /// <summary>
        /// Each setting is read from the "RetailSaleEasy" section under a key that ends with the
        /// user ID. For user 7, for example, the cash account key is "CashAccountUser_7". The third
        /// GetSetting argument is the default passed in for that key.
        /// </summary>
        private void GetRetailSaleParameters(DataBase ActiveDatabase, UserProfileListItem robj, int Variable1)
        {
            OA_BusinessObject.Tools mytools = new OA_BusinessObject.Tools();
            robj.RetailSale_CashAccount = mytools.GetSetting("RetailSaleEasy", "CashAccountUser_" + Variable1.ToString(), "", ActiveDatabase, false, false);
            robj.RetailSale_CardAccount = mytools.GetSetting("RetailSaleEasy", "CardAccountUser_" + Variable1.ToString(), "", ActiveDatabase, false, false);
            robj.RetailSale_DebitorCreditorCode = mytools.GetSetting("RetailSaleEasy", "Debitor/CreditorUser_" + Variable1.ToString(), "", ActiveDatabase, false, false);

            // The result is parsed to an int. If it is not a valid integer, costcentreid stays 0
            // and the lookup below runs with "[OA_CostCentreID]=0".
            robj.RetailSale_OA_CostCentreID = mytools.GetSetting("RetailSaleEasy", "OA_CostCentreIDUser_" + Variable1.ToString(), robj.OA_CostCentreID.ToString(), ActiveDatabase, false, false);
            int.TryParse(Convert.ToString(robj.RetailSale_OA_CostCentreID), out int costcentreid);
            robj.RetailSale_CostCentre = mytools.GetValue("[Name]", "[OA_CostCentre]", "[OA_CostCentreID]=" + costcentreid.ToString(), ActiveDatabase);

            // ChooseItemByCode defaults to "True" and every other flag here defaults to "false".
            // Values are stored exactly as GetSetting returns them.
            robj.RetailSale_ChooseItemByCode = mytools.GetSetting("RetailSaleEasy", "ChooseItemByCode_" + Variable1.ToString(), "True", ActiveDatabase, false, false);
            robj.RetailSale_ChooseItemByName = mytools.GetSetting("RetailSaleEasy", "ChooseItemByName_" + Variable1.ToString(), "false", ActiveDatabase, false, false);

            robj.RetailSale_EnableUpdatePrice = mytools.GetSetting("RetailSaleEasy", "EnableUpdatePrice_" + Variable1.ToString(), "false", ActiveDatabase, false, false);
            robj.RetailSale_ShowComment = mytools.GetSetting("RetailSaleEasy", "ShowComment_" + Variable1.ToString(), "false", ActiveDatabase, false, false);
            robj.RetailSale_EnableUploadWaybill = mytools.GetSetting("RetailSaleEasy", "EnableUploadWaybill_" + Variable1.ToString(), "false", ActiveDatabase, false, false);
            robj.RetailSale_PrintCheck = mytools.GetSetting("RetailSaleEasy", "PrintCheck_" + Variable1.ToString(), "false", ActiveDatabase, false, false);
            robj.RetailSale_ShowCheck = mytools.GetSetting("RetailSaleEasy", "ShowCheck_" + Variable1.ToString(), "false", ActiveDatabase, false, false);
            robj.RetailSale_UseCashRegister = mytools.GetSetting("RetailSaleEasy", "UseCashRegister_" + Variable1.ToString(), "false", ActiveDatabase, false, false);
            robj.RetailSale_ShowTransactionDate = mytools.GetSetting("RetailSaleEasy", "ShowTransactionDate_" + Variable1.ToString(), "false", ActiveDatabase, false, false);

            robj.RetailSale_ShowBuyer = mytools.GetSetting("RetailSaleEasy", "ShowBuyer_" + Variable1.ToString(), "false", ActiveDatabase, false, false);

            robj.RetailSale_MoveCursorOnQuantityField = mytools.GetSetting("RetailSaleEasy", "MoveCursorOnQuantityField_" + Variable1.ToString(), "false", ActiveDatabase, false, false);
            mytools.Dispose();
        }

        /// <summary>
        /// Adds one POSTerminal to robj.POSTerminals for each row of "ViewOA_POSTerminals". No user
        /// value is passed, so every user gets the same terminal list from the connected database.
        /// </summary>
        private void GetPOSTerminals(DataBase ActiveDatabase, UserProfileListItem robj)
        {
            OA_BusinessObject.Tools mytools = new OA_BusinessObject.Tools();
            POSTerminal term;
            DataTable dt = mytools.GetDataTable(ActiveDatabase, "ViewOA_POSTerminals", 0, "", "", 0);
            for (int i = 0; i < dt.Rows.Count; i = i + 1)
            {
                term = new POSTerminal();

                // The terminal ID is converted with no DBNull check. Each optional column below is
                // copied only when it is non-null; otherwise it keeps the POSTerminal default.
                term.OA_POSTerminalsID = Convert.ToInt32(dt.Rows[i]["OA_POSTerminalsID"]);
                if (dt.Rows[i]["OA_BanksID"] != DBNull.Value)
                {
                    term.OA_BanksID = Convert.ToInt32(dt.Rows[i]["OA_BanksID"]);
                }

                if (dt.Rows[i]["OA_AccountsID"] != DBNull.Value)
                {
                    term.OA_AccountsID = Convert.ToInt32(dt.Rows[i]["OA_AccountsID"]);
                }
                if (dt.Rows[i]["Comment"] != DBNull.Value)
                {
                    term.Comment = dt.Rows[i]["Comment"].ToString();
                }
                // Column names with spaces must match the view exactly, because a DataRow lookup
                // by a missing column name throws.
                if (dt.Rows[i]["Bank code"] != DBNull.Value)
                {
                    term.BankCode = dt.Rows[i]["Bank code"].ToString();
                }
                if (dt.Rows[i]["Bank"] != DBNull.Value)
                {
                    term.Bank = dt.Rows[i]["Bank"].ToString();
                }
                if (dt.Rows[i]["Account"] != DBNull.Value)
                {
                    term.Account = dt.Rows[i]["Account"].ToString();
                }
                if (dt.Rows[i]["Account name"] != DBNull.Value)
                {
                    term.AccountName = dt.Rows[i]["Account name"].ToString();
                }
                robj.POSTerminals.Add(term);
            }
            mytools.Dispose();
        }
    }
}
