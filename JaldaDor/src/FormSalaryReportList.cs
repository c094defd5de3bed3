/*
 * Lists salary result reports, one row per year, month, report number and macro, in a grid that
 * runs either as an MDI child or as a selection dialog. Each constructor stores the mode, database
 * and interface and then calls Init, which lays out controls for the mode, restores the saved
 * filter and sort, fills TableReportList through RefreshGrid and binds that table to the grid. The
 * grid calls back into the form: BeforeRefreshGrid rebuilds the table, BeforeDelete replaces the
 * grid's own delete with SQL deletes, and BeforeShowLog opens a log form. Choose copies the first
 * selected row into the Salary object, which a dialog caller reads after an OK result. Closing
 * saves the filter and sort, then FormClosed disposes the helpers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using OA_InterfaceOptions;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using System.Resources;
using System.Reflection;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

namespace JaldaDor
{
    /// <summary>
    /// Salary report list (OA_SalaryResults)
    /// </summary>
    public partial class FormSalaryReportList : Form, TranslateMDI
    {
        /// <summary>
        ///  Task menu
        /// </summary>
        private string TaskMenuGUID = "EFADEABA-3F84-4FEC-AE77-FAE52E5B286C";
        /// <summary>
        /// Filter XML
        /// </summary> 
        private string FilterXML = ""; 
        /// <summary>
        /// SORT  string
        /// </summary> 
        private string SORT_String = ""; 
        /// <summary>
        /// Filter as string
        /// </summary> 
        private string Filter = "";
        /// <summary>
        /// Database name
        /// </summary>
        private string DBName;
        /// <summary>
        /// Active database
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Is database compact edition
        /// </summary>
        private bool isDBCompactEdition;
        /// <summary>
        /// Interface
        /// </summary>
        private DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// Show choose button
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Form show mode
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Selected ID
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Selected IDs
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Date period structure
        /// </summary>
        private DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Salary object was passed from outside
        /// </summary>
        private bool BOSalaryIsExternal;
        #region Classes
        /// <summary>
        /// ORIS_Tools тип: VELVETRO_Tools class
        /// </summary> 
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// ORIS_Tools тип: ORIS_Tools class
        /// </summary> 
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Salary тип: Salary class
        /// </summary> 
        private OA_BusinessObject.Salary MySalary = new Salary();
        #endregion
        #region Datatables
        /// <summary>
        /// Datatable with OA_SalaryResults 
        /// </summary>
        private DataTable TableReportList = new DataTable();
        #endregion
        #region For_Child
        /// <summary>
        /// Resource manager for translations
        /// </summary>
        private ResourceManager LocRM;
        #endregion

        #region Events
        /// <summary>
        /// Subscribers receive this event through OnGetSalaryReportListID, which passes this form
        /// as the sender.
        /// </summary>
        public event GetSalaryReportListIDEventHandler GetSalaryReportListID;

        protected virtual void OnGetSalaryReportListID(GetSalaryReportListIDEventArgs e)
        {
            // Copy to a temporary variable to be thread-safe.
            GetSalaryReportListIDEventHandler handler = this.GetSalaryReportListID;
            // With no subscribers the delegate is null, so the call is skipped instead of
            // throwing.
            if (handler != null) handler(this, e);
        }
        #endregion
        /// <summary>
        /// Constructor, when call to form as, Form1.Show()
        /// </summary>
        public FormSalaryReportList(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            // pActiveDatabase is read here before any try block, so a null database throws out of
            // the constructor instead of being logged through ErrorAdd.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            MyORIS_Interface = pORIS_Interface;

            // InitializeComponent must run before Init, because Init reads and moves the designer
            // controls.
            InitializeComponent();

            try
            {
                Init();
            }
            catch (System.Exception ex)
            {
                // Init failures are not rethrown; they are queued in the database's error list,
                // and FormSalaryReportList_Load shows them once ErrorsCount is above zero.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Constructor, when call Form by ShowDialog()
        /// Use:
        /// using (FormSalaryReportList MyForm = new FormSalaryReportList(ref...) { if ( MyForm.ShowDialog() == DialogResult.OK {...}}
        /// </summary>
        public FormSalaryReportList(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, ref Salary pSalary, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            // A caller's Salary replaces the one created by the field initializer, so the Choose
            // button writes the selection into the caller's object; the flag keeps FormClosed from
            // disposing an object this form does not own.
            if (pSalary != null)
            {
                BOSalaryIsExternal = true;
                MySalary = pSalary;
            }
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;

            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            // Taskbar presence follows Owner as it stands during construction: with no owner the
            // form gets its own taskbar button.
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            try
            {
                Init();
            }
            catch (System.Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Constructor, when call Form by ShowDialog()
        /// Use:
        /// using (FormSalaryReportList MyForm = new FormSalaryReportList(ref...) { if ( MyForm.ShowDialog() == DialogResult.OK {...}}
        /// </summary>
        public FormSalaryReportList(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            // Same as the previous constructor but without a Salary argument, so MySalary stays
            // the locally created object, BOSalaryIsExternal stays false and the object is
            // disposed when the form closes.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;

            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            try
            {
                Init();
            }
            catch (System.Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Form initialization
        /// </summary>
        private void Init()
        {
            // In MDI child mode the Choose and Close buttons are hidden and the grid fills the
            // form; the three toolstrips keep the hidden state the designer gave them.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                this.MinimumSize = new Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;

                dataTreeGridView1.Dock = DockStyle.Fill;
                // Grows the grid by one button height so it covers the row the hidden buttons
                // used.
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // Dialog mode switches the application-wide wait cursor and pumps messages so the
                // cursor appears before loading starts; it is switched back off near the end of
                // Init.
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();

                this.MinimizeBox = false;

                // The chained assignments apply to all three strips; turning AutoSize off keeps
                // their designer widths so the strips can be placed end to end.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // Each strip starts at the right edge of the previous one; with designer values,
                // Action at X 0 and width 173 puts Tools at X 173, and Tools width 322 puts
                // Miscellaneous at X 495.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts just below the action strip, at Y 0 + 25 = 25 with designer
                // values.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;

                    // Without the Choose button the grid also takes the button row: with designer
                    // values 377 - 0 - 25 + 25 - 2 = 375, against 377 - 0 - 25 - 2 = 350 in the
                    // branch below, which leaves room for the buttons.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            // While the start date still holds DateTime.MinValue, the range defaults to the full
            // period start from Tools and ends on January 1 of the following year, so a start in
            // year Y gives an end of Y + 1, January 1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                Tools MyTools = new Tools();
                MyDPCCstruct.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Deleting rows is allowed in MDI child mode and turned off for the selection
                // dialog.
                dataTreeGridView1.EnableDelete = true;
            }
            else
            {
                dataTreeGridView1.EnableDelete = false;
            }
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = false;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);

                // MDI mode restores the saved filter XML and sort under the key form name + "/" +
                // DBName; Filter receives the WHERE text derived from that XML.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // In dialog mode the filter argument is taken as filter XML and converted the same
                // way; an empty sort argument falls back to the "/Selection" key, so the dialog
                // keeps a sort order separate from the MDI form's.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }


            // The table must be filled, and must have its Month name and Macro columns, before it
            // is handed to the grid on the next line.
            RefreshGrid();

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The grid receives the filter, sort, the Tools toolstrips, the Tools menu and
            // TaskMenuGUID, with "OA_SalaryReportList" as its data source name.
            dataTreeGridView1.SetDataSourse(TableReportList, ActiveDatabase, null, "OA_SalaryReportList", this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);


            // This sets LocRM, which the delete confirmation in BeforeDelete uses for its
            // translated text.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = false;
            }

            //Show Error, if any
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Refresh grid
        /// </summary>
        private void RefreshGrid()
        {
            // The table goes by ref, so the business object fills it or hands back another table;
            // the column check below copes with either.
            MySalary.GetYearMonthMacrosReport(ActiveDatabase, ref TableReportList);

            // Both extra columns are added together, so checking one is enough to stop them being
            // added twice on a refresh.
            if (!TableReportList.Columns.Contains("Month name"))
            {
                TableReportList.Columns.Add("Month name");
                TableReportList.Columns.Add("Macro");
            }

            FillMonthNames();
        }
        /// <summary>
        /// Fill monthe names
        /// </summary>
        private void FillMonthNames()
        {
            // Builds a 12-row lookup of translated month names in which row index equals month
            // number minus one.
            DataTable Monthes = new DataTable();

            Monthes.Columns.Add("MonthName", typeof(string));
            
            for(int i = 1; i <= 12; i++)
            {
                Monthes.Rows.Add(new object[] { MyVELVETRO_Tools.TranslateString(MyORIS_Interface.GetMonthName(i, true, false, "GE"), MyORIS_Interface, Assembly.GetExecutingAssembly().GetName().Name)});
            }

            int M;
            foreach(DataRow Row in TableReportList.Rows)
            {
                // int.Parse throws when Month is empty or not a number; months outside 1 to 12
                // leave Month name empty, while Month 3, for example, takes Monthes.Rows[2].
                M = int.Parse(Row["Month"].ToString());
                if (M > 0 && M <= 12)
                {
                    Row["Month name"] = Monthes.Rows[M - 1][0].ToString();
                }
            }

            // Sorting by OA_MacrosID groups equal IDs, so the comment is queried once for each
            // group; starting at "0" means rows whose ID is "0" get no query and keep an empty
            // Macro.
            string OA_MacrosID = "0";
            string Macro = "";
            DataRow[] Rows = TableReportList.Select("", "OA_MacrosID");
            for (int i = 0; i != Rows.Length;i++)
            {
                if (OA_MacrosID != Rows[i]["OA_MacrosID"].ToString())
                {
                    OA_MacrosID = Rows[i]["OA_MacrosID"].ToString();
                    int MacrosID;
                    // If the ID does not parse, MacrosID stays 0 and the query looks up ID 0.
                    int.TryParse(OA_MacrosID, out MacrosID);
                    Macro = MyVELVETRO_Tools.TranslateString(MyORIS_Tools.GetValue("SELECT Comment FROM [OA_Macros] WHERE OA_MacrosID = " + MacrosID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout), MyORIS_Interface, Assembly.GetExecutingAssembly().GetName().Name);
                }
                // Macro carries over from the last lookup to every row of the same group.
                Rows[i]["Macro"] = Macro;
            }
        }

        #region TranslateMDI

        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }
        #endregion

        private void label3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The grid raises this before it reloads; the form rebuilds TableReportList and hands it
        /// back through e.pDatatable, then the cursor is reset.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();

            e.pDatatable = TableReportList;

            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Select current report
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Only the first selected row is copied; with nothing selected the Salary fields keep
            // their old values, yet the dialog still returns OK.
            int[] SelectedIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedIndexes.Length > 0)
            {
                MySalary.SelectedYear = dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[0]]["Year"].ToString();
                MySalary.SelectedMonth = dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[0]]["Month"].ToString();
                MySalary.SelectedNumber= dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[0]]["ReportNumber"].ToString();
                MySalary.SelectedMacroID = dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[0]]["OA_MacrosID"].ToString();
                MySalary.SelectedMacro = dataTreeGridView1.SourceDataTable.Rows[SelectedIndexes[0]]["Macro"].ToString();
            }

            // Setting DialogResult before Close makes ShowDialog return OK to the caller.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// Close the form
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Filter
        /// </summary>
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
        }
        #region Tools
        /// <summary>
        /// Print preview
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        /// <summary>
        /// Find
        /// </summary>
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        /// <summary>
        /// Sort
        /// </summary>
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        /// <summary>
        /// Style
        /// </summary>
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }
        /// <summary>
        /// Export
        /// </summary>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }
        /// <summary>
        /// Import
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        /// <summary>
        /// Record log
        /// </summary>
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }
        /// <summary>
        /// Refresh
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // The refresh goes through the grid, which raises BeforeRefreshGrid, so the data is
            // reloaded by RefreshGrid.
            dataTreeGridView1.RefreshGrid();
        }


        #endregion Tools

        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
            // Cancel stops the grid's own delete; after the user confirms, the form deletes the
            // data itself, and Cancel on the prompt leaves everything unchanged.
            e.Cancel = true;

            if (System.Windows.Forms.MessageBox.Show(MyVELVETRO_Tools.TranslateString("All result records will be deleted!", LocRM, "", ""), MyVELVETRO_Tools.TranslateString("Warning", LocRM, "", ""), System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel) return;

            int[] RowsForDelete = dataTreeGridView1.GetSelectedRowIndexes();
            foreach(int RowIndex in RowsForDelete)
            {
                // Single quotes in each key value are doubled so the value stays inside its SQL
                // string literal.
                string Year = dataTreeGridView1.SourceDataTable.Rows[RowIndex]["Year"].ToString().Replace("'", "''");
                string Month = dataTreeGridView1.SourceDataTable.Rows[RowIndex]["Month"].ToString().Replace("'", "''");
                string OA_MacrosID = dataTreeGridView1.SourceDataTable.Rows[RowIndex]["OA_MacrosID"].ToString().Replace("'", "''");
                string ReportNumber = dataTreeGridView1.SourceDataTable.Rows[RowIndex]["ReportNumber"].ToString().Replace("'", "''");
                // Each selected row deletes every OA_SalaryResults record sharing its Year, Month,
                // OA_MacrosID and ReportNumber, which is the whole report that the row sums up.
                string sql = "DELETE [OA_SalaryResults] WHERE Year = '" + Year + "' AND Month = '" + Month + "' AND OA_MacrosID = '" + OA_MacrosID + "' AND ReportNumber = '" + ReportNumber+"'";
                // The command runs with the database's current transactions and action-log setting
                // and is logged against the OA_SalaryResults table.
                MyORIS_Tools.RunSQLCommand(sql, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, this.Name, "OA_SalaryResults", 0, false);
            }
            // Reloading through the grid rebuilds the list so the deleted reports disappear.
            dataTreeGridView1.RefreshGrid();
        }

        private void FormSalaryReportList_Load(object sender, EventArgs e)
        {
            // Restores the saved form options (such as size and position) that FormClosing saves.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            //Show Error, if any
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Focuses the inner grid, then marks the rows whose OA_MacrosID is in SelectedIDs, the
            // list passed to the constructor.
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, "OA_MacrosID");

        }

        private void FormSalaryReportList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the filter and sort under the same keys Init reads, so the next opening in the
            // same mode restores them; the dialog saves only its sort.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            // The grid style and form options are saved on every close, in either mode.
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            // Goes through the grid, which raises BeforeDelete, so deletion ends in
            // dataTreeGridView1_BeforeDelete.
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            // The progress bar is started only when the grid flags the start of a delete run,
            // sized by the number of rows; every call then steps it with -1, and AfterEndDelete
            // finishes it.
            if (e.IsProgressStart == true) MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            MyORIS_Interface.Progress(-1);
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        private void FormSalaryReportList_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys before its controls; in MDI child mode the Escape
            // and Enter shortcuts are not used.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            // Escape closes the dialog only when the focus helper reports focus on a control of
            // this form.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Enter acts as Choose when the button is shown; null arguments are fine because
                // buttonOK_Click does not read them.
                buttonOK_Click(null, null);
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void FormSalaryReportList_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the table and helpers; the Salary object is disposed only when this form
            // created it, since a caller's object may still be in use.
            TableReportList = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            if (!BOSalaryIsExternal) MySalary.Dispose();

            dataTreeGridView1.Dispose();
            // A forced garbage collection runs only when the database setting EnableLaunchGCC is
            // "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void dataTreeGridView1_BeforeShowLog(object sender, VELVETRO.BeforeShowLogArgs e)
        {
            // Cancels the grid's own log view and opens a non-modal FormRecordLog for the
            // OA_SalaryResults table instead.
            e.Cancel = true;

            FormRecordLog MyFormRecordLog = new FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo", "OA_SalaryResults", 1, false, "");
            MyFormRecordLog.Show();
        }

    }
}
