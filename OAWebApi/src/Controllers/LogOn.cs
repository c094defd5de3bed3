/*
 * Reopens the database for an authenticated request from a token issued by the login endpoint.
 * Connect decrypts and deserializes the token and rejects it when the session is older than
 * GlobalData's timeout. It then reconnects with the stored settings and checks the licence flag.
 * Failures are reported by adding errors to the caller's DataBase and returning false. The caller
 * keeps ownership of that object and must close and dispose it, since Connect never does.
 */
using System;
using System.Net.Http.Headers;
using System.Net.Http;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using OAWebAPI.Models;
using OAWebAPI;
using System.Security.Claims;
using System.Net.Http.Json;
using OA_BusinessObject;
using System.Text.Json;

namespace OAWebAPI.Controllers
{
    public class LogOn
    {
        public bool Connect(string Token, ref OA_BusinessObject.DataBase MyDB, ref string Language)
        {
            bool Success = false;
            bool SuccessOperation = false;
            // IsNullOrEmpty catches null and empty, and the Trim check below also rejects a token
            // made only of whitespace.
            if (string.IsNullOrEmpty(Token))
            {
                MyDB.ErrorAdd(-1, "Token not specified !", "", "", ErrorTypeENUM.ErrorType_Information, "", "LogOn", "LogOn", "", 0);
                return false;
            }
            if (Token.Trim() == "")
            {
                MyDB.ErrorAdd(-1, "Token not specified !", "", "", ErrorTypeENUM.ErrorType_Information, "", "LogOn", "LogOn", "", 0);
                return false;
            }

            OAWebAPI.Models.TokenData tokenData;
            try
            {
                string JsonTokenData = OAWebAPI.StringCipher.DecryptString(Token);
                tokenData = JsonSerializer.Deserialize<OAWebAPI.Models.TokenData>(JsonTokenData);

                // Language is handed back before any later check can fail, so the caller can still
                // combine timeout or connection errors in that language.
                Language = tokenData.Language;

                MyDB.ExternalHASP_Info = GlobalData.HASP_Info;
                MyDB.ExternalHASP_IsLocal = GlobalData.HASP_IsLocal;
                MyDB.ExternalHASP_IPAddress = GlobalData.HASP_IPAddress;

                //Check session time out
                if (GlobalData.TokenTimOutLimitInMinutes > 0)
                {
                    // A limit of zero or less turns the timeout off. With a limit of 30, a token
                    // whose session started 45 minutes ago gives 45 > 30 and is rejected. The time
                    // runs from login and is not renewed by use.
                    TimeSpan TS = DateTime.Now - tokenData.SessionStartDateTime;
                    if (TS.TotalMinutes > GlobalData.TokenTimOutLimitInMinutes)
                    {
                        MyDB.ErrorAdd(-1, "Token timeout !", "", "", ErrorTypeENUM.ErrorType_Information, "", "LogOn", "LogOn", "", 0);
                        return false;
                    }
                }

                if (tokenData.DatabaseIsLocal)
                {
                    SuccessOperation = MyDB.DatabaseConnection(tokenData.LocalDatabasePath, tokenData.User, tokenData.Password, false, true, 4091, 0, false, false, "", "");
                    // If the licence flag is not 1 after connecting, the same connection call is
                    // repeated once with the same arguments before the licence check below
                    // decides.
                    if (MyDB.LicenseProgramming != 1)
                    {
                        SuccessOperation = MyDB.DatabaseConnection(tokenData.LocalDatabasePath, tokenData.User, tokenData.Password, false, true, 4091, 0, false, false, "", "");
                    }
                }
                else
                {
                    SuccessOperation = MyDB.DatabaseConnection(tokenData.SQLServer, tokenData.UseWindowsAuthentication, tokenData.DatabaseUserName, tokenData.DatabaseUserPassword, tokenData.DatabaseName, 0, 0, tokenData.User, tokenData.Password, false, true, false, false, "", "", tokenData.SQLServerConnectionString);
                    if (MyDB.LicenseProgramming != 1)
                    {
                        SuccessOperation = MyDB.DatabaseConnection(tokenData.SQLServer, tokenData.UseWindowsAuthentication, tokenData.DatabaseUserName, tokenData.DatabaseUserPassword, tokenData.DatabaseName, 0, 0, tokenData.User, tokenData.Password, false, true, false, false, "", "", tokenData.SQLServerConnectionString);
                    }
                }

                // This check fails the request even when the connection itself succeeded.
                if (MyDB.LicenseProgramming != 1)
                {
                    MyDB.ErrorAdd(51232, "Program is not licensed for \"Dorvotro lite\" working mode !", "", "", ErrorTypeENUM.ErrorType_Information, "", "LogOn", "LogOn", "", 0);
                    return false;
                }

                if (SuccessOperation)
                {
                    Success = true;
                }

                // Any error already recorded on MyDB, including ones from the connection attempt,
                // turns a successful connection into a failure and adds a hint to log in again for
                // a fresh token.
                if (MyDB.ErrorsCount() > 0)
                {
                    MyDB.ErrorAdd(-1, "Log in to database failed ! Token may contain obsolete information ! Call \"Login\" procedure again and get new token !", "", "", ErrorTypeENUM.ErrorType_Information, "", "LogOn", "LogOn", "", 0);
                    Success = false;
                }
            }
            catch (Exception ex)
            {
                // Decryption failures, JSON failures and a null payload all land here with the
                // exception message.
                MyDB.ErrorAdd(-1, "Token analyse error: " + ex.Message, "", "", ErrorTypeENUM.ErrorType_Information, "", "LogOn", "LogOn", "", 0);
                return false;
            }

            return Success;
        }
    }
}
