/*
 * Sends day-close and device-lock commands to the payment terminal and packs an operation result
 * into a DataSet. CloseDay and LockDevice share one pattern: build a JSON command, POST it to
 * "executeposcmd" through MakeRequest, then read resultCode from the reply. ResultDataSet combines
 * a status and message with the stored _operationId and _receiptText.
 */
using OA_BusinessObject;
using GalmeBex;
using System;
using System.Data;
using System.Dynamic;

namespace SolteLix
{
    public partial class POSTerminal
    {
        private bool CloseDay()
        {
            dynamic respObj = null;
            // The doubled braces in this interpolated verbatim string become literal JSON braces;
            // the operator fields are fixed literals.
            string jsonReq = $@"{{
                                    ""header"":
                                    {{
                                        ""command"": ""CLOSEDAY""
                                    }},
                                    ""params"":
                                    {{
                                        ""operatorId"": ""Operator"",
                                        ""operatorName"": ""Name""
                                    }}
                                   }}";
            try
            {
                string respStr = MakeRequest("executeposcmd", "POST", jsonReq);
                if (string.IsNullOrWhiteSpace(respStr))
                {
                    return false;
                }
                respObj = Newtonsoft.Json.JsonConvert.DeserializeObject(respStr);
                // The comparison ignores case, so "ok" also succeeds; if resultCode is absent,
                // reading .Value on null throws and the catch returns false.
                return String.Compare(respObj.resultCode.Value, "OK", true) == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a one-row table with the columns Status, Result, OperationID and Print, taken in
        /// that order from Item1, Item2, _operationId and _receiptText.
        /// </summary>
        private DataSet ResultDataSet(Tuple<bool, string> resultInfo)
        {
            DataSet ds = new DataSet();
            DataTable dataTable = new DataTable("ResultTable");
            ds.Tables.Add(dataTable);
            dataTable.Columns.Add(new DataColumn("Status", typeof(bool)));
            dataTable.Columns.Add(new DataColumn("Result", typeof(string)));
            dataTable.Columns.Add(new DataColumn("OperationID", typeof(string)));
            dataTable.Columns.Add(new DataColumn("Print", typeof(string)));
            // Чтобы с кассы чек правильно приходил
            _receiptText = _receiptText.Replace("\n", "\\p");
            // For example, "A\nB" is stored as A, a backslash, p, B; the field itself is
            // rewritten, not only the row.
            dataTable.Rows.Add(resultInfo.Item1, resultInfo.Item2, _operationId, _receiptText);

            return ds;
        }

        private bool LockDevice()
        {
            dynamic respObj = null;
            // JsonConvert.ToString emits a quoted, escaped JSON literal, so a null _lockText
            // becomes "" and embedded quotes cannot break the request.
            string jsonReq = $@"{{
                                    ""header"":
                                    {{
                                        ""command"": ""LOCKDEVICE""
                                    }},
                                    ""params"":
                                    {{
                                        ""idleText"": {Newtonsoft.Json.JsonConvert.ToString(_lockText ?? string.Empty)} 
                                    }}
                                   }}";
            try
            {
                string respStr = MakeRequest("executeposcmd", "POST", jsonReq);
                if (string.IsNullOrWhiteSpace(respStr))
                {
                    return false;
                }
                respObj = Newtonsoft.Json.JsonConvert.DeserializeObject(respStr);
                return String.Compare(respObj.resultCode.Value, "OK", true) == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
