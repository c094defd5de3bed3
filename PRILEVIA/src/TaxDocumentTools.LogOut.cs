/*
 * Signs the session out of the remote API using the stored bearer token, then copies the reply's
 * token and status into the shared ACCESS_TOKEN, Status and StatusText fields, showing a message
 * box and returning false on any failure.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Dynamic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Security.Principal;
using System.Windows.Forms;

namespace PRILEVIA
{
    public partial class TaxDocumentTools
    {
		//- RSLogOut -------------------------------
		public bool RSLogOut()
		{
			try
			{
				// მოთხოვნის შექმნა
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
				WebRequest myReq = WebRequest.Create("https://eapi.rs.ge/Users/SignOut");
				myReq.Method = "POST";
				myReq.Headers.Add("Authorization", "Bearer " + ACCESS_TOKEN);
				myReq.ContentType = "application/json";

				using (StreamWriter swt = new StreamWriter(myReq.GetRequestStream()))
				{
					string sd = "";
					// An empty body is written so the POST still sends a request stream; the
					// session itself is named by the Authorization header.
					swt.Write(sd);
				}

				var resp1 = (HttpWebResponse)myReq.GetResponse();
				using (var sr = new StreamReader(resp1.GetResponseStream()))
				{

					var jsonText = sr.ReadToEnd();
					dynamic parsedJson = JsonConvert.DeserializeObject(jsonText);
					// The reply's DATA.ACCESS_TOKEN replaces the token that was sent above.
					this.ACCESS_TOKEN = parsedJson.DATA.ACCESS_TOKEN;
					this.Status = parsedJson.STATUS.ID;
					this.StatusText = parsedJson.STATUS.TEXT;

					// Only the status ID "0" counts as success.
					if (Status != "0")
					{
						MessageBox.Show(Status + " - " + StatusText, "RSLogOut შეცდომა შემოსავლების სამსახურიდან!", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				// An HTTP error status, a network failure or a reply without the expected JSON
				// shape all land here with the local code "-1".
				Status = "-1";//--> error
				StatusText = ex.Message;
				CheckWindowsVertion();
				MessageBox.Show(ex.Message, "RSLogOut try-catch error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}
		//--------------------------------------------
    }
}
