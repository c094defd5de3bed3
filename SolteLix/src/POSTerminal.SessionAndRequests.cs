using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;
using OA_BusinessObject;
using GalmeBex;

namespace SolteLix
{
    /// <summary>
    /// Link with POS terminal.
    /// </summary>
    public partial class POSTerminal
    {
        /// <summary>
        /// "getsoftwareversions": To get the soft version.
        /// </summary>
        /// <returns>Release version</returns>
        private string GetECRSoftwareVersion()
        {
            dynamic json = null;
            string body = "";

            try
            {
                // An empty body makes MakeRequest skip writing a request stream, so this GET is
                // sent without content.
                string responseJson = MakeRequest("getsoftwareversions", "GET", body);
                // MakeRequest returns an empty string after it has already shown its own error
                // dialog, so no second dialog is shown here.
                if (string.IsNullOrWhiteSpace(responseJson))
                {
                    return "";
                }

                // A missing ReleaseVersion field throws RuntimeBinderException at the return
                // below, which is how an error response reaches the catch.
                json = JsonConvert.DeserializeObject(responseJson);

                /* resultCode
                 * 0000 ResultCode_Success The result was successful.
                 * 0010 ResultCode_DataError An error occurred in analyzing the request.
                 * 0100 ResultCode_DataError Authentication error has occurred.
                 * 0200 ResultCode_SystemError System error has occurred.
                 * 0300 ResultCode_SystemError System busy.Authentication Token for QUICPay is not acquired.
                 */
                return json.ReleaseVersion.Value;
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
            {
                // The response parsed but lacked the expected field.
                ShowResponseError(json);
                return "";
            }
        }

        /// <summary>
        /// "openpos": To open the pos terminal system.
        /// </summary>
        /// <returns>Login</returns>
        private string OpenPos()
        {
            string userLogin = _myDorvotroTools.GetRegistry("POSTerminalAccessToken", "", true, "HKEY_CURRENT_USER\\JaldaDor");

            // The token is requested from the terminal only when none is stored; once saved it is
            // reused on every later call and never refreshed here.
            if (string.IsNullOrWhiteSpace(userLogin))
            {
                userLogin = GetAccessToken();
                // An empty token from a failed request is also stored, so the next call finds it
                // blank and tries again.
                _myDorvotroTools.SetRegistry("POSTerminalAccessToken", userLogin, "HKEY_CURRENT_USER\\JaldaDor");
            }
            
            return userLogin;
        }

        /// <summary>
        /// "openpos": To get the access token.
        /// </summary>
        /// <returns>accessToken</returns>
        private string GetAccessToken()
        {
            dynamic json = null;
            // Each call sends a fresh random license token of 128 to 256 characters, inserted into
            // the JSON by string concatenation.
            string body = "{\"licenseToken\": \"" + RandomString(128, 256) + "\"}";

            try
            {
                string responseJson = MakeRequest("openpos", "POST", body);
                if (string.IsNullOrWhiteSpace(responseJson))
                {
                    return "";
                }

                // A missing accessToken field throws RuntimeBinderException at the return, sending
                // control to the catch below.
                json = JsonConvert.DeserializeObject(responseJson);

                /* resultCode
                 * 0000 ResultCode_Success The result was successful.
                 * 0010 ResultCode_DataError An error occurred in analyzing the request.
                 * 0100 ResultCode_DataError Authentication error has occurred.
                 * 0200 ResultCode_SystemError System error has occurred.
                 * 0300 ResultCode_SystemError System busy.Authentication Token for QUICPay is not acquired.
                 */
                return json.accessToken.Value;
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
            {
                ShowResponseError(json);
                return "";
            }
        }

        /// <summary>
        /// Shows the terminal's result code and message, or a general text when those are missing too.
        /// </summary>
        private static void ShowResponseError(dynamic json)
        {
            string message;
            try
            {
                message = json.resultCode.Value + " - " + json.resultMessage.Value;
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
            {
                message = "Unexpected response from the terminal.";
            }
            MessageBox.Show(message + "\n\nTry to restart the computer.",
                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Make webrequest.
        /// </summary>
        /// <param name="methodName">Method Name.</param>
        /// <param name="protocolMethod">GET or POST.</param>
        /// <param name="requestBody">Request body.</param>
        /// <returns>Response data</returns>
        private string MakeRequest(string methodName, string protocolMethod, string requestBody)
        {
            try
            {
                WebRequest webRequest = WebRequest.Create(_uri + methodName);
                webRequest.Method = protocolMethod;
                // Every request carries the bearer header, including the openpos call that obtains
                // the token.
                webRequest.Headers.Add("Authorization", "Bearer " + _accessToken);
                webRequest.ContentType = "application/json";

                if (!string.IsNullOrWhiteSpace(requestBody))
                {
                    using (StreamWriter streamWriter = new StreamWriter(webRequest.GetRequestStream()))
                    {
                        streamWriter.Write(requestBody);
                    }
                }

                // Non-success HTTP statuses throw WebException here and end in the catch, which
                // returns an empty string.
                var httpResponse = (HttpWebResponse)webRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    return streamReader.ReadToEnd();
                }

            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
        }
    }
}
