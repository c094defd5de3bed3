/*
 * Copies a SQL Server Compact database file that sits next to the executable into a SQL Server
 * database. CreateDataBase opens the source, then gets an empty target: either a database it
 * creates on the server, or the one named by a supplied connection string. It then creates the
 * tables, copies the rows, adds indexes and foreign keys, creates the views and adjusts
 * OA_Parameters. The steps share state through fields: DBCeConnection and DBConnection stay open
 * across them, and DBDataTable holds the table list read once and reused by every later per-table
 * loop. Failure after the target is ready drops a database this class created.
 */
namespace MelroRo
{
    #region

    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;

    using OA_InterfaceOptions;
    using GalmeBex;
    using MelroRo;
    using VELVETRO;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// The move sqldb.
    /// </summary>
    public class MoveSQLDB
    {
        /// <summary>
        /// Source connection to the Compact file; opened by IsSQLCE_DB_Exists and read by every
        /// later step.
        /// </summary>
        private SqlCeConnection DBCeConnection = new SqlCeConnection();

        /// <summary>
        /// Target connection; after IsSQL_DB_Exists or CreateSQL_DB it is left open on the target
        /// database, and every create and copy step writes through it.
        /// </summary>
        private SqlConnection DBConnection = new SqlConnection();

        /// <summary>
        /// Separate server-level connection with no database= part, used only to drop the target
        /// after a failed copy.
        /// </summary>
        private SqlConnection DBConnectionForDrop = new SqlConnection();

        /// <summary>
        /// Column-description buffer built once by CreateTables and refilled by reference for each
        /// table.
        /// </summary>
        private DataTable FieldDescription = new DataTable();

        private DataTable References = new DataTable();

        private DataTable Indexes = new DataTable();

        /// <summary>
        /// Table list of the source; each loop in this class takes the table name from column 2 of
        /// its rows.
        /// </summary>
        private DataTable DBDataTable = new DataTable();

        private DataTable DBF_FieldDescription = new DataTable();

        private DataTable DBF_DataTypes = new DataTable();

        private DataTable DBF_References = new DataTable();

        private DataTable DBF_Indexes = new DataTable();

        private DataTable OA_Currencies = new DataTable(); 

        private DataTable OA_Parameters = new DataTable();

        private DataTable OA_Views = new DataTable();

        private DataTable OA_ViewFields = new DataTable();

        private DataTable OA_TaskMenu = new DataTable();

        private DataTable NewOA_TaskMenu = new DataTable();

        private DORVOTRO_Interface MyORIS_Interface;

        private MelroRo_Tools MyMelroRo_Tools = new MelroRo_Tools();

        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

        /// <summary>
        /// Passed to every target command; it is set to null in CreateDataBase and not assigned
        /// elsewhere in this class.
        /// </summary>
        private SqlTransaction oTrans;

        private string SQLServer = "";

        private string DatabaseName = "";

        private string SourceDatabaseName = "";

        private string DatabaseUserName = "";

        private string DatabaseUserPassword = "";

        private bool UseWindowsAuthentication;

        private int ConnectionTimeout;

        private int ExecutionTimeout;

        private string ConnectionString = "";

        /// <summary>
        /// Text of the last failure, read by the caller after a false return; CreateDataBase also
        /// uses it to tell an empty target from a connect or create failure.
        /// </summary>
        public string ErrorDescription = "";

        /// <summary>
        /// Command text reported with the last failure, copied from ORIS_Tools.ErrorCommand where a
        /// step sets it.
        /// </summary>
        public string ErrorCommend = "";

        #region Public Methods and Operators

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            // Runs the managed clean-up, then tells the garbage collector that no finalizer is
            // needed for this instance.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // With disposing true, every cached DataTable reference is dropped and the three tool
            // objects are disposed; the connections are not touched here.
            if (disposing)
            {
                // dispose managed resources
                this.FieldDescription = null;

                this.References = null;
                this.Indexes = null;
                this.DBDataTable = null;
                this.DBF_FieldDescription = null;
                this.DBF_DataTypes = null;
                this.DBF_References = null;
                this.DBF_Indexes = null;
                this.OA_Currencies = null;
                this.OA_Parameters = null;
                this.OA_Views = null;
                this.OA_ViewFields = null;
                this.OA_TaskMenu = null;
                this.NewOA_TaskMenu = null;

                this.MyMelroRo_Tools.Dispose();
                this.MyORIS_Tools.Dispose();
                this.MyVELVETRO_Tools.Dispose();
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The create data base.
        /// </summary>
        /// <param name="pSourceDatabaseName">
        /// The source database name.
        /// </param>
        /// <param name="pSQLServer">
        /// The sql server.
        /// </param>
        /// <param name="pUseWindowsAuthentication">
        /// The use windows authentication.
        /// </param>
        /// <param name="pDatabaseName">
        /// The database name.
        /// </param>
        /// <param name="pDatabaseUserName">
        /// The database user name.
        /// </param>
        /// <param name="pDatabaseUserPassword">
        /// The database user password.
        /// </param>
        /// <param name="pConnectionTimeout">
        /// The connection timeout.
        /// </param>
        /// <param name="pExecutionTimeout">
        /// The execution timeout.
        /// </param>
        /// <param name="pORIS_Interface">
        /// The interface.
        /// </param>
        /// <param name="IgnorErrorIfDB_Exists">
        /// The ignor error if DB_ exists.
        /// </param>
        /// <param name="RegisterCurrency">
        /// The register currency.
        /// </param>
        /// <param name="RegisterCurrency2">
        /// The register currency 2.
        /// </param>
        /// <param name="IsInitDatabase">
        /// The is init database.
        /// </param>
        /// <param name="pConnectionString">
        /// The p connection string.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool CreateDataBase(
            string pSourceDatabaseName, 
            string pSQLServer, 
            bool pUseWindowsAuthentication, 
            string pDatabaseName, 
            string pDatabaseUserName, 
            string pDatabaseUserPassword, 
            int pConnectionTimeout, 
            int pExecutionTimeout, 
            DORVOTRO_Interface pORIS_Interface = null, 
            bool IgnorErrorIfDB_Exists = false, 
            string RegisterCurrency = "", 
            string RegisterCurrency2 = "", 
            bool IsInitDatabase = false, 
            string pConnectionString = "")
        {
            // These values are stored in fields because the private steps below read them rather
            // than taking parameters.
            this.SourceDatabaseName = pSourceDatabaseName;
            this.SQLServer = pSQLServer;
            this.UseWindowsAuthentication = pUseWindowsAuthentication;
            this.DatabaseName = pDatabaseName;
            this.DatabaseUserName = pDatabaseUserName;
            this.DatabaseUserPassword = pDatabaseUserPassword;
            this.ConnectionTimeout = pConnectionTimeout;
            this.ExecutionTimeout = pExecutionTimeout;
            this.MyORIS_Interface = pORIS_Interface;
            this.ConnectionString = pConnectionString;

            if (MyORIS_Interface != null)
            {
                // The 6 is matched by the six Progress(-1) calls that a fully successful run
                // makes, one after each finished stage.
                MyORIS_Interface.ProgressStart(6, "");
            }

            // A failure to open the Compact source leaves its exception text in ErrorDescription
            // and ends the run before anything is created on the server.
            if (!this.IsSQLCE_DB_Exists())
            {
                if (MyORIS_Interface != null)
                {
                    MyORIS_Interface.ProgressFinish();
                    MyORIS_Interface.SetStatusBarLabel("");
                }

                return false;
            }

            if (MyORIS_Interface != null)
            {
                MyORIS_Interface.Progress(-1);
            }

            // True means the target already holds data or could not be checked; in both cases
            // nothing is copied.
            if (this.IsSQL_DB_Exists())
            {
                if (MyORIS_Interface != null)
                {
                    MyORIS_Interface.ProgressFinish();
                    MyORIS_Interface.SetStatusBarLabel("");
                }

                if (IgnorErrorIfDB_Exists)
                {
                    // With IgnorErrorIfDB_Exists the caller gets success and an empty message even
                    // though no copying took place.
                    this.ErrorDescription = "";
                    return true;
                }

                return false;
            }

            // IsSQL_DB_Exists returns false both on a connect or create failure and on an empty
            // target. A non-empty ErrorDescription tells these apart, so only the empty target
            // goes on to be filled.
            if (this.ErrorDescription != "")
            {
                if (MyORIS_Interface != null)
                {
                    MyORIS_Interface.ProgressFinish();
                    MyORIS_Interface.SetStatusBarLabel("");
                }

                return false;
            }

            if (MyORIS_Interface != null)
            {
                MyORIS_Interface.Progress(-1);
            }

            this.oTrans = null;

            // Stages run strictly in this order: tables before rows, rows before indexes and
            // foreign keys, and views last, since the views select from the copied tables.
            if (this.CopyTabels())
            {
                if (MyORIS_Interface != null)
                {
                    MyORIS_Interface.Progress(-1);
                }

                if (this.CopyData())
                {
                    if (MyORIS_Interface != null)
                    {
                        MyORIS_Interface.Progress(-1);
                    }

                    if (this.CreateIndexesAndReferences())
                    {
                        if (MyORIS_Interface != null)
                        {
                            MyORIS_Interface.Progress(-1);
                        }

                        if (this.CreateViews())
                        {
                            // Runs only after the views exist; it does nothing unless both
                            // currency texts are non-empty.
                            this.SetRegisterCurrency(RegisterCurrency, RegisterCurrency2);
                            if (MyORIS_Interface != null)
                            {
                                MyORIS_Interface.Progress(-1);
                            }

                            // Clears WOBConvertorStatus on every OA_Parameters row of the copied
                            // data.
                            this.MyORIS_Tools.RunSQLCommand(@"UPDATE [OA_Parameters] SET [WOBConvertorStatus] = NULL", this.DBConnection, 0, false, this.oTrans);

                            if (IsInitDatabase)
                            {
                                // The date is 31 December of the year before the current one; for
                                // a run in year Y, start-balance transactions get 31 December of
                                // Y-1.
                                var TransactionDate = new DateTime(DateTime.Now.Year - 1, 12, 31);
                                this.MyORIS_Tools.RunSQLCommand(@"UPDATE [OA_Transactions] SET [TransactionDate] = " + this.MyORIS_Tools.SQLDate(TransactionDate) + " WHERE [IsStartBalance]=1", this.DBConnection, 0, false, this.oTrans);
                            }

                            // Success closes the target connection; the Compact source connection
                            // is left as it is.
                            this.DBConnection.Close();
                            if (MyORIS_Interface != null)
                            {
                                MyORIS_Interface.ProgressFinish();
                                MyORIS_Interface.SetStatusBarLabel("");
                            }

                            return true;
                        }
                    }
                }
            }

            // Any stage failure lands here; the target connection is closed first so the drop does
            // not run while this connection still uses the database.
            this.DBConnection.Close();
            this.DeleteCreatedDB();

            if (MyORIS_Interface != null)
            {
                MyORIS_Interface.ProgressFinish();
                MyORIS_Interface.SetStatusBarLabel("");
            }

            return false;
        }

        /// <summary>
        /// The set register currency.
        /// </summary>
        /// <param name="RegisterCurrency">
        /// The register currency.
        /// </param>
        /// <param name="RegisterCurrency2">
        /// The register currency 2.
        /// </param>
        private void SetRegisterCurrency(string RegisterCurrency, string RegisterCurrency2)
        {
            // Both currencies are needed, because the single UPDATE below sets both parameter
            // columns together.
            if (RegisterCurrency == "" || RegisterCurrency2 == "")
            {
                return;
            }

            var dtCurrency = new DataTable();
            this.MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CurrenciesID],[Currency] FROM [OA_Currencies]", dtCurrency, this.DBConnection, 0, this.oTrans);

            string RCurrencyID = "";
            string RCurrency2ID = "";
            // Currencies are matched by exact, case-sensitive text; when several rows share a
            // currency text, the one read last supplies the ID.
            foreach (DataRow row in dtCurrency.Rows)
            {
                if (row["Currency"].ToString() == RegisterCurrency)
                {
                    RCurrencyID = row["OA_CurrenciesID"].ToString();
                }

                if (row["Currency"].ToString() == RegisterCurrency2)
                {
                    RCurrency2ID = row["OA_CurrenciesID"].ToString();
                }
            }

            // The IDs are placed into the SQL text as read, and the UPDATE has no WHERE, so every
            // OA_Parameters row gets the same pair.
            this.MyORIS_Tools.RunSQLCommand(@"UPDATE [OA_Parameters] SET [RegisterCurrenciesID] = " + RCurrencyID + @",[RegisterCurrenciesID2] = " + RCurrency2ID, this.DBConnection, 0, false, this.oTrans);
        }

        /// <summary>
        /// The delete created database.
        /// </summary>
        private void DeleteCreatedDB()
        {
            // When the caller supplied its own connection string the target was not created here,
            // so it is kept.
            if (this.ConnectionString != "")
            {
                return;
            }

            this.MyORIS_Interface.SetStatusBarLabel("Drop database[" + this.DatabaseName + "]");

            if (this.UseWindowsAuthentication)
            {
                this.DBConnectionForDrop.ConnectionString = "server=" + this.SQLServer + "; Trusted_Connection=yes;";
            }
            else
            {
                // Same server-level connection string as in IsSQL_DB_Exists, without a database,
                // so the drop command is not run from inside the database it removes.
                this.DBConnectionForDrop.ConnectionString = "user id=" + this.DatabaseUserName + "; password="
                                                            + this.DatabaseUserPassword + "; server="
                                                            + this.SQLServer + "; "
                                                            + (this.UseWindowsAuthentication ? "Trusted_Connection=yes; " : "Trusted_Connection=no; ");
            }

            this.DBConnectionForDrop.Open();
            // A failed drop replaces ErrorDescription with the message from MelroRo_Tools.
            if (!this.MyMelroRo_Tools.DropDatabase(this.DatabaseName, this.DBConnectionForDrop))
            {
                this.ErrorDescription = this.MyMelroRo_Tools.ErrorDescription;
            }

            this.DBConnectionForDrop.Close();
        }

        /// <summary>
        /// The is database created.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool IsSQLCE_DB_Exists()
        {
            string ExePath = System.Windows.Forms.Application.StartupPath;
            try
            {
                // Settings default to 4091 and 0; a stored value that GetIntValue turns into 0
                // falls back to 4091 for the size below.
                var MaxDatabaseSize = this.MyORIS_Tools.GetIntValue(this.MyVELVETRO_Tools.GetSetting("CurrentDB", "MaxDatabaseSize", "4091", this.MyORIS_Interface));
                var MaxBufferSize = this.MyORIS_Tools.GetIntValue(this.MyVELVETRO_Tools.GetSetting("CurrentDB", "MaxBufferSize", "0", this.MyORIS_Interface));

                string FileName = "";
                FileName = ExePath + "\\" + this.SourceDatabaseName;
                this.DBCeConnection = new SqlCeConnection("Data Source = " + FileName);
                // Example: size 2000 and buffer 0 give "Data Source = <path>; Max Database Size =
                // 2000"; a buffer of 512 appends "; Max Buffer Size = 512".
                this.DBCeConnection = new SqlCeConnection("Data Source = " + FileName + "; Max Database Size = " + (MaxDatabaseSize == 0 ? "4091" : MaxDatabaseSize.ToString()) + (MaxBufferSize == 0 ? "" : "; Max Buffer Size = " + MaxBufferSize.ToString()));
                // This connection stays open for the rest of the run; every read of the source
                // uses it.
                this.DBCeConnection.Open();
            }
            catch (Exception ex)
            {
                this.ErrorDescription = ex.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The is database created.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool IsSQL_DB_Exists()
        {
            // Cleared first because CreateDataBase reads a non-empty message after a false return
            // as a failure.
            this.ErrorDescription = "";

            if (this.ConnectionString.Trim() != "")
            {
                try
                {
                    // User-supplied connection string: the target database must already exist on
                    // the server, and this class will not create or drop it.
                    this.DBConnection.ConnectionString = this.ConnectionString;
                    this.DBConnection.Open();
                }
                catch (SqlException Ex)
                {
                    SqlErrorCollection errorCollection = Ex.Errors;
                    foreach (SqlError error in errorCollection)
                    {
                        // Only the first SQL error message is kept, followed by a hint on
                        // preparing the database and connection string.
                        this.ErrorDescription = error.Message + "\n\n<T>To connect to a new database, first create a database on the SQL server using Management Studio or other tools. After that, you can fill in the \"Connection string\" field. By clicking the OK button, the system will try to create the necessary tables and fill them with the necessary information.</T>";
                        break;
                    }

                    return false;
                }

                // A target whose OA_Parameters query yields an empty value counts as empty: false
                // is returned with the connection still open so the copy can write through it.
                var ress = this.MyORIS_Tools.GetValue("SELECT [OA_ParametersID] FROM [OA_Parameters]", this.DBConnection);
                if (ress == "")
                {
                    return false;
                }

                // A value means the target already holds data; the connection is closed and true
                // marks it as existing.
                this.DBConnection.Close();
                return true;
            }

            try
            {
                if (this.UseWindowsAuthentication)
                {
                    // No database is named here, so the query below runs against the server's
                    // catalog.
                    this.DBConnection.ConnectionString = "server=" + this.SQLServer + "; Trusted_Connection=yes;";
                }
                else
                {
                    this.DBConnection.ConnectionString = "user id=" + this.DatabaseUserName + "; password="
                                                         + this.DatabaseUserPassword + "; server="
                                                         + this.SQLServer + "; "
                                                         + (this.UseWindowsAuthentication ? "Trusted_Connection=yes; " : "Trusted_Connection=no; ");
                }

                var cmd = new SqlCommand("SELECT database_id FROM sys.databases WHERE Name = @DatabaseName", this.DBConnection);
                // The name is passed as a parameter rather than built into the text; a null name
                // is sent as an empty string.
                cmd.Parameters.AddWithValue("@DatabaseName", (object)this.DatabaseName ?? string.Empty);
                this.DBConnection.Open();
                var res = cmd.ExecuteScalar();
                this.DBConnection.Close();
                if (res != null)
                {
                    this.ErrorDescription = "<T>Data base already exists!</T>\n<T>Database name</T>: " + this.DatabaseName + "\n<T>SQL Server</T>: " + this.SQLServer;
                    // A found name is reported as already existing, with database and server in
                    // the message.
                    return true;
                }
            }
            catch (Exception ex)
            {
                this.ErrorDescription = ex.ToString();
                // Any exception is also reported as true, so CreateDataBase stops and does not try
                // to create anything.
                return true;
            }

            // Both outcomes return false; CreateDataBase tells them apart by whether CreateSQL_DB
            // left a message in ErrorDescription.
            if (!this.CreateSQL_DB())
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// The create sql db.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool CreateSQL_DB()
        {
            // The name is wrapped in double quotes with inner quotes doubled, so a"b becomes
            // "a""b"; the collation makes the new database case-sensitive.
            string sqlCreateDBQuery = " CREATE DATABASE \"" + ("" + this.DatabaseName).Replace("\"", "\"\"") + "\" COLLATE SQL_Latin1_General_CP1_CS_AS;";
            var myCommand = new SqlCommand(sqlCreateDBQuery, this.DBConnection);

            try
            {
                this.DBConnection.Open();
                myCommand.ExecuteNonQuery();
                this.DBConnection.Close();
                // Reconnecting with database= and the connection timeout makes the later steps run
                // inside the new database; the Trusted_Connection value follows the authentication
                // flag.
                this.DBConnection.ConnectionString = "user id=" + this.DatabaseUserName + "; password="
                                                     + this.DatabaseUserPassword + "; server="
                                                     + this.SQLServer + "; "
                                                     + (this.UseWindowsAuthentication ? "Trusted_Connection=yes; " : "Trusted_Connection=no; ") + "database="
                                                     + this.DatabaseName + "; connection timeout=" + this.ConnectionTimeout;
                // Left open on success, because the copy stages use this connection without
                // opening it again.
                this.DBConnection.Open();
            }
            catch (Exception ex)
            {
                this.ErrorDescription = ex.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The copy tables.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool CopyTabels()
        {
            // Fills DBDataTable first, because CreateTables and every later stage loop over it.
            if (!this.ReadTableNames())
            {
                return false;
            }

            if (!this.CreateTables())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The read table names.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool ReadTableNames()
        {
            // A non-empty ErrorDescription on MelroRo_Tools after the call is taken as failure,
            // whatever table came back.
            this.DBDataTable = this.MyMelroRo_Tools.DBTableNames(this.DBCeConnection);
            if (this.MyMelroRo_Tools.ErrorDescription != "")
            {
                this.ErrorDescription = this.MyMelroRo_Tools.ErrorDescription;
                this.ErrorCommend = this.MyORIS_Tools.ErrorCommand;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The create tables.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool CreateTables()
        {
            // The description table and the data-type list are prepared once here and reused for
            // every table.
            this.MyMelroRo_Tools.CreateTableForFieldDescr(ref this.FieldDescription);
            this.DBF_DataTypes = this.MyMelroRo_Tools.DBDataTypes(this.DBCeConnection);
            for (int i = 0; i < this.DBDataTable.Rows.Count; i++)
            {
                // The first table that fails stops the loop, so tables after it are not created.
                if (!this.RealCreateTables(this.DBDataTable.Rows[i][2].ToString()))
                {
                    this.ErrorDescription = this.MyMelroRo_Tools.ErrorDescription;
                    this.ErrorCommend = this.MyORIS_Tools.ErrorCommand;
                    return false;
                }

                // The label is set after the table is created, so it names the last finished
                // table.
                this.MyORIS_Interface.SetStatusBarLabel("Create table[" + this.DBDataTable.Rows[i][2].ToString() + "]");
            }

            this.MyORIS_Interface.SetStatusBarLabel("End create tables.");
            return true;
        }

        /// <summary>
        /// The real create tables.
        /// </summary>
        /// <param name="TableName">
        /// The table name.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool RealCreateTables(string TableName)
        {
            // Reads the source columns of one table, maps them with the type list into the shared
            // FieldDescription, then creates the table on the target from it.
            this.DBF_FieldDescription = this.MyMelroRo_Tools.DBTableColumnNames(TableName, this.DBCeConnection);
            this.MyMelroRo_Tools.FillDBCeFieldDescription(ref this.FieldDescription, this.DBF_FieldDescription, this.DBF_DataTypes);
            if (!this.MyMelroRo_Tools.CreateDBTable(TableName, this.FieldDescription, this.DBConnection, this.oTrans))
            {
                this.ErrorDescription = this.MyMelroRo_Tools.ErrorDescription;
                this.ErrorCommend = this.MyORIS_Tools.ErrorCommand;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The copy date.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool CopyData()
        {
            // Each table is loaded whole from the source into memory before it is written, and the
            // table is freed again before the next one.
            for (int i = 0; i < this.DBDataTable.Rows.Count; i++)
            {
                var dtTable = new DataTable();
                // The table name is placed into the query without brackets, exactly as the source
                // listed it.
                if (!this.MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM " + this.DBDataTable.Rows[i][2], dtTable, this.DBCeConnection, this.ExecutionTimeout))
                {
                    this.ErrorDescription = this.MyMelroRo_Tools.ErrorDescription;
                    this.ErrorCommend = this.MyORIS_Tools.ErrorCommand;
                    return false;
                }

          this.MyORIS_Interface.SetStatusBarLabel("Copy data. Table[" + this.DBDataTable.Rows[i][2].ToString() + "]");
                // A false return stops the copy at this table; RealCopyDate has already set
                // ErrorDescription for SQL errors.
                if (!this.RealCopyDate(this.DBDataTable.Rows[i][2].ToString(), dtTable))
                {
                    return false;
                }

                dtTable.Clear();
                dtTable.Dispose();
            }

            this.MyORIS_Interface.SetStatusBarLabel("End copy data.");
            return true;
        }

        /// <summary>
        /// The real copy date.
        /// </summary>
        /// <param name="TableName">
        /// The table name.
        /// </param>
        /// <param name="OA_Table">
        /// The oa_ table.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool RealCopyDate(string TableName, DataTable OA_Table)
        {
            // Copies one table in two passes: identity values first, then all columns. Only
            // SqlException is caught here; other exceptions reach the caller.
            try
            {
                this.MyORIS_Interface.SetStatusBarLabel("Insert records identity. Table[" + TableName + "]");
                  SqlDataAdapter sqlAdapt = new SqlDataAdapter();
                  var newDTable = new DataTable();
                  // The table's auto-increment column, if any; an empty value means the table has
                  // no identity column and the first pass is skipped.
                  string PField = this.MyMelroRo_Tools.DBGetAutoIncColumn(TableName, this.DBCeConnection);
                if (this.MyORIS_Tools.GetStringValue(PField) != "")
                { 
                    // The first pass keeps source identity values: only the key column is read
                    // from the target, so the rows added below carry nothing but the key.
                    sqlAdapt = new SqlDataAdapter("SELECT " + PField + " FROM " + TableName, this.DBConnection);
                    sqlAdapt.SelectCommand.Transaction = this.oTrans;
                    sqlAdapt.Fill(newDTable);
                    // The builder is attached to the adapter, but the explicit InsertCommand set
                    // below is the one used for added rows.
                    new SqlCommandBuilder(sqlAdapt);

                    SqlCommand cmd = new SqlCommand();
                    // IDENTITY_INSERT is switched on and off within the same batch, so each
                    // inserted row keeps the ID it had in the source.
                    cmd = new System.Data.SqlClient.SqlCommand("SET IDENTITY_INSERT " + TableName + " ON ; INSERT INTO " + TableName + " ([" + PField + "]) VALUES(@IDField); SET IDENTITY_INSERT " + TableName + " OFF", this.DBConnection, this.oTrans);
                    // The parameter takes its value from the PField column of each added row, with
                    // a type mapped from the source column's CLR type.
                    cmd.Parameters.Add("@IDField", this.ConvertToDbType(OA_Table.Columns[PField].DataType), OA_Table.Columns[PField].MaxLength, PField);

                    sqlAdapt.InsertCommand = cmd;
                    int j = 0;

                    // One new row per source row, with only the key set; Update then runs the
                    // insert command once for each of them.
                    foreach (DataRow dr in OA_Table.Rows)
                    {
                            newDTable.Rows.Add();
                            j = newDTable.Rows.Count - 1;
                            DataRow newRow = newDTable.Rows[j];
                            newRow[PField] = dr[PField];
                    }

                    sqlAdapt.Update(newDTable);
                }

                var sqlAdapt2 = new SqlDataAdapter();
                var dtTable2 = new DataTable();

                // Re-reads the target table, now holding the key-only rows from the first pass, so
                // source rows can be matched to them and written as updates.
                sqlAdapt2 = new SqlDataAdapter("SELECT * FROM " + TableName, this.DBConnection);
                sqlAdapt2.SelectCommand.CommandTimeout = this.ExecutionTimeout;
                sqlAdapt2.SelectCommand.Transaction = this.oTrans;
                sqlAdapt2.Fill(dtTable2);

                // The builder provides the UPDATE and INSERT commands that Update uses at the end
                // of this method.
                new SqlCommandBuilder(sqlAdapt2);

                int rCount = OA_Table.Rows.Count;
                int mCount = OA_Table.Rows.Count;
                int CopyMessDiv = 0;
                int mProgress = 0;
                int iProgress = 1;
                // Above 10000 rows the progress bar is scaled to 100 steps; for example 25000 rows
                // give mProgress 250.
                if (OA_Table.Rows.Count > 10000)
                {
                    mCount = 100;
                    mProgress = rCount / 100;
                }

                // Both sides are sorted on the key so matching rows appear in the same order; with
                // no key column the sort text is empty and rows keep their order.
                DataRow[] RowForCopy = OA_Table.Select("", PField);
                DataRow[] RowForCopy2 = dtTable2.Select("", PField);
                var StartRow = 0;
          
                for (int i = 0; i < RowForCopy.Length; i++)
                {
                    CopyMessDiv++;
                    if (rCount > 10000)
                    {
                        // The label changes once per mProgress + 1 rows; with 25000 rows it first
                        // changes after row 251 and shows iProgress 2, with 500 as the count
                        // copied.
                        if (CopyMessDiv > mProgress)
                        {
                            CopyMessDiv = 0;
                            iProgress++;
                            var CopyProgr = iProgress * mProgress;
                            this.MyORIS_Interface.SetStatusBarLabel("Copy data. Table[" + TableName + "] " + this.MyORIS_Interface.TextualProgress(mCount, iProgress, 20, ".", "|") + " " + rCount + "/" + CopyProgr);
                        }
                    }
                    else
                    {
                        // For small tables the label is rewritten for every row, showing that
                        // row's number out of the row count.
                        iProgress = CopyMessDiv;
                        this.MyORIS_Interface.SetStatusBarLabel("Copy data. Table[" + TableName + "] " + this.MyORIS_Interface.TextualProgress(mCount, iProgress, 20, ".", "|") + " " + mCount + "/" + iProgress);
                    }

                    if (this.MyORIS_Tools.GetStringValue(PField) != "")
                    {
                        // Looks up the target row with the same key, passing StartRow as the
                        // position where the search may begin.
                        var index = this.MyORIS_Tools.FindInDataTable(RowForCopy2, PField, RowForCopy[i][PField].ToString(), StartRow);
                        if (index != -1)
                        {
                            StartRow = i;
                            // index is taken from the sorted array, so the row is read from that
                            // same array.
                            DataRow oRow = RowForCopy2[index];
                            // Values are copied by column position, so the target table must have
                            // the same column order as the source, as CreateTables produced it.
                            for (int j = 0; j < OA_Table.Columns.Count; j++)
                            {
                                oRow[j] = RowForCopy[i][j];
                            }
                        }
                    }
                    else
                    {                    
                    // Without an identity column every source row is appended as a new row, which
                    // Update sends as an INSERT.
                    DataRow newRow = dtTable2.NewRow();
                    for (int j = 0; j < OA_Table.Columns.Count; j++)
                    {
                        newRow[j] = RowForCopy[i][j];
                    }

                    dtTable2.Rows.Add(newRow);
                }
            }

                this.MyORIS_Interface.SetStatusBarLabel("Save data into the database. Table[" + TableName + "]");
              // Writes all changed and added rows in one Update call per table.
              sqlAdapt2.Update(dtTable2);
            }
            catch (SqlException Ex)
            {
                // Only the first SQL error's message is kept.
                this.ErrorDescription = Ex.Errors[0].Message;
                return false;
            }  

            return true;
        }

        /// <summary>
        /// The convert to db type.
        /// </summary>
        /// <param name="t">
        /// The t.
        /// </param>
        /// <returns>
        /// The System.Data.SqlDbType.
        /// </returns>
        private SqlDbType ConvertToDbType(Type t)
        {
            // Maps the CLR type of a source column to a SQL parameter type for the identity
            // insert; strings map to VarChar, and any type not listed maps to VarBinary.
            if (t == typeof(bool))
            {
                return SqlDbType.Bit;
            }

            if (t == typeof(short))
            {
                return SqlDbType.SmallInt;
            }

            if (t == typeof(int))
            {
                return SqlDbType.Int;
            }

            if (t == typeof(long))
            {
                return SqlDbType.BigInt;
            }

            if (t == typeof(double))
            {
                return SqlDbType.Float;
            }

            if (t == typeof(decimal))
            {
                return SqlDbType.Decimal;
            }

            if (t == typeof(string))
            {
                return SqlDbType.VarChar;
            }

            if (t == typeof(DateTime))
            {
                return SqlDbType.DateTime;
            }

            if (t == typeof(byte[]))
            {
                return SqlDbType.VarBinary;
            }

            if (t == typeof(Guid))
            {
                return SqlDbType.UniqueIdentifier;
            }

            return SqlDbType.VarBinary;
        }

        /// <summary>
        /// The real create primary keys.
        /// </summary>
        /// <param name="TableName">
        /// The table name.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool RealCreatePrimaryKeys(string TableName)
        {
            // Built like RealCreateTables, reading and filling the same shared column description,
            // but it asks MelroRo_Tools for the primary key of an existing table.
            this.DBF_FieldDescription = this.MyMelroRo_Tools.DBTableColumnNames(TableName, this.DBCeConnection);
            this.MyMelroRo_Tools.FillDBCeFieldDescription(ref this.FieldDescription, this.DBF_FieldDescription, this.DBF_DataTypes);
            if (!this.MyMelroRo_Tools.CreateDBTablePrimaryKey(TableName, this.FieldDescription, this.DBConnection, this.oTrans))
            {
                this.ErrorDescription = this.MyMelroRo_Tools.ErrorDescription;
                this.ErrorCommend = this.MyORIS_Tools.ErrorCommand;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The create indexes and references.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool CreateIndexesAndReferences()
        {
            // All indexes are created before any foreign key, and both only after every table is
            // filled, so CopyData can visit tables in any order.
            this.MyMelroRo_Tools.CreateTableForIndexes(ref this.Indexes);

            for (int i = 0; i < this.DBDataTable.Rows.Count; i++)
            {
                // A failure stops the run at this table; tables after it get no indexes and no
                // foreign keys.
                if (!this.RealCreatendexes(this.DBDataTable.Rows[i][2].ToString()))
                {
                    this.ErrorDescription = this.MyMelroRo_Tools.ErrorDescription;
                    this.ErrorCommend = this.MyORIS_Tools.ErrorCommand;
                    return false;
                }

                this.MyORIS_Interface.SetStatusBarLabel("Create Index[" + this.DBDataTable.Rows[i][2].ToString() + "]");
            }

            this.MyORIS_Interface.SetStatusBarLabel("Emd create indexes.");
            this.MyMelroRo_Tools.CreateTableForReferences(ref this.References);
            for (int i = 0; i < this.DBDataTable.Rows.Count; i++)
            {
                if (!this.RealCreateReferences(this.DBDataTable.Rows[i][2].ToString()))
                {
                    this.ErrorDescription = this.MyMelroRo_Tools.ErrorDescription;
                    this.ErrorCommend = this.MyORIS_Tools.ErrorCommand;
                    return false;
                }

                this.MyORIS_Interface.SetStatusBarLabel("Create Reference[" + this.DBDataTable.Rows[i][2].ToString() + "]");
            }

            this.MyORIS_Interface.SetStatusBarLabel("End create references.");
            return true;
        }

        /// <summary>
        /// The real createndexes.
        /// </summary>
        /// <param name="TableName">
        /// The table name.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool RealCreatendexes(string TableName)
        {
            // Reads the source indexes of one table into the shared Indexes buffer, then adds them
            // on the target.
            this.DBF_Indexes = this.MyMelroRo_Tools.DBTableIndexes(TableName, this.DBCeConnection);

            this.MyMelroRo_Tools.FillDBCeTableIndexes(ref this.Indexes, this.DBF_Indexes);
            if (!this.MyMelroRo_Tools.AddIndex(TableName, this.Indexes, this.DBConnection, this.oTrans))
            {
                this.ErrorDescription = this.MyMelroRo_Tools.ErrorDescription;
                // Index failures report no command text; ErrorCommend is cleared.
                this.ErrorCommend = string.Empty;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The real create references.
        /// </summary>
        /// <param name="TableName">
        /// The table name.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool RealCreateReferences(string TableName)
        {
            // Reads the source foreign keys of one table into the shared References buffer, then
            // adds them on the target.
            this.DBF_References = this.MyMelroRo_Tools.DBTableReferences(TableName, this.DBCeConnection);

            this.MyMelroRo_Tools.FillDBCeTableReferences(ref this.References, this.DBF_References);
            if (!this.MyMelroRo_Tools.AddForeignKey(TableName, this.References, this.DBConnection, this.oTrans))
            {
                this.ErrorDescription = this.MyMelroRo_Tools.ErrorDescription;
                this.ErrorCommend = this.MyORIS_Tools.ErrorCommand;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The create views.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool CreateViews()
        {
            // View definitions come from the OA_Views rows of the source, not from the source's
            // own catalog.
            if (!this.MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_Views]", this.OA_Views, this.DBCeConnection, this.ExecutionTimeout))
            {
                this.ErrorDescription = this.MyORIS_Tools.ErrorDescription;
                // The helper's message is moved into this class and cleared there, so it does not
                // show up again on a later call.
                this.MyORIS_Tools.ErrorDescription = "";
                return false;
            }

            for (int i = 0; i < this.OA_Views.Rows.Count; i++)
            {
                // Each view is created from its stored declaration with line feeds turned into
                // spaces and its name trimmed; views are created in row order, so a view that
                // selects from another must follow it.
                if (!this.MyORIS_Tools.RunSQLCommand("CREATE VIEW " + this.OA_Views.Rows[i]["ViewName"].ToString().Trim() + " AS "
                                                      + this.OA_Views.Rows[i]["ViewDeclaration"].ToString().Replace("\n", " "), this.DBConnection, this.ExecutionTimeout, false, this.oTrans))
                {
                    // The failing view's name is put before the SQL error so the caller can tell
                    // which definition was rejected.
                    this.ErrorDescription = this.OA_Views.Rows[i]["ViewName"].ToString().Trim() + "\n" + this.MyORIS_Tools.ErrorDescription;
                    this.ErrorCommend = this.MyORIS_Tools.ErrorCommand;
                    return false;
                }

                this.MyORIS_Interface.SetStatusBarLabel("Create view[" + this.OA_Views.Rows[i]["ViewName"].ToString() + "]");
            }
            
            this.MyORIS_Interface.SetStatusBarLabel("End create views.");
            return true;
        }


        // End of class
        #endregion
    }

     // end of namespace
}
