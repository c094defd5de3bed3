/*
 * Holds the state of one script evaluation (input language name, source code, error details,
 * return values) together with the helper objects it uses, and releases them afterwards.
 * DisposeMacro first calls Dispose by reflection on each object in obj, using the matching entry
 * of tps, and then disposes the helper objects. In debug mode it does nothing, so they stay alive.
 * Other helpers close the database and log out, raise a break event, clear the wait cursor when a
 * called macro reports back, and match the keyboard input language to the layout id on
 * MyORIS_Interface.
 */
using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using TreeGridViewLib;
using OA_BusinessObject;
using OA_InterfaceOptions;
namespace IxsaLor
{
    public partial class VBSEvaluate
    {
        public string InputLangName = "en-US";
        public string SourceCode = "";
        Files MyFiles = new Files();
        Report MyReport = new Report();

        public DataBase MyActiveDatabase = new DataBase();
        public ORIS_Interface MyORIS_Interface = new ORIS_Interface();

        public string ScriptErrorTest = "";
        public string ErrorMacroCodeCommand = "";       
        /// <summary>
        /// Starts at -1 and stays there until an error line is recorded.
        /// </summary>
        public int ErrorLine = -1;
        public string ReturnValue = "";
        public string ReturnTransactionIDs = "";

        CallMacro MyCallMacro = new CallMacro();
        Wizard MyWizard = new Wizard();
        Interface MyInterface = new Interface();

        DataTable WizardVariablesForVBS = new DataTable();

        /// <summary>
        /// Empty argument array to begin with.
        /// </summary>
        object[] myParams = new object[] { };

        private void DisposeMacro(bool DebugMode)
        {
            // In debug mode nothing is released, so every object is left for later inspection.
            if (DebugMode) return;

            #region dispose script objects
            if (tps != null)
            {
                // obj[i] is paired with tps[i] by index, so both arrays must list the script
                // objects in the same order.
                for (int i = 0; i < tps.Length; i++)
                {
                    try
                    {
                        // If no public Dispose method is found, m is null and the Invoke call
                        // below throws. The empty catch swallows that, and any error thrown by
                        // Dispose itself, so the loop goes on with the next entry.
                        MethodInfo m = tps[i].GetMethod("Dispose");

                        m.Invoke(obj[i], new object[] { });                            
                    }
                    catch { }
                }
            }
            #endregion
            #region MyTables,MyDataSets,MyWizard,MyInterface
            if (MyTables != null)
            {
                MyTables.Dispose();
            }

            if (MyDataSets != null)
            {
                MyDataSets.Dispose();
            }

            if (MyWizard != null)
            {
                MyWizard.Dispose();
            }

            if (MyInterface != null)
            {
                MyInterface.Dispose();
            }

            if (MyCallMacro != null)
            {
                MyCallMacro.Dispose();
            }

            if (MyActiveDatabase != null)  MyActiveDatabase.Dispose();
            // Garbage collection is forced only when EnableLaunchGCC is exactly the string "1".
            if(MyActiveDatabase != null && MyActiveDatabase.EnableLaunchGCC == "1") { System.GC.Collect(); }
            #endregion                     
        }

        private void CLoseActiveDatabase(DataBase pActiveDatabase)
        {
            if (pActiveDatabase != null)
            {
                // The database is closed before the HASP logout; a null argument makes the call do
                // nothing.
                pActiveDatabase.CloseDatabase();
                pActiveDatabase.HASP_LogOut();
            }
        }

        public void Break()
        {
            // A break is reported only while the script control is set; otherwise the call does nothing.
            if (sc != null)
            {
                VBSEvaluateArgs ev = new VBSEvaluateArgs(false, EvaluateTypeENUM.EvaluateType_Break, "", null, "", 0, "", "", "");
                OnVBSEvaluate(ev);
            }
        }

        private void CachCallMacroEvaluateEventHandler(object sender, CallMacroEvaluateArgs args)
        {
            try
            {
                // Turns off the application-wide wait cursor when a called macro raises its event.
                // Sender and args are not read, and any exception is ignored.
                System.Windows.Forms.Application.UseWaitCursor = false;
            }
            catch { }
        }
        
        private void DetectKayboardLanguage()
        {
            try
            {
                // A layout id of 0 skips the switch and leaves the current input language as it
                // is.
                if (MyORIS_Interface.KeyboardLayoutId != 0)
                {
                    // Picks the first installed input language whose culture has the configured
                    // keyboard layout id. If none matches, the current language stays unchanged.
                    var keyboardLanguage = InputLanguage.InstalledInputLanguages
                        .OfType<InputLanguage>()
                        .Where(l => l.Culture.KeyboardLayoutId.Equals(MyORIS_Interface.KeyboardLayoutId))
                        .FirstOrDefault();                   
                    if (keyboardLanguage != null)
                    {
                        InputLanguage.CurrentInputLanguage = keyboardLanguage;
                    }                                                                                
                }
            }
            catch { }
        }
    }
}
