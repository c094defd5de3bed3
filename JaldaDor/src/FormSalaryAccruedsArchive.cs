/*
 * Shows archived salary accrual rows in a DataTreeGridView, labels each column from the
 * OA_SalaryAccruedFields declarations, and runs in one of two ways. As an MDIChildForm it restores
 * and saves its filter and sort per form and database. In any other mode it takes them from the
 * caller and returns the chosen ids. Each constructor stores its arguments, builds the controls
 * and calls Init, which settles Filter, FilterXML and SORT_String, loads the table, fills month
 * names and binds the grid. After that, the grid's filter and refresh events call RefreshGrid,
 * which reads those same shared fields. Load marks preselected rows, FormClosing saves settings,
 * and FormClosed disposes the helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using VELVETRO;
using System.Drawing;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;

namespace JaldaDor
{
    /// <summary>
    /// Grid window over archived salary accrual records. SELECT mode restores and saves the filter
    /// and sort per database. The other mode takes them from the caller and returns chosen ids
    /// through SelectedIDs and SelectedID.
    /// </summary>
    public class FormSalaryAccruedsArchive : Form, TranslateMDI
    {
        /// <summary>
        /// Set to true only by buttonOK_Click, just before the form closes with DialogResult.OK.
        /// </summary>
        private bool OKClicked;
        /// <summary>
        /// Copied from the database name in both constructors. It is part of every settings key, so
        /// filter and sort are remembered separately for each database.
        /// </summary>
        private string DBName;
        /// <summary>
        /// Target of every query here. Errors from the constructors' catch blocks are collected in
        /// it and shown later by ShowErrorMessage.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Replaced by the result of TranslateForm each time TranslateMDIForm runs.
        /// </summary>
        private ResourceManager LocRM;
        private bool isDBCompactEdition;
        /// <summary>
        /// Supplies settings storage, translation, month names and delete progress for this form.
        /// </summary>
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// The second constructor defaults it to true, but the first never sets it, so there it
        /// stays false and Return does not choose a row.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Checked in Init, KeyDown and FormClosing, and each of them treats MDIChildForm
        /// differently from every other mode.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Output for callers. buttonOK_Click fills it through GetIntValue from the
        /// OA_SalaryAccruedsID of a selected row.
        /// </summary>
        public int SelectedID;
        private DPCCstruct MyDPCCstruct;

        /// <summary>
        /// Subscribers receive this form as the sender when OnGetSalaryAccruedsArchiveID raises it.
        /// </summary>
        public event GetSalaryAccruedsArchiveIDEventHandler GetSalaryAccruedsArchiveID;

        /// <summary>
        /// Raises the event only when there are subscribers; with none it does nothing.
        /// </summary>
        protected virtual void OnGetSalaryAccruedsArchiveID(GetSalaryAccruedsArchiveIDEventArgs e)
        {
            if (GetSalaryAccruedsArchiveID != null)
                GetSalaryAccruedsArchiveID(this, e);
        }

        /// <summary>
        /// Passed unchanged to SetDataSourse along with the toolstrips and the Tools menu item.
        /// </summary>
        private string TaskMenuGUID = "81018E29-3A4B-4E3E-859D-AA5F635F60B3";//GUID for CRL menu "Tools"
        /// <summary>
        /// XML form of the current filter. It is handed to the grid and, in MDIChildForm mode,
        /// saved on close.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text used by every load and given to the grid. Only AfterConstructSort replaces it
        /// after Init.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text for the query. The second constructor first stores filter XML here, and Init
        /// converts it in place.
        /// </summary>
        private string Filter = "";
        /// <summary>
        /// Currently loaded rows. A successful RefreshGrid replaces it, and FormClosed sets it to
        /// null.
        /// </summary>
        private DataTable SalaryAccruedsArchive = new DataTable();
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Runs the archive query and the salary period check, and is disposed in FormClosed.
        /// </summary>
        private Salary MySalary = new Salary();
        /// <summary>
        /// Doubles as input and output. Load marks the rows whose ids it lists, and buttonOK_Click
        /// rebuilds it from the selection.
        /// </summary>
        public string SelectedIDs = "";   
        /// <summary>
        /// Leaves SelectedIDs, Filter and SORT_String empty and MyDPCCstruct at its default, so
        /// Init later fills the date range itself.
        /// </summary>
        public FormSalaryAccruedsArchive(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Controls must exist before Init, because Init resizes the grid and binds data to it.
            InitializeComponent();
            ShowInTaskbar = false;
            // Init errors are logged to ActiveDatabase instead of being thrown, so the form is
            // still created. Load shows them when ErrorsCount is above zero.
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
        /// pFilter_String is filter XML. In SELECT mode it is overwritten by the saved filter. An
        /// empty pSORT_String falls back to the saved sort.
        /// </summary>
        public FormSalaryAccruedsArchive(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            // The fields are set before InitializeComponent and Init, because Init reads Filter,
            // SORT_String and MyDPCCstruct.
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
            ShowInTaskbar = false;

            // This replaces the false set just above: the taskbar entry shows when Owner is null
            // at this point and is hidden otherwise.
            if (Owner == null)
                ShowInTaskbar = true;
            else
                ShowInTaskbar = false;
            
            // Same as the first constructor: a failure in Init is logged to ActiveDatabase and
            // reported by Load.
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
        /// Runs once per constructor. In order it prepares the cursor and layout, fills the date
        /// range, enables grid features, settles the filter and sort, loads the data, builds column
        /// descriptions, binds the grid and translates the form.
        /// </summary>
        private void Init()
        {

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                // A zero minimum size removes any lower bound, so the form can be shrunk freely.
                MinimumSize = new Size(0,0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                // The grid grows by the hidden button's height to take over the freed space at the
                // bottom.
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;
                MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", Name + "/" + DBName, "", MyDORVOTRO_Interface, true);                
            }
            else
            {
                // DoEvents lets the wait cursor appear before the long load starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;
                // The designer creates toolStripTools hidden, so it appears only outside
                // MDIChildForm mode.
                toolStripTools.Visible = true;
                toolStripTools.AutoSize = false;
            }


            // MyDPCCstruct is only assigned by the second constructor, so after the first one it
            // still holds its default and its start date is DateTime.MinValue. In that case the
            // range starts at FullPeriodStart and ends on January 1 of the following year. For
            // example, a start in year Y gives an end of January 1 of Y+1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
                {
                    Tools MyTools = new Tools();
                    MyDPCCstruct.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                    MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
                }


            // All grid features are switched on before SetDataSourse binds the data.
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableDelete = true;              
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;  
            dataTreeGridView1.EnableFined = true; 
            dataTreeGridView1.EnableExport = true; 
            dataTreeGridView1.EnableStyle = true; 
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableSort = true; 
            dataTreeGridView1.EnableFilter = true; 
            dataTreeGridView1.EnableRefresh = true; 
            dataTreeGridView1.EnableFormOptions = true; 
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableGroup = true;
            dataTreeGridView1.ForceRefrerGridAfterSort = true;
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);
                // In SELECT mode the caller's filter and sort are replaced by the values saved
                // under Name/DBName. These keys must stay identical to the ones written in
                // FormClosing.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // Outside SELECT mode the filter passed to the constructor is treated as filter
                // XML. It is turned into a WHERE clause here, and the XML is kept so it can be
                // handed to the grid.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }

            // Uses the Filter and SORT_String settled just above as the WHERE and sort for the
            // query.
            SalaryAccruedsArchive = MySalary.GetDataTableSalaryAccruedsArchive(ActiveDatabase, Filter, SORT_String, 0, 0);
            // This must follow the load, because it writes into the "Month name" column of the
            // freshly loaded table.
            FillMonthNames();

            
            //Making a FormDescriptionTable for SalaryAccruedsArchive
            DataTable dtDescr = new DataTable();
            // Holds one row per known field, with its Name and Declaration, for the caption lookup
            // below.
            DataTable dtDeclarations = new DataTable();
            // The description table is filled by reference. Each row added below is an array of
            // eleven values in its column order.
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref dtDescr); 
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name], [Declaration] FROM [OA_SalaryAccruedFields]", dtDeclarations, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            DataRow[] rows;
            bool bbb;
            // Adds exactly one description row per loaded column, in column order. For example, a
            // table with four columns gives four rows.
            foreach (DataColumn nn in SalaryAccruedsArchive.Columns)
            {  
                // The column caption is matched against OA_SalaryAccruedFields.Name to find its
                // declaration text.
                rows = dtDeclarations.Select("Name = '" + nn.Caption + "'");
                // With a match, both the name and the declaration come from the lookup table
                // instead of from the caption.
                if (rows.Length > 0)
                    dtDescr.Rows.Add(new object[] { "", rows[0]["Name"].ToString(), rows[0]["Declaration"].ToString(), "", "", "", false, false, false, false, 0 });                
                else
                {
                    // Columns without a declaration use their caption as the label. Only the id
                    // column gets true in the eighth field of its description row.
                    bbb = nn.Caption == "OA_SalaryAccruedsID" ? true : false;
                    dtDescr.Rows.Add(new object[] { "", nn.Caption, nn.Caption, "", "", "", false, bbb, false, false, 0 });
                }
            }
            
            // "Month name" values are written in memory after the query has run. The filter
            // becomes the query's WHERE clause, so this column is kept out of the filter.
            dataTreeGridView1.FieldsNotVisibleInFilter = "Month name";
            // The namespace name, JaldaDor, tells the grid which resources to use for translation.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;                      
            // The grid receives the current filter XML and sort so its filter and sort dialogs
            // open with them.
            dataTreeGridView1.SetDataSourse(SalaryAccruedsArchive, ActiveDatabase, dtDescr, "ViewOA_SalaryAccrueds", Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            TranslateMDIForm();
            
            // Undoes whichever wait cursor Init set at its start: Cursor.Current in MDIChildForm
            // mode, Application.UseWaitCursor otherwise.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) 
                Cursor.Current = Cursors.Default; 
            else 
                Application.UseWaitCursor = false;
             
            // Shows any errors that ActiveDatabase collected during the load.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Shared by BeforeRefreshGrid and AfterConstructFilter. It reads Filter and SORT_String
        /// from the fields, so callers must update them before calling it.
        /// </summary>
        private void RefreshGrid()
        {
            if (MySalary.GetSalaryPeriod(ActiveDatabase))
            {
                // The reload happens only when GetSalaryPeriod returns true. Otherwise the
                // previous table stays, and the refresh and filter handlers hand that same table
                // back to the grid.
                SalaryAccruedsArchive = null;
                // Collection is forced only when the database setting EnableLaunchGCC is "1".
                if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
                SalaryAccruedsArchive = MySalary.GetDataTableSalaryAccruedsArchive(ActiveDatabase, Filter, SORT_String, 0, 0);
                FillMonthNames();
            }
            // Collected errors are shown whether or not a reload happened.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Rebuilds the twelve translated month names on every call, then fills the "Month name"
        /// column of the current table from the numeric "Month" column.
        /// </summary>
        private void FillMonthNames()
        {
            DataTable dtMonthNames = new DataTable();
            dtMonthNames.Columns.Add("MonthName", typeof(string));
            // Row i-1 holds month i, translated under the JaldaDor resource name for the
            // interface's current language.
            for (int i = 1; i <= 12; i++) dtMonthNames.Rows.Add(new object[] { MyVELVETRO_Tools.TranslateString(MyDORVOTRO_Interface.GetMonthName(i, true, false, MyDORVOTRO_Interface.LanguageAbreviation), MyDORVOTRO_Interface, "JaldaDor") });
            int imonth;
            foreach (DataRow rr in SalaryAccruedsArchive.Rows)
            {
                // Month must hold an integer text. An empty or DBNull value converts to an empty
                // string, and int.Parse throws on it.
                imonth = int.Parse(rr["Month"].ToString());
                // Months outside 1..12, such as 0, leave "Month name" unchanged. Month 3 reads row
                // index 2 of the list.
                if (imonth > 0 && imonth <= 12) rr["Month name"] = dtMonthNames.Rows[imonth - 1][0].ToString();
            }
        }
        /// <summary>
        /// Public so that it can be called from outside the form. Init also calls it once after
        /// binding the grid.
        /// </summary>
        public void TranslateMDIForm()
        {
            // Translates this form's controls with the executing assembly's resources, and keeps
            // the resource manager that TranslateForm returns.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }
        private void label3_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Fills the table the grid will show on refresh, through RefreshGrid, under a wait cursor.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            // The grid takes whatever table is placed in pDatatable, so this must run after
            // RefreshGrid.
            e.pDatatable = SalaryAccruedsArchive;
            Cursor.Current = Cursors.Default;
        }
        private void button1_Click(object sender, EventArgs e)
        {

        }
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }
        /// <summary>
        /// Runs after the user builds a filter in the grid. For example, the filter becomes both
        /// FilterXML and its WHERE text, and the reload then applies that WHERE.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Both forms of the filter are kept. The XML is saved on close, and the WHERE clause
            // is used by RefreshGrid.
            FilterXML = e.FilterXML;
            Filter = e.SQL_WHERESring;
            RefreshGrid();
            e.pDatatable = SalaryAccruedsArchive;
            Cursor.Current = Cursors.Default;
        }
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Sort is only recorded here. It is used on the next reload and saved on close.
            SORT_String = e.SortResult;
        }
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }
        /// <summary>
        /// Runs after the constructor's Init has loaded and bound the data.
        /// </summary>
        private void FormSalaryAccruedsArchive_Load(object sender, EventArgs e)
        {
            // Applies the saved form options for this form name before the rows are focused and
            // marked.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);
            // Errors logged by a constructor's catch block are shown here, once the form exists.
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            // Focus goes to the inner tree grid so the keyboard works on the rows at once.
            dataTreeGridView1.treeGridView1.Select();
            // Load runs after the constructor has filled the grid, so the rows whose ids appear in
            // SelectedIDs can be marked here.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, "OA_SalaryAccruedsID");
        }
        private void FormSalaryAccruedsArchive_FormClosing(object sender, FormClosingEventArgs e)
        {            
            // The keys written here must match those read in Init, or the saved filter and sort
            // will not be restored.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) 
                    {
                        MyVELVETRO_Tools.SetSetting("CurrentFilter", Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                        MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
                    }
                    else
                        MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
                    
                    // Grid style and form options are saved in both modes while the grid still
                    // exists, before FormClosed disposes it.
                    dataTreeGridView1.SaveGridStyle(); 
                    MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
        }
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // Progress is started only when the grid asks for it. Progress(-1) is sent for every
            // call.
            if (e.IsProgressStart)
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length);
               
            // Progress(-1) is sent on every BeforeStartDelete, whether or not progress was
            // started.
            MyDORVOTRO_Interface.Progress(-1);   
        }
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
                
        }
        /// <summary>
        /// Ends the progress that BeforeStartDelete opened with ProgressStart.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish(); 
        }
        /// <summary>
        /// The Sort toolbar button and the Sort menu item both open the same grid sort dialog.
        /// </summary>
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        /// <summary>
        /// Shares ShowFormFilter with the Filter toolbar button.
        /// </summary>
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }
        /// <summary>
        /// The form sees these keys before its child controls because KeyPreview is true in
        /// InitializeComponent.
        /// </summary>
        private void FormSalaryAccruedsArchive_KeyDown(object sender, KeyEventArgs e)
        {
            // In SELECT mode Escape and Return are ignored entirely. The OK and Close buttons are
            // also hidden in that mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
            // Escape closes the form only when DetectFocusOnFormControll returns true.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                Close();
            // Return acts as Choose only when the choose button is enabled for this instance.
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }
        /// <summary>
        /// Selected ids are joined with commas, so rows with ids 5 and 9 give "5,9". SelectedID
        /// ends as the id of the last index returned by the grid.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // This is cleared first, so if nothing is selected SelectedIDs stays empty. In that
            // case the form stays open after the alarm.
            SelectedIDs = "";
            // The indexes point into the grid's SourceDataTable rows. For example, indexes {2, 7}
            // read OA_SalaryAccruedsID from rows 2 and 7.
            int[] varr = dataTreeGridView1.GetSelectedRowIndexes();
            if (varr != null && varr.Length > 0)
            {
                for (int i = 0; i < varr.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs = SelectedIDs + ",";
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[varr[i]]["OA_SalaryAccruedsID"];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[varr[i]]["OA_SalaryAccruedsID"].ToString());
                }
            }
                
            // With nothing selected, the grid signals an alarm and the method returns before
            // DialogResult is set.
            if ((varr == null || varr.Length == 0)) { dataTreeGridView1.AlarmIsReaqired(); return; }

            OKClicked = true;
            // Setting DialogResult to OK tells a ShowDialog caller that SelectedIDs and SelectedID
            // hold the choice.
            DialogResult = DialogResult.OK;
            Close();
        }
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the records marked in the grid.
            dataTreeGridView1.CopyMarkedRecords();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult to OK, and SelectedIDs keeps the value it had on
            // entry.
            Close();
        }
        /// <summary>
        /// Helpers and the grid are disposed once the form has closed. FormClosing has already
        /// saved the grid style and options by then.
        /// </summary>
        private void FormSalaryAccruedsArchive_FormClosed(object sender, FormClosedEventArgs e)
        {            
            // Drops the table reference before the helpers are disposed, so the forced collection
            // below can reclaim it.
            SalaryAccruedsArchive = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MySalary.Dispose();
            dataTreeGridView1.Dispose();
            // As in RefreshGrid, collection is forced only when EnableLaunchGCC is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The F5 menu item and the Refresh toolbar button both call the grid's RefreshGrid.
            dataTreeGridView1.RefreshGrid();
        }
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }
        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            // The Grouping toolbar button and the Grouping menu item open the same grid dialog.
            dataTreeGridView1.ShowFormGroup();
        }
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private IContainer components = null;

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base form release
        /// everything else.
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
        /// Builds the layout. It creates a hidden menu strip whose items use MergeAction.Replace,
        /// two hidden toolstrips, the grid, and the Choose and Close buttons, and it wires only
        /// some items to handlers. Most menu and toolbar items start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSalaryAccruedsArchive));
            this.menuStrip1 = new MenuStrip();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new ToolStripMenuItem();
            this.addChildToolStripMenuItem = new ToolStripMenuItem();
            this.updateToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator12 = new ToolStripSeparator();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.printToolStripMenuItem = new ToolStripMenuItem();
            this.finedToolStripMenuItem = new ToolStripMenuItem();
            this.filterToolStripMenuItem = new ToolStripMenuItem();
            this.sortToolStripMenuItem = new ToolStripMenuItem();
            this.styleToolStripMenuItem = new ToolStripMenuItem();
            this.exportToolStripMenuItem = new ToolStripMenuItem();
            this.importToolStripMenuItem = new ToolStripMenuItem();
            this.recordLogToolStripMenuItem = new ToolStripMenuItem();
            this.AttachtoolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.refreshToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.drillDownToolStripMenuItem = new ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripTools = new ToolStrip();
            this.toolStripButtonPrint = new ToolStripSplitButton();
            this.toolStripButtonFined = new ToolStripButton();
            this.toolStripButtonFilter = new ToolStripSplitButton();
            this.toolStripButtonSort = new ToolStripSplitButton();
            this.toolStripButtonStyle = new ToolStripSplitButton();
            this.toolStripButtonExport = new ToolStripButton();
            this.toolStripButtonImport = new ToolStripButton();
            this.toolStripButtonRecordLog = new ToolStripButton();
            this.toolStripButtonAttach = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripButtonRefresh = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.toolStripButtonDrillDown = new ToolStripSplitButton();
            this.toolStripMiscellaneous = new ToolStrip();
            this.toolStripButtonFormOptions = new ToolStripButton();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.buttonClose = new Button();
            this.buttonOK = new Button();
            this.dataTreeGridView1 = new DataTreeGridView();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripButtonGroup = new ToolStripSplitButton();
            this.menuStrip1.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(765, 24);
            this.menuStrip1.TabIndex = 33;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator12,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = Properties.Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new Size(222, 22);
            this.addRecordToolStripMenuItem.Text = "Add record";
            // 
            // addChildToolStripMenuItem
            // 
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.Insert)));
            this.addChildToolStripMenuItem.Size = new Size(222, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = Properties.Resources.Open;
            this.updateToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = Keys.F2;
            this.updateToolStripMenuItem.Size = new Size(222, 22);
            this.updateToolStripMenuItem.Text = "Update";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = Properties.Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new Size(222, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.MergeAction = MergeAction.Replace;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new Size(219, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = Properties.Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
            this.copyToolStripMenuItem.Size = new Size(222, 22);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.V)));
            this.pasteToolStripMenuItem.Size = new Size(222, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.printToolStripMenuItem,
            this.finedToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.toolStripMenuItem2,
            this.styleToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.importToolStripMenuItem,
            this.recordLogToolStripMenuItem,
            this.AttachtoolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator4,
            this.drillDownToolStripMenuItem,
            this.formOptionsToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new Size(46, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.P)));
            this.printToolStripMenuItem.Size = new Size(249, 22);
            this.printToolStripMenuItem.Text = "Print";
            // 
            // finedToolStripMenuItem
            // 
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.F)));
            this.finedToolStripMenuItem.Size = new Size(249, 22);
            this.finedToolStripMenuItem.Text = "Find";
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.T)));
            this.filterToolStripMenuItem.Size = new Size(249, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new EventHandler(this.filterToolStripMenuItem_Click);
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new Size(249, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            this.sortToolStripMenuItem.Click += new EventHandler(this.sortToolStripMenuItem_Click);
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = Keys.F10;
            this.styleToolStripMenuItem.Size = new Size(249, 22);
            this.styleToolStripMenuItem.Text = "Style";
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = Properties.Resources.Export;
            this.exportToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new Size(249, 22);
            this.exportToolStripMenuItem.Text = "Export";
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Enabled = false;
            this.importToolStripMenuItem.Image = Properties.Resources.Import;
            this.importToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new Size(249, 22);
            this.importToolStripMenuItem.Text = "Import";
            // 
            // recordLogToolStripMenuItem
            // 
            this.recordLogToolStripMenuItem.Enabled = false;
            this.recordLogToolStripMenuItem.Image = Properties.Resources.Log;
            this.recordLogToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Size = new Size(249, 22);
            this.recordLogToolStripMenuItem.Text = "Record log";
            // 
            // AttachtoolStripMenuItem
            // 
            this.AttachtoolStripMenuItem.Enabled = false;
            this.AttachtoolStripMenuItem.Image = Properties.Resources.Attach;
            this.AttachtoolStripMenuItem.MergeAction = MergeAction.Replace;
            this.AttachtoolStripMenuItem.Name = "AttachtoolStripMenuItem";
            this.AttachtoolStripMenuItem.Size = new Size(249, 22);
            this.AttachtoolStripMenuItem.Text = "Record related binary documents";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(246, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = Keys.F5;
            this.refreshToolStripMenuItem.Size = new Size(249, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(246, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Alt | Keys.X)));
            this.drillDownToolStripMenuItem.Size = new Size(249, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new Size(249, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            // 
            // toolStripTools
            // 
            this.toolStripTools.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.toolStripTools.Dock = DockStyle.None;
            this.toolStripTools.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonFilter,
            this.toolStripButtonSort,
            this.toolStripButtonGroup,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripButtonImport,
            this.toolStripButtonRecordLog,
            this.toolStripButtonAttach,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new Point(0, 0);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new Size(322, 25);
            this.toolStripTools.TabIndex = 35;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = Properties.Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonPrint.MergeAction = MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new Size(32, 22);
            this.toolStripButtonPrint.Text = "Print - Ctrl+P";
            // 
            // toolStripButtonFined
            // 
            this.toolStripButtonFined.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFined.MergeAction = MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new Size(23, 22);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
            this.toolStripButtonFilter.Image = Properties.Resources.Filter;
            this.toolStripButtonFilter.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFilter.MergeAction = MergeAction.Replace;
            this.toolStripButtonFilter.Name = "toolStripButtonFilter";
            this.toolStripButtonFilter.Size = new Size(32, 22);
            this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
            this.toolStripButtonFilter.ButtonClick += new EventHandler(this.toolStripButtonFilter_ButtonClick);
            // 
            // toolStripButtonSort
            // 
            this.toolStripButtonSort.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonSort.MergeAction = MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.ButtonClick += new EventHandler(this.toolStripButtonSort_ButtonClick);
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = Properties.Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonStyle.MergeAction = MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new Size(32, 22);
            this.toolStripButtonStyle.Text = "Style - F10";
            this.toolStripButtonStyle.ButtonClick += new EventHandler(this.toolStripButtonStyle_ButtonClick);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = Properties.Resources.Export;
            this.toolStripButtonExport.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonExport.MergeAction = MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new Size(23, 22);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Enabled = false;
            this.toolStripButtonImport.Image = Properties.Resources.Import;
            this.toolStripButtonImport.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonImport.MergeAction = MergeAction.Replace;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new Size(23, 22);
            this.toolStripButtonImport.Text = "Import";
            // 
            // toolStripButtonRecordLog
            // 
            this.toolStripButtonRecordLog.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecordLog.Enabled = false;
            this.toolStripButtonRecordLog.Image = Properties.Resources.Log;
            this.toolStripButtonRecordLog.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonRecordLog.MergeAction = MergeAction.Replace;
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Size = new Size(23, 22);
            this.toolStripButtonRecordLog.Text = "Record log";
            this.toolStripButtonRecordLog.Click += new EventHandler(this.toolStripButtonRecordLog_Click);
            // 
            // toolStripButtonAttach
            // 
            this.toolStripButtonAttach.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAttach.Enabled = false;
            this.toolStripButtonAttach.Image = Properties.Resources.Attach;
            this.toolStripButtonAttach.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAttach.MergeAction = MergeAction.Replace;
            this.toolStripButtonAttach.Name = "toolStripButtonAttach";
            this.toolStripButtonAttach.Size = new Size(23, 22);
            this.toolStripButtonAttach.Text = "Record related binary documents";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(6, 25);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.Image = Properties.Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new Size(23, 20);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            this.toolStripButtonRefresh.Click += new EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeAction = MergeAction.Replace;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(6, 25);
            // 
            // toolStripButtonDrillDown
            // 
            this.toolStripButtonDrillDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.Image = Properties.Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new Size(32, 20);
            this.toolStripButtonDrillDown.Text = "Drill down";
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new Point(415, 1);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new Size(66, 25);
            this.toolStripMiscellaneous.TabIndex = 37;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;
            // 
            // toolStripButtonFormOptions
            // 
            this.toolStripButtonFormOptions.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.Image = Properties.Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new Size(23, 22);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.MergeAction = MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new Size(6, 25);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonClose.Location = new Point(670, 389);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(93, 24);
            this.buttonClose.TabIndex = 31;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonOK.Image = Properties.Resources.Choose;
            this.buttonOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new Point(567, 389);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(101, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = ContentAlignment.MiddleLeft;
            this.buttonOK.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = Color.Transparent;
            this.dataTreeGridView1.BorderStyle = BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = Cursors.Default;
            this.dataTreeGridView1.Location = new Point(0, 0);
            this.dataTreeGridView1.Margin = new Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new Size(762, 387);
            this.dataTreeGridView1.TabIndex = 32;
            this.dataTreeGridView1.BeforeStartDelete += new BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.BeforeDelete += new BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.AfterConstructFilter += new AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Enabled = false;
            this.toolStripMenuItem2.Image = Properties.Resources.Group;
            this.toolStripMenuItem2.MergeAction = MergeAction.Replace;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(249, 22);
            this.toolStripMenuItem2.Text = "Grouping";
            this.toolStripMenuItem2.Click += new EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripButtonGroup
            // 
            this.toolStripButtonGroup.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGroup.Enabled = false;
            this.toolStripButtonGroup.Image = Properties.Resources.Group;
            this.toolStripButtonGroup.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonGroup.MergeAction = MergeAction.Replace;
            this.toolStripButtonGroup.Name = "toolStripButtonGroup";
            this.toolStripButtonGroup.Size = new Size(32, 22);
            this.toolStripButtonGroup.Text = "Grouping";
            this.toolStripButtonGroup.ButtonClick += new EventHandler(this.toolStripButtonGroup_ButtonClick);
            // 
            // FormSalaryAccruedsArchive
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(765, 414);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.dataTreeGridView1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormSalaryAccruedsArchive";
            this.Text = "Salary accrueds archive";
            this.FormClosing += new FormClosingEventHandler(this.FormSalaryAccruedsArchive_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FormSalaryAccruedsArchive_FormClosed);
            this.Load += new EventHandler(this.FormSalaryAccruedsArchive_Load);
            this.KeyDown += new KeyEventHandler(this.FormSalaryAccruedsArchive_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Hidden menu strip holding the Edit and Tools menus. Its items use MergeAction.Replace.
        /// </summary>
        private MenuStrip menuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem addRecordToolStripMenuItem;
        private ToolStripMenuItem addChildToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        /// <summary>
        /// Passed to SetDataSourse together with both toolstrips.
        /// </summary>
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem finedToolStripMenuItem;
        private ToolStripMenuItem filterToolStripMenuItem;
        private ToolStripMenuItem sortToolStripMenuItem;
        private ToolStripMenuItem styleToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripMenuItem recordLogToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem drillDownToolStripMenuItem;
        private ToolStripMenuItem formOptionsToolStripMenuItem;
        /// <summary>
        /// Hidden by the designer and shown by Init outside MDIChildForm mode. It is passed to
        /// SetDataSourse.
        /// </summary>
        private ToolStrip toolStripTools;
        private ToolStripSplitButton toolStripButtonPrint;
        private ToolStripButton toolStripButtonFined;
        private ToolStripSplitButton toolStripButtonFilter;
        private ToolStripSplitButton toolStripButtonSort;
        private ToolStripSplitButton toolStripButtonStyle;
        private ToolStripButton toolStripButtonExport;
        private ToolStripButton toolStripButtonImport;
        private ToolStripButton toolStripButtonRecordLog;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSplitButton toolStripButtonDrillDown;
        /// <summary>
        /// Hidden in the designer and passed to SetDataSourse together with toolStripTools.
        /// </summary>
        private ToolStrip toolStripMiscellaneous;
        private ToolStripButton toolStripButtonFormOptions;
        private ToolStripSeparator toolStripSeparator9;
        /// <summary>
        /// Displays SalaryAccruedsArchive and raises the refresh, filter, sort and delete events
        /// that this form handles.
        /// </summary>
        private DataTreeGridView dataTreeGridView1;
        private Button buttonClose;
        /// <summary>
        /// Hidden in MDIChildForm mode, where the grid grows by this button's height.
        /// </summary>
        private Button buttonOK;
        private ToolStripButton toolStripButtonAttach;
        private ToolStripMenuItem AttachtoolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem2;
        /// <summary>
        /// Placed after Sort on toolStripTools and wired to the grid's grouping dialog.
        /// </summary>
        private ToolStripSplitButton toolStripButtonGroup;
    }
}
