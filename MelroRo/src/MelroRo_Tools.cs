using System;
using System.Collections.Generic;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace MelroRo
{
    /// <summary>
    /// Holds no connection of its own: every database method takes its connection, and for DDL its
    /// transaction, from the caller. The only state kept between calls is ErrorDescription, News
    /// and the three helper objects created with the instance.
    /// </summary>
    public class MelroRo_Tools : IDisposable
    {
        #region Dispose

        public void Dispose()
        {
            // Passes true so the protected overload releases the helper objects, then calls
            // SuppressFinalize so the object is not queued for finalization afterwards.
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Disposes the shared helpers; News is released only on explicit disposal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                // After this the instance can no longer translate, run application SQL or check
                // the license, because every method that does so goes through one of these three
                // helpers.
                MyVELVETRO_Tools.Dispose();
                MyTools.Dispose();
                MyDORVOTRO_Tools.Dispose();
                this.News = null;
            }
        }//Dispose

        #endregion

        #region DB functions

        /// <summary>
        /// Reads the table list through GetSchema("Tables"), which needs the connection to be open
        /// already, unlike the adapter-based methods below.
        /// </summary>
        public System.Data.DataTable DBTableNames(System.Data.SqlClient.SqlConnection DBConnection)
        {
            DataTable dt = new DataTable();

            try
            {
                dt = DBConnection.GetSchema("Tables");
                // Sorting the DefaultView and copying it with ToTable gives a new table whose rows
                // are physically in TABLE_NAME order. Callers that walk Rows by index therefore
                // see alphabetical order, not only a bound view that happens to be sorted.
                dt.DefaultView.Sort = "[TABLE_NAME]";
                dt = dt.DefaultView.ToTable();
            }
            catch (SqlException ex)
            {
                // The catch bodies in this region keep only the last error text and return
                // whatever dt holds, usually an empty table, so callers must check
                // ErrorDescription.
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    // Each SqlError becomes one block. With two errors the text reads "Index #0
                    // ... Index #1 ...". This first catch also adds LineNumber and Procedure,
                    // which the later catches leave out.
                    ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message     
                                      + "\nLineNumber: " + ex.Errors[i].LineNumber
                                      + "\nSource: " + ex.Errors[i].Source
                                      + "\nProcedure: " + ex.Errors[i].Procedure + "\n";
                }
            }

            return dt;
        }//DBTableNames

        /// <summary>
        /// Queries INFORMATION_SCHEMA.TABLES through an adapter instead of GetSchema, then applies
        /// the same sort and copy, so both overloads return rows in TABLE_NAME order.
        /// </summary>
        public System.Data.DataTable DBTableNames(System.Data.SqlServerCe.SqlCeConnection DBCeConnection)
        {
            DataTable dt = new DataTable();
            SqlCeDataAdapter da;
            try
            {
               da = new SqlCeDataAdapter("SELECT * FROM INFORMATION_SCHEMA.TABLES", DBCeConnection);
               // Fill opens the connection itself when it is closed and closes it again
               // afterwards. An open connection is left open, so these adapter methods work in
               // either state.
               da.Fill(dt);
               dt.DefaultView.Sort = "[TABLE_NAME]";
               dt = dt.DefaultView.ToTable();
            }
            catch (SqlCeException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message
                                      + "\nSource: " + ex.Errors[i].Source + "\n";
                }
            }

            return dt;
        }//DBTableNames

        /// <summary>
        /// Each returned row describes one column of the table and carries every
        /// INFORMATION_SCHEMA.COLUMNS field. FillDBTableFieldDescription later reads DATA_TYPE, the
        /// length, precision and scale fields, IS_NULLABLE and COLUMN_DEFAULT from it. Only the
        /// table name is matched, not the schema.
        /// </summary>
        public System.Data.DataTable DBTableColumnNames(string TableName, System.Data.SqlClient.SqlConnection DBConnection)
        {
            DataTable dt = new DataTable();
            try
            {
                SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName", DBConnection);
                // The name is trimmed and sent as a parameter, so a grid value with trailing
                // spaces still matches the stored table name.
                da.SelectCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
                da.Fill(dt);
            }
            catch (Exception e)
            {
                // This overload catches every exception and keeps only its Message, instead of the
                // per-error blocks the SqlException catches build.
                ErrorDescription = e.Message;
            }
            return dt;
        }//DBTableColumnNames

        /// <summary>
        /// Compact rows also carry AUTOINC_INCREMENT, which FillDBCeFieldDescription uses to set
        /// its key flag.
        /// </summary>
        public System.Data.DataTable DBTableColumnNames(string TableName, System.Data.SqlServerCe.SqlCeConnection DBCeConnection)
        {
            DataTable dt = new DataTable();
            try
            {
                SqlCeDataAdapter da = new SqlCeDataAdapter("SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @TableName", DBCeConnection);
                da.SelectCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
                da.Fill(dt);
            }
            catch (SqlCeException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message
                                      + "\nSource: " + ex.Errors[i].Source + "\n";
                }
            }

            return dt;
        }//DBTableColumnNames

        /// <summary>
        /// Returns only the first primary-key column, whether or not it is an identity, and null
        /// when the table has none. Errors are shown in a message box instead of being stored in
        /// ErrorDescription.
        /// </summary>
        public System.String DBGetAutoIncColumn(string TableName, System.Data.SqlClient.SqlConnection DBConnection)
        {
            // The value starts as empty text, so an exception leaves "". A query with no row makes
            // ExecuteScalar return null instead. DBTableDependences tests the result with
            // IsNullOrEmpty, so it treats both cases alike.
            string result = "";
            SqlCommand oSqlCommand = new SqlCommand
               ("SELECT COLUMN_NAME "
                +" FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS C "
                +" JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS K "
                +" ON C.TABLE_NAME = K.TABLE_NAME "
                +" AND C.CONSTRAINT_CATALOG = K.CONSTRAINT_CATALOG "
                +" AND C.CONSTRAINT_SCHEMA = K.CONSTRAINT_SCHEMA "
                +" AND C.CONSTRAINT_NAME = K.CONSTRAINT_NAME "
                +" WHERE CONSTRAINT_TYPE='PRIMARY KEY' AND K.TABLE_NAME=@TableName", DBConnection);
            oSqlCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
            try
            {
                // A command, unlike an adapter, does not open the connection. A closed connection
                // therefore throws here and ends in the message-box catch.
                result = (string)oSqlCommand.ExecuteScalar();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return result;
        }

        /// <summary>
        /// INFORMATION_SCHEMA.INDEXES has one row per indexed column, with PRIMARY_KEY set on rows
        /// of the key index. The first such row gives the column returned.
        /// </summary>
        public System.String DBGetAutoIncColumn(string TableName, System.Data.SqlServerCe.SqlCeConnection DBCeConnection)
        {
            string result = "";
            SqlCeCommand oSqlCommand = new SqlCeCommand
                ("SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.INDEXES WHERE PRIMARY_KEY = 1 AND TABLE_NAME = @TableName", DBCeConnection);
            oSqlCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
            try
            {
                result = (string)oSqlCommand.ExecuteScalar();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return result;
        }

        /// <summary>
        /// There is no constraint type filter here, so rows for foreign key, unique and check
        /// constraints come back as well, each with its CONSTRAINT_TYPE. DetectPrimaryKey relies on
        /// that column to pick out the key. Columns present in both views, such as TABLE_NAME, come
        /// back twice, and Fill names the second copy with a numeric suffix.
        /// </summary>
        public System.Data.DataTable DBTablePK(string TableName, System.Data.SqlClient.SqlConnection DBConnection)
        {
            DataTable dt = new DataTable();
            try
            {
                 SqlDataAdapter da = new SqlDataAdapter(
                   "SELECT *"
                 + " FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS C "
                 + " JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS K "
                 + " ON C.TABLE_NAME = K.TABLE_NAME "
                 + " AND C.CONSTRAINT_CATALOG = K.CONSTRAINT_CATALOG "
                 + " AND C.CONSTRAINT_SCHEMA = K.CONSTRAINT_SCHEMA "
                 + " AND C.CONSTRAINT_NAME = K.CONSTRAINT_NAME "
                 + " WHERE K.TABLE_NAME=@TableName", DBConnection);
                 da.SelectCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
                 da.Fill(dt);
            }
            catch (SqlException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message
                                      + "\nSource: " + ex.Errors[i].Source + "\n";
                }
            }
            return dt;
        }//DBTablePK

        /// <summary>
        /// Returns only INDEX_NAME and COLUMN_NAME, with no CONSTRAINT_TYPE column, so this result
        /// has a different shape from the server overload.
        /// </summary>
        public System.Data.DataTable DBTablePK(string TableName, System.Data.SqlServerCe.SqlCeConnection DBCeConnection)
        {
            DataTable dt = new DataTable();
            try
            {
                 SqlCeDataAdapter da = new SqlCeDataAdapter(
                   "SELECT INDEX_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.INDEXES "
                 + "WHERE PRIMARY_KEY = 1 AND TABLE_NAME = @TableName", DBCeConnection);
                 da.SelectCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
                 da.Fill(dt);
            }
            catch (SqlCeException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message
                                      + "\nSource: " + ex.Errors[i].Source + "\n";
                }
            }
            return dt;
        }//DBTablePK

        /// <summary>
        /// Reads the foreign keys this table holds from the sys catalog views, one row per key
        /// column, with names resolved by OBJECT_NAME and COL_NAME. FillDBTableReferences reads
        /// exactly these five aliases. OBJECT_NAME carries no schema, so a same-named table in any
        /// schema matches.
        /// </summary>
        public System.Data.DataTable DBTableReferences(string TableName, System.Data.SqlClient.SqlConnection DBConnection)
        {
            DataTable dt = new DataTable();
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(
                    "SELECT"
                  + "    f.name AS ForeignKey,"
                  + "    OBJECT_NAME(f.parent_object_id) AS TableName,"
                  + "    COL_NAME(fc.parent_object_id, fc.parent_column_id) AS ColumnName,"
                  + "    OBJECT_NAME (f.referenced_object_id) AS ReferenceTableName, "
                  + "    COL_NAME(fc.referenced_object_id, fc.referenced_column_id) AS ReferenceColumnName"
                  + " FROM "
                  + "    sys.foreign_keys AS f"
                  + " INNER JOIN"
                  + "    sys.foreign_key_columns AS fc"
                  + "       ON f.OBJECT_ID = fc.constraint_object_id"
                  + " WHERE OBJECT_NAME(f.parent_object_id)=@TableName", DBConnection);
                da.SelectCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
                da.Fill(dt);
            }
            catch (SqlException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message
                                      + "\nSource: " + ex.Errors[i].Source + "\n";
                }
            }
            return dt;
        }//DBTableReferences

        /// <summary>
        /// Joins each referential constraint to its own key columns (alias FK) and to the columns
        /// of the unique key it points at (alias PK). It then filters on the referencing table's
        /// name, so the rows are the keys this table holds. FillDBCeTableReferences reads the PK_,
        /// FK_ and CONSTRAINT_NAME aliases.
        /// </summary>
        public System.Data.DataTable DBTableReferences(string TableName, System.Data.SqlServerCe.SqlCeConnection DBCeConnection)
        {
            DataTable dt = new DataTable();
            try
            {
                  SqlCeDataAdapter da = new SqlCeDataAdapter(
                  "SELECT C.CONSTRAINT_NAME "
                 +" ,PK.TABLE_NAME AS PK_TABLE_NAME "
                 +" , PK.COLUMN_NAME AS PK_COLUMN_NAME "
                 +" , FK.TABLE_NAME AS FK_TABLE_NAME "
                 +" , FK.COLUMN_NAME AS FK_COLUMN_NAME " 
                 +" FROM "
                 +" Information_Schema.REFERENTIAL_CONSTRAINTS C "
                 +" JOIN Information_Schema.KEY_COLUMN_USAGE PK " 
                 +" ON PK.CONSTRAINT_NAME = C.UNIQUE_CONSTRAINT_NAME " 
                 +" JOIN Information_Schema.KEY_COLUMN_USAGE FK "
                 +" ON FK.CONSTRAINT_NAME = C.CONSTRAINT_NAME "
                 +"  WHERE CONSTRAINT_TABLE_NAME = @TableName", DBCeConnection);
                 da.SelectCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
                 da.Fill(dt);
            }
            catch (SqlCeException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message
                                      + "\nSource: " + ex.Errors[i].Source + "\n";
                }
            }
            return dt;
        }//DBTableReferences

        /// <summary>
        /// Joins the catalog views to get one row per indexed column, leaving out the primary key
        /// index.
        /// </summary>
        public System.Data.DataTable DBTableIndexes(string TableName, System.Data.SqlClient.SqlConnection DBConnection)
        {
            DataTable dt = new DataTable();
            try
            {
                // The comma joins are linked in the WHERE clause by object_id, index_id and
                // column_id, giving one row per index column. The text 'false' in the filter
                // converts to the bit 0 on the server. Ordering by index name and key_ordinal
                // gives the grouped, column-ordered rows FillDBTableIndexes expects.
                SqlDataAdapter da = new SqlDataAdapter(
                    "SELECT sys.tables.object_id, sys.tables.name as table_name, sys.columns.name as column_name,"
                 +" sys.indexes.name as index_name,sys.indexes.is_unique, sys.indexes.is_primary_key,sys.index_columns.is_descending_key"
                 + " FROM"
                 + " sys.tables,"
                 + " sys.indexes,"
                 + " sys.index_columns,"
                 + " sys.columns"
                 + " WHERE"
                 + " (sys.tables.object_id = sys.indexes.object_id AND sys.tables.object_id = sys.index_columns.object_id AND sys.tables.object_id = sys.columns.object_id AND sys.indexes.index_id = sys.index_columns.index_id AND sys.index_columns.column_id = sys.columns.column_id) "
                 + " AND sys.indexes.is_primary_key='false' AND sys.tables.name = @TableName"
                 + " ORDER BY sys.indexes.name, sys.index_columns.key_ordinal", DBConnection);
                da.SelectCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
                da.Fill(dt);
            }
            catch (SqlException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message
                                      + "\nSource: " + ex.Errors[i].Source + "\n";
                }
            }
            return dt;
        }//DBTableIndexes

        public System.Data.DataTable DBTableIndexes(string TableName, System.Data.SqlServerCe.SqlCeConnection DBCeConnection)
        {
            DataTable dt = new DataTable();
            try
            {
                // SELECT * brings the COLLATION and UNIQUE fields that FillDBCeTableIndexes turns
                // into " DESC" markers and the Unique flag. The ORDER BY keeps each index's rows
                // together in column order.
                SqlCeDataAdapter da = new SqlCeDataAdapter(
                    "SELECT * FROM INFORMATION_SCHEMA.INDEXES "
                 + " WHERE PRIMARY_KEY = 'FALSE' AND TABLE_NAME = @TableName ORDER BY INDEX_NAME,ORDINAL_POSITION ", DBCeConnection);
                da.SelectCommand.Parameters.AddWithValue("@TableName", TableName.Trim());
                da.Fill(dt);
            }
            catch (SqlCeException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message
                                      + "\nSource: " + ex.Errors[i].Source + "\n";
                }
            }
            return dt;
        }//DBTableIndexes

        public System.Data.DataTable DBDataTypes(System.Data.SqlClient.SqlConnection DBConnection)
        {
            DataTable dt = new DataTable();
            try
            {
                 // sys.types gives one row per type with name, max_length and precision, which
                 // GetDB_FieldLength looks up by name. User-defined types appear alongside the
                 // built-in ones.
                 SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM SYS.TYPES", DBConnection);
                 da.Fill(dt);
            }
            catch (SqlException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message
                                      + "\nSource: " + ex.Errors[i].Source + "\n";
                }
            }
            return dt;
        }//DBDataTypes

        public System.Data.DataTable DBDataTypes(System.Data.SqlServerCe.SqlCeConnection DBCeConnection)
        {
            DataTable dt = new DataTable();
            try
            {
                 // PROVIDER_TYPES supplies TYPE_NAME, CREATE_PARAMS and COLUMN_SIZE, the three
                 // fields GetDBCeFieldLength reads.
                 SqlCeDataAdapter da = new SqlCeDataAdapter("SELECT * FROM INFORMATION_SCHEMA.PROVIDER_TYPES ", DBCeConnection);
                 da.Fill(dt);
            }
            catch (SqlCeException ex)
            {
                ErrorDescription = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message
                                      + "\nSource: " + ex.Errors[i].Source + "\n";
                }
            }
            return dt;
        }//DBDataTypes

        /// <summary>
        /// Lists foreign keys whose referenced column has the same name as this table's key column.
        /// The match is by column name only, so same-named columns in other tables also match.
        /// Returns an empty table when no key is found.
        /// </summary>
        public System.Data.DataTable DBTableDependences(string TableName, System.Data.SqlClient.SqlConnection DBConnection)
        {
            DataTable dt = new DataTable();
            // The key column name is the only link to this table. When DBGetAutoIncColumn fails,
            // it has already shown a message box and returns empty text, so this method then
            // returns an empty table without setting ErrorDescription.
            string AutoIncColumn = DBGetAutoIncColumn(TableName, DBConnection);
            if (!string.IsNullOrEmpty(AutoIncColumn))
            {
                try
                {
                    // Uses the same column list and aliases as the server DBTableReferences, so
                    // FillDBTableReferences can also load this result into a References grid.
                    SqlDataAdapter da = new SqlDataAdapter(
                        "SELECT"
                      + "    f.name AS ForeignKey,"
                      + "    OBJECT_NAME(f.parent_object_id) AS TableName,"
                      + "    COL_NAME(fc.parent_object_id, fc.parent_column_id) AS ColumnName,"
                      + "    OBJECT_NAME (f.referenced_object_id) AS ReferenceTableName, "
                      + "    COL_NAME(fc.referenced_object_id, fc.referenced_column_id) AS ReferenceColumnName"
                      + " FROM "
                      + "    sys.foreign_keys AS f"
                      + " INNER JOIN"
                      + "    sys.foreign_key_columns AS fc"
                      + "       ON f.OBJECT_ID = fc.constraint_object_id"
                      + " WHERE COL_NAME(fc.referenced_object_id, fc.referenced_column_id)=@ColumnName", DBConnection);
                    da.SelectCommand.Parameters.AddWithValue("@ColumnName", AutoIncColumn);
                    da.Fill(dt);
                }
                catch (SqlException ex)
                {
                    ErrorDescription = "";
                    for (int i = 0; i < ex.Errors.Count; i++)
                    {
                        ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message
                                          + "\nSource: " + ex.Errors[i].Source + "\n";
                    }
                }
            }

            return dt;
        }//System.Data.DataTable DBTableDependences()

        /// <summary>
        /// Here the match is on the referencing column's name, not on the referenced column as in
        /// the server overload.
        /// </summary>
        public System.Data.DataTable DBTableDependences(string TableName, System.Data.SqlServerCe.SqlCeConnection DBCeConnection)
        {
            DataTable dt = new DataTable();
            // Example: for a table whose key column is CustomerID, every constraint whose own
            // referencing column is named CustomerID is listed, whichever table holds it and
            // whichever table it points at.
            string AutoIncColumn = DBGetAutoIncColumn(TableName, DBCeConnection);
            if (!string.IsNullOrEmpty(AutoIncColumn))
            {
                try
                {
                    // Uses the same aliases as the compact DBTableReferences, so
                    // FillDBCeTableReferences can read this result too.
                    SqlCeDataAdapter da = new SqlCeDataAdapter(
                      "SELECT C.CONSTRAINT_NAME "
                     + " ,PK.TABLE_NAME AS PK_TABLE_NAME "
                     + " , PK.COLUMN_NAME AS PK_COLUMN_NAME "
                     + " , FK.TABLE_NAME AS FK_TABLE_NAME "
                     + " , FK.COLUMN_NAME AS FK_COLUMN_NAME "
                     + " FROM "
                     + " Information_Schema.REFERENTIAL_CONSTRAINTS C "
                     + " JOIN Information_Schema.KEY_COLUMN_USAGE PK "
                     + " ON PK.CONSTRAINT_NAME = C.UNIQUE_CONSTRAINT_NAME "
                     + " JOIN Information_Schema.KEY_COLUMN_USAGE FK "
                     + " ON FK.CONSTRAINT_NAME = C.CONSTRAINT_NAME "
                     + "  WHERE FK.COLUMN_NAME = @ColumnName", DBCeConnection);
                     // The key column name is trimmed here, while the server overload passes it as
                     // DBGetAutoIncColumn returned it.
                     da.SelectCommand.Parameters.AddWithValue("@ColumnName", AutoIncColumn.Trim());
                     da.Fill(dt);
                }
                catch (SqlCeException ex)
                {
                    ErrorDescription = "";
                    for (int i = 0; i < ex.Errors.Count; i++)
                    {
                        ErrorDescription += "Index #" + i + "\n" + "Message: " + ex.Errors[i].Message
                                          + "\nSource: " + ex.Errors[i].Source + "\n";
                    }
                }
            }

            return dt;
        }//System.Data.DataTable DBTableDependences()

        /// <summary>
        /// The ref methods below add columns only to an empty table, so calling one twice does not
        /// duplicate the layout. Fill methods rely on this column order when adding rows.
        /// </summary>
        public void CreateTableForFieldDescr(ref DataTable FieldDescription)
        {
            if (FieldDescription.Columns.Count != 0) return;
            // The first seven columns hold the editable target definition and the last seven hold
            // the values as read, in the same order. Both Fill methods write each value twice, so
            // the two halves start out equal, and only the first half is read when DDL is built.
            FieldDescription.Columns.Add("Column name", typeof(string));
            FieldDescription.Columns.Add("Data type", typeof(string));
            FieldDescription.Columns.Add("Length", typeof(int));
            FieldDescription.Columns.Add("Scale", typeof(int));
            FieldDescription.Columns.Add("Allow null", typeof(bool));
            FieldDescription.Columns.Add("Primary key", typeof(bool));
            FieldDescription.Columns.Add("Default value", typeof(string));

            FieldDescription.Columns.Add("Source Column Name", typeof(string));
            FieldDescription.Columns.Add("Source Data Type", typeof(string));
            FieldDescription.Columns.Add("Source Length", typeof(int));
            FieldDescription.Columns.Add("Source Scale", typeof(int));
            FieldDescription.Columns.Add("Source Allow Nulls", typeof(bool));
            FieldDescription.Columns.Add("Source Primary Key", typeof(bool));
            FieldDescription.Columns.Add("Source Default value", typeof(string));
        }//CreateTableForFieldDescr

        public void CreateTableForReferences(ref DataTable References)
        {
            if (References.Columns.Count != 0) return;
            // Fill methods add four values by position: referenced table, this table's column,
            // constraint name, and referenced column. AddForeignKey later reads the first three by
            // these names.
            References.Columns.Add("Related table", typeof(string));
            References.Columns.Add("Related column", typeof(string));
            References.Columns.Add("Key name", typeof(string));
            References.Columns.Add("Related table Autoincrement field",typeof(string));
        }

        public void CreateTableForIndexes(ref DataTable Indexes)
        {
            if (Indexes.Columns.Count != 0) return;
            // Columns holds the whole key list as one text, such as "Code, Date DESC", which
            // AddIndex pastes into CREATE INDEX as it stands.
            Indexes.Columns.Add("Index name", typeof(string));
            Indexes.Columns.Add("Unique", typeof(bool));
            Indexes.Columns.Add("Columns", typeof(string));
        }//CreateTableForIndexes

        /// <summary>
        /// Turns compact INFORMATION_SCHEMA.COLUMNS rows into the 14-column layout from
        /// CreateTableForFieldDescr, copying each value into the matching "Source" column as well.
        /// Length, precision and scale are read only for types that take size parameters.
        /// </summary>
        public void FillDBCeFieldDescription(ref DataTable FieldDescription, System.Data.DataTable DBF_FieldDescription, System.Data.DataTable DBF_DataTypes)
        {
            try
            {
                // Clear drops earlier rows but keeps the layout. CreateTableForFieldDescr must
                // have run first; otherwise Rows.Add gets fourteen values for fewer columns,
                // throws, and the empty catch hides it.
                FieldDescription.Clear();
                int FieldLength;
                int Scale;
                string DataType;
                string ColumnName;
                bool AllowNulls;
                bool PrimaryKey;
                string DefaultValue;

                for (int i = 0; i < DBF_FieldDescription.Rows.Count; i++)
                {
                    // The variables are declared outside the loop, so they are reset for every
                    // row. Otherwise a column with no size would inherit the previous column's
                    // length, scale or flags.
                    FieldLength = 0;
                    Scale = 0;
                    AllowNulls = false;
                    PrimaryKey = false;
                    DataType = DBF_FieldDescription.Rows[i]["DATA_TYPE"].ToString();

                    // Example: a column of a sized character type with CHARACTER_MAXIMUM_LENGTH 50
                    // gets FieldLength 50. A column whose type has empty CREATE_PARAMS keeps 0
                    // even if NUMERIC_PRECISION is filled, because GetDBCeFieldLength returns 0
                    // for it.
                    if (DBF_FieldDescription.Rows[i]["CHARACTER_MAXIMUM_LENGTH"].ToString() != "" && GetDBCeFieldLength(DataType, DBF_DataTypes) != 0) FieldLength = int.Parse(DBF_FieldDescription.Rows[i]["CHARACTER_MAXIMUM_LENGTH"].ToString());
                    // Precision is read after the character length, so a row with both filled
                    // keeps the precision.
                    if (DBF_FieldDescription.Rows[i]["NUMERIC_PRECISION"].ToString() != "" && GetDBCeFieldLength(DataType, DBF_DataTypes) != 0) FieldLength = int.Parse(DBF_FieldDescription.Rows[i]["NUMERIC_PRECISION"].ToString());
                    if (DBF_FieldDescription.Rows[i]["NUMERIC_SCALE"].ToString() != "" && GetDBCeFieldLength(DataType, DBF_DataTypes) != 0) Scale = int.Parse(DBF_FieldDescription.Rows[i]["NUMERIC_SCALE"].ToString());

                    ColumnName = DBF_FieldDescription.Rows[i]["COLUMN_NAME"].ToString();
                    // Any other IS_NULLABLE text, including empty, leaves AllowNulls false, and
                    // the column is later written as NOT NULL.
                    if (DBF_FieldDescription.Rows[i]["IS_NULLABLE"].ToString() == "YES") AllowNulls = true;
                    // Any column with an increment of 1 is marked as the primary key, so a table
                    // may show several or none regardless of its real key.
                    if (DBF_FieldDescription.Rows[i]["AUTOINC_INCREMENT"].ToString() == "1") PrimaryKey = true;
                    // A column with no default holds DBNull, which converts to "".
                    // AddColumnDescrition then writes no DEFAULT clause for it; any other text is
                    // written after DEFAULT unchanged.
                    DefaultValue = DBF_FieldDescription.Rows[i]["COLUMN_DEFAULT"].ToString();
                    // Fourteen values in CreateTableForFieldDescr's order: the target half
                    // followed by the identical source half.
                    FieldDescription.Rows.Add(ColumnName, DataType, FieldLength, Scale, AllowNulls, PrimaryKey, DefaultValue, ColumnName, DataType, FieldLength, Scale, AllowNulls, PrimaryKey, DefaultValue);
                }
            }
            catch
            { }
        }//FillDBCeFieldDescription

        private int GetDBCeFieldLength(string FieldType, System.Data.DataTable DBCe_DataTypes)
        {
            // FindInDataTable matches TYPE_NAME with both sides trimmed, so a type name with
            // padding still finds its row.
            int row = FindInDataTable(DBCe_DataTypes, "TYPE_NAME", FieldType);
            // A non-empty CREATE_PARAMS marks a type that takes a size in its declaration.
            // COLUMN_SIZE is then returned, but callers only test it against zero and take the
            // real size from the column row.
            if (DBCe_DataTypes.Rows[row]["CREATE_PARAMS"].ToString() != "")
            {
                return int.Parse(DBCe_DataTypes.Rows[row]["COLUMN_SIZE"].ToString());
            }
            // Returns 0 for types whose CREATE_PARAMS is empty, so callers leave their length and
            // scale at 0 and no size is written for those types. An unknown type name gives row -1
            // and throws, which the caller's empty catch swallows, silently truncating the field
            // list.
            return 0;
        }//GetDBCeFieldLength

        /// <summary>
        /// Rows must arrive grouped by INDEX_NAME and in column order, as the compact
        /// DBTableIndexes query sorts them; each change of name flushes the previous index as one
        /// row with comma-separated columns. Example: rows (IX_A, Code), (IX_A, Date, COLLATION 2)
        /// give "Code, Date DESC".
        /// </summary>
        public void FillDBCeTableIndexes(ref DataTable Indexes, System.Data.DataTable DBF_Indexes)
        {
            // Clearing first makes the method repeatable on the same grid. The three accumulators
            // below carry one index across consecutive rows until its name changes.
            Indexes.Clear();
            string IndexName = "";
            string columns = "";
            bool Unique = false;

            //collect indexes from DBF_Indexes
            for (int i = 0; i < DBF_Indexes.Rows.Count; i++)
            {
                if (IndexName != DBF_Indexes.Rows[i]["INDEX_NAME"].ToString())
                {
                    // Skipped on the very first row, when no index has been started yet and
                    // IndexName is still empty.
                    if (IndexName != "") Indexes.Rows.Add(IndexName, Unique, columns);
                    columns = "";
                    Unique = false;
                }

                // The separator goes before every column except the first of each index, so the
                // text never starts or ends with a comma.
                if (columns != "") columns += ", ";
                columns += DBF_Indexes.Rows[i]["COLUMN_NAME"].ToString();
                // The compact schema reports descending columns with COLLATION 2.
                columns += DBF_Indexes.Rows[i]["COLLATION"].ToString() == "2" ? " DESC" : "";

                // IndexName is updated after the column is appended, so the test at the top of the
                // next row still compares against the index being built.
                IndexName = DBF_Indexes.Rows[i]["INDEX_NAME"].ToString();
                // Unique is taken from the last row of each index, so every row of one index is
                // expected to carry the same value. bool.Parse needs the text True or False; a
                // DBNull UNIQUE gives "" and throws out of the method, because there is no catch
                // here.
                Unique = bool.Parse(DBF_Indexes.Rows[i]["UNIQUE"].ToString());
            }
            // Flushes the last index, which the name-change test inside the loop never reaches.
            if (IndexName != "") Indexes.Rows.Add(IndexName, Unique, columns);            

        }//FillDBCeTableIndexes

        /// <summary>
        /// Creates one index per distinct name, sorted by name, and stops at the first failed
        /// command with ErrorDescription set. Names and columns are put into the SQL as they stand,
        /// without brackets.
        /// </summary>
        public bool AddIndex(string TableName, System.Data.DataTable Indexes, System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans)
        {
            // An empty filter selects all current rows, so rows deleted in the grid are left out.
            // The sort name is bracketed because it contains a space.
            DataRow[] Rows = Indexes.Select("", "[Index name]");
            string IndexName = "";
            for (int i = 0; i < Rows.Length; i++)
            {
                // Sorting puts repeated names next to each other, so comparing with the previous
                // name is enough to create each index once. Later rows with the same name are
                // ignored.
                if (IndexName != Rows[i]["Index name"].ToString())
                {
                    IndexName = Rows[i]["Index name"].ToString();
                    string UniqueStr = "";
                    // The column is typed bool, so ToString yields "True" for a checked row. A
                    // DBNull cell gives "" and a plain index.
                    if (Rows[i]["Unique"].ToString() == "True") UniqueStr = "UNIQUE";
                    // Example: row IX_Code, Unique true, Columns "Code, Date DESC" on table Items
                    // gives "CREATE UNIQUE INDEX IX_Code ON Items (Code, Date DESC)". A non-unique
                    // row leaves two spaces after CREATE, which the server accepts.
                    string CommandText = "CREATE " + UniqueStr + " INDEX " + Rows[i]["Index name"].ToString() + " ON " + TableName.Trim() +
                                       " (" + Rows[i]["Columns"].ToString() + ")";
                    // The first failure returns at once. Indexes already created remain unless the
                    // caller rolls back oTrans.
                    if (!RunSQLCommand(CommandText, DBConnection, oTrans)) return false;
                }
            }
            return true;
        }//AddIndex

        /// <summary>
        /// One constraint per distinct key name. For a multi-column key, only the first row's
        /// column is used.
        /// </summary>
        public bool AddForeignKey(string TableName, System.Data.DataTable References, System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans)
        {
            // Sorting by key name puts the rows of one constraint next to each other. The
            // comparisons trim both sides, so names that differ only in outer spaces count as the
            // same key.
            DataRow[] Rows = References.Select("", "[Key name]");
            string IndexName = "";
            for (int i = 0; i < Rows.Length; i++)
            {
                if (IndexName.Trim() != Rows[i]["Key name"].ToString().Trim())
                {
                    IndexName = Rows[i]["Key name"].ToString().Trim();
                    // Example: table Items, key FK_Items_Group, related column GroupID and related
                    // table ItemGroup give "ALTER TABLE [Items] ADD CONSTRAINT [FK_Items_Group]
                    // FOREIGN KEY([GroupID]) REFERENCES [ItemGroup ] ". No column list follows
                    // REFERENCES, so the server ties the key to the referenced table's primary
                    // key.
                    string CommandText = "ALTER TABLE [" + TableName + "]" + " ADD CONSTRAINT " + "[" + Rows[i]["Key name"].ToString().Trim() + "] " +
                                       "FOREIGN KEY" + "([" + Rows[i]["Related column"].ToString().Trim() + "]) " + "REFERENCES [" + Rows[i]["Related table"].ToString().Trim() + " ] ";
                    if (!RunSQLCommand(CommandText, DBConnection, oTrans)) return false;
                }
            }
            return true;
        }//AddFK

        public void FillDBCeTableReferences(ref DataTable References, System.Data.DataTable DBF_References)
        {
            References.Clear();
            for (int i = 0; i < DBF_References.Rows.Count; i++)
            {
                // Maps the compact aliases into the four-column layout: PK_TABLE_NAME to Related
                // table, FK_COLUMN_NAME to Related column, CONSTRAINT_NAME to Key name, and
                // PK_COLUMN_NAME to the autoincrement field column.
                References.Rows.Add(
                    DBF_References.Rows[i]["PK_TABLE_NAME"].ToString(),
                    DBF_References.Rows[i]["FK_COLUMN_NAME"].ToString(),
                    DBF_References.Rows[i]["CONSTRAINT_NAME"].ToString(),
                    DBF_References.Rows[i]["PK_COLUMN_NAME"].ToString());
            }
        }

        /// <summary>
        /// Server counterpart of FillDBCeFieldDescription. Sizes go through GetDB_FieldLength, and
        /// the key flag comes from DBF_PK through DetectPrimaryKey. It does not clear
        /// FieldDescription first, so a second call appends another copy of every column; any
        /// exception, such as an unknown type name, ends the loop silently in the empty catch.
        /// </summary>
        public void FillDBTableFieldDescription(ref DataTable FieldDescription, System.Data.DataTable DBF_FieldDescription, System.Data.DataTable DBF_PK, System.Data.DataTable DBF_DataTypes)
        {
            try
            {
                int FieldLength;
                int Scale;
                string DataType;
                string ColumnName;
                bool AllowNulls;
                bool PrimaryKey = false;
                string DefaultValue;

                for (int i = 0; i < DBF_FieldDescription.Rows.Count; i++)
                {
                    FieldLength = 0;
                    Scale = 0;
                    AllowNulls = false;
                    PrimaryKey = false;
                    DataType = DBF_FieldDescription.Rows[i]["DATA_TYPE"].ToString();

                    // Example: an nvarchar(max) column reports CHARACTER_MAXIMUM_LENGTH -1.
                    // nvarchar is in GetDB_FieldLength's character list, so -1 is kept and
                    // AddColumnDescrition later writes it as (max).
                    if (DBF_FieldDescription.Rows[i]["CHARACTER_MAXIMUM_LENGTH"].ToString() != "" && GetDB_FieldLength(DataType, DBF_DataTypes) != 0) FieldLength = int.Parse(DBF_FieldDescription.Rows[i]["CHARACTER_MAXIMUM_LENGTH"].ToString());
                    // Example: decimal(18,2) has NUMERIC_PRECISION 18 and NUMERIC_SCALE 2, and
                    // decimal is in the precision list, so FieldLength becomes 18 and Scale 2. An
                    // int column also has a precision in this view, but int is in neither list, so
                    // it keeps 0 and gets no size.
                    if (DBF_FieldDescription.Rows[i]["NUMERIC_PRECISION"].ToString() != "" && GetDB_FieldLength(DataType, DBF_DataTypes) != 0) FieldLength = int.Parse(DBF_FieldDescription.Rows[i]["NUMERIC_PRECISION"].ToString());
                    if (DBF_FieldDescription.Rows[i]["NUMERIC_SCALE"].ToString() != "" && GetDB_FieldLength(DataType, DBF_DataTypes) != 0) Scale = int.Parse(DBF_FieldDescription.Rows[i]["NUMERIC_SCALE"].ToString());

                    ColumnName = DBF_FieldDescription.Rows[i]["COLUMN_NAME"].ToString();
                    if (DBF_FieldDescription.Rows[i]["IS_NULLABLE"].ToString() == "YES") AllowNulls = true;
                    // This needs DBF_PK to have COLUMN_NAME and CONSTRAINT_TYPE columns, as the
                    // server DBTablePK result does.
                    if (DetectPrimaryKey(ColumnName, DBF_PK)) PrimaryKey = true;
                    DefaultValue = DBF_FieldDescription.Rows[i]["COLUMN_DEFAULT"].ToString();
                    FieldDescription.Rows.Add(ColumnName ,DataType, FieldLength, Scale, AllowNulls, PrimaryKey, DefaultValue, ColumnName, DataType, FieldLength, Scale, AllowNulls, PrimaryKey, DefaultValue);
                }
            }
            catch
            { }
        }  //FillDBTableFieldDescription

        /// <summary>
        /// With an empty type table it falls back to fixed sizes: numeric 8, nvarchar 255, anything
        /// else 0.
        /// </summary>
        private int GetDB_FieldLength(string FieldType, System.Data.DataTable DBF_DataTypes)
        {
            if (DBF_DataTypes.Rows.Count == 0)
            {
                // The fixed values only matter as non-zero, because the caller still reads the
                // size from the column row. With no type rows, numeric(12,2) keeps 12 and 2, while
                // a decimal column gets no size.
                switch (FieldType)
                {
                    case "numeric":
                        return 8;
                    case "nvarchar":
                        return 255;
                    default:
                        return 0;
                }
            }

            //DB Type
            int row = FindInDataTable(DBF_DataTypes, "name", FieldType);
            // Only names spelled exactly as written here match; any other name returns 0 and gets
            // no size in the generated DDL.
            if (DBF_DataTypes.Rows[row]["name"].ToString() == "monay" ||
                DBF_DataTypes.Rows[row]["name"].ToString() == "decimal" ||
                DBF_DataTypes.Rows[row]["name"].ToString() == "numeric" ||
                DBF_DataTypes.Rows[row]["name"].ToString() == "smallmonay")
            {
                // The returned precision only has to be non-zero for the caller to copy the
                // column's own precision and scale.
                return int.Parse(DBF_DataTypes.Rows[row]["precision"].ToString());
            }
            if (DBF_DataTypes.Rows[row]["name"].ToString() == "char" ||
                DBF_DataTypes.Rows[row]["name"].ToString() == "varchar" ||
                DBF_DataTypes.Rows[row]["name"].ToString() == "nvarchar" ||
                DBF_DataTypes.Rows[row]["name"].ToString() == "nchar")
            {
                // max_length is the type's maximum in bytes from sys.types. Here too the caller
                // only tests it against zero.
                return int.Parse(DBF_DataTypes.Rows[row]["max_length"].ToString());
            }
            return 0;
        }//GetDB_FieldLength

        /// <summary>
        /// Only the first row for the column is checked, so a column that is listed first under
        /// another constraint type is not reported as a key.
        /// </summary>
        private bool DetectPrimaryKey(string COLUMN_NAME, System.Data.DataTable DBF_PK)
        {
            // FindInDataTable trims both sides, so names with padding still match. ToUpper below
            // makes the constraint type test case-insensitive.
            int row = FindInDataTable(DBF_PK, "COLUMN_NAME", COLUMN_NAME);
            if (row > -1)
            {
                if (DBF_PK.Rows[row]["CONSTRAINT_TYPE"].ToString().ToUpper() == "PRIMARY KEY")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Adds rows without clearing References first, so repeated calls append. Values follow
        /// CreateTableForReferences' order, with ReferenceColumnName going into the autoincrement
        /// field column.
        /// </summary>
        public void FillDBTableReferences(ref DataTable References, System.Data.DataTable DBF_References)
        {
            for (int i = 0; i < DBF_References.Rows.Count; i++)
            {
                    References.Rows.Add(
                        DBF_References.Rows[i]["ReferenceTableName"].ToString(),
                        DBF_References.Rows[i]["ColumnName"].ToString(),
                        DBF_References.Rows[i]["ForeignKey"].ToString(),
                        DBF_References.Rows[i]["ReferenceColumnName"].ToString());
                    
            }//for
        }//FillDBTableReferences

        /// <summary>
        /// Server counterpart of FillDBCeTableIndexes with the same grouping rule, but it does not
        /// clear Indexes first and depends on rows arriving grouped by index_name, as the server
        /// DBTableIndexes query sorts them.
        /// </summary>
        public void FillDBTableIndexes(ref DataTable Indexes, System.Data.DataTable DBF_Indexes)
        {
            string IndexName = "";
            string columns = "";
            bool Unique = false;

            //collect indexes from DBF_Indexes
            for (int i = 0; i < DBF_Indexes.Rows.Count; i++)
            {
                if (IndexName != DBF_Indexes.Rows[i]["index_name"].ToString())
                {
                    if (IndexName != "") Indexes.Rows.Add(IndexName, Unique, columns);
                    columns = "";
                    Unique = false;
                }

                if (columns != "") columns += ", ";
                columns += DBF_Indexes.Rows[i]["column_name"].ToString();
                // is_descending_key is a bit, which the adapter returns as a bool whose text is
                // "True", so descending columns get " DESC".
                columns += DBF_Indexes.Rows[i]["is_descending_key"].ToString() == "True" ? " DESC" : "";

                IndexName = DBF_Indexes.Rows[i]["index_name"].ToString();
                // is_unique is also a bit and converts to "True" or "False", which bool.Parse
                // accepts.
                Unique = bool.Parse(DBF_Indexes.Rows[i]["is_unique"].ToString());
            }
            // Adds the last index, which no later name change flushes, as in the compact version.
            if (IndexName != "") Indexes.Rows.Add(IndexName, Unique, columns);

        }  //FillDBTableIndexes

        /// <summary>
        /// Compares trimmed text and skips deleted rows. Returns the row index, -1 when nothing
        /// matches or the table is null, and also -1 when reading a row throws, for example when
        /// the field does not exist.
        /// </summary>
        public int FindInDataTable(System.Data.DataTable pDataTable, string FieldName, string FindWhat,int StartPosition = 0)
        {
            // StartPosition lets a caller resume after an earlier hit. A negative value makes
            // Rows[i] throw, which the catch turns into -1. A null FindWhat throws inside the try
            // as well and gives -1 once any row exists.
            if (pDataTable == null) return -1;
            for (int i = StartPosition; i < pDataTable.Rows.Count; i++)
            {
                try
                {
                    if (pDataTable.Rows[i].RowState != DataRowState.Deleted &&
                        pDataTable.Rows[i][FieldName].ToString().Trim() == FindWhat.Trim()) return i;
                }
                catch 
                { return -1;}
            }//for
            return -1;
        }//FindInDataTable

        /// <summary>
        /// Switching to single-user with ROLLBACK IMMEDIATE ends other sessions so the DROP is not
        /// blocked by open connections.
        /// </summary>
        public bool DropDatabase(string DataBaseName, System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans = null)
        {
            // USE master moves the session off the database being dropped, since a session cannot
            // drop the database it is using. oTrans defaults to null because the server does not
            // allow ALTER DATABASE or DROP DATABASE inside an explicit transaction. After success,
            // the connection's current database stays master.
            string CommandText = "USE master;" +
                                 "ALTER DATABASE [" + DataBaseName.Trim() + "] SET SINGLE_USER WITH ROLLBACK IMMEDIATE;" +
                                 "DROP DATABASE [" + DataBaseName.Trim() + "]";
            if (!RunSQLCommand(CommandText, DBConnection, oTrans)) return false;

            return true;
        }//DropDatabase

        /// <summary>
        /// Builds CREATE TABLE from the field description. Every primary key row gets
        /// IDENTITY(1,1), and the last one becomes the clustered key. With no rows the statement
        /// has no column list, and the server will reject it.
        /// </summary>
        public bool CreateDBTable(string TableName, System.Data.DataTable FieldDescription, System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans)
        {
            string pColumn = "";
            // The name is trimmed and placed under the dbo schema in brackets, while the PK_
            // constraint name below uses the name as passed.
            string CommandText = "CREATE TABLE [dbo].[" + TableName.Trim() + "]";

            if (FieldDescription.Rows.Count != 0)
            {
                CommandText += "(";
                for (int i = 0; i < FieldDescription.Rows.Count; i++)
                {
                    // The comma goes before every column except the first.
                    if (i > 0) CommandText += ",";
                    CommandText += AddColumnDescrition(i, true, FieldDescription);
                    // Example: rows ID int key NOT NULL and Name nvarchar(50) nullable give
                    // "CREATE TABLE [dbo].[T]([ID] [int]  NOT NULL IDENTITY(1,1),[Name] [nvarchar]
                    // (50) NULL, CONSTRAINT [PK_T] PRIMARY KEY CLUSTERED ([ID] ASC )  WITH (...)
                    // ON [PRIMARY]) ON [PRIMARY]".
                    if (bool.Parse(GetTableValue(i, "Primary key", true,FieldDescription)))
                    {
                        CommandText += " IDENTITY(1,1)";
                        pColumn = FieldDescription.Rows[i]["Column name"].ToString();
                    }
                }
                if (pColumn != "")
                {
                    
                    // The column list's closing parenthesis comes after the constraint here and in
                    // the else branch, so the list is closed exactly once either way.
                    CommandText = CommandText + ", CONSTRAINT [PK_" + TableName + "] "
                                 + "PRIMARY KEY CLUSTERED ([" + pColumn + "] ASC ) "
                                 + " WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) "
                                 + "ON [PRIMARY]) "
                                 + "ON [PRIMARY]";
                }
                else
                {
                    CommandText += ")";
                } //if
            } //if create

            if (!RunSQLCommand(CommandText, DBConnection, oTrans)) return false;

            return true;
        }//CreateDBTable

        /// <summary>
        /// Same column list without IDENTITY or a key, so data can be loaded first and the key
        /// added afterwards with CreateDBTablePrimaryKey.
        /// </summary>
        public bool CreateDBTableWithoutPK(string TableName, System.Data.DataTable FieldDescription, System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans)
        {
            string CommandText = "CREATE TABLE [dbo].[" + TableName.Trim() + "]";
            if (FieldDescription.Rows.Count != 0)
            {
                CommandText += "(";
                for (int i = 0; i < FieldDescription.Rows.Count; i++)
                {
                    if (i > 0) CommandText += ",";
                    // IsCreate is true here as well, so default values are still written into the
                    // column definitions.
                    CommandText += AddColumnDescrition(i, true, FieldDescription);
                }

                CommandText += ")";
            }

            if (!RunSQLCommand(CommandText, DBConnection, oTrans)) return false;

            return true;
        }//CreateDBTableWithoutPK

        /// <summary>
        /// Only the first row marked as a key is used. Nothing runs and true is returned when no
        /// row is marked.
        /// </summary>
        public bool CreateDBTablePrimaryKey(string TableName, System.Data.DataTable FieldDescription, System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans)
        {
            string pColumn = "";
            // IDENTITY_INSERT is switched on only when OBJECTPROPERTY reports an identity column.
            // The matching OFF is appended after the ALTER, so both switches and the key run as
            // one command on this connection.
            string CommandText = "IF OBJECTPROPERTY(OBJECT_ID('[dbo].[" + TableName.Trim() + "]'), 'TableHasIdentity') = 1 SET IDENTITY_INSERT " + TableName + " ON; ALTER TABLE [dbo].[" + TableName.Trim() + "]";

            for (int i = 0; i < FieldDescription.Rows.Count; i++)
            {
                if (bool.Parse(GetTableValue(i, "Primary key", true, FieldDescription)))
                {
                    pColumn = FieldDescription.Rows[i]["Column name"].ToString();
                    break;
                }
            }
            if (pColumn != "")
            {

                // Example: for table T with key column ID the text reads "IF
                // OBJECTPROPERTY(OBJECT_ID('[dbo].[T]'), 'TableHasIdentity') = 1 SET
                // IDENTITY_INSERT T ON; ALTER TABLE [dbo].[T] ADD CONSTRAINT [PK_T] PRIMARY KEY
                // CLUSTERED ([ID] ASC ) ; IF ... SET IDENTITY_INSERT T OFF".
                CommandText = CommandText + " ADD CONSTRAINT [PK_" + TableName + "] "
                             + "PRIMARY KEY CLUSTERED ([" + pColumn + "] ASC ) ; "
                             + "IF OBJECTPROPERTY(OBJECT_ID('[dbo].[" + TableName.Trim() + "]'), 'TableHasIdentity') = 1 SET IDENTITY_INSERT " + TableName + " OFF";

                if (!RunSQLCommand(CommandText, DBConnection, oTrans)) return false;
            }

            return true;
        }//CreateDBTablePrimaryKey

        /// <summary>
        /// Emits "[name] [type](length,scale) NULL|NOT NULL [DEFAULT x]". Example: Amount, numeric,
        /// 18, 2, no null gives "[Amount] [numeric] (18,2) NOT NULL". The scale is written only
        /// when the length is above 0, and the default value is inserted as raw SQL text.
        /// </summary>
        private string AddColumnDescrition(int index, bool IsCreate, System.Data.DataTable FieldDescription)
        {

            string Str = "";
            Str = Str + "[" + FieldDescription.Rows[index]["Column name"] + "] ";
            Str = Str + "[" + FieldDescription.Rows[index]["Data type"] + "] ";
            // GetTableValue turns empty or non-positive lengths into "0", so only a positive
            // length opens a size list. The raw cell is then written, not the returned text.
            if (int.Parse(GetTableValue(index, "Length", false, FieldDescription)) > 0)
            {
                Str += "(" + FieldDescription.Rows[index]["Length"];
                // A scale of 0 writes only the length. decimal(18,0) therefore comes out as (18),
                // which the server reads with scale 0.
                if (int.Parse(GetTableValue(index, "Scale", false, FieldDescription)) > 0 )
                {
                       Str += "," + FieldDescription.Rows[index]["Scale"];
                }
                Str += ")";
            }
            else if (FieldDescription.Rows[index]["Length"].ToString() == "-1")
            {
                // Example: Length -1 from a max column fails the test above, because GetTableValue
                // returns "0", and lands here, giving "[Notes] [nvarchar] (max) NULL".
                Str += "(max)";
            }
            // An empty Allow null cell reads as false, so the column is written NOT NULL.
            if (bool.Parse(GetTableValue(index, "Allow null", true, FieldDescription )))
            {
                Str += " NULL";
            }
            else
            {
                Str += " NOT NULL";
                
            }
            // With IsCreate false the DEFAULT clause would be left out. Both builders in this
            // class pass true.
            if (IsCreate && FieldDescription.Rows[index]["Default value"].ToString() != "")
                   Str += " DEFAULT " + FieldDescription.Rows[index]["Default value"].ToString();

            return Str;
        }//AddColumnDescrition

        /// <summary>
        /// Returns "true"/"false" for booleans, or the number as text for positive integers; empty
        /// or non-positive values give "0". Text that is not a number or not a boolean throws.
        /// </summary>
        private string GetTableValue(int index, string fieldName, bool IsBoolean, System.Data.DataTable FieldDescription)
        {
            if (IsBoolean)
            {
                // A DBNull cell converts to "" and yields "false" without parsing. Any text other
                // than True or False, in any letter case, makes bool.Parse throw.
                if (FieldDescription.Rows[index][fieldName].ToString() != "" &&
                bool.Parse(FieldDescription.Rows[index][fieldName].ToString()))
                {
                    return "true";
                }
                else
                {
                    return "false";
                }
            }
            else
            {
                // Example: "50" returns "50"; "-1", "0" and "" return "0"; and "abc" throws
                // FormatException from int.Parse.
                if (FieldDescription.Rows[index][fieldName].ToString() != "" && int.Parse(FieldDescription.Rows[index][fieldName].ToString()) > 0)
                {
                    return FieldDescription.Rows[index][fieldName].ToString();
                }
                else
                {
                    return "0";
                }
            }//if
        }//GetTableValue

        /// <summary>
        /// Returns false instead of throwing and keeps the message in ErrorDescription. The
        /// transaction is attached only when one is given.
        /// </summary>
        private bool RunSQLCommand(string CommandText, System.Data.SqlClient.SqlConnection DBConnection, System.Data.SqlClient.SqlTransaction oTrans)
        {
            try
            {
                // ExecuteNonQuery does not open the connection, so it must already be open. No
                // CommandTimeout is set, so the SqlCommand default applies.
                SqlCommand oSqlCommand = new SqlCommand(CommandText, DBConnection);
                // When the connection has a pending local transaction, SqlClient refuses a command
                // that does not carry it. oTrans must therefore be passed whenever the caller
                // began one.
                if (oTrans != null) oSqlCommand.Transaction = oTrans;
                oSqlCommand.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex) 
            { 
                // Only failures write ErrorDescription. A success leaves any older message in
                // place, so reset the field before a sequence of calls if it is used to detect
                // errors.
                ErrorDescription = ex.Message;
                return false;
            }
        }
        #endregion

        #region Databases functions
        /// <summary>
        /// Copies a starter compact database, chosen by organization type and language, into the
        /// Data folder under the startup path as DataBaseName.sdf. Returns false after showing a
        /// message on any failure, and never overwrites an existing file.
        /// </summary>
        public bool CopyInitDBToDataFolder(string DataBaseName,DORVOTRO_Interface pDORVOTRO_Interface, int OrganizationType, int InitialDataLanguage)
        {
            // Both the template files and the Data folder are taken from Application.StartupPath,
            // the folder of the running executable.
            string SourcePath = Application.StartupPath;
            string SourceFileName = "";
            if (!Directory.Exists(SourcePath + "\\Data"))
            {
                try
                {
                    // Any failure here, for example an access error on the program folder, is
                    // shown in full and stops the copy before anything else is checked.
                    Directory.CreateDirectory(SourcePath + "\\Data");
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "DORVOTRO Accounting",MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            // Values above 2 are rejected up front; negative values pass, match no branch and
            // leave SourceFileName empty, so the copy then fails and is reported from the catch.
            if (OrganizationType > 2)
            {
                // The prefix goes through TranslateString with the "JaldaDor" resource, and the
                // raw number is appended after it untranslated.
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("Wrong OrganizationType parameter value:", pDORVOTRO_Interface,"JaldaDor") + " " + OrganizationType.ToString() + " !", "DORVOTRO Accounting", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (InitialDataLanguage > 2)
            {
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("Wrong InitialDataLanguage parameter value:", pDORVOTRO_Interface, "JaldaDor") + " " + InitialDataLanguage.ToString() + " !", "DORVOTRO Accounting", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // Each organization type picks one of three language variants of its template file.
            // The enum values are compared as ints against the parameters.
            if (OrganizationType == (int)OrganizationTypeENUM.Entrepreneurial)

            {
                if (InitialDataLanguage == (int)LanguageENUM.Georgian) { SourceFileName = "InitDatabaseEntrepreneurialGe.sdf"; }
                else if (InitialDataLanguage == (int)LanguageENUM.English) { SourceFileName = "InitDatabaseEntrepreneurialEn.sdf"; }
                else if (InitialDataLanguage == (int)LanguageENUM.Russian) { SourceFileName = "InitDatabaseEntrepreneurialRu.sdf"; }
            }
            else if (OrganizationType == (int)OrganizationTypeENUM.Government)
            {
                if (InitialDataLanguage == (int)LanguageENUM.Georgian) { SourceFileName = "InitDatabasePublicGe.sdf"; }
                else if (InitialDataLanguage == (int)LanguageENUM.English) { SourceFileName = "InitDatabasePublicEn.sdf"; }
                else if (InitialDataLanguage == (int)LanguageENUM.Russian) { SourceFileName = "InitDatabasePublicRu.sdf"; }
            }
            else if (OrganizationType == (int)OrganizationTypeENUM.Microfinance)
            {
                if (InitialDataLanguage == (int)LanguageENUM.Georgian) { SourceFileName = "InitDatabaseMicrofinanceGe.sdf"; }
                else if (InitialDataLanguage == (int)LanguageENUM.English) { SourceFileName = "InitDatabaseMicrofinanceEn.sdf"; }
                else if (InitialDataLanguage == (int)LanguageENUM.Russian) { SourceFileName = "InitDatabaseMicrofinanceRu.sdf"; }
            }

            // Checked before copying so the user sees a translated message; File.Copy with
            // overwrite false would also refuse but only with a raw exception text.
            if (File.Exists(SourcePath + "\\Data" + "\\" + DataBaseName + ".sdf"))
            {
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Can't create Database.</T>\n<T>Local Database already exists!</T>", pDORVOTRO_Interface,"JaldaDor"), MyVELVETRO_Tools.TranslateString("Create local Database.", pDORVOTRO_Interface, "JaldaDor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            try
            {
                // With overwrite false, File.Copy also throws if the target file appeared after
                // the check above, and that exception is shown like any other.
                File.Copy(SourcePath + "\\" + SourceFileName, SourcePath + "\\Data" + "\\" + DataBaseName + ".sdf", false);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "DORVOTRO Accounting", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }//CopyInitDBToDataFolder

        /// <summary>
        /// Clears Database Tables
        /// </summary>
        /// <param name="ActiveDatabase"></param>
        /// <returns></returns>
        public bool ClearDatabaseTables(DataBase ActiveDatabase, bool LeaveSomeTables = false, string LeaveTableNames = "")
        {
            // Tables are emptied from dependants to the tables they point at, and the run stops at
            // the first failure, leaving later tables untouched. If a foreign key links two
            // tables, moving the referenced table above the one pointing at it would make its
            // DELETE fail and end the run.
            if (!EmptyTable(ActiveDatabase, "OA_FIFOLIFO", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Vehicles", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_BinaryDocuments", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_InvoiceExpensesItems",true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ManagerialEntries", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Entries", true, LeaveTableNames)) return false;
            // OA_EntriesAudit is emptied without a seed reset because it is passed as having no
            // autoincrement column.
            if (!EmptyTable(ActiveDatabase, "OA_EntriesAudit", false, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_AgreementItems", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_AgreementsLog", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Documents", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_DocumentTypes", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Agreements", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Budget", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_SourceOfFinancing", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_PurchasePlan", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_PurchaseMeans", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_PurchaseTypes", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_TransactionLinks", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Transactions", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ManufacturingPlanningBOM", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ManufacturingPlanning", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ManufacturingPlanningOrder",true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ManufacturingDesignBOM", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ManufacturingDesign", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ManufacturingExecutionOrder", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ManufacturingAccounts", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_CostDriverProducts", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_CostDriver", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_OwnerBankAccounts", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_OwnerAddresses", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_OwnerPhones", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Parameters", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Rates", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_CashflowCategories", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_CashFlowAccounts", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_TrialBalanceAccounts", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_TrialBalanceAccountsRelations", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_TrialBalanceCategories", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ProfitAndLossCategories", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Comments", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_MacroDesable", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_MenuDesable", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_TablePermissions", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ViewPermissions", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_OperPeriods", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_SalaryDepartmentAccounts", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_SalaryAccounts", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_AccountsMatchingInBankStatement", true, LeaveTableNames)) return false;

            // OA_Items still points at OA_Accounts through two columns; they are set to NULL first
            // so OA_Accounts can be deleted while OA_Items keeps its rows until later.
            SetNullToAccountsRelatedField(ActiveDatabase);

            // Runs right after the UPDATE on OA_Items, whose outcome is not tested, so the run
            // reaches this DELETE whatever that UPDATE did.
            if (!EmptyTable(ActiveDatabase, "OA_Accounts", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ItemChangeOfResponsiblePerson", true, LeaveTableNames)) return false;            
            if (!EmptyTable(ActiveDatabase, "OA_ItemResponsiblePerson", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ItemLocations", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ItemStockUnits", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Items", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_SalaryAccruedFields", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_SalaryAccrueds", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_SalaryResultFields", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_SalaryResults", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_SalaryParameters", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Employee", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_ItemGroup", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_StockUnits", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_LegalIdentifiers", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_DebitorCreditorPhones", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_DebitorCreditorAddresses", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_DebitorCreditorBankAccounts", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_DebitorCreditor", true, LeaveTableNames)) return false;

            if (!EmptyTable(ActiveDatabase, "OA_DebitorCreditorGroup", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Gender", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_EmployeePositionTitle", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_EmployeeDepartment", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_CostCentre", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_CostCentreGroup", true, LeaveTableNames)) return false;
            // With LeaveSomeTables set, OA_CostUnit and OA_TransactionTypes keep their rows; this
            // is separate from the LeaveTableNames list.
            if (!LeaveSomeTables && !EmptyTable(ActiveDatabase, "OA_CostUnit", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Banks", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_City", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Country", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Status",true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Currencies", true, LeaveTableNames)) return false;
            if (!LeaveSomeTables && !EmptyTable(ActiveDatabase, "OA_TransactionTypes", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_BankTransfersTaxDepartCodes", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_BankTransfersTransitCodes", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_BankTransfersTreasuryCodes", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_SalePrices", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_SalePriceTypes", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_DiaryDedicatedDays", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Diary", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_SystemOptions", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Log", true, LeaveTableNames)) return false;


            // OA_Users and OA_Departments come last. Example: with LeaveTableNames "OA_Users" the
            // user rows survive while every other listed table is emptied.
            if (!EmptyTable(ActiveDatabase, "OA_Users", true, LeaveTableNames)) return false;
            if (!EmptyTable(ActiveDatabase, "OA_Departments",true, LeaveTableNames)) return false;


            return true;
        }

        /// <summary>
        /// Skips the table when its name appears as a whole entry in the comma-separated
        /// LeaveTableNames; wrapping both sides in commas stops "OA_Items" from matching inside
        /// "OA_ItemsX" or "OA_ItemGroup,OA_Items2". Returns false on the first error so the caller
        /// stops before touching dependent tables.
        /// </summary>
        private bool EmptyTable(DataBase ActiveDatabase, string TableName,bool HasAutoincrementFields = true, string LeaveTableNames ="")
        {
            if (LeaveTableNames != "")
            {
                // Example: LeaveTableNames "OA_Users,OA_Log" becomes ",OA_Users,OA_Log," and
                // ",OA_Log," is found, so OA_Log is left untouched.
                string t = "," + LeaveTableNames + ",";
                if (t.IndexOf("," + TableName + ",") != -1) return true;
            }
            // The result is read back from ActiveDatabase.ErrorsCount after the call, not from a
            // return value.
            MyTools.RunSQLCommand(ActiveDatabase, "DELETE [" + TableName + "]", "", 0);
            if (ActiveDatabase.ErrorsCount() != 0) return false;
            // Only tables with an identity column named after the table plus "ID" may take this
            // path; the compact edition resets the seed by redefining the column, the server by
            // DBCC CHECKIDENT.
            if (HasAutoincrementFields)
            {
                if (ActiveDatabase.isDBCompactEdition)
                {
                    // Example: for OA_Items the statement is "ALTER TABLE [OA_Items] ALTER COLUMN
                    // [OA_ItemsID] IDENTITY (1,1)".
                    MyTools.RunSQLCommand(ActiveDatabase, "ALTER TABLE [" + TableName + "] ALTER COLUMN [" + TableName + "ID] IDENTITY (1,1)", "", 0);
                    if (ActiveDatabase.ErrorsCount() != 0) return false;
                }
                else
                {
                    // The guard on last_value skips tables whose identity was never used, because
                    // reseeding to 0 there would make the next insert start at 0 instead of 1.
                    MyTools.RunSQLCommand(ActiveDatabase, "IF EXISTS (SELECT * FROM sys.identity_columns WHERE OBJECT_NAME(OBJECT_ID) = '" + TableName + "' AND last_value IS NOT NULL) DBCC CHECKIDENT (" + TableName + ", RESEED, 0)", "", 0);
                    if (ActiveDatabase.ErrorsCount() != 0) return false;
                }

            }
            return true;
        }//EmptyTable

        private void SetNullToAccountsRelatedField(DataBase ActiveDatabase)
        {
            // Runs even when OA_Items is named in LeaveTableNames, so kept item rows lose both
            // account links. Its outcome is not tested here.
            MyTools.RunSQLCommand(ActiveDatabase, "UPDATE [OA_Items] SET [OA_AccountsID]=NULL,[TotalWearOA_AccountsID]= NULL", "", 0);
        }//SetNullToAccountsRelatedField

        /// <summary>
        /// Returns true and a comma-separated list of every character outside the allowed set:
        /// space and the printable ASCII characters except the double quote, '*', '/', ':', '&lt;',
        /// '&gt;', '?', '\\' and '|'. Example: "a/b?" gives "/,?". An empty input returns false; a
        /// null input throws.
        /// </summary>
        public static bool ContainsForbiddenSymbols(string InputString, out String ForbiddenSymbols)
        {
            ForbiddenSymbols = "";

            // A repeated character is listed each time it appears: "a//b" gives "/,/". Any
            // character above code 126, including accented or non-Latin letters, is reported too.
            for (int i = 0; i < InputString.Length; i++)
            {
                Char ch = InputString[i];

                    // The ranges are character codes; 48 to 57 are digits, and 64 to 91 and 93 to
                    // 123 cover the letters.
                    if (ch == 33 || (ch >= 35 && ch <= 41) || (ch >= 43 && ch <= 46) || (ch >= 48 && ch <= 57) || 
                        ch == 59 ||
                        ch == 61 || 
                        (ch >= 64 && ch <= 91) || (ch >= 93 && ch <= 123) || ch == 125 || ch == 126 || ch == 32)
                {
                }
                else
                {
                    ForbiddenSymbols += ch.ToString() + ",";
                }
            }
            if (ForbiddenSymbols != "")
            {
                // Drops the separator left after the last character.
                ForbiddenSymbols = ForbiddenSymbols.TrimEnd(',');
                return true;
            }
            return false;
        }//ContainsForbiddenSymbols
        #endregion

        #region Upgrade Database

        /// <summary>
        /// Runs after a failed server connection. Other errors are only shown. A newer database is
        /// reported. An older database is upgraded only with a license, for an administrator, after
        /// a Yes answer, and then it reconnects with the same arguments. Returns true only when the
        /// upgrade succeeded.
        /// </summary>
        public bool UpgradeAfterDatabaseConnectionSQL(DataBase ActiveDatabase, DORVOTRO_Interface MyDORVOTRO_Interface, string SQLServer, bool UseWindowsAuthentication,
                                                      string DatabaseUserName, string DatabaseUserPassword, string DatabaseName, int ConnectionTimeout,
                                                      int CommandTimeout, string OA_UserName, string OA_UserPassword, bool ReadTaskNames = false, bool SaveError = true, bool CompareDataBaseAndSystemVersions = false,
                                                      bool pCheckAnswer = false, string pAnswer = "", string pConnectionString = "")
        {   //Check for errors and no licens

            // -1 from Error_IsErrorNumberExists means the number is absent, so this branch is
            // taken when neither version error is present.
            if (ActiveDatabase.Error_IsErrorNumberExists((int)ErrorNumbersCodes.SystemVersionIsMore) == -1 && ActiveDatabase.Error_IsErrorNumberExists((int)ErrorNumbersCodes.DatabaseVersionIsMore) == -1) //Error is some Other error but not version            
            {
                // Shows the errors the failed connection left on ActiveDatabase, then falls
                // through to return false.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "JaldaDor", true);
            }
            else
            {
                // Both version errors may be present. Each is tested on its own, so the
                // newer-database notice can be shown and the upgrade path below can still follow.
                if (ActiveDatabase.Error_IsErrorNumberExists((int)ErrorNumbersCodes.DatabaseVersionIsMore) != -1)
                {
                    MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Database belongs to newest version of the system.</T>\n<T>Your system version is</T> [" + ActiveDatabase.SystemVersion + "].\n\n<T>To open this database install system with version</T> [" + ActiveDatabase.DataBaseVersion + "].", MyDORVOTRO_Interface, "JaldaDor"),
                    MyVELVETRO_Tools.TranslateString("Attention!", MyDORVOTRO_Interface, "JaldaDor"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                //Version is old, Check Lisence
                if (ActiveDatabase.Error_IsErrorNumberExists((int)ErrorNumbersCodes.SystemVersionIsMore) != -1)
                {
                    // A failed license check has already shown its own message, so this returns
                    // without another one.
                    if (!CheckedLicense(ActiveDatabase, MyDORVOTRO_Interface)) return false;


                    // A non-administrator only gets the notice. The method then returns false, and
                    // the version error stays on ActiveDatabase.
                    if (!ActiveDatabase.UserIsAdministrator)
                    {
                        MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>System version is more than database version.</T>\n[" + ActiveDatabase.SystemVersion + "] - <T>System version</T>.\n[" + ActiveDatabase.DataBaseVersion + "] - <T>Database version</T>.\n\n <T>Ask system administrator to upgrade this database!</T>", MyDORVOTRO_Interface, "JaldaDor"),
                            MyVELVETRO_Tools.TranslateString("Attention!", MyDORVOTRO_Interface, "JaldaDor"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>System version is more than database version.</T>\n[" + ActiveDatabase.SystemVersion + "] - <T>System version</T>.\n[" + ActiveDatabase.DataBaseVersion + "] - <T>Database version</T>.\n\n <T>If database will be upgraded it could not be opened by oldest version of the system!</T>\n\n<T>If you use Web Api (to communicate with another application) - you will need to update it too!</T>\n\n<T>Do you want to upgrade database?</T>", MyDORVOTRO_Interface, "JaldaDor"),
                            MyVELVETRO_Tools.TranslateString("Attention!", MyDORVOTRO_Interface, "JaldaDor"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        DatabaseUpgrader du = new DatabaseUpgrader();
                        // Upgrade works on the same ActiveDatabase. On failure, its errors are
                        // shown and the method returns false without reconnecting.
                        if (!du.Upgrade(ActiveDatabase, MyDORVOTRO_Interface))
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                        }
                        else
                        {
                            // Errors from the failed first connection are cleared before
                            // reconnecting, so they are not reported again with the new
                            // connection's result.
                            ActiveDatabase.ErrorClear();
                            // Reconnects with the caller's original arguments. The outcome of this
                            // call is not examined here, so after a true result the caller should
                            // still check ActiveDatabase for connection errors.
                            ActiveDatabase.DatabaseConnection(SQLServer, UseWindowsAuthentication,
                                                              DatabaseUserName, DatabaseUserPassword, DatabaseName,
                                                              ConnectionTimeout,
                                                              CommandTimeout, OA_UserName, OA_UserPassword, ReadTaskNames, SaveError, CompareDataBaseAndSystemVersions,
                                                              pCheckAnswer, pAnswer,"",pConnectionString);
                            // The upgrader's notes are kept for the caller only on success.
                            News = du.News;
                            return true;
                        }
                    }
                }
            }
            // Reached for non-version errors, a newer database, a non-administrator, a declined
            // prompt or a failed upgrade.
            return false;
        }//UpgradeAfterDatabaseConnectionSQL

        /// <summary>
        /// Compact edition counterpart of UpgradeAfterDatabaseConnectionSQL, with the same checks
        /// and order but reconnecting through the compact overload.
        /// </summary>
        public bool UpgradeAfterDatabaseConnectionCE(DataBase ActiveDatabase, DORVOTRO_Interface MyDORVOTRO_Interface, 
                                                     string DatabaseName, string OA_UserName, string OA_UserPassword, bool ReadTaskNames = false, bool SaveError = true, int MaxDatabaseSize = 4091, int MaxBufferSize = 0, bool CompareDataBaseAndSystemVersions = false,
                                                     bool pCheckAnswer = false, string pAnswer = "")
        {   //Check for errors and no licens

            if (ActiveDatabase.Error_IsErrorNumberExists((int)ErrorNumbersCodes.SystemVersionIsMore) == -1 && ActiveDatabase.Error_IsErrorNumberExists((int)ErrorNumbersCodes.DatabaseVersionIsMore) == -1) //Error is some Other error but not version
            {
                // Unlike the server path, a declined upgrade below clears the version error, while
                // the other false results here keep their errors.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "JaldaDor", true);
            }
            else
            {
                if (ActiveDatabase.Error_IsErrorNumberExists((int)ErrorNumbersCodes.DatabaseVersionIsMore) != -1)
                {
                    MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Database belongs to newest version of the system.</T>\n<T>Your system version is</T> [" + ActiveDatabase.SystemVersion + "].\n\n<T>To open this database install system with version</T> [" + ActiveDatabase.DataBaseVersion + "].", MyDORVOTRO_Interface, "JaldaDor"),
                    MyVELVETRO_Tools.TranslateString("Attention!", MyDORVOTRO_Interface, "JaldaDor"), 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                //Version is old, Check Lisence
                if (ActiveDatabase.Error_IsErrorNumberExists((int)ErrorNumbersCodes.SystemVersionIsMore) != -1)
                {
                    if (!CheckedLicense(ActiveDatabase, MyDORVOTRO_Interface)) return false;

                    if (!ActiveDatabase.UserIsAdministrator)
                    {
                        MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>System version is more than database version.</T>\n[" + ActiveDatabase.SystemVersion + "] - <T>System version</T>.\n[" + ActiveDatabase.DataBaseVersion + "] - <T>Database version</T>.\n\n <T>Ask system administrator to upgrade this database!</T>", MyDORVOTRO_Interface, "JaldaDor"), 
                            MyVELVETRO_Tools.TranslateString("Attention!", MyDORVOTRO_Interface, "JaldaDor"), 
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else 
                    {
                        if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>System version is more than database version.</T>\n[" + ActiveDatabase.SystemVersion + "]- <T>System version</T>.\n[" + ActiveDatabase.DataBaseVersion + "] - <T>Database version</T>.\n\n<T>If database will be upgraded it could not be opened by oldest version of the system!</T>\n\n<T>If you use Web Api (to communicate with another application) - you will need to update it too!</T>\n\n<T>Do you want to upgrade database?</T>", MyDORVOTRO_Interface, "JaldaDor"), 
                            MyVELVETRO_Tools.TranslateString("Attention!", MyDORVOTRO_Interface, "JaldaDor"), 
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                    
                            DatabaseUpgrader du = new DatabaseUpgrader();
                            if (!du.Upgrade(ActiveDatabase, MyDORVOTRO_Interface))
                            {
                                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                            }
                            else
                            {
                                ActiveDatabase.ErrorClear();
                                // Reconnects through the compact overload with the caller's file
                                // name and limits. MaxDatabaseSize defaults to 4091 and
                                // MaxBufferSize to 0 when none are passed.
                                ActiveDatabase.DatabaseConnection(DatabaseName,OA_UserName, OA_UserPassword, ReadTaskNames, SaveError, MaxDatabaseSize, MaxBufferSize, CompareDataBaseAndSystemVersions, pCheckAnswer, pAnswer);
                                News = du.News;
                                return true;
                            }
                        
                        }
                        // Reached when the administrator declines the upgrade, so the version
                        // error does not stay on the database object.
                        ActiveDatabase.ErrorClear();
                    }
                }
            }
            return false;
        }//UpgradeAfterDatabaseConnectionCE

        /// <summary>
        /// An evaluation copy skips the key check. Otherwise a login failure copies the tool's
        /// error into the database's error list, shows it and logs out; a successful login is also
        /// logged out straight away, because only the check itself is needed.
        /// </summary>
        private bool CheckedLicense(DataBase ActiveDatabase, DORVOTRO_Interface MyDORVOTRO_Interface)
        {
            if (ActiveDatabase.EvaluationCopy) return true;


            if (!MyDORVOTRO_Tools.HASP_LogIn())
            {
                // The error is tagged with this assembly's file name, this class's name and the
                // text "lDatabaseConnection". It uses the helper's translation resource, or
                // "JaldaDor" when that is empty.
                ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "",MyDORVOTRO_Tools.ErrorDescription, 
                                        MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name, "lDatabaseConnection", MyDORVOTRO_Tools.ResourceDLL_ForTranslation == "" ? "JaldaDor" : MyDORVOTRO_Tools.ResourceDLL_ForTranslation);
                // Cleared after being copied so a later check does not show the same text again.
                MyDORVOTRO_Tools.ErrorDescription = "";
                // Logging out after a failed login as well leaves the license helper in the same
                // state on both paths.
                MyDORVOTRO_Tools.HASP_LogOut();
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,"",true);
                return false;
            }
             MyDORVOTRO_Tools.HASP_LogOut();

             return true;
        }//CheckedLicense

        #endregion

        #region Members

        /// <summary>
        /// Created with every instance and released together in Dispose. MyVELVETRO_Tools serves
        /// the TranslateString and ShowErrorMessage calls, MyTools runs EmptyTable's SQL, and
        /// MyDORVOTRO_Tools performs the license login.
        /// </summary>
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Shared by all schema and DDL methods. It holds only the latest failure text and is not
        /// cleared on success, so reset it to "" before a call whose outcome is judged by it.
        /// </summary>
        public string ErrorDescription = "";
        /// <summary>
        /// Replaced with the upgrader's list after a successful upgrade, and set to null by
        /// Dispose, so it holds null once the instance is disposed.
        /// </summary>
        public List<string> News = new List<string>();

        #endregion
    }//MelroRo_Tools
}
