/*
 * Prepares a COM script control to run VBScript macros and exposes the program's objects to those
 * scripts. InitializeVariables creates the control, sets its language with retries and switches
 * the thread to en-US. It then registers the database, tables, macro caller, wizard, interface,
 * files and report objects, and Init_BO_Objects registers an instance of each OA_BusinessObject
 * type. Copies of the caller's form, selected-row and selected-cell tables go into MyTables.DS,
 * and PrepareSubMacoPars runs last. One DPCC instance is shared by the caller, the scripts and the
 * wizard.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using OA_BusinessObject;
using GalmeBex;
using System.Data.SqlServerCe;
using OA_InterfaceOptions;

namespace IxsaLor
{
    public partial class VBSEvaluate
    {
        public event VBSEvaluateEventHandler VBSEvaluateEvent;
        /// <summary>
        /// MyTables must be set before InitializeVariables, which uses it and its DS with no null
        /// check; MyDataSets may stay null and is then not registered.
        /// </summary>
        public Tables MyTables; 
        public DataSets MyDataSets;
        public DORVOTRO_Tools MyDORVOTRO_Tools;
        public bool AbortEvaluate;
        public DPCC BO_DPCC;

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Passing true makes the protected overload run DisposeMacro; suppressing finalization
            // follows the standard dispose pattern.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
               DisposeMacro(false);
            }
        }
        protected virtual void OnVBSEvaluate(VBSEvaluateArgs e)
        {
            VBSEvaluateEvent(this, e);
        }

        private event CallMacroEvaluateEventHandler MyCallMacroEvaluateEventHandler;
        /// <summary>
        /// Passes empty tables with no columns, so the table-copy steps skip them, and a fresh
        /// DPCC, so BO_DPCC becomes that new instance.
        /// </summary>
        public void InitializeVariables(string pMacroName, string SubMainPars, Tables CallerTables)
        {
            DataTable pFormDataTable = new DataTable();
            DataTable pSelectedRowsDataTable = new DataTable();
            DPCC pFromDPCC = new DPCC();
            DataTable pSelectedCellsDataTable = new DataTable();
            InitializeVariables(pMacroName, SubMainPars, CallerTables,ref pFormDataTable,ref pSelectedRowsDataTable,
                pFromDPCC,ref pSelectedCellsDataTable);
        }

        /// <summary>
        /// Late-bound COM script control; stays null if creation fails, and nothing is registered
        /// then.
        /// </summary>
        private dynamic sc;

        private DPCC FromDPCC;
        //Variables for VBS Evaluation
        private ClassVBSCode MyClassVBSCode;
        private string MacroName;
        private object[] obj;
        private Type[] tps;
        /// <summary>
        /// The ref tables are set to null after copying, which clears the caller's variables too.
        /// </summary>
        public void InitializeVariables(string pMacroName, string SubMainPars, Tables CallerTables, 
            ref DataTable pFormDataTable,ref DataTable pSelectedRowsDataTable, DPCC pFromDPCC,
            ref DataTable pSelectedCellsDataTable)
        {
            FromDPCC = pFromDPCC;
            ScriptErrorTest = "";
            Type scType;
            try
            {
                scType = Type.GetTypeFromProgID("ScriptControl");
                // On failure the user is told to run the setup utility, and the method returns
                // before any object is registered.
                sc = Activator.CreateInstance(scType);
               }
            catch (Exception t)
            {
                MessageBox.Show(t.Message+"\n\nPlease run "
                    +Environment.CurrentDirectory.ToString()
                    +"\\Utilities\\NecessaryInstalls.exe as administrator! Otherwise macros can not be launcheed."
                    +"\n\nგთხოვთ გაუშვათ "
                    +Environment.CurrentDirectory.ToString()
                    +"\\Utilities\\NecessaryInstalls.exe ადმინისრატორის უფლებით! წინააღმდეგ შემთხვევაში მაკრო ოპერაციები ვერ გაეშვება."
                    , "VBS Evaluate Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            bool repeat = true;
            int counter = 0;
            // Repeats setup until it succeeds; only a failure with that specific HResult is
            // retried, at most 100 times, after which counter is 100 and the error box shows that
            // count.
            while (repeat)
            {
                try
                {
                    sc.Language = "VBScript";
                    sc.AllowUI = true;
                    // A Timeout of -1 means scripts run with no time limit; AllowUI lets them show
                    // dialogs.
                    sc.Timeout = -1;
                    repeat = false;
                    System.Globalization.CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    // The culture change stays on the current thread after this method returns,
                    // for both formatting and UI culture.
                    if (currentCulture.ToString() != "en-US")
                    {
                        System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
                        System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                        System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
                    }
                }
                catch (Exception g)
                {
                    if (g.HResult == -2146233049 && counter < 100)
                    {
                        counter++;
                    }
                    else
                    {
                        MessageBox.Show(g.Message+"\n\nPlease run "
                            +Environment.CurrentDirectory.ToString()
                            +"\\Utilities\\NecessaryInstalls.exe as administrator! Otherwise macros can not be launcheed."
                            +"\n\nგთხოვთ გაუშვათ "
                            +Environment.CurrentDirectory.ToString()
                            +"\\Utilities\\NecessaryInstalls.exe ადმინისრატორის უფლებით! წინააღმდეგ შემთხვევაში მაკრო ოპერაციები ვერ გაეშვება.\n\nCount of evaluation="+counter
                            , "VBS Evaluate Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            // Each object is added with the members flag true, so scripts can also reach its
            // members without the object name.
            sc.AddObject("ActiveDatabase", MyActiveDatabase, true);
            sc.AddObject("Tables", MyTables, true);
            if (MyDataSets != null)
            {
                sc.AddObject("DataSets", MyDataSets, true);    
            }

            MyCallMacro.ActiveDatabase = MyActiveDatabase;
            MyCallMacro.CallMacroEvaluateEvent += 
                new CallMacroEvaluateEventHandler(CachCallMacroEvaluateEventHandler);
            sc.AddObject("Macro", MyCallMacro, true);
            // Must run before MyWizard.BO_DPCC is set below, because it is what assigns BO_DPCC.
            Init_BO_Objects(pMacroName);
            

            MacroName = pMacroName;
            MyWizard.InputLangName = InputLangName;
            MyWizard.ActiveDatabase = MyActiveDatabase;
            MyWizard.MacroName = pMacroName;
            MyWizard.DORVOTRO_Interface = MyORIS_Interface;
            MyWizard.BO_DPCC = BO_DPCC;
            sc.AddObject("Wizard", MyWizard, true);

            MyWizard.DS = MyTables.DS;
            MyWizard.WizardDataSets = MyDataSets; 


            MyInterface.InputLangName = InputLangName;
            MyInterface.ActiveDatabase = MyActiveDatabase;
            MyInterface.MacroName = pMacroName;
            MyInterface.MyDORVOTRO_Interface = MyORIS_Interface;
            sc.AddObject("Interface", MyInterface, true);

            MyInterface.MyTables = MyTables;

            MyFiles.ORIS_Interface = MyORIS_Interface;
            MyFiles.ActiveDatabase = MyActiveDatabase;
            sc.AddObject("Files", MyFiles, true);

            MyFiles.MyDataSets = MyDataSets;
            MyFiles.MyTables = MyTables;

            sc.AddObject("Report", MyReport, true);

            if (MyActiveDatabase != null)
            {
                MyReport.EvaluationCopy = MyActiveDatabase.EvaluationCopy;
            }

            MyReport.MyTables = MyTables;

            // The Variables table is created in MyTables before the caller's tables are added.
            MyTables.CreateDataTable("Variables");

            if (pFormDataTable != null)
            {
                if (pFormDataTable.Columns.Count != 0)
                {
                    // Tables with no columns are skipped. A copy is added, so later script changes
                    // do not touch the caller's table.
                    MyTables.DS.Tables.Add(pFormDataTable.Copy());
                    if (pFormDataTable.TableName!="EmployeeDataTable")
                    {
                        // The copy just added is the last table in DS; for example, a caller table
                        // named Grid1 with 3 columns is stored as FormDataTable, while one named
                        // EmployeeDataTable keeps its name.
                        MyTables.DS.Tables[MyTables.DS.Tables.Count-1].TableName="FormDataTable";
                    }
                }
                pFormDataTable = null;
            }

            if (pSelectedRowsDataTable != null)
            {
                if (pSelectedRowsDataTable.Columns.Count!=0)
                {
                    MyTables.DS.Tables.Add(pSelectedRowsDataTable.Copy());
                }
                pSelectedRowsDataTable = null;
            }

            if (pSelectedCellsDataTable != null)
            {
                if (pSelectedCellsDataTable.Columns.Count!=0)
                {
                    MyTables.DS.Tables.Add(pSelectedCellsDataTable.Copy());
                }
                pSelectedCellsDataTable = null;
            }
            // Runs after all objects and tables are registered, with an empty third argument.
            PrepareSubMacoPars(SubMainPars, CallerTables, "");
        }

        public void CLoseWizard()
        {
            if (MyWizard != null)
            {
                // Only the wizard's thread is stopped; the script control and registered objects
                // stay as they are.
                MyWizard.KillThread();
            }
        }

        private void Init_BO_Objects(String MacroName)
        {
            // When the caller supplied a DPCC, that instance replaces the new one, so BO_DPCC and
            // the caller share state.
            BO_DPCC = new DPCC();
            if (FromDPCC != null)
            {
                BO_DPCC = FromDPCC;
            }
            
            String ExceptionMessage = "";

            Assembly assm = System.Reflection.Assembly.Load("OA_BusinessObject");
            tps = assm.GetTypes();


            // obj holds one entry per type in tps, index for index; a failed creation leaves a
            // null entry.
            obj = new object[tps.Length];

            for (int i = 0; i < tps.Length; i++)
            {
                try
                {
                    // A creation failure is recorded in ExceptionMessage and the loop continues
                    // with the same index.
                    obj[i] = Activator.CreateInstance(System.Type.GetType(tps[i].FullName + "," + "OA_BusinessObject", true));
                }
                catch (Exception e)
                {
                    ExceptionMessage = ExceptionMessage + "CreateInstance : " + tps[i].FullName + " - " + e.Message + "\r\n";
                }
                
                switch(tps[i].Name)
                {
                    case "DPCC":
                        if (FromDPCC != null)
                        {
                            // The DPCC entry is swapped for the shared instance, so scripts see
                            // the same object as BO_DPCC and the wizard.
                            obj[i] = FromDPCC;
                        }
                        else
                        {
                            obj[i] = BO_DPCC;
                        }
                        break;
                    case "Transaction":
                        System.Reflection.EventInfo EventInfoObj = tps[i].GetEvent("AfterTransactionComplete");
                        Type EventHandlerDelegateType = EventInfoObj.EventHandlerType;

                        MethodInfo[] MIObj = typeof(VBSEvaluate).GetMethods();
                        MethodInfo MI = typeof(VBSEvaluate).GetMethod("AfterBO_TransactionComplete", BindingFlags.Instance | BindingFlags.NonPublic);
                        // The delegate type comes from the event itself, so
                        // AfterBO_TransactionComplete must match that handler signature; the add
                        // accessor is then invoked on the new Transaction instance.
                        Delegate eventDelegate = Delegate.CreateDelegate(EventHandlerDelegateType, this, MI);
                        MethodInfo AddEventHandlerMI = EventInfoObj.GetAddMethod();
                        object[] addHandlerArgs = { eventDelegate };
                        AddEventHandlerMI.Invoke(obj[i], addHandlerArgs);

                        break;
                    default:
                        break;
                    }
                try
                {
                    // Each object is registered under BO_ plus its type name, so for example the
                    // Transaction type is reachable in scripts as BO_Transaction; registration
                    // errors are collected like creation errors.
                    sc.AddObject("BO_" + tps[i].Name, obj[i], true);
                }
                catch (Exception e)
                {
                    ExceptionMessage = ExceptionMessage + "AddObject : " + tps[i].FullName + " - " + e.Message + "\r\n";
                }
            }
        }
    }   
}
