/*
 * Sets up the interface settings store, a SQL Server Compact file beside the executable, and reads
 * database connection properties from it. CheckInterfaceDB fixes the file path and then calls
 * DetectInterfacePatFile, which creates the working folders, seeds Data\Default.sdf when no .sdf
 * exists and creates the interface file if it is absent. ConnectAndCheckConsistencyInterfaceFile
 * then opens the file, creates or upgrades the version, NetworkDatabases and SystemOptions tables,
 * and fills a DataTable from NetworkDatabases. The connection, adapter, builder and version fields
 * are shared across these steps, so they must run in this order. The two properties methods later
 * read the current database choice from settings and from one NetworkDatabases row.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;
using System.Data.SqlClient;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceTools;
using OA_InterfaceOptions;
using IxsaLor;
using MelroRo;
using VELVETRO;
using System.Data.SqlServerCe;
using System.Data;

namespace BralaDex
{
    /// <summary>
    /// Prepares the local settings file JaldaDorInterface.sdf in the startup folder: creates
    /// it if missing, brings its tables and indexes up to the version below, and loads the
    /// NetworkDatabases list.
    /// </summary>
    class ClassInterfaceDB
    {
        /// <summary>
        /// Target version 1.0.1, with Minor left at its default of 0. It is written to
        /// DatabaseVersion when that table is created or when the stored version differs.
        /// </summary>
        private int InterfaseDBMajor = 1;
        private int InterfaseDBMinor;
        private int InterfaseDBRevision = 1;
        /// <summary>
        /// Stored version filled by FillInterfaceDBVersion. These fields stay 0.0.0 if
        /// DatabaseVersion has no row.
        /// </summary>
        private int InterfaseDBMajorExistsing;
        private int InterfaseDBMinorExistsing;
        private int InterfaseDBRevisionExistsing;
        private SqlCeConnection InterfaceDBConnection = new SqlCeConnection();
        /// <summary>
        /// The adapter and builder are reassigned by FillInterfaceDBVersion, the consistency check
        /// and GetDatabasePropertiesFromUI, so each holds whatever the last of these calls set.
        /// </summary>
        private SqlCeDataAdapter InterfaceDBDataAdapter;
        private SqlCeCommandBuilder InterfaceDBBuilder;
        private DataTable InterfaceDBDataTable = new DataTable();

        /// <summary>
        /// Base name of the settings file, which resolves to
        /// &lt;StartupPath&gt;\JaldaDorInterface.sdf.
        /// </summary>
        string InterfaceDB = "JaldaDorInterface";
        string InterfaceDBFile = "";

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyGalmeBex = new GalmeBex.ORIS_Tools();
        string thisPath;

        /// <summary>
        /// thisPath and InterfaceDBFile must be set first, because both following steps build paths
        /// from them. The connection is returned whatever the two steps report, so a caller can
        /// check its State to see whether it opened.
        /// </summary>
        public SqlCeConnection CheckInterfaceDB()
        {
            thisPath = Application.StartupPath;
            InterfaceDBFile = thisPath + "\\" + InterfaceDB + ".sdf";
            DetectInterfacePatFile();
            ConnectAndCheckConsistencyInterfaceFile();
            return InterfaceDBConnection;
        }
        /// <summary>
        /// Opens the interface file and brings its schema up to date. An open failure is shown and
        /// stops here. A missing DatabaseVersion table is created with one row holding the target
        /// version. An existing one is read, upgraded if it stores 1.0.0, and rewritten when it
        /// differs from the target. NetworkDatabases and SystemOptions are then created if absent,
        /// and finally NetworkDatabases is loaded into InterfaceDBDataTable.
        /// </summary>
        private bool ConnectAndCheckConsistencyInterfaceFile()
        {
            // OpenCeFile
            InterfaceDBConnection = new SqlCeConnection("Data Source = " + InterfaceDBFile);
            try
            {
                InterfaceDBConnection.Open();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            //  Проверка совместимости файла интерфейсной базы данных
            if (!IsTableExists("DatabaseVersion", InterfaceDBConnection))
            {
                // The IDENTITY key gives the single version row id 1. Later code only reads the
                // first row and updates all rows.
                if (!ExecureSQL("CREATE TABLE [DatabaseVersion]([DatabaseVersionID] [int] IDENTITY(1,1) PRIMARY KEY,[Major] [int],[Minor] [int],[Revision] [int])", InterfaceDBConnection))
                {
                    return false;
                }
                // With the field values above, this inserts VALUES (1,0,1).
                if (!ExecureSQL(" INSERT INTO [DatabaseVersion] ([Major],[Minor],[Revision]) VALUES (" + InterfaseDBMajor.ToString() + "," + InterfaseDBMinor.ToString() + "," + InterfaseDBRevision.ToString() + ") ", InterfaceDBConnection))
                {
                    return false;
                }
            }
            else
            {
                // Must run before the comparisons below, which use the stored version fields.
                FillInterfaceDBVersion();

                // A stored version of exactly 1.0.0 gets the two SystemOptions indexes that a
                // freshly created SystemOptions table receives further down.
                if (InterfaseDBMajorExistsing==1 && InterfaseDBMinorExistsing == 0 && InterfaseDBRevisionExistsing == 0)
                {
                    if (!ExecureSQL("CREATE INDEX IndxSystemOptions1 ON SystemOptions (SectionName)", InterfaceDBConnection))
                    {
                        return false;
                    }
                    if (!ExecureSQL("CREATE INDEX IndxSystemOptions2 ON SystemOptions (ParentID, KeyName)", InterfaceDBConnection))
                    {
                        return false;
                    }
                }

                // For example, a stored 1.0.0 differs from the target 1.0.1 in Revision, so the
                // row is rewritten. The UPDATE has no WHERE and sets every row of the table.
                if( InterfaseDBMajor != InterfaseDBMajorExistsing || InterfaseDBMinor != InterfaseDBMinorExistsing || InterfaseDBRevision != InterfaseDBRevisionExistsing)
                {
                    if (!ExecureSQL(" UPDATE [DatabaseVersion] SET [Major]=" + InterfaseDBMajor.ToString() + ",[Minor]=" + InterfaseDBMinor.ToString() + ",[Revision]=" + InterfaseDBRevision.ToString() + "", InterfaceDBConnection))
                    {
                        return false;
                    }
                }
            }

            //CheckInterfacesystemOptions
            if (!IsTableExists("NetworkDatabases", InterfaceDBConnection))
            {
                // Column names contain spaces and are read back by these exact names in
                // GetDatabasePropertiesFromUI. That method casts SQL Password, stored as image, to
                // a byte array.
                if (!ExecureSQL("CREATE TABLE [NetworkDatabases]([NetworkDatabasesID] [int] IDENTITY(1,1) PRIMARY KEY,[SQL Server] [nvarchar](1000) NULL,[Windows Authentication] [bit] NULL,[SQL User] [nvarchar](100) NULL,[SQL Password] [image] NULL,[Database name] [nvarchar](1000) DEFAULT(''),[Connection time-out] [int] NULL,[Command execution time-out] [int] NULL)", InterfaceDBConnection))
                {
                    return false;
                }
            }
            if (!IsTableExists("SystemOptions", InterfaceDBConnection))
            {
                // Holds a two-level tree, as the stored procedure texts below use it. Level 0 rows
                // are sections with ParentID 0, and Level 1 rows are keys whose ParentID is their
                // section's SystemOptionsID.
                if (!ExecureSQL("CREATE TABLE [SystemOptions]([SystemOptionsID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,[ParentID] [int],[Level] [int],[SectionName] [nvarchar](1000) NULL,[KeyName] [nvarchar](1000) NULL,[ValueString] [ntext] NULL,[ValueBinary] [image] NULL)", InterfaceDBConnection))
                {
                    return false;
                }

                if (!ExecureSQL("CREATE INDEX IndxSystemOptions1 ON SystemOptions (SectionName)", InterfaceDBConnection))
                {
                    return false;
                }
                if (!ExecureSQL("CREATE INDEX IndxSystemOptions2 ON SystemOptions (ParentID, KeyName)", InterfaceDBConnection))
                {
                    return false;
                }
            }

            string ErrorString;
            try
            {
                // The command builder derives insert, update and delete commands for this adapter
                // from the SELECT * query.
                InterfaceDBDataAdapter = new SqlCeDataAdapter("SELECT * FROM NetworkDatabases", InterfaceDBConnection);
                InterfaceDBBuilder = new SqlCeCommandBuilder(InterfaceDBDataAdapter);
                InterfaceDBDataAdapter.Fill(InterfaceDBDataTable);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ErrorString = "";
                // Gathers the index, message, line number, source and procedure of each error into
                // one text block per error.
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    ErrorString += "Index #" + i + "\n" +
                        "Message: " + ex.Errors[i].Message + "\n" +
                        "LineNumber: " + ex.Errors[i].LineNumber + "\n" +
                        "Source: " + ex.Errors[i].Source + "\n" +
                        "Procedure: " + ex.Errors[i].Procedure + "\n";
                }
            }
            return false;
        }
        /// <summary>
        /// Creates the DataExport, Temp and Data folders under the startup path. Any creation
        /// failure is shown and returns false before the later steps run. Data\Default.sdf is
        /// copied from InitDatabaseEntrepreneurialGe.sdf only when Data holds no .sdf at all, and
        /// the copy never overwrites. The interface file is created last, and only if it does not
        /// exist.
        /// </summary>
        private bool DetectInterfacePatFile()
        {
            if (!Directory.Exists(thisPath + "\\DataExport"))
            {
                try
                {
                    Directory.CreateDirectory(thisPath + "\\DataExport");
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            if (!Directory.Exists(thisPath + "\\Temp"))
            {
                try
                {
                    Directory.CreateDirectory(thisPath + "\\Temp");
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            if (!Directory.Exists(thisPath + "\\Data"))
            {
                try
                {
                    Directory.CreateDirectory(thisPath + "\\Data");
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            string[] files = Directory.GetFiles(thisPath + "\\Data", "*.sdf");
            if (files.Length == 0)
            {
                try
                {
                    // Default.sdf matches the "Default" database name read in
                    // GetCurrentDatabasePropertiesFromUI and the Data\<name>.sdf path that
                    // CeDatabaseConnection opens.
                    System.IO.File.Copy(thisPath + "\\InitDatabaseEntrepreneurialGe.sdf", thisPath + "\\Data\\Default.sdf", false);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            if (!File.Exists(InterfaceDBFile))
            {
                try
                {
                    // The file is created with Case Sensitive=True, so text comparisons in it,
                    // such as the SectionName and KeyName lookups, distinguish letter case.
                    SqlCeEngine engine = new SqlCeEngine("DataSource=" + InterfaceDBFile + "; Case Sensitive=True;");
                    engine.CreateDatabase();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Looks up a database named by InterfaceDB in master.dbo.sysdatabases. It returns true
        /// when at least one row comes back, and false when none do or when any exception is
        /// thrown.
        /// </summary>
        private bool checkOAInterfaceDatabaseExists()
        {
            bool isexists = false;
            try
            {
                SqlCeConnection Con = new SqlCeConnection("server=.\\ORIS;Trusted_Connection=yes");
                String sql = "SELECT * FROM master.dbo.sysdatabases where name = '" + InterfaceDB + "'";
                using (SqlCeConnection conn = Con)
                {
                    Con.Open();
                    Con.ChangeDatabase("master");
                    SqlCeDataAdapter adap = new SqlCeDataAdapter(sql, Con);
                    DataTable dt = new DataTable();
                    adap.Fill(dt);
                    if (dt.Rows.Count == 0)
                    {
                        isexists = false;
                    }
                    else
                    {
                        isexists = true;
                    }
                }
            }
            catch
            {
                isexists = false;
            }
            return isexists;
        }
        /// <summary>
        /// Reads only the first DatabaseVersion row and converts each column's text with
        /// MyGalmeBex.GetIntValue. With no row the fields are left unchanged. There is no try, so a
        /// query failure propagates to the caller.
        /// </summary>
        private void FillInterfaceDBVersion()
        {
            DataTable DatabaseDataTable = new DataTable();
            InterfaceDBDataAdapter = new SqlCeDataAdapter("SELECT [Major],[Minor],[Revision] FROM [DatabaseVersion]", InterfaceDBConnection);
            InterfaceDBBuilder = new SqlCeCommandBuilder(InterfaceDBDataAdapter);
            InterfaceDBDataAdapter.Fill(DatabaseDataTable);
            if (DatabaseDataTable.Rows.Count > 0)
            {
                InterfaseDBMajorExistsing = MyGalmeBex.GetIntValue(DatabaseDataTable.Rows[0]["Major"].ToString());
                InterfaseDBMinorExistsing = MyGalmeBex.GetIntValue(DatabaseDataTable.Rows[0]["Minor"].ToString());
                InterfaseDBRevisionExistsing = MyGalmeBex.GetIntValue(DatabaseDataTable.Rows[0]["Revision"].ToString());
            }
        }

        /// <summary>
        /// SELECT 1 yields one int row when TABLE_NAME matches, or a null scalar when it does not,
        /// which gives false. A null name is searched as "". Unlike the SQL Server version, errors
        /// return false without a message box.
        /// </summary>
        public bool IsTableExists(string TableName, SqlCeConnection Con)
        {
            //Перевірка на існуваня таблиці
            string sql = "SELECT 1 FROM Information_Schema.Tables WHERE TABLE_NAME = @TableName";
            SqlCeCommand command = new SqlCeCommand(sql, Con);
            command.Parameters.AddWithValue("@TableName", TableName ?? "");
            int exists = 0;
            try
            {
                object status = command.ExecuteScalar();
                if (status == null)
                {
                    return false;
                }
                exists = (int)status;
                if (exists != 1)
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
        /// Runs the text with ExecuteScalar and discards the result. The command is bound to the
        /// InterfaceDBConnection field, so that field must already be open. Errors are shown in a
        /// message box and return false.
        /// </summary>
        public bool ExecureSQL(string CommandText, SqlCeConnection Con)
        {
            try
            {
                SqlCeCommand command = new SqlCeCommand(CommandText, InterfaceDBConnection);
                command.ExecuteScalar();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "JaldaDor", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Text of a procedure that ensures a section row (Level 0, ParentID 0) exists, looks up
        /// its id, and ensures a key row (Level 1) exists under it. It then sets that key's
        /// ValueString. For example, section CurrentDB with key UserName ends as one Level 0 row
        /// and one Level 1 row.
        /// </summary>
        string StoredProcedurOASetSetting()
        {
            return " CREATE PROCEDURE OASetSetting @SectionName nvarchar(1000) , @KeyName nvarchar(1000) ,  @Value nvarchar(MAX)  AS BEGIN DECLARE @ParentID as int IF NOT EXISTS (SELECT * FROM [SystemOptions] WHERE SectionName = @SectionName) BEGIN INSERT [SystemOptions] (SectionName,ParentID,Level) VALUES (@SectionName,0,0) END SELECT @ParentID = SystemOptionsID FROM SystemOptions WHERE SectionName = @SectionName IF NOT EXISTS (SELECT * FROM [SystemOptions] WHERE ParentID = @ParentID AND KeyName = @KeyName ) BEGIN INSERT [SystemOptions] (KeyName,ParentID,Level) VALUES (@KeyName,@ParentID,1) END UPDATE [SystemOptions] SET ValueString = @Value  WHERE ParentID = @ParentID AND KeyName = @KeyName END   ";
        }
        string StoredProcedurOAGetSetting()
        {
            return "CREATE PROCEDURE OAGetSetting @SectionName nvarchar(1000) , @KeyName nvarchar(1000) AS BEGIN SELECT ValueString FROM [SystemOptions]  WHERE ParentID IN (SELECT  SystemOptionsID FROM SystemOptions WHERE SectionName = @SectionName) AND KeyName = @KeyName\tEND  ";
        }
        string StoredProcedurOASetSettingBinary()
        {
            return " CREATE PROCEDURE OASetSettingBinary @SectionName nvarchar(1000) , @KeyName nvarchar(1000) , @ValueBinary varbinary(MAX)   AS BEGIN DECLARE @ParentID as int IF NOT EXISTS (SELECT * FROM [SystemOptions] WHERE SectionName = @SectionName) BEGIN INSERT [SystemOptions] (SectionName,ParentID,Level) VALUES (@SectionName,0,0) END SELECT @ParentID = SystemOptionsID FROM SystemOptions WHERE SectionName = @SectionName IF NOT EXISTS (SELECT * FROM [SystemOptions] WHERE ParentID = @ParentID AND KeyName = @KeyName ) BEGIN INSERT [SystemOptions] (KeyName,ParentID,Level) VALUES (@KeyName,@ParentID,1) END UPDATE [SystemOptions] SET ValueBinary = @ValueBinary  WHERE ParentID = @ParentID AND KeyName = @KeyName END   ";
        }
        /// <summary>
        /// Reads ValueBinary instead of ValueString, with the same section and key matching as
        /// OAGetSetting.
        /// </summary>
        string StoredProcedurOAGetSettingBinary()
        {
            return "CREATE PROCEDURE OAGetSettingBinary @SectionName nvarchar(1000) , @KeyName nvarchar(1000) AS BEGIN SELECT ValueBinary FROM [SystemOptions]  WHERE ParentID IN (SELECT  SystemOptionsID FROM SystemOptions WHERE SectionName = @SectionName) AND KeyName = @KeyName\tEND  ";
        }

        /// <summary>
        /// Flattens the tree for display. Option name shows SectionName for Level 0 rows and
        /// KeyName for Level 1 rows. Value binary shows '*' when binary data is stored and ''
        /// otherwise.
        /// </summary>
        string View_SystemOptions()
        {
            return "SELECT SystemOptionsID,ParentID,Level, [Option name] = Case when [Level]=0 THEN SectionName when [Level]=1 THEN KeyName END , ValueString as [Value],   [Value binary] = Case when [ValueBinary] IS NULL THEN '' when [ValueBinary] IS NOT NULL THEN '*' END FROM SystemOptions ";
        }
        /// <summary>
        /// Reads the CurrentDB settings. In local mode only DatabaseName is read. In network mode
        /// the stored row id selects a NetworkDatabases row, and GetDatabasePropertiesFromUI fills
        /// the remaining values from it; that method never sets UserName. The method returns false
        /// when DatabaseName ends up empty. bool.Parse and int.Parse throw FormatException unless
        /// the stored texts are "True"/"False" and an integer, respectively.
        /// </summary>
        public bool GetCurrentDatabasePropertiesFromUI(ref bool IsNetworkDatabase, ref int CurrentRowInNetworkDB, ref string DatabaseName, ref string UserName, ref string SQLServer, ref bool UseWindowsAuthentication, ref string DatabaseUserName, ref string DatabaseUserPassword, ref int ConnectionTimeout, ref int CommandExecutionTimeout, ORIS_Interface MyORIS_Interface)
        {
            UserName = MyVELVETRO_Tools.GetSetting("CurrentDB", "UserName", "sa", MyORIS_Interface, true);
            IsNetworkDatabase = bool.Parse(MyVELVETRO_Tools.GetSetting("CurrentDB", "IsNetworkDatabase", "False", MyORIS_Interface, true).ToString());
            if (!IsNetworkDatabase)
            {
                DatabaseName = MyVELVETRO_Tools.GetSetting("CurrentDB", "DatabaseName", "Default", MyORIS_Interface, true).ToString();
                if (DatabaseName == "")
                {
                    return false;
                }
            }
            else
            {
                CurrentRowInNetworkDB = int.Parse(MyVELVETRO_Tools.GetSetting("CurrentDB", "CurrentRowInNetworkDB", "", MyORIS_Interface, true).ToString());
                GetDatabasePropertiesFromUI(CurrentRowInNetworkDB, ref DatabaseName, ref UserName, ref SQLServer, ref UseWindowsAuthentication, ref DatabaseUserName, ref DatabaseUserPassword, ref ConnectionTimeout, ref CommandExecutionTimeout, MyORIS_Interface);
                if (DatabaseName == "")
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Queries NetworkDataBases by id on MyORIS_Interface.InterfaceDBConnection, not on this
        /// class's connection field. When no row matches, every ref value keeps what the caller
        /// passed in.
        /// </summary>
        public void GetDatabasePropertiesFromUI(int CurrentRowInNetworkDB, ref string DatabaseName, ref string UserName, ref string SQLServer, ref bool UseWindowsAuthentication, ref string DatabaseUserName, ref string DatabaseUserPassword, ref int ConnectionTimeout, ref int CommandExecutionTimeout, ORIS_Interface MyORIS_Interface)
        {
            string Text;

            try
            {
                DataTable DatabaseDataTable = new DataTable();
                InterfaceDBDataAdapter = new SqlCeDataAdapter("SELECT * FROM NetworkDataBases WHERE NetworkDatabasesID=" + CurrentRowInNetworkDB, MyORIS_Interface.InterfaceDBConnection);
                InterfaceDBBuilder = new SqlCeCommandBuilder(InterfaceDBDataAdapter);
                InterfaceDBDataAdapter.Fill(DatabaseDataTable);
                if (DatabaseDataTable.Rows.Count > 0)
                {
                    DatabaseName = DatabaseDataTable.Rows[0]["Database name"].ToString();
                    SQLServer = DatabaseDataTable.Rows[0]["SQL Server"].ToString();
                    // A NULL in this bit column yields an empty string, which bool.Parse rejects
                    // with FormatException. Only SqlException is caught here, so that exception
                    // propagates.
                    UseWindowsAuthentication = bool.Parse(DatabaseDataTable.Rows[0]["Windows Authentication"].ToString());
                    DatabaseUserName = DatabaseDataTable.Rows[0]["SQL User"].ToString();
                    // A NULL SQL Password arrives as DBNull, and the byte-array cast then throws
                    // InvalidCastException, which also propagates.
                    DatabaseUserPassword = MyGalmeBex.DecreptPassword((Byte[])DatabaseDataTable.Rows[0]["SQL Password"]);
                    ConnectionTimeout = MyGalmeBex.GetIntValue(DatabaseDataTable.Rows[0]["Connection time-out"].ToString());
                    CommandExecutionTimeout = MyGalmeBex.GetIntValue(DatabaseDataTable.Rows[0]["Command execution time-out"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Builds the same per-error text block as the consistency check does.
                Text = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    Text += "Index #" + i + "\n" +
                        "Message: " + ex.Errors[i].Message + "\n" +
                        "LineNumber: " + ex.Errors[i].LineNumber + "\n" +
                        "Source: " + ex.Errors[i].Source + "\n" +
                        "Procedure: " + ex.Errors[i].Procedure + "\n";
                }
            }

        }

    }
}
