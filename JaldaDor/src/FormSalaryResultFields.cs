/*
 * Lists salary result field records in a tree grid, lets the user add, edit and delete them, and
 * in selection mode hands back the IDs the user picks. A constructor stores the database and the
 * connection that fits its edition, builds the controls and runs Init. Init loads the filter and
 * sort, fills the shared DataTable through the SalaryResultFields business object and binds it to
 * the grid. Grid events then drive the work: insert and update are cancelled in the grid and go to
 * an update dialog, delete is confirmed and carried out through the business object, and filter or
 * refresh requests reload the table. On closing, filter, sort, grid style and form options are
 * saved and GetSalaryResultFieldsID reports the selected IDs and whether Choose closed the form.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;
using GalmeBex;

namespace JaldaDor
{
    /// <summary>
    /// Signature of the event the form raises from FormClosing.
    /// </summary>
    public delegate void GetSalaryResultFieldsIDEventHandler(object sender, GetSalaryResultFieldsIDEventArgs e);

    /// <summary>
    /// Carries a comma-separated ID list and a flag that is true only when the Choose button closed
    /// the form.
    /// </summary>
    public class GetSalaryResultFieldsIDEventArgs : EventArgs
    {
        /// <summary>
        /// Either the list built by buttonOK_Click or, if Choose was never used, the pSelectedIDs
        /// value the caller passed in.
        /// </summary>
        public string pSelectedIDs;
        public bool pOKClicked;

        public GetSalaryResultFieldsIDEventArgs(string cSelectedIDs, bool cOKClicked)
        {
            pSelectedIDs = cSelectedIDs;
            pOKClicked = cOKClicked;
        }
    }

    public partial class FormSalaryResultFields : Form, TranslateMDI
    {
        /// <summary>
        /// Raised once per close from FormClosing, for every way of closing, with this form as
        /// sender.
        /// </summary>
        public event GetSalaryResultFieldsIDEventHandler GetSalaryResultFieldsID;

        /// <summary>
        /// With no subscriber the delegate is null and nothing is raised.
        /// </summary>
        protected virtual void OnGetSalaryResultFieldsID(GetSalaryResultFieldsIDEventArgs e)
        {
            if (GetSalaryResultFieldsID!= null)
                GetSalaryResultFieldsID(this, e);
        }

        /// <summary>
        /// Passed unchanged to the grid's SetDataSourse together with the tool strips and the Tools
        /// menu.
        /// </summary>
        String TaskMenuGUID = "32EA04F0-04B8-43CA-9A88-328F6DAC5BD1";
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools=new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Business object that loads the list, syncs single records, deletes, and names the view
        /// and the ID column used throughout.
        /// </summary>
        OA_BusinessObject.SalaryResultFields MySalaryResultFields = new OA_BusinessObject.SalaryResultFields();

        DataBase ActiveDatabase;
        String DBName;
        System.Resources.ResourceManager LocRM;

        DataTable DataTable = new DataTable();

        /// <summary>
        /// Copied from the database in the constructor; it decides which of the two connection
        /// fields gets a value, so the other one stays null.
        /// </summary>
        Boolean isDBCompactEdition;

        DORVOTRO_Interface MyDORVOTRO_Interface;
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;

        /// <summary>
        /// Column list handed to the grid for its import feature.
        /// </summary>
        String ColumnNamesForImport = "OA_SalaryResultFieldsID,Name,Declaration";
        Boolean ShowChooseButton = true;

        /// <summary>
        /// Decides the layout in Init, which settings keys filter and sort are read from and saved
        /// under, and whether KeyDown reacts at all.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// FilterXML holds the filter definition; Filter holds the WHERE text derived from it by
        /// GetWHERE_From_FilterXML and is what queries use.
        /// </summary>
        String FilterXML = "";
        String SORT_String = "";
        String Filter = "";   

        /// <summary>
        /// After Choose, SelectedID holds the ID of the last selected row and SelectedIDs all of
        /// them, comma-separated.
        /// </summary>
        public int SelectedID;
        public String SelectedIDs = "";
        /// <summary>
        /// Set only in buttonOK_Click, so the closing event reports false for Close, Escape or the
        /// window's own close.
        /// </summary>
        Boolean OKClicked = false;

        
        /// <summary>
        /// Leaves SelectedIDs, Filter and SORT_String empty and ShowChooseButton true. A call with
        /// only these three arguments binds here, since C# prefers the overload that omits no
        /// optional parameters.
        /// </summary>
        public FormSalaryResultFields(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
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

            // Must run before Init, which moves, resizes and hides the designer controls.
            InitializeComponent();

            try
            {
                Init();
            }
            catch (Exception exc)
            {
                // Init failures are logged in the database's error list instead of thrown, so the
                // form is still created, possibly with an unbound grid.
                ActiveDatabase.ErrorAdd(-1, "Error!", exc.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// In selection mode pFilter_String is treated as filter XML (see Init) and pSORT_String,
        /// when not empty, overrides the saved sort.
        /// </summary>
        public FormSalaryResultFields(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, String pSelectedIDs = "", String pFilter_String = "", String pSORT_String = "", Boolean pShowChooseButton = true)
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
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            if (this.Owner == null)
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
            catch (Exception exc)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", exc.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Lays out the form for its mode, loads filter and sort, fills the table and binds the
        /// grid.
        /// </summary>
        void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI children take the whole client area with the grid docked to fill, and hide
                // Choose and Close.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible =false;
                buttonClose.Visible = false;

                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // DoEvents lets the wait cursor appear before the slow load starts.
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();
                this.MinimizeBox = false;

                // ToolStripOptions
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible
                    = true;

                // AutoSize is switched off before the strips are placed side by side, so the
                // widths used for the positions stay fixed.
                toolStripAction.AutoSize = false;
                toolStripTools.AutoSize = false;
                toolStripMiscellaneous.AutoSize = false;

                // Strips run left to right: Tools starts where Action ends and Miscellaneous where
                // Tools ends; with the designer widths 156 and 322 that gives X of 156 and 478.
                toolStripTools.Location = new System.Drawing.Point(
                    this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(
                    toolStripTools.Location.X + this.toolStripTools.Width, 0);

                // The grid starts just under the Action strip: Y 1 plus height 25 gives 26.
                dataTreeGridView1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);

                // Without the Choose button the grid also takes the button row: 386 - 1 - 25 + 24
                // - 2 = 382, against 386 - 1 - 25 - 2 = 358 when the buttons are shown.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            // Set button operative possibility
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableCopy = true;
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

            // Keys differ by mode: Name/DBName for MDI children and Name/Selection plus DBName for
            // selection, so the two modes keep separate sorts and only MDI mode keeps a filter.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                // In MDI mode the saved filter always replaces any constructor filter.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // Selection mode never reads a saved filter; the caller's string is the XML, and
                // the saved sort is used only when the caller passed no sort.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
                }
            }

            // On a failed load the error is shown but binding still goes ahead with whatever the
            // table holds.
            if (!MySalaryResultFields.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Hands the grid the table, view name, form name, current filter XML and sort, plus
            // the Tools and Miscellaneous strips and the Tools menu item.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MySalaryResultFields.ViewName,
                this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Translation sets LocRM, which BeforeDelete needs for its message and error call.
            TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = false;
            }
            // Runs at the end whatever the load result was, so errors logged during Init are shown
            // here.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Drops the current table and reloads it by ref with the current Filter; callers then
        /// return the new table to the grid through the event args.
        /// </summary>
        void RefreshGrid()
        {
            DataTable = null;
            // A forced collection runs only when the database setting is exactly "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MySalaryResultFields.ListRefresh(ref DataTable, Filter, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }      

        /// <summary>
        /// Restores saved form options, shows pending errors, focuses the inner grid and reselects
        /// the rows whose IDs are in SelectedIDs, so an earlier choice shows as marked.
        /// </summary>
        private void FormSalaryResultFields_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.treeGridView1.Select();

            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MySalaryResultFields.IDFieldName);
        }

        /// <summary>
        /// Runs before FormClosed disposes the grid, which SaveGridStyle still needs.
        /// </summary>
        private void FormSalaryResultFields_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode saves filter and sort; selection mode saves only the sort, under its
                // own key.
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            // Raised last, after all settings are saved.
            OnGetSalaryResultFieldsID(new GetSalaryResultFieldsIDEventArgs(SelectedIDs, OKClicked));
        }
        
        /// <summary>
        /// The grid supplies new filter XML; the form derives the WHERE text, reloads and gives the
        /// new table back through e.pDatatable. The XML is kept so FormClosing can save it in MDI
        /// mode.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// The grid's own insert is cancelled and the update dialog is used instead; e.AddChild is
        /// passed on.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Insert, e.AddChild);
        }


        /// <summary>
        /// Lets the grid get a table freshly loaded with the current Filter.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Progress is started, sized by the number of rows to delete, only when the grid marks
        /// this as the start; Progress(-1) is called on every call.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            MyDORVOTRO_Interface.Progress(-1);
        }
        
        /// <summary>
        /// In-grid editing is cancelled and the update dialog is opened for the current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;

            CallFormUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, false);
        }

        /// <summary>
        /// Builds the ID list in the order GetSelectedRowIndexes returns: rows with IDs 4 and 9
        /// give "4,9" and SelectedID 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first, so with nothing selected SelectedIDs stays empty even though the form
            // stays open.
            SelectedIDs = "";

            int [] SelectedRowIndexes= dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRowIndexes != null && SelectedRowIndexes.Length >0)
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }

                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MySalaryResultFields.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MySalaryResultFields.IDFieldName].ToString());
                }
            }

            // With no selection the grid's alarm is raised and the form does not close.
            if (SelectedRowIndexes==null || SelectedRowIndexes.Length ==0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Set before Close so the event raised in FormClosing carries true.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closes without touching SelectedIDs, so the event carries the caller's initial list with
        /// OKClicked false.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }



        /// <summary>
        /// Opens the update dialog for an action code and on OK brings the grid row in line with
        /// the database. Code 2 returns at once; any code above 0 reads the current row's ID first,
        /// otherwise the dialog opens with ID 0.
        /// </summary>
        void CallFormUpdate(int pUpdateAction, Boolean AddChild)
        {
            if (pUpdateAction == 2)
            {
                return;
            }

            // Column and row are kept so the cursor can be put back after the dialog.
            int ColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex() ;
            int CurentID = 0;

            if (pUpdateAction > 0)
            {
                // int.Parse throws if the current row's ID column is empty or not numeric.
                CurentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MySalaryResultFields.IDFieldName].ToString());
            }

            FormSalaryResultFieldsUpdate pForm = new FormSalaryResultFieldsUpdate(pUpdateAction, CurentID
                , ActiveDatabase, MyDORVOTRO_Interface);

            // Owner is set so the dialog is owned by this form.
            pForm.Owner = this;
            if (pForm.ShowDialog() == DialogResult.OK)
            {
                // The dialog's ID is used from here on, which for an insert is the ID of the new
                // record.
                CurentID = pForm.ID;

                if (pUpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
                {
                    // The new row holds only the ID, so the sync step below can find it and fill
                    // the other columns from the view.
                    DataRow DR = dataTreeGridView1.SourceDataTable.NewRow();

                    DR[MySalaryResultFields.IDFieldName] = pForm.ID;

                    dataTreeGridView1.SourceDataTable.Rows.Add(DR);
                }

                // Synchronize CurrentRow in datatable fields for flag EDIT and NEW
                MySalaryResultFields.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                    MySalaryResultFields.ViewName, MySalaryResultFields.IDFieldName, CurentID);

                // The row is looked up by ID rather than reusing the earlier index, and the cursor
                // is placed there in the saved column.
                RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MySalaryResultFields.IDFieldName, CurentID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(ColumnIndex, RowIndex);
            }
        }

        /// <summary>
        /// Menu items forward to the grid methods; the tool strip handlers further down call the
        /// same methods.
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

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// Calls the grid's own RefreshGrid, not the form's private method of the same name.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Tool strip counterparts of the menu handlers above, forwarding to the same grid calls.
        /// </summary>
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

        

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }


//-------------------------


        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // This event is called on return from AdditionalButton click, even if there is 
            // nothing to return. Several return values are IDs written with comma separation.


                if (e.ReturnValue.Trim() == "-1")
                {
                    // "-1" means that return value is not set

                    // Tipical action for this is refresh grid 
                    if (dataTreeGridView1.InvokeRequired)
                    {
                        // "-1" means no value came back; the grid is refreshed only when the call
                        // arrives from another thread, and on the grid's thread this branch just
                        // returns.
                        dataTreeGridView1.Invoke((MethodInvoker) (() => {
                            dataTreeGridView1.RefreshGrid();
                        })); 
                   }
                    return;
                }

                // A separate business object and temporary table are used so the grid's own table
                // is not reloaded.
                OA_BusinessObject.SalaryResultFields ForSyncronization = new OA_BusinessObject.SalaryResultFields();
                DataTable TMPDataTable = new DataTable();

                // Keep only numeric IDs for the filter
                String FilterIDs = "";
                // Only numeric items go into the IN list: " 5, x,7" splits to " 5", " x", "7", of
                // which 5 and 7 parse, giving FilterIDs "5,7".
                foreach (String ReturnValue in e.ReturnValue.Split(','))
                {
                    int ReturnID;
                    if (int.TryParse(ReturnValue.Trim(), out ReturnID))
                    {
                        if (FilterIDs != "")
                        {
                            FilterIDs += ",";
                        }
                        FilterIDs += ReturnID.ToString();
                    }
                }
                // Nothing numeric came back, so there is nothing to load or sync.
                if (FilterIDs == "")
                {
                    return;
                }

                // Get single fields
                ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + FilterIDs + ")", "", 0);

                //Show message for errors
                if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
                {
                    // When ShowErrorMessage returns true, the sync is skipped.
                    return;
                }

                // Add or update nessesary fields
                String[] ReturnValues = e.ReturnValue.Split(',');
                if (ReturnValues.Length == 0)
                {
                    return;
                }


                // The sync into the grid's source table happens only inside this Invoke, on the
                // grid's thread.
                if (dataTreeGridView1.InvokeRequired)
                {

                    dataTreeGridView1.Invoke((MethodInvoker) (() => {
                        DataTable AlternateGridDataSource = dataTreeGridView1.SourceDataTable;


                        // Each returned item is synced from TMPDataTable into the grid's source
                        // table by the ID column.
                        for (int k = 0; k < ReturnValues.Length; k++)
                        {
                            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref AlternateGridDataSource, ForSyncronization.IDFieldName, ReturnValues[k]);
                        }
                        // Repaints the grid so the synced values show.
                        dataTreeGridView1.Refresh();
                    }));
                }

            
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
           
                // The grid's own delete is cancelled and done here; each call handles the first
                // index in e.RowsForDelete.
                e.Cancel = true;
               
                // Only Cancel aborts; any other result goes on with the delete.
                if (MyVELVETRO_Tools.ShowMessageBox(
                    MyDORVOTRO_Interface,
                    MyVELVETRO_Tools.TranslateString("Attention!", LocRM, "", ""),
                    MyVELVETRO_Tools.TranslateString("This action will delete all datas in specified field from Sallary Result table !", LocRM, "", ""),
                    "JaldaDor",
                    "",
                    System.Windows.Forms.MessageBoxButtons.OKCancel,
                    System.Windows.Forms.MessageBoxIcon.Asterisk,
                    System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                // Delete uses the ID of the first row to delete; on failure the database's error
                // list is shown.
                if (!MySalaryResultFields.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[0]][MySalaryResultFields.IDFieldName].ToString()), ActiveDatabase, true))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                }

                dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[0]].Delete();
                // AcceptChanges removes the deleted row from the table instead of keeping it in
                // Deleted state.
                dataTreeGridView1.SourceDataTable.AcceptChanges();

                return;

    }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress started in BeforeStartDelete.
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// Works for keys pressed on any control because the designer sets KeyPreview.
        /// </summary>
        private void FormSalaryResultFields_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            // Escape and Enter act only when DetectFocusOnFormControll returns true.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // buttonOK_Click ignores its arguments, so passing nulls is enough; Enter does
                // nothing when the Choose button is hidden.
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Runs after FormClosing has saved everything, then releases the tools, the business
        /// object and the grid.
        /// </summary>
        private void FormSalaryResultFields_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MySalaryResultFields.Dispose();
            dataTreeGridView1.Dispose();

            // Same "1" setting as in RefreshGrid decides the forced collection.
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
}
}
