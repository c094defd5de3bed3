/*
 * Talks to a JSON web API rooted at UriString for login, password change, listing active users and
 * fetching a license string. Each public operation first posts the user and password to /LogIn and
 * reads a token from the reply. The one-off operations keep that token in Temp_ACCESS_TOKEN, while
 * Login keeps it in ACCESS_TOKEN for the keep-alive calls that follow. Login then posts
 * /GetLicense once with the machine ID, machine name and local IP and, unless a logout was asked
 * for, starts a 10-second timer that repeats that post until a reply lacks a license. Failures
 * mostly surface through the static ErrorNumber and ErrorString fields, so callers read them after
 * a false or null result.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Timers;

namespace GalmeBex
{
    /// <summary>
    /// All state lives in static fields, so the class acts as one shared session per process; the
    /// timer thread and foreground calls read and write the same fields.
    /// </summary>
    internal static class OLMWA
    {
        /// <summary>
        /// Cleared at the start of each public call and set to a fixed code on failure; the
        /// keep-alive uses a second code when the server's errorNumber is "100".
        /// </summary>
        public static string ErrorNumber = "";
        /// <summary>
        /// Usually a newline, then the server's errorNumber in brackets and its description inside
        /// &lt;T&gt; tags, or just the exception message.
        /// </summary>
        public static string ErrorString = "";
        /// <summary>
        /// While true, RequestWebApiKeepAlive returns false without sending anything, which makes
        /// timer ticks do nothing; it is reset only when Login creates a new timer.
        /// </summary>
        public static bool KillKeepAlive = false;
        public static string LogInUser = "";
        /// <summary>
        /// Base address that every endpoint path is appended to, so a base of X posts login to
        /// X/LogIn; it must be set before any call.
        /// </summary>
        public static string UriString = "";
        private static string User;
        private static string Password = "";
        /// <summary>
        /// Keep-alive timer; null means Login will create a new one on its next call without a
        /// logout request.
        /// </summary>
        private static System.Timers.Timer aTimer;
        /// <summary>
        /// License from the latest keep-alive reply, cleared at the start of each keep-alive and
        /// read by Login right after the first one.
        /// </summary>
        private static string AnswerResult = "";
        /// <summary>
        /// Session token from Login, resent by every keep-alive until the next Login replaces it.
        /// </summary>
        private static string ACCESS_TOKEN = "";
        /// <summary>
        /// Token for the one-off operations, kept apart so they do not replace the session token
        /// used by the timer.
        /// </summary>
        private static string Temp_ACCESS_TOKEN = "";
        private static string machineID = "";
        private static string machineName = "";
        private static string ipAddress = "";
        /// <summary>
        /// Sent as the JSON literal true or false via ToString().ToLower().
        /// </summary>
        private static bool MakeLogOut = false;

        /// <summary>
        /// Returns true only when the /ChangePassword reply deserializes to null, as an empty body
        /// or a JSON null does; any JSON object in the reply counts as failure.
        /// </summary>
        public static bool ChangePassword(string pUser, string pPassword, string pNewPassword, string pNewConformedPassword)
        {
            ErrorNumber = "";
            ErrorString = "";
            DataTable apiResult = new DataTable();
            Temp_ACCESS_TOKEN = "";
            //Login
            try
            {
                // ServicePointManager is process-wide, so this setting also applies to every later
                // request, including those made by the timer.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                var httpWebRequest = (HttpWebRequest)WebRequest.Create(UriString + "/LogIn");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    string json = "{\"user\":\"" + pUser + "\"," + "\"password\":\"" + pPassword + "\"}";
                    streamWriter.Write(json);
                }

                // GetResponse throws WebException on an HTTP error status, which lands in the
                // catch below.
                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    string result = streamReader.ReadToEnd();
                    dynamic responseList = JsonConvert.DeserializeObject(result);
                    // A reply with no "token" property reads as null through the dynamic JObject,
                    // which is how a refused login is detected.
                    Temp_ACCESS_TOKEN = responseList.token;
                    if (Temp_ACCESS_TOKEN == null)
                    {
                        ErrorNumber = "51341";
                        ErrorString = "\n[" + responseList.errorNumber + "]. <T>" + responseList.description + "</T>";
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other catch blocks, this one sets no ErrorNumber, so it stays empty
                // as cleared above.
                ErrorString = "\n" + "<T>" + ex.Message + "</T>";
                return false;
            }

            //Change PassWord
            AnswerResult = "";
            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(UriString + "/ChangePassword");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    // Sends the token with the old, new and confirmation passwords; this method
                    // does not compare the new and confirmation values itself.
                    string json = "{\"token\":\"" + Temp_ACCESS_TOKEN + "\"," +
                                    "\"user\":\"" + pUser + "\"," +
                                    "\"oldPassword\": \"" + pPassword + "\"," +
                                    "\"newPassword\": \"" + pNewPassword + "\"," +
                                    "\"conformedPassword\":\"" + pNewConformedPassword + "\"}";

                    streamWriter.Write(json);
                }

                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    string result = streamReader.ReadToEnd();
                    dynamic responseList = JsonConvert.DeserializeObject(result);
                    if (responseList == null) return true;
                    ErrorNumber = "51341";
                    ErrorString = "\n[" + responseList.errorNumber + "]. <T>" + responseList.description + "</T>";
                    return false;
                }

            }
            catch (Exception ex)
            {
                ErrorNumber = "51341";
                ErrorString = "\n" + ex.Message;
                return false;
            }

        }

        /// <summary>
        /// Logs in with the given credentials, then posts the token to /GetActiveUsers and returns
        /// the reply as a DataTable, or null with the error fields set.
        /// </summary>
        public static DataTable GetActiveUsers(string pUser, string pPassword)
        {
            ErrorNumber = "";
            ErrorString = "";
            DataTable apiResult = new DataTable();
            //Login
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                var httpWebRequest = (HttpWebRequest)WebRequest.Create(UriString + "/LogIn");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    string json = "{\"user\":\"" + pUser + "\"," + "\"password\":\"" + pPassword + "\"}";
                    streamWriter.Write(json);
                }

                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    string result = streamReader.ReadToEnd();
                    dynamic responseList = JsonConvert.DeserializeObject(result);
                    Temp_ACCESS_TOKEN = responseList.token;
                    if (Temp_ACCESS_TOKEN == null)
                    {
                        ErrorNumber = "51341";
                        ErrorString = "\n[" + responseList.errorNumber + "]. <T>" + responseList.description + "</T>";
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorNumber = "51341";
                ErrorString = "\n" + ex.Message;
                return null;
            }

            //Get The Active Users
            AnswerResult = "";
            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(UriString + "/GetActiveUsers");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    string json = "{\"token\":\"" + Temp_ACCESS_TOKEN + "\"}";

                    streamWriter.Write(json);
                }

                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    string result = streamReader.ReadToEnd();
                    // The reply must be a JSON array of objects, each becoming a row; another
                    // shape throws inside Json.NET and ends in the catch, returning null.
                    apiResult = JsonConvert.DeserializeObject<DataTable>(result);
                }
                return apiResult;

            }
            catch (Exception ex)
            {
                ErrorNumber = "51341";
                ErrorString = "\n" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Logs in, then asks /GetLicense once with empty machine fields and makeLogOut false;
        /// unlike Login it neither touches ACCESS_TOKEN nor starts a timer.
        /// </summary>
        public static bool GetLicense(ref string Answer, string pUser, string pPassword)
        {
            User = pUser;
            Password = pPassword;
            Answer = "";
            ErrorNumber = "";
            ErrorString = "";

            //Login
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                var httpWebRequest = (HttpWebRequest)WebRequest.Create(UriString + "/LogIn");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    string json = "{\"user\":\"" + User + "\",\"password\":\"" + Password + "\"}";
                    streamWriter.Write(json);
                }

                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    string result = streamReader.ReadToEnd();
                    dynamic responseList = JsonConvert.DeserializeObject(result);
                    Temp_ACCESS_TOKEN = responseList.token;
                    if (Temp_ACCESS_TOKEN == null)
                    {
                        ErrorNumber = "51341";
                        ErrorString = "\n[" + responseList.errorNumber + "]. <T>" + responseList.description + "</T>";
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorNumber = "51341";
                ErrorString = "\n" + ex.Message;
                return false;
            }

            //Get The License
            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(UriString + "/GetLicense");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    string json = "{\"token\":\"" + Temp_ACCESS_TOKEN + "\"" +
                                    ",\"machineID\":\"\"" +
                                    ",\"machineName\": \"\"" +
                                    ",\"ipAddress\": \"\"" +
                                    ",\"makeLogOut\": false" +
                                    "}";

                    streamWriter.Write(json);
                }

                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    string result = streamReader.ReadToEnd();
                    dynamic responseList = JsonConvert.DeserializeObject(result);
                    // Failure is detected by a present errorNumber here, whereas the keep-alive
                    // checks for a missing license.
                    if (responseList.errorNumber != null)
                    {
                        ErrorNumber = "51341";
                        ErrorString = "\n[" + responseList.errorNumber + "]. <T>" + responseList.description + "</T>";
                        return false;
                    }
                    // For a reply of {"license":"abc"} Answer becomes "abc"; a reply with neither
                    // errorNumber nor license sets Answer to null and still returns true.
                    Answer = responseList.license;
                }

                return true;
            }
            catch (Exception ex)
            {
                ErrorNumber = "51341";
                ErrorString = "\n" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Opens the session: the machine ID and pMakeLogOut are sent at login and again in every
        /// keep-alive, and Answer receives the license from the first keep-alive.
        /// </summary>
        public static bool Login(ref string Answer, string pUser, string pPassword, string pmachineID, bool pMakeLogOut)
        {
            bool Success = true;

            User = pUser;
            Password = pPassword;
            machineID = pmachineID;
            MakeLogOut = pMakeLogOut;
            ErrorNumber = "";
            ErrorString = "";
            //Login
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                var httpWebRequest = (HttpWebRequest)WebRequest.Create(UriString + "/LogIn");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    string json = "{\"user\":\"" + User + "\",\"password\":\"" + Password + "\"," +
                        "\"machineID\": \"" + machineID + "\"," +
                        "\"makeLogOut\": " + MakeLogOut.ToString().ToLower() + "}";
                    streamWriter.Write(json);
                }

                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    string result = streamReader.ReadToEnd();
                    dynamic responseList = JsonConvert.DeserializeObject(result);
                    // Replaces the session token that the running timer, if any, sends from its
                    // next tick on.
                    ACCESS_TOKEN = responseList.token;
                    if (ACCESS_TOKEN == null)
                    {
                        ErrorNumber = "51341";
                        ErrorString = "\n[" + responseList.errorNumber + "]. <T>" + responseList.description + "</T>";
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorNumber = "51341";
                ErrorString = "\n" + ex.Message;
                return false;
            }

            LogInUser = User;
            // With a logout request the timer reference is cleared, so a later Login without
            // logout creates a fresh timer.
            if (MakeLogOut && aTimer != null) aTimer = null;

            try
            {
                machineName = System.Environment.MachineName;
            }
            catch
            {
                // When the machine name cannot be read, a new random GUID string is sent as the
                // name, so it differs on each such Login.
                machineName = Guid.NewGuid().ToString();
            }

            string strHostName = string.Empty;
            strHostName = System.Net.Dns.GetHostName();

            // These DNS calls sit outside any try, so an exception here leaves Login without
            // catching it.
            var iphostentry = System.Net.Dns.GetHostEntry(strHostName);
            var ipaddress = iphostentry.AddressList;
            // The last address in the host's list is sent; with three addresses the third is used,
            // and with none ipAddress keeps its earlier value, empty on the first Login.
            if (ipaddress.Length > 0) ipAddress = ipaddress[ipaddress.Length - 1].ToString();

            // Runs the first keep-alive synchronously, so Answer holds the license now and its
            // outcome becomes Login's result; if KillKeepAlive is still true from an earlier
            // failure, it returns false without a request, because the flag is only reset below.
            Success = RequestWebApiKeepAlive();

            Answer = AnswerResult;

            // A timer is made only when none exists and no logout was asked for, so repeated
            // Logins reuse the running timer.
            if (aTimer == null && !MakeLogOut)
            {
                KillKeepAlive = false;
                aTimer = new System.Timers.Timer();
                // Elapsed fires on a thread-pool thread, so keep-alives can overlap foreground
                // calls that write the same static fields.
                aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
                // Set the Interval to 10 Seconds.
                aTimer.Interval = 10000;
                aTimer.Enabled = true;
            }

            return Success;
        }

        /// <summary>
        /// The keep-alive result is discarded here; failures show only in the error fields and in
        /// KillKeepAlive.
        /// </summary>
        private static void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            RequestWebApiKeepAlive();
        }

        /// <summary>
        /// Posts the session token and machine details to /GetLicense and returns true while the
        /// reply carries a license.
        /// </summary>
        private static bool RequestWebApiKeepAlive()
        {
            AnswerResult = "";
            if (KillKeepAlive) return false;
            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(UriString + "/GetLicense");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    string json = "{\"token\":\"" + ACCESS_TOKEN + "\"" +
                                    ",\"machineID\":\"" + machineID + "\"" +
                                    ",\"machineName\": \"" + machineName + "\"" +
                                    ",\"ipAddress\": \"" + ipAddress + "\"" +
                                    ",\"makeLogOut\": " + MakeLogOut.ToString().ToLower() +
                                    "}";

                    streamWriter.Write(json);
                }

                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    string result = streamReader.ReadToEnd();
                    dynamic responseList = JsonConvert.DeserializeObject(result);
                    AnswerResult = responseList.license;
                    // A missing license sets KillKeepAlive, so every later timer tick returns at
                    // once without posting until Login makes a new timer.
                    if (responseList.license == null)
                    {
                        KillKeepAlive = true;
                        // Server errorNumber "100" gets its own ErrorNumber and an ErrorString
                        // without the leading newline; all other server errors share the common
                        // code.
                        if (responseList.errorNumber == "100")
                        {
                            ErrorNumber = "51352";
                            ErrorString = "[" + responseList.errorNumber + "]. <T>" + responseList.description + "</T>";
                        }
                        else
                        {
                            ErrorNumber = "51341";
                            ErrorString = "\n[" + responseList.errorNumber + "]. <T>" + responseList.description + "</T>";
                        }
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions leave KillKeepAlive false, so the timer tries again on its next tick
                // 10 seconds later.
                ErrorNumber = "51341";
                ErrorString = "\n" + ex.Message;
                return false;
            }
        }
    }
}
