/*
 * Turns a macro source table into VBScript through ClassVBSCode and runs it on sc, either as one
 * whole statement or by calling one named sub with myParams. VBSEvaluate events are raised before
 * code generation, after generation and after execution, and handlers can cancel at each of these
 * stages. Errors are caught, mapped back to a row of the source table and reported. On success, on
 * failure and on the later cancel paths, the active database is then closed and the macro
 * disposed.
 */
using DevExpress.XtraReports.UI;

using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;


using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceTools;
using MelroRo;

using JaldaDor;
using System.Data.SqlServerCe;
using System.Net.Mail;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Windows.Forms.DataVisualization.Charting;
using System.Security.Cryptography;


namespace IxsaLor
{
	public partial class VBSEvaluate
	{
		//----------------------------------------------------------------------------
		//----------------------------------------------------------------------------
		public void RunScript(DataTable SourceCodeDT, bool DebugMode, string CallMacroSubName = "")
		{
			// Both result fields are reset so that an earlier run's error or return value never
			// carries into this one.
			ScriptErrorTest = "";
			ReturnValue = "";

			// In debug mode the source table is attached to MyTables before the try block. Outside
			// debug mode it is attached only when a named sub is called.
			if (DebugMode) { MyTables.SourceCodeDT = SourceCodeDT; }

			try
			{
				if ((!DebugMode) && CallMacroSubName != "") { MyTables.SourceCodeDT = SourceCodeDT; }
				if (VBSEvaluateEvent != null)
				{
					// Raised before any code is generated, with no source or tables. A handler
					// that sets Cancel ends the run here, before anything is cleared, closed or
					// disposed.
					VBSEvaluateArgs e = new VBSEvaluateArgs(false, EvaluateTypeENUM.EvaluateType_BeforeCreateVBS, "", null, "", -1, "", "", "");
					OnVBSEvaluate(e);
					if (e.Cancel)
					{
						return;
					}
				}

				// Variables are cleared before CreateVBSCode, which receives MyTables and builds
				// the script from them.
				MyTables.ClearVariables();

				// Created on first use and kept for later runs. The catch block relies on it too.
				if (MyClassVBSCode == null) { MyClassVBSCode = new ClassVBSCode(); }
				SourceCode = MyClassVBSCode.CreateVBSCode(SourceCodeDT, MyTables);

				if (VBSEvaluateEvent != null)
				{
					// Handlers receive the generated text and MyTables, and may cancel the run
					// before anything executes.
					VBSEvaluateArgs e = new VBSEvaluateArgs(false, EvaluateTypeENUM.EvaluateType_AfterCreateVBS, SourceCode, MyTables, "", -1, "", "", "");
					OnVBSEvaluate(e);
					if (e.Cancel)
					{
						return;
					}
				}

				// The macro helper gets the interface, caller tables, data sets and debug flag
				// before any script code runs.
				MyCallMacro.ORIS_Interface = MyORIS_Interface;
				DetectKayboardLanguage();

				MyCallMacro.CallerTables = MyTables;
				MyCallMacro.MyDataSets = MyDataSets;
				MyCallMacro.DebugMode = DebugMode;

				// An empty name runs the whole generated code as one statement, so ReturnValue
				// stays empty.
				if (CallMacroSubName == "")
				{
					MyTables.DebugMode = DebugMode;
					sc.ExecuteStatement(SourceCode);
				}
				else
				{

					// sc.Run is called with a fixed list of arguments, one case per count up to
					// ten. Larger counts are reported as an error, and the wizard and database are
					// closed before returning.
					if (myParams.Length > 10)
					{
						// For example, a call with 11 parameters reports "... Parametrs count is
						// [11] ..." and ends after cleanup without running anything.
						ScriptErrorTest = CallMacroSubName + ". Parametrs count is [" + myParams.Length + "]\nCalling Function or Sub with more than 10 parameters is prohibited!";

						if (VBSEvaluateEvent != null)
						{
							VBSEvaluateArgs e = new VBSEvaluateArgs(false, EvaluateTypeENUM.EvaluateType_AfterExecutionVBS, "", null, ScriptErrorTest, ErrorLine, "", "", ErrorMacroCodeCommand);
							OnVBSEvaluate(e);
						}

						CLoseWizard();
						CLoseActiveDatabase(MyCallMacro.ActiveDatabase);

						DisposeMacro(DebugMode);
						return;
					}

					// The code is only added here, so the named procedure can then be invoked
					// through Run.
					sc.AddCode(SourceCode);


					MyTables.DebugMode = DebugMode;
					object RetValue = null;

					// Each case passes exactly myParams.Length arguments. A null or DBNull result
					// leaves ReturnValue empty, and any other result is stored through ToString.
					switch (myParams.Length)
					{
						case 1:

							RetValue = sc.Run(CallMacroSubName, myParams[0]);

							if (RetValue != null && !System.DBNull.Value.Equals(RetValue))
							{
								ReturnValue = RetValue.ToString();
							}


							break;
						case 2:

							RetValue = sc.Run(CallMacroSubName, myParams[0], myParams[1]);

							if (RetValue != null && !System.DBNull.Value.Equals(RetValue))
							{
								ReturnValue = RetValue.ToString();
							}


							break;
						case 3:

							RetValue = sc.Run(CallMacroSubName, myParams[0], myParams[1], myParams[2]);

							if (RetValue != null && !System.DBNull.Value.Equals(RetValue))
							{
								ReturnValue = RetValue.ToString();
							}


							break;
						case 4:

							RetValue = sc.Run(CallMacroSubName, myParams[0], myParams[1], myParams[2], myParams[3]);

							if (RetValue != null && !System.DBNull.Value.Equals(RetValue))
							{
								ReturnValue = RetValue.ToString();
							}


							break;
						case 5:
							RetValue = sc.Run(CallMacroSubName, myParams[0], myParams[1], myParams[2], myParams[3], myParams[4]);

							if (RetValue != null && !System.DBNull.Value.Equals(RetValue))
							{
								ReturnValue = RetValue.ToString();
							}


							break;
						case 6:
							RetValue = sc.Run(CallMacroSubName, myParams[0], myParams[1], myParams[2], myParams[3], myParams[4], myParams[5]);

							if (RetValue != null && !System.DBNull.Value.Equals(RetValue))
							{
								ReturnValue = RetValue.ToString();
							}


							break;
						case 7:
							RetValue = sc.Run(CallMacroSubName, myParams[0], myParams[1], myParams[2], myParams[3], myParams[4], myParams[5], myParams[6]);

							if (RetValue != null && !System.DBNull.Value.Equals(RetValue))
							{
								ReturnValue = RetValue.ToString();
							}


							break;
						case 8:
							RetValue = sc.Run(CallMacroSubName, myParams[0], myParams[1], myParams[2], myParams[3], myParams[4], myParams[5], myParams[6], myParams[7]);

							if (RetValue != null && !System.DBNull.Value.Equals(RetValue))
							{
								ReturnValue = RetValue.ToString();
							}


							break;
						case 9:
							RetValue = sc.Run(CallMacroSubName, myParams[0], myParams[1], myParams[2], myParams[3], myParams[4], myParams[5], myParams[6], myParams[7], myParams[8]);

							if (RetValue != null && !System.DBNull.Value.Equals(RetValue))
							{
								ReturnValue = RetValue.ToString();
							}


							break;
						case 10:
							RetValue = sc.Run(CallMacroSubName, myParams[0], myParams[1], myParams[2], myParams[3], myParams[4], myParams[5], myParams[6], myParams[7], myParams[8], myParams[9]);

							if (RetValue != null && !System.DBNull.Value.Equals(RetValue))
							{
								ReturnValue = RetValue.ToString();
							}


							break;

						// Reached only when myParams is empty, because lengths above ten returned
						// earlier, so the procedure is called with no arguments.
						default:

							RetValue = sc.Run(CallMacroSubName);

							if (RetValue != null && !System.DBNull.Value.Equals(RetValue))
							{
								ReturnValue = RetValue.ToString();
							}

							break;
					}
				}

				if (VBSEvaluateEvent != null)
				{
					// The success report carries ReturnValue and ReturnTransactionIDs. Cancelling
					// here closes the database and disposes the macro, but skips the AcceptChanges
					// step below.
					VBSEvaluateArgs e = new VBSEvaluateArgs(false, EvaluateTypeENUM.EvaluateType_AfterExecutionVBS, "", null, "", -1, ReturnValue, ReturnTransactionIDs, "");
					OnVBSEvaluate(e);
					if (e.Cancel)
					{
						CLoseActiveDatabase(MyCallMacro.ActiveDatabase);
						DisposeMacro(DebugMode);
						return;
					}
				}

				// Reset on the success path after the run finishes.
				MyTables.DebugMode = false;
			}
			catch (Exception ex)
			{
				ScriptErrorTest = ex.Message;

				// An abort requested during the run is reported with an empty message. The flag is
				// then cleared for the next run.
				if (AbortEvaluate)
				{
					ScriptErrorTest = "";
				}

				AbortEvaluate = false;

				// Error number 13 whose message contains 'HALT' is treated as a deliberate stop,
				// so no message is reported.
				if (Convert.ToInt32(sc.Error.Number) == 13 && ScriptErrorTest.Trim().ToUpper().IndexOf("'HALT'") != -1)
				{
					ScriptErrorTest = "";
				}

				if (MyClassVBSCode == null)
				{
					MyClassVBSCode = new ClassVBSCode();
				}

				ErrorLine = Convert.ToInt32(MyClassVBSCode.CalculateSourceDataTableIndex(SourceCodeDT, MyTables, sc.Error.Line));

				if (ErrorLine >= 0 && ErrorLine < SourceCodeDT.Rows.Count)
				{
					ErrorMacroCodeCommand = Convert.ToString(SourceCodeDT.Rows[ErrorLine]["Command line"]);
					ErrorLine += 1;
				}



				if (VBSEvaluateEvent != null)
				{
					VBSEvaluateArgs e = new VBSEvaluateArgs(false, EvaluateTypeENUM.EvaluateType_AfterExecutionVBS, "", null, ScriptErrorTest, ErrorLine, "", "", ErrorMacroCodeCommand);
					OnVBSEvaluate(e);
				}

				// Unlike the cancel after execution, the error path also closes the wizard.
				CLoseWizard();
				CLoseActiveDatabase(MyCallMacro.ActiveDatabase);

				DisposeMacro(DebugMode);
				return;
			}

			if (DebugMode)
			{
				// Pending edits to the first table of MyTables.DS and to the source table are
				// committed only after a debug run that was neither cancelled nor failed.
				MyTables.DS.Tables[0].AcceptChanges();
				SourceCodeDT.AcceptChanges();
			}


			// Normal completion ends with the same database close and macro disposal as the
			// failure paths.
			CLoseActiveDatabase(MyCallMacro.ActiveDatabase);


			DisposeMacro(DebugMode);
		}
	}
}
