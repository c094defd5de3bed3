using System;
using System.Data.SqlClient;

namespace BeltaBex {
    public class ClassTest {

        public string Get(string Par1 ) {
            SqlConnection conn = new SqlConnection();
            try {
                using (SqlCommand command = new SqlCommand("GETDATE()", conn)) {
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
