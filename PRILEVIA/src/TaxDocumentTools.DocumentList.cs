/*
 * Sends a JSON filter to the remote invoice list service and appends the returned rows to a
 * caller-supplied DataTable. The call authenticates with the shared ACCESS_TOKEN and records the
 * service's status in the shared Status and StatusText fields. On a non-zero status or any
 * exception it shows a message box and returns false. Otherwise it returns true.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Net;
using System.IO;

namespace PRILEVIA
{
    public partial class TaxDocumentTools
    {
        public bool GetDocumentList(string FilterString, ref DataTable DocumentListDatatable)
        {
            try
            {
                // ServicePointManager is process-wide, so this forces TLS 1.2 for every later
                // request too.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                var request = System.Net.WebRequest.Create("https://eapi.rs.ge/Invoice/ListInvoices");
                request.Method = "POST";
                request.Headers.Add("Authorization", "Bearer " + ACCESS_TOKEN);
                request.ContentType = "application/json";

                using (var streamWriter = new System.IO.StreamWriter(request.GetRequestStream()))
                {
                    // The filter is sent unchanged as the JSON body.
                    string requestString = FilterString;
                    streamWriter.Write(requestString);
                }

                var httpResponse = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new System.IO.StreamReader(httpResponse.GetResponseStream()))
                {
                    var result = streamReader.ReadToEnd();

                    dynamic data = Newtonsoft.Json.JsonConvert.DeserializeObject(result);

                    Status = data.STATUS.ID;
                    StatusText = data.STATUS.TEXT;

                    // A status of "0" means success. Otherwise the method returns before touching
                    // the table.
                    if (Status != "0")
                    {
                        DialogResult dialogResult = MessageBox.Show(Status + " - " + StatusText + "\n\nვნახოთ ფილტრი ?", "GetDocumentList შეცდომა შემოსავლების სამსახურიდან!", MessageBoxButtons.YesNo, MessageBoxIcon.Error);

                        if (dialogResult == DialogResult.Yes)
                            MessageBox.Show(FilterString, "ფილტრი");

                        return false;
                    }

                    // Fields holds the column names, and each entry of Rows lists its values in
                    // that same order.
                    int ColumnsCount = ((Newtonsoft.Json.Linq.JArray)data.DATA.Data.Fields).Count;
                    int RowsCount = ((Newtonsoft.Json.Linq.JArray)data.DATA.Data.Rows).Count;

                    for (int i = 0; i < ColumnsCount; i++)
                    {
                        string columnName = data.DATA.Data.Fields[i];
                        // Existing columns keep their type, so a caller can pre-create DateTime or
                        // double columns. Missing columns are added as strings.
                        if (!MyVELVETRO_Tools.IsColumnExists(DocumentListDatatable, columnName))
                            DocumentListDatatable.Columns.Add(columnName, typeof(string));
                    }

                    for (int i = 0; i < RowsCount; i++)
                    {
                        DataRow row = DocumentListDatatable.NewRow();

                        for (int j = 0; j < ColumnsCount; j++)
                        {
                            string columnName = data.DATA.Data.Fields[j];
                            string value = data.DATA.Data.Rows[i][j];

                            // Empty values are skipped, leaving the cell at its column default.
                            if (MyDORVOTRO_Tools.GetStringValue(value) != "")
                            {
                                if (DocumentListDatatable.Columns[columnName].DataType == typeof(DateTime))
                                {
                                    // The value is read by fixed position as day (0–1), month
                                    // (3–4), year (6–9), hour (11–12), minute (14–15) and second
                                    // (17–18). The separator characters are never checked.
                                    row[columnName] = new DateTime(int.Parse(value.Substring(6, 4)), int.Parse(value.Substring(3, 2)), int.Parse(value.Substring(0, 2)), int.Parse(value.Substring(11, 2)), int.Parse(value.Substring(14, 2)), int.Parse(value.Substring(17, 2)));
                                }
                                else if (DocumentListDatatable.Columns[columnName].DataType == typeof(double))
                                {
                                    row[columnName] = Convert.ToDouble(value.Replace(".", MyDORVOTRO_Tools.DecimalSeparator));
                                }
                                else
                                {
                                    row[columnName] = value;
                                }
                            }
                        }

                        // Rows are appended, so rows already in the table remain.
                        DocumentListDatatable.Rows.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows added before an exception stay in the table even though false is returned.
                Status = "-1";
                StatusText = ex.Message;
                CheckWindowsVertion();
                MessageBox.Show(ex.Message, "GetDocumentList try-catch error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }

            return true;
        }
    }
}
