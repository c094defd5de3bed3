/*
 * Shows the archived salary results in a tree grid, either as an MDI child window or as a dialog
 * that returns the chosen record IDs. The constructors store the mode, database and options, then
 * Init sets the layout for that mode, restores or takes the filter and sort, loads the table
 * through MySalary and builds the column captions. The grid calls back into the form to reload
 * data (BeforeRefreshGrid, AfterConstructFilter), to record a new sort, and to run deletes with
 * its own SQL. On closing, the form saves the filter and sort under the same setting keys Init
 * reads, so they survive to the next opening.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormSalaryResultsArchive : System.Windows.Forms.Form, VELVETRO.TranslateMDI
    {
        #region User events
        public event GetSalaryResultsArchiveIDEventHandler GetSalaryResultsArchiveID;
        /// <summary>
        /// Raises GetSalaryResultsArchiveID with this form as sender; the null check skips the call
        /// when no handler is attached.
        /// </summary>
        protected virtual void OnGetSalaryResultsArchiveID(GetSalaryResultsArchiveIDEventArgs e)
        {
            if (GetSalaryResultsArchiveID != null)
            {
                GetSalaryResultsArchiveID(this, e);
            }
        }
        #endregion User events

        //**************************************************
        string TaskMenuGUID = "DB3C8D0E-ACF2-4AD4-9CDD-0C7D03BFC7D8"; //Salary results Form_TaskID
        /// <summary>
        /// The filter kept in two forms: FilterXML is what the grid and the saved settings hold,
        /// and Filter is the SQL WHERE text made from it for loading data.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";
        /// <summary>
        /// Holds the rows loaded by MySalary; RefreshGrid replaces it with a new table, so the grid
        /// only sees new data when a handler passes it back through e.pDatatable.
        /// </summary>
        DataTable SalaryResultArchive = new DataTable();

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        OA_BusinessObject.Salary MySalary = new OA_BusinessObject.Salary();

        /// <summary>
        /// Set to true only when a selection is accepted in buttonOK_Click.
        /// </summary>
        bool OKClicked = false;

        string DBName = "";
        OA_BusinessObject.DataBase ActiveDatabase;
        System.Resources.ResourceManager LocRM;
        bool ShowChooseButton = false;
        bool isDBCompactEdition = false;

        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// After the dialog closes with OK, SelectedIDs holds the comma-separated
        /// OA_SalaryResultsID values of all selected rows and SelectedID the ID of the last of
        /// them.
        /// </summary>
        public int SelectedID = 0;
        public string SelectedIDs = "";
        GalmeBex.DPCCstruct MyDPCCstruct;

        /// <summary>
        /// Any exception from Init is not rethrown; it is added to the database's error list, and
        /// FormSalaryResultsArchive_Load shows that list when it isn't empty.
        /// </summary>
        public FormSalaryResultsArchive(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition; 
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            this.ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }//End FormSalaryResultsArchive

        /// <summary>
        /// pFilter_String is taken as filter XML: Init copies it into FilterXML and turns it into
        /// the WHERE text, and pSelectedIDs names the rows that Load selects at first.
        /// </summary>
        public FormSalaryResultsArchive(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
                                        OA_BusinessObject.DataBase pActiveDatabase,
                                        OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,
                                        GalmeBex.DPCCstruct pDPCC,
                                        string pSelectedIDs = "",
                                        string pFilter_String = "",
                                        string pSORT_String = "",
                                        bool pShowChooseButton = true
                                        )
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition; 
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            this.ShowInTaskbar = false;

            // The form gets a taskbar button only when it has no owner at this point.
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }
            try
            {
                Init();
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }//End FormSalaryResultsArchive

        void Init()
        {
            // In MDI mode the Choose and Close buttons are hidden and the grid grows by the button
            // height (387 + 24 = 411 with the designer sizes) to take their place.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;
                this.dataTreeGridView1.Height = this.dataTreeGridView1.Height + this.buttonOK.Height;

                MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;

                // In the other modes the three tool strips are shown side by side: with the
                // designer widths Tools starts at x = 0 + 156 = 156 and Miscellaneous at 156 + 385
                // = 541, and the grid starts just under the Action strip.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without the Choose button the grid reaches the bottom of the hidden buttons:
                    // 389 - 0 - 25 + 24 - 2 = 386 with the designer values, against 389 - 0 - 25 -
                    // 2 = 362 when the buttons stay visible.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height - 2;
                }
            }

            // An unset start date (DateTime.MinValue) is replaced by the full period start from
            // the database, and the end becomes 1 January of the year after the start's year.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();
                MyDPCCstruct.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            #region Default tools
            //Tools showed in Tools ToolStripMenu and ToolStrip
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true; //Ctrl+P
            dataTreeGridView1.EnableFined = true; //Ctrl+F
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true; //F10
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true; //Ctrl+T
            dataTreeGridView1.EnableRefresh = true; //F5
            dataTreeGridView1.EnableFormOptions = true; //F12
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableGroup = true;
            // Each Enable flag here turns on one grid tool; the comments on some give the shortcut
            // bound to that tool in the designer.
            dataTreeGridView1.ForceRefrerGridAfterSort = true;
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            #endregion

            // In MDI mode both filter and sort come from the settings saved under the form name
            // plus database name; FormSalaryResultsArchive_FormClosing writes the same keys.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else //Show like modal form
            {
                // In dialog mode the filter comes from the constructor, and the saved sort is used
                // only when the caller passed none; this mode has its own "/Selection" sort key so
                // it does not replace the MDI sort.
                FilterXML = Filter; Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "") SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }
            
            // Loads the archive with the current WHERE and sort text; the data must be loaded
            // before FillMonthNames, which writes into its rows.
            SalaryResultArchive = MySalary.GetDataTableSalaryResultArchive(ActiveDatabase, Filter, SORT_String, 0, 0);

            FillMonthNames();

            #region Fill TreeGridView
            DataTable dtCaptions = new DataTable();
            DataTable dtFields = new DataTable();

            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref dtCaptions);
            // Reads the field names and their declarations, which become the column captions shown
            // in the grid.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name], [Declaration] FROM [OA_SalaryResultFields]", dtFields, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            foreach (DataColumn dc in SalaryResultArchive.Columns)
            {
                // Single quotes in the caption are doubled for the DataTable.Select filter, so a
                // caption such as O'Neil is searched as 'O''Neil'.
                DataRow[] drs = dtFields.Select("Name = '" + dc.Caption.Replace("'", "''") + "'");
                // A column found in OA_SalaryResultFields is shown with its Declaration as
                // caption; any other column keeps its own name, and only OA_SalaryResultsID is
                // marked as the primary key.
                if (drs.Length > 0) dtCaptions.Rows.Add("", drs[0]["Name"].ToString(), drs[0]["Declaration"].ToString(), "", "", "", false, false, false, false, 0);
                else
                {
                    bool isPrimaryKey = (dc.Caption == "OA_SalaryResultsID") ? true : false;
                    dtCaptions.Rows.Add("", dc.Caption, dc.Caption, "", "", "", false, isPrimaryKey, false, false, 0);
                }
            }

            // Month name is left out of the filter builder; its values are written into the loaded
            // rows by FillMonthNames, not by the query.
            dataTreeGridView1.FieldsNotVisibleInFilter = "Month name";
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Hands the grid its data, captions, view name, filter XML, sort and the tool strips
            // and Tools menu it should drive; the captions table must be complete before this
            // call.
            dataTreeGridView1.SetDataSourse(SalaryResultArchive, ActiveDatabase, dtCaptions, "ViewOA_SalaryResults", this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            #endregion Fill TreeGridView
             
            // Translation runs after the grid is set up so the texts set above are translated too.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) Cursor.Current = Cursors.Default;
            else Application.UseWaitCursor = false;

            // Shows any errors collected in the database object during loading.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Reloads with the current Filter and SORT_String and refills the month names; it does not
        /// touch the grid, so the callers pass the new table back to it.
        /// </summary>
        void RefreshGrid()
        {
            SalaryResultArchive = MySalary.GetDataTableSalaryResultArchive(ActiveDatabase, Filter, SORT_String, 0, 0);
            FillMonthNames();

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Builds a 12-row table of translated month names, row 0 for month 1, then writes the
        /// matching name into each loaded row.
        /// </summary>
        void FillMonthNames()
        {
            DataTable dtLocalizeMonthName = new DataTable();
            dtLocalizeMonthName.Columns.Add("MonthName", typeof(string));
            for (int i = 1; i <= 12; i++)
            {
                dtLocalizeMonthName.Rows.Add(MyVELVETRO_Tools.TranslateString(MyDORVOTRO_Interface.GetMonthName(i, true, false, MyDORVOTRO_Interface.LanguageAbreviation), MyDORVOTRO_Interface, "JaldaDor"));
            }

            if (SalaryResultArchive != null)
            {
                int monthNbr = 0;
                foreach (DataRow nr in SalaryResultArchive.Rows)
                {
                    // The Month value must parse as an integer; a value outside 1 to 12 leaves
                    // Month name unchanged, while month 3 takes row 3 - 1 = 2.
                    monthNbr = int.Parse(nr["Month"].ToString());
                    if ((monthNbr > 0) && (monthNbr <= 12)) nr["Month name"] = dtLocalizeMonthName.Rows[monthNbr - 1][0].ToString();
                }
            }
        }

        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The grid asks for fresh data here; the reloaded table is returned through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = this.SalaryResultArchive;
            Cursor.Current = Cursors.Default;
        }//End dataTreeGridView1_BeforeRefreshGrid

        private void button1_Click(object sender, EventArgs e)
        {
        }
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        /// <summary>
        /// Both drill-down entries just open the drop-down of the drill-down split button.
        /// </summary>
        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButtonDrillDown.ShowDropDown();
        }
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            this.toolStripButtonDrillDown.ShowDropDown();
        }
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
        } //End dataTreeGridView1_AdditionalButtonReturnsValue
        /// <summary>
        /// Only stores the sort text; it takes effect on the next RefreshGrid and is saved on
        /// closing.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }//End dataTreeGridView1_AfterConstructSort

        /// <summary>
        /// Stores the new filter in both forms, reloads with the new WHERE text and hands the
        /// result back to the grid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            
            FilterXML = e.FilterXML;
            Filter = e.SQL_WHERESring;
            RefreshGrid();
            e.pDatatable = this.SalaryResultArchive;

            Cursor.Current = Cursors.Default;
        }//End dataTreeGridView1_AfterConstructFilter


        /// <summary>
        /// Runs the delete in one SQL command at the start of a delete, instead of row by row, and
        /// cancels the grid's delete when the command fails.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            //***Get progress start***
            if (e.IsProgressStart)
            {
                // The progress is sized by the number of rows to delete.
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
                //***Build array of SalaryResult IDs***
                int[] IDs = dataTreeGridView1.GetSelectedRowIndexes();
                string OA_SalaryResultsIDs = "";
                string NumberReport = SalaryResultArchive.Rows[IDs[0]]["ReportNumber"].ToString();
                string OA_EmployeeIDs = "";
                foreach (int SelectedIndex in IDs)
                {
                    // Builds comma lists of the selected result IDs and employee IDs; IDs are read
                    // through GetIntValue, so rows with IDs 5 and 9 give "5,9".
                    OA_SalaryResultsIDs = (OA_SalaryResultsIDs == "") ? MyDORVOTRO_Tools.GetIntValue(SalaryResultArchive.Rows[SelectedIndex]["OA_SalaryResultsID"].ToString()).ToString() : OA_SalaryResultsIDs + "," + MyDORVOTRO_Tools.GetIntValue(SalaryResultArchive.Rows[SelectedIndex]["OA_SalaryResultsID"].ToString()).ToString();
                    OA_EmployeeIDs = (OA_EmployeeIDs == "") ? MyDORVOTRO_Tools.GetIntValue(SalaryResultArchive.Rows[SelectedIndex]["OA_EmployeeID"].ToString()).ToString() : OA_EmployeeIDs + "," + MyDORVOTRO_Tools.GetIntValue(SalaryResultArchive.Rows[SelectedIndex]["OA_EmployeeID"].ToString()).ToString();
                }

                // The employee IDs only appear in a trailing SQL comment; the WHERE clause uses
                // just the result IDs, e.g. IN (5,9).
                string SQL = "DELETE [OA_SalaryResults] WHERE OA_SalaryResultsID IN (" + OA_SalaryResultsIDs + ") -- SelectOA_EmployeeIDs (" + OA_EmployeeIDs + ")";
                // The command runs in the database's current transactions and is logged under this
                // form and table name when action logging is on.
                if (!MyDORVOTRO_Tools.RunSQLCommand(SQL, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans, ActiveDatabase.OA_UsersID, "FormSalaryResultsArchive", "OA_SalaryResults", 0, false))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase);
                    e.Cancel = true;
                };
            }//End if

            // Called on every BeforeStartDelete, whether or not a delete is starting;
            // FormSalaryResultsArchive_AfterEndDelete closes the progress.
            MyDORVOTRO_Interface.Progress(-1);
        }//End dataTreeGridView1_BeforeStartDelete
        private void FormSalaryResultsArchive_Load(object sender, EventArgs e)
        {
            // Restores the saved form options before the grid is focused and the rows are
            // selected.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            // Shows errors left by Init or earlier steps, including one caught in the constructor.
            if (ActiveDatabase.ErrorsCount() > 0) MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);

            dataTreeGridView1.treeGridView1.Select();

            // Marks the grid rows whose OA_SalaryResultsID is in the IDs the caller passed.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, "OA_SalaryResultsID");
        }//End FormSalaryResultsArchive_Load

        private void FormSalaryResultsArchive_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The filter is saved only in MDI mode; dialog mode saves just the sort under its
            // "/Selection" key, matching what Init reads.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);

            // Grid style and form options are saved on every close, in both modes.
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
        }//End FormSalaryResultsArchive_FormClosing

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }//End dataTreeGridView1_BeforeDelete

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }//End dataTreeGridView1_AfterEndDelete

        /// <summary>
        /// KeyPreview is on, so the form sees keys before its controls; in MDI mode no key is
        /// handled here.
        /// </summary>
        private void FormSalaryResultsArchive_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            // Escape closes the form, and Enter acts as Choose only when that button is shown,
            // both only while the focus is on one of this form's controls.
            if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                this.Close();
            }
            if ((e.KeyCode == Keys.Return) && (ShowChooseButton) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                buttonOK_Click(null, null);
            }

        }//End FormSalaryResultsArchive_KeyDown

        /// <summary>
        /// Collects the selected rows' IDs from the grid's own source table; with no row selected
        /// it asks the grid to flag the missing choice and keeps the form open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            int[] rows = dataTreeGridView1.GetSelectedRowIndexes();
            if ((rows != null) && (rows.Length > 0))
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs = SelectedIDs + ",";
                    // For selected rows with IDs 10 and 20 this gives "10,20", and SelectedID ends
                    // as 20 from the last pass.
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[rows[i]]["OA_SalaryResultsID"];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[rows[i]]["OA_SalaryResultsID"].ToString());
                }//End for
            }//End if

            if ((rows == null) || (rows.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            OKClicked = true;
            // Setting DialogResult to OK lets a caller using ShowDialog read SelectedID and
            // SelectedIDs afterwards.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }//End buttonOK_Click

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords(); //click Del
        }//End toolStripButtonDeleteRecord_Click

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }//End buttonClose_Click

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }//End copyToolStripMenuItem_Click

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }//End toolStripButtonCopy_Click

        /// <summary>
        /// Disposes the helper objects and the grid after the form closes; a full garbage
        /// collection runs only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormSalaryResultsArchive_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MySalary.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }//End FormSalaryResultsArchive_FormClosed

        /// <summary>
        /// Cancels the grid's own log view and opens a record log window for the OA_SalaryResults
        /// table in its place.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            VELVETRO.FormRecordLog FReclog = new VELVETRO.FormRecordLog(MyDORVOTRO_Interface,
                                                                    ActiveDatabase,
                                                                    "MelroRo",
                                                                    "OA_SalaryResults",
                                                                    1,
                                                                    false,
                                                                    ""
                                                                );
            FReclog.Show();
        }//End dataTreeGridView1_BeforeShowLog
        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
         }
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }
    }//End FormSalaryResultsArchive
}//End namespace JaldaDor
