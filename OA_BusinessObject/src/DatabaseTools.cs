/*
 * Reads schema information (column lists and table names) from either a SQL Server CE connection
 * or a SQL Server connection, and returns it as DataTables. Each pair of dispatching overloads
 * picks the CE connection first. On failure the methods do not throw for the exceptions they
 * catch; they return the table built so far and write the error text to ErrorDescription.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace OA_BusinessObject
{
    public class DatabaseTools : IDisposable
    {
        /// <summary>
        /// Holds the text of the last caught error. Successful calls never clear it, so callers
        /// should reset it before a call if they check it afterwards.
        /// </summary>
        public string ErrorDescription = "";

        public DatabaseTools()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Nothing is released here; this is the override point for subclasses.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Uses the CE connection only when it is open, otherwise the SQL Server one when open, and
        /// returns null if neither is open.
        /// </summary>
        public DataTable DBTableColumnNames(string TableName, SqlCeConnection DBCeConnection, SqlConnection DBConnection)
        {
            if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
            {
                return DBTableColumnNames(TableName, DBCeConnection);
            }
            if (DBConnection != null && DBConnection.State == ConnectionState.Open)
            {
                return DBTableColumnNames(TableName, DBConnection);
            }
            return null;
        }

        /// <summary>
        /// The table name is trimmed and passed as a parameter. Any exception is caught and its
        /// message stored, and the table is returned empty or partly filled.
        /// </summary>
        public DataTable DBTableColumnNames(string TableName, SqlConnection DBConnection)
        {
            DataTable result = new DataTable();
            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter("SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName", DBConnection);
                adapter.SelectCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
                adapter.Fill(result);
            }
            catch (Exception ex)
            {
                ErrorDescription = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Only SqlCeException is caught here; other exceptions reach the caller.
        /// </summary>
        public DataTable DBTableColumnNames(string TableName, SqlCeConnection DBCeConnection)
        {
            DataTable result = new DataTable();
            try
            {
                SqlCeDataAdapter adapter = new SqlCeDataAdapter("SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName", DBCeConnection);
                adapter.SelectCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
                adapter.Fill(result);
            }
            catch (SqlCeException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    // Each error becomes a block such as "Index #0\nMessage: ...\nSource: ...\n",
                    // so two errors give two blocks.
                    ErrorDescription += "Index #" + i + "\nMessage: " + ex.Errors[i].Message + "\nSource: " + ex.Errors[i].Source + "\n";
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike DBTableColumnNames, this only checks for null and not for an open state. The CE
        /// connection still wins when both are given.
        /// </summary>
        public DataTable DBTableNames(SqlCeConnection DBCeConnection, SqlConnection DBConnection)
        {
            if (DBCeConnection != null)
            {
                return DBTableNames(DBCeConnection);
            }
            if (DBConnection != null)
            {
                return DBTableNames(DBConnection);
            }
            return null;
        }

        public DataTable DBTableNames(SqlConnection DBConnection)
        {
            DataTable result = new DataTable();
            try
            {
                // GetSchema returns the rows unsorted, so the DefaultView sort is turned into a
                // new sorted table by ToTable. InvalidOperationException, for example from a
                // closed connection, is caught separately from server errors.
                result = DBConnection.GetSchema("Tables");
                result.DefaultView.Sort = "[TABLE_NAME]";
                result = result.DefaultView.ToTable();
            }
            catch (SqlException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorDescription += "Index #" + i + "\nMessage: " + ex.Errors[i].Message + "\nLineNumber: " + ex.Errors[i].LineNumber + "\nSource: " + ex.Errors[i].Source + "\nProcedure: " + ex.Errors[i].Procedure + "\n";
                }
            }
            catch (InvalidOperationException ex)
            {
                ErrorDescription = ex.Message;
            }
            return result;
        }

        public DataTable DBTableNames(SqlCeConnection DBCeConnection)
        {
            SqlCeDataAdapter adapter;
            DataTable result = new DataTable();
            try
            {
                // CE reads INFORMATION_SCHEMA.TABLES directly and sorts by TABLE_NAME the same way
                // the SQL Server overload does.
                adapter = new SqlCeDataAdapter("SELECT * FROM INFORMATION_SCHEMA.TABLES", DBCeConnection);
                adapter.Fill(result);
                result.DefaultView.Sort = "[TABLE_NAME]";
                result = result.DefaultView.ToTable();
            }
            catch (SqlCeException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorDescription += "Index #" + i + "\nMessage: " + ex.Errors[i].Message + "\nSource: " + ex.Errors[i].Source + "\n";
                }
            }
            return result;
        }
    }
}
