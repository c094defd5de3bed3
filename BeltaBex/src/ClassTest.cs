using System;
using System.Data;
using System.Data.SqlClient;

namespace BeltaBex {
    public class ClassTest {

        /// <summary>
        /// The form in which macros call it by name (GetDataSetFromDLL): Par1 comes from the first row
        /// of the first table, the text comes back in the one row of table Result.
        /// </summary>
        public DataSet Get(OA_BusinessObject.DataBase ActiveDatabase, OA_InterfaceOptions.ORIS_Interface pORIS_Interface, DataSet InDataset) {
            DataSet OutDataSet = new DataSet();
            OutDataSet.Tables.Add("Result").Columns.Add("Result");
            OutDataSet.Tables["Result"].Rows.Add(Get(ActiveDatabase.DBConnection, InDataset.Tables[0].Rows[0]["Par1"].ToString()));
            return OutDataSet;
        }

        private string Get(SqlConnection conn, string Par1 ) {
            try {
                using (SqlCommand command = new SqlCommand("SELECT GETDATE()", conn)) {
                    command.ExecuteNonQuery();
                }
            } catch (SqlException ex) {
                // Only the first SQL error's message is returned; any further errors in the
                // collection are dropped.
                return ex.Errors[0].Message;
            } catch (Exception ex) {
                // Other failures also come back as text, so callers never see an exception.
                return ex.Message;
            }

            return "OK + Par=" + Par1;
        }
    }
}
