/*
 * Runs a named stored macro's subroutine or function through a VBSEvaluate instance and returns
 * its text result. It also offers helpers for loading a DataSet from an external assembly,
 * starting a process and raising a close-wait-form event. Sub and Function each load the macro
 * with Macro.Get and give the evaluator fresh Tables and DataSets. They then copy the connection
 * and license settings of ActiveDatabase into the evaluator's own database object and run the
 * named entry point. ActiveDatabase and ORIS_Interface must be set before those calls, either
 * directly or through RunMacroFunction, and GetDataSetFromDLL also needs MyDataSets.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using OA_InterfaceOptions;
using OA_BusinessObject;
using System.Runtime.InteropServices;
using DevExpress.XtraReports.UI;
using System.Reflection;
using System.IO;

namespace IxsaLor
{
    #region ==================== Class CallMacro ====================
    /// <summary>
    /// ComVisible(true) exposes the public members of this class to COM clients.
    /// </summary>
    [ComVisible(true)]
    public class CallMacro
    {
        #region Events
        public event CallMacroEvaluateEventHandler CallMacroEvaluateEvent;

        /// <summary>
        /// Calls the handlers directly, so it is reached only after a subscriber check, as in
        /// CloseRunMacroWaitForm.
        /// </summary>
        protected virtual void OnCallMacroEvaluate(CallMacroEvaluateArgs e)
        {
            CallMacroEvaluateEvent(this, e);
        }

        #endregion

        /// <summary>
        /// The caller's tables, handed to the evaluator's InitializeVariables in Sub and Function.
        /// </summary>
        public Tables CallerTables;
        /// <summary>
        /// Read only by GetDataSetFromDLL to find and pass the named dataset; unlike NewDataSets it
        /// is not created in this class.
        /// </summary>
        public DataSets MyDataSets;
        public DataBase ActiveDatabase;
        public ORIS_Interface ORIS_Interface;
        public bool DebugMode;
        /// <summary>
        /// These three are replaced by each Sub or Function call, so Dispose releases whichever
        /// instances were created last.
        /// </summary>
        private Macro MyMacro;
        private Tables MyTables;
        private DataSets NewDataSets;

        #region Class Dispose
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
                if (MyMacro != null) { MyMacro.Dispose(); }
                if (MyTables != null) { MyTables.Dispose(); }
                if (NewDataSets != null) { NewDataSets.Dispose(); }
            }
        }
        #endregion

        #region Public methodes

        /// <summary>
        /// Loads macro pMacroName, runs its entry point SubName in DebugMode and returns the
        /// evaluator's ReturnValue, or "" when the macro cannot be loaded. A script error is shown
        /// in a message box, but the return value is still read and returned.
        /// </summary>
        public string Sub(string pMacroName, string SubName, string Pars)
        {
            MyMacro = new Macro();
            MyTables = new Tables();
            NewDataSets = new DataSets();

            MyMacro.Visualisation = ActiveDatabase.OwnerApp;
            if (!MyMacro.Get(pMacroName, ActiveDatabase, ""))
            {
                return "";
            }

            VBSEvaluate MyVBSEvaluate = new VBSEvaluate();

            MyVBSEvaluate.MyTables = MyTables;

            // The tables' DataSet becomes MacroDS of the evaluator's DataSets, so both objects
            // work on the same tables.
            NewDataSets.MacroDS = MyTables.DS;
            MyVBSEvaluate.MyDataSets = NewDataSets;

            // Fills the evaluator's own database object from ActiveDatabase, which must be
            // non-null at this point.
            InstanceDatabaseConnection(MyVBSEvaluate.MyActiveDatabase);

            MyVBSEvaluate.MyORIS_Interface = ORIS_Interface;

            MyVBSEvaluate.InitializeVariables(pMacroName, Pars, CallerTables);

            MyVBSEvaluate.RunScript(MyMacro.MacroCode, DebugMode, SubName);
            if (MyVBSEvaluate.ScriptErrorTest != "")
            {
                MessageBox.Show("Macro name:" + pMacroName + "\r\nSub name:" + SubName + "\r\nError:" + MyVBSEvaluate.ScriptErrorTest);
            }

            // The result is read before Dispose, since the evaluator is released on the next line.
            string lReturnValue = MyVBSEvaluate.ReturnValue;

            MyVBSEvaluate.Dispose();

            return lReturnValue;
        }

        /// <summary>
        /// Follows the same steps as Sub: load the macro, wire the evaluator, run SubName, show any
        /// script error, then return ReturnValue, or "" if the macro is not found.
        /// </summary>
        public string Function(string pMacroName, string SubName, string Pars)
        {
            MyMacro = new Macro();
            MyTables = new Tables();
            NewDataSets = new DataSets();

            MyMacro.Visualisation = ActiveDatabase.OwnerApp;
            if (!MyMacro.Get(pMacroName, ActiveDatabase, ""))
            {
                return "";
            }

            VBSEvaluate MyVBSEvaluate = new VBSEvaluate();

            MyVBSEvaluate.MyTables = MyTables;

            NewDataSets.MacroDS = MyTables.DS;
            MyVBSEvaluate.MyDataSets = NewDataSets;

            InstanceDatabaseConnection(MyVBSEvaluate.MyActiveDatabase);

            MyVBSEvaluate.MyORIS_Interface = ORIS_Interface;

            MyVBSEvaluate.InitializeVariables(pMacroName, Pars, CallerTables);

            MyVBSEvaluate.RunScript(MyMacro.MacroCode, DebugMode, SubName);
            if (MyVBSEvaluate.ScriptErrorTest != "")
            {
                MessageBox.Show("Macro name:" + pMacroName + "\r\nSub name:" + SubName + "\r\nError:" + MyVBSEvaluate.ScriptErrorTest);
            }

            string lReturnValue = MyVBSEvaluate.ReturnValue;

            MyVBSEvaluate.Dispose();

            return lReturnValue;
        }

        /// <summary>
        /// Stores the database and interface in the public fields, where they stay for later Sub or
        /// Function calls, then delegates to Function.
        /// </summary>
        public string RunMacroFunction(DataBase pActiveDatabase, ORIS_Interface pORIS_Interface, string pMacroName, string SubName, string Pars)
        {
            ActiveDatabase = pActiveDatabase;
            ORIS_Interface = pORIS_Interface;

            return Function(pMacroName, SubName, Pars);
        }

        #endregion

        #region Private methodes

        /// <summary>
        /// Connects the given database object with the settings of ActiveDatabase. The compact
        /// edition connects by database name and user credentials; otherwise the connection uses
        /// server, authentication, timeouts and the connection string. The owner app is copied
        /// upper-cased, and license settings are copied after the connection call in both branches.
        /// </summary>
        private void InstanceDatabaseConnection(DataBase MacroActiveDatabase)
        {
            MacroActiveDatabase.OwnerApp = ActiveDatabase.OwnerApp.ToUpper();
            MacroActiveDatabase.ReadonlyMode = ActiveDatabase.ReadonlyMode;

            if (ActiveDatabase.isDBCompactEdition)
            {
                MacroActiveDatabase.DatabaseConnection(ActiveDatabase.DatabaseName, ActiveDatabase.OA_UserName, ActiveDatabase.OA_UserPassword, false, false, 4091, 0, false, false, "", "");
                SetHASPProperties(ActiveDatabase, MacroActiveDatabase);
            }
            else
            {
                MacroActiveDatabase.DatabaseConnection(ActiveDatabase.SQLServer, ActiveDatabase.UseWindowsAuthentication, ActiveDatabase.DatabaseUserName, ActiveDatabase.DatabaseUserPassword, ActiveDatabase.DatabaseName, ActiveDatabase.ConnectionTimeout, ActiveDatabase.CommandTimeout, ActiveDatabase.OA_UserName, ActiveDatabase.OA_UserPassword, false, false, false, false, "", "", ActiveDatabase.ConnectionString);
                SetHASPProperties(ActiveDatabase, MacroActiveDatabase);
            }
        }

        /// <summary>
        /// Copies the license flags and HASPDate from the source database to the macro's database.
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

        /// <summary>
        /// Loads a DataSet by reflection: it creates ClassName from an assembly in the current
        /// directory and invokes FunctionName with (ActiveDatabase, ORIS_Interface, the named
        /// dataset), which must return a DataSet. An unknown dataset name, or any failure while
        /// loading or invoking, shows a message and returns an empty DataSet.
        /// </summary>
        public DataSet GetDataSetFromDLL(string DLL_Name, string ClassName, string FunctionName, string DataSetName)
        {
            DataSet lResultDataSet = new DataSet();

            int lDataSetIndex = this.MyDataSets.DatasetIndex(DataSetName);
            if (lDataSetIndex == -1)
            {
                MessageBox.Show("ERROR: Can't find dataset:" + DataSetName);
                return lResultDataSet;
            }

            try
            {
                Assembly asm;
                // Uses the process's current working directory, which can differ from the
                // executable's folder.
                String BasePath = Directory.GetCurrentDirectory();
                // Only the part before the first dot is kept as both the assembly and the
                // namespace name: "Reports.Custom.dll" becomes "Reports", loaded as Reports.dll,
                // with type "Reports." plus ClassName.
                int lDLL_Name_DotIndex = DLL_Name.IndexOf('.');
                if (lDLL_Name_DotIndex >= 0)
                {
                    DLL_Name = DLL_Name.Substring(0, lDLL_Name_DotIndex);
                }
                asm = Assembly.LoadFile(BasePath + @"\" + DLL_Name + ".dll");
                Type MyClassType = asm.GetType(DLL_Name + "." + ClassName);
                MethodInfo CIODmethod = MyClassType.GetMethod(FunctionName);
                // Activator.CreateInstance needs a public parameterless constructor on the class;
                // GetMethod throws if FunctionName is overloaded, and that exception lands in the
                // catch below.
                object instForm = Activator.CreateInstance(MyClassType);
                object[] parametersArray = new object[3];
                parametersArray[0] = ActiveDatabase;
                parametersArray[1] = ORIS_Interface;
                parametersArray[2] = MyDataSets.GetDataset(DataSetName);
                lResultDataSet = (DataSet)CIODmethod.Invoke(instForm, parametersArray);
            }
            catch (Exception er)
            {
                MessageBox.Show("Can't call Funtion: " + DLL_Name + "." + ClassName + "." + FunctionName + " \n\n" + er.Message + "\n\nNote that all names are case-sensitive.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return lResultDataSet;
        }

        /// <summary>
        /// Starts FileName with Arguments and, unless WaitForExit is false, blocks the calling
        /// thread until the process ends.
        /// </summary>
        public void RunExe(string FileName, string Arguments, bool WaitForExit = true)
        {
            string path = Application.StartupPath;
            Process lProcess = Process.Start(FileName, Arguments);
            if (WaitForExit)
            {
                lProcess.WaitForExit();
            }
        }

        /// <summary>
        /// Raises CallMacroEvaluateEvent with empty arguments, and only when a handler is attached.
        /// </summary>
        public void CloseRunMacroWaitForm()
        {
            if (CallMacroEvaluateEvent != null)
            {
                CallMacroEvaluateArgs e = new CallMacroEvaluateArgs();
                OnCallMacroEvaluate(e);
            }
        }

        #endregion

    }
    #endregion

    #region ==================== Class CallMacroEvaluateArgs ====================
    /// <summary>
    /// Carries no data; raising the event is the whole signal.
    /// </summary>
    public class CallMacroEvaluateArgs : EventArgs
    {
    }
    #endregion Class CallMacroEvaluateArgs
}
