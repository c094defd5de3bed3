/*
 * Fetches exchange rates for one currency and date range from a SOAP web service and returns them
 * as a DataSet. Download builds a fresh output DataSet with an ErrorMessages table, reads
 * Currency, FromDate and ToDate from the first row of the input's "Table1" into fields, and only
 * then calls RealDowload. RealDowload takes the endpoint from a .par file beside the executable,
 * posts a GetRates envelope, and scans the reply text tag by tag into a "Rates" table. Exceptions
 * from input reading and from the web call are caught and stored as rows of ErrorMessages, so
 * callers must inspect that table rather than expect an exception.
 */
using System;
using System.Data;
using OA_InterfaceOptions;
using System.IO;

namespace TELRELIN
{
    public class CurrencyRates
    {
        private DataTable ErrorMessages = new DataTable("ErrorMessages");

        private DataSet OutDataSet;

        /// <summary>
        /// Set by AnalizeInputs and inserted as they stand into the request body, so they reach the
        /// service in whatever format the caller supplied.
        /// </summary>
        private string sCurrency = "";
        private string sFromDate = "";
        private string sToDate = "";

        /// <summary>
        /// Each call returns a new DataSet; on bad input it holds only ErrorMessages, otherwise it
        /// also holds Rates once the reply has been read.
        /// </summary>
        public DataSet Download(OA_BusinessObject.DataBase ActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, DataSet InDataset ) 
        {
            OutDataSet = new DataSet();

            // Must run before AnalizeInputs, because AddError writes into the table created here.
            prepareErrors();

            if (!AnalizeInputs(InDataset))
                return OutDataSet;

            RealDowload();

            return OutDataSet;
        }

        private void prepareErrors()
        {
            ErrorMessages = new DataTable("ErrorMessages");
            ErrorMessages.Columns.Add(new DataColumn("ErrorDescription", System.Type.GetType("System.String")));
            // Adding the table here requires OutDataSet to exist already, which Download ensures.
            OutDataSet.Tables.Add(ErrorMessages);
        }

        private void AddError(string ErrorDescription)
        {
            ErrorMessages.Rows.Add(new object[] { ErrorDescription });
        }

        private bool AnalizeInputs(DataSet InDataset)
        {
            if (InDataset == null)
            {
                AddError( "InDataset is empty!" );
                return false;
            }
                
            try
            {
                // A missing "Table1" or column, or a table with zero rows, throws here and is
                // turned into an error row below; a DBNull value becomes an empty string.
                sCurrency   = InDataset.Tables["Table1"].Rows[0]["Currency"].ToString();
                sFromDate   = InDataset.Tables["Table1"].Rows[0]["FromDate"].ToString();
                sToDate     = InDataset.Tables["Table1"].Rows[0]["ToDate"].ToString();
            }
            catch (Exception Ex)
            {
                AddError(Ex.Message.ToString());
                return false;
            }

            return true;
        }


        private bool RealDowload()
        {
            string _SOAPEndpointURL = "";
            string _ParFilesPath = System.Windows.Forms.Application.StartupPath + @"\RatesDownloader.par";

            try
            {
                // A missing or unreadable file is ignored, leaving the empty string that selects
                // the default below.
                _SOAPEndpointURL = File.ReadAllText(_ParFilesPath);
            }
            catch { }
            
            try
            {

                // A whitespace-only file also counts as empty; the default is written back so
                // later runs read it from the file.
                if (_SOAPEndpointURL.Trim() == "")
                {
                    _SOAPEndpointURL = "https://tbcwebrates.tbcbank.ge:4444/rates/TBCWEBRates.asmx";
                    File.WriteAllText(_ParFilesPath, _SOAPEndpointURL);
                }

                string _Request_Body = @"<?xml version=""1.0"" encoding=""utf-8""?>"
                                + @"<soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" "
                                       + @"xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" "
                                       + @"xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">"
                                + @"<soap:Body>"
                                   + @"<GetRates xmlns=""http://www.tbcbank.ge/"">"
                                      + @"<ISO>" + sCurrency + @"</ISO>"
                                      + @"<startdate>" + sFromDate + @"</startdate>"
                                      + @"<enddate>" + sToDate + @"</enddate>"
                                   + @"</GetRates>"
                                + @"</soap:Body>"
                            + @"</soap:Envelope>";

                System.Net.WebRequest _Request_REQ;

                _Request_REQ = System.Net.WebRequest.Create(_SOAPEndpointURL);
                _Request_REQ.Method = "POST";
                _Request_REQ.ContentType = @"text/xml; charset=utf-8";

                // Disposing the writer closes the request stream, which has to happen before
                // GetResponse is called.
                using (var _Request_StrWriter = new StreamWriter(_Request_REQ.GetRequestStream()))
                {
                    string _Request_Body_Str = _Request_Body;
                    _Request_StrWriter.Write(_Request_Body_Str);
                }

                // A failed connection or an error status throws here and is reported through the
                // catch below.
                var response = (System.Net.HttpWebResponse)_Request_REQ.GetResponse();

                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    string result = streamReader.ReadToEnd();

                    // All four columns are strings, so values are copied verbatim with no number
                    // or date parsing.
                    DataTable OutputTable = new DataTable("Rates");
                    
                    OutputTable.Columns.Add("Currency", System.Type.GetType("System.String"));
                    OutputTable.Columns.Add("Date", System.Type.GetType("System.String"));
                    OutputTable.Columns.Add("Items", System.Type.GetType("System.String"));
                    OutputTable.Columns.Add("Amount", System.Type.GetType("System.String"));

                    // Simple XML Parsing

                    int ind_s = 0; // Start Tag
                    int ind_e = 0; // End Tag
                    string S_Currency = "";
                    string S_Date = "";
                    string S_Items = "";
                    string S_Amount = "";
                    
                    // Each pass looks for ISO, Date, Items and Amount in that order, each search
                    // starting past the previous tag, and stops when an opening tag is not found.
                    while ( ind_s != -1)
                    {
                        ind_s = result.IndexOf("<ISO>", ind_s);
                        if (ind_s == -1) break;
                        ind_e = result.IndexOf("</ISO>", ind_s);
                        if (ind_s == -1) break;
                        // Adding the opening tag's length moves to the value's first character;
                        // for "<ISO>USD</ISO>" at index 0, ind_s becomes 5, ind_e is 8, and the
                        // substring of length 3 is "USD".
                        ind_s = ind_s + 5;
                        S_Currency = result.Substring(ind_s, ind_e - ind_s);

                        ind_s = result.IndexOf("<Date>", ind_s);
                        if (ind_s == -1) break;
                        ind_e = result.IndexOf("</Date>", ind_s);
                        if (ind_s == -1) break;
                        ind_s = ind_s + 6;
                        S_Date = result.Substring(ind_s, ind_e - ind_s);

                        ind_s = result.IndexOf("<Items>", ind_s);
                        if (ind_s == -1) break;
                        ind_e = result.IndexOf("</Items>", ind_s);
                        if (ind_s == -1) break;
                        ind_s = ind_s + 7;
                        S_Items = result.Substring(ind_s, ind_e - ind_s);

                        ind_s = result.IndexOf("<Amount>", ind_s);
                        if (ind_s == -1) break;
                        ind_e = result.IndexOf("</Amount>", ind_s);
                        if (ind_s == -1) break;
                        ind_s = ind_s + 8;
                        S_Amount = result.Substring(ind_s, ind_e - ind_s);
                        
                        // A row is added only after all four tags were found; a trailing record
                        // that lacks one is dropped by the break.
                        OutputTable.Rows.Add(S_Currency, S_Date, S_Items, S_Amount);
                    }
                    // The Rates table is added only if the reply was read without an exception.
                    OutDataSet.Tables.Add(OutputTable);
                }
            }
            catch (Exception Ex)
            {
                AddError(Ex.Message.ToString());
                return false; // Failed
            }

            return true;
        }
    }
}
