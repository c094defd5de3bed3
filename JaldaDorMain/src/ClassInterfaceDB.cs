/*
 * Sets up a per-user SQL Server Compact settings file next to the executable and reads saved
 * database choices from it. CheckInterfaceDB is the entry point. It builds the file path, lets
 * DetectInterfacePatFile create the working folders, a default data file and the settings file,
 * then lets ConnectAndCheckConsistencyInterfaceFile open the file, create missing tables and
 * upgrade older files to version 1.0.2. The connection, the shared adapter and builder, and the
 * NetworkDatabases table all live on the instance, so CheckInterfaceDB must run before anything
 * that relies on them. GetCurrentDatabasePropertiesFromUI and GetDatabasePropertiesFromUI then
 * copy the chosen database, either a local .sdf name or a NetworkDatabases row, into ref
 * parameters.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace JaldaDor
{
    /// <summary>
    /// Keeps one connection to the per-user settings file for the life of the instance. Callers get
    /// that connection from CheckInterfaceDB, and the property readers return their results through
    /// ref parameters rather than return values.
    /// </summary>
    class ClassInterfaceDB
    {
        #region Variables

        /// <summary>
        /// Version of the schema this code creates and upgrades to. Minor has no initializer, so it
        /// is 0 and the full version is 1.0.2.
        /// </summary>
        private int InterfaseDBMajor = 1;
        private int InterfaseDBRevision = 2;
        private int InterfaseDBMinor;
        /// <summary>
        /// Version found in an existing file, filled by GetInterfaceDBVersion. If the
        /// DatabaseVersion table has no row they stay 0, and 0.0.0 matches none of the upgrade
        /// patches.
        /// </summary>
        private int InterfaseDBMajorExistsing = 0;
        private int InterfaseDBMinorExistsing = 0;
        private int InterfaseDBRevisionExistsing = 0;

        /// <summary>
        /// Replaced by a connection to InterfaceDBFile in ConnectAndCheckConsistencyInterfaceFile.
        /// That replacement is the object CheckInterfaceDB returns and the one ExecureSQL runs
        /// commands on.
        /// </summary>
        private SqlCeConnection InterfaceDBConnection = new SqlCeConnection();
        /// <summary>
        /// Receives the NetworkDatabases rows at the end of the consistency check; Dispose sets it
        /// to null.
        /// </summary>
        private DataTable InterfaceDBDataTable = new DataTable();
        /// <summary>
        /// Shared adapter and builder that GetInterfaceDBVersion, the consistency check and
        /// GetDatabasePropertiesFromUI each replace with a new pair for their own query. After any
        /// of those calls, these fields refer to that call's SELECT.
        /// </summary>
        private SqlCeDataAdapter InterfaceDBDataAdapter;
        private SqlCeCommandBuilder InterfaceDBBuilder;

        /// <summary>
        /// Base name of the settings database. CheckInterfaceDB appends the Windows user name, and
        /// checkOAInterfaceDatabaseExists searches for the resulting name.
        /// </summary>
        private String InterfaceDB = "JaldaDorInterface";
        /// <summary>
        /// Full .sdf path and startup folder. Both are unset until CheckInterfaceDB assigns them,
        /// and DetectInterfacePatFile builds every folder and file path from thisPath.
        /// </summary>
        private string InterfaceDBFile = "";
        private string thisPath;

        /// <summary>
        /// Helper objects for reading settings and for column checks, integer parsing and password
        /// bytes; Dispose disposes both.
        /// </summary>
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyGalmeBex = new GalmeBex.ORIS_Tools();
        #endregion  Variables

        /// <summary>
        /// Runs the managed cleanup through Dispose(true), then asks the garbage collector not to
        /// call a finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing branch does any work: it drops the data table and disposes both
        /// helper objects. With disposing false nothing happens.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                InterfaceDBDataTable = null;
                this.MyVELVETRO_Tools.Dispose();
                this.MyGalmeBex.Dispose();
            }
        }

        public SqlCeConnection CheckInterfaceDB()
        {
            // Each Windows user has a separate file, for example user "UserX" gives
            // JaldaDorInterface_UserX.sdf next to the executable.
            InterfaceDB = "JaldaDorInterface_" + Environment.UserName;
            thisPath = Application.StartupPath;
            InterfaceDBFile = thisPath + "\\" + InterfaceDB + ".sdf";
            // The two helpers run in this order because the connection step opens the file that
            // the first step may create. Their bool results are ignored, so the caller receives
            // whatever connection the second step left in the field, opened or not.
            DetectInterfacePatFile();
            ConnectAndCheckConsistencyInterfaceFile();
            return InterfaceDBConnection;
        }

        /// <summary>
        /// Opens InterfaceDBFile, then in order brings the version table up to date, creates
        /// NetworkDatabases and SystemOptions if they are missing, and loads NetworkDatabases into
        /// InterfaceDBDataTable. A failed statement shows a message and returns false at once, so
        /// the later steps are not done.
        /// </summary>
        private bool ConnectAndCheckConsistencyInterfaceFile()
        {
            // The .sdf path built in CheckInterfaceDB goes directly into the Data Source keyword.
            InterfaceDBConnection = new SqlCeConnection("Data Source = " + InterfaceDBFile);
            try
            {
                InterfaceDBConnection.Open();
            }
            catch (Exception ex)
            {
                // A file that cannot be opened ends the check here with a message box. The field
                // still holds the unopened connection.
                MessageBox.Show(ex.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            #region BazeVersion
            // A file without a DatabaseVersion table is treated as new. Version 1.0.2 is written,
            // and the tables below are created with all their columns, so none of the upgrade
            // patches apply.
            if (!IsTableExists("DatabaseVersion", InterfaceDBConnection))
            {
                if (!ExecureSQL("CREATE TABLE [DatabaseVersion]([DatabaseVersionID] [int] IDENTITY(1,1) PRIMARY KEY,[Major] [int]," +
                                       "[Minor] [int],[Revision] [int])", InterfaceDBConnection))
                { return false; }
                if (!ExecureSQL(" INSERT INTO [DatabaseVersion] ([Major],[Minor],[Revision]) VALUES (" + InterfaseDBMajor + ","
                        + InterfaseDBMinor + "," + InterfaseDBRevision + ") ", InterfaceDBConnection))
                { return false; }
            }
            else
            {
                // Fills the three Existing fields from the first version row.
                GetInterfaceDBVersion();
                // In version 1.0.0 we have fault creating SystemOptions
                if (InterfaseDBMajorExistsing == 1 && InterfaseDBMinorExistsing == 0 && InterfaseDBRevisionExistsing == 0)
                {
                    // If an index already exists, this statement fails and the method returns
                    // before the version UPDATE. The file then stays at 1.0.0, so the same step is
                    // tried again on the next start.
                    if (!ExecureSQL("CREATE INDEX IndxSystemOptions1 ON SystemOptions (SectionName)", InterfaceDBConnection))
                    { return false; }
                    if (!ExecureSQL("CREATE INDEX IndxSystemOptions2 ON SystemOptions (ParentID, KeyName)", InterfaceDBConnection))
                    { return false; }
                }
                // A 1.0.0 or 1.0.1 file may lack the two image columns. Each column is added only if it is
                // absent, so running the patch again on a partly patched file does not fail on a
                // duplicate column.
                if (InterfaseDBMajorExistsing == 1 && InterfaseDBMinorExistsing == 0 && (InterfaseDBRevisionExistsing == 0 || InterfaseDBRevisionExistsing == 1))
                {
                    // WHERE 1=2 matches no row, so the query returns the table's column layout
                    // without any data, which is all the two existence checks need.
                    DataTable tmpDataTable = new DataTable();
                    MyGalmeBex.FillDataTableFromDatabase("SELECT * FROM [NetworkDatabases] WHERE 1=2", tmpDataTable, InterfaceDBConnection, 0, null);
                    if (!MyGalmeBex.CheckColumnExistanceInDataTable(tmpDataTable, "Connection string"))
                    {
                        if (!ExecureSQL("ALTER TABLE [NetworkDatabases] ADD [Connection string] [image]  NULL", InterfaceDBConnection))
                        { return false; }
                    }
                    if (!MyGalmeBex.CheckColumnExistanceInDataTable(tmpDataTable, "Password for show connection string"))
                    {
                        if (!ExecureSQL("ALTER TABLE [NetworkDatabases] ADD [Password for show connection string] [image]  NULL", InterfaceDBConnection))
                        { return false; }
                    }
                    tmpDataTable = null;
                }
                // Worked case: a 1.0.1 file differs only in Revision (1 against 2), so after the
                // column patch this rewrites it to 1.0.2, while a 1.0.2 file skips the update. The
                // UPDATE has no WHERE, so it sets every row, and on an empty version table it
                // changes nothing.
                if (InterfaseDBMajor != InterfaseDBMajorExistsing || InterfaseDBMinor != InterfaseDBMinorExistsing || InterfaseDBRevision != InterfaseDBRevisionExistsing)
                {
                    if (!ExecureSQL(" UPDATE [DatabaseVersion] SET [Major]=" + InterfaseDBMajor + ",[Minor]=" + InterfaseDBMinor + ",[Revision]=" + InterfaseDBRevision, InterfaceDBConnection))
                    { return false; }
                }
            }

            #endregion

            #region NetworkDatabases

            if (!IsTableExists("NetworkDatabases", InterfaceDBConnection))
            {
                // This definition already includes the two image columns that the upgrade adds to
                // older files, so a newly created table matches version 1.0.2.
                if (!ExecureSQL(
                    "CREATE TABLE [NetworkDatabases]([NetworkDatabasesID] [int] IDENTITY(1,1) PRIMARY KEY,[SQL Server] [nvarchar](1000) NULL,"
                  + "[Windows Authentication] [bit] NULL,[SQL User] [nvarchar](100) NULL,[SQL Password] [image] NULL,"
                  + "[Database name] [nvarchar](1000) DEFAULT(''),[Connection time-out] [int] NULL,[Command execution time-out] [int] NULL,"
                  + "[Connection string] [image] NULL,"
                  + "[Password for show connection string] [image] NULL)"
                  , InterfaceDBConnection))//Make table  [NetworkDatabases]
                {
                    return false;
                }
            }
            #endregion

            #region SystemOptions
            // SystemOptions holds a two-level tree. Level 0 rows carry a SectionName with ParentID
            // 0, and Level 1 rows carry a KeyName and point to their section through ParentID,
            // which is how the setting procedures below write them.
            if (!IsTableExists("SystemOptions", InterfaceDBConnection))
            {
                if (!ExecureSQL("CREATE TABLE [SystemOptions]([SystemOptionsID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY" +
                                        ",[ParentID] [int],[Level] [int],[SectionName] [nvarchar](1000) NULL" +
                                        ",[KeyName] [nvarchar](1000) NULL,[ValueString] [ntext] NULL,[ValueBinary] [image] NULL)"
                                        , InterfaceDBConnection))//Make table  [SystemOptions]
                {
                    return false;
                }

                // These are the same two indexes as the 1.0.0 patch. They serve lookups by section
                // name and by parent plus key name.
                if (!ExecureSQL("CREATE INDEX IndxSystemOptions1 ON SystemOptions (SectionName)", InterfaceDBConnection))
                { return false; }
                if (!ExecureSQL("CREATE INDEX IndxSystemOptions2 ON SystemOptions (ParentID, KeyName)", InterfaceDBConnection))
                { return false; }
            }
            #endregion

            try
            {
                // Loads every NetworkDatabases row into the shared InterfaceDBDataTable. The
                // command builder lets the same adapter write changes back to the file.
                InterfaceDBDataAdapter = new SqlCeDataAdapter("SELECT * FROM NetworkDatabases", InterfaceDBConnection);
                InterfaceDBBuilder = new SqlCeCommandBuilder(InterfaceDBDataAdapter);
                InterfaceDBDataAdapter.Fill(InterfaceDBDataTable);
            }
            catch (SqlException ex)
            {
                string ExText = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ExText = ExText + "Index #" + i + "\n" +
                        "Message: " + ex.Errors[i].Message + "\n" +
                        "LineNumber: " + ex.Errors[i].LineNumber + "\n" +
                        "Source: " + ex.Errors[i].Source + "\n" +
                        "Procedure: " + ex.Errors[i].Procedure + "\n";
                }
            }

            return false;
        }

        /// <summary>
        /// Makes sure the folder layout exists next to the executable: the DataExport, Temp and
        /// Data folders, at least one .sdf in Data, and the per-user settings file. A failure
        /// inside a try block shows the exception and returns false, and the remaining steps are
        /// skipped.
        /// </summary>
        private bool DetectInterfacePatFile()
        {
            if (!Directory.Exists(thisPath + "\\DataExport"))
            {
                try
                {
                    Directory.CreateDirectory(thisPath + "\\DataExport");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }

            if (!Directory.Exists(thisPath + "\\Temp"))
            {
                try
                {
                    Directory.CreateDirectory(thisPath + "\\Temp");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }

            if (!Directory.Exists(thisPath + "\\Data"))
            {
                try
                {
                    Directory.CreateDirectory(thisPath + "\\Data");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }

            // The template is copied in as Default.sdf only when Data holds no .sdf at all. A
            // single existing file of any name skips the copy.
            string[] TemplateFile = Directory.GetFiles(thisPath + "\\Data", "*.sdf");
            if (TemplateFile.Length == 0)
            {
                try
                {
                    File.Copy(thisPath + "\\InitDatabaseEntrepreneurialGe.sdf", thisPath + "\\Data\\Default.sdf", false);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }

            // A shared JaldaDorInterface.sdf in the startup folder seeds each new user's
            // file. Without it, an empty case-sensitive database is created and the tables are
            // built on first connect.
            if (!File.Exists(InterfaceDBFile))
            {
                // Unlike the other steps, this copy is not inside a try block, so an error here
                // propagates out of CheckInterfaceDB.
                if (File.Exists(thisPath + "\\JaldaDorInterface.sdf"))
                {
                    File.Copy(thisPath + "\\JaldaDorInterface.sdf", InterfaceDBFile);
                }
                else
                {
                    try
                    {
                        // Case Sensitive=True makes text comparisons in the new file
                        // case-sensitive, so SectionName and KeyName must match case exactly. A
                        // file made by copying the seed keeps whatever setting the seed has.
                        SqlCeEngine engine = new SqlCeEngine("DataSource=" + InterfaceDBFile + "; Case Sensitive=True;");
                        engine.CreateDatabase();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// Looks up a database named InterfaceDB in the server's master.dbo.sysdatabases and
        /// returns true if a row comes back. Any exception, including a failed open, returns false.
        /// </summary>
        private bool checkOAInterfaceDatabaseExists()
        {
            string strSQL;
            SqlCeConnection objConn;
            SqlCeDataAdapter objAdapter;
            DataTable dt;
            try
            {
                objConn = new
                System.Data.SqlServerCe.SqlCeConnection("server=.\\ORIS;Trusted_Connection=yes");
                strSQL = "SELECT * FROM master.dbo.sysdatabases where name = @DatabaseName";

                // The using block disposes the connection on every return path, including the
                // early false.
                using (objConn)
                {
                    objConn.Open();
                    objConn.ChangeDatabase("master");
                    SqlCeCommand objCommand = new SqlCeCommand(strSQL, objConn);
                    objCommand.Parameters.AddWithValue("@DatabaseName", InterfaceDB);
                    objAdapter = new SqlCeDataAdapter(objCommand);
                    dt = new DataTable();
                    objAdapter.Fill(dt);
                    if (dt.Rows.Count == 0)
                        return false;

                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the first DatabaseVersion row into the Existing fields through GetIntValue. With
        /// no row, the fields keep their earlier values, which start at 0. It also replaces the
        /// shared adapter and builder, and it catches no errors itself.
        /// </summary>
        private void GetInterfaceDBVersion()
        {
            DataTable DateBaseVersion = new DataTable();
            InterfaceDBDataAdapter = new SqlCeDataAdapter(
            "SELECT [Major],[Minor],[Revision] FROM [DatabaseVersion]", InterfaceDBConnection);
            InterfaceDBBuilder = new SqlCeCommandBuilder(InterfaceDBDataAdapter);
            InterfaceDBDataAdapter.Fill(DateBaseVersion);
            if (DateBaseVersion.Rows.Count > 0)
            {
                InterfaseDBMajorExistsing = MyGalmeBex.GetIntValue(DateBaseVersion.Rows[0]["Major"].ToString());
                InterfaseDBMinorExistsing = MyGalmeBex.GetIntValue(DateBaseVersion.Rows[0]["Minor"].ToString());
                InterfaseDBRevisionExistsing = MyGalmeBex.GetIntValue(DateBaseVersion.Rows[0]["Revision"].ToString());
            }

        }


        /// <summary>
        /// Returns true only when Information_Schema.Tables has a row for the name and
        /// ExecuteScalar yields the int 1. No row gives null and false. Any exception, including a
        /// failed cast, also gives false, so an error looks the same as a missing table.
        /// </summary>
        public bool IsTableExists(string TableName, SqlCeConnection Con)
        {
            string strSQL = "SELECT 1 FROM Information_Schema.Tables " +
                             "WHERE TABLE_" + "NAME =@TableName";
            SqlCeCommand command = new SqlCeCommand(strSQL, Con);
            // A null name is sent as DBNull, which equals no table name, so the result is false.
            command.Parameters.AddWithValue("@TableName", TableName ?? (object)DBNull.Value);

            int res = -1;
            try
            {
                object result = command.ExecuteScalar();
                if (result == null)
                    return false;

                res = (int)result;

                if (res != 1)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs one statement and reports success as a bool, showing any exception in a message
        /// box. The command is bound to the InterfaceDBConnection field, not to Con; every call in
        /// this class passes that same field. ExecuteScalar serves DDL and DML alike, and its
        /// result is discarded.
        /// </summary>
        public bool ExecureSQL(string CommandText, SqlCeConnection Con)
        {
            try
            {
                SqlCeCommand Comm = new SqlCeCommand(CommandText, InterfaceDBConnection);
                Comm.ExecuteScalar();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }




        private string StoredProcedurOASetSetting()
        {
            // Builds T-SQL text for an upsert procedure. It adds the section row (Level 0,
            // ParentID 0) if it is missing, looks up its ID, adds the key row (Level 1) under it
            // if missing, then writes @Value into ValueString. Calling it twice with the same
            // section and key updates one row rather than adding a second.
            return " CREATE PROCEDURE OASetSetting @SectionName nvarchar(1000) , @KeyName nvarchar(1000) ,  @Value nvarchar(MAX)  " +
                                       "AS BEGIN " +
                                       "DECLARE @ParentID as int " +
                                       "IF NOT EXISTS (SELECT * FROM [SystemOptions] WHERE SectionName = @SectionName) " +
                                       "BEGIN " +
                                       "INSERT [SystemOptions] (SectionName,ParentID,Level) VALUES (@SectionName,0,0) " +
                                       "END" +
                                       " SELECT @ParentID = SystemOptionsID FROM SystemOptions WHERE SectionName = @SectionName " +
                                       "IF NOT EXISTS (SELECT * FROM [SystemOptions] WHERE ParentID = @ParentID AND KeyName = @KeyName ) " +
                                       "BEGIN " +
                                       "INSERT [SystemOptions] (KeyName,ParentID,Level) VALUES (@KeyName,@ParentID,1) " +
                                       "END" +
                                       " UPDATE [SystemOptions] SET ValueString = @Value " +
                                       " WHERE ParentID = @ParentID AND KeyName = @KeyName " +
                                       "END   ";
        }

        private string StoredProcedurOAGetSetting()
        {
            // Matching reader: selects the ValueString of the key named @KeyName whose parent is
            // any section row named @SectionName. With no match the result set is empty.
            return "CREATE PROCEDURE OAGetSetting @SectionName nvarchar(1000) , @KeyName nvarchar(1000) " +
                                        "AS " +
                                        "BEGIN " +
                                        "SELECT ValueString FROM [SystemOptions]  WHERE ParentID IN (SELECT  SystemOptionsID FROM SystemOptions WHERE SectionName = @SectionName) AND KeyName = @KeyName"
                         + "\tEND  ";
        }

        private string StoredProcedurOASetSettingBinary()
        {
            // Same upsert as StoredProcedurOASetSetting, except the value goes into ValueBinary as
            // varbinary(MAX) and ValueString is left unchanged.
            return " CREATE PROCEDURE OASetSettingBinary @SectionName nvarchar(1000) , @KeyName nvarchar(1000) , @ValueBinary varbinary(MAX) " +
                                       "  AS " +
                                       "BEGIN " +
                                       "DECLARE @ParentID as int " +
                                       "IF NOT EXISTS (SELECT * FROM [SystemOptions] WHERE SectionName = @SectionName) " +
                                       "BEGIN " +
                                       "INSERT [SystemOptions] (SectionName,ParentID,Level) VALUES (@SectionName,0,0) " +
                                       "END" +
                                       " SELECT @ParentID = SystemOptionsID FROM SystemOptions WHERE SectionName = @SectionName " +
                                       "IF NOT EXISTS (SELECT * FROM [SystemOptions] WHERE ParentID = @ParentID AND KeyName = @KeyName ) " +
                                       "BEGIN " +
                                       "INSERT [SystemOptions] (KeyName,ParentID,Level) VALUES (@KeyName,@ParentID,1) " +
                                       "END" +
                                       " UPDATE [SystemOptions] SET ValueBinary = @ValueBinary " +
                                       " WHERE ParentID = @ParentID AND KeyName = @KeyName " +
                                       "END   ";
        }

        private string StoredProcedurOAGetSettingBinary()
        {
            // Binary counterpart of StoredProcedurOAGetSetting; it returns ValueBinary.
            return "CREATE PROCEDURE OAGetSettingBinary @SectionName nvarchar(1000) , @KeyName nvarchar(1000) " +
                                        "AS " +
                                        "BEGIN " +
                                        "SELECT ValueBinary FROM [SystemOptions]  WHERE ParentID IN (SELECT  SystemOptionsID FROM SystemOptions WHERE SectionName = @SectionName) AND KeyName = @KeyName"
                         + "\tEND  ";
        }

        private string View_SystemOptions()
        {
            // SELECT text for a flat view of the tree. Option name is SectionName for Level 0 rows
            // and KeyName for Level 1, and any other level gives NULL. Value binary shows '*' when
            // binary data exists and an empty string otherwise, so the blob itself is never
            // returned.
            return    "SELECT SystemOptionsID,ParentID,Level, [Option name] = Case when [Level]=0 THEN SectionName when [Level]=1 THEN KeyName END , ValueString as [Value], " +
                     "  [Value binary] = Case when [ValueBinary] IS NULL THEN '' when [ValueBinary] IS NOT NULL THEN '*' END FROM SystemOptions ";
        }

        /// <summary>
        /// Restores the selection saved under section CurrentDB through MyVELVETRO_Tools.GetSetting
        /// and writes it into the ref parameters. Returns true when a database name is known:
        /// either a saved local name, or a non-empty DatabaseName after GetDatabasePropertiesFromUI
        /// for a network selection.
        /// </summary>
        public bool GetCurrentDatabasePropertiesFromUI(ref bool IsNetworkDatabase, ref int CurrentRowInNetworkDB,
        ref string DatabaseName, ref string UserName, ref string SQLServer, ref bool UseWindowsAuthentication,
        ref string DatabaseUserName, ref string DatabaseUserPassword, ref int ConnectionTimeout, ref int CommandExecutionTimeout,
        OA_InterfaceOptions.ORIS_Interface MyORIS_Interface, ref string ConnectionString)
        {


            UserName = MyVELVETRO_Tools.GetSetting("CurrentDB", "UserName", "sa", MyORIS_Interface, true);
            // Boolean.Parse accepts only True or False, in any letter case and with surrounding
            // spaces. Any other stored text throws.
            IsNetworkDatabase = Boolean.Parse(MyVELVETRO_Tools.GetSetting("CurrentDB", "IsNetworkDatabase", "False", MyORIS_Interface, true).ToString());
            if (!IsNetworkDatabase)
            {
                DatabaseName = MyVELVETRO_Tools.GetSetting("CurrentDB", "DatabaseName", "", MyORIS_Interface, true).ToString();
                // With no saved name, the first .sdf in Data is proposed; for example,
                // Data\Default.sdf gives DatabaseName Default. False is still returned, marking
                // that no selection was stored.
                if (DatabaseName == "")
                {
                    string[] dataFiles = Directory.GetFiles(Application.StartupPath + "\\Data", "*.sdf");
                    if (dataFiles.Length != 0)
                    {
                        DatabaseName = Path.GetFileNameWithoutExtension(dataFiles[0]);
                    }
                    return false;
                }
            }
            else
            {
                // int.Parse throws on a stored value that is not an integer, including the empty
                // default, so a network selection needs a saved row ID.
                CurrentRowInNetworkDB = int.Parse(MyVELVETRO_Tools.GetSetting("CurrentDB", "CurrentRowInNetworkDB", "", MyORIS_Interface, true).ToString());
                // The remaining ref parameters are filled from that NetworkDatabases row. If no
                // row has that ID, they keep the values passed in.
                this.GetDatabasePropertiesFromUI(CurrentRowInNetworkDB, ref DatabaseName, ref UserName, ref SQLServer, ref UseWindowsAuthentication,
                 ref DatabaseUserName, ref DatabaseUserPassword, ref ConnectionTimeout, ref CommandExecutionTimeout, MyORIS_Interface, ref ConnectionString);
                if (DatabaseName == "")
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Loads one NetworkDatabases row by ID through the caller's
        /// MyORIS_Interface.InterfaceDBConnection, not this instance's connection, and copies its
        /// fields into the ref parameters. The ID is an int, so concatenating it into the SQL
        /// produces plain digits. With no matching row nothing is assigned, and UserName is never
        /// assigned here.
        /// </summary>
        public void GetDatabasePropertiesFromUI(int CurrentRowInNetworkDB, ref string DatabaseName, ref string UserName, ref string SQLServer, ref bool UseWindowsAuthentication,
              ref string DatabaseUserName, ref string DatabaseUserPassword, ref int ConnectionTimeout, ref int CommandExecutionTimeout,
              OA_InterfaceOptions.ORIS_Interface MyORIS_Interface, ref string ConnectionString)
        {

            try
            {
                DataTable TemporaryDatabaseList = new DataTable();
                InterfaceDBDataAdapter = new SqlCeDataAdapter("SELECT * FROM NetworkDataBases WHERE NetworkDatabasesID=" + CurrentRowInNetworkDB, MyORIS_Interface.InterfaceDBConnection);
                InterfaceDBBuilder = new SqlCeCommandBuilder(InterfaceDBDataAdapter);
                InterfaceDBDataAdapter.Fill(TemporaryDatabaseList);
                if(TemporaryDatabaseList.Rows.Count>0)
                {
                DatabaseName = TemporaryDatabaseList.Rows[0]["Database name"].ToString();
                SQLServer = TemporaryDatabaseList.Rows[0]["SQL Server"].ToString();
                // Windows Authentication must hold a value, because a NULL cell becomes an empty
                // string, which Boolean.Parse rejects.
                UseWindowsAuthentication = Boolean.Parse(TemporaryDatabaseList.Rows[0]["Windows Authentication"].ToString());
                DatabaseUserName = TemporaryDatabaseList.Rows[0]["SQL User"].ToString();
                // SQL Password is stored as image bytes and passed through
                // MyGalmeBex.DecreptPassword. The byte[] cast requires the cell to be non-NULL.
                DatabaseUserPassword = MyGalmeBex.DecreptPassword((byte[])TemporaryDatabaseList.Rows[0]["SQL Password"]);
                ConnectionTimeout = MyGalmeBex.GetIntValue(TemporaryDatabaseList.Rows[0]["Connection time-out"].ToString());
                CommandExecutionTimeout = MyGalmeBex.GetIntValue(TemporaryDatabaseList.Rows[0]["Command execution time-out"].ToString());
                // Connection string is optional: a NULL cell leaves ConnectionString as it was
                // passed in.
                if (!DBNull.Value.Equals(TemporaryDatabaseList.Rows[0]["Connection string"]))
                {
                    ConnectionString = MyGalmeBex.DecreptPassword((byte[])TemporaryDatabaseList.Rows[0]["Connection string"]); ;
                }
                }
            }
            catch (SqlException ex)
            {
                string ExText = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ExText = ExText + "Index #" + i + "\n" +
                        "Message: " + ex.Errors[i].Message + "\n" +
                        "LineNumber: " + ex.Errors[i].LineNumber + "\n" +
                        "Source: " + ex.Errors[i].Source + "\n" +
                        "Procedure: " + ex.Errors[i].Procedure + "\n";
                }
            }

        }


    }

}
