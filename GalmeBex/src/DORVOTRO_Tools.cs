/*
 * Opens SQL Server and SQL Server Compact connections behind an electronic key and license gate,
 * and mostly reports failures through the public error fields instead of throwing. The two
 * DatabaseConnection overloads first close any earlier connection. They then run the key login,
 * unless the database name carries the upper-case OwnerApp marker or EvaluationCopy is set, and
 * require LicenseProgramming to equal 1. Finally they strip the marker and pass the name to
 * PrivateDatabaseConnection or LocalDatabaseConnection. GetUsers and
 * ForceOpenDB_WithoutPasswordForm open their own connections through those same helpers. The
 * ConstructSQLForView overloads all end in one overload that takes a flag choosing the Compact or
 * server path.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.IO;
using System.Data.SqlServerCe;
using System.Data;
using System.Runtime.InteropServices;
using System.Security;

namespace GalmeBex
{
	public partial class DORVOTRO_Tools
	{
		
		
		/// <summary>
		/// When true, both connection methods skip the key login and the LicenseProgramming
		/// requirement, stamp _HASPDate with the current time, and call HASP_Tools.HASP_LogIn in
		/// its evaluation form.
		/// </summary>
		private bool EvaluationCopy = false;
        
        
        /// <summary>
        /// Zero means no error. Codes set here: 51105 for a missing .sdf file, 51106 or 51200 for a
        /// Compact open failure, 51107 for SQL Server errors, 51108 for an exception during the key
        /// login, 51109 for other exceptions, and 51232 when LicenseProgramming is not 1.
        /// </summary>
        public int ErrorNumber = 0;


        /// <summary>
        /// Reads the OS version from ntdll into the structure passed by reference and returns an
        /// NTSTATUS code. The structure's size field must be set before the call.
        /// </summary>
        [DllImport("ntdll.dll", EntryPoint = "RtlGetVersion", CharSet = CharSet.Unicode, SetLastError = true)]
        [SecurityCritical]
        internal static extern int RtlGetVersion(ref DORVOTRO_Tools.OSVERSIONINFOEX versionInfo);

        public void Dispose()
        {

        }

        public event BeforeUpdateDataBaseEventHandler BeforeUpdateDataBase;

        protected virtual void OnBeforeUpdateDataBase(BeforeUpdateDataBaseArgs e)
        {
            // Copying the delegate to a local keeps a handler that unsubscribes between the null
            // check and the call from causing a NullReferenceException.
            BeforeUpdateDataBaseEventHandler handler = BeforeUpdateDataBase;
            if (handler != null) handler(this, e);
        }

       
        
       
        public string ErrorDescription = "";
        public string ErrorCommand = "";
        public string ResourceDLL_ForTranslation = "";

       
        /// <summary>
        /// After a key login this holds HASP_Tools.HASPDate, and for an evaluation copy it holds
        /// DateTime.Now. It is left unchanged when the name carries the upper-case marker.
        /// </summary>
        private DateTime _HASPDate = DateTime.MinValue;
       
       
        

        
        private DPCCstruct _DPCC;

        /// <summary>
        /// A one-column table of doubles that the constructor uses to see how a double is turned
        /// into text.
        /// </summary>
        private DataTable DTFordecimalSeparator = new DataTable();
        public string DecimalSeparator = "";
        private string groupSeparator = "";
        private string negativeSign = "";


        /// <summary>
        /// Marker text compared against database names. A name holding its upper-case form skips
        /// the whole key block, and the exact-case form decides HASP_Tools.Remote and the
        /// LicenseProgramming rule. Both forms are removed from the name before connecting.
        /// </summary>
        private string OwnerApp = "Dorvotro@1992";


        public DORVOTRO_Tools()
        {
            // The value 1.2 is stored in a DataRow and converted back to text, so the character at
            // index 1 is the decimal separator of the current culture. For example, "1.2" yields
            // "." and "1,2" yields ",".
            DTFordecimalSeparator.Columns.Add("DoubleField", typeof(double));
            DTFordecimalSeparator.Rows.Add(1.2);
            DecimalSeparator = DTFordecimalSeparator.Rows[0][0].ToString().Substring(1, 1);
            // The group separator and negative sign come from CurrentUICulture, while
            // DecimalSeparator comes from the culture that formatted the double, so the two can
            // follow different settings.
            System.Globalization.NumberFormatInfo nf = System.Globalization.CultureInfo.CurrentUICulture.NumberFormat;
            groupSeparator = nf.NumberGroupSeparator;
            negativeSign = nf.NegativeSign;

        }
       
                       
       
        
        /// <summary>
        /// Resets the descriptor in place through ref. Text parts become null, except
        /// SQL_SELECT_String, which becomes an empty string; flags become false and the TOP count
        /// becomes 0.
        /// </summary>
        public void SaveDataToDatabasestructClear(ref SaveDataToDatabasestruct pSaveDataToDatabasestruct)
        {
            pSaveDataToDatabasestruct.TableName = null;
            pSaveDataToDatabasestruct.ID_FieldName = null;
            pSaveDataToDatabasestruct.ORDERBY_String = null;
            pSaveDataToDatabasestruct.WHERE_String = null;
            pSaveDataToDatabasestruct.GROUPBY_String = null;
            pSaveDataToDatabasestruct.TableIsNotForUpdate = false;
            pSaveDataToDatabasestruct.SQL_SELECT_String = "";
            pSaveDataToDatabasestruct.SELECT_TOP_RecordsCount = 0;
            pSaveDataToDatabasestruct.SaveRecordLog = false;

            pSaveDataToDatabasestruct.PermissionWHERE_String = null;
            pSaveDataToDatabasestruct.ViewForPermission = null;

        }
        public void SaveDataToDatabasestructClear(ref SaveDataToDatabasestruct[] pSaveDataToDatabasestruct)
        {
            // Passing each element by ref updates the array slots themselves. A null array throws
            // a NullReferenceException at Length.
            for (int i = 0; i < pSaveDataToDatabasestruct.Length; i++)
            {
                SaveDataToDatabasestructClear(ref pSaveDataToDatabasestruct[i]);
            }
        }

		private void cleareErrorProps()
        {
            ErrorNumber = 0;
            ErrorDescription = "";
            ErrorCommand = "";
            ResourceDLL_ForTranslation = "";
        }

		/// <summary>
		/// None of the connection methods here reset the error fields on success, so a value left
		/// from an earlier failure stays until this is called.
		/// </summary>
		public void ClearError()
        {
            cleareErrorProps();

        }
        
              


        /// <summary>
        /// These write-only properties pass their values to HASP_Tools for the next key login and
        /// store nothing in this class.
        /// </summary>
        public bool ExternalHASP_Info
        {
            set
            {
                HASP_Tools.ExternalHASP_Info = value;
            }
        }
        public string ExternalHASP_IPAddress
        {
            set { HASP_Tools.ExternalHASP_IPAddress = value; }
        }
        public bool ExternalHASP_IsLocal
        {
            set { HASP_Tools.ExternalHASP_IsLocal = value; }
        }


		/// <summary>
		/// Reuses the caller's SqlConnection object, because PrivateDatabaseConnection only sets
		/// its ConnectionString and opens it. Returns false, with the error fields set, at the
		/// first failed step. A null pDBConnection throws at the State check, which is outside any
		/// try.
		/// </summary>
		public bool DatabaseConnection(ref SqlConnection pDBConnection, string SQLServer, bool UseWindowsAuthentication, string DatabaseUserName, string DatabaseUserPassword, string DatabaseName, int ConnectionTimeout, string ConnectionString = "")
        {

            // A connection that is open or still connecting gets a key logout before it is closed,
            // unless the name carries the upper-case marker or this is an evaluation copy.
            if (pDBConnection.State == ConnectionState.Connecting || pDBConnection.State == ConnectionState.Open)
            {
                if (DatabaseName.IndexOf(OwnerApp.ToUpper()) == -1)
                {
                    if (!EvaluationCopy)
                    {
                        HASP_Tools.HASP_LogOut();
                    }  
                }
            }
            pDBConnection.Close();
            // Clears the pool for this connection's string so the reopen builds a new physical
            // connection rather than reusing a pooled one.
            SqlConnection.ClearPool(pDBConnection);
            
            // String.IndexOf with a string argument is culture-sensitive and case-sensitive. So
            // only the upper-case form of the marker skips the key and license block.
            if (DatabaseName.IndexOf(OwnerApp.ToUpper()) == -1)
            {
                try
                {
                    if (!EvaluationCopy)
                    {
                        // A true result from ElecronicKeyExists fails only if it left ErrorNumber
                        // nonzero. A false result falls back to a HASP_Tools login, whose error
                        // fields are copied here on failure.
                        if (ElecronicKeyExists(true, false))
                        {
                            if (ErrorNumber != 0)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            HASP_Tools.cleareErrorProps();
                            // Inside this block the upper-case marker is absent. Remote is
                            // therefore empty only for a name that holds the exact-case marker in
                            // a form that differs from its upper-case form, and "1" otherwise.
                            HASP_Tools.Remote = DatabaseName.IndexOf(OwnerApp) == -1 ? "1" : "";
                            if (!HASP_Tools.HASP_LogIn(false, ""))
                            {
                                ErrorDescription = HASP_Tools.ErrorDescription;
                                ErrorCommand = HASP_Tools.ErrorCommand;
                                ErrorNumber = HASP_Tools.ErrorNumber;
                                return false;
                            }
                        }
                        _HASPDate = HASP_Tools.HASPDate;
                    }
                    else
                    {
                        _HASPDate = DateTime.Now;
                        // The evaluation login receives the server name.
                        HASP_Tools.HASP_LogIn(true, SQLServer);
                    }
                }
                catch (Exception e)
                {
                    // Covers exceptions from the key calls only; connection errors get their own
                    // codes later.
                    ErrorNumber = 51108;
                    ErrorDescription = e.Message;
                    return false;
                }

                if (DatabaseName.IndexOf(OwnerApp) == -1 && !EvaluationCopy)
                {
                    // Checked after login because the value is read from HASP_Tools. Any value
                    // other than 1 fails with 51232 and leaves ErrorDescription as it was.
                    if (LicenseProgramming != 1)
                    {
                        ErrorNumber = 51232;
                        return false;
                    }
                }
            }

            // Both marker forms are removed first, so a name made of the upper-case marker
            // followed by Sales connects to the database Sales.
            if (!PrivateDatabaseConnection(ref pDBConnection, SQLServer, UseWindowsAuthentication, DatabaseUserName, DatabaseUserPassword, DatabaseName.Replace(OwnerApp, "").Replace(OwnerApp.ToUpper(), ""), ConnectionTimeout, ConnectionString))
            {
                return false;
            }
            return true;

        }

		/// <summary>
		/// Applies the same gate as the SQL Server overload to a Compact file, with four
		/// differences. It does not clear the pool, and it resets _HASPDate to MinValue before the
		/// fallback login. The evaluation login gets an empty server name. LocalDatabaseConnection
		/// replaces pDBCeConnection with a new object, which is why the connection must be passed
		/// by ref.
		/// </summary>
		public bool DatabaseConnection(ref SqlCeConnection pDBCeConnection, string DatabaseName, int MaxDatabaseSize = 4091, int MaxBufferSize = 0)
        {
            if (pDBCeConnection.State == ConnectionState.Connecting || pDBCeConnection.State == ConnectionState.Open)
            {
                if (DatabaseName.IndexOf(OwnerApp.ToUpper()) == -1)
                {
                    if (!EvaluationCopy)
                    {
                        HASP_Tools.HASP_LogOut();
                    }
                }
            }
            pDBCeConnection.Close();
            if (DatabaseName.IndexOf(OwnerApp.ToUpper()) == -1)
            {
                try
                {
                    if (!EvaluationCopy)
                    {
                        if (ElecronicKeyExists(true, false))
                        {
                            if (ErrorNumber != 0)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            HASP_Tools.cleareErrorProps();
                            _HASPDate = DateTime.MinValue;
                            HASP_Tools.Remote = DatabaseName.IndexOf(OwnerApp) == -1 ? "1" : "";
                            if (!HASP_Tools.HASP_LogIn(false, ""))
                            {
                                ErrorDescription = HASP_Tools.ErrorDescription;
                                ErrorCommand = HASP_Tools.ErrorCommand;
                                ErrorNumber = HASP_Tools.ErrorNumber;
                                return false;
                            }
                        }
                        _HASPDate = HASP_Tools.HASPDate;
                    }
                    else
                    {
                        _HASPDate = DateTime.Now;
                        HASP_Tools.HASP_LogIn(true, "");
                    }
                }
                catch (Exception e)
                {
                    ErrorNumber = 51108;
                    ErrorDescription = e.Message;
                    return false;
                }

                if (DatabaseName.IndexOf(OwnerApp) == -1 && !EvaluationCopy)
                {
                    if (LicenseProgramming != 1)
                    {
                        ErrorNumber = 51232;
                        return false;
                    }
                }
            }

            if (!LocalDatabaseConnection(ref pDBCeConnection, DatabaseName.Replace(OwnerApp, "").Replace(OwnerApp.ToUpper(), ""), MaxDatabaseSize, MaxBufferSize))
            {
                return false;
            }
            return true;
        }

		
		/// <summary>
		/// Runs the key login without the database-name gate and passes false as
		/// ElecronicKeyExists' first argument. It does not touch _HASPDate or HASP_Tools.Remote.
		/// </summary>
		public bool HASP_LogIn()
        {
            if (ElecronicKeyExists(false, false))
            {
                if (ErrorNumber != 0)
                {
                    return false;
                }
            }
            else if (!HASP_Tools.HASP_LogIn(false, ""))
            {
                ErrorDescription = HASP_Tools.ErrorDescription;
                ErrorCommand = HASP_Tools.ErrorCommand;
                ErrorNumber = HASP_Tools.ErrorNumber;
                return false;
            }
            return true;
        }


        /// <summary>
        /// The license values are read from HASP_Tools on each access rather than cached here.
        /// </summary>
        public LicenseTypeENUM LicenseType
        {
            get
            {
                return HASP_Tools.LicenseType;
            }
        }
        public int LicenseManufacturing
        {
            get { return HASP_Tools.LicenseManufacturing; }
        }
        public int LicenseManagerialAccounting
        {
            get { return HASP_Tools.LicenseManagerialAccounting; }
        }
        public int LicenseBudgetAccounting
        {
            get { return HASP_Tools.LicenseBudgetAccounting; }
        }
        public int LicenseProgramming
        {
            get
            {
                return HASP_Tools.LicenseProgramming;
            }
        }

        public int LicenseCreateTablesAndViews
        {
            get
            {
                return HASP_Tools.LicenseCreateTablesAndViews;
            }
        }

        /// <summary>
        /// Returns the value captured at the last connection, not a fresh read from HASP_Tools. It
        /// is DateTime.MinValue until a connection sets it.
        /// </summary>
        public DateTime HASPDate
        {
            get
            {
                return _HASPDate;
            }
        }


		/// <summary>
		/// Returns true only when the login form can be skipped. That requires at most one .sdf
		/// file in the Data folder, no rows in NetworkDataBases, at most one OA_Users row, and a
		/// password for User that is missing, empty or decrypts to an empty string. A missing Data
		/// folder makes GetFiles throw, because that call is outside the try.
		/// </summary>
		public bool ForceOpenDB_WithoutPasswordForm(string DatabaseName, string User, SqlCeConnection InterfaceDBCeConnection, string ApplicationPath)
        {
            string path = Directory.GetCurrentDirectory();
            if (ApplicationPath != "")
            {
                path = ApplicationPath;
            }

            string[] fileEntries = Directory.GetFiles(path + "\\Data\\", "*.sdf");
            if(fileEntries.Length>1)
                return false;

            SqlCeDataAdapter NetworkDataBasesDA;
           
            try
            {
               
                // COUNT(*) yields a single row. A nonzero count means network databases are
                // registered. A missing table, or any other failure, lands in the catch and
                // returns false.
                NetworkDataBasesDA = new SqlCeDataAdapter("SELECT COUNT(*) FROM NetworkDataBases", InterfaceDBCeConnection);
                SqlCeCommandBuilder NetworkDataBasesCmdBldr = new SqlCeCommandBuilder(NetworkDataBasesDA);
                using (DataTable NetworkDataBasesDT = new DataTable())
                {
                    NetworkDataBasesDA.Fill(NetworkDataBasesDT);
                    if (NetworkDataBasesDT.Rows.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        if (int.Parse(NetworkDataBasesDT.Rows[0][0].ToString()) != 0)
                        {
                            return false;
                        }
                    }
                }
                 
            }
            catch
            {
                return false;
            }

            SqlCeConnection DBCeConnection = new SqlCeConnection();
            if (!LocalDatabaseConnection(ref DBCeConnection, DatabaseName))
            {
                DBCeConnection.Close();
                DBCeConnection.Dispose();
                return false;
            }
            
            // More than one user means a password form is required. int.Parse here is outside a
            // try, so a non-numeric result throws.
            if (int.Parse(GetValue(" COUNT(*) ", "[OA_Users]", "", DBCeConnection).ToString()) > 1)
            {
                DBCeConnection.Close();
                DBCeConnection.Dispose();
                return false;
            }

            // A null User becomes an empty name, and single quotes are doubled to keep the N''
            // literal intact.
            byte[] pass = GetValueBinary("[Password]", "[OA_Users]", "[UserName]=N'" + (User ?? "").Replace("'", "''") + "'", DBCeConnection);
            if (pass == null)
            {
                DBCeConnection.Close();
                DBCeConnection.Dispose();
                return true;
            }
            if (pass.Length == 0)
            {
                DBCeConnection.Close();
                DBCeConnection.Dispose();
                return true;
            }
            // Only an empty decrypted password allows the form to be skipped. Any other password
            // falls through to a false result.
            string passS = DecreptPassword(pass);
            if (passS == "")
            {
                DBCeConnection.Close();
                DBCeConnection.Dispose();
                return true;
            }
            // Disposing the connection also closes it.
            DBCeConnection.Dispose();
            return false;


        }



        

        
		/// <summary>
		/// Fills UsersDT with users whose Disable flag is null or 0. When OA_Users has a ShowUser
		/// column, users must also have a nonzero ShowUser. A failed connection returns false with
		/// the errors from LocalDatabaseConnection, and the ref is not reassigned here.
		/// </summary>
		public bool GetUsers(string DatabaseName, ref DataTable UsersDT, int MaxDatabaseSize = 4091, int MaxBufferSize = 0)
        {
            SqlCeConnection DBCeConnection = new SqlCeConnection();
            
            if (!LocalDatabaseConnection(ref DBCeConnection, DatabaseName, MaxDatabaseSize, MaxBufferSize))
            {
                DBCeConnection.Dispose();
                return false;
            }
            // The column check lets the same call work on databases created before ShowUser
            // existed.
            if (DBTableFieldExists("OA_Users", "ShowUser", DBCeConnection, null))
            {
                FillDataTableFromDatabase("SELECT [UserName] FROM [OA_Users] WHERE ([Disable] IS NULL OR [Disable]=0) AND ([ShowUser] IS NOT NULL AND [ShowUser]<>0)", UsersDT, DBCeConnection);
            }
            else
            {
                FillDataTableFromDatabase("SELECT [UserName] FROM [OA_Users] WHERE ([Disable] IS NULL OR [Disable]=0) ", UsersDT, DBCeConnection);
            }
            DBCeConnection.Close();
            DBCeConnection.Dispose();
            return true;
        }


        private bool DBTableFieldExists(string TableName, string FieldName, SqlCeConnection DBCeConnection, SqlConnection DBConnection)
        {
            
            // Either connection may be null, and GetValue receives both. A count of any nonzero
            // value means the column exists.
            int rowcount = GetIntValue(GetValue("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE table_name = '" + TableName + "' AND column_name = '" + FieldName + "'", DBCeConnection, DBConnection));
            if (rowcount != 0)
            {
                return true;
            }

            return false;
        }




        
		/// <summary>
		/// Uses the database name as given, without stripping the marker or running the key login,
		/// because it calls PrivateDatabaseConnection directly.
		/// </summary>
		public bool GetUsers(string SQLServer, bool UseWindowsAuthentication, string DatabaseUserName, string DatabaseUserPassword, string DatabaseName, int ConnectionTimeout, ref DataTable UsersDT, string ConnectionString = "")
        {

            SqlConnection DBConnection = new SqlConnection();

            if (!PrivateDatabaseConnection(ref DBConnection, SQLServer, UseWindowsAuthentication, DatabaseUserName, DatabaseUserPassword, DatabaseName, ConnectionTimeout, ConnectionString))
            {
                DBConnection.Dispose();
                return false;
            }

            if (DBTableFieldExists("OA_Users", "ShowUser", null, DBConnection))
            {
                FillDataTableFromDatabase("SELECT [UserName] FROM [OA_Users] WHERE ([Disable] IS NULL OR [Disable]=0) AND ([ShowUser] IS NOT NULL AND [ShowUser]<>0)", UsersDT, DBConnection);
            }
            else
            {
                FillDataTableFromDatabase("SELECT [UserName] FROM [OA_Users] WHERE [Disable] IS NULL OR [Disable]=0", UsersDT, DBConnection);
            }
            DBConnection.Close();
            DBConnection.Dispose();
            return true;

        }

		/// <summary>
		/// A bare name resolves to Data\&lt;name&gt;.sdf under the current directory, so "Books"
		/// becomes C:\App\Data\Books.sdf when the current directory is C:\App. A name with a
		/// directory part is used as the full file path, extension included.
		/// </summary>
		private bool LocalDatabaseConnection(ref SqlCeConnection pDBCeConnection, string DatabaseName, int MaxDatabaseSize = 4091, int MaxBufferSize = 0)
        {
            string AttachedDatabaseName = "";

            try
            {
                string DirectoryPath = Path.GetDirectoryName(DatabaseName);
                // Path.GetDirectoryName returns an empty string for a bare file name.
                if (DirectoryPath == "")
                {
                    string path = Directory.GetCurrentDirectory();
                    path = Directory.GetCurrentDirectory();


                    AttachedDatabaseName = path + "\\Data\\" + DatabaseName + ".sdf";
                }
                else
                {
                    AttachedDatabaseName = DatabaseName;
                }



                // Checking first reports a missing file as 51105, with the path as the
                // description, instead of a Compact open error.
                if (!File.Exists(AttachedDatabaseName))
                {
                    ErrorNumber = 51105;
                    ErrorDescription = AttachedDatabaseName;
                    return false;
                }
                
                // A MaxDatabaseSize of 0 becomes 4091, and a MaxBufferSize of 0 leaves the buffer
                // setting out. For example, (Books, 0, 512) gives Max Database Size = 4091; Max
                // Buffer Size = 512.
                pDBCeConnection = new SqlCeConnection("Data Source = " + AttachedDatabaseName +
                    "; Max Database Size = " + ((MaxDatabaseSize == 0) ? "4091" : MaxDatabaseSize.ToString()) +
                     ((MaxBufferSize == 0) ? "" : "; Max Buffer Size = " + MaxBufferSize.ToString()));
                
                pDBCeConnection.Open();
            }
            catch (SqlCeException e)
            {
                // Matches the English wording of the first error's message to tell a size-limit
                // failure (51200) from other open failures (51106).
                if (e.Errors[0].Message.IndexOf("maximum database size") != -1)
                {
                    ErrorNumber = 51200;
                    ErrorDescription = @"<T>Increase maximum database size in system temporary options</T> <T>section</T> [CurrentDB], <T>key</T> [MaxDatabaseSize]. <T>Or convert database into network database.</T>" + "\n" + e.Errors[0].Message + "\r\n" + "Data Source = " + AttachedDatabaseName;
                }
                else
                {
                    ErrorNumber = 51106;
                    ErrorDescription = e.Errors[0].Message + "\r\n" + "Data Source = " + AttachedDatabaseName;
                }
                return false;
            }
            catch (Exception e)
            {
                ErrorNumber = 51109;
                ErrorDescription = e.Message;
                return false;
            }
            return true;

        }


        /// <summary>
        /// A non-empty pConnectionString is used as it is. Otherwise a string is built from the
        /// parts, for example user id=u; password=p; server=S; Trusted_Connection=no; database=D;
        /// connection timeout=15. With Trusted_Connection=yes, SqlClient uses the Windows identity
        /// and ignores the user id and password.
        /// </summary>
        private bool PrivateDatabaseConnection(ref SqlConnection pDBConnection, string SQLServer, bool UseWindowsAuthentication, string DatabaseUserName, string DatabaseUserPassword, string DatabaseName, int ConnectionTimeout, string pConnectionString = "")
        {

             
            try
            {
                if (pConnectionString != "")
                {
                    pDBConnection.ConnectionString = pConnectionString;
                }
                else
                {
                    pDBConnection.ConnectionString = "user id=" + DatabaseUserName + "; password=" + DatabaseUserPassword +
                       "; server=" + SQLServer + "; " + ((UseWindowsAuthentication) ? "Trusted_Connection=yes; " : "Trusted_Connection=no; ")
                          + "database=" + DatabaseName + "; " + "connection timeout=" + ConnectionTimeout.ToString();
                }
                                
                pDBConnection.Open();
            }
            catch (SqlException e)
            {
                SqlErrorCollection myErrorCollection = e.Errors;
                StringBuilder errs = new StringBuilder();
                System.Exception innerEx = e.InnerException;
                ErrorDescription = "";
                // Each SqlError adds the AnalizwError text, its number in brackets and its
                // message, with no separator between errors. ErrorNumber becomes 51107 only if the
                // collection has at least one error.
                foreach (SqlError err in myErrorCollection)
                {
                    ErrorDescription += AnalizwError(err.Number, err.Message, DatabaseName) + "[" + err.Number.ToString() + "] " + err.Message;
                    ErrorNumber = 51107;
                }
                return false;
            }
            catch (Exception e)
            {
                ErrorNumber = 51109;
                ErrorDescription = e.Message;
                return false;
            }
            return true;
        }

















 


        /// <summary>
        /// Loads the OA_ViewFields rows for every view named ViewName and builds SQL from them on
        /// whichever connection is open, preferring the Compact one. Returns an empty string when
        /// neither connection is open. A null ViewName becomes an empty name, and single quotes are
        /// doubled.
        /// </summary>
        public string ConstructSQLForView(string ViewName, string TableName, string IDFiledName, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout, SqlCeTransaction oCeTrans, SqlTransaction oTrans, string AdditionalFirlds = "")
        {
            string SQLForView = "";
            DataTable FieldDescription = new DataTable();
            FillDataTableFromDatabase("SELECT * FROM [OA_ViewFields] WHERE [OA_ViewsID] IN (SELECT [OA_ViewsID] FROM [OA_Views] WHERE [ViewName]=N'" + (ViewName ?? "").Replace("'", "''") + "')", FieldDescription, DBCeConnection, DBConnection, CommandTimeout, oCeTrans, oTrans);
            if (FieldDescription != null)
            {
                if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
                {
                    SQLForView = ConstructSQLForView(TableName, IDFiledName, FieldDescription, null, DBCeConnection, true, 0, oCeTrans, null, AdditionalFirlds);
                }
                else
                {
                    if (DBConnection != null)
                    {
                        if (DBConnection.State == ConnectionState.Open)
                        {
                            SQLForView = ConstructSQLForView(TableName, IDFiledName, FieldDescription, DBConnection, null, false, CommandTimeout, null, oTrans, AdditionalFirlds);
                        }
                    }

                }
            }
            FieldDescription.Dispose();
            return SQLForView;
        }

        /// <summary>
        /// Picks the Compact path when its connection is open, passing a timeout of 0 and oCeTrans.
        /// Otherwise it uses the server path with CommandTimeout and oTrans, or returns an empty
        /// string when neither connection is open.
        /// </summary>
        public string ConstructSQLForView(string TableName, string IDFiledName, DataTable FieldDescription, SqlCeConnection DBCeConnection, SqlConnection DBConnection, int CommandTimeout, SqlCeTransaction oCeTrans, SqlTransaction oTrans, string AdditionalFirlds = "")
        {

            if (DBCeConnection != null && DBCeConnection.State == ConnectionState.Open)
            {
                return ConstructSQLForView(TableName, IDFiledName, FieldDescription, null, DBCeConnection, true, 0, oCeTrans, null, AdditionalFirlds);
            }
            else
            {
                if (DBConnection != null)
                {
                    if (DBConnection.State == ConnectionState.Open)
                    {
                        return ConstructSQLForView(TableName, IDFiledName, FieldDescription, DBConnection, null, false, CommandTimeout, null, oTrans, AdditionalFirlds);
                    }
                }

            }
            return "";
        }

        /// <summary>
        /// Goes straight to the server path without checking the connection state.
        /// </summary>
        public string ConstructSQLForView(string TableName, string IDFiledName, DataTable FieldDescription, SqlConnection DBConnection, int CommandTimeout = 0, SqlTransaction oTrans = null, string AdditionalFirlds = "")
        {
            return ConstructSQLForView(TableName, IDFiledName, FieldDescription, DBConnection, null, false, CommandTimeout, null, oTrans, AdditionalFirlds);

        }

        /// <summary>
        /// Goes straight to the Compact path with a timeout of 0 and without checking that the
        /// connection is open.
        /// </summary>
        public string ConstructSQLForView(string TableName, string IDFiledName, DataTable FieldDescription, SqlCeConnection DBCeConnection, SqlCeTransaction oCeTrans = null, string AdditionalFirlds = "")
        {
            return ConstructSQLForView(TableName, IDFiledName, FieldDescription, null, DBCeConnection, true, 0, oCeTrans, null, AdditionalFirlds);

        }




       

        
    }
}
