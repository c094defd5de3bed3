/*
 * Shows a dialog where the user picks a salary period, a salary calculation macro (macro type 4
 * that is not hidden) and a report number, over a grid of employees with a Checked column, and on
 * OK runs the macro through a class loaded by reflection from IxsaLor.dll in the startup folder.
 * Init loads the macros, the period, the saved settings, the report numbers and the employee list,
 * in that order. The FormAlreadyActivated flag gates SetCheckedValuesInReport, so that combo box
 * events raised while controls are being filled skip the database queries. Check marks are read
 * from OA_SalaryResults for the chosen year, month, macro and report, or from the newest result of
 * that macro when the report has none. Period, macro, report, sort and filter are saved on closing
 * under keys built from the form name and database name, and read back when the form next opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using VELVETRO;
using GalmeBex;
using OA_BusinessObject;

namespace JaldaDor
{
	
	public class FormSalaryCalculation : Form
	{
		
		private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
		private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
		private Salary MySalary = new Salary();
		private Macros MyMacros = new Macros();
		private DataTable ListForBrows = new DataTable();
		/// <summary>
		/// Holds the OA_EmployeeID rows of the report last looked up by SetCheckedValuesInReport;
		/// SetCheckedValues and RefreshGrid read it to set the Checked flags.
		/// </summary>
		private DataTable EmployeeIDList = new DataTable();
		private ResourceManager LocRM;
		private DataBase ActiveDatabase;
		private DataTable MacrosDT;
		/// <summary>
		/// Employee table bound to the grid. RefreshGrid replaces it whenever the filter changes or
		/// the grid refreshes.
		/// </summary>
		private DataTable EmployeeList;
		/// <summary>
		/// Set to true by GetPropertiesFromSettings only when the saved period, macro and report
		/// all equal the current ones.
		/// </summary>
		private bool IsSameReport;
		private String SORT_String = "";
		/// <summary>
		/// Filter as XML from the grid; Filter below holds the WHERE text derived from it. Both are
		/// kept so the XML can be saved on closing.
		/// </summary>
		private String FilterXML = "";
		private String Filter = "";
		private bool isDBCompactEdition;
		private SqlConnection DBConnection;
		private SqlCeConnection DBCeConnection;
		private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
		/// <summary>
		/// Gate for SetCheckedValuesInReport and the macro combo handler: while it is false, those
		/// handlers return at once, so that programmatic changes to the combo boxes do not start
		/// queries.
		/// </summary>
		private bool FormAlreadyActivated = false;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown numericUpDownYear;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxSalaryMacro;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxReportNumber;
		private System.Windows.Forms.GroupBox groupBox2;
		private VELVETRO.DataTreeGridView dataTreeGridView1;
		private System.Windows.Forms.ToolStrip toolStripAction;
		private System.Windows.Forms.ToolStripButton toolStripButtonMarkAll;
		private System.Windows.Forms.ToolStripButton toolStripButtonUnMarkAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButton6;
		private System.Windows.Forms.Label labelReportInArchive;
		private System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
		
		public FormSalaryCalculation(DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
		{
			// Only the connection that matches the database edition is stored; the other field
			// stays null.
			isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
			ActiveDatabase = pActiveDatabase;

			if (isDBCompactEdition)
			{
				DBCeConnection = pActiveDatabase.DBCeConnection;
			}
			else
			{
				DBConnection = pActiveDatabase.DBConnection;
			}
			MyORIS_Interface = pORIS_Interface;

			InitializeComponent();
			if ( this.Owner == null )
			{
				this.ShowInTaskbar = true;
			}
			else
			{
				this.ShowInTaskbar = false;
			}
			// Exceptions from Init are queued in ActiveDatabase's error list, not rethrown. The
			// Load handler shows them when ErrorsCount is above zero.
			try
			{
				Init();
			}
			catch (Exception ex)
			{
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "");
			}
		}

		
		/// <summary>
		/// The order of these steps matters. MacrosDT must exist before GetPropertiesFromSettings,
		/// which falls back to its first row. GetSalaryPeriod sets MySalary.Year and Month before
		/// the saved values are compared with them. The macro ID taken from settings then picks the
		/// report numbers and combo selection. The employee list comes last, once period and macro
		/// are known.
		/// </summary>
		private bool Init()
		{
			Cursor.Current = Cursors.WaitCursor;
			MacrosDT = MyMacros.GetDataTable(ActiveDatabase, 0, 
                                                     "[Macro type]=4 AND ([Hide]=0 OR [Hide] IS NULL)", 
                                                     "", 0);
			GetSalaryPeriod();
			GetPropertiesFromSettings();
			FillExistingReportNumbers();
			DisplayOA_MacrosIDAndReportNumber();
			GetEmployeeList();

            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this,MyORIS_Interface, null, false);
			Cursor.Current = Cursors.Default;
			FormAlreadyActivated = true;
			return true;
		}

		
		/// <summary>
		/// Turns on the grid features, restores the saved filter and sort, and loads the employees
		/// for the current salary period. The flag is forced to true just around
		/// SetCheckedValuesInReport, so that the rows are marked before they are bound. It is reset
		/// to false afterwards, so events raised while binding the grid do not query again.
		/// </summary>
		private void GetEmployeeList()
		{
			dataTreeGridView1.EnableUpdate = true;
			dataTreeGridView1.EnableQuickSearch = true;
			dataTreeGridView1.EnablePrint = true;
			dataTreeGridView1.EnableFined = true;
			dataTreeGridView1.EnableExport = true;
			dataTreeGridView1.EnableStyle = true;
			dataTreeGridView1.EnableSort = true;
			dataTreeGridView1.EnableFilter = true;
			dataTreeGridView1.EnableRefresh = true;

			FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + ActiveDatabase.DatabaseName, "", MyORIS_Interface, true);
			Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
			SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + ActiveDatabase.DatabaseName, "", MyORIS_Interface, true);

			EmployeeList = MySalary.GetDatatableEmployeeList(ActiveDatabase, 0, Filter, SORT_String, MySalary.Year, MySalary.Month, 0);

			FormAlreadyActivated = true;
			SetCheckedValuesInReport();
			FormAlreadyActivated = false;

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
			dataTreeGridView1.SetDataSourse(EmployeeList, ActiveDatabase, null, "ViewOA_EmployeeSalaryCalculation", this.Name, MyORIS_Interface,
			                                FilterXML, SORT_String, toolStripAction, null, null, "");
		}

		
		/// <summary>
		/// Fills the macro combo with each macro's translated Comment and remembers the row whose
		/// OA_MacrosID matches MySalary, or index 0 if none matches. When no macro ID is known yet,
		/// the first macro is taken and the report number defaults to the month number. For
		/// example, a selected March gives "3". With no macro rows the combo stays empty and
		/// nothing is selected.
		/// </summary>
		private void DisplayOA_MacrosIDAndReportNumber()
		{
			int IndexOfCurrent = 0;
			comboBoxSalaryMacro.Items.Clear();

			for(int i = 0; i < MacrosDT.Rows.Count; i++)
			{
                comboBoxSalaryMacro.Items.Add(MyVELVETRO_Tools.TranslateString(MacrosDT.Rows[i]["Comment"].ToString(), MyORIS_Interface, "JaldaDor"));

                if (MyORIS_Tools.GetIntValue(MacrosDT.Rows[i]["OA_MacrosID"].ToString()) == MySalary.OA_MacrosID)
				{
					IndexOfCurrent = i;
				}
			}

			if(MacrosDT.Rows.Count != 0)
			{
				if(MySalary.OA_MacrosID == 0)
				{
					comboBoxSalaryMacro.SelectedIndex = IndexOfCurrent;
					MySalary.OA_MacrosID = MyORIS_Tools.GetIntValue(MacrosDT.Rows[0]["OA_MacrosID"].ToString());
					comboBoxReportNumber.Text = FormReportName();
				}
				else
				{
					comboBoxSalaryMacro.SelectedIndex = IndexOfCurrent;
					comboBoxReportNumber.Text = MySalary.ReportNumber;
				}
			}
		}

		
		/// <summary>
		/// Settings keys append Year, Month, OA_MacrosID or ReportNumber to form name plus "/" plus
		/// database name. The saved macro and report are restored only if the saved year and month
		/// equal the period just loaded into MySalary; otherwise MySalary keeps its own values.
		/// </summary>
		private void GetPropertiesFromSettings()
		{
			Int32 SavedYear, SavedMonth;
			IsSameReport = false;

			SavedYear = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("SalaryCalculation", this.Name + "/" + ActiveDatabase.DatabaseName + "Year", "", MyORIS_Interface, true));
			SavedMonth = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("SalaryCalculation", this.Name + "/" + ActiveDatabase.DatabaseName + "Month", "", MyORIS_Interface, true));

			if(SavedYear == MySalary.Year && SavedMonth == MySalary.Month)
			{
				IsSameReport = true;

				Int32 SavedOA_MacrosID = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("SalaryCalculation", this.Name + "/" + ActiveDatabase.DatabaseName + "OA_MacrosID", "", MyORIS_Interface, true));
				if(MySalary.OA_MacrosID != SavedOA_MacrosID)
				{
					IsSameReport = false;
				}
				MySalary.OA_MacrosID = SavedOA_MacrosID;
				// A saved macro ID of 0 falls back to the first macro row, when there is one.
				if(MySalary.OA_MacrosID == 0)
				{
					if(MacrosDT.Rows.Count > 0)
					{
						MySalary.OA_MacrosID = MyORIS_Tools.GetIntValue(MacrosDT.Rows[0]["OA_MacrosID"].ToString());
					}
				}
				
				String SavedReportNumber = MyVELVETRO_Tools.GetSetting("SalaryCalculation", this.Name + "/" + ActiveDatabase.DatabaseName + "ReportNumber", "", MyORIS_Interface, true);
				if(MySalary.ReportNumber != SavedReportNumber)
				{
					IsSameReport = false;
				}
				MySalary.ReportNumber = SavedReportNumber;
			}
		}

		
		/// <summary>
		/// Lists only the report numbers stored for the currently chosen macro. This method only
		/// fills the drop-down items; it does not change the combo text.
		/// </summary>
		private void FillExistingReportNumbers()
		{
			comboBoxReportNumber.Items.Clear();
			
			DataRow[] ReportRows = MySalary.CurrenctReportNumbers.Select("OA_MacrosID='" + MySalary.OA_MacrosID.ToString() + "'");
			for(int i = 0; i < ReportRows.Length; i++)
			{
				comboBoxReportNumber.Items.Add(ReportRows[i]["ReportNumber"].ToString());
			}
		}

		
		/// <summary>
		/// Returns false if the salary properties cannot be loaded; in that case no control is
		/// changed. Each call appends twelve translated month names to the month combo.
		/// </summary>
		private bool GetSalaryPeriod()
		{
			if(!MySalary.GetSalaryCalculateProperties(ActiveDatabase))
			{
				return false;
			}
			numericUpDownYear.Value = MySalary.Year;
			
			for(int i = 1; i <= 12; i++)
			{
				comboBoxMonth.Items.Add(MyVELVETRO_Tools.TranslateString(MyORIS_Interface.GetMonthName(i,true,true,MyORIS_Interface.LanguageAbreviation), MyORIS_Interface, "JaldaDor"));
			}
			comboBoxMonth.SelectedIndex = 0;
			try
			{
				// A month outside 1 to 12 throws when set as the index. For example, Month 0 gives
				// index -1, which throws; the method then returns false and leaves January
				// selected from the line above.
				comboBoxMonth.SelectedIndex = MySalary.Month - 1;
			}
			catch
			{
				return false;
			}
			return true;
		}

	
		#region Event -  FormSalaryCalculation

		private void FormSalaryCalculation_Load(object sender, EventArgs e)
		{
			// Restores the saved window options and then shows any errors queued during Init.
			MyVELVETRO_Tools.SetFormOptionsFromUI(this,this.Name,MyORIS_Interface);
			if (ActiveDatabase.ErrorsCount() > 0)
			{
				MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
			}
			
			FormAlreadyActivated = true;
		}


		private void buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}


		private void buttonOK_Click(object sender, EventArgs e)
		{
			// With no salary macros there is no row to index, so the method stops here after
			// showing error 51051.
			if(!IsSalatyMacroExists()){return;}
            
            // The macro runs before MySalary is updated. It reads the period and report number
            // directly from the controls in runSalaryMacro.
            runSalaryMacro(MacrosDT.Rows[comboBoxSalaryMacro.SelectedIndex]["Name"].ToString());

			Cursor.Current = Cursors.WaitCursor;
			// The year control has no decimal places, so its text parses as a whole year.
			MySalary.Year  = int.Parse(numericUpDownYear.Value.ToString());
			MySalary.Month = comboBoxMonth.SelectedIndex + 1;
			MySalary.OA_MacrosID = MyORIS_Tools.GetIntValue(MacrosDT.Rows[comboBoxSalaryMacro.SelectedIndex]["OA_MacrosID"].ToString());
			// These values go into MySalary so that FormClosing saves them as the period, macro
			// and report for the next opening.
			MySalary.ReportNumber = comboBoxReportNumber.Text;

			DialogResult = DialogResult.OK;
			Close();
			Cursor.Current = Cursors.Default;
		}


		private void FormSalaryCalculation_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs for every way of closing the form, so it saves whatever MySalary holds at that
			// moment. When the form closes without OK, those are the values loaded at start or
			// after the period dialog.
			MyVELVETRO_Tools.SetSetting("SalaryCalculation", this.Name + "/" + ActiveDatabase.DatabaseName + "Year", MySalary.Year.ToString(), MyORIS_Interface);
			MyVELVETRO_Tools.SetSetting("SalaryCalculation", this.Name + "/" + ActiveDatabase.DatabaseName + "Month", MySalary.Month.ToString(), MyORIS_Interface);
			MyVELVETRO_Tools.SetSetting("SalaryCalculation", this.Name + "/" + ActiveDatabase.DatabaseName + "OA_MacrosID", MySalary.OA_MacrosID.ToString(), MyORIS_Interface);
			MyVELVETRO_Tools.SetSetting("SalaryCalculation", this.Name + "/" + ActiveDatabase.DatabaseName + "ReportNumber", MySalary.ReportNumber, MyORIS_Interface);

			MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + ActiveDatabase.DatabaseName, SORT_String, MyORIS_Interface);
			MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + ActiveDatabase.DatabaseName, FilterXML, MyORIS_Interface);
			
			dataTreeGridView1.SaveGridStyle();
			MyVELVETRO_Tools.SaveFormOptionsInToUI(this,this.Name,MyORIS_Interface);

			FormAlreadyActivated = false;
		}


		private void FormSalaryCalculation_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is on, so the form sees these keys before its controls. Escape and Enter
			// act only when DetectFocusOnFormControll returns true.
			if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
			{
				this.Close();
			}
			
			if (e.KeyCode == Keys.Return  && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
			{
                this.buttonOK_Click(null, null);
			}

			// Alt+M and Alt+U set or clear Checked on the selected rows, like the two tool strip
			// buttons.
			if (e.Alt)
			{
				if (e.KeyCode == Keys.M )
				{
					SetCheckedUnchecked(true);
				}
				if (e.KeyCode == Keys.U )
				{
					SetCheckedUnchecked(false);
				}
			}
		}


		/// <summary>
		/// Opens the period dialog modally with the flag off, so that reloading the combos raises
		/// no nested queries. After OK the period, report numbers and macro combo are reloaded, and
		/// then the check marks are recomputed once with the flag back on.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			FormAlreadyActivated = false;
			FormSalaryPeriod FormS = new FormSalaryPeriod(ActiveDatabase, MyORIS_Interface);
			FormS.ShowDialog();
			if( FormS.DialogResult == DialogResult.OK )
			{
				if ( ! GetSalaryPeriod())
				{
					MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,"", true);
				}
				FillExistingReportNumbers();
				DisplayOA_MacrosIDAndReportNumber();
				FormAlreadyActivated = true;
				SetCheckedValuesInReport();
			}
			FormAlreadyActivated = true;
		}


		/// <summary>
		/// Ignored while the form is filling its controls. Otherwise it switches MySalary to the
		/// newly selected macro and reloads that macro's report numbers.
		/// </summary>
		private void comboBoxSalaryMacro_SelectedIndexChanged(object sender, EventArgs e)
		{
			if( !FormAlreadyActivated )
			{
				return;
			}
			
			// The flag stays off while the report combo is changed, because its
			// SelectedIndexChanged and TextChanged handlers would each start
			// SetCheckedValuesInReport; a single call is made at the end instead.
			FormAlreadyActivated = false;
			
			MySalary.OA_MacrosID = MyORIS_Tools.GetIntValue(MacrosDT.Rows[comboBoxSalaryMacro.SelectedIndex]["OA_MacrosID"].ToString());
			FillExistingReportNumbers();
			if( comboBoxReportNumber.Items.Count != 0)
			{
				// Picks the last report number in the list for this macro. If the macro has no
				// reports, the month number is used.
				comboBoxReportNumber.SelectedIndex = comboBoxReportNumber.Items.Count - 1;
			}
			else
			{
				comboBoxReportNumber.Text = FormReportName();
			}
			FormAlreadyActivated = true;
			SetCheckedValuesInReport();
		}

		
		/// <summary>
		/// Default report number: the selected month as 1 to 12. Index 11 gives "12".
		/// </summary>
		private String FormReportName()
		{
			return(comboBoxMonth.SelectedIndex + 1).ToString();
		}


		private void toolStripButton6_Click(object sender, EventArgs e)
		{
			if(!IsSalatyMacroExists()){return;}
            dataTreeGridViewShowMacro(MacrosDT.Rows[comboBoxSalaryMacro.SelectedIndex]["Name"].ToString());
		}


		/// <summary>
		/// Queues error 51051 and shows it when no salary calculation macro is defined; returns
		/// true otherwise.
		/// </summary>
		private Boolean IsSalatyMacroExists()
		{
			if(MacrosDT.Rows.Count == 0)
			{
				ActiveDatabase.ErrorAdd(51051, "", "Salary calculation macro", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor");
				MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,"", true);
				return false;
			}
			return true;
		}
        
        /// <summary>
        /// Loading the assembly, finding the type and method, and creating the instance all happen
        /// outside the try block, so a failure there is not caught here.
        /// </summary>
        private void runSalaryMacro(String MacroName)
        {
            String StartUpPath =  Application.StartupPath;
			Assembly MyAssembly = Assembly.LoadFile(StartUpPath + "\\IxsaLor.dll");
            Type FormType = MyAssembly.GetType("IxsaLor.ClassRunMacro");
            System.Reflection.MethodInfo MyMethod = FormType.GetMethod("RunMacro");
			Object ObjectOfType = Activator.CreateInstance(FormType);

			try
			{
                // Copy replaces the clone from the line above. The macro gets its own copy of the
                // grid data, with the Checked flags included.
                DataTable EmployeeDataTable = dataTreeGridView1.SourceDataTable.Clone();
                EmployeeDataTable = dataTreeGridView1.SourceDataTable.Copy();
                EmployeeDataTable.TableName = "EmployeeDataTable";

                // One-row period table handed to the macro. MonthWorkingDays is declared but left
                // as DBNull.
                DataTable SalaryPeriodDataTable = new DataTable();
                SalaryPeriodDataTable.TableName = "SalaryPeriod";
                SalaryPeriodDataTable.Columns.Add("Year", Type.GetType("System.Int32"));
                SalaryPeriodDataTable.Columns.Add("Month", Type.GetType("System.Int32"));
                SalaryPeriodDataTable.Columns.Add("OA_MacrosID", Type.GetType("System.Int32"));
                SalaryPeriodDataTable.Columns.Add("MonthWorkingDays", Type.GetType("System.Int32"));
                SalaryPeriodDataTable.Columns.Add("ReportNumber", Type.GetType("System.String"));
                DataRow NewRow = SalaryPeriodDataTable.Rows.Add();
                NewRow["Year"] = MyORIS_Tools.GetIntValue(numericUpDownYear.Value.ToString());
                NewRow["Month"] = (comboBoxMonth.SelectedIndex + 1);
                NewRow["OA_MacrosID"] = MySalary.OA_MacrosID;
                NewRow["ReportNumber"] = comboBoxReportNumber.Text;

                DataTable ReportedData = new DataTable();
                // RunMacro is called with ten arguments in this fixed order; the last five are
                // null, two false flags, an empty result table and an empty string.
                Object[] p = new Object[10];
                p[0] = ActiveDatabase;
                p[1] = MyORIS_Interface;
                p[2] = MacroName;
                p[3] = EmployeeDataTable;
                p[4] = SalaryPeriodDataTable;
                p[5] = null;
                p[6] = false;
                p[7] = false;
                p[8] = ReportedData;
                p[9] = "";
                MyMethod.Invoke(ObjectOfType, p);
           }
           catch
           {
               MessageBox.Show("ERROR: Can't call IxsaLor.FormMacro");
           }
        }

		/// <summary>
		/// Opens the macro editor for the selected macro, without blocking this form. If the macro
		/// has no stored code, it first writes a four-line template.
		/// </summary>
		private void dataTreeGridViewShowMacro(String MacroName)
		{
			// Single quotes in the name are doubled for the SQL literal.
			String MacroID = MyORIS_Tools.GetValue("MacroCode", "OA_Macros", "[Name]='" + MacroName.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
			if( MacroID == "")
			{
				Macros MyMacros = new Macros();
				if( ! MyMacros.Get(MacroName, ActiveDatabase))
				{
					MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,"", true);
					return;
				}
				
				Macro MyMacro = new Macro();
				MyMacro.Visualisation = ActiveDatabase.OwnerApp;
				MyMacro.Get(MacroName, ActiveDatabase, "");
				// Template tree. Row 1 calls Main(), row 2 declares Function Main(), row 3 sets
				// the variable Main to an empty string, and row 4 ends the function. ParentID 2
				// and Level 1 place rows 3 and 4 inside the function.
				if( MyMacro.MacroCode.Rows.Count == 0 )
				{
					MyMacro.MacroCode.Rows.Add();
					MyMacro.MacroCode.Rows[0]["Command line"] = "Main()";
					MyMacro.MacroCode.Rows[0]["Comment"] =  "Uncomment this command in case debugging this macro only!";
					MyMacro.MacroCode.Rows[0]["ID"] = 1;
					MyMacro.MacroCode.Rows[0]["ParentID"] = 0;
					MyMacro.MacroCode.Rows[0]["Level"] = 0;
					MyMacro.MacroCode.Rows[0]["SequenceNumber"] = 0;
					MyMacro.MacroCode.Rows[0]["MacroCodeType"] = 1;

					MyMacro.MacroCode.Rows.Add();
					MyMacro.MacroCode.Rows[1]["Command line"] = "Function Main()";
					MyMacro.MacroCode.Rows[1]["Comment"] = "Do not change function name.";
					MyMacro.MacroCode.Rows[1]["ID"] = 2;
					MyMacro.MacroCode.Rows[1]["ParentID"] = 0;
					MyMacro.MacroCode.Rows[1]["Level"] = 0;
					MyMacro.MacroCode.Rows[1]["SequenceNumber"] = 1;

					MyMacro.MacroCode.Rows.Add();
					MyMacro.MacroCode.Rows[2]["Variable"] = "Main";
					MyMacro.MacroCode.Rows[2]["Command line"] = "\"\"";
					MyMacro.MacroCode.Rows[2]["Comment"] = "Fill this variable with ID values separated by commas, so they are reflected in caller brows.";
					MyMacro.MacroCode.Rows[2]["ID"] = 3;
					MyMacro.MacroCode.Rows[2]["ParentID"] = 2;
					MyMacro.MacroCode.Rows[2]["Level"] = 1;
					MyMacro.MacroCode.Rows[2]["SequenceNumber"] = 2;

					MyMacro.MacroCode.Rows.Add();
					MyMacro.MacroCode.Rows[3]["Command line"] = "End Function";
					MyMacro.MacroCode.Rows[3]["ID"] = 4;
					MyMacro.MacroCode.Rows[3]["ParentID"] = 2;
					MyMacro.MacroCode.Rows[3]["Level"] = 1;
					MyMacro.MacroCode.Rows[3]["SequenceNumber"] = 3;
					MyMacro.MacroCode.AcceptChanges();
					MyMacro.Update("", false);
				}
			}

			String StartUpPath =  Application.StartupPath;
			Assembly MyAssembly = Assembly.LoadFile(StartUpPath + "\\IxsaLor.dll");
			Type FormType = MyAssembly.GetType("IxsaLor.FormMacro");
			try
			{
				DataTable DataTableToSend = dataTreeGridView1.SourceDataTable.Clone();
				DataTableToSend = dataTreeGridView1.SourceDataTable.Copy();
				DataTableToSend.TableName = "EmployeeDataTable";

				DataTable SalaryPeriodDataTable = new DataTable();
				SalaryPeriodDataTable.TableName = "SalaryPeriod";
				SalaryPeriodDataTable.Columns.Add("Year", Type.GetType("System.Int32"));
				SalaryPeriodDataTable.Columns.Add("Month", Type.GetType("System.Int32"));
				SalaryPeriodDataTable.Columns.Add("OA_MacrosID", Type.GetType("System.Int32"));
				SalaryPeriodDataTable.Columns.Add("MonthWorkingDays", Type.GetType("System.Int32"));
				SalaryPeriodDataTable.Columns.Add("ReportNumber", Type.GetType("System.String"));
				DataRow NewRow = SalaryPeriodDataTable.Rows.Add();
				NewRow["Year"] = MyORIS_Tools.GetIntValue(numericUpDownYear.Value.ToString());
				NewRow["Month"] = (comboBoxMonth.SelectedIndex + 1);
				NewRow["OA_MacrosID"] = MySalary.OA_MacrosID;
				NewRow["ReportNumber"] = comboBoxReportNumber.Text;

				// FormMacro is built with seven constructor arguments and shown modelessly. If the
				// created object is not a Form, nothing is shown.
				Form MyForm	= Activator.CreateInstance(FormType
				                                       ,new object[]{ActiveDatabase, MyORIS_Interface, MacroName, DataTableToSend, SalaryPeriodDataTable, null, null})as Form;
				if( MyForm != null )
				{
					MyForm.Show();
				}
			}
			catch
			{
				MessageBox.Show("ERROR: Can't call IxsaLor.FormMacro");
			}
		}

		
		private void toolStripButtonMarkAll_Click(object sender, EventArgs e)
		{
			SetCheckedUnchecked(true);
		}


		private void toolStripButtonUnMarkAll_Click(object sender, EventArgs e)
		{
			SetCheckedUnchecked(false);
		}

        /// <summary>
        /// Writes the value into SourceDataTable at each selected row index, so the grid's row
        /// indexes are used as indexes into its source table. The refresh then repaints the colours
        /// from CellFormatting.
        /// </summary>
        private void SetCheckedUnchecked(Boolean value)
		{
			Int32[] RowIndexes =  dataTreeGridView1.GetSelectedRowIndexes();
			
			foreach(Int32 idx in RowIndexes)
			{
				dataTreeGridView1.SourceDataTable.Rows[idx]["Checked"] = value;
			}
			dataTreeGridView1.Refresh();
		}
        
		/// <summary>
		/// After a Checked cell is edited, that row's new value is copied to every selected row.
		/// </summary>
		private void dataTreeGridView1_AfterUpdate(object sender, AfterUpdateArgs e)
		{
			if(e.ColumnName == "Checked")
			{
				Boolean ChkValue = MyORIS_Tools.GetBooleanValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Checked"].ToString());
				SetCheckedUnchecked(ChkValue);
			}
		}


		private void comboBoxReportNumber_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The grid has no source until GetEmployeeList binds it, so changes made earlier only
			// update the text.
			if(dataTreeGridView1.SourceDataTable == null)
			{
				return;
			}
			SetCheckedValuesInReport();
		}

	
		/// <summary>
		/// Clears the status label first, so the label is empty whenever the flag blocks the
		/// lookup. Otherwise it loads the employee IDs stored for the chosen year, month, macro and
		/// report; the report text is escaped and sent as a Unicode literal.
		/// </summary>
		private void SetCheckedValuesInReport()
		{
			labelReportInArchive.Text = "";
			if(!FormAlreadyActivated)
			{
				return;
			}
	
			MyORIS_Tools.FillDataTableFromDatabase("SELECT OA_EmployeeID FROM OA_SalaryResults WHERE Year = " + MySalary.Year + " AND Month = " + MySalary.Month + " AND OA_MacrosID = " + MySalary.OA_MacrosID + " AND ReportNumber = N'" + comboBoxReportNumber.Text.Replace("'", "''") + "'",
			                                      EmployeeIDList, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

			// The chosen report has no results, so marks are taken from the newest result of this
			// macro instead. For example, macro 7 with an unused report number uses the row with
			// the highest OA_SalaryResultsID for macro 7 and loads all employees of that row's
			// year, month and report.
			if (EmployeeIDList.Rows.Count == 0)
			{
				String MaxID = MyORIS_Tools.GetValue("SELECT MAX(OA_SalaryResultsID) FROM [OA_SalaryResults]" +
				                                     "WHERE OA_MacrosID = " + MySalary.OA_MacrosID,
				                                     ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
				// No result has ever been saved for this macro, so the label asks the user to
				// check rows, and the existing Checked flags are left as they are.
				if (String.IsNullOrEmpty(MaxID))
				{
					labelReportInArchive.Text = MyVELVETRO_Tools.TranslateString("No one report was calculated. Check the boxes and press OK.", MyORIS_Interface, "JaldaDor");
					return;
				}
				DataTable LastRowFromOA_SalaryResult = new DataTable();
				MyORIS_Tools.FillDataTableFromDatabase("SELECT [Year],[Month],[OA_MacrosID],[ReportNumber] FROM [OA_SalaryResults] WHERE [OA_SalaryResultsID] = " + MaxID,
				                                       LastRowFromOA_SalaryResult, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                if (LastRowFromOA_SalaryResult.Rows.Count == 0)
                {
                    labelReportInArchive.Text = MyVELVETRO_Tools.TranslateString("No one report was calculated. Check the boxes and press OK.", MyORIS_Interface, "JaldaDor");
                    return;
                }
                MyORIS_Tools.FillDataTableFromDatabase("SELECT OA_EmployeeID FROM OA_SalaryResults WHERE Year = " + LastRowFromOA_SalaryResult.Rows[0]["Year"].ToString() + 
                                                               " AND Month = " + LastRowFromOA_SalaryResult.Rows[0]["Month"].ToString() + 
                                                               " AND OA_MacrosID = " + LastRowFromOA_SalaryResult.Rows[0]["OA_MacrosID"].ToString() + 
                                                               " AND ReportNumber =  N'" + LastRowFromOA_SalaryResult.Rows[0]["ReportNumber"].ToString().Replace("'", "''") + "'",
                                                       EmployeeIDList, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                labelReportInArchive.Text = MyVELVETRO_Tools.TranslateString("Check marks have been delivered from the last calculated report!", MyORIS_Interface, "JaldaDor");
			}
			else
			{
                labelReportInArchive.Text = MyVELVETRO_Tools.TranslateString("<T>Report was found in Archive!</T> <T>Check marks have been delivered from the calculated report.</T>", MyORIS_Interface, "JaldaDor");
			}

			SetCheckedValues();
            dataTreeGridView1.treeGridView1.Refresh();
		}


		/// <summary>
		/// Sets Checked on each employee row according to whether its ID is in EmployeeIDList.
		/// Employees missing from that list are unchecked.
		/// </summary>
		private void SetCheckedValues()
		{
			Boolean IsOnListFromSalaryResults;
			foreach(DataRow RowFromEmployeeList in EmployeeList.Rows)
			{
				IsOnListFromSalaryResults = EmployeeIDList.Select("OA_EmployeeID = '" + RowFromEmployeeList["OA_EmployeeID"] + "'").Length == 0 ? false : true;
				RowFromEmployeeList["Checked"] = IsOnListFromSalaryResults;
			}
		}

		
		/// <summary>
		/// When OA_SalaryResults has no rows at all, checks every grid row and returns true;
		/// otherwise it changes nothing and returns false.
		/// </summary>
		private Boolean CheckAllIfArchiveEmpty()
		{
			Int32 RecordCount = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT COUNT(*) FROM OA_SalaryResults", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, 0));
			if(RecordCount == 0)
			{
				foreach(DataRow RowFromList in dataTreeGridView1.SourceDataTable.Rows)
				{
					RowFromList["Checked"] = true;
				}
				return true;
			}
			return false;
		}

		
		private void comboBoxReportNumber_Leave(object sender, EventArgs e)
		{
		}


		/// <summary>
		/// Cancels every update the grid is about to make. Checked values change only through this
		/// form's handlers, which write SourceDataTable directly.
		/// </summary>
		private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
		{
			e.Cancel = true;
		}

		
		private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
		{
			// Kept so that FormClosing saves the last sort chosen in the grid.
			SORT_String = e.SortResult;
		}

		private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
		{
		}

		private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
		{
		}

		private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Rows with a Close date get a light red background; unchecked rows get dark red text and
		/// checked rows black text. Any exception, such as a missing column or an empty cell value,
		/// is swallowed, so formatting never throws.
		/// </summary>
		private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			try
			{
				DataGridViewRow r = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
				
				if (!DBNull.Value.Equals(r.Cells["Close date"].Value))
				{
					e.CellStyle.BackColor = Color.FromArgb(252, 220, 222);
				}

				if ( MyORIS_Tools.GetBooleanValue(r.Cells["Checked"].Value.ToString()) )
				{
					e.CellStyle.ForeColor = Color.Black;
				}
				else
				{
					e.CellStyle.ForeColor = Color.FromArgb(192, 0, 0);
				}
				
			}
			catch
			{}
		}

		/// <summary>
		/// Typing in the report combo fires this on each change, so every keystroke repeats the
		/// archive lookup.
		/// </summary>
		private void comboBoxReportNumber_TextChanged(object sender, EventArgs e)
		{
			if(dataTreeGridView1.SourceDataTable == null)
			{
				return;
			}
			SetCheckedValuesInReport();
		}

		
		/// <summary>
		/// Drops the tables, disposes the helper objects and the grid, and forces a garbage
		/// collection only when EnableLaunchGCC is "1".
		/// </summary>
		private void FormSalaryCalculation_FormClosed(object sender, FormClosedEventArgs e)
		{
			ListForBrows        = null;
			EmployeeIDList      = null;
			MacrosDT            = null;
			EmployeeList      = null;

			MyVELVETRO_Tools.Dispose();
			MyORIS_Tools.Dispose();
			MySalary.Dispose();
			MyMacros.Dispose();

			dataTreeGridView1.Dispose();
			if(ActiveDatabase.EnableLaunchGCC == "1"){GC.Collect();}
		}

		/// <summary>
		/// A click in the Checked column flips the current row's flag and then applies the new
		/// value to all selected rows.
		/// </summary>
		private void dataTreeGridView1_CellMouseClick(object sender, MouseEventArgs e)
		{
			if (dataTreeGridView1.CurrentColumnIndex == MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridView1.treeGridView1, "Checked"))
			{
				Boolean ChkValue = MyORIS_Tools.GetBooleanValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Checked"].ToString());
				dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Checked"] = !ChkValue;
				SetCheckedUnchecked(!ChkValue);
			}
		}

		/// <summary>
		/// Stores the new filter and reloads the employees with it. The new table is handed back to
		/// the grid through e.pDatatable.
		/// </summary>
		private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
		{
            FilterXML = e.FilterXML;
			Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
			RefreshGrid();
			e.pDatatable = EmployeeList;
			
			Cursor.Current = Cursors.Default;
		}

		private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormFilter();
		}

		private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			RefreshGrid();
			e.pDatatable = EmployeeList;
			
			Cursor.Current = Cursors.Default;
		}

        /// <summary>
        /// Reloads the employees with the current filter but no sort string. The Checked flags are
        /// reapplied from the IDs already in EmployeeIDList, without a new query.
        /// </summary>
        private void RefreshGrid()
		{
			EmployeeList = null;
            if (ActiveDatabase.EnableLaunchGCC == "1"){GC.Collect();}
            EmployeeList = MySalary.GetDatatableEmployeeList(ActiveDatabase, 0, Filter, "", MySalary.Year, MySalary.Month, 0);
			SetCheckedValues();
			MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
		}

		private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormSort();
		}

        #endregion

		/// <summary>
		/// Standard designer disposal of the component container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The year and month controls are disabled, so the period can change only
		/// through the "..." button and its period dialog.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSalaryCalculation));
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.numericUpDownYear = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxSalaryMacro = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxReportNumber = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.labelReportInArchive = new System.Windows.Forms.Label();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
			this.toolStripAction = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonMarkAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonUnMarkAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
			this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownYear)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.toolStripAction.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.Location = new System.Drawing.Point(374, 364);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(93, 25);
			this.buttonClose.TabIndex = 38;
			this.buttonClose.Text = "&Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.Location = new System.Drawing.Point(299, 364);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 25);
			this.buttonOK.TabIndex = 37;
			this.buttonOK.Text = "&OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.comboBoxMonth);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.numericUpDownYear);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Location = new System.Drawing.Point(6, 10);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(462, 71);
			this.groupBox1.TabIndex = 39;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Salary period";
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.Location = new System.Drawing.Point(428, 16);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(28, 23);
			this.button1.TabIndex = 46;
			this.button1.Text = "...";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// comboBoxMonth
			// 
			this.comboBoxMonth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMonth.Enabled = false;
			this.comboBoxMonth.FormattingEnabled = true;
			this.comboBoxMonth.Location = new System.Drawing.Point(94, 43);
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(362, 21);
			this.comboBoxMonth.TabIndex = 43;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(12, 20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(76, 23);
			this.label6.TabIndex = 40;
			this.label6.Text = "Year";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// numericUpDownYear
			// 
			this.numericUpDownYear.Enabled = false;
			this.numericUpDownYear.Location = new System.Drawing.Point(93, 17);
			this.numericUpDownYear.Maximum = new decimal(new int[] {
			9967,
			0,
			0,
			0});
			this.numericUpDownYear.Name = "numericUpDownYear";
			this.numericUpDownYear.Size = new System.Drawing.Size(58, 20);
			this.numericUpDownYear.TabIndex = 41;
			this.numericUpDownYear.Value = new decimal(new int[] {
			1869,
			0,
			0,
			0});
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(12, 46);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(76, 23);
			this.label5.TabIndex = 42;
			this.label5.Text = "Month";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 83);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(214, 39);
			this.label1.TabIndex = 45;
			this.label1.Text = "Salary calculation macro";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxSalaryMacro
			// 
			this.comboBoxSalaryMacro.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxSalaryMacro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSalaryMacro.FormattingEnabled = true;
			this.comboBoxSalaryMacro.Location = new System.Drawing.Point(220, 88);
			this.comboBoxSalaryMacro.Name = "comboBoxSalaryMacro";
			this.comboBoxSalaryMacro.Size = new System.Drawing.Size(248, 21);
			this.comboBoxSalaryMacro.TabIndex = 46;
			this.comboBoxSalaryMacro.SelectedIndexChanged += new System.EventHandler(this.comboBoxSalaryMacro_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(10, 121);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(332, 23);
			this.label2.TabIndex = 47;
			this.label2.Text = "Report number";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxReportNumber
			// 
			this.comboBoxReportNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxReportNumber.FormattingEnabled = true;
			this.comboBoxReportNumber.Location = new System.Drawing.Point(351, 121);
			this.comboBoxReportNumber.Name = "comboBoxReportNumber";
			this.comboBoxReportNumber.Size = new System.Drawing.Size(117, 21);
			this.comboBoxReportNumber.TabIndex = 48;
			this.comboBoxReportNumber.SelectedIndexChanged += new System.EventHandler(this.comboBoxReportNumber_SelectedIndexChanged);
			this.comboBoxReportNumber.TextChanged += new System.EventHandler(this.comboBoxReportNumber_TextChanged);
			this.comboBoxReportNumber.Leave += new System.EventHandler(this.comboBoxReportNumber_Leave);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.labelReportInArchive);
			this.groupBox2.Controls.Add(this.toolStrip1);
			this.groupBox2.Controls.Add(this.toolStripAction);
			this.groupBox2.Controls.Add(this.dataTreeGridView1);
			this.groupBox2.Location = new System.Drawing.Point(6, 146);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(462, 213);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Employee list for calculate salary";
			// 
			// labelReportInArchive
			// 
			this.labelReportInArchive.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.labelReportInArchive.ForeColor = System.Drawing.Color.Navy;
			this.labelReportInArchive.Location = new System.Drawing.Point(325, 22);
			this.labelReportInArchive.Name = "labelReportInArchive";
			this.labelReportInArchive.Size = new System.Drawing.Size(131, 21);
			this.labelReportInArchive.TabIndex = 48;
			this.labelReportInArchive.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// toolStrip1
			// 
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton6});
			this.toolStrip1.Location = new System.Drawing.Point(153, 19);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(82, 25);
			this.toolStrip1.TabIndex = 19;
			this.toolStrip1.Text = "Open macro";
			// 
			// toolStripButton6
			// 
			this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton6.Image = global::JaldaDor.Properties.Resources.Macros;
			this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton6.Name = "toolStripButton6";
			this.toolStripButton6.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton6.Text = "Salary calculation macro code";
			this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
			// 
			// toolStripAction
			// 
			this.toolStripAction.AutoSize = false;
			this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButtonMarkAll,
			this.toolStripButtonUnMarkAll,
			this.toolStripSeparator1,
			this.toolStripSeparator2,
			this.toolStripButtonFilter,
			this.toolStripButtonSort});
			this.toolStripAction.Location = new System.Drawing.Point(3, 19);
			this.toolStripAction.Name = "toolStripAction";
			this.toolStripAction.Size = new System.Drawing.Size(149, 25);
			this.toolStripAction.TabIndex = 18;
			this.toolStripAction.Text = "Action";
			// 
			// toolStripButtonMarkAll
			// 
			this.toolStripButtonMarkAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonMarkAll.Image = global::JaldaDor.Properties.Resources.MarkeAll;
			this.toolStripButtonMarkAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonMarkAll.Name = "toolStripButtonMarkAll";
			this.toolStripButtonMarkAll.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonMarkAll.Text = "Check record(s) Alt+M";
			this.toolStripButtonMarkAll.Click += new System.EventHandler(this.toolStripButtonMarkAll_Click);
			// 
			// toolStripButtonUnMarkAll
			// 
			this.toolStripButtonUnMarkAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonUnMarkAll.Image = global::JaldaDor.Properties.Resources.ClearMarked;
			this.toolStripButtonUnMarkAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonUnMarkAll.Name = "toolStripButtonUnMarkAll";
			this.toolStripButtonUnMarkAll.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonUnMarkAll.Text = "Uncheck record(s) Alt+U";
			this.toolStripButtonUnMarkAll.Click += new System.EventHandler(this.toolStripButtonUnMarkAll_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			this.toolStripSeparator2.Visible = false;
			// 
			// toolStripButtonFilter
			// 
			this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonFilter.Image = global::JaldaDor.Properties.Resources.Filter;
			this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonFilter.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonFilter.Name = "toolStripButtonFilter";
			this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
			this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
			this.toolStripButtonFilter.ButtonClick += new System.EventHandler(this.toolStripButtonFilter_ButtonClick);
			// 
			// toolStripButtonSort
			// 
			this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonSort.Image = global::JaldaDor.Properties.Resources.SortAsc;
			this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonSort.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonSort.Name = "toolStripButtonSort";
			this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
			this.toolStripButtonSort.Text = "Sort";
			this.toolStripButtonSort.ButtonClick += new System.EventHandler(this.toolStripButtonSort_ButtonClick);
			// 
			// dataTreeGridView1
			// 
			this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
			this.dataTreeGridView1.CurrentColumnIndex = -1;
			this.dataTreeGridView1.CurrentRowIndex = -1;
			this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
			this.dataTreeGridView1.Location = new System.Drawing.Point(2, 46);
			this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
			this.dataTreeGridView1.Name = "dataTreeGridView1";
			this.dataTreeGridView1.OUCSetChartXML = null;
			this.dataTreeGridView1.Size = new System.Drawing.Size(458, 164);
			this.dataTreeGridView1.TabIndex = 0;
			this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
			this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
			this.dataTreeGridView1.AfterEndDelete += new System.EventHandler(this.dataTreeGridView1_AfterEndDelete);
			this.dataTreeGridView1.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
			this.dataTreeGridView1.AfterUpdate += new VELVETRO.AfterUpdateEventHandler(this.dataTreeGridView1_AfterUpdate);
			this.dataTreeGridView1.AfterConstructFilter += new VELVETRO.AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
			this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
			this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
			this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
			this.dataTreeGridView1.CellMouseClick += new System.Windows.Forms.MouseEventHandler(this.dataTreeGridView1_CellMouseClick);
			// 
			// FormSalaryCalculation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(473, 392);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.comboBoxReportNumber);
			this.Controls.Add(this.comboBoxSalaryMacro);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonOK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(489, 430);
			this.Name = "FormSalaryCalculation";
			this.Text = "Salary calculation";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSalaryCalculation_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormSalaryCalculation_FormClosed);
			this.Load += new System.EventHandler(this.FormSalaryCalculation_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSalaryCalculation_KeyDown);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownYear)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.toolStripAction.ResumeLayout(false);
			this.toolStripAction.PerformLayout();
			this.ResumeLayout(false);
		}

	}
}
