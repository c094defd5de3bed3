/*
 * Shows stock units in a grid, either as an MDI child or as a selection dialog, and sends the
 * grid's insert, edit, delete, import, copy and paste requests to a StockUnits object or to the
 * FormStockUnitsUpdate dialog. The constructor stores the database and connection, builds the
 * controls and calls Init. Init lays out the toolbars for the mode, loads the saved or passed
 * filter and sort, fills DataTable and hands it to the grid together with the tool strips. Filter
 * (WHERE text) and SORT_String are shared state that RefreshGrid reloads with and that the grid's
 * filter and sort events rewrite. Closing saves filter, sort, style and form options, then raises
 * GetStockUnitsID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VELVETRO;
using System.Resources;
using System.IO;
using System.Reflection;
using OA_BusinessObject;
using OA_InterfaceOptions;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

namespace JaldaDor
{
    public partial class FormStockUnits : Form, VELVETRO.TranslateMDI
    {
        /// <summary>
        /// Raised from FormStockUnits_FormClosing on every close, not only after Choose, so
        /// handlers must check the OK flag in the arguments before using the IDs.
        /// </summary>
        public event GetStockUnitsIDEventHandler GetStockUnitsID;
        protected virtual void OnGetStockUnitsID(GetStockUnitsIDEventArgs e)
        {
            if (GetStockUnitsID != null) { GetStockUnitsID(this, e); }
        }

        /// <summary>
        /// Passed as the last argument of SetDataSourse, tying the grid to a task menu entry.
        /// </summary>
        private string TaskMenuGUID = "cf8f8067-bb60-4d65-baa8-ec525e9c1eec";

        private string DBName;
        private OA_BusinessObject.DataBase ActiveDatabase;

        /// <summary>
        /// The comma list of importable columns; it is given to the grid, to
        /// BackTranslateDatatableColumns and to the import results form, so all three use the same
        /// names.
        /// </summary>
        private string ColumnNamesForImport = "OA_StockUnitsID,Unit,Comment";

        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        /// <summary>
        /// Long-lived object for list loading, refreshes, deletes and single-row syncs; import,
        /// copy, paste and sync use fresh StockUnits instances instead, so their record state does
        /// not touch this one.
        /// </summary>
        private StockUnits MyStockUnits = new StockUnits();

        System.Resources.ResourceManager LocRM;

        private bool isDBCompactEdition = false;

        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        /// <summary>
        /// Shared buffer: Init and RefreshGrid fill it and the filter and refresh handlers hand it
        /// back to the grid through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// The grid's filter in XML form; it is what gets saved as CurrentFilter and passed to the
        /// grid, while Filter holds the WHERE text derived from it.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort expression used by RefreshGrid and CopyToClipboard; AfterConstructSort replaces it
        /// and FormClosing saves it.
        /// </summary>
        private string SORT_String = "";

        /// <summary>
        /// WHERE text used for loading; Init and AfterConstructFilter derive it from FilterXML with
        /// GetWHERE_From_FilterXML.
        /// </summary>
        private string Filter = "";
        
        /// <summary>
        /// When false, dialog mode hides Choose and Close, lets the grid take their height and
        /// makes Enter do nothing in FormStockUnits_KeyDown.
        /// </summary>
        private bool ShowChooseButton = false;

        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Set by buttonOK_Click to the ID of the last selected row it reads, for callers that need
        /// a single ID.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// Comma list of chosen IDs; on input it marks rows to preselect in Load, on output it
        /// holds the rows picked with Choose.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Set only in buttonOK_Click, so the close event can tell a choice apart from Close,
        /// Escape or the window button.
        /// </summary>
        private bool OKClicked = false;


        #region "constructor"

        /// <summary>
        /// Leaves SelectedIDs, Filter and SORT_String empty and ShowChooseButton false.
        /// </summary>
        public FormStockUnits(
                                 OAFormShowModeENUM pOAFormShowMode
                               , OA_BusinessObject.DataBase pActiveDatabase
                               , DORVOTRO_Interface pDORVOTRO_Interface
                              )
        {

            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            
            DBName = pActiveDatabase.DatabaseName;
            // Only one of the two connections is kept, chosen by whether the database is Compact
            // Edition.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Must run before Init, which sets properties on the designer-created controls.
            InitializeComponent();

            // Init failures are logged with ErrorAdd instead of thrown, so the form still opens;
            // FormStockUnits_Load shows the logged errors.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "",
                                        ErrorTypeENUM.ErrorType_Error,
                                        this.Name, this.Name,
                                        "", "", 0);
            }
        }

        /// <summary>
        /// Dialog constructor: pFilter_String is treated as filter XML by Init, and an empty
        /// pSORT_String makes Init fall back to the saved selection sort.
        /// </summary>
        public FormStockUnits(
                                 OAFormShowModeENUM pOAFormShowMode
                               , OA_BusinessObject.DataBase pActiveDatabase
                               , DORVOTRO_Interface pDORVOTRO_Interface
                               , string pSelectedIDs = ""
                               , string pFilter_String = ""
                               , string pSORT_String = ""
                               , bool pShowChooseButton = true
                              )
        {

            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;

            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            
            InitializeComponent();

            if (this.Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "",
                                        ErrorTypeENUM.ErrorType_Error, 
                                        this.Name, this.Name,
                                        "", "", 0);
            }
        }

        #endregion

        /// <summary>
        /// Configures layout and grid features by mode, resolves filter and sort, loads the list
        /// and binds it to the grid; it must run after InitializeComponent.
        /// </summary>
        private void Init()
        {
            // As an MDI child the grid fills the form and the buttons are hidden; the tool strips
            // stay hidden here because SetDataSourse receives them.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // DoEvents lets the wait cursor show before the long load starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // AutoSize is turned off before the widths are read, so the designer widths (156
                // and 322) place the strips side by side.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // With the designer sizes Tools starts at x 156 and Miscellaneous at 156 + 322 =
                // 478.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                // The grid starts below the action strip, at y 0 + 25 = 25 with the designer
                // height.
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without the buttons the grid also covers the button row: 389 - 0 - 25 + 24 -
                    // 2 = 386 with the designer values.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // With the buttons the grid stops 2 pixels above them: 389 - 0 - 25 - 2 = 362
                    // with the designer values.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            // Enables every grid feature, so the grid raises the Before/After events that this
            // form handles below.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;

            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;

            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;

            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;

            dataTreeGridView1.EnableDrillDown = true;

            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;

            #region "Set filter and sort: "

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Settings for the MDI view are keyed by form name and database, for example
                // "FormStockUnits/Main", so each database keeps its own filter and sort.
                this.MinimumSize = new System.Drawing.Size(0, 0);

                //filter and sort
                FilterXML = MyVELVETRO_Tools.GetSetting(
                                                       "CurrentFilter",
                                                       this.Name + "/" + DBName,
                                                       "", 
                                                       MyDORVOTRO_Interface, 
                                                       true
                                                      );

                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // The sort comes from settings even if a sort was passed to the constructor.
                SORT_String = MyVELVETRO_Tools.GetSetting(
                                                         "CurrentSort", 
                                                         this.Name + "/" + DBName,
                                                         "", 
                                                         MyDORVOTRO_Interface,
                                                         true
                                                        );
            }
            else //dialog
            {
                // In dialog mode the passed filter string is the XML form, and the WHERE text is
                // derived from it like the saved MDI filter.
                FilterXML = Filter; 
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                
                // The selection key has no slash before the database name, for example
                // "FormStockUnits/SelectionMain", so dialog sorts are stored apart from MDI sorts.
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting(
                                                             "CurrentSort",
                                                             this.Name + "/Selection" + DBName,
                                                             "",
                                                             MyDORVOTRO_Interface,
                                                             true
                                                            );
            }
            #endregion            

            //--- Data for grid fill

            if (MyStockUnits.ListFillData(ActiveDatabase, ref DataTable, 0, Filter) == false)
            {
                // A load failure is shown but Init goes on to bind whatever DataTable holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            // Import column names and the namespace for translation must be set before
            // SetDataSourse binds the data.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;


            // Hands over the data, filter XML, sort and the tool strips and Tools menu, so the
            // grid drives those items from then on.
            dataTreeGridView1.SetDataSourse(
                                             DataTable,
                                             ActiveDatabase,
                                             null,
                                             MyStockUnits.ViewName,
                                             this.Name,
                                             MyDORVOTRO_Interface,
                                             FilterXML,
                                             SORT_String,
                                             toolStripTools,
                                             toolStripMiscellaneous,
                                             toolsToolStripMenuItem,
                                             TaskMenuGUID
                                           );


            // Translation runs after binding so the grid's columns and tool items are in place
            // when the form is translated.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                Application.UseWaitCursor = false;

            // Shows any errors the load and binding left in ActiveDatabase.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName))
            { }
        }


        /// <summary>
        /// Reloads DataTable with the current Filter and SORT_String; callers must pass the new
        /// table to the grid themselves through e.pDatatable.
        /// </summary>
        private void RefreshGrid()
        {
            // Dropping the old table before an optional forced collection lets its memory be
            // reclaimed before the new list is loaded.
            DataTable = null;

            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();

            MyStockUnits.ListRefresh(ref DataTable, Filter, SORT_String);

            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName))
            { }
        }


        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }


        /// <summary>
        /// Restores saved form options, shows errors Init logged, then focuses the inner grid and
        /// marks rows whose IDs are in SelectedIDs.
        /// </summary>
        private void FormStockUnits_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            dataTreeGridView1.treeGridView1.Select();
            // SelectedIDs comes from the dialog constructor; for example "4,9" marks the rows
            // whose ID field holds 4 and 9.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs),
                                                    dataTreeGridView1, MyStockUnits.IDFieldName);
        }


        /// <summary>
        /// Persists state on every close and then raises GetStockUnitsID, which carries both
        /// SelectedIDs and OKClicked.
        /// </summary>
        private void FormStockUnits_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the MDI view saves its filter; a dialog's filter comes from its caller each
            // time, so only its sort is stored.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting(
                                           "CurrentFilter", 
                                           this.Name + "/" + DBName, 
                                           FilterXML, 
                                           MyDORVOTRO_Interface
                                          );
                MyVELVETRO_Tools.SetSetting(
                                           "CurrentSort", 
                                           this.Name + "/" + DBName, 
                                           SORT_String, 
                                           MyDORVOTRO_Interface
                                          );
            }
            else
            {
                MyVELVETRO_Tools.SetSetting(
                                           "CurrentSort", 
                                           this.Name + "/Selection" + DBName, 
                                           SORT_String, 
                                           MyDORVOTRO_Interface
                                          );
            }

            // Grid style and form options are saved in both modes.
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            OnGetStockUnitsID(new GetStockUnitsIDEventArgs(SelectedIDs, OKClicked));
        }


        /// <summary>
        /// The grid builds the filter XML; this converts it to WHERE text, reloads, and hands the
        /// new table back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Cancels the grid's own insert and opens the update dialog in add mode (action 0)
        /// instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        
        /// <summary>
        /// The grid asks for fresh data; the reload uses the current Filter and SORT_String.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Called once per row being deleted; each call deletes one database record by the row's ID
        /// and advances the progress bar.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            // Progress starts only on the call flagged as the first, sized to the number of rows
            // being deleted; AfterEndDelete finishes it.
            if (e.IsProgressStart)
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // The ID is read from SourceDataTable at e.RowIndex, so the row index must refer to
            // the source table.
            if (MyStockUnits.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyStockUnits.IDFieldName].ToString()), ActiveDatabase) == false)
            {
                // On failure progress is finished and the grid is told to cancel, then the logged
                // error is shown.
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
            }

            MyDORVOTRO_Interface.Progress(-1);
        }


        /// <summary>
        /// Cancels the grid's own editing and opens the update dialog in edit mode (action 1) for
        /// the current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }


        /// <summary>
        /// Collects the IDs of all selected rows into SelectedIDs, refuses an empty selection, then
        /// closes with DialogResult.OK.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Clearing first means a failed choice leaves SelectedIDs empty instead of holding the
            // preselection.
            SelectedIDs = "";

            int[] Indexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (Indexes != null && Indexes.Length > 0)
            {
                for (int i = 0; i < Indexes.Length; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs += ",";
                    // Builds the comma list; rows with IDs 4 and 9 give "4,9".
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[Indexes[i]][MyStockUnits.IDFieldName];
                    // Overwritten on each pass, so with IDs 4 and 9 SelectedID ends as 9.
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[Indexes[i]][MyStockUnits.IDFieldName].ToString());
                }
            }

            // With nothing selected the grid shows its required-value alarm and the form stays
            // open.
            if (Indexes == null || Indexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // Must be set before Close, because FormClosing reads it when raising GetStockUnitsID.
            OKClicked = true;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }


        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Opens FormStockUnitsUpdate modally; action 0 adds, 1 edits the current row, 2 returns at
        /// once. On OK the edited record is pulled from the view into the grid and the cursor is
        /// put back on it.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2)
                return; //Copy Action

            // Column and row are captured before the dialog so the cursor can return to the same
            // column afterward.
            int CurrentColIndex = dataTreeGridView1.GetGridViewColIndex();
            int CurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            // Edit mode reads the ID from SourceDataTable at the grid's current row; add mode
            // keeps 0 and lets the dialog assign one.
            if (pUpdateAction > 0)
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyStockUnits.IDFieldName].ToString());

            FormStockUnitsUpdate Frm = new FormStockUnitsUpdate(pUpdateAction,
                                                                ID,
                                                                ActiveDatabase,
                                                                MyDORVOTRO_Interface);
            // Owner is set so the dialog stays above this form.
            Frm.Owner = this;
            

            if (Frm.ShowDialog() == DialogResult.OK)
            {
                ID = Frm.ID;

                // A new record first gets a stub row holding only its ID, so the sync below has a
                // row to fill.
                if (pUpdateAction == 0)
                {
                    DataRow dr = dataTreeGridView1.SourceDataTable.NewRow();
                    dr[MyStockUnits.IDFieldName] = Frm.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(dr);
                }

                // Copies the record's current view values into the grid's row with that ID.
                MyStockUnits.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyStockUnits.ViewName, MyStockUnits.IDFieldName, ID);
                // The row is located by ID because sorting may place the record anywhere in the
                // grid.
                CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyStockUnits.IDFieldName, ID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(CurrentColIndex, CurrentRowIndex);
                dataTreeGridView1.Focus();
            }
        }


        /// <summary>
        /// This and the menu and toolbar handlers below only forward to the matching grid command;
        /// menu and button for one command call the same method.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }


        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }


        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }


        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }


        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }


        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }


        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }


        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }


        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }


        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }


        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }


        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }


        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }


        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }


        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }


        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }


        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }


        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }


        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }


        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }


        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }


        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }


        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }


        /// <summary>
        /// Runs after the import dialog: reads the file, writes the rows to the database, reloads
        /// the written records into the grid and shows a results window.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // The table first holds the file's rows; ListImportData then adds per-row result
            // columns to it, and it is what the results window shows.
            DataTable ImportedResultsDataTable = new DataTable();
            ImportData DORVOTRO_Interface_ImportData = new ImportData();

            // A separate StockUnits instance, so import record state does not touch MyStockUnits.
            StockUnits ImportObject = new StockUnits();

            bool bResult = true;
            bool bResult2 = true;

            // Reads the file chosen in the grid's import dialog using the grid's import type.
            bResult = DORVOTRO_Interface_ImportData.ImportDataTable(
                                                                  MyDORVOTRO_Interface, 
                                                                  ref ImportedResultsDataTable, 
                                                                  dataTreeGridView1.ImportType,
                                                                  dataTreeGridView1.ImportFilePathAndName, 
                                                                  "", 
                                                                  true
                                                                );

            // Rows are imported only if the file was read.
            if (bResult)
                bResult2 = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
            
            Cursor.Current = Cursors.Default;

            // A failed file read stops here with the import's own message, a failed column check
            // with its errors. A failed row import still goes on to sync the grid and show the
            // results window.
            if (bResult == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1,
                                                "Import error!",
                                                DORVOTRO_Interface_ImportData.ErrorDescription,
                                                MyDORVOTRO_Tools.ErrorCommand, 0, 
                                                "ImportData", "", "Import", "VELVETRO");
                return;
            }
            else
            {
                if (bResult2 == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }
            }

            // Reloads the imported records by ID: ConcatenateIDs joins the ID column of the result
            // table into a comma list, given the OA_ImportSucceeded column and "0" as its
            // criteria, giving a filter such as ID IN(5,6).
            DataTable TmpDT = ImportObject.GetDataTable(ActiveDatabase,
                                                        0,
                                                        ImportObject.IDFieldName + " IN(" +
                                                            MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable,
                                                                                           ImportObject.IDFieldName, 
                                                                                           "OA_ImportSucceeded", 
                                                                                           "0", 
                                                                                           ",") + 
                                                        ")", 
                                                        "",
                                                        0
                                                       );

            // The results window opens only when the grid sync succeeds; it gets the result table
            // with the per-row error columns.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TmpDT, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                FormFormImportResult frm = new FormFormImportResult(
                                                                     ImportedResultsDataTable,
                                                                     MyDORVOTRO_Interface, 
                                                                     this.dataTreeGridView1,
                                                                     MyStockUnits.IDFieldName,
                                                                     e.InsertImportedRecords,
                                                                     ColumnNamesForImport,
                                                                     ""
                                                                    );
                // Owned by the parent form and shown non-modally, so it can stay open while the
                // grid is used.
                frm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                frm.Show();

                // Moves to the first reloaded record; with no reloaded rows Rows[0] throws and the
                // empty catch leaves the current row as it is.
                try
                {
                    dataTreeGridView1.CurrentRowIndex =
                                                MyVELVETRO_Tools.FindInDataGridView(
                                                                                   dataTreeGridView1.treeGridView1,
                                                                                   ImportObject.IDFieldName, 
                                                                                   TmpDT.Rows[0][ImportObject.IDFieldName].ToString(),
                                                                                   -1, 
                                                                                   true, 
                                                                                   false
                                                                                  );
                }
                catch { }
            }
        }


        /// <summary>
        /// Writes each imported row as one record and records per-row success, ID and error in
        /// added columns; it returns false only when the column check fails, and row failures stay
        /// in the table.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, StockUnits ImportObject)
        {
            // Renames translated column headers back to internal names, so a file exported in
            // another language still matches "Unit" and "Comment".
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);

            // The ID column must exist even when inserting, since fillPropertiesFromImportRow
            // reads it for every row.
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
                return false;

            // An empty file counts as success and gets no result columns.
            int RowsCount = ImportedDataTable.Rows.Count;
            if (RowsCount == 0)
                return true;

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool Result = true;

            int i = 0;

            // Result columns are added after the check, so they are never taken for data columns.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            // Each row starts as failed and becomes succeeded only after the record is saved.
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;
                
                MyDORVOTRO_Interface.Progress(i);
                i += 1;

                // Short-circuits: load or create the record, copy the columns, then save; a
                // failure skips the later steps.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject)
                    && fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject)
                    && ImportObject.Update())
                {
                    // The saved ID is written back so the reload after import can find the record,
                    // including new ones.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the last logged error is kept for the row.
                    int ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);
                        // The error table is cleared after each failed row, because
                        // fillPropertiesFromImportRow fails whenever any error is still logged.
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyDORVOTRO_Interface.ProgressFinish();

            return Result;
        }


        /// <summary>
        /// Prepares ImportObject for one row: a new record when inserting, otherwise the existing
        /// record whose ID is in the row; returns false when that fails.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, StockUnits ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                    return false;
            }
            else
            {
                // In update mode the row's ID must match an existing record; GetIntValue turns the
                // cell text into the ID.
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                    return false;
            }

            return true;
        }

        
        /// <summary>
        /// Rejects an imported table that lacks the ID column, logging error 51003 with the column
        /// name; other columns are optional and filled only if present.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, StockUnits ImportObject)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName,
                                            "", ErrorTypeENUM.ErrorType_Error,
                                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns",
                                            "JaldaDor", 0);
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Dialog-only keys: Escape closes and Enter acts as Choose. KeyPreview on the form lets
        /// this run before the focused control.
        /// </summary>
        private void FormStockUnits_KeyDown(object sender, KeyEventArgs e)
        {
            // An MDI child leaves keys to the grid and the host.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                this.Close();
            // Enter chooses only when the Choose button is shown, so a dialog without it cannot
            // return a selection this way.
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }


        /// <summary>
        /// Keeps the grid's sort so RefreshGrid and CopyToClipboard use it and FormClosing saves
        /// it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }


        /// <summary>
        /// Only a newly created style is saved at once; other style changes are saved at close.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
                dataTreeGridView1.SaveGridStyle();
        }


        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }


        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }


        /// <summary>
        /// Menu item and toolbar button both call this, so both open the same grid options dialog.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

                        
        /// <summary>
        /// Handles a value returned by an extra grid button: "-1" asks for a full refresh, anything
        /// else is a comma list of IDs whose records are reloaded and merged into the grid.
        /// </summary>
        void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // The refresh is marshalled onto the grid's thread through Invoke when the event comes
            // from another thread.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired) dataTreeGridView1.Invoke(new MethodInvoker(delegate { dataTreeGridView1.RefreshGrid(); }));
                return;
            }

            StockUnits ForSyncronization = new StockUnits();

            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            // Loads only the returned records; a value of "3,7" gives the filter ID IN (3,7) on
            // the ID field.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")");
                        
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName))
                return;

            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });

            if (ReturnValues.Length == 0)
                return;

            // The sync runs through Invoke on the grid's thread, because it changes the grid's
            // source table.
            if (dataTreeGridView1.InvokeRequired) dataTreeGridView1.Invoke(new MethodInvoker(delegate
            {
                System.Data.DataTable ds = dataTreeGridView1.SourceDataTable;
                for (int ii = 0; ii < ReturnValues.Length; ii++)
                {
                    // Each returned ID is merged on its own, replacing or adding that one row in
                    // the grid's source.
                    MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref ds, ForSyncronization.IDFieldName, ReturnValues[ii]);
                }
                dataTreeGridView1.Refresh();
            }));
        }


        /// <summary>
        /// Clicking the main part of the split button opens its drop-down, same as the arrow.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }


        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }


        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }


        /// <summary>
        /// Puts the selected records on the clipboard as a DataSet, reloaded in full from the
        /// database rather than taken from the grid cells.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable TMPDataTable = new DataTable();
            // Only the selected rows' IDs are used from this table.
            TMPDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            StockUnits CopyObject = new StockUnits();

            string TmpFilter = Filter;
            // The current filter is replaced by an ID list, so the copy holds exactly the selected
            // records.
            TmpFilter = CopyObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(TMPDataTable, CopyObject.IDFieldName, true) + ")";

            DataTable ResultDataTable = new DataTable();

            // Uses SORT_String so the clipboard rows follow the grid's current sort.
            bool bResult = CopyObject.ListFillData(ActiveDatabase, ref ResultDataTable, 0, TmpFilter, SORT_String);
            if (bResult == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }

            // Stored under the "System.Data.DataSet" format name that PasteFromClipboard looks
            // for; the table is copied so the DataSet owns its own table.
            Clipboard.SetDataObject(
                                    new DataObject("System.Data.DataSet", new DataSet { Tables = { ResultDataTable.Copy() } })
                                   );
        }


        /// <summary>
        /// Reads a DataSet put on the clipboard under the "System.Data.DataSet" format and inserts
        /// its first table's rows as new records.
        /// </summary>
        private void PasteFromClipboard()
        {
            // An empty DataObject stands in when the clipboard has nothing, so the format check
            // below returns quietly.
            IDataObject idata = Clipboard.GetDataObject() ?? new DataObject();
            DataSet PastedData;

            if (idata.GetDataPresent("System.Data.DataSet"))
                PastedData = (DataSet)idata.GetData("System.Data.DataSet");
            else
                return;

            DataTable PastedDataTable = PastedData.Tables[0];

            ListPasteData(ActiveDatabase, PastedDataTable);
        }


        /// <summary>
        /// Inserts one new record per pasted row, appends each saved record to the grid, then shows
        /// every error collected over all rows at once.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int RowsCount = PastedDataTable.Rows.Count;
            if (RowsCount == 0)
                return;

            int i = 0;

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);

            StockUnits ImportObject = new StockUnits();
            

            int CurrentRowIndex = dataTreeGridView1.CurrentColumnIndex;
            // The row count before pasting is the index of the first row that will be appended.
            int RecordsCount = dataTreeGridView1.SourceDataTable.Rows.Count;

            // Same columns as the database error table; it gathers errors from every row while the
            // live table is cleared between rows.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataTable.Rows)
            {                
                MyDORVOTRO_Interface.Progress(i);
                i += 1;
                // Moving errors out before each row keeps fillPropertiesFromImportRow from failing
                // on errors logged by an earlier row.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Paste always creates new records, so pasted IDs only need to be non-empty.
                if (DetectCodeAndParent(row, true, ImportObject))
                {
                    if (fillPropertiesFromImportRow(PastedDataTable, row, ImportObject))
                    {
                        if (ImportObject.Update())
                        {
                            // A stub row with the new ID is appended and then filled from the view
                            // by the sync.
                            DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                            NewRow[ImportObject.IDFieldName] = ImportObject.ID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                            ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName,
                                                                ImportObject.IDFieldName, ImportObject.ID);
                            
                        }
                    }
                }
            }

            // Passes the pre-paste row count, so the cursor lands on the first pasted row; with 10
            // existing rows that is index 10.
            dataTreeGridView1.SetCurrentCell(CurrentRowIndex, RecordsCount);

            MyDORVOTRO_Interface.ProgressFinish();

            // The last row's errors are added, then all collected errors are put back into the
            // database error table so ShowErrorMessage reports them together.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
        }


        /// <summary>
        /// Copies Unit and Comment from a pasted or imported row into ImportObject, trimming
        /// spaces; returns false if the row has no ID or any error is logged.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, StockUnits ImportObject)
        {
            // The message counts rows from 1: the third row of the table is reported as row number
            // 3.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" +
                                                (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error,
                                                Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns",
                                                "JaldaDor", 0);
                return false;
            }

            // Missing columns leave the record's value as AddNew or Get set it, so a file with
            // only ID and Unit keeps the existing Comment on update.
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Unit") == true)
                ImportObject.Unit = row["Unit"].ToString().Trim();
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment") == true)
                ImportObject.Comment = row["Comment"].ToString().Trim();

            // Fails on any logged error, not only ones from this row, which is why both callers
            // clear the error table between rows.
            if (ActiveDatabase.ErrorsCount() > 0)
                return false;

            return true;
        }


        /// <summary>
        /// The grid's own copy and paste commands are routed to the same clipboard methods as the
        /// menu and toolbar.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, VELVETRO.BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, VELVETRO.BeforePasteArgs e)
        {
            PasteFromClipboard();
        }


        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
        }


        /// <summary>
        /// Closes the progress bar that BeforeStartDelete opened on the first deleted row.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }


        /// <summary>
        /// Releases the table, helper objects and grid after the form closes, with an optional
        /// forced collection.
        /// </summary>
        private void FormStockUnits_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyStockUnits.Dispose();
            this.dataTreeGridView1.Dispose();


            // Collection is forced only when the database setting EnableLaunchGCC is "1", the same
            // switch RefreshGrid uses.
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }
        
    }
}
