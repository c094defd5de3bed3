/*
 * Shows the person records of the active database in a grid, either as an MDI child for browsing
 * and editing or as a selection dialog that hands back chosen IDs. The constructors store the
 * database and show mode, then Init loads the saved filter and sort, fills the shared DataTable
 * through a Person object and passes it to dataTreeGridView1. Grid events route insert, update,
 * delete, filter, sort, refresh, export, import, attachments and record-log restore back into this
 * form, which keeps Filter, FilterXML and SORT_String current. Import and export work on six
 * related tables: persons plus bank accounts, addresses, phones, legal identifiers and employment
 * history. On closing, the settings are saved and GetPersonID passes the selection to subscribers.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Reflection;
using System.Resources;
using System.IO.Compression;

using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
	/// <summary>
	/// Signature of the GetPersonID event, which FormPerson_FormClosing raises once per close so a
	/// caller can collect the chosen person IDs.
	/// </summary>
	public delegate void GetPersonIDEventHandler(object selder, GetPersonIDEventArgs e);
    /// <summary>
    /// Payload of GetPersonID: the selection string and whether the form was closed through the
    /// Choose button rather than in any other way.
    /// </summary>
    public class GetPersonIDEventArgs : EventArgs
    {
        /// <summary>
        /// Comma-separated person IDs, built by buttonOK_Click (for example "5,9"), or the
        /// preselection passed to the constructor if Choose was never used.
        /// </summary>
        public string IDs;
        /// <summary>
        /// True only after buttonOK_Click accepted a non-empty selection; closing by the Close
        /// button, Escape or the window frame leaves it false.
        /// </summary>
        public bool OKClicked;

        public GetPersonIDEventArgs(string pIDs, bool pOKClicked)
        {
            IDs = pIDs;
            OKClicked = pOKClicked;
        }
    }

	/// <summary>
	/// Description of FormPerson.
	/// </summary>
	public partial class FormPerson : Form, TranslateMDI
	{
        /// <summary>
        /// Database name, used as part of the keys under which filter and sort settings are stored
        /// and read back.
        /// </summary>
        private string DBName;
        private DataBase ActiveDatabase;
        private ResourceManager LocRM;
        /// <summary>
        /// Chooses which of the two connection fields is filled; only one of DBConnection and
        /// DBCeConnection is set by each constructor.
        /// </summary>
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyORIS_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection = null;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection = null;
        /// <summary>
        /// Controls whether the Choose and Close buttons are shown in dialog mode, and whether
        /// Return can trigger a choice in FormPerson_KeyDown.
        /// </summary>
        private bool ShowChooseButton;
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// ID of the last row processed in buttonOK_Click; with several rows selected it holds only
        /// the last one, while SelectedIDs holds all of them.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Set by buttonOK_Click and reported to subscribers through GetPersonIDEventArgs when the
        /// form closes.
        /// </summary>
        bool OKClicked = false;

        // This is used to provide GUID of ORISTasks menu item which shows this form
        //  This way shortcut keys [ctrl]+[P],[ctrl]+[F],[ctrl]+[T],[ctrl]+[T],[F10] can properly
        //  work. These shortcuts are created when this form is loaded from design of ORISTasks     
        private string TaskMenuGUID = "285c12b4-818a-4e9f-b592-c08f99318749";

        // This define number of columns for import, and presence of this columns are checked at time of import
        // Strings are actually list of names of columns, because at time of exporting we have to replace this
        //  default names for apropriate translated names
        private string[] ColumnNamesForImport = new string[] { "OA_DebitorCreditorID,Identity number,Name,IsPerson,Birth day,Clock number,City,Country,Address,Zip,Comment,Is foreigner,VAT type,Group,Sale price type,Income tax,Accumulated pension,Income tax rate,Register parent account,Gender", 
                                                              "OA_DebitorCreditorID,OA_DebitorCreditorBankAccountsID,Bank code,Account,Comment", 
                                                              "OA_DebitorCreditorID,OA_DebitorCreditorAddressesID,Address,City,Country,Zip,Comment", 
                                                              "OA_DebitorCreditorID,OA_DebitorCreditorPhonesID,Phone,Comment",
                                                              "OA_DebitorCreditorID,OA_LegalIdentifiersID,Number,Date,Issued by,Comment",
                                                              "OA_DebitorCreditorID,OA_EmploymentHistoryID,Employment start date,Employment end date,Comment"
                                                             };
        /// <summary>
        /// Filter in the XML form the grid and settings store use; Filter is always re-derived from
        /// it with GetWHERE_From_FilterXML.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort clause passed to ListFillData and ListRefresh; it is updated by AfterConstructSort
        /// and saved on close.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML. The second constructor first receives filter XML in
        /// this field, and Init then converts it.
        /// </summary>
        private string Filter = "";
        //---------------------------
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private Person MyPerson = new Person();
        /// <summary>
        /// Shared buffer that ListFillData and ListRefresh fill by reference; refresh handlers hand
        /// it to the grid through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();

        /// <summary>
        /// Comma-separated IDs. On input, FormPerson_Load uses them to preselect grid rows; on
        /// output, buttonOK_Click rebuilds them from the chosen rows.
        /// </summary>
        public string SelectedIDs="";

        #region GetPersonID event

        public event GetPersonIDEventHandler GetPersonID;

        /// <summary>
        /// Raises GetPersonID only when a handler is attached, so a form with no subscriber closes
        /// without error.
        /// </summary>
        protected virtual void OnGetPersonID(GetPersonIDEventArgs e)
        {
            if (GetPersonID != null)
                GetPersonID(this, e);
        }

        #endregion

        /// <summary>
        /// Creates the form with no preselection, filter or sort. ShowChooseButton keeps its
        /// default false, so in dialog mode Init hides the Choose and Close buttons.
        /// </summary>
        public FormPerson(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // The database flag must be read before InitializeComponent and Init, because it
            // decides which connection object is copied from pActiveDatabase.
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
            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            // An exception in Init is queued in ActiveDatabase's error list and not rethrown;
            // FormPerson_Load later shows queued errors when ErrorsCount() is above zero.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "",
                                ErrorTypeENUM.ErrorType_Error, this.Name,
                                this.Name, "", "");
            }
        }

        /// <summary>
        /// Creates the form for selection use. pFilter_String is expected in filter XML form,
        /// because Init treats Filter as XML in dialog mode before turning it into a WHERE clause.
        /// </summary>
        public FormPerson(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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
            MyORIS_Interface = pORIS_Interface;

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
                                ErrorTypeENUM.ErrorType_Error, this.Name,
                                this.Name, "", "");
            }
        }

        /// <summary>
        /// Lays out the form for its show mode, enables grid features, loads the filter and sort
        /// settings, fills the grid, then translates the UI and builds the VAT type labels used by
        /// CellFormatting.
        /// </summary>
        private void Init()
        {
            int i;

            // As an MDI child the grid fills the whole form and the Choose and Close buttons are
            // hidden; a plain wait cursor is enough here because the form is hosted by a parent.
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
                // In dialog mode the application-wide wait cursor is used, and DoEvents lets it
                // show before the slow data load.
                Application.UseWaitCursor = true;
                Application.DoEvents();
               
                MinimizeBox = false;
                // The three toolbars are made visible and their AutoSize is turned off so that the
                // widths used in the positioning below stay fixed.
                toolStripAction.Visible
                    = toolStripTools.Visible
                    = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize =
                    toolStripMiscellaneous.AutoSize = false;

                // Places the toolbars side by side: Tools starts at Action's right edge and
                // Miscellaneous at Tools' right edge; with the designer widths of 156 and 322,
                // that gives X positions 156 and 478.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
              
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // With the buttons hidden, the grid also takes the button row. With the
                    // designer sizes (buttonOK at Y 389 and 24 high, toolbar 25 high) this gives
                    // 389 - 0 - 25 + 24 - 2 = 386, against 362 in the else branch.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }

            this.dataTreeGridView1.EnableInsert = true;
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableDelete = true;
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnableQuickSearch = true;
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableImport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableRecordLog = true;
            this.dataTreeGridView1.EnableAttach = true;
            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;
            this.dataTreeGridView1.ForceRefrerGridAfterSort = true;

            // MDI mode restores both filter and sort saved under "CurrentFilter" and "CurrentSort"
            // with the key Name + "/" + DBName; FormPerson_FormClosing writes them back under the
            // same keys.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface);
            }
            else
            {
                // Dialog mode takes its filter from the caller and restores only the sort, from a
                // separate key with "/Selection" before the database name, so browsing and
                // selecting keep independent sort orders.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface);
            }

            // A failed load shows the queued database errors, but Init goes on and still binds the
            // possibly empty DataTable to the grid.
            if (!MyPerson.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, false))
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);



            this.dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            // Gives the grid the six column lists, so its import and export dialogs know which
            // columns each of the six tables must have.
            this.dataTreeGridView1.ColumnNamesForImportDim = ColumnNamesForImport;
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Binds the data and hands over the toolbars, the Tools menu and TaskMenuGUID, so the
            // grid can drive those items itself.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyPerson.ViewName, this.Name,
                                MyORIS_Interface, FilterXML, SORT_String, toolStripTools,
                                toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // TranslateMDIForm sets LocRM, which the loop below needs for TranslateString; the
            // order of these two steps must stay as it is.
            TranslateMDIForm();
            // Fills VATTypes[0..3] with the translated names of VATTypeENUM values -1 to 2, so
            // index = value + 1; for example, value 1 is stored at index 2.
            for (i = 0; i < 4; i++)
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(((VATTypeENUM)(i - 1)).ToString(), LocRM, "", "");

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                Application.UseWaitCursor = false;

            // Shows any errors still queued from the steps above, after the wait cursor has been
            // reset.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        } // End Init()

        /// <summary>
        /// Drops the current table, optionally forces a garbage collection when the database
        /// setting EnableLaunchGCC is "1", then reloads the data with the current Filter and
        /// SORT_String.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();

            // ListRefresh assigns the new table through ref, so DataTable is filled again here
            // after the null assignment above.
            MyPerson.ListRefresh(ref DataTable, Filter, SORT_String, false, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        } // RefreshGrid

        public void TranslateMDIForm()
        {
            // Translates the form's texts and keeps the returned resource manager; VAT labels and
            // the delete error message in BeforeStartDelete depend on it.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        /// <summary>
        /// Runs after the constructor, so it applies saved window options, shows any errors Init
        /// queued, and then preselects the rows whose IDs were passed in SelectedIDs.
        /// </summary>
        private void FormPerson_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            this.dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyPerson.IDFieldName);
    }

        /// <summary>
        /// Persists filter and sort under the same keys Init reads, saves the grid style and window
        /// options, and raises GetPersonID as the last step, so subscribers run after the state has
        /// been saved.
        /// </summary>
        private void FormPerson_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                // Dialog mode saves only the sort; its filter always comes from the caller, so it
                // is never stored.
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            OnGetPersonID(new GetPersonIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// The grid asks for fresh data before it redraws; RefreshGrid rebuilds DataTable, and the
        /// new table is returned through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Opens FormPersonUpdate for one record and then merges the saved result back into the
        /// grid's source table without a full reload.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            FormPersonUpdate MyFormPersonUpdate;
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int ID = 0;
            DataRow TMPDataRow;

            // View is handled elsewhere, so this method opens no dialog for it.
            if (pUpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_View)
                return;

            // Actions whose value is above Insert act on an existing record, so the ID is read
            // from the current grid row. Insert keeps ID 0 so the dialog starts a new record.
            if (pUpdateAction > (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyPerson.IDFieldName].ToString());

            MyFormPersonUpdate = new FormPersonUpdate(pUpdateAction, ID, ActiveDatabase, MyORIS_Interface, 0, -1, -1, -1, -1, null, -1);

            if (MyFormPersonUpdate.ShowDialog() == DialogResult.OK)
            {
                ID = MyFormPersonUpdate.ID;
                // A new record has no row in the grid yet, so a row holding only its ID is added
                // first; ListSynchronizeOneRecord then fills the remaining columns from the view.
                if (pUpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
                {
                    TMPDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                    TMPDataRow[MyPerson.IDFieldName] = MyFormPersonUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(TMPDataRow);
                }

                MyPerson.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPerson.ViewName, MyPerson.IDFieldName, ID);
                // Finds the row again by ID, because synchronizing or sorting can move it, and
                // restores the cursor to the column that was active before the dialog.
                RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyPerson.IDFieldName, ID.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(ColIndex, RowIndex);
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Builds the comma-separated ID list from the selected rows; for rows with IDs 5 and 9 the
        /// result is "5,9" and SelectedID is 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            int[] RowIndex;

            SelectedIDs = "";
            RowIndex = dataTreeGridView1.GetSelectedRowIndexes();
            if ((RowIndex != null) && (RowIndex.Length > 0))
            {
                for (int i = 0; i < RowIndex.Length; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[RowIndex[i]][MyPerson.IDFieldName];

                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndex[i]][MyPerson.IDFieldName].ToString());
                }
            }
            // With nothing selected, the grid signals the missing choice and the form stays open
            // with OKClicked still false.
            if ((RowIndex == null) || (RowIndex.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // OKClicked must be set before Close, because FormPerson_FormClosing reads it to build
            // the GetPersonID arguments.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;

            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Keeps FilterXML, and the WHERE clause derived from it, in step with the grid's filter
        /// dialog, then reloads and returns the filtered table.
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
        /// The grid's built-in insert is cancelled, and the record is created through
        /// FormPersonUpdate instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Insert, e.AddChild);
        }

        /// <summary>
        /// Runs for each row being deleted. Progress starts only on the first call, sized to the
        /// number of rows marked for delete, and AfterEndDelete finishes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            // Deletes the record in the database by the ID in the grid row. On failure the
            // progress is closed, the grid's delete is cancelled and the queued errors are shown.
            if (!MyPerson.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyPerson.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            MyORIS_Interface.Progress(-1);
        }


        /// <summary>
        /// As with insert, the grid's own editing is cancelled so the change goes through the
        /// FormPersonUpdate dialog.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, false);
        }

        //----------------------------------------------
        // Fine grid menu and toolbuttons handling
        //----------------------------------------------

        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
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

        //------------------------------
        // Control buttons
        //------------------------------
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.DeleteMarkedRecords();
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
        /// Reads the chosen file into a data set, imports it row by row through ListImportData,
        /// then reloads the affected persons into the grid and shows the per-row results.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataSet ImportedResultsDataSet = new DataSet();
            ImportData MyImportData = new ImportData();
            Person ImportObject = new Person();
            bool IsSucceeded = true; bool ListImportDataIsSucceeded = true;

            IsSucceeded = MyImportData.ImportDataSet(MyORIS_Interface, ref ImportedResultsDataSet,
                                                      dataTreeGridView1.ImportType,
                                                         dataTreeGridView1.ImportFilePathAndName, true, false);

            // ListImportData runs only if the file was read, so each error branch below reports a
            // different source: the file reader or the database.
            if (IsSucceeded) ListImportDataIsSucceeded = ListImportData(ActiveDatabase, ImportedResultsDataSet, e.InsertImportedRecords, ImportObject);

            Cursor.Current = Cursors.Default;
            if (!IsSucceeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription,
                                                 MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            if (!ListImportDataIsSucceeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataTable TMPDataTable;
            // Builds an ID IN (...) filter from the result table with ConcatenateIDs and loads
            // those persons again, so the grid shows the values as they are stored.
            TMPDataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + 
                                                    " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataSet.Tables[0], ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);

            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TMPDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                // The result window is shown modeless and owned by the parent form, so the user
                // can compare it with the grid.
                FormFormImportResult FIR = new FormFormImportResult(ImportedResultsDataSet, MyORIS_Interface, dataTreeGridView1, MyPerson.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
                FIR.Owner = MyVELVETRO_Tools.GetParentForm(this);
                FIR.Show();
                // If the reload returned no rows, Rows[0] throws; the empty catch then just leaves
                // the cursor where it was.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, TMPDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }

        /// <summary>
        /// Imports every row of table 0 as one person with its child rows from tables 1 to 5, and
        /// records in each row whether it succeeded. The data set must hold at least six tables.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords, Person ImportObject)
        {
            // The file headers may be translated; each call maps them back to the default names in
            // ColumnNamesForImport, which the column lookups in fillPropertiesFromImportRow use.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyORIS_Interface, this.GetType().Namespace, 
                                                           ImportedDataSet.Tables[0]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyORIS_Interface, this.GetType().Namespace,
                                                           ImportedDataSet.Tables[1]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[2], MyORIS_Interface, this.GetType().Namespace,
                                                           ImportedDataSet.Tables[2]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[3], MyORIS_Interface, this.GetType().Namespace,
                                                           ImportedDataSet.Tables[3]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[4], MyORIS_Interface, this.GetType().Namespace,
                                                           ImportedDataSet.Tables[4]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[5], MyORIS_Interface, this.GetType().Namespace,
                                                           ImportedDataSet.Tables[5]);

            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords)) return false;

            int DataTableRowsCount = ImportedDataSet.Tables[0].Rows.Count;
            // An empty person table ends here, before the progress bar starts and before the
            // result columns are added.
            if (DataTableRowsCount == 0)
                return true;
            MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");

            bool Success = true;
            int count = 0;

            #region Add columns for result

            // Adds the result columns that FormFormImportResult and the ID reload in
            // ImporFormOKClick read back.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
                
            #endregion

            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                row["OA_ImportSucceeded"] = false;

                // Progress
                MyORIS_Interface.Progress(count);
                count++;

                // Import head field from dataRow
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                        fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, true, InsertImportedRecords) 
                            && ImportObject.Update())
                {
                    // Writes the stored ID back into the row, so in insert mode the result table
                    // shows the newly created ID.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Copies the most recent queued error into the row, then clears the queue.
                    // Without the clear, the ErrorsCount check in fillPropertiesFromImportRow
                    // would fail every later row.
                    int index = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (index > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(index);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(index);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(index);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            } // End for
            MyORIS_Interface.ProgressFinish();
            return Success;
        }

        /// <summary>
        /// Prepares ImportObject for one row: insert mode starts a new record, while update mode
        /// loads the existing one by the ID in the row and fails if it cannot be found.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, Person ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (! ImportObject.AddNew(ActiveDatabase)) return false;
            }
            else
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true)) 
                    return false;

            return true;
        } // DetectCodeAndParent

        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            return true;
        }

        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords,
            int pTableNumber, string[] ColumnNamesForImport)
        {
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_DebitorCreditorID"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_DebitorCreditorID", "",
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies one person row and its related child rows into ImportObject. It returns false on
        /// a missing ID, an invalid VAT type, or any error queued in ActiveDatabase by the end.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet,
            Person ImportObject, bool IsImport = true, bool InsertImportedRecords=true)
        {
            // The ID is required even in insert mode, because it is the key that links this row to
            // its rows in tables 1 to 5.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + 
                                        (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            #region Header
            // Each header column is optional: only columns present in the file overwrite a
            // property, so in update mode absent columns keep the loaded values.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Identity number"))
                ImportObject.Code = row["Identity number"].ToString();

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Name"))
                ImportObject.Name = row["Name"].ToString();

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Group"))
                ImportObject.DebitorCreditorGroup = row["Group"].ToString();

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Sale price type"))
                ImportObject.SalePriceType = row["Sale price type"].ToString();

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "City"))
                ImportObject.CityName = row["City"].ToString();

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Country"))
                ImportObject.CountryName = row["Country"].ToString();

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Address"))
                ImportObject.Address = row["Address"].ToString();

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Zip"))
                ImportObject.Zip = row["Zip"].ToString();

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
                ImportObject.Comment = row["Comment"].ToString();

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Is foreigner"))
                ImportObject.IsForeigner = MyORIS_Tools.GetBooleanValue(row["Is foreigner"].ToString());

            DateTime TestDate;
            // An empty cell stores a null birth day. A date that cannot be parsed queues an error,
            // which makes the final ErrorsCount check reject the row.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Birth day"))
            {
                if (String.IsNullOrEmpty(row["Birth day"].ToString()))
                    ImportObject.IsBirthDayNull = true;
                else if (DateTime.TryParse(row["Birth day"].ToString(), out TestDate))
                {
                    ImportObject.BirthDay = TestDate;
                    ImportObject.IsBirthDayNull = false;
                }
                else
                {
                    ImportObject.IsBirthDayNull = false;
                    ActiveDatabase.ErrorAdd(0, "", "Birth day" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "VAT type"))
            {
                // The cell text is turned into an integer and must match a defined VATTypeENUM
                // value. For example, "1" is accepted, while "5" is reported with the allowed list
                // and the row stops here.
                if (!Enum.IsDefined(typeof(VATTypeENUM), MyORIS_Tools.GetIntValue(row["VAT type"].ToString())))
                {
                    ActiveDatabase.ErrorAdd(-1, "", "<T>Invalid</T> <T>VAT type</T> [" + row["VAT type"].ToString() + "].\n<T>Available</T> <T>Value</T> [-1,0,1,2].", "",
                                            ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                            this.GetType().Name, "fillPropertiesFromImportRow", "");
                    return false;
                }
                ImportObject.VATType = (VATTypeENUM)MyORIS_Tools.GetIntValue(row["VAT type"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Clock number"))
                ImportObject.ClockNumber = row["Clock number"].ToString();

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Accumulated pension"))
                ImportObject.AccumulatedPension = MyORIS_Tools.GetBooleanValue(row["Accumulated pension"].ToString());

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Income tax"))
                ImportObject.IncomeTax = MyORIS_Tools.GetBooleanValue(row["Income tax"].ToString());

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Income tax rate"))
                ImportObject.IncomeTaxRate = MyORIS_Tools.GetDoubleValue(row["Income tax rate"].ToString(), 8);

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Register parent account"))
                ImportObject.RegisterParentAccount = MyORIS_Tools.GetStringValue(row["Register parent account"].ToString());

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Gender"))
                ImportObject.Gender = MyORIS_Tools.GetStringValue(row["Gender"].ToString());

            #endregion

            #region Bank accounts 

            // Picks the bank account rows whose OA_DebitorCreditorID text equals this person's,
            // and merges them into the person's bank account view, keyed by their own ID column.
            DataRow[] DRWithCurrentDebitorCreditorBankAccounts = ImportedDataSet.Tables[1].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
            MyORIS_Tools.ImportDataTable(DRWithCurrentDebitorCreditorBankAccounts, ImportObject.PersonBankAccountsView,
                                         "OA_DebitorCreditorBankAccountsID", InsertImportedRecords, "Bank code,Account,Comment");

            #endregion

            #region Addresses
            // The same selection and merge steps are repeated for addresses, phones, legal
            // identifiers and employment history, using tables 2 to 5 in the order of
            // ColumnNamesForImport.
            DRWithCurrentDebitorCreditorBankAccounts = ImportedDataSet.Tables[2].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
            MyORIS_Tools.ImportDataTable(DRWithCurrentDebitorCreditorBankAccounts, ImportObject.PersonAddressesView,
                                         "OA_DebitorCreditorAddressesID", InsertImportedRecords, "Address,City,Country,Zip,Comment");

            #endregion

            #region Phones
            DRWithCurrentDebitorCreditorBankAccounts = ImportedDataSet.Tables[3].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
            MyORIS_Tools.ImportDataTable(DRWithCurrentDebitorCreditorBankAccounts, ImportObject.PersonPhonesView,
                                         "OA_DebitorCreditorPhonesID", InsertImportedRecords, "Phone,Comment");

            #endregion

            #region Legal identifiers

            DRWithCurrentDebitorCreditorBankAccounts = ImportedDataSet.Tables[4].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
            MyORIS_Tools.ImportDataTable(DRWithCurrentDebitorCreditorBankAccounts, ImportObject.PersonLegalIdentifiersView,
                                         "OA_LegalIdentifiersID", InsertImportedRecords, "Number,Date,Issued by,Comment");

            #endregion

            #region Employment history

            DRWithCurrentDebitorCreditorBankAccounts = ImportedDataSet.Tables[5].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
            MyORIS_Tools.ImportDataTable(DRWithCurrentDebitorCreditorBankAccounts, ImportObject.PersonEmploymentHistoryView,
                                         "OA_EmploymentHistoryID", InsertImportedRecords, "Employment start date,Employment end date,Comment");

            #endregion

            // Also catches errors queued by the child-table imports or the birth day check, which
            // do not return false on their own.
            if (ActiveDatabase.ErrorsCount() > 0) return false;
            return true;
        } // fillPropertiesFromImportRow


        /// <summary>
        /// Pressing Escape on the form Closes the form only if focus is NOT on any control
        /// in the form, If focus is on some control, then first Escape will return focus to 
        /// the form. If the focus is on the form again, then Escape will close the form.
        /// This only applyes if Show method calls the form.
        /// </summary>
        private void FormPerson_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
            if (e.KeyCode == Keys.Escape)
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    this.Close();

            // Return chooses the selected rows only when the Choose button is in use; KeyPreview
            // in the designer lets the form see the key before the grid does.
            if (e.KeyCode == Keys.Return)
                if (ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    buttonOK_Click(null, null);
                }

        }



        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Keeps the grid's new sort so later refreshes, exports and the save on close use it.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a newly created style is saved right away; FormPerson_FormClosing saves the
            // style in any case.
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

        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Handles a value returned by an additional grid button: "-1" asks for a full refresh, and
        /// otherwise the value is a comma-separated list of person IDs to update in place.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // This happens when Form Filter returns -1, which means that filter operation is canceled, but there is set new filter
            // we have to refresh grid.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke((MethodInvoker)(() =>
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                return;
            }

            Person ForSyncronization = new Person();
            DataTable TMPDataTable = new DataTable();

            // Loads just the returned persons; for "12,15" the filter is ID IN (12,15). If errors
            // were shown, the grid is left unchanged.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", false);
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true)) return;

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            // The grid's table is changed through Invoke on the grid's own thread, one ID at a
            // time, and then repainted.
            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke((MethodInvoker)(() =>
                {
                    DataTable tmpSourceDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref tmpSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
        }

        /// <summary>
        /// Replaces the grid's export: it reloads persons with all related tables, so the file gets
        /// the six-table layout that import expects.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;
            Person ExportObject = new Person();
            string pFilter = Filter;

            // For selected records only, the current filter is replaced by an IN list of their
            // IDs; otherwise the export uses the form's Filter and sort.
            if (e.ExportSelectedRecords)
                pFilter = ExportObject.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(e.DataTableForExport, ExportObject.IDFieldName,true) + ")";

            DataTable TMPDataTable = new DataTable();
            if (! ExportObject.ListFillData(ActiveDatabase, ref TMPDataTable, 0, pFilter, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
             ExportData MyExportData = new ExportData();
            if (e.ExportVisibleColumns)
            {
                #region Reorder columns of MAIN Person datatable
                // The person table follows the grid's visible columns and their order; the ID
                // column is passed so it is kept.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[0], ExportObject.IDFieldName, this.dataTreeGridView1.treeGridView1, null, null);
                #endregion

                #region Reorder columns of BankAccounts datatable
                // The child tables follow the saved styles of the matching FormPersonUpdate grids;
                // the parent ID and the child's own key are passed so both stay in the export.
                string StyleXML = dataTreeGridView1.GetGridStyleXML("FormPersonUpdate/BankAccounts/MDI", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] ColNames = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(StyleXML);
                string[] NotVisibleCol = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(StyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[1], ExportObject.IDFieldName + ",OA_DebitorCreditorBankAccountsID", null, ColNames, NotVisibleCol);
                #endregion

                #region Reorder columns of Addresses datatable
                StyleXML = dataTreeGridView1.GetGridStyleXML("FormPersonUpdate/Addresses/MDI", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                ColNames = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(StyleXML);
                NotVisibleCol = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(StyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[2], ExportObject.IDFieldName + ",OA_DebitorCreditorAddressesID", null, ColNames, NotVisibleCol);
                #endregion

                #region Reorder columns of Phones datatable
                StyleXML = dataTreeGridView1.GetGridStyleXML("FormPersonUpdate/Phones/MDI", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                ColNames = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(StyleXML);
                NotVisibleCol = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(StyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[3], ExportObject.IDFieldName + ",OA_DebitorCreditorPhonesID", null, ColNames, NotVisibleCol);
                #endregion

                #region Reorder columns of LegalIdentifiers datatable
                StyleXML = dataTreeGridView1.GetGridStyleXML("FormPersonUpdate/LegalIdentifiers/MDI", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                ColNames = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(StyleXML);
                NotVisibleCol = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(StyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[4], ExportObject.IDFieldName + ",OA_LegalIdentifiersID", null, ColNames, NotVisibleCol);
                #endregion

                #region Reorder columns of EmpoymentHistory datatable
                StyleXML = dataTreeGridView1.GetGridStyleXML("FormPersonUpdate/EmploymentHistory/MDI", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                ColNames = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(StyleXML);
                NotVisibleCol = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(StyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[5], ExportObject.IDFieldName + ",OA_EmploymentHistoryID", null, ColNames, NotVisibleCol);
                #endregion
            }
            // ColumnNamesForImport is passed so the export can write translated headers, which
            // ListImportData maps back when the file is imported.
            if (!MyExportData.ExportDataSet(MyORIS_Interface, ExportObject.ListDataSet, e.ExportType,
                                             e.ExportFilePathAndName, ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins, ExportObject.IDFieldName, "", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        /// <summary>
        /// Closes the progress bar that BeforeStartDelete opened on the first deleted row.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyORIS_Interface.ProgressFinish();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the attached documents of the current person in a modal dialog, then refreshes
        /// that person's row so it reflects any changes. It does nothing when no row is current.
        /// </summary>
        private void ShowAttach()
        {
            int ID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1) return;

            ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyPerson.IDFieldName].ToString());
            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, 0, 0, ID, false, 0, 0, 0, 0);
            MyFormBinaryDocuments.ShowDialog();
            MyPerson.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPerson.ViewName, MyPerson.IDFieldName, ID);
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// A field initializer, so the array exists before the constructor runs Init, which fills
        /// it.
        /// </summary>
        private string[] VATTypes = new string[4];
        /// <summary>
        /// Shows the VAT type column as translated text. A stored value v in -1..2 is shown as
        /// VATTypes[v + 1]; for example, 0 is shown as VATTypes[1].
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridViewRow TMPRow = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "VAT type":
                        int VATType = MyORIS_Tools.GetIntValue(TMPRow.Cells["VAT type"].Value.ToString());
                        if ((VATType >= -1) && (VATType <= 2))
                            e.Value = VATTypes[VATType + 1];
                        break;
                }
            }
            catch { }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {           
           dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Replaces the grid's log view with the record log of the current person; with no current
        /// row, ID 0 is passed.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;

            int ID = 0;
            if (e.RowIndex >= 0)
                ID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_DebitorCreditorID"].ToString());

            FormRecordLog MyFormRecordLog = new FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo", "OA_DebitorCreditor", ID, true, "Person");
            // Subscribes to restore requests so a restored record can be put back into this grid.
            MyFormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
        }
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            // This local variable hides the ORIS_Tools field of the same name; restore and the
            // AfterRestoreLog callback use this JaldaDorTools instance.
            JaldaDorTools MyORIS_Tools = new JaldaDorTools();
            MyORIS_Tools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyORIS_Tools.RestoreOperationFromLog(ActiveDatabase, MyORIS_Interface, e.LogIDs, "");
        }

        /// <summary>
        /// Adds a row holding only the restored ID, fills it from the view, recounts the grid
        /// statistics and moves the cursor to that row in the column that was active.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            DataRow TMPDataRow = dataTreeGridView1.SourceDataTable.NewRow();
            TMPDataRow[MyPerson.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(TMPDataRow);

            MyPerson.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPerson.ViewName, MyPerson.IDFieldName, e.IDValue);
            int RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyPerson.IDFieldName, e.IDValue.ToString(), 0, false, false);
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(ColIndex, RowIndex);
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Releases the table, the helper objects and the grid after the form has closed; the last
        /// garbage collection runs only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormPerson_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable =  null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyPerson.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();

        }
	}
}
