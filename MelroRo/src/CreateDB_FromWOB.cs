/*
 * Builds a new application database from a WOB data folder. Each public CreateDataBaseFromWOB
 * overload runs the same pipeline: refuse a target that already exists, build the Temp\temp.xml
 * path, run wobtooa.exe to export the folder to that XML, and load the XML into WOB_DataSet. The
 * Compact Edition overload then copies an initial .sdf into the Data folder, and the SQL Server
 * overload has MoveSQLDB create the server database. Both routes save a few reference tables
 * before ClearDatabaseTables runs, then hand over to FillDataCEDatabase, and delete or drop the
 * new database if filling fails. Dispose releases the helpers, the dataset and the cached tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Diagnostics;
using System.IO;
using System.Data.SqlServerCe;
using System.Data.OleDb;
using System.Data.SqlClient;
using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;
using System.Security;

namespace MelroRo
{
    public partial class CreateDB_FromWOB : IDisposable  
    {

        /// <summary>
        /// Filled only by HaspDetect, which passes it by ref to HASP_MEMO.
        /// </summary>
        LicenseTypeENUM LicenseType;
        /// <summary>
        /// Holds every table that ReadDatasetFromXML loads from the exported XML; Dispose empties
        /// and removes it.
        /// </summary>
        DataSet WOB_DataSet;
        DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Set only by the Compact Edition overload; the SQL Server overload leaves it as it was.
        /// </summary>
        DataBase ActiveDatabase;
        /// <summary>
        /// Connection to the database being created, assigned in CreateEmptyCEDatabase or
        /// FillDataSQLDatabase; it is null until one of them runs, which is why Dispose checks it.
        /// </summary>
        DataBase NewDataBase;
        int PrevousCityID;
        int PrevousBanksID;

        
        string[] DocName;
        /// <summary>
        /// When true, an existing temp.xml is reused instead of running the exporter again, and the
        /// file is kept after reading.
        /// </summary>
        bool UseOldXML;
        int MaxCEDatabaseSize;


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// All work happens on the disposing path; called with false, nothing is released. The
        /// helper objects are disposed without null checks, so they must be set by the time this
        /// runs.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                MyVELVETRO_Tools.Dispose();
                MyORIS_Tools.Dispose();
                MyMelroRo_Tools.Dispose();
                MyUsers.Dispose();
                MyCurrency.Dispose();
                MyPerson.Dispose();
                MyCity.Dispose();
                MyBanks.Dispose();

                if (NewDataBase != null)
                {
                    NewDataBase.Dispose();
                }

                if (WOB_DataSet != null)
                {
                    //Close all tables first
                    for (int i = WOB_DataSet.Tables.Count - 1; i >= 0; i--)
                    {
                        WOB_DataSet.Tables[i].Clear();
                    }//for (int i = WOB_DataSet.Tables.Count - 1; i >= 0; i--)

                    //Remove tables and close them 
                    for (int i = WOB_DataSet.Tables.Count - 1; i >= 0; i--)
                    {
                        // Walking from the last index down means removing a table never shifts the
                        // index of a table still to be visited.
                        string strTableName = WOB_DataSet.Tables[i].TableName;
                        WOB_DataSet.Tables.Remove(strTableName);
                    }//for (int i = WOB_DataSet.Tables.Count - 1; i >= 0; i--)

                    //dispose the dataset
                    WOB_DataSet.Dispose();
                    WOB_DataSet = null;

                }//if (WOB_DataSet != null)
           

                // The cached tables are only dereferenced, not disposed, so they become
                // collectable together with this object.
                CityDT = null;
                ItemUnits = null;
                Accounts = null;
                DBMAccounts = null;
                TreePointTransactionID = null;
                OrganizationList = null;
                PersonList = null;
                EmployeeList = null;
                FixedAssetsList = null;
                Stats = null;
                SalaryAccounts = null;
                SalaryResultFields = null;
                OA_SystemOptions = null;
                ManufacturingAccounts = null;
            }

        }


        #region Main
        /// <summary>
        /// Compact Edition entry point. It returns false at the first failing step, and each step
        /// shows its own message first. When NewDatabaseWillBeCompactEdition is false, it stops
        /// after loading the XML and returns true without creating a database.
        /// </summary>
        public bool CreateDataBaseFromWOB(DataBase pActiveDatabase, bool NewDatabaseWillBeCompactEdition, string pNewDatabaseName, string pWOB_Folder, 
            DORVOTRO_Interface pMyDORVOTRO_Interface, bool pUseOldXML = false)
        {
            ActiveDatabase = pActiveDatabase;
            NewDatabaseName = pNewDatabaseName;
            WOB_Folder = pWOB_Folder;
            MyDORVOTRO_Interface = pMyDORVOTRO_Interface;
            ErrorDescription = "";
            UseOldXML = pUseOldXML;

            ProcessSW.Start();

            // The setting is read as text with "4091" passed as the fallback and then converted to
            // int.
            MaxCEDatabaseSize = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentDB", "MaxDatabaseSize", "4091", MyDORVOTRO_Interface, true));

            //Path
            string strAppPath = System.Windows.Forms.Application.StartupPath;
            // Refuses a name whose file already exists, e.g. the name Shop checks
            // StartupPath\Data\Shop.sdf.
            if (File.Exists(strAppPath + @"\Data\" + NewDatabaseName + ".sdf"))
            {
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Can't create Database.</T>" + "\n" + "<T>Local Database already exists!</T>", MyDORVOTRO_Interface, "MelroRo"),
                    MyVELVETRO_Tools.TranslateString("Create local Database.", MyDORVOTRO_Interface, "MelroRo"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }//

            //Preparing path info 
            if (!PreparePathInfo()) { return false; }
            

            //Calling wobtooa.exe to create an xml file
            if (!CallXMLCreator()) { return false; }


            //Saving the current WOB database path
            MyVELVETRO_Tools.SetSetting("CurrentSettings", "WOB_DB_Location", pWOB_Folder, MyDORVOTRO_Interface);


            //Reading the content from xml into DataSet  
            if (!ReadDatasetFromXML()) { return false; }


            //Creating database and inserting subsequent initial data into it based on selected options.
            if (NewDatabaseWillBeCompactEdition)
            {
                // Copies and opens the initial database; on failure no cleanup is needed here.
                if (!CreateEmptyCEDatabase(pNewDatabaseName)) { return false; }

                if (!FillDataCEDatabase())
                {                   
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, NewDataBase, "", true);
                    // The half-filled file is closed and deleted so that a retry with the same
                    // name passes the existence check above.
                    string strDatabasePath = System.Windows.Forms.Application.StartupPath + @"\Data\" + NewDataBase.DatabaseName + ".sdf";
                    NewDataBase.DBCeConnection.Close();
                    System.IO.File.Delete(strDatabasePath);
                    return false;
                }

            }//if (NewDatabaseWillBeCompactEdition)
    
            return true;
        }



        /// <summary>
        /// SQL Server entry point, with the same stage order as the Compact Edition overload. The
        /// existence check runs before any export, so an existing server database costs no XML
        /// work.
        /// </summary>
        public bool CreateDataBaseFromWOB(string SQLServer, bool UseWindowsAuthentication, string DatabaseUserName, string DatabaseUserPassword, string pDatabaseName, int pConnectionTimeout, 
            int pCommandTimeout, string pWOB_Folder, DORVOTRO_Interface pMyDORVOTRO_Interface, bool pUseOldXML = false)
        {
            NewDatabaseName = pDatabaseName;
            WOB_Folder = pWOB_Folder;
            MyDORVOTRO_Interface = pMyDORVOTRO_Interface;
            ErrorDescription = "";
            UseOldXML = pUseOldXML;

            ProcessSW.Start();

            // Also true when the server cannot be queried, so connection errors stop creation here
            // too.
            if (IsSQL_DB_Exists(SQLServer, NewDatabaseName, DatabaseUserName, DatabaseUserPassword, UseWindowsAuthentication))
            {
                return false;
            }//if (IsSQL_DB_Exists(SQLServer, NewDatabaseName, DatabaseUserName, DatabaseUserPassword))

            //Preparing path info 
            if (!PreparePathInfo())
            {
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Can't create Database.</T>" + "\n" + "<T>Local Database already exists!</T>", MyDORVOTRO_Interface, "MelroRo"),
                    MyVELVETRO_Tools.TranslateString("Create local Database.", MyDORVOTRO_Interface, "MelroRo"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            
            //Calling wobtooa.exe to create an xml file
            if (!CallXMLCreator()) { return false; }


            //Reading the content from xml into DataSet  
            if (!ReadDatasetFromXML()) { return false; }

            // Creates the empty server database; it receives the initial .sdf file name as its
            // first argument along with the connection settings.
            MoveSQLDB MySQLDB = new MoveSQLDB();                           
            if (!MySQLDB.CreateDataBase("InitDatabaseEntrepreneurialGe.sdf", SQLServer, UseWindowsAuthentication, pDatabaseName, DatabaseUserName, DatabaseUserPassword, pConnectionTimeout,
                pCommandTimeout, MyDORVOTRO_Interface, false, "", "", false, ""))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Error in create database!", MySQLDB.ErrorDescription, MySQLDB.ErrorCommend,
                0, "CreateDataBase", "JaldaDor", "CreateDataBaseFromWOB", "");
                return false;
            }

            // Opens the new server database, clears it and fills it; that method drops the
            // database itself when filling fails.
            if (!FillDataSQLDatabase(SQLServer, UseWindowsAuthentication, DatabaseUserName, DatabaseUserPassword, pDatabaseName, pConnectionTimeout, pCommandTimeout))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, NewDataBase, "", true);
                return false;
            }

            return true;
        }//public bool CreateDataBaseFromWOB(...)
        #endregion

        /// <summary>
        /// Returns true when the name is taken or when the check fails, so the caller aborts
        /// creation in both cases; it shows a message in either case.
        /// </summary>
        private bool IsSQL_DB_Exists(string SQLServer, string DatabaseName, string DatabaseUserName, string DatabaseUserPassword, bool UseWindowsAuthentication)
        {
            var DBConnection = new SqlConnection();
            try
            {
                if (UseWindowsAuthentication)
                {
                    DBConnection.ConnectionString = "server=" + SQLServer + "; Trusted_Connection=yes;";
                }
                else
                {
                    // In this branch UseWindowsAuthentication is false, so the conditional always
                    // appends Trusted_Connection=no.
                    DBConnection.ConnectionString = "user id=" + DatabaseUserName + "; password=" + DatabaseUserPassword + "; server=" + SQLServer + "; " +
                     (UseWindowsAuthentication ? "Trusted_Connection=yes; " : "Trusted_Connection=no; ");
                }

                // sys.databases is a server-wide catalog view, so the connection string does not
                // need to name a database.
                var oCmd = new SqlCommand("SELECT database_id FROM sys.databases WHERE Name = @DatabaseName", DBConnection);
                // A null name is sent as DBNull, which matches no row.
                oCmd.Parameters.AddWithValue("@DatabaseName", (object)DatabaseName ?? DBNull.Value);
                DBConnection.Open();
                // ExecuteScalar returns null when no row matches, meaning the name is free.
                object obj = oCmd.ExecuteScalar();
                DBConnection.Close();

                if (obj != null)
                {
                    MessageBox.Show(MyVELVETRO_Tools.TranslateString("Data base already exists!", MyDORVOTRO_Interface, "MelroRo"));
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported and then counted as "exists", so a server that cannot
                // be reached blocks creation.
                MessageBox.Show(ex.ToString());
                return true;
            }


            return false;
        }//private bool IsSQL_DB_Exists


        /// <summary>
        /// XML_Path first holds the startup folder and ends as the export target, e.g. C:\App
        /// becomes C:\App\Temp\temp.xml.
        /// </summary>
        private bool PreparePathInfo()
        {
            XML_Path = System.Windows.Forms.Application.StartupPath;
            if (!System.IO.Directory.Exists(XML_Path + @"\Temp"))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(XML_Path + @"\Temp");
                }
                catch (Exception ex)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Error in creating Temp directory.", "Security Exception:" + ex.Message, "", 1, "MelroRo", "CreateDB_FromWOB", "PreparePathInfo", "MelroRo");
                    return false;
                }
            }
            XML_Path = XML_Path.Trim() + @"\Temp\temp.xml";
            return true;
        }


        /// <summary>
        /// Runs the external exporter unless UseOldXML is set and a previous temp.xml already
        /// exists.
        /// </summary>
        private bool CallXMLCreator()
        {
            string AppPath;
            if (!UseOldXML || (!System.IO.File.Exists(XML_Path.Trim())))
            {
                AppPath = System.Windows.Forms.Application.StartupPath;
                // With WOB_Folder C:\WOB the arguments become /W"C:\WOB\\"
                // /O"C:\App\Temp\temp.xml", because the verbatim @"\\" adds two backslashes.
                Process Proc = Process.Start("wobtooa.exe", "/W\"" + WOB_Folder.Trim() + @"\\" + "\" /O\"" + XML_Path.Trim() + "\"");			
                // Blocks until the exporter exits, since ReadDatasetFromXML opens the file next.
                Proc.WaitForExit();
            }

            // Returns true in every case; a failed export only shows up when ReadDatasetFromXML
            // cannot load the file.
            return true;
        }//public bool CallXMLCreator()
       

        private bool ReadDatasetFromXML()
        {
            //Reading the content from xml into DataSet  
            try
            {
                WOB_DataSet = new DataSet();
                // DataSet.ReadXml infers the table structure from the XML when it contains no
                // schema.
                WOB_DataSet.ReadXml(XML_Path.Trim());
                
                //Delete dsw file
                if (!UseOldXML)
                {
                    // The file is kept when UseOldXML is set, so a later run can reuse it in
                    // CallXMLCreator.
                    File.Delete(XML_Path.Trim());
                }
            }
            catch (SecurityException ex)
            {
                // Both catch blocks do the same cleanup; only the message text differs.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Error in reading xml file.", "Security Exception:" + ex.Message, "", 1, "MelroRo", "CreateDB_FromWOB", "ReadDatasetFromXML", "MelroRo");
                //Delete dsw file
                if (!UseOldXML)
                {
                    File.Delete(XML_Path.Trim());
                }
                return false;
            }
            catch (Exception ex)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Error in reading xml file.", ex.Message, "", 1, "MelroRo", "CreateDB_FromWOB", "ReadDatasetFromXML", "MelroRo");
                //Delete dsw file
                if (!UseOldXML)
                {
                    File.Delete(XML_Path.Trim());
                }
                return false;
            }
            return true;
        }


        private void TestReadXML()
        {
            XmlTextReader xmlTR = new XmlTextReader(XML_Path.Trim());
            xmlTR.XmlResolver = null;
            xmlTR.WhitespaceHandling = WhitespaceHandling.None;
            while (xmlTR.Read())
            {
                if ((xmlTR.NodeType == XmlNodeType.Element) && (xmlTR.LocalName == "CashAcc") && (xmlTR.IsStartElement()))
                {
                    XmlDocument xmlInnerDoc = new XmlDocument();
                    xmlInnerDoc.LoadXml(xmlTR.ReadOuterXml());
                    var root = xmlInnerDoc.FirstChild.FirstChild;
                    var id = xmlInnerDoc.SelectSingleNode("CashAcc/ACCOUNT").InnerText;
                    // Skip past the InnerXml that you just fed your sub-XmlDocument
                    xmlTR.Skip();
                }
            }

            MessageBox.Show("0");
            DataSet ds1 = new DataSet();
            DataSet NewWOB_DataSet = new DataSet();
            NewWOB_DataSet.ReadXml(xmlTR);

            XmlReader reader = XmlReader.Create(XML_Path.Trim());
            ds1.ReadXmlSchema(reader);

            List<string> tables = ds1.Tables.Cast<DataTable>().Select(item => item.TableName).ToList();
            string TestStr = "";
            foreach (var table in tables)
            {
                TestStr = "";
                reader = XmlReader.Create(XML_Path.Trim());
                DataSet ds = new DataSet();

                reader.MoveToContent();
                try
                {
                    while (!reader.EOF)
                    {
                        reader.ReadToFollowing(table);
                        if (!reader.EOF)
                        {
                            TestStr = "ReadXml";
                            ds.ReadXml(reader);
                        }
                    }
                    if (ds.Tables.Count > 0)
                    {
                        TestStr = "merge";
                        NewWOB_DataSet.Merge(ds.Tables[table]);

                    }
                    else
                    {
                        NewWOB_DataSet.Merge(ds1.Tables[table]);
                    }
                }
                catch (Exception ex)
                {

                    MessageBox.Show(table + " " + TestStr + " " + ex.Message);
                }
            }


            MessageBox.Show("1");

        }//private void TestReadXML()


        

        /// <summary>
        /// Copies the initial database into the Data folder under the new name and opens it. It
        /// then saves rows that the clearing step would otherwise lose into SalaryAccounts,
        /// SalaryResultFields, OA_SystemOptions and ManufacturingAccounts. Those saved tables must
        /// be filled before ClearDatabaseTables runs.
        /// </summary>
        private bool CreateEmptyCEDatabase(string pNewDatabaseName)
        {
            if (!MyMelroRo_Tools.CopyInitDBToDataFolder(pNewDatabaseName, MyDORVOTRO_Interface, 0, 0)) { return false; }
            NewDataBase = new DataBase();
            NewDataBase.OwnerApp = OwnerApp;
            // Stored in upper case before the connection is opened.
            NewDataBase.OwnerApp = NewDataBase.OwnerApp.ToUpper();

            // Same size setting as MaxCEDatabaseSize; the buffer size falls back to "0".
            int DBMaxSize = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentDB", "MaxDatabaseSize", "4091", MyDORVOTRO_Interface, true));
            int MaxBufferSize = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("CurrentDB", "MaxBufferSize", "0", MyDORVOTRO_Interface, true));
            if (!NewDataBase.DatabaseConnection(pNewDatabaseName, "sa", "", false, false, DBMaxSize, MaxBufferSize, false, false, "", "")) { return false; }

            // Action logging is turned off for the bulk import that follows.
            NewDataBase.MakeActionLog = false;


            //Store some information which is stored in the 'InitDatabase.sdf' and lost after Clear Table

            //-1--[OA_SalaryAccounts] view 
            string tmpSQLStr = MyORIS_Tools.GetValue("ViewDeclaration", "OA_Views", " ViewName =N'ViewOA_SalaryAccounts'", NewDataBase.DBCeConnection, NewDataBase.CommandTimeout);
            // SQL Server Compact has no views, so the view text is read from the OA_Views table
            // and wrapped as a derived table.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM (" + tmpSQLStr + ") AS  [ViewOA_SalaryAccounts]", SalaryAccounts, NewDataBase.DBCeConnection,
                NewDataBase.DBConnection, NewDataBase.CommandTimeout);

            //-2--[OA_SalaryResultFields] 
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_SalaryResultFields]", SalaryResultFields, NewDataBase.DBCeConnection, NewDataBase.DBConnection,
                NewDataBase.CommandTimeout);

            //-3--[OA_SystemOptions] 
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_SystemOptions]", OA_SystemOptions, NewDataBase.DBCeConnection, NewDataBase.DBConnection,
                NewDataBase.CommandTimeout);

            //-4--[OA_ManufacturingAccounts] view 
            tmpSQLStr = MyORIS_Tools.GetValue("ViewDeclaration", "OA_Views", " ViewName =N'ViewOA_ManufacturingAccounts'", NewDataBase.DBCeConnection, NewDataBase.CommandTimeout);
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM (" + tmpSQLStr + ") AS  [ViewOA_ManufacturingAccounts]", ManufacturingAccounts, NewDataBase.DBCeConnection,
                NewDataBase.DBConnection, NewDataBase.CommandTimeout);


            // Runs only after all four tables above are saved.
            if (!MyMelroRo_Tools.ClearDatabaseTables(NewDataBase, true, "OA_City,OA_Country,OA_Status,OA_SalaryAccruedFields,OA_SalaryAccrueds,OA_SalaryResultFields," +
                        "OA_SalaryResults,OA_SalaryParameters"))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, NewDataBase, "", true);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Server counterpart of CreateEmptyCEDatabase: it connects, saves the same four tables,
        /// clears the database and then fills it through the same FillDataCEDatabase routine. If
        /// filling fails, it drops the whole database so that the name can be used again.
        /// </summary>
        private bool FillDataSQLDatabase(string SQLServer, bool UseWindowsAuthentication, string DatabaseUserName, string DatabaseUserPassword, string DBName,
            int ConnectionTimeout, int CommandTimeout)
        {
            NewDataBase = new DataBase();
            // A fixed owner value, stored in upper case just as in the Compact Edition route.
            NewDataBase.OwnerApp = "Dorvotro@1992";
            NewDataBase.OwnerApp = NewDataBase.OwnerApp.ToUpper();
            if (!NewDataBase.DatabaseConnection(SQLServer, UseWindowsAuthentication, DatabaseUserName, DatabaseUserPassword, DBName, ConnectionTimeout,
                CommandTimeout, "sa", "", false, false, false, false, "", "", "")) { return false; }

            NewDataBase.MakeActionLog = false;

            // On the server the views exist as objects, so they are queried by name instead of
            // through OA_Views.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [ViewOA_SalaryAccounts]", SalaryAccounts, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_SalaryResultFields]", SalaryResultFields, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_SystemOptions]", OA_SystemOptions, NewDataBase.DBCeConnection, NewDataBase.DBConnection, NewDataBase.CommandTimeout);
            MyORIS_Tools.FillDataTableFromDatabase("SELECT * FROM [ViewOA_ManufacturingAccounts]", ManufacturingAccounts, NewDataBase.DBCeConnection,
                NewDataBase.DBConnection, NewDataBase.CommandTimeout);


            if (!MyMelroRo_Tools.ClearDatabaseTables(NewDataBase, true, "OA_City,OA_Country,OA_Status,OA_SalaryAccruedFields,OA_SalaryAccrueds,OA_SalaryResultFields," +
                        "OA_SalaryResults,OA_SalaryParameters"))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, NewDataBase, "", true);
                return false;
            }

            if (!FillDataCEDatabase())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, NewDataBase, "", true);
                // Drops the database using the open connection and its current transaction.
                MyMelroRo_Tools.DropDatabase(DBName, NewDataBase.DBConnection, NewDataBase.oTrans);
                return false;
            }


            return true;
        }


        /// <summary>
        /// Reads the HASP server settings from the registry and queries the key through
        /// NewDataBase, so it needs a connected database first.
        /// </summary>
        private void HaspDetect()
        {
            // An unset registry value falls back to a local key and an empty address.
            bool isLocalServer = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetRegistry("HASP_IsLocal", "true", true));
            string strHaspServer = MyVELVETRO_Tools.GetRegistry("HASP_IP_Address", "", true);
            int intFeatureID = 0;
            int intExpected = 0;
            int intAvailable = 0;
            int intInUse = 0;
            int intMaxUse = 0;
            DateTime version = DateTime.MinValue;
            int licType = 0;
            // Only LicenseType outlives the call; version, licType and the usage counters are
            // local and discarded.
            NewDataBase.HASP_MEMO(isLocalServer, strHaspServer, ref version, ref licType, ref LicenseType, ref intFeatureID, ref intExpected, ref intAvailable, ref intInUse, ref intMaxUse, true);
        }

    }//public class CreateDB_FromWOB : IDisposable

}//namespace MelroRo
