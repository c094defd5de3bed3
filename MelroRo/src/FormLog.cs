/*
 * Shows log records from the active database in a DataTreeGridView, colours each row by its Action
 * value and translates the Action text for display. The constructor records the database and
 * connection, then Init chooses a layout by show mode, restores or builds the filter and sort,
 * fills DataTable through Log.ListFillData and hands it to the grid. The grid's filter, sort and
 * refresh events update the shared FilterXML, Filter and SORT_String fields and refill DataTable
 * through RefreshGrid. In selection mode, OK gathers the selected IDs. On closing, the filter and
 * sort are saved and GetLogID reports the selected IDs and whether OK was clicked.
 */
using System;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using GalmeBex;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;


namespace MelroRo
{
	public partial class FormLog : Form , TranslateMDI
	{
		#region FormLog Constructor
		#region Fields		
		
		/// <summary>
		/// Passed to SetDataSourse as its last argument, together with the toolbars and the Tools
		/// menu.
		/// </summary>
		private string TaskMenuGUID = "d9ad79f5-4622-437d-882d-17353c3c809a";

        /// <summary>
        /// The XML form of the current filter, as the grid's filter dialog uses it. Filter is
        /// always derived from it through GetWHERE_From_FilterXML, so whenever one changes the
        /// other must be recomputed, as SetCurrentDateFilter and AfterConstructFilter do.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// The sort text used by ListFillData and ListRefresh. It is replaced by AfterConstructSort
        /// and saved under "CurrentSort" on closing.
        /// </summary>
        private string SORT_String = ""; 
		
		/// <summary>
		/// The SQL WHERE text used to fetch log rows. Init sets it to "1=2" in MDI mode, which
		/// matches no row, so the first fill is empty.
		/// </summary>
		private string Filter = "";

        private string DBName;
        private DataBase ActiveDatabase;
        private ResourceManager LocRM;
        /// <summary>
        /// Chooses which connection the constructor keeps: DBCeConnection when true, DBConnection
        /// otherwise. The other one stays null.
        /// </summary>
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Decides the layout in Init and the settings keys used in Init and FormLog_FormClosing.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// After OK, holds the ID of the last row visited in the selection loop, not a single
        /// chosen row.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Set to true only by buttonOK_Click when at least one row is selected. The Close button
        /// leaves it false, and GetLogID reports it.
        /// </summary>
        private bool OKClicked;
        /// <summary>
        /// Set only in MDI mode. FormLog_Shown clears it and opens the filter dialog once.
        /// </summary>
        private bool FirstShowFilter;

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Supplies the data calls (ListFillData, ListRefresh), the view name and the ID column
        /// name used throughout the form.
        /// </summary>
        private Log MyLog = new Log();
		/// <summary>
		/// Shared by Init, RefreshGrid and the grid events. It is refilled by reference and handed
		/// back to the grid through e.pDatatable.
		/// </summary>
		private DataTable DataTable = new DataTable();

        /// <summary>
        /// Comma-separated IDs. For example, rows with IDs 5 and 9 give "5,9". A caller can set it
        /// before the form loads to preselect rows, and OK rebuilds it.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Back colours applied by dataTreeGridView1_RowPrePaint_1 for each Action value. Rows with
        /// any other value keep their existing colour.
        /// </summary>
        private System.Drawing.Color LogInColor      = System.Drawing.Color.FromArgb(191, 251, 176);
        private System.Drawing.Color LogOutColor     = System.Drawing.Color.FromArgb(224, 224, 224);
        private System.Drawing.Color InsertColor     = System.Drawing.Color.FromArgb(208, 255, 255);
        private System.Drawing.Color UpdateColor     = System.Drawing.Color.FromArgb(254, 255, 217);
        private System.Drawing.Color DeleteColor     = System.Drawing.Color.FromArgb(255, 221, 221);

		/// <summary>
		/// Raised once from FormLog_FormClosing, so a caller using the form as a picker learns the
		/// selection and whether OK was pressed.
		/// </summary>
		public event GetLogIDEventHandler GetLogID;
		
		#endregion

        /// <summary>
        /// The null check skips raising the event when there are no subscribers.
        /// </summary>
        protected virtual void OnGetLogID(GetLogIDEventArgs e)
        {
            if (GetLogID != null)
                GetLogID(this, e);
        }

        /// <summary>
        /// The connection fields are taken from pActiveDatabase before InitializeComponent. Init
        /// must run after it because it sets control properties. Exceptions from Init are recorded
        /// in the database error list instead of being thrown, so construction still completes with
        /// whatever state Init reached.
        /// </summary>
        public FormLog(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
		{
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
			ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else  
                DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

			InitializeComponent();
            ShowInTaskbar = false; //Always don't show in task bar

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
                        			
		}
		#endregion

		
		#region Form Methods
		#region Form Methods - Init
        /// <summary>
        /// Sets the layout, enables the grid features, decides the starting filter and sort, loads
        /// the rows, binds them to the grid and translates the form. The steps run in that order
        /// because SetDataSourse needs the filled table and the final FilterXML and SORT_String.
        /// </summary>
        private void Init()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // As an MDI child there is nothing to confirm, so the buttons are hidden and the grid
            // fills the client area.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                buttonOK.Visible = false;
                buttonClose.Visible = false;

                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // In dialog mode the three toolbars are laid out left to right, each starting at
                // the previous one's right edge. The grid sits below the action strip and stops 2
                // pixels above the OK button. With the designer's values, the grid starts at Y = 1
                // + 25 = 26 and its height is 251 - 1 - 25 - 2 = 223.
                MinimizeBox = false;
                
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }

            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;

            dataTreeGridView1.ForceRefrerGridAfterSort = true;

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                //MDI child should be able to resize
                this.MinimumSize = new System.Drawing.Size(0, 0);

                // The filter and sort are restored under a key of the form name and database, such
                // as "FormLog/" + DBName. The WHERE derived here is overwritten below by "1=2",
                // but the restored FilterXML still reaches the grid through SetDataSourse. Because
                // Filter is then not empty, the date filter below is skipped in this mode.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);

                FirstShowFilter = true;

                //Must add this, otherwise, all logs will display when start.
                Filter = "1=2";
            }
            else
            {
                // Filter still holds its initial value here, so FilterXML starts from it. The sort
                // is read from a separate key made by appending DBName straight to "/Selection",
                // such as "FormLog/SelectionMain" for a database named Main.
                FilterXML = Filter;  //Not changed by the manual inputs.
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                //for QA only
                if(SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }

            //Add the default filter - current date. It's not handled when the Filter has history value.
            if (Filter == "")
                SetCurrentDateFilter();
            // On failure the error is shown and binding still goes ahead with whatever the table
            // holds.
            if(!MyLog.ListFillData(ActiveDatabase, ref DataTable, 0, Filter , SORT_String , 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binding gives the grid the table, the filter XML, the sort and the toolbars and menu
            // it manages. It must follow the fill so the grid starts with the loaded rows.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyLog.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
			
            TranslateMDIForm();
            System.Windows.Forms.Cursor.Current = Cursors.Default;

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
		#endregion
		#region Form Methods - Events		
        private void dataTreeGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
        }

        /// <summary>
        /// Refills DataTable by reference from the current Filter and SORT_String, so callers must
        /// update those first. A collection is forced only when EnableLaunchGCC is "1". Callers
        /// pass the result to the grid through e.pDatatable.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;

            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

            MyLog.ListRefresh(ref DataTable, Filter, SORT_String);

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

		/// <summary>
		/// Keeps the returned ResourceManager in LocRM, which dataTreeGridView1_CellValueNeeded
		/// uses to translate Action values. Until this runs, LocRM is null.
		/// </summary>
		public void TranslateMDIForm()
		{	
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
		}
		#endregion
		#region Form Methods - Control Events
		#region Form Methods - Control Events - FormLog

        /// <summary>
        /// Restores saved form options, shows pending errors, then selects the grid rows whose ID
        /// column matches an entry in SelectedIDs.
        /// </summary>
        private void FormLog_Load(object sender, System.EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyLog.IDFieldName);
        }

        /// <summary>
        /// Runs for both OK and Close because both end in Close. The settings are written first,
        /// then the grid style and form options, and the result event is raised last.
        /// </summary>
        private void FormLog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // MDI child filter and sort are stored per form and database; selection mode stores
            // only the sort.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                //Automatically save sort for all kind of selections for QA.
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);   //Always save
            }

            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            OnGetLogID(new GetLogIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Gives the grid a freshly loaded table built from the form's current Filter and
        /// SORT_String.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds SelectedIDs by mapping each selected row index into SourceDataTable. For
        /// example, selected indexes [2, 0] with IDs 14 and 3 give "14,3" and SelectedID 3.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
		{			
            SelectedIDs = "";

            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRowIndexes != null && SelectedRowIndexes.Length > 0)
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
				{
                    if (SelectedIDs != "") SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyLog.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyLog.IDFieldName].ToString());
				}
            }

            if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0)
            {
                // With nothing selected, the return skips Close, so the dialog stays open and
                // OKClicked stays false.
                dataTreeGridView1.AlarmIsReaqired(); return;
            }
            else
            {
                OKClicked = true;
                DialogResult = DialogResult.OK;
            }
            Close();
		}

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
			Close();
        }

        private void dataTreeGridView1_CellValueNeeded(object sender, System.Windows.Forms.DataGridViewCellValueEventArgs e)
        {
            //This event must to declared because on Form load with dataTreeGridView1.SaveGridStyle();

            if (dataTreeGridView1.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Action")
            {
                // Only the Action column is replaced with its translated text. Other columns keep
                // the values the grid already supplies.
                e.Value = MyVELVETRO_Tools.TranslateString(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString(), LocRM, "", "");
            }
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

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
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

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Takes the filter built in the grid's dialog and derives its WHERE. When that WHERE is
        /// empty, the current-date filter is generated and written back into the arguments with
        /// FeedBack set, so the grid adopts the same XML and SQL. Rows are then reloaded with the
        /// resulting filter.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            FilterXML = e.FilterXML;

            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

            //Add the default filter - current date. It's not handled in the Refresh because it's a generated FilterXML.
            if (Filter == "")
            {
                SetCurrentDateFilter();
                e.FilterXML = FilterXML;
                e.SQL_WHERESring = Filter;
                e.FeedBack = true;
            }
            RefreshGrid();
            e.pDatatable = DataTable;


            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Adds the default filter - current date. It must be handled in different cases: first show, refresh from a module selection when no records, when refreshing the module selection.
        /// It is important that the FilterXML must be set at the last if the filter is set by this function.
        /// Used in the 3 cases: FirstShowFilter, AfterConstructFilter, Init.
        /// </summary>
        private void SetCurrentDateFilter()
        {
            // The display format comes from the "CurrentSettings"/"DateFormat" setting and
            // defaults to "dd.MM.yyyy". It is used only for the value shown in the filter dialog.
            string CurrentDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);

            // The server clock is used rather than the local one, so the condition matches the
            // database's current time.
            DateTime CurrentDateTime = ActiveDatabase.ServerDateTime();
            string CurrentDateString = CurrentDateTime.ToString(CurrentDateFormat);
            string StartTimeSQL = MyDORVOTRO_Tools.SQLDate(CurrentDateTime);

            // The XML carries the same condition twice: as SQL in SQL_WHERESring, and as a Date
            // field criterion with the user-format value for the filter dialog. "&gt;" is the XML
            // escape of ">", so the stored condition reads Date >= the server time as SQLDate
            // formats it.
            FilterXML = @"<MainInfo SQL_WHERESring=""[ViewOA_Log].[Date]&gt;= " + StartTimeSQL
                                    + @" "" SQL_WHEREManual=""False"" AdditionalFilter="""">  <Fields>    <Field FieldName=""Date"">      <CriteriaPart Criteria=""&gt;="" FieldValue="""
                                    + CurrentDateString + @""" FieldTag=""" + CurrentDateTime.ToString() + @""" OrAnd="""" />    </Field>  </Fields></MainInfo>";
            // Deriving Filter from the XML just built keeps Filter and FilterXML in step, which
            // the callers rely on when they copy both into the grid.
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
        }

        /// <summary>
        /// Only stores the sort. It takes effect on the next RefreshGrid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {			
            SORT_String = e.SortResult;
		}

        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            // The style is saved only when the grid reports a new style.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        #endregion


        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            // A return value of "-1" asks for a full reload instead of a per-record update. The
            // reload is done only when the event arrives off the UI thread (InvokeRequired),
            // through Invoke.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }
            
            Log ForSyncronization = new Log();
            DataTable TMPDataTable = new DataTable();

            string SafeIDs = "";
            // Each comma-separated part is parsed as an integer, and parts that fail are dropped.
            // For example, " 12, x,7" gives "12,7". If no part parses, "NULL" is used, so the IN
            // list matches no row.
            foreach (string ReturnPart in e.ReturnValue.Split(','))
            {
                int ReturnID;
                if (int.TryParse(ReturnPart.Trim(), out ReturnID))
                    SafeIDs += (SafeIDs == "" ? "" : ",") + ReturnID.ToString();
            }
            if (SafeIDs == "") SafeIDs = "NULL";

            // Loads the returned records into a temporary table. The method stops if an error
            // message was shown.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")", "", 0);
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;

            // The raw parts, not the parsed IDs, are passed one by one to
            // SynchronizeDataTableOneRecord.
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            // The merge into the grid's source table and the repaint run only through Invoke, on
            // the grid's thread.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    DataTable MasterDataTable = dataTreeGridView1.SourceDataTable;

                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref MasterDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    dataTreeGridView1.Refresh();
                }));
            }
        }

        /// <summary>
        /// The row's Action value in SourceDataTable picks the back colour. The same index is used
        /// for the source row and for the row of the inner treeGridView1.
        /// </summary>
        private void dataTreeGridView1_RowPrePaint_1(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            switch (dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Action"].ToString())
            { 
                case "LogIn" : ((DataGridView)dataTreeGridView1.treeGridView1).Rows[e.RowIndex].DefaultCellStyle.BackColor = LogInColor; break;
                case "LogOut": ((DataGridView)dataTreeGridView1.treeGridView1).Rows[e.RowIndex].DefaultCellStyle.BackColor = LogOutColor; break;
                case "Insert": ((DataGridView)dataTreeGridView1.treeGridView1).Rows[e.RowIndex].DefaultCellStyle.BackColor = InsertColor; break;
                case "Update": ((DataGridView)dataTreeGridView1.treeGridView1).Rows[e.RowIndex].DefaultCellStyle.BackColor = UpdateColor; break;
                case "Delete": ((DataGridView)dataTreeGridView1.treeGridView1).Rows[e.RowIndex].DefaultCellStyle.BackColor = DeleteColor; break;
            }
        }

        /// <summary>
        /// Releases the tool objects, the log object and the grid after FormLog_FormClosing has
        /// finished using them. A collection is forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormLog_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyLog.Dispose();
            this.dataTreeGridView1.Dispose();


            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

        }

        private void FormLog_Shown(object sender, System.EventArgs e)
        {
            // In MDI mode the filter dialog opens once on first display, so the user chooses a
            // filter in place of the empty "1=2" start.
            if (FirstShowFilter)
            {
                FirstShowFilter = false;
                dataTreeGridView1.ShowFormFilter();
            }
        }
	    #endregion
	    #endregion
    }
}
