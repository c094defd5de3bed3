/*
 * Logs a user in to the revenue service web API and keeps the returned token and status in class
 * state (ACCESS_TOKEN, Status, StatusText). RSLogIn posts the credentials. If the reply carries a
 * PIN token, it shows a PIN dialog and posts the PIN in a second request, whose token replaces the
 * first. Failures are shown in a message box and return false. On exceptions, CheckWindowsVertion
 * adds an OS-version notice to StatusText before it is shown.
 */
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using System.Windows.Forms;
using GalmeBex;

namespace PRILEVIA
{
    public partial class TaxDocumentTools
    {
        /// <summary>
        /// Returns true when the first reply has status "0" and no PIN token, or when the PIN step
        /// also returns "0". Closing the PIN dialog without OK returns false.
        /// </summary>
        public bool RSLogIn(string UserName, string Password)
        {
            // Cleared first so that an exception thrown before any reply is read leaves no token
            // from an earlier login.
            ACCESS_TOKEN = "";


            try
            {
                // ServicePointManager is process-wide, so this TLS 1.2 setting also applies to
                // later requests made anywhere in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                WebRequest req = WebRequest.Create("https://eapi.rs.ge/Users/Authenticate");
                req.Method = "POST";
                req.ContentType = "application/json";
                using (var streamWriter = new StreamWriter(req.GetRequestStream()))
                {
                    // JsonConvert.ToString quotes and escapes each value, so quotes or backslashes
                    // in the credentials keep the body valid JSON; null is sent as an empty
                    // string.
                    string json = $@"{{""USERNAME"":{JsonConvert.ToString(UserName ?? "")},""PASSWORD"":{JsonConvert.ToString(Password ?? "")},""AUTH_TYPE"": 0,""DEVICE_CODE"": null}}";
                    streamWriter.Write(json);
                }

                // GetResponse throws WebException on an HTTP error status, which lands in the
                // catch block below.
                var response = (HttpWebResponse)req.GetResponse();
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    string result = streamReader.ReadToEnd();

                    dynamic feed = JsonConvert.DeserializeObject(result);
                    // Token and status are stored before the status check, so they reflect this
                    // reply even when it reports a failure.
                    ACCESS_TOKEN = feed.DATA.ACCESS_TOKEN;
                    Status = feed.STATUS.ID;
                    StatusText = feed.STATUS.TEXT;
                    string PIN_TOKEN = feed.DATA.PIN_TOKEN;

                    if (Status != "0")
                    {
                        MessageBox.Show(Status + " - " + StatusText, "RSLogIn შეცდომა შემოსავლების სამსახურიდან!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return false;
                    }


                    // A non-null PIN token means the login needs a second, PIN-confirmed step.
                    if (PIN_TOKEN != null)
                    {
                        FormEnterPin myForm = new FormEnterPin();
                        myForm.ShowDialog();
                        if (myForm.DialogResult == DialogResult.OK)
                        {
                            WebRequest req2 = WebRequest.Create("https://eapi.rs.ge/Users/AuthenticatePin");
                            req2.Method = "POST";
                            req2.ContentType = "application/json";
                            using (var streamWriter = new StreamWriter(req2.GetRequestStream()))
                            {
                                // The PIN token from the first reply ties this request to that
                                // login.
                                string json = $@"{{""PIN_TOKEN"":""{PIN_TOKEN}"",""PIN"":""{myForm.PinCode}"",""DEVICE_CODE"": null,""ADDRESS"": null,""BROWSER"": null,""OPER_SYSTEM"": null}}";
                                streamWriter.Write(json);
                            }
                            var response2 = (HttpWebResponse)req2.GetResponse();
                            using (var streamReader2 = new StreamReader(response2.GetResponseStream()))
                            {
                                string result2 = streamReader2.ReadToEnd();

                                dynamic feed2 = JsonConvert.DeserializeObject(result2);
                                ACCESS_TOKEN = feed2.DATA.ACCESS_TOKEN;
                                Status = feed2.STATUS.ID;
                                StatusText = feed2.STATUS.TEXT;
                                if (Status != "0")
                                {
                                    MessageBox.Show(Status + " - " + StatusText, "RSLogIn შეცდომა შემოსავლების სამსახურიდან!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return false;
                                }
                                return true;
                            }
                        }
                        // Reached when the PIN dialog closes with any result other than OK.
                        return false;
                    }
                }
            }
            catch (Exception er)
            {
                // Status "-1" and the exception message replace the service's status, so callers
                // read local failures the same way.
                Status = "-1";
                StatusText = er.Message;
                CheckWindowsVertion();

                MessageBox.Show(StatusText, "RSLogIn try-catch error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;

            }

            // Reached only after a first login with status "0" and no PIN token.
            return true;
        }

        /// <summary>
        /// Adds a bilingual notice to StatusText when the OS major version is 6 and the minor is 0
        /// to 3. Any other version, or a string without a dot, leaves StatusText unchanged.
        /// </summary>
        private void CheckWindowsVertion()
        {
            string WindowsVersion = MyDORVOTRO_Tools.GetWIndowsOSVersion();
            string[] WindowsVersionArray = WindowsVersion.Split('.');
            // The length check guards the minor-part index. For example, "6.1.7601" splits to
            // ["6","1","7601"] and matches, while "10.0.19045" fails on the major part.
            if (WindowsVersionArray.Length > 1 && MyDORVOTRO_Tools.GetIntValue(WindowsVersionArray[0]) == 6)
            {
                if (MyDORVOTRO_Tools.GetIntValue(WindowsVersionArray[1]) == 0 || MyDORVOTRO_Tools.GetIntValue(WindowsVersionArray[1]) == 1 ||
                    MyDORVOTRO_Tools.GetIntValue(WindowsVersionArray[1]) == 2 || MyDORVOTRO_Tools.GetIntValue(WindowsVersionArray[1]) == 3)
                {
                    StatusText = StatusText + "\n\nსაგადასახადო დოკუმენტის ატვირთვა/ჩამოტვირთვა ვერ იმუშავებს WINDOWS-ის თქვენ ვერსიასთან! " +
                        WindowsVersion + "\nდასაშვებია WINDOWS 10 და ზევით.\n" + "\nTax document upload/download does not work in your WINDOWS version! " +
                        WindowsVersion + "\nLegal version is WINDOWS 10 and hier.";
                }
            }
        }

    }
}
