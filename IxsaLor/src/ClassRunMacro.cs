/*
 * Runs a stored or XML-file macro on a background STA thread and reports its result through
 * MacroCompleteEvent and the ReturnValue and ReturnTransactionIDs properties. RunMacro, or
 * RunMacroByName with empty caller tables, splits an optional entry function off the name, loads
 * the macro code, keeps the caller's tables in fields and starts the thread. RealRunScript then
 * wires a VBSEvaluate to fresh Tables, DataSets and a copy of the database connection, picks the
 * entry function and runs it. GetEvaluateResult, subscribed to the evaluator, stores results and
 * raises the completion event, while StopRuningScript aborts the thread and disposes the held
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Runtime.Remoting;

using OA_InterfaceOptions;
using OA_BusinessObject;
using VELVETRO;
using Microsoft.Win32;

namespace IxsaLor
{
    #region ==================== Class ClassRunMacro ====================

    public class ClassRunMacro
    {
        /// <summary>
        /// Releases the evaluator, tables, datasets and macro, and drops the references to the
        /// caller's tables and DPCC.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (MyVBSEvaluate != null) { MyVBSEvaluate.Dispose(); }
                if (MyTables != null) { MyTables.Dispose(); }
                if (MyDataSets != null) { MyDataSets.Dispose(); }
                if (MyMacro != null) { MyMacro.Dispose(); }
                CallerFormDataTable = null;
                CallerSelectedRowsDataTable = null;
                CallerSelectedCellsDataTable = null; 
                CallerFormDPCC = null;
            }
        }

        #region Events
        /// <summary>
        /// Raised from GetEvaluateResult when the evaluator reports a result without an error
        /// message.
        /// </summary>
        public event MacroCompleteEventHandler MacroCompleteEvent;

        /// <summary>
        /// Invokes handlers without a null check; GetEvaluateResult checks for subscribers before
        /// calling it.
        /// </summary>
        protected virtual void OnMacroComplete(MacroCompleteArgs e)
        {
            MacroCompleteEvent(this, e);
        }
        #endregion

        /// <summary>
        /// Runs a macro with no caller form: the tables and DPCC passed on are new and empty, no
        /// Main-call check is made and no main parameters are given.
        /// </summary>
        public void RunMacroByName(DataBase pActiveDataBase, ORIS_Interface pMyORIS_Interface, string pMacroName, bool RunFromFile = false)
        {
            DataTable CallerFormDataTable = new DataTable(), CallerSelectedRowsDataTable = new DataTable();
            DPCC CallerFormDPCC = new DPCC();
            DataTable CallerSelectedCellsDataTable = new DataTable();

            RunMacro(pActiveDataBase, pMyORIS_Interface, pMacroName, ref CallerFormDataTable, ref CallerSelectedRowsDataTable, CallerFormDPCC, RunFromFile, false, ref CallerSelectedCellsDataTable);
        }
        /// <summary>
        /// Sets up and starts a macro run, then returns without waiting; the work happens in
        /// RealRunScript on a separate thread. When loading from the database fails, an error is
        /// shown and no thread is started.
        /// </summary>
        public void RunMacro(DataBase pActiveDataBase, ORIS_Interface pMyORIS_Interface, string pMacroName, ref DataTable pCallerFormDataTable,
            ref DataTable pCallerSelectedRowsDataTable, DPCC pCallerFormDPCC, bool RunFromFile, bool CheckCallingMainProcedureInMacroCommand, ref DataTable pCallerSelectedCellsDataTable,
            string pMainFunctionParametersValues = "")
        {
            ActiveDatabase = pActiveDataBase;
            MyORIS_Interface = pMyORIS_Interface;
            MacroName = pMacroName;

            MainFunctionName = "";
            // A comma separates the macro name from the entry function, so "Payroll,Calc" runs
            // function Calc of macro Payroll. Only the first comma splits, so "A,B,C" gives the
            // function name "B,C".
            if (pMacroName.IndexOf(",") != -1)
            {
                MainFunctionName = pMacroName.Substring(pMacroName.IndexOf(",") + 1);
                MacroName = pMacroName.Substring(0, pMacroName.IndexOf(","));
            }

            CallerFormDataTable = pCallerFormDataTable;
            CallerSelectedRowsDataTable = pCallerSelectedRowsDataTable;
            CallerFormDPCC = pCallerFormDPCC;
            CallerSelectedCellsDataTable = pCallerSelectedCellsDataTable;
            MainFunctionParametersValues = pMainFunctionParametersValues; // Add parameter values if Main function has params

            // The Macro object is kept and reused by later runs on the same instance.
            if (MyMacro == null)
                MyMacro = new Macro();

            if (!RunFromFile)
            {
                MyMacro.Visualisation = ActiveDatabase.OwnerApp;
                if (!MyMacro.Get(MacroName, ActiveDatabase, ""))
                {
                    VELVETRO_Tools lVELVETRO_Tools = new VELVETRO_Tools();
                    lVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                    return;
                }
            }
            else
            {
                // When loading from a file, pMacroName is used as given, including any comma part,
                // as the import source.
                ImportData MyImportData = new ImportData();
                MyImportData.ImportDataTable(MyORIS_Interface, ref MyMacro.MacroCode, ExportTypeENUM.ExportTypeToXML, pMacroName, "", true);
                bool AddBlobConversion = false;
                // When either text column is missing, both are rebuilt from the binary columns B1
                // and B2 below.
                if (!MyMacro.MacroCode.Columns.Contains("Variable"))
                {
                    AddBlobConversion = true;
                    MyMacro.MacroCode.Columns.Add("Variable", Type.GetType("System.String"));
                }
                if (!MyMacro.MacroCode.Columns.Contains("Command line"))
                {
                    AddBlobConversion = true;
                    MyMacro.MacroCode.Columns.Add("Command line", Type.GetType("System.String"));
                }

                //--- Convert Blob fields --
                if (AddBlobConversion)
                {
                    foreach (DataRow dr in MyMacro.MacroCode.Rows)
                    {
                        // SqlBinary.Equals here is the static object.Equals comparing the cell
                        // with DBNull; null cells become empty strings, and other cells are
                        // decoded as UTF-16 with Encoding.Unicode.
                        if (!System.Data.SqlTypes.SqlBinary.Equals(dr["B1"], System.DBNull.Value))
                        {
                            dr["Variable"] = System.Text.Encoding.Unicode.GetString((byte[])dr["B1"]);
                        }
                        else
                        {
                            dr["Variable"] = "";
                        }

                        if (!System.Data.SqlTypes.SqlBinary.Equals(dr["B2"], System.DBNull.Value))
                        {
                            dr["Command line"] = System.Text.Encoding.Unicode.GetString((byte[])dr["B2"]);
                        }
                        else
                        {
                            dr["Command line"] = "";
                        }
                    }
                    MyMacro.MacroCode.Columns.Remove("B1");
                    MyMacro.MacroCode.Columns.Remove("B2");
                    // AcceptChanges clears the added and modified row states left by the
                    // conversion.
                    MyMacro.MacroCode.AcceptChanges();
                }
            }

            lCheckCallingMainProcedureInMacroCommand = CheckCallingMainProcedureInMacroCommand;
            // Clears the caller's ref variables, so the tables and DPCC stay reachable only
            // through this instance's fields until RealRunScript releases them.
            pCallerFormDataTable = null;
            pCallerFormDPCC = null;
            pCallerSelectedRowsDataTable = null;
            pCallerSelectedCellsDataTable = null;

            try
            {
                // Registry.GetValue returns null when the value is missing, so a missing value or
                // an array shorter than five bytes throws and is ignored by the empty catch. When
                // the fifth byte is 146, the current input language's keyboard layout id is stored
                // on the interface.
                byte[] lastKeys = (byte[])Registry.GetValue("HKEY_CURRENT_USER\\Control Panel\\Desktop",
                    "UserPreferencesMask", null);
                if (lastKeys[4] == 146)//еслі у полі  UserPreferencesMask регіст HKEY_CURRENT_USER/Control/Control Panel/Desktop значение 146
                {
                    MyORIS_Interface.KeyboardLayoutId = InputLanguage.CurrentInputLanguage.Culture.KeyboardLayoutId;
                }
            }
            catch
            {
            }

            //==== Start Run Script ====
            MacroThread = new Thread(RealRunScript);
            // A background thread does not keep the process alive when the application exits.
            MacroThread.IsBackground = true;
            // The apartment state has to be set before Start; TrySetApartmentState returns false
            // rather than throwing when it cannot be applied.
            MacroThread.TrySetApartmentState(ApartmentState.STA);
            MacroThread.Start();
        }

        /// <summary>
        /// Written on the macro thread, either from the entry function's result or in
        /// GetEvaluateResult; it is not reset between runs, so before completion it holds the
        /// previous value or "".
        /// </summary>
        public string ReturnValue
        {
            get { return lReturnValue; }
        }
        public string ReturnTransactionIDs
        {
            get { return lReturnTransactionIDs; }
        }




        #region Private methodes
        private string lReturnValue = "";
        private string lReturnTransactionIDs = "";
        private DataTable CallerFormDataTable = new DataTable();
        private DataTable CallerSelectedRowsDataTable = new DataTable();
        private DataTable CallerSelectedCellsDataTable = new DataTable();
        private VBSEvaluate MyVBSEvaluate;
        private Tables MyTables;
        private DataSets MyDataSets;
        private Macro MyMacro;
        private Thread MacroThread;

        private DataBase ActiveDatabase;
        private ORIS_Interface MyORIS_Interface;
        private string MacroName;
        /// <summary>
        /// Set by RunMacro; when true, RealRunScript stops the run if a command line calls Main(
        /// directly.
        /// </summary>
        private bool lCheckCallingMainProcedureInMacroCommand;
        private DPCC CallerFormDPCC;
        private string MainFunctionParametersValues = "";

        /// <summary>
        /// The entry function named after the comma in the macro name; when empty, the scan looks
        /// for Main.
        /// </summary>
        private string MainFunctionName = "";


        /// <summary>
        /// Thread body: it builds the evaluator, finds the entry function, runs it and then
        /// releases the caller data. An exception while scanning or running the macro restores the
        /// cursor and is shown to the user.
        /// </summary>
        private void RealRunScript()
        {
            // Shows the wait cursor across the application during setup and the scan; it is
            // cleared after the scan, on the early return and in the catch block.
            Application.UseWaitCursor = true;

            CultureInfo oldCultureInfo = Thread.CurrentThread.CurrentCulture;
            // Switches the thread's culture and UI culture to en-US when they differ, so
            // formatting and parsing during the script follow en-US rules.
            if (oldCultureInfo.ToString() != "en-US")
            {
                CultureInfo lCultureInfoEN_US = new CultureInfo("en-US");
                Thread.CurrentThread.CurrentCulture = lCultureInfoEN_US;
                Thread.CurrentThread.CurrentUICulture = lCultureInfoEN_US;
            }

            MyVBSEvaluate = new VBSEvaluate();
            MyVBSEvaluate.VBSEvaluateEvent += new VBSEvaluateEventHandler(GetEvaluateResult);

            // The evaluator receives the current input language name only when one is available.
            CurrentCultureInfo.GetKeyboardLayoutIdAtTime();
            if (CurrentCultureInfo.InputLangName != "")
            {
                MyVBSEvaluate.InputLangName = CurrentCultureInfo.InputLangName;
            }

            MyTables = new Tables();
            MyTables.SourceCodeDT = MyMacro.MacroCode;

            MyVBSEvaluate.MyTables = MyTables;

            MyDataSets = new DataSets();
            MyDataSets.MacroDS = MyTables.DS;
            MyVBSEvaluate.MyDataSets = MyDataSets;

            // Copies the connection only if ActiveDatabase names a database, server or connection
            // string; see InstanceDatabaseConnection.
            InstanceDatabaseConnection(MyVBSEvaluate.MyActiveDatabase);

            MyVBSEvaluate.MyORIS_Interface = MyORIS_Interface;

            // The caller's tables and DPCC are passed by reference to the evaluator before the
            // run.
            MyVBSEvaluate.InitializeVariables(MacroName, "", null, ref CallerFormDataTable, ref CallerSelectedRowsDataTable, CallerFormDPCC, ref CallerSelectedCellsDataTable);

            try
            {
                bool ContainFunctionMain = false;
                string lMainFunction = "";
                // Scans rows in order for the entry function's definition and, if requested, for a
                // direct Main( call. The loop stops at the first matching definition, so later
                // rows are not checked for calls.
                foreach (DataRow dr in MyMacro.MacroCode.Rows)
                {
                    // A candidate line has at least 12 characters and contains FUNCTION once
                    // upper-cased; the name must then appear after a space and right before "(".
                    // Example: "Function Main(a, b)" becomes "FUNCTION MAIN(A, B)", which contains
                    // " MAIN(".
                    if (dr["Command line"].ToString().Length >= 12 && dr["Command line"].ToString().ToUpper(new CultureInfo("en-US", false)).IndexOf("FUNCTION") != -1)
                    {
                        if (MainFunctionName != "")
                        {
                            if (dr["Command line"].ToString().ToUpper(new CultureInfo("en-US", false)).IndexOf(" " + MainFunctionName.ToUpper() + "(") != -1)
                            {
                                lMainFunction = dr["Command line"].ToString();
                                ContainFunctionMain = true;
                                break;
                            }
                        }
                        else if (dr["Command line"].ToString().ToUpper(new CultureInfo("en-US", false)).IndexOf(" MAIN(") != -1)
                        {
                            lMainFunction = dr["Command line"].ToString();
                            ContainFunctionMain = true;
                            break;
                        }
                    }
                    if (lCheckCallingMainProcedureInMacroCommand)
                    {
                        // Spaces are removed before matching, so "  main ( )" becomes "MAIN()" and
                        // starts with "MAIN(". Rows whose MacroCodeType is "1" are exempt.
                        string Iff = dr["Command line"].ToString().Trim().ToUpper(new CultureInfo("en-US", false)).Replace(" ", "");
                        if (Iff.IndexOf("MAIN(") == 0 && dr["MacroCodeType"].ToString() != "1")
                        {
                            MessageBox.Show("Marco name: " + MacroName + "\r\n\r\nDetects calling Main() function!\r\nPlease, comment this line.", "Run macro erorr detected.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            Application.UseWaitCursor = false;
                            return;
                        }
                    }
                }
                Application.UseWaitCursor = false;
                if (ContainFunctionMain)
                {
                    // A definition with parameters gets its values from
                    // MainFunctionParametersValues. "Function Main(x)" has no "()" once spaces are
                    // removed, so its parameters are prepared, while "Function Main ( )" does not
                    // need this.
                    if (lMainFunction.Replace(" ", "").IndexOf("()") == -1)
                    {
                        MyVBSEvaluate.PrepareSubMacoPars(lMainFunction, null, MainFunctionParametersValues);
                    }

                    if (MainFunctionName != "")
                    {
                        MyVBSEvaluate.RunScript(MyMacro.MacroCode, false, MainFunctionName);
                    }
                    else
                    {
                        MyVBSEvaluate.RunScript(MyMacro.MacroCode, false, "Main");
                    }

                    // ReturnValue is taken here only when an entry function was run; otherwise it
                    // comes only through GetEvaluateResult.
                    this.lReturnValue = MyVBSEvaluate.ReturnValue;

                }
                else
                {
                    MyVBSEvaluate.RunScript(MyMacro.MacroCode, false, "");// This code execute full command line
                }
                // An error is shown only when its message is non-empty, is not "Type mismatch:
                // 'halt'", and the line is known (ErrorLine is not -1).
                if (MyVBSEvaluate.ScriptErrorTest != "" && MyVBSEvaluate.ScriptErrorTest != "Type mismatch: 'halt'" && MyVBSEvaluate.ErrorLine != -1)
                {
                    MessageBox.Show("Marco name: " + MacroName + "\r\nError: " + MyVBSEvaluate.ScriptErrorTest + "\r\nMacro line: " + MyVBSEvaluate.ErrorLine + "\r\n\r\n" + MyVBSEvaluate.ErrorMacroCodeCommand + "", "Run macro erorr detected.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Application.UseWaitCursor = false;
                MessageBox.Show("Marco name: " + MacroName + "\r\nError: " + ex.Message, "Run macro erorr detected.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Releases the caller's tables and DPCC after the run, including after a caught
            // exception.
            CallerFormDataTable = null;
            CallerFormDPCC = null;
            CallerSelectedRowsDataTable = null;
            CallerSelectedCellsDataTable = null;


            // A full garbage collection runs only when the database setting EnableLaunchGCC is
            // "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Aborts the macro thread, closes the evaluator's wizard and disposes this instance,
        /// swallowing any exception. If MyVBSEvaluate is still null, the call stops there, before
        /// Dispose.
        /// </summary>
        public void StopRuningScript()
        {


            try
            {
                if (MacroThread != null)
                {
                    MacroThread.Abort();
                }

                MyVBSEvaluate.CLoseWizard();

                Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the owner app (upper-cased) and read-only mode from ActiveDatabase, then connects
        /// and copies license settings. No connection is made, and no license settings are copied,
        /// when the compact edition has a blank database name, or the server edition has both a
        /// blank server and a blank connection string.
        /// </summary>
        private void InstanceDatabaseConnection(DataBase MacroActiveDatabase)
        {
            MacroActiveDatabase.OwnerApp = ActiveDatabase.OwnerApp.ToUpper();
            MacroActiveDatabase.ReadonlyMode = ActiveDatabase.ReadonlyMode;

            if (ActiveDatabase.isDBCompactEdition)
            {
                if (ActiveDatabase.DatabaseName.Trim() != "")
                {
                    MacroActiveDatabase.DatabaseConnection(ActiveDatabase.DatabaseName, ActiveDatabase.OA_UserName, ActiveDatabase.OA_UserPassword, false, false, 4091, 0, false, false, "", "");
                    SetHASPProperties(ActiveDatabase, MacroActiveDatabase);
                }
            }
            else
            {
                if (ActiveDatabase.SQLServer.Trim() != "" || ActiveDatabase.ConnectionString.Trim() != "")
                {
                    MacroActiveDatabase.DatabaseConnection(ActiveDatabase.SQLServer, ActiveDatabase.UseWindowsAuthentication, ActiveDatabase.DatabaseUserName, ActiveDatabase.DatabaseUserPassword, ActiveDatabase.DatabaseName, ActiveDatabase.ConnectionTimeout, ActiveDatabase.CommandTimeout, ActiveDatabase.OA_UserName, ActiveDatabase.OA_UserPassword, false, false, false, false, "", "", ActiveDatabase.ConnectionString);
                    SetHASPProperties(ActiveDatabase, MacroActiveDatabase);
                }
            }
        }

        /// <summary>
        /// Copies the license flags and HASPDate to the macro's database.
        /// </summary>
        private void SetHASPProperties(DataBase pActiveDatabase, DataBase MacroActiveDatabase)
        {
            MacroActiveDatabase.LicenseType = pActiveDatabase.LicenseType;
            MacroActiveDatabase.LicenseManufacturing = pActiveDatabase.LicenseManufacturing;
            MacroActiveDatabase.LicenseProgramming = pActiveDatabase.LicenseProgramming;
            MacroActiveDatabase.LicenseManagerialAccounting = pActiveDatabase.LicenseManagerialAccounting;
            MacroActiveDatabase.LicenseBudgetAccounting = pActiveDatabase.LicenseBudgetAccounting;
            MacroActiveDatabase.HASPDate = pActiveDatabase.HASPDate;
        }

        #region ---------- Evaluate Event ------------------
        // Now we'll use this to hanle the result will be passed back in VBSEvaluate.cs: 
        public void GetEvaluateResult(object sender, VBSEvaluateArgs e)
        {
            // A non-empty error message cancels the event and leaves the stored results untouched,
            // with no completion event. Otherwise the results are stored and MacroCompleteEvent is
            // raised if anyone subscribed.
            if (e.ErrorMessage != "")
            {
                e.Cancel = true;
                return;
            }

            lReturnValue = e.ReturnValue;
            lReturnTransactionIDs = e.ReturnTransactionIDs;

            if (MacroCompleteEvent != null)
            {
                MacroCompleteArgs mArgs = new MacroCompleteArgs(e.ReturnValue, e.ReturnTransactionIDs);
                OnMacroComplete(mArgs);
            }
        }
        #endregion
        #endregion

    }
    #endregion

    #region ===========Class MacroCompleteArgs===========
    /// <summary>
    /// Result of a completed macro run: the return value and transaction IDs passed on by
    /// GetEvaluateResult, exposed read-only.
    /// </summary>
    public class MacroCompleteArgs : EventArgs
    {
        String _ReturnValue, _ReturnTransactionIDs;
        public MacroCompleteArgs(string ReturnValue, string ReturnTransactionIDs)
        {
            _ReturnValue = ReturnValue;
            _ReturnTransactionIDs = ReturnTransactionIDs;
        }

        public string ReturnValue
        {
            get { return _ReturnValue; }
        }

        public string ReturnTransactionIDs
        {
            get { return _ReturnTransactionIDs; }
        }
    }
    #endregion
}
