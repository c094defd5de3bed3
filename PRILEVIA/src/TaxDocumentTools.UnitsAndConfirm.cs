/*
 * Calls a remote JSON web service over HTTPS with a bearer token taken from ACCESS_TOKEN, either
 * to load the list of units into a caller-supplied DataTable or to confirm one invoice by its ID.
 * Both calls store the service's reply code in the shared Status and StatusText fields, where "0"
 * means success. Any other code is shown in a message box and the method returns false. A local
 * exception sets Status to "-1" and also returns false. CheckWebService only shows an instruction
 * and opens the service's authenticate address in the browser, so the user can test the connection
 * by hand.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace PRILEVIA
{
    public partial class TaxDocumentTools
    {
        public bool GetUnits(ref DataTable UnitsDataTable)
        {
            try
            {
                // This setting applies to the whole process, so it must be set before the request
                // is created for the connection to use TLS 1.2.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //-------------------------------------------
                var request = WebRequest.Create("https://eapi.rs.ge/Common/GetUnits");
                request.Method = "POST";
                request.Headers.Add("Authorization", "Bearer " + ACCESS_TOKEN);
                request.ContentType = "application/json";

                //---
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    // The body is empty, but the request stream is still opened and then closed by
                    // disposing the writer, and that must happen before GetResponse.
                    var json = "";
                    streamWriter.Write(json);
                }

                //---
                var httpResponse = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    var result = streamReader.ReadToEnd();
                    // The reply is read through dynamic access, so a reply without STATUS throws
                    // here and is reported by the catch block as "-1".
                    dynamic resultHandle = Newtonsoft.Json.JsonConvert.DeserializeObject(result);

                    Status = resultHandle.STATUS.ID;
                    StatusText = resultHandle.STATUS.TEXT;

                    // On a service error the table is left unchanged.
                    if (Status != "0")
                    {
                        MessageBox.Show(Status + " - " + StatusText, "GetUnits შეცდომა შემოსავლების სამსახურიდან!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    else
                    {
                        // On the first call the table gets two string columns, and later calls
                        // clear its rows but keep them, so reusing one table refills it rather
                        // than appending. A table that already has other columns must still
                        // include ID and Name, or the row assignments below throw.
                        if (UnitsDataTable.Columns.Count == 0)
                        {
                            UnitsDataTable.Columns.Add("ID", typeof(string));
                            UnitsDataTable.Columns.Add("Name", typeof(string));
                        }
                        else
                        {
                            UnitsDataTable.Clear();
                        }

                        // If DATA is not a JSON array, the cast fails and the error goes to the
                        // catch block.
                        var GetUnits_Count = ((Newtonsoft.Json.Linq.JArray)resultHandle.DATA).Count;
                        for (int i = 0; i < GetUnits_Count; i++)
                        {
                            var NewRow = UnitsDataTable.NewRow();
                            // Each DATA element's value becomes the row's ID and its label becomes
                            // the Name.
                            NewRow["ID"] = resultHandle.DATA[i]["value"];
                            NewRow["Name"] = resultHandle.DATA[i]["label"];
                            UnitsDataTable.Rows.Add(NewRow);
                        }
                    }
                }
            }
            catch (Exception B_Error)
            {
                // "-1" marks a local failure, such as a network or parse error, as distinct from
                // the codes the service returns.
                Status = "-1";
                StatusText = B_Error.Message;
                MessageBox.Show(B_Error.Message, "GetUnits try-catch error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        public bool ConfirmDocument(int ID)
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //-------------------------------------------
                var request = WebRequest.Create("https://eapi.rs.ge/Invoice/ConfirmInvoice");
                request.Method = "POST";
                request.Headers.Add("Authorization", "Bearer " + ACCESS_TOKEN);
                request.ContentType = "application/json";

                //---
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    // The ID is wrapped in an INVOICE object, so ID 42 gives {"INVOICE":{ "ID": 42
                    // }}.
                    var json = "{\"INVOICE\":{ \"ID\": " + ID + " }}";
                    streamWriter.Write(json);
                }

                //---
                var httpResponse = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    var result = streamReader.ReadToEnd();
                    dynamic resultHandle = Newtonsoft.Json.JsonConvert.DeserializeObject(result);

                    Status = resultHandle.STATUS.ID;
                    StatusText = resultHandle.STATUS.TEXT;

                    if (Status != "0")
                    {
                        MessageBox.Show(Status + " - " + StatusText, "ConfirmDocument შეცდომა შემოსავლების სამსახურიდან!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                //------------------------------------------
            }
            catch (Exception B_Error)
            {
                Status = "-1";
                StatusText = B_Error.Message;
                // This call runs only on the exception path, before the error is shown.
                CheckWindowsVertion();
                MessageBox.Show(B_Error.Message, "ConfirmDocument try-catch error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public void CheckWebService(OA_InterfaceOptions.ORIS_Interface ORIS_Interface)
        {
            // The message tells the user to expect a method-not-supported reply, because the
            // browser sends a GET to an address that accepts only other methods.
            MyVELVETRO_Tools.ShowMessageBox(ORIS_Interface, "ყურადღება!", "ვებ სერვისის კორექტულად მუშაობის შემთხვევაში უნდა მიიღოთ შეტყობინება:\n\n{\"message\":\"The requested resource does not support http method 'GET'.\"}", "", "Check Tax document web service connection", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

            System.Diagnostics.Process.Start(@"https://eapi.rs.ge/Users/Authenticate");
        }
    }
}
