/*
 * Handles a login POST. It merges the configuration file settings with the optional fields of the
 * request, opens the database with the user's credentials, checks the licence flag and the minimum
 * database version, and returns an encrypted token. The token is the JSON-serialized TokenData
 * encrypted by StringCipher. It carries everything LogOn.Connect needs to reopen the same database
 * on each later request. Both normal exits close and dispose the database before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using OAWebAPI.Models;
using Microsoft.Extensions.Hosting;
using Microsoft.AspNetCore.Cors;
using OAWebAPI;
using OA_BusinessObject;
using System.Text.Json;

namespace OAWebAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Main")]
    public class LogInController : ControllerBase
    {
        private readonly ILogger<LogInController> _logger;

        public LogInController(ILogger<LogInController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Logging in to Dorvotro Accounting database
        /// </summary>
        /// <returns>Token</returns>
        [HttpPost]
        public async Task<ActionResult<TokenString>> PostLogIn(Login Login)
        {
            //read configuration from config file                
            OAWebAPI.ReadWebAPIconfig oAWebAPIconfig = new OAWebAPI.ReadWebAPIconfig();
            // Get must run before the settings below are read, because they are copied from its
            // properties.
            oAWebAPIconfig.Get();

            bool Connected = false;
            string Token = "";

            //Set property using configfile content
            string SQLServer = oAWebAPIconfig.SQLServer;
            bool UseWindowsAuthentication = oAWebAPIconfig.UseWindowsAuthentication;
            string DatabaseUserName = oAWebAPIconfig.DatabaseUserName;
            string DatabaseUserPassword = oAWebAPIconfig.DatabaseUserPassword;
            string DatabaseName = oAWebAPIconfig.DatabaseName;
            string SQLServerConnectionString = oAWebAPIconfig.SQLServerConnectionString;
            bool DatabaseIsLocal = oAWebAPIconfig.DatabaseIsLocal;
            string LocalDatabasePath = oAWebAPIconfig.LocalDatabasePath;
            string LanguageLocal = oAWebAPIconfig.Language;

            //if specfied, overwrite property
            if (Login.Language != null) LanguageLocal = Login.Language;
            if (Login.DatabaseName != null) DatabaseName = Login.DatabaseName;
            if (Login.DatabaseIsLocal != null) DatabaseIsLocal = (bool)Login.DatabaseIsLocal;
            if (Login.UseWindowsAuthentication != null) UseWindowsAuthentication = (bool)Login.UseWindowsAuthentication;
            if (Login.SQLServer != null) SQLServer = Login.SQLServer;
            if (Login.DatabaseUserName != null) DatabaseUserName = Login.DatabaseUserName;
            if (Login.SQLServerConnectionString != null) SQLServerConnectionString = Login.SQLServerConnectionString;
            if (Login.DatabaseUserPassword != null) DatabaseUserPassword = Login.DatabaseUserPassword;
            if (Login.LocalDatabasePath != null) LocalDatabasePath = Login.LocalDatabasePath;
            if (Login.Language != null) LanguageLocal = Login.Language;

            //if the target server is specified, use only the credentials specified with it
            if (Login.SQLServer != null || Login.SQLServerConnectionString != null)
            {
                // When the request names its own server or connection string, the configured
                // credentials are not reused. A missing flag becomes false, and a missing user
                // name or password becomes an empty string, so a request that points at another
                // server never gets the configured account.
                UseWindowsAuthentication = Login.UseWindowsAuthentication ?? false;
                DatabaseUserName = Login.DatabaseUserName ?? "";
                DatabaseUserPassword = Login.DatabaseUserPassword ?? "";
            }

            // Stays empty unless a failed login fills it from the database's error list.
            List<OAWebAPI.Models.Error> Errors = new List<OAWebAPI.Models.Error>();

            try
            {
                OA_BusinessObject.DataBase MyDB = new OA_BusinessObject.DataBase();

                // The HASP values are copied from GlobalData before connecting, the same way
                // LogOn.Connect does on every later request.
                MyDB.ExternalHASP_Info = GlobalData.HASP_Info;
                MyDB.ExternalHASP_IsLocal = GlobalData.HASP_IsLocal;
                MyDB.ExternalHASP_IPAddress = GlobalData.HASP_IPAddress;

                // A local database is opened by path with the login user and password. Otherwise
                // the merged server settings are used together with the login user and password.
                if (DatabaseIsLocal) Connected = MyDB.DatabaseConnection(LocalDatabasePath, Login.User, Login.Password, false, true, 4091, 0, true, false, "", "");
                else Connected = MyDB.DatabaseConnection(SQLServer, UseWindowsAuthentication, DatabaseUserName, DatabaseUserPassword, DatabaseName, 0, 0, Login.User, Login.Password, false, true, true, false, "", "", SQLServerConnectionString);

                if (Connected)
                {
                    // A licence flag other than 1 fails the login. The token is still built below,
                    // but it is discarded because Connected is false.
                    if (MyDB.LicenseProgramming != 1)
                    {
                        MyDB.ErrorAdd(51232, "Program is not licensed for \"Dorvotro lite\" working mode !", "", "", ErrorTypeENUM.ErrorType_Information, "LogInController", "LogInController", "PostLogIn", "JaldaDor", 0);
                        Connected = false;
                    }

                    // The token payload records the final merged settings, not the raw request, so
                    // later requests reconnect exactly as this login did.
                    OAWebAPI.Models.TokenData td = new OAWebAPI.Models.TokenData();
                    td.User = Login.User;
                    td.Password = Login.Password;
                    td.Language = LanguageLocal;
                    // This local time is what LogOn.Connect compares against the configured
                    // session timeout.
                    td.SessionStartDateTime = DateTime.Now;

                    td.SQLServer = SQLServer;
                    td.SQLServerConnectionString = SQLServerConnectionString;
                    td.UseWindowsAuthentication = UseWindowsAuthentication;
                    td.DatabaseUserName = DatabaseUserName;
                    td.DatabaseUserPassword = DatabaseUserPassword;
                    td.DatabaseName = DatabaseName;
                    td.DatabaseIsLocal = DatabaseIsLocal;
                    td.LocalDatabasePath = LocalDatabasePath;

                    Token = OAWebAPI.StringCipher.EncryptString(System.Text.Json.JsonSerializer.Serialize(td));

                    Version MainVersionOfDatabase = new Version(MyDB.SystemVersion);
                    Version MinimalNeededVersionOfDatabase = new Version("7.0.0.9863");
                    if (MainVersionOfDatabase.CompareTo(MinimalNeededVersionOfDatabase) < 0)
                    {
                        MyDB.ErrorAdd(-1, "Wrong Dorvotro Accounting version [" + MainVersionOfDatabase.ToString() + "]. Must be [7.0.0.9863] or higher.", "Ask IT administrator to setup new version of Dorvotro Accounting on web server.", "", ErrorTypeENUM.ErrorType_Information, "LogInController", "LogInController", "PostLogIn", "", 0);
                        Connected = false;
                    }
                }

                // Failed logins return 400 with the errors collected on MyDB, combined using
                // Login.Language exactly as sent in the request.
                if (Connected == false)
                {
                    Tools MyTools = new Tools();
                    Errors = MyTools.CombineErrors(MyDB, Login.Language);
                    
                    MyDB.CloseDatabase();
                    MyDB.Dispose();
                    return BadRequest(Errors);
                }

                // On success only the token string is returned.
                var result = new TokenString()
                {
                    Token = Token,
                };

                MyDB.CloseDatabase();
                MyDB.Dispose();

                return result;
            }
            catch (Exception)
            {
                // Any exception, including one from DatabaseConnection or from version parsing,
                // gives a 500 with a fixed message and no error details.
                return StatusCode(500, "Error create OA_BusinessObject");
            }
        }

    }
}
