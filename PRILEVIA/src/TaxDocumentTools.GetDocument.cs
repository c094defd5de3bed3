/*
 * Fetches one invoice by its numeric ID from the rs.ge Invoice/GetInvoice endpoint with a bearer
 * token and copies the reply into three caller-supplied DataTables. The invoice header fields
 * become the columns and single row of WaybillDataTable, each INVOICE_GOODS item becomes a row of
 * WaybillGoodsDataTable with a fixed string schema, and GetUnits then fills UnitsDataTable. The
 * Status and StatusText fields of the partial class receive either the service status or the
 * exception text. On a non-zero service status or any exception the method shows a message box and
 * returns false.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Net;
using System.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;


namespace PRILEVIA
{
    public partial class TaxDocumentTools
    {
        public bool GetDocument(int ID, ref DataTable WaybillDataTable, ref DataTable WaybillGoodsDataTable, ref DataTable UnitsDataTable)
        {
            try
            {
                // Sets TLS 1.2 for the whole process through ServicePointManager, before the
                // request is created, so that this call and any later ones use it.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                WebRequest request = WebRequest.Create("https://eapi.rs.ge/Invoice/GetInvoice");
                request.Method = "POST";
                request.Headers.Add("Authorization", $"Bearer {ACCESS_TOKEN}");
                request.ContentType = "application/json";
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    // Builds the body by string concatenation and sends the ID as a JSON string,
                    // for example ID 42 gives {"InvoiceID": "42","parentInvoiceID": "0"}.
                    string json = "{ \"InvoiceID\": \"" + ID + "\"," +
                                  "\"parentInvoiceID\": \"0\"}";                    
                    streamWriter.Write(json);
                }
                // GetResponse throws a WebException for HTTP error statuses, so those failures
                // reach the catch block rather than the status check below.
                var httpResponse = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    var responseText = streamReader.ReadToEnd();                    

                    dynamic DynamicResponse = JsonConvert.DeserializeObject(responseText);

                    Status = (string)DynamicResponse.STATUS.ID;
                    StatusText = (string)DynamicResponse.STATUS.TEXT;

                    // Only STATUS.ID "0" counts as success. Any other code is shown to the user,
                    // and the tables are left untouched.
                    if (Status != "0")
                    {
                        MessageBox.Show(Status + " - " + StatusText, "GetDocumentList შეცდომა შემოსავლების სამსახურიდან!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return false;
                    }

                    // The same text is parsed again as a JObject so that the header's properties
                    // can be enumerated by name, which the dynamic object does not offer directly.
                    JObject jsonResult = JObject.Parse(responseText);

                    // The first pass creates one string column per header property. It skips the
                    // nested INVOICE_GOODS array, which goes to its own table. Columns.Add throws
                    // on a name the table already has, so a table reused from an earlier call ends
                    // up in the catch block.
                    foreach (JProperty property in jsonResult["DATA"]["INVOICE"])
                    {
                        if (property.Name != "INVOICE_GOODS")
                        {
                            WaybillDataTable.Columns.Add(property.Name, typeof(string));
                        }
                    }

                    DataRow NewRowd = WaybillDataTable.NewRow();

                    // The second pass walks the same properties with the same filter, so every
                    // column added above gets a value in the single header row.
                    foreach (JProperty property in jsonResult["DATA"]["INVOICE"])
                    {
                        if (property.Name != "INVOICE_GOODS")
                        {
                            NewRowd[property.Name] = property.Value;
                        }
                    }

                    WaybillDataTable.Rows.Add(NewRowd);


                    // The goods schema is fixed here and does not depend on which fields the
                    // server returns for each item.
                    WaybillGoodsDataTable.Columns.Add("ID", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("LOCAL_ID", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("INVOICE_ID", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("INV_TYPE", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("INV_CATEGORY", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("GOODS_NAME", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("BARCODE", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("UNIT_ID", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("UNIT_TXT", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("QUANTITY", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("QUANTITY_STOCK", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("QUANTITY_EXT", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("UNIT_PRICE", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("AMOUNT", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("VAT_AMOUNT", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("EXCISE_AMOUNT", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("EXCISE_ID", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("VAT_TYPE", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("VAT_TYPE_TXT", typeof(string));
                    WaybillGoodsDataTable.Columns.Add("EXCISE_UNIT_PRICE", typeof(string));


                    // Count is read again through the dynamic object on every iteration. An empty
                    // INVOICE_GOODS array leaves the goods table with columns but no rows.
                    for (int i = 0; i < ((JArray)DynamicResponse.DATA.INVOICE.INVOICE_GOODS).Count; i++)
                    {
                        DataRow NewRow = WaybillGoodsDataTable.NewRow();

                        NewRow["ID"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["ID"];
                        NewRow["LOCAL_ID"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["LOCAL_ID"];
                        NewRow["INVOICE_ID"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["INVOICE_ID"];
                        NewRow["INV_TYPE"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["INV_TYPE"];
                        NewRow["INV_CATEGORY"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["INV_CATEGORY"];
                        NewRow["GOODS_NAME"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["GOODS_NAME"];
                        NewRow["BARCODE"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["BARCODE"];
                        NewRow["UNIT_ID"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["UNIT_ID"];
                        NewRow["UNIT_TXT"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["UNIT_TXT"];
                        NewRow["QUANTITY"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["QUANTITY"];
                        NewRow["QUANTITY_STOCK"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["QUANTITY_STOCK"];
                        NewRow["QUANTITY_EXT"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["QUANTITY_EXT"];
                        NewRow["UNIT_PRICE"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["UNIT_PRICE"];
                        NewRow["AMOUNT"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["AMOUNT"];
                        NewRow["VAT_AMOUNT"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["VAT_AMOUNT"];
                        NewRow["EXCISE_AMOUNT"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["EXCISE_AMOUNT"];
                        NewRow["EXCISE_ID"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["EXCISE_ID"];
                        NewRow["VAT_TYPE"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["VAT_TYPE"];
                        NewRow["VAT_TYPE_TXT"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["VAT_TYPE_TXT"];
                        NewRow["EXCISE_UNIT_PRICE"] = DynamicResponse.DATA.INVOICE.INVOICE_GOODS[i]["EXCISE_UNIT_PRICE"];


                        WaybillGoodsDataTable.Rows.Add(NewRow);
                    }

                    // The units table is filled only on the success path, after both invoice
                    // tables are complete.
                    GetUnits(ref UnitsDataTable);
                }

            }
            catch (Exception ex)
            {
                // "-1" marks a local exception, as distinct from the codes the service returns in
                // STATUS.ID.
                Status = "-1";
                StatusText = ex.Message;
                CheckWindowsVertion();
                MessageBox.Show(ex.Message, "GetDocument try-catch error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }




            // Reached only when the service returned status "0" and no step threw.
            return true;
        }


    }
}
