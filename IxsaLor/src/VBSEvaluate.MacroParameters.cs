/*
 * Records the IDs of business-object transactions completed while a script control is set, reports
 * macro initialization errors to the active database, and builds the myParams argument array for a
 * sub-macro call. PrepareSubMacoPars picks its source in order: explicit comma-separated values,
 * the parameter names themselves, or lookups in the caller's tables. The caller lookup also copies
 * caller tables whose names match a parameter into MyTables.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.Data.Design;
using GalmeBex;
using OA_InterfaceTools;
using OA_BusinessObject;

namespace IxsaLor
{
    public partial class VBSEvaluate
    {
        private void AfterBO_TransactionComplete(object sender, OA_BusinessObject.AfterTransactionCompleteEventArgs e)
        {
            // Ids are collected only while the script control is set; otherwise completed transactions leave
            // ReturnTransactionIDs unchanged.
            if (sc != null)
            {
                // Entries are comma-separated, so an insert of 5 followed by an update of 7 gives
                // "A5,U7".
                ReturnTransactionIDs += (ReturnTransactionIDs == "" ? "" : ",");

                switch (e.UpdateAction)
                {
                    case ActionTypeENUM.ActionType_Insert:
                        ReturnTransactionIDs += "A" + e.IDValue.ToString();
                        break;
                    case ActionTypeENUM.ActionType_Update:
                        ReturnTransactionIDs += "U" + e.IDValue.ToString();
                        break;
                    case ActionTypeENUM.ActionType_Delete:
                        ReturnTransactionIDs += "D" + e.IDValue.ToString();
                        break;
                }
            }
        }

        private void AddInitError(string MacroName, string ObjectName, string ErrorMesaage)
        {
            // Uses error code 51088 and reports this assembly's file name, the runtime type name
            // and "InitializeVariables" as the source. The message puts the macro, the object and
            // the error text on separate lines.
            MyActiveDatabase.ErrorAdd(51088, "", "Macro: " + MacroName + " \n" + ObjectName + " \n" + ErrorMesaage, "",
                ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "InitializeVariables", "IxsaLor", 0);
        }

        public void PrepareSubMacoPars(string SubMainPars, Tables CallerTables = null, string MainFunctionParametersValues = "")
        {
            // With values given, the number of parameter names fixes the array length. For names
            // "a,b,c" and values "1,2" the result is {"1","2",""}, because the out-of-range read
            // is caught and leaves "".
            if (MainFunctionParametersValues.Trim() != "")
            {
                string[] Pars = SubMainPars.Trim().Split(',');
                string[] Values = MainFunctionParametersValues.Trim().Split(',');

                myParams = new object[Pars.Length];

                for (int i = 0; i < Pars.Length; i++)
                {
                    myParams[i] = "";
                    try
                    {
                        myParams[i] = Values[i];
                    }
                    catch { }
                }
            }
            else
            {
                // With no values and no caller tables, the names themselves become the arguments.
                // If the text starts with "FUNCTION " or "SUB ", myParams keeps its length but
                // holds nulls.
                if (SubMainPars != "" && CallerTables == null)
                {
                    string[] Pars = SubMainPars.Trim().Split(',');

                    myParams = new object[Pars.Length];

                    if (!SubMainPars.Trim().ToUpper().StartsWith("FUNCTION ") && !SubMainPars.Trim().ToUpper().StartsWith("SUB "))
                    {
                        for (int i = 0; i < Pars.Length; i++)
                        {
                            myParams[i] = Pars[i];
                        }
                    }
                }
                else
                {
                    // Here the values are empty after trimming, so only a whitespace-only string
                    // passes this test. It yields a single "" argument.
                    if (MainFunctionParametersValues != "" && CallerTables == null)
                    {
                        string[] Values = MainFunctionParametersValues.Trim().Split(',');

                        myParams = new object[Values.Length];
                        for (int i = 0; i < Values.Length; i++)
                        {
                            myParams[i] = Values[i];
                        }
                    }
                    else
                    {
                        // The caller's first table is read as name/value rows, with the name in
                        // column 0 and the value in column 1. The first matching row wins, and a
                        // name with no match stays null.
                        if (SubMainPars.Trim() != "" && CallerTables.DS.Tables[0] != null)
                        {
                            string[] Pars = SubMainPars.Trim().Split(',');

                            myParams = new object[Pars.Length];
                            for (int i = 0; i < Pars.Length; i++)
                            {
                                //buscar en variables globales
                                for (int j = 0; j < CallerTables.DS.Tables[0].Rows.Count; j++)
                                {
                                    if (Pars[i].ToString() == CallerTables.DS.Tables[0].Rows[j][0].ToString())
                                    {
                                        myParams[i] = CallerTables.DS.Tables[0].Rows[j][1];
                                        break;
                                    }
                                }

                                //buscar en tablas globales caller
                                for (int j = 0; j < CallerTables.DS.Tables.Count; j++)
                                {
                                    // A caller table named like a parameter is copied into
                                    // MyTables, so the sub-macro works on its own copy.
                                    if (Pars[i].ToString() == CallerTables.DS.Tables[j].TableName)
                                    {
                                        MyTables.DS.Tables.Add(CallerTables.DS.Tables[j].Copy());
                                        break;
                                    }
                                }

                            }
                        }
                        else
                        {
                            // With no parameter names to resolve, the sub-macro gets an empty
                            // argument list.
                            myParams = new object[0];
                        }
                    }
                }
            }
        }
    }
}
