/*
 * Reads single values from SQL Server and SQL Server Compact databases, checks whether a SQL
 * Server table exists, opens a local .sdf file from the Data folder under the startup path, and
 * lists the characters a file name may not contain. Each reading method comes as a SqlConnection
 * and SqlCeConnection pair with the same logic. GetValue runs on the caller's connection, while
 * GetValueBinary opens a second connection built from the caller's connection string. Failures
 * come back as false, an empty string or null, and some also show a message box.
 */
using System;
using System.IO;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Security.Cryptography;
using VELVETRO;
using System.Data.SqlServerCe;

namespace BralaDex
{
    class ClassGalmeBex
    {
        /// <summary>
        /// Set by CeDatabaseConnection to Application.StartupPath just before the .sdf path is
        /// built from it.
        /// </summary>
        string thisPath;
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        ClassInterfaceDB MyClassInterfaceDB = new ClassInterfaceDB();

        /// <summary>
        /// Counts sysobjects rows whose id equals object_id of "[dbo].[&lt;TableName&gt;]". For
        /// "Orders" the argument is "[dbo].[Orders]". An unknown name makes object_id NULL, so the
        /// count is 0 and the method returns false. Only a count of exactly 1 gives true. Any error
        /// is shown in a message box and also gives false.
        /// </summary>
        public bool IsTableExists(string TableName, SqlConnection Con)
        {
            //Перевірка на існуваня таблиці
            string sql = "SELECT count(*) as IsExists FROM dbo.sysobjects where id = object_id(@ObjectName)";
            SqlCommand command = new SqlCommand(sql, Con);
            // The table name reaches object_id as a parameter value, already wrapped in the dbo
            // schema and brackets.
            command.Parameters.AddWithValue("@ObjectName", "[dbo].[" + TableName + "]");
            int exists = 0;
            try
            {
                object status = command.ExecuteScalar();
                if (status == null)
                {
                    return false;
                }
                // count(*) yields an int, so this unboxing cast matches the scalar's type.
                exists = (int)status;
                if (exists != 1)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the connection it is given, then replaces the caller's variable through ref with
        /// a new connection to &lt;StartupPath&gt;\Data\&lt;DatabaseName&gt;.sdf. For "Default"
        /// that is ...\Data\Default.sdf, the file ClassInterfaceDB seeds on first run. The caller
        /// must pass a non-null connection, because Close runs before the try. On failure the error
        /// is shown and false is returned.
        /// </summary>
        public bool CeDatabaseConnection(ref SqlCeConnection pConnection, string DatabaseName)
        {
            pConnection.Close();
            // CeDatabase 
            try
            {
                thisPath = Application.StartupPath;
                string CeFileName = thisPath + "\\Data\\" + DatabaseName + ".sdf";
                pConnection = new SqlCeConnection("Data Source = " + CeFileName);
                pConnection.Open();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds "SELECT &lt;field&gt; FROM &lt;table&gt;" and appends " WHERE
        /// &lt;WHEREstring&gt;" only when that string is non-empty. It returns the first column of
        /// the first row as text. A DB NULL value becomes "". When no row matches, ToString is
        /// called on ExecuteScalar's null result and throws, and the empty catch turns that, like
        /// every other error, into "".
        /// </summary>
        public string GetValue(string ValueFieldName, String TableName, string WHEREstring, SqlConnection DBConnection)
        {
            string Result = "";
            try
            {
                SqlCommand command;
                if (WHEREstring != "")
                {
                    command = new SqlCommand("SELECT  " + ValueFieldName + " FROM " + TableName + " WHERE " + WHEREstring, DBConnection);
                }
                else
                {
                    command = new SqlCommand("SELECT  " + ValueFieldName + " FROM " + TableName, DBConnection);
                }
                object status = command.ExecuteScalar().ToString();
                if (status == null)
                {
                    return Result;
                }
                Result = status.ToString();
            }
            catch
            {
            }
            return Result;
        }
        /// <summary>
        /// SQL Server Compact twin of the GetValue above, with the same query building and the same
        /// empty-string result on any error.
        /// </summary>
        public string GetValue(string ValueFieldName, String TableName, string WHEREstring, SqlCeConnection DBConnection)
        {
            string Result = "";
            try
            {
                SqlCeCommand command;
                if (WHEREstring != "")
                {
                    command = new SqlCeCommand("SELECT  " + ValueFieldName + " FROM " + TableName + " WHERE " + WHEREstring, DBConnection);
                }
                else
                {
                    command = new SqlCeCommand("SELECT  " + ValueFieldName + " FROM " + TableName, DBConnection);
                }
                object status = command.ExecuteScalar().ToString();
                if (status == null)
                {
                    return Result;
                }
                Result = status.ToString();
            }
            catch
            {
            }
            return Result;
        }
        /// <summary>
        /// Reads the first column of the first row as bytes. GetBytes with a null buffer returns
        /// the field length, for example 2048 for a 2048-byte image, and the array is sized from
        /// that length before the copy. A missing row or a DB NULL value makes GetBytes throw
        /// inside the try, and null is returned.
        /// </summary>
        public byte[] GetValueBinary(string ValueFieldName, String TableName, string WHEREstring, SqlConnection DBConnection)
        {
            // The reader runs on this second connection, so the caller's connection never holds an
            // open reader.
            SqlConnection DBConnection2 = new SqlConnection();
            DBConnection2.ConnectionString = DBConnection.ConnectionString;
            DBConnection2.Open();
            SqlCommand command;
            if (WHEREstring != "")
            {
                command = new SqlCommand("SELECT  " + ValueFieldName + " FROM " + TableName + " WHERE " + WHEREstring, DBConnection2);
            }
            else
            {
                command = new SqlCommand("SELECT  " + ValueFieldName + " FROM " + TableName, DBConnection2);
            }
            SqlDataReader reader = command.ExecuteReader();
            reader.Read();
            byte[] retval;
            try
            {
                long nBytes = reader.GetBytes(0, 0, null, 0, 0);
                retval = new byte[nBytes];
                reader.GetBytes(0, 0, retval, 0, (int)nBytes);
            }
            catch
            {
                DBConnection2.Close();
                return null;
            }
            DBConnection2.Close();
            return retval;
        }
        /// <summary>
        /// SQL Server Compact twin of the binary read above, with the same two-step GetBytes sizing
        /// and a null result when the read fails.
        /// </summary>
        public byte[] GetValueBinary(string ValueFieldName, String TableName, string WHEREstring, SqlCeConnection DBConnection)
        {
            SqlCeConnection DBConnection2 = new SqlCeConnection();
            DBConnection2.ConnectionString = DBConnection.ConnectionString;
            DBConnection2.Open();
            SqlCeCommand command;
            if (WHEREstring != "")
            {
                command = new SqlCeCommand("SELECT  " + ValueFieldName + " FROM " + TableName + " WHERE " + WHEREstring, DBConnection2);
            }
            else
            {
                command = new SqlCeCommand("SELECT  " + ValueFieldName + " FROM " + TableName, DBConnection2);
            }
            SqlCeDataReader reader = command.ExecuteReader();
            reader.Read();
            byte[] retval;
            try
            {
                long nBytes = reader.GetBytes(0, 0, null, 0, 0);
                retval = new byte[nBytes];
                reader.GetBytes(0, 0, retval, 0, (int)nBytes);
            }
            catch
            {
                DBConnection2.Close();
                return null;
            }
            DBConnection2.Close();
            return retval;
        }

        /// <summary>
        /// Repeatedly searches from pos for the next invalid file-name character and appends each
        /// hit followed by a space. For "a:b?.txt" it returns false with InvalidChars ": ? ". An
        /// empty name returns true. A null name throws on IndexOfAny.
        /// </summary>
        public bool CheckInvalidFileNameChars(string FileName, out string InvalidChars)
        {
            InvalidChars = "";
            var pos = 0;
            while ((pos = FileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars(), pos)) != -1)
            {
                InvalidChars += FileName[pos] + " ";
                pos++;
            }
            if (InvalidChars == "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
