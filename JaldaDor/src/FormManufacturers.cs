/*
 * Shows the manufacturer list in a VELVETRO DataTreeGridView, either as an MDI child or as a
 * selection dialog, and turns grid events into Manufacturers calls. The constructors keep the
 * connection that matches the database edition, then Init loads the filter and sort (from saved
 * settings or from constructor arguments), fills the shared DataTable through
 * Manufacturers.ListFillData and binds it to the grid together with the toolstrips and the Tools
 * menu. Grid events send inserts and updates to a FormManufacturersUpdate dialog, send deletes and
 * imports to Manufacturers objects, and pass reloaded tables back to the grid. On closing, the
 * filter, sort, grid style and form options are saved, and GetManufacturersID reports SelectedIDs
 * and whether Choose was used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using GalmeBex;
using OA_BusinessObject;
using VELVETRO;
using OA_InterfaceOptions;

namespace JaldaDor
{
    /// <summary>
    /// Signature of the event that hands the selected ID list and the OK flag to whoever opened the
    /// form.
    /// </summary>
    public delegate void GetManufacturersIDEventHandler(object sender, GetManufacturersIDEventArgs e);

    public partial class FormManufacturers : Form, VELVETRO.TranslateMDI
    {
        /// <summary>
        /// Raised once from FormClosing, so a subscriber learns the result whether the form was
        /// closed by Choose, Close, Escape or the window frame.
        /// </summary>
        public event GetManufacturersIDEventHandler GetManufacturersID = null;
        protected virtual void OnGetManufacturersID(GetManufacturersIDEventArgs e)
        {
            // Invoking a delegate with no subscribers would throw, so the call is skipped when
            // nobody has subscribed.
            if ((GetManufacturersID != null))
            {
                GetManufacturersID(this, e);
            }
        }

        /// <summary>
        /// Passed unchanged to the grid's SetDataSourse in Init together with the toolstrips and
        /// the menu.
        /// </summary>
        private string TaskMenuGUID = "0AF7AEF1-A731-42E0-80B3-372F09785F85"; //Task Menu GUID

        
        /// <summary>
        /// Comma-separated column list that the grid uses for import, that back-translation uses on
        /// imported headers and that the import result form receives; only the ID column is checked
        /// as mandatory.
        /// </summary>
        private string ColumnNamesForImport = "OA_ManufacturersID,Name";
        /// <summary>
        /// Filter kept in XML form; it is what the grid receives, what AfterConstructFilter
        /// replaces and what FormClosing saves in MDI mode.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text handed to the grid, updated by AfterConstructSort and written back to settings
        /// on closing.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML by GetWHERE_From_FilterXML; this form, not the XML, is
        /// passed to ListFillData and ListRefresh.
        /// </summary>
        private string Filter = "";
        /// <summary>
        /// Part of the settings keys, so each database keeps its own saved filter and sort.
        /// </summary>
        private string DBName;

        /// <summary>
        /// Helper objects created per form and disposed in FormClosed.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        Manufacturers MyManufacturers = new Manufacturers();
        
        private DataBase ActiveDatabase;

        private System.Resources.ResourceManager LocRM;

        /// <summary>
        /// Shared table that the grid is bound to; RefreshGrid replaces it by reference and the
        /// grid event handlers hand the new instance back through e.pDatatable.
        /// </summary>
        DataTable DataTable = new DataTable();

        /// <summary>
        /// Chooses which of the two connection fields below is filled; the other stays null.
        /// </summary>
        bool isDBCompactEdition;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;
        public string SelectedIDs = ""; //List of selected row IDs separated by comma.
        /// <summary>
        /// Stays false when the three-argument constructor is used, which hides Choose and Close in
        /// dialog mode and disables Enter-to-choose.
        /// </summary>
        bool ShowChooseButton;
        
        /// <summary>
        /// Decides the layout in Init, the settings keys, and whether Escape and Enter are handled
        /// in KeyDown.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// After Choose this holds the ID of the last selected row; it stays 0 when nothing was
        /// chosen.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// Set only by a successful Choose and reported through GetManufacturersID so the caller
        /// can tell a choice from a cancel.
        /// </summary>
        bool OKClicked = false;

        //===================    CREATE FORM    =================
        /// <summary>
        /// OA Form Show Mode - embedded
        /// </summary>
        /// <param name="pOAFormShowMode">Type of "supershowed" modus parameter.</param>
        /// <param name="pActiveDatabase">Active database</param>
        /// <param name="pDORVOTRO_Interface">Interface component.</param>
        public FormManufacturers
            (
                   OAFormShowModeENUM pOAFormShowMode,
                   DataBase pActiveDatabase,
                   DORVOTRO_Interface pDORVOTRO_Interface
            )
        {
            // A call with exactly three arguments binds to this constructor rather than to the
            // overload with optional parameters, because C# prefers the candidate that needs no
            // default values; SelectedIDs, Filter and SORT_String therefore start empty.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;

            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // InitializeComponent must run before Init, because Init positions and configures the
            // designer-created controls.
            InitializeComponent();
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // Any exception from Init is only recorded in the database error list, so the form
                // is still created and the queued error is shown later by the Load handler.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error,
                                         this.Name, this.Name, "", "", 0);
            }
        }

        //=================    CREATE FORM    =================
        /// <summary>
        /// Default selection constructor.
        /// </summary>
        /// <param name="pOAFormShowMode">Type of "supershowed" modus parameter.</param>
        /// <param name="pActiveDatabase">Active database</param>
        /// <param name="pDORVOTRO_Interface">Interface component.</param>
        /// 
        public FormManufacturers
            (
                   OAFormShowModeENUM pOAFormShowMode,
                   DataBase pActiveDatabase,
                   DORVOTRO_Interface pDORVOTRO_Interface,
                   string pSelectedIDs = "",
                   string pFilter_String = "",
                   string pSORT_String = "",
                   bool pShowChooseButton = true
            )
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;

            ActiveDatabase = pActiveDatabase;
            // The ID list is applied in the Load handler to preselect matching grid rows.
            SelectedIDs = pSelectedIDs;
            // In dialog mode this value is treated as filter XML; Init converts it to WHERE text.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;


            InitializeComponent();
            // ShowInTaskbar follows whether an owner is already set at this point in construction.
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
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error,
                                        this.Name, this.Name, "", "", 0);
            }
        }


        //=================    INIT    =================
        /// <summary>
        /// Activate user interface controls
        /// </summary>
        /// 
        private void Init()
        {
			// MDI child path: the grid fills the whole client area and the dialog buttons are
			// hidden, since the form is not used to pick records.
			if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
			else
            {
                // A dialog sets the wait cursor application-wide, and DoEvents lets it appear
                // before the slow data load that follows.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;

                // The designer creates all three toolstrips hidden; the dialog shows them, and
                // with AutoSize off each keeps its designer width so they can be placed in a row.
                toolStripAction.Visible =
                toolStripTools.Visible =
                toolStripMiscellaneous.Visible = true;

                toolStripAction.AutoSize =
                toolStripTools.AutoSize =
                toolStripMiscellaneous.AutoSize = false;

                // Places the strips side by side at the top: with the designer widths Tools starts
                // at X 156 (0 + 156) and Miscellaneous at X 478 (156 + 322).
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without the buttons the grid also takes their strip. With the designer
                    // values (buttons at Y 389 and 24 high, action strip at Y 0 and 25 high) the
                    // height is 389 - 0 - 25 + 24 - 2 = 386.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height) - 2;
                }
                else
                {
                    // With the buttons shown the grid ends 2 pixels above them: 389 - 0 - 25 - 2 =
                    // 362 with the designer values.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height) - 2;
                }
            }

            // Every grid feature is switched on in both modes; only layout and visibility depend
            // on the show mode.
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

			if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);

                // MDI mode restores the last filter saved under the key form name + "/" + database
                // name, for example "FormManufacturers/Stock", the same key FormClosing writes.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", 
                                                        this.Name + "/" + DBName,
                                                        "",
                                                        MyDORVOTRO_Interface,
                                                        true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", 
                                                          this.Name + "/" + DBName, 
                                                          "",
                                                          MyDORVOTRO_Interface,
                                                          true);
            }
            else
            {
                // In dialog mode the caller's filter argument is kept as the XML form, and its
                // WHERE text is derived from it.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // A sort given by the caller wins; only an empty sort is loaded from the selection
                // key, which has no slash, for example "FormManufacturers/SelectionStock", so it
                // stays separate from the MDI key.
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", 
                                                                this.Name + "/Selection" + DBName,
                                                                "", 
                                                                MyDORVOTRO_Interface,
                                                                true);
                }
            }

            // Loads the list with the WHERE filter into the shared table; on failure the queued
            // errors are shown and binding continues with whatever the table holds.
            if (!MyManufacturers.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(
                                                    MyDORVOTRO_Interface, 
                                                    ActiveDatabase,
                                                    System.Reflection.Assembly.GetExecutingAssembly().FullName,
                                                    true
                                              );
            }

            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the loaded table, with the filter XML and sort, to the grid and hands over the
            // toolstrips and the Tools menu item together with the task menu GUID.
            dataTreeGridView1.SetDataSourse(DataTable, 
                                            ActiveDatabase,
                                            null,
                                            MyManufacturers.ViewName, 
                                            this.Name,
                                            MyDORVOTRO_Interface, 
                                            FilterXML,
                                            SORT_String,
                                            toolStripTools, 
                                            toolStripMiscellaneous, 
                                            toolsToolStripMenuItem, 
                                            TaskMenuGUID);
            // Must run before any delete, because the delete error path reads LocRM.BaseName,
            // which is set here.
            TranslateMDIForm();

			if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Reports any errors queued during loading once the wait cursor has been cleared.
            MyVELVETRO_Tools.ShowErrorMessage(
                                                MyDORVOTRO_Interface,
                                                ActiveDatabase,
                                                System.Reflection.Assembly.GetExecutingAssembly().FullName,
                                                true
                                         );
        }

        //=================    FILL GRID    =================
        /// <summary>
        /// Grid data re-fill
        /// </summary>
        private void RefreshGrid()
        {            
            // The old table reference is dropped before the reload, so the optional GC.Collect
            // below can reclaim it; collection runs only when the database setting is exactly the
            // string "1".
            DataTable = null;

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            // Reloads by reference using the current WHERE filter; the sort argument is passed as
            // an empty string, and the caller hands the new DataTable to the grid.
            MyManufacturers.ListRefresh(ref DataTable, Filter, "");

            MyVELVETRO_Tools.ShowErrorMessage(
                                              MyDORVOTRO_Interface,
                                              ActiveDatabase,
                                              System.Reflection.Assembly.GetExecutingAssembly().FullName,
                                              true
                                       );
        }

        //=================    TRANLSATE FORM ==============
        //This is an NEW way for traslation. Here we use separate Resource all strings in form.
        //Create separate method
        public void TranslateMDIForm()
        {
            // Public because the form implements TranslateMDI; it keeps the ResourceManager
            // returned by TranslateForm in LocRM.
            LocRM = MyVELVETRO_Tools.TranslateForm(
														System.Reflection.Assembly.GetExecutingAssembly().FullName,
														this,
														MyDORVOTRO_Interface,
														null,
														false
                                                   );
        }

        //=================    LOAD FORM    =================
        private void FormManufacturers_Load(object sender, EventArgs e)
        {
            // Applies saved form options before the form is shown; SaveFormOptionsInToUI in
            // FormClosing writes them back under the same form name.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            // Shows errors queued during construction, including an exception recorded by the
            // constructor's catch block.
            if (ActiveDatabase.ErrorsCount() > 0)
            { 
                MyVELVETRO_Tools.ShowErrorMessage(
                                                    MyDORVOTRO_Interface, 
                                                    ActiveDatabase,
                                                    System.Reflection.Assembly.GetExecutingAssembly().FullName,
                                                    true
                                                );
            }
            // Puts keyboard focus on the inner grid, so arrow keys and KeyDown work at once.
            dataTreeGridView1.treeGridView1.Select();

            // Marks the rows whose IDs appear in the comma-separated SelectedIDs list passed to
            // the constructor.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyManufacturers.IDFieldName);
        }

        //=================    CLOSE FORM    ================
        private void FormManufacturers_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Filter and sort are saved under the keys Init reads from; a dialog saves only its
            // sort, since its filter comes from the caller.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            // Fires for every close; after the Close button or Escape, OKClicked is false and
            // SelectedIDs still holds the value given to the constructor.
            OnGetManufacturersID(new GetManufacturersIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// The grid supplies the new filter as XML; it is stored, converted to WHERE text and used
        /// for a reload, and the new table goes back to the grid through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {

            Cursor.Current = Cursors.WaitCursor;

            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Cancels the grid's own insert and opens the edit dialog instead; e.AddChild is passed
        /// along.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate((int)ActionTypeENUM.ActionType_Insert, e.AddChild);
        }

        /// <summary>
        /// The grid asks for fresh data; the form reloads with its current filter and returns the
        /// new table in e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs for each row being deleted. The progress bar opens only when e.IsProgressStart is
        /// set, sized by e.RowsForDelete.Length, and AfterEndDelete closes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            // e.RowIndex indexes the grid's SourceDataTable; its ID field must parse as an int, or
            // int.Parse throws.
            if (!MyManufacturers.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyManufacturers.IDFieldName].ToString()), ActiveDatabase, true))
            {
                // On failure the progress bar is closed and e.Cancel is set, so the grid stops the
                // delete, and the error is shown using the resource name LocRM got during Init.
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage
                (
                    MyDORVOTRO_Interface, ActiveDatabase,
                    LocRM.BaseName,
                    true
                );
            }

            // Progress(-1) is called after every row, deleted or not.
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Edits are done in the separate dialog; the grid's own editing is cancelled.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate((int)ActionTypeENUM.ActionType_Update, false);
        }

        //=================    OK CLICKED    =================
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Rebuilds the ID list from the current selection. For selected rows with IDs 4 and 9
            // it becomes "4,9", and SelectedID ends as 9, the last row visited.
            SelectedIDs = "";
            int[] indexes = dataTreeGridView1.GetSelectedRowIndexes();
            if ((indexes != null) && (indexes.Length > 0))
            {
                for (int i = 0; i < indexes.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[indexes[i]][MyManufacturers.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[indexes[i]][MyManufacturers.IDFieldName].ToString());
                }
            }

            // With no selection the grid shows its required-value alarm and the form stays open
            // with OKClicked still false.
            if ((indexes == null) || (indexes.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // OKClicked must be set before Close, because FormClosing reads it when it raises
            // GetManufacturersID.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        //=================    CLOSE CLICKED    =================
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        //=================   CALL UPDATE   =================
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {

            // View mode opens nothing.
            if (pUpdateAction == (int)ActionTypeENUM.ActionType_View)
            {
                return;
            }

            // Column and row are captured before the dialog so the cursor can go back to the same
            // column on the edited row.
            int col_ind = dataTreeGridView1.GetGridViewColIndex();
            int row_ind = dataTreeGridView1.GetGridViewRowIndex();
            int local_Id = 0;

            // Relies on the numeric order of ActionTypeENUM. Modes above AddNew work on an
            // existing record, so its ID is read from the current row; AddNew passes 0.
            if (pUpdateAction > (int)ActionTypeENUM.ActionType_Insert)
            {
                // CurrentRowIndex is used as a row index into SourceDataTable, and the ID cell
                // must parse as an int.
                local_Id = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyManufacturers.IDFieldName].ToString());
            }
            
            FormManufacturersUpdate fu = new FormManufacturersUpdate
                                                                     (
                                                                             pUpdateAction, 
                                                                             local_Id,
                                                                             ActiveDatabase,
                                                                             MyDORVOTRO_Interface,
                                                                             null
                                                                      );

            // Setting Owner keeps the dialog tied to this form while ShowDialog blocks.
            fu.Owner = this;
            if (fu.ShowDialog() == DialogResult.OK)
            {
                // The dialog's ID is used from here on, so an insert switches from 0 to the new
                // record's ID.
                local_Id = fu.ID;
                if (pUpdateAction == (int)ActionTypeENUM.ActionType_Insert)
                {
                    // An insert adds a row holding only the new ID to the grid table before the
                    // record is synchronized by that ID.
                    DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
                    row[MyManufacturers.IDFieldName] = fu.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);
                }

                // Loads one record by ID from the view into the grid's table, so only that row is
                // touched instead of reloading the whole list.
                MyManufacturers.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyManufacturers.ViewName, MyManufacturers.IDFieldName, local_Id);
                
                // Looks the ID up in the displayed grid, whose row order can differ from the
                // table's, then moves the cursor there in the original column.
                row_ind = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyManufacturers.IDFieldName, local_Id.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(col_ind, row_ind);

                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Menu items and toolbar buttons call the same grid methods; the grid raises BeforeInsert,
        /// which this form turns into the edit dialog.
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
            // This is the grid's own RefreshGrid, not the private RefreshGrid of this form.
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

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // Both import entry points pass the same arguments, so the menu item and the toolbar
            // button open the same import dialog.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void FormManufacturers_KeyDown(object sender, KeyEventArgs e)
        {
			// In MDI mode the form does not act on Escape or Enter; as a dialog with KeyPreview
			// on, it sees these keys before the focused control.
			if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            // Escape closes the dialog only when DetectFocusOnFormControll agrees for this form.
            if ((e.KeyCode == Keys.Escape) &&
                (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                Close();
            }
            // Enter acts like Choose only when the Choose button is shown; the handler ignores its
            // arguments, so nulls are passed.
            if ((e.KeyCode == Keys.Return) &&
                (ShowChooseButton) &&
                (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                buttonOK_Click(null, null);
            }
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Only stored here; FormClosing writes it to settings.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // A new style is saved at once; otherwise saving waits for FormClosing.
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

        /// <summary>
        /// Shared by the menu item and the toolbar button.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // A return value of "-1" (spaces trimmed) means reload the whole grid; the reload is
            // marshalled with Invoke when the event arrives on another thread.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate { dataTreeGridView1.RefreshGrid(); }));
                }
                return;
            }

            // Otherwise the value is read as a comma-separated ID list, for example "12,15", and
            // those records are loaded into a temporary table with the filter "<ID field> IN
            // (12,15)".
            Manufacturers ForSyncronization = new Manufacturers();
            DataTable TMPDataTable = new DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0);
            
            // When ShowErrorMessage returns true the handler stops before touching the grid.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            // "12,15" splits into "12" and "15"; each is synchronized separately.
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }

            if (dataTreeGridView1.InvokeRequired)
            {
                // Runs on the grid's thread, copying each loaded record into the grid's table by
                // ID and then repainting.
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                                                            {
                                                                DataTable TMPGridDataTable = dataTreeGridView1.SourceDataTable;
                                                                for (int i = 0; i < ReturnValues.Length; i++)
                                                                {
                                                                    MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPGridDataTable, 
                                                                                                                    ForSyncronization.IDFieldName, ReturnValues[i]);
                                                                }
                                                                dataTreeGridView1.Refresh();
                                                            }
                                                         )
                                           );
            }

        }

        /// <summary>
        /// Reads the chosen file into a temporary table, writes its rows through a Manufacturers
        /// object, shows errors, then merges the imported records into the grid and opens a result
        /// window.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataTable TMPDataTable = new DataTable();
            ImportData ImportObject = new ImportData();
            Manufacturers TMPForImport = new Manufacturers(); //TMP for import

            bool ImportFinishedSuccessEX = true;
            bool ImportFinishedSuccess = true;

            // The ImportType and file path come from the grid's import dialog; ImportData fills
            // TMPDataTable.
            ImportFinishedSuccessEX = ImportObject.ImportDataTable(MyDORVOTRO_Interface, ref TMPDataTable, e.ImportType, e.ImportFilePathAndName, "", true); //Copy from Excel or CSV to TableDataset
            if (ImportFinishedSuccessEX)
            {
                // Database writes run only after the file was read; ListImportData also records
                // each row's outcome in TMPDataTable.
                ImportFinishedSuccess = ListImportData(ActiveDatabase, TMPDataTable, e.InsertImportedRecords, TMPForImport);
            }
            Cursor.Current = Cursors.Default;

            // A read failure is shown with ImportData's own description and nothing is written, so
            // the handler ends.
            if (!ImportFinishedSuccessEX)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, 
                                                    -1, 
                                                    "Import error!",
                                                    ImportObject.ErrorDescription,
                                                    MyDORVOTRO_Tools.ErrorCommand,
                                                    0,
                                                    "ImportData",
                                                    "",
                                                    "Import",
                                                    "VELVETRO"
                                                 );
                return;
            }

            if (!ImportFinishedSuccess)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,
                                                    ActiveDatabase, 
                                                    System.Reflection.Assembly.GetExecutingAssembly().FullName, 
                                                    true
                                                 );
            }

            //Show imported results 
            DataTable TMP_DataTable ;
            // Rereads the imported records from the database with an IN list that ConcatenateIDs
            // builds from the temporary table's ID and OA_ImportSucceeded columns.
            TMP_DataTable = TMPForImport.GetDataTable(ActiveDatabase, 0,
                                                        TMPForImport.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(TMPDataTable, TMPForImport.IDFieldName,"OA_ImportSucceeded","0", ",") + ")", 
                                                            "", 0);
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TMP_DataTable, ref dataTreeGridView1, TMPForImport.IDFieldName))
            { 
                //Need new FORM for import results
                FormFormImportResult ipr = new FormFormImportResult(TMPDataTable, 
                                                                    MyDORVOTRO_Interface,
                                                                    dataTreeGridView1, 
                                                                    MyManufacturers.IDFieldName, 
                                                                    e.InsertImportedRecords, 
                                                                    ColumnNamesForImport,
                                                                    ""
                                                                    );
                // The result window is owned by the parent form returned by GetParentForm and
                // shown non-modally, so the list stays usable.
                ipr.Owner = MyVELVETRO_Tools.GetParentForm(this);
                ipr.Show();
                try
                {
                    // Moves the cursor to the first reread record; with no rows Rows[0] throws and
                    // the empty catch leaves the cursor where it is.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, TMPForImport.IDFieldName, TMP_DataTable.Rows[0][TMPForImport.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }
      
        /// <summary>
        /// Writes each row of an imported table through ImportObject and marks its outcome in added
        /// result columns; header names are first translated back to field names so the lookups
        /// below find them.
        /// </summary>
        private bool ListImportData
                                (
                                    DataBase pActiveDatabase,
                                    DataTable ImportedDataTable,
                                    bool InsertImportedRecords,
                                    Manufacturers ImportObject
                                )
        {
            //Back translate columns in dataset
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);

           //Check import dataset Columns for exists of necessary colmns
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                // Without the ID column no row is processed and no result columns are added.
                return false; //Exit function import not allowed without this columns in ImportedResultsDataTable
            }

            //Set progresss bar start value
            int RowCountInDataSet = ImportedDataTable.Rows.Count;
            // An empty table returns before the progress bar opens and before the result columns
            // are added.
            if (RowCountInDataSet == 0) //nothing to import.
            {
                return true;
            }

            // The progress bar size is the row count and each row advances it by one, starting
            // from 0.
            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            //Verify working success
            bool ImportSuccess = true;
            int InternalProgress = 0;

            //Add additional columns for saving import result
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            // These columns carry each row's error code, text and resource name into the import
            // result form.
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Each row starts as failed and is switched to true only after a successful
                // Update.
                row["OA_ImportSucceeded"] = false;
                
                //Set progresss bar
                MyDORVOTRO_Interface.Progress(InternalProgress);
                InternalProgress++;

                // The && chain stops at the first failure: create or fetch the record, copy the
                // row's values, then save.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                    fillPropertiesFromImportRow(row, ImportObject) &&
                    ImportObject.Update()
                   )
                {
                    // Writes the saved record's ID back into the row, so an inserted record's new
                    // ID shows in the result table.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the most recent error is copied into the row.
                    int ErrorRow = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorRow > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorRow);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorRow);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorRow);

                        // The error list is cleared after each failed row, because
                        // fillPropertiesFromImportRow fails whenever ErrorsCount is above zero and
                        // would otherwise reject every later row.
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            
            //Hide progress bar
            MyDORVOTRO_Interface.ProgressFinish();
            return ImportSuccess;

        }

        /// <summary>
        /// Prepares ImportObject for one row: insert mode starts a new record with AddNew, update
        /// mode loads the record whose ID is in the row.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, 
                                            bool InsertImportedRecords,
                                            Manufacturers ImportObject
                                        )
        {
            //For import
            if (InsertImportedRecords) //Inserts is defined import
            {
                // In insert mode the row's ID value is not used to load anything.
                if (!ImportObject.AddNew(ActiveDatabase))
                {
                    return false;
                }
            }
            else if (!ImportObject.Get(
                                        MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()),
                                        ActiveDatabase,
                                        true
                                      )
                   )
            {
                // When no record can be loaded for the row's ID, the row fails.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the ID column is required; when it is missing, error 51003 is recorded with that
        /// column name and the import stops.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, 
                                                    bool InsertImportedRecords, 
                                                    Manufacturers ImportObject
                                                )
        {
            //Only ID is mandatory
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
                {
                    ActiveDatabase.ErrorAdd(51003,
                                            "",
                                            "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName,
                                            "",
                                            ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            this.GetType().Name,
                                            "CheckImportDataTableColumns",
                                            "JaldaDor",
                                            0
                                            );
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the row's values into ImportObject. An empty ID fails the row even in insert
        /// mode, with a 1-based row number in the message: the first row, index 0, is reported as
        /// row 1.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, Manufacturers ImportObject)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0,
                                        "",
                                        "[" + ImportObject.IDFieldName + "] " + "<T>Field value required!</T> " + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]",
                                        "",
                                        ErrorTypeENUM.ErrorType_Error,
                                        System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name,
                                        "CheckImportDataSetColumns",
                                        "JaldaDor",
                                        0
                                        );
                return false;
            }

            // Name is optional: when the column is missing, the object keeps its current Name;
            // when present, the value is trimmed.
            if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Name"))
            {
                ImportObject.Name = row["Name"].ToString().Trim();
            }
            
            // Any error already in the list fails the row, which is why ListImportData clears the
            // list after each failure.
            if(ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        /// <summary>
        /// Closes the progress bar that BeforeStartDelete opened, whether or not every row was
        /// deleted.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void FormManufacturers_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the helpers, the Manufacturers object and the grid after closing;
            // FormClosing has already saved settings and raised the result event.
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyManufacturers.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
