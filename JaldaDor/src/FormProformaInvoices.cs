/*
 * Shows proforma invoices in a tree grid, either as an MDI child or as a dialog that returns
 * chosen record IDs, and routes the grid's edit, import, export, copy, paste, attachment and log
 * actions to ProformaInvoices business objects. The constructors store the database and show mode
 * and call Init, which restores filter and sort, fills DataTable through ListFillData and binds it
 * with SetDataSourse; later reloads go through RefreshGrid, which the grid's filter and refresh
 * events call. Inserts, updates, pastes and restores do not reload the whole list: they add or
 * resynchronise single rows in the grid's SourceDataTable by ID. Errors collect in
 * ActiveDatabase's error list and are shown by ShowErrorMessage. Closing saves the filter and sort
 * settings and raises GetProformaInvoicesID with the selection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormProformaInvoices : System.Windows.Forms.Form, TranslateMDI
    {
        #region ===== Fields =====
        /// <summary>
        /// Raised from FormClosing on every close, not only after Choose; handlers get SelectedIDs
        /// and OKClicked and must check OKClicked to tell a choice from a cancel.
        /// </summary>
        public event GetProformaInvoicesIDEventHandler GetProformaInvoicesID;
        /// <summary>
        /// Passed unchanged to SetDataSourse in Init, together with the tool strips and the Tools
        /// menu.
        /// </summary>
        string TaskMenuGUID = "E593C0F9-33ED-47A8-8387-AFBCD6776172";
        /// <summary>
        /// Two comma-separated column lists, one per table of an import or export file: the first
        /// for invoice headers, the second for their item lines. ListImportData requires the file
        /// to hold exactly as many tables as this array has strings, which is two, and maps each
        /// table's headers with the matching string; the same array is also passed to the exporter.
        /// </summary>
        string[] ColumnNamesForImport = { "OA_TransactionsID,Document date,Receiver code,Receiver bank account,Receiver bank code,Receiver bank name,Supplier,Cost centre,Supplier bank account,Supplier bank code,Supplier bank name,Receiver address,Supplier address,Comment,Document number,Is rate fixed,Currency,Rate,Price type,Status", 
                                        "OA_TransactionsID,OA_ManagerialEntriesID,OA_TransactionsID,VATRate,ExciseRate,Quantity,Unit,Price,VAT,Excise,Amount,Quantity in register unit,Cost centre,Comment" };
        /// <summary>
        /// Filter in the XML form produced by the grid's filter form; restored from settings in MDI
        /// mode and saved on close.
        /// </summary>
        string FilterXML = "";
        /// <summary>
        /// Sort text from the grid's sort form or from saved settings; used by every list fill and
        /// saved on close under a key that depends on the show mode.
        /// </summary>
        string SORT_String = "";
        /// <summary>
        /// SQL WHERE text derived from FilterXML by GetWHERE_From_FilterXML; RefreshGrid and export
        /// use this form, never the XML.
        /// </summary>
        string Filter = "";
        /// <summary>
        /// Part of every settings key, so each database keeps its own saved filter and sort.
        /// </summary>
        string DBName;
        DataBase ActiveDatabase;
        /// <summary>
        /// Set by TranslateMDIForm; the VAT type names and the delete error message depend on it,
        /// so it stays null until Init has translated the form.
        /// </summary>
        System.Resources.ResourceManager LocRM;
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Business object behind the grid: fills and refreshes the list, deletes rows and
        /// resynchronises single rows. Import, export, copy and paste each create their own
        /// ProformaInvoices instead.
        /// </summary>
        ProformaInvoices MyProformaInvoices = new ProformaInvoices();
        /// <summary>
        /// The list bound to the grid. The field shares its name with the System.Data type;
        /// RefreshGrid replaces it and the new table reaches the grid through event arguments.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// Copied from the database object in the constructors; decides which of the two connection
        /// fields gets filled.
        /// </summary>
        bool isDBCompactEdition = false;
        DORVOTRO_Interface MyDORVOTRO_Interface;
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;
        /// <summary>
        /// Translated VAT type names indexed by type value plus one, so slots 0 to 3 cover type
        /// values -1 to 2; filled in Init and read by CellFormatting.
        /// </summary>
        string[] VATTypes = new string[4];
        /// <summary>
        /// Comma-separated IDs: on entry the records to preselect when the form loads, after Choose
        /// the IDs of the selected rows.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Set only by buttonOK_Click just before closing, so it stays false when the form closes
        /// any other way.
        /// </summary>
        bool OKClicked = false;
        /// <summary>
        /// Only the second constructor sets it, with true as the default there; with the first
        /// constructor it stays false, so a dialog then hides both Choose and Close.
        /// </summary>
        bool ShowChooseButton = false;
        /// <summary>
        /// After Choose, the ID of the last selected row processed, when several are selected.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Chooses between the MDI child layout with settings-backed filter and the dialog layout
        /// with visible tool strips; MDI children also skip the key bindings.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;
        #endregion

        #region ===== Constructors =====
        /// <summary>
        /// Constructor without preselected IDs, filter or sort; ShowChooseButton stays false. The
        /// connection matching the database edition is taken before the designer controls exist,
        /// and any exception from Init is logged into the database error list rather than thrown,
        /// to be shown when the form loads.
        /// </summary>
        public FormProformaInvoices(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only one of the two connection fields is filled, depending on the database edition.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Must run before Init, which lays out and configures the designer controls.
            InitializeComponent();

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // Logged with the form name as source; FormProformaInvoices_Load displays it
                // because ErrorsCount is then above zero.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);

            }

        }

        /// <summary>
        /// Constructor for selection use: pSelectedIDs seeds the preselection, pFilter_String is
        /// filter XML that Init converts to WHERE text, pSORT_String overrides the saved sort when
        /// not empty, and pShowChooseButton decides whether Choose and Close appear in dialog mode.
        /// </summary>
        public FormProformaInvoices(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface,
                                                string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            // Holds filter XML at this point, not WHERE text; Init copies it into FilterXML before
            // converting.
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

            // ShowInTaskbar follows whether an owner is already set at this point; an owner
            // assigned after construction does not change it.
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
                // As in the first constructor, the exception is kept in the error list and shown
                // on load.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }

        }
        #endregion

        #region ===== Events =====
        /// <summary>
        /// Standard raise helper; with no subscribers nothing happens, and a caller then gets
        /// results only through the public SelectedIDs and SelectedID fields.
        /// </summary>
        protected virtual void OnGetProformaInvoicesID(GetProformaInvoicesIDEventArgs e)
        {
            if (GetProformaInvoicesID != null)
                GetProformaInvoicesID(this, e);
        }
        #endregion

        #region ===== Initialize =====
        /// <summary>
        /// Lays out the form for its show mode, restores filter and sort, loads the list and binds
        /// it to the grid, translates the form and builds the VAT names. The steps run in this
        /// order because SetDataSourse needs the filled DataTable, the filter XML and the sort, and
        /// the VAT loop needs LocRM from TranslateMDIForm.
        /// </summary>
        private void Init()
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {

                // MDI children only set the current cursor; the dialog branch sets the
                // application-wide wait cursor instead, and the reset near the end of Init follows
                // the same split.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Cleared so the designer minimum of 500 by 452 does not constrain the child
                // inside the MDI client area.
                this.MinimumSize = new System.Drawing.Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;
                // Without buttons the grid fills the whole client area; the form's tool strips
                // stay hidden as set in the designer.
                dataTreeGridView1.Dock = DockStyle.Fill;

            }
            else
            {
                Application.UseWaitCursor = true;
                // Lets the wait cursor appear before the list fill below runs on the UI thread.
                Application.DoEvents();

                MinimizeBox = false;

                // Only the dialog shows the form's own tool strips; all three start hidden in the
                // designer.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // With AutoSize off the strips keep their designer widths, 179 and 354, which the
                // next lines use to place them side by side.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // Chains the strips left to right: at designer sizes toolStripTools starts at x
                // 179 and toolStripMiscellaneous at 179 + 354 = 533.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts right under the action strip, at y 25 with designer sizes.
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (!ShowChooseButton) // Close button on Bottom
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // With the buttons hidden the grid extends over their row: at designer sizes
                    // 389 - 0 - 25 + 24 - 2 = 386 pixels.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    // The grid stops 2 pixels above the buttons: at designer sizes 389 - 0 - 25 -
                    // 2 = 362 pixels.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }

            }

            // Turns on every grid feature; several handlers below then cancel the grid's built-in
            // action and do the work here instead.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableDuplicate = true;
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
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableGroup = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.ForceRefrerGridAfterSort = true;

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);

                // MDI mode restores the last filter saved under this.Name + "/" + DBName and
                // converts it to WHERE text; dialog mode never reads or writes this CurrentFilter
                // key.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // Sort also comes from the MDI settings key; FormProformaInvoices_FormClosing
                // writes both keys back.
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);

            }
            else
            {
                // Dialog mode takes its filter only from the constructor argument, as XML, never
                // from saved settings.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // A caller-supplied sort wins; otherwise the sort saved under this.Name +
                // "/Selection" + DBName is used, the key FormClosing writes in dialog mode.
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
                }

            }

            // Fills DataTable by reference with the WHERE text and sort; on failure the errors are
            // shown and binding goes ahead with the table as the fill left it.
            if (!MyProformaInvoices.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Hands the grid the table, view name, form name, filter XML and sort, plus the tool
            // strips and the Tools menu.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyProformaInvoices.ViewName, this.Name, MyDORVOTRO_Interface,
                                            FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Must run before the VAT loop below, which reads LocRM set here.
            TranslateMDIForm();

            // Slot i gets the translated text of enum value i - 1, so slot 0 holds -1 and slot 3
            // holds 2; CellFormatting reverses this with VATType + 1.
            for (int i = 0; i < 4; i++)
            {
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(((VATTypeENUM)(i - 1)).ToString(), LocRM);
            }

            // Resets the cursor the same way the start of Init set it for this show mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors left in the database error list by the steps above.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

        }
        #endregion

        #region ===== RefreshGrid =====
        /// <summary>
        /// Reloads DataTable with the current Filter and SORT_String. The field is cleared first
        /// and, when EnableLaunchGCC is "1", a collection is forced so the old table can be
        /// reclaimed before the new one is built. RefreshGrid does not touch the grid; its callers
        /// hand DataTable over through their event arguments.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

            // ListRefresh assigns the reloaded table through the ref argument.
            MyProformaInvoices.ListRefresh(ref DataTable, Filter, SORT_String);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        #endregion

        #region ===== TranslateMDIForm ======
        /// <summary>
        /// Translates the form's texts and keeps the returned resource manager in LocRM for later
        /// string lookups.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }
        #endregion

        #region ===== FormLoad =====
        /// <summary>
        /// Applies saved form options, shows errors logged during construction, focuses the inner
        /// grid and preselects the rows whose IDs came in through SelectedIDs.
        /// </summary>
        private void FormProformaInvoices_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.treeGridView1.Select();
            
            // SelectedIDs is a comma-separated ID list matched against IDFieldName.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyProformaInvoices.IDFieldName); 

            
        }
        #endregion

        #region ===== FormClosing =====
        /// <summary>
        /// Saves filter and sort under the key of the show mode, then the grid style and form
        /// options, and raises GetProformaInvoicesID last. The event fires for any close, including
        /// Close, Escape or the window button, and carries OKClicked so receivers can ignore
        /// cancelled selections.
        /// </summary>
        private void FormProformaInvoices_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                // Dialog mode saves only the sort, under the "/Selection" key read by Init; the
                // caller's filter is not stored.
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            OnGetProformaInvoicesID(new GetProformaInvoicesIDEventArgs(SelectedIDs, OKClicked));
        }
        #endregion

        #region ===== dataTreeGridView1_AfterConstructFilter =====
        /// <summary>
        /// Called when the user finishes the filter form: keeps the new XML, derives the WHERE
        /// text, reloads and gives the new table back to the grid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();

            // The reloaded table reaches the grid only through this argument.
            e.pDatatable = DataTable;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region ===== dataTreeGridView1_AfterConstructSort =====
        /// <summary>
        /// Stores the sort text only; it takes effect at the next RefreshGrid and is saved when the
        /// form closes.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }
        #endregion

        #region ===== dataTreeGridView1_AfterSetStyle =====
        /// <summary>
        /// Saves the style at once only when the grid reports it as new; other style changes are
        /// saved on close.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }
        #endregion

        #region ===== dataTreeGridView1_BeforeDelete =====
        /// <summary>
        /// Left empty; the database delete is done per row in BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Called for each row the grid is about to delete and deletes that record by the row's ID.
        /// When e.IsProgressStart is set, progress starts sized to RowsForDelete.Length; every call
        /// then calls Progress(-1), and AfterEndDelete finishes it. A failed delete finishes
        /// progress, cancels the grid's removal of that row and shows the error.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart) MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // Int32.Parse throws if the ID cell is empty or not numeric.
            if (!MyProformaInvoices.Delete(Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyProformaInvoices.IDFieldName].ToString()), ActiveDatabase))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                // The error text is looked up through LocRM.BaseName, so TranslateMDIForm must
                // have run.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }
        #endregion

        #region ===== dataTreeGridView1_BeforeInsert =====
        /// <summary>
        /// Cancels the grid's own insert and opens the edit form instead; the new row reaches the
        /// grid later through GetUpdateID. Duplicates arrive here too, with e.Duplicate set.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }
        #endregion

        #region ===== dataTreeGridView1_BeforeRefreshGrid =====
        /// <summary>
        /// Reloads from the database for any grid refresh request and returns the new table in
        /// e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region ===== dataTreeGridView1_BeforeUpdate =====
        /// <summary>
        /// Replaces in-grid editing with the edit form in update mode.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }

        #endregion

        #region ===== buttonOK_Click =====
        /// <summary>
        /// Collects the IDs of all selected rows into SelectedIDs as a comma list and closes with
        /// DialogResult.OK. For selected rows with IDs 5 and 9 the result is "5,9" and SelectedID
        /// ends at 9, the last one processed. With nothing selected the grid signals the missing
        /// choice, the form stays open and SelectedIDs is left empty.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            int[] selectedRows = dataTreeGridView1.GetSelectedRowIndexes();
            if (selectedRows != null && selectedRows.Length > 0)
            {
                for (int i = 0; i < selectedRows.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs = SelectedIDs + ",";
                    }
                    // The separator is added before every ID but the first, so no trailing comma
                    // appears.
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[selectedRows[i]][MyProformaInvoices.IDFieldName];

                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[selectedRows[i]][MyProformaInvoices.IDFieldName].ToString());

                }
            }

            if ((selectedRows == null) || (selectedRows.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Set before Close so FormClosing passes true in the event.
            OKClicked = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();

        }
        #endregion

        #region ===== buttonClose_Click =====
        /// <summary>
        /// Closes without setting OKClicked, so the closing event reports a cancel.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region ===== CallFormUpdate =====
        /// <summary>
        /// Opens FormProformaInvoicesUpdate without blocking, for an insert (pUpdateAction 0) or an
        /// update (1); action 2 returns at once. Update and duplicate need a current row and take
        /// its ID, so a duplicate opens in insert mode with the current record's ID, while a plain
        /// insert passes 0. The edit form reports back through GetProformaInvoicesUpdateID, handled
        /// by GetUpdateID.
        /// </summary>
        void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2) return;

            int columnIndex = dataTreeGridView1.GetGridViewColIndex();
            int rowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int tmpID = 0;
            if (pUpdateAction > 0 || Duplicate)
            {
                // Without a current row (index -1) there is nothing to update or duplicate, so no
                // form opens.
                if (dataTreeGridView1.CurrentRowIndex == -1)
                {
                    return;
                }
                tmpID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyProformaInvoices.IDFieldName].ToString());
            }

            FormProformaInvoicesUpdate MyFormProformaInvoicesUpdate = new FormProformaInvoicesUpdate(pUpdateAction,  // 0-Insert, 1-Update
                                                                                           tmpID,
                                                                                           ActiveDatabase,
                                                                                           MyDORVOTRO_Interface
                                                                                         , null 
                                                                                         , 0 
                                                                                          );

            MyFormProformaInvoicesUpdate.GetProformaInvoicesUpdateID += new GetProformaInvoicesUpdateIDEventHandler(GetUpdateID);
            // Owner keeps the edit form above this one; Show returns at once, so the result
            // arrives only through the event.
            MyFormProformaInvoicesUpdate.Owner = this;
            MyFormProformaInvoicesUpdate.Show();
        }

        /// <summary>
        /// Applies the edit form's result to the grid without a full reload. For an insert a row
        /// holding only the new ID is added to SourceDataTable first, so ListSynchronizeOneRecord
        /// has a row to fill from the view; for an update the existing row is refilled. The row is
        /// then located in the displayed grid, statistics are recounted and the cursor returns to
        /// the column that was current.
        /// </summary>
        private void GetUpdateID(object selder, GetProformaInvoicesUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                int columnIndex = dataTreeGridView1.GetGridViewColIndex();

                if (e.UpdateAction == 0) // 0-Insert, 1-Update
                {
                    DataRow newDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                    newDataRow[MyProformaInvoices.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(newDataRow);
                }

                MyProformaInvoices.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyProformaInvoices.ViewName, MyProformaInvoices.IDFieldName, MyDORVOTRO_Tools.GetIntValue(e.IDValue));
                // Finds the displayed row index of the record by ID, which SetCursor needs.
                int foundRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyProformaInvoices.IDFieldName, e.IDValue, 0, false, false);

                

                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCursor(columnIndex, foundRowIndex);
                dataTreeGridView1.Focus();
            }
        }
        #endregion

        #region ===== Toolbar, Menu =====
        /// <summary>
        /// Menu items and toolbar buttons below forward to the same grid methods, so both paths
        /// behave alike.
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
            dataTreeGridView1.ShowFormExport();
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
            dataTreeGridView1.ShowFormExport();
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
        #endregion

        #region ===== Import =====
        /// <summary>
        /// Reads the chosen import file into a DataSet, saves its rows through ListImportData, then
        /// reloads the imported records, merges them into the grid and shows a per-row result form.
        /// A read failure shows the importer's own error and a failure in ListImportData shows the
        /// database errors; in both cases the grid is left as it was.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            DataSet ImportDataSet = new DataSet();

            // ImportObject is a separate business object reused for every imported row.
            ImportData MyImport = new VELVETRO.ImportData();
            ProformaInvoices ImportObject = new ProformaInvoices();

            bool Result = true;
            bool ImportDataResult = true;
            // File type and path come from the grid's import form.
            Result = MyImport.ImportDataSet(MyDORVOTRO_Interface, ref ImportDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);

            if (Result)
            {
                ImportDataResult = ListImportData(ActiveDatabase, ImportDataSet, e.InsertImportedRecords, ImportObject);
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            if (!Result)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImport.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            if (!ImportDataResult)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Reloads the imported records through an IN list built by ConcatenateIDs from the ID
            // column of the first table, into which ListImportData wrote each saved record's ID;
            // the OA_ImportSucceeded column and "0" are passed to it as well.
            DataTable TMPDataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportDataSet.Tables[0], ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "");

            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TMPDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                // The result form receives the whole imported DataSet, including the status and
                // error columns that ListImportData added.
                FormFormImportResult MyFormFormImportResult = new FormFormImportResult(ImportDataSet, MyDORVOTRO_Interface, dataTreeGridView1, MyProformaInvoices.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyFormFormImportResult.Show();
                // Moves the grid to the first reloaded record; the empty catch covers the case of
                // no reloaded rows, where Rows[0] throws.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, TMPDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {
                }

            }
        }

        /// <summary>
        /// Checks the file layout and saves each header row of the first table, with its item rows
        /// from the second table, as one proforma invoice. Every header row gets four extra columns
        /// for success, error code, description and translation resource, which
        /// FormFormImportResult receives. Row failures are recorded there and do not change the
        /// return value, which is false only for layout errors; a file without header rows returns
        /// true without starting progress.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords, ProformaInvoices ImportObject)
        {
            // With the wrong table count, CheckImportDataSetColumns only logs the count error and
            // returns false; the header mapping is skipped since the lists do not pair up with the
            // tables.
            if (ColumnNamesForImport.Length != ImportedDataSet.Tables.Count) return CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords);
            // Maps the headers of each table using its column list from ColumnNamesForImport.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);

            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords)) return false;
            int count = ImportedDataSet.Tables[0].Rows.Count;
            if (count == 0) return true;

            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");

            Boolean ImportIsSuccessfulFinish = true;
            int currentRecordCount = 0;

            // Added after the checks and only when there are rows, so a rejected file keeps its
            // original columns.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", Type.GetType("System.Boolean"));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", Type.GetType("System.String"));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", Type.GetType("System.String"));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", Type.GetType("System.String"));
            int errorCount;

            // Each row starts as failed and is marked successful only after the object is loaded
            // or created, filled and saved in that order; && stops at the first step that returns
            // false.
            foreach (DataRow ImportDataRow in ImportedDataSet.Tables[0].Rows)
            {
                ImportDataRow["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(currentRecordCount);
                currentRecordCount = currentRecordCount + 1;

                if (DetectCodeAndParent(ImportDataRow, InsertImportedRecords, ImportObject)
                    && fillPropertiesFromImportRow(ImportDataRow, ImportedDataSet, ImportObject, InsertImportedRecords)
                    && (ImportObject.Update()))
                {
                    // The saved record's ID is written back into the row, so the caller can find
                    // the imported records by ID.
                    ImportDataRow[ImportObject.IDFieldName] = ImportObject.ID;
                    ImportDataRow["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Index of the newest error, -1 when none was logged; with three errors it is
                    // 2. Only that last error is copied to the row, and the list is then cleared
                    // so the next row starts without old errors.
                    errorCount = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (errorCount > -1)
                    {
                        ImportDataRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(errorCount);
                        ImportDataRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(errorCount);
                        ImportDataRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(errorCount);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                


            }

            MyDORVOTRO_Interface.ProgressFinish();

            return ImportIsSuccessfulFinish;
        }

        /// <summary>
        /// Prepares ImportObject for one row: a new record when inserting, otherwise the existing
        /// record whose ID is in the row. Returns false when AddNew or Get fails, which skips
        /// filling and saving that row.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, ProformaInvoices ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase)) return false;
            }
            else
            {
                // GetIntValue converts the row's ID text; a failing Get fails the row.
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase)) return false;
            }

            return true;

        }

        /// <summary>
        /// Requires one table per entry of ColumnNamesForImport and then checks each table's
        /// columns; the first failure logs an error and returns false.
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                // The message embeds the found and the expected count, for example [1] and [2] for
                // a file holding only a header table.
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count.ToString() + "]. <T>Must be</T> [" + ColumnNamesForImport.Length.ToString() + "].", MyDORVOTRO_Interface.GetInterfaceErrorDescription(1), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport)) return false;
            }

            return true;
        }

        /// <summary>
        /// Requires an OA_TransactionsID column in the given table; when inserting, the header
        /// row's OA_TransactionsID value selects its item rows in fillPropertiesFromImportRow.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_TransactionsID"))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_TransactionsID", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region ===== Keys Bindings =====
        /// <summary>
        /// Dialog-only shortcuts, which reach the form first because KeyPreview is set in the
        /// designer: Escape closes and Return acts as Choose when that button is shown. Both act
        /// only when DetectFocusOnFormControll returns true for this form; MDI children ignore keys
        /// here.
        /// </summary>
        private void FormProformaInvoices_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Null sender and arguments are fine because buttonOK_Click reads neither.
                buttonOK_Click(null, null);
            }
        }
        #endregion

        #region ===== toolStripButtonFormOptions_Click =====
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }
        #endregion

        #region ===== Other =====
        #region dataTreeGridView1_AdditionalButtonReturnsValue
        /// <summary>
        /// Handles a value returned by an additional grid button. "-1" asks for a full grid
        /// refresh; any other value is a comma list of IDs whose records are reloaded and merged
        /// into the grid one by one, ending with the first ID as current cell. Grid work is passed
        /// to the UI thread with Invoke when InvokeRequired is true.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke((MethodInvoker) delegate()
                    {
                        dataTreeGridView1.RefreshGrid();
                    });
                }
                return;
            }

            // Only parts that parse as integers go into the SQL IN list; for "12, 15,x" the filter
            // becomes IDFieldName IN (12,15).
            List<string> validIDs = new List<string>();
            foreach (string idValue in e.ReturnValue.Split(','))
            {
                int parsedID;
                if (int.TryParse(idValue.Trim(), out parsedID)) validIDs.Add(parsedID.ToString());
            }

            ProformaInvoices ForSyncronization = new ProformaInvoices();
            DataTable TMPDataTable = new System.Data.DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable,
                                            0,
                                            ForSyncronization.IDFieldName + " IN (" + string.Join(",", validIDs) + ")", "", false);

            // A true result from ShowErrorMessage ends the handler before any row is merged.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;

            // The merge loop uses the raw split parts, including any that failed to parse above.
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker) delegate()
                {
                    DataTable LocalSourceTable = dataTreeGridView1.SourceDataTable;

                    // Synchronize transfered Records
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Each call brings one record from TMPDataTable into the grid's source
                        // table, matched by the ID field.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref LocalSourceTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    dataTreeGridView1.Refresh();

                    // The first returned ID becomes the current cell.
                    dataTreeGridView1.SetCurrentCellByID(MyDORVOTRO_Tools.GetIntValue(ReturnValues[0]), ForSyncronization.IDFieldName);
                });
            }

        }
        #endregion

        #region toolStripButtonDrillDown_ButtonClick
        /// <summary>
        /// Clicking the main part of the split button opens its drop-down, so both parts act alike.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }
        #endregion

        #endregion

        #region ===== dataTreeGridView1_BeforeStartExport =====
        /// <summary>
        /// Replaces the grid's export: cancels it, reloads the records from the database into
        /// ListDataSet and exports that whole DataSet, whose second table is handled as item lines.
        /// Without selected-record export the current Filter and sort decide the records; with it,
        /// an IN list of the IDs in e.DataTableForExport does.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;

            ProformaInvoices ExportObject = new ProformaInvoices();

            string LocFilter = Filter;
            if (e.ExportSelectedRecords)
            {
                LocFilter = ExportObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, ExportObject.IDFieldName, true) + ")";
            }

            DataTable LocalDataTable = new DataTable();
            // The final argument is true here, unlike Init's fill; the code below reads both
            // tables of ListDataSet after this call.
            if (!ExportObject.ListFillData(ActiveDatabase, ref LocalDataTable,
                                            0, LocFilter, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            ExportData MyExportData = new VELVETRO.ExportData();

            if (e.ExportVisibleColumns)
            {
                // Header columns follow the current grid's column order and visibility, with the
                // ID field passed along.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[0], ExportObject.IDFieldName, dataTreeGridView1.treeGridView1);

                // Item columns follow the grid style stored under the
                // "FormProformaInvoicesUpdate/ProformaInvoices/MDI" key, with both connection
                // objects of the database passed.
                string styleXml = dataTreeGridView1.GetGridStyleXML("FormProformaInvoicesUpdate/ProformaInvoices/MDI", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] ColumnsArrayByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(styleXml);
                string[] NotVisibleColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(styleXml);

                // The ID field, OA_ManagerialEntriesID and OA_ItemsID are passed as a comma list
                // alongside the style's column order and hidden columns.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ExportObject.ListDataSet.Tables[1], ExportObject.IDFieldName + ",OA_ManagerialEntriesID,OA_ItemsID", null, ColumnsArrayByDisplayIndex, NotVisibleColumns);

            }

            // ColumnNamesForImport goes to the exporter too, the same lists the import checks
            // against.
            if (!MyExportData.ExportDataSet(MyDORVOTRO_Interface, ExportObject.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins, ExportObject.IDFieldName, "", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }
        #endregion

        #region Copy - Paste
        #region ===== dataTreeGridView1_BeforeCopy =====
        /// <summary>
        /// Grid copy events, the copy button and the copy menu all end in CopyToClipboard, and all
        /// paste paths end in PasteFromClipboard.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }
        #endregion

        #region ===== dataTreeGridView1_BeforePaste =====
        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }
        #endregion

        #region ===== toolStripButtonCopy_Click =====
        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        #endregion

        #region ===== toolStripButtonPaste_Click =====
        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }
        #endregion

        #region ===== CopyToClipboard ======
        /// <summary>
        /// Puts the selected proforma invoices on the clipboard as a full DataSet reloaded from the
        /// database rather than as grid text, so a paste can recreate them with their item lines.
        /// The data is stored under the format name "System.Data.DataSet", the full type name that
        /// PasteFromClipboard tests for.
        /// </summary>
        private void CopyToClipboard()
        {

            DataTable LocalDataTable = new DataTable();
            LocalDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            ProformaInvoices CopyObject = new ProformaInvoices();

            string LocFilter = Filter;

            // Records are chosen only by the IDs of the selected rows.
            LocFilter = CopyObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(LocalDataTable, CopyObject.IDFieldName, true) + ")";


            DataTable LocalCopyDataTable = new DataTable();
            if (!CopyObject.ListFillData(ActiveDatabase, ref LocalCopyDataTable,
                                            0, LocFilter, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            DataSet ResultDataSet = CopyObject.ListDataSet;
            System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject("System.Data.DataSet", ResultDataSet));

        }
        #endregion

        #region ===== PasteFromClipboard ======
        /// <summary>
        /// Reads a DataSet placed by CopyToClipboard and pastes it; an empty clipboard or any other
        /// format does nothing.
        /// </summary>
        private void PasteFromClipboard()
        {

            // A null clipboard object is replaced by an empty DataObject, which then fails the
            // format check.
            IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();
            DataSet ResultDataSet;

            if (iData.GetDataPresent(typeof(DataSet)))
            {
                ResultDataSet = (DataSet)iData.GetData(typeof(DataSet));
            }
            else
            {
                return;
            }

            ListPasteData(ActiveDatabase, ResultDataSet);
        }
        #endregion

        #region ===== ListPasteData ======
        /// <summary>
        /// Creates one new proforma invoice per header row of the pasted DataSet, with item lines
        /// from its second table, and appends each saved record to the grid. Errors are gathered
        /// per row into PasteErrors and put back into the database error list at the end, so one
        /// message shows the errors of every failed row; a failed row is skipped.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            if (PastedDataSet.Tables.Count == 0) return;

            int count = PastedDataSet.Tables[0].Rows.Count;
            if (count == 0) return;

            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");

            int currentRecordCount = 0;

            ProformaInvoices PasteObject = new ProformaInvoices();
            // Clone copies only the structure of the error table, giving an empty table to collect
            // errors in.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            int currentCellIndex = dataTreeGridView1.CurrentColumnIndex;
            // Row count before pasting, which is the index of the first row appended below; with
            // 20 rows it is 20.
            int currentLAst = dataTreeGridView1.SourceDataTable.Rows.Count;

            foreach (DataRow PastedDataRow in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(currentRecordCount);
                currentRecordCount = currentRecordCount + 1;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Always inserts: AddNew, then fill with IsImport false, which skips Status and
                // the import status columns, then save. Item rows are matched by the copied
                // header's OA_TransactionsID, so each pasted invoice gets the items of its source.
                if (DetectCodeAndParent(PastedDataRow, true, PasteObject)
                    && fillPropertiesFromImportRow(PastedDataRow, PastedDataSet, PasteObject, true, false)
                    && (PasteObject.Update()))
                {

                    DataRow newDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                    newDataRow[PasteObject.IDFieldName] = PasteObject.ID;
                    // The grid row gets the ID and document number; ListSynchronizeOneRecord then
                    // fills the other columns from the view.
                    newDataRow["Document number"] = PasteObject.DocumentNumber;
                    dataTreeGridView1.SourceDataTable.Rows.Add(newDataRow);

                    PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);

                }
            }
            dataTreeGridView1.RefreshStatistics();
            // Places the cursor on the first pasted row, in the column that was current.
            dataTreeGridView1.SetCurrentCell(currentCellIndex, currentLAst);
            MyDORVOTRO_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            // Clearing and merging back leaves the error list holding each row's errors, once, for
            // the message below.
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);

        }
        #endregion

        #region ===== fillPropertiesFromImportRow ======
        /// <summary>
        /// Copies one header row and its item rows from an import or paste DataSet into
        /// ImportObject, which DetectCodeAndParent has already prepared. Header fields are set only
        /// for columns present in the first table; item lines are rebuilt through a Checked column
        /// so ItemsView ends up with exactly the lines found in the second table. Returns false
        /// when the database error list is not empty at the end, so a bad document date fails the
        /// row even though filling goes on.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, ProformaInvoices ImportObject, bool InsertImportedRecords, Boolean IsImport = true)
        {
            // An empty ID cell stops the row; the message gives the 1-based row number, such as 3
            // for the third row.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            // These four IDs are zeroed on every row; the file supplies only codes, names,
            // accounts and addresses for receiver and supplier.
            ImportObject.SupplierID = 0;
            ImportObject.SupplierBankID = 0;
            ImportObject.ReceiverID = 0;
            ImportObject.ReceiverBankID = 0;

            DateTime tmpDateTime;

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date"))
            {
                // DateTime.TryParse uses the current culture; an unparsable date leaves
                // DocumentDate unchanged and logs an error, which fails the row at the end.
                if (DateTime.TryParse(row["Document date"].ToString(), out tmpDateTime))
                {
                    ImportObject.DocumentDate = tmpDateTime;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Document date" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number"))
            {
                // Text values are trimmed, except Comment and Currency below, which are taken as
                // they are.
                ImportObject.TransactionDocumentNumber = row["Document number"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver code"))
            {
                ImportObject.ReceiverCode = row["Receiver code"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver bank code"))
            {
                ImportObject.ReceiverBankCode = row["Receiver bank code"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver bank name"))
            {
                ImportObject.ReceiverBankName = row["Receiver bank name"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver bank account"))
            {
                ImportObject.ReceiverBankAccount = row["Receiver bank account"].ToString().Trim(); ;
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver address"))
            {
                ImportObject.ReceiverAddress = row["Receiver address"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier"))
            {
                ImportObject.Supplier = row["Supplier"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier bank code"))
            {
                ImportObject.SupplierBankCode = row["Supplier bank code"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier bank name"))
            {
                ImportObject.SupplierBankName = row["Supplier bank name"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier bank account"))
            {
                ImportObject.SupplierBankAccount = row["Supplier bank account"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier address"))
            {
                ImportObject.SupplierAddress = row["Supplier address"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
            {
                ImportObject.DocumentComment = row["Comment"].ToString();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Is rate fixed"))
            {
                ImportObject.IsRateFixed = MyDORVOTRO_Tools.GetBooleanValue(row["Is rate fixed"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Currency"))
            {
                ImportObject.Currency = row["Currency"].ToString();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Rate"))
            {
                ImportObject.Rate = MyDORVOTRO_Tools.GetDoubleValue(row["Rate"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre"))
            {
                ImportObject.CostCentreName = row["Cost centre"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Price type"))
            {
                ImportObject.SalePriceType = MyDORVOTRO_Tools.GetStringValue(row["Price type"].ToString());
            }

            // ItemsView gets a Checked column if it lacks one; it marks which item lines survive
            // this row.
            if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportObject.ItemsView, "Checked"))
            {
                ImportObject.ItemsView.Columns.Add("Checked", typeof(bool));
            }

            // Status is taken only when importing; pasted invoices do not take Status from the
            // copied data.
            if (IsImport)
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Status"))
                {
                    ImportObject.Status = MyDORVOTRO_Tools.GetStringValue(row["Status"].ToString());
                }
            }

            int ItemsCount;
            // All existing item lines start unchecked; only lines matched or added below are
            // checked, and the rest are deleted at the end.
            for (ItemsCount = 0; ItemsCount < ImportObject.ItemsView.Rows.Count; ItemsCount++)
            {
                ImportObject.ItemsView.Rows[ItemsCount]["Checked"] = false;
            }

            // Inserting: item rows are chosen by the header row's OA_TransactionsID value from the
            // file and all appended as new lines. Updating: they are chosen by the loaded record's
            // ID and matched to existing lines by OA_ManagerialEntriesID.
            if (InsertImportedRecords)
            {
                // The filter quotes the value, for example [OA_TransactionsID]= '7'.
                DataRow[] dataRows = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" +
                                                                       row["OA_TransactionsID"].ToString() + "'");
                // A header without item rows is logged as information, copied into the row's
                // status columns and cleared at once, so on its own it does not fail the row.
                if (dataRows.Length == 0)
                {
                    // Only imported tables carry the OA_Import status columns, so a paste skips
                    // this.
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString()
                        + " <T>cann't found in table</T> Table1.", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Information, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

                for (int dataRowsCount = 0; dataRowsCount < dataRows.Length; dataRowsCount++)
                {
                    // Each item row becomes a new, checked line at the end of ItemsView.
                    ImportObject.ItemsView.Rows.Add();
                    int foundRowsCount = ImportObject.ItemsView.Rows.Count - 1;
                    ImportObject.ItemsView.Rows[foundRowsCount]["Checked"] = true;

                    // Each field is copied in its own try with an empty catch, so a column missing
                    // from the file or from ItemsView, or a value it rejects, only skips that
                    // field.
                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsCount]["OA_ItemsID"] = dataRows[dataRowsCount]["OA_ItemsID"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsCount]["VATRate"] = dataRows[dataRowsCount]["VATRate"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsCount]["ExciseRate"] = dataRows[dataRowsCount]["ExciseRate"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsCount]["Quantity"] = dataRows[dataRowsCount]["Quantity"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsCount]["Unit"] = dataRows[dataRowsCount]["Unit"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsCount]["Price"] = dataRows[dataRowsCount]["Price"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsCount]["VAT"] = dataRows[dataRowsCount]["VAT"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsCount]["Excise"] = dataRows[dataRowsCount]["Excise"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsCount]["Amount"] = dataRows[dataRowsCount]["Amount"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsCount]["Price"] = dataRows[dataRowsCount]["Price"];
                    }
                    catch { }

                    try
                    {
                        // Quantity in register unit is copied only when it is not zero, leaving
                        // the line's own value otherwise.
                        if (MyDORVOTRO_Tools.GetDoubleValue(dataRows[dataRowsCount]["Quantity in register unit"].ToString()) != 0)
                        {
                            ImportObject.ItemsView.Rows[foundRowsCount]["Quantity in register unit"] = dataRows[dataRowsCount]["Quantity in register unit"];
                        }
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsCount]["Cost centre"] = dataRows[dataRowsCount]["Cost centre"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsCount]["Comment"] = dataRows[dataRowsCount]["Comment"];
                    }
                    catch { }

                }
            }
            else
            {
                // In update mode the lookup uses ImportObject.ID loaded by Get, not the header
                // row's OA_TransactionsID cell.
                DataRow[] dataRows = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" +
                                       ImportObject.ID.ToString() + "'");

                if (dataRows.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString()
                        + " <T>cann't found in table</T> Table1.", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Information, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorDataTable.Rows.Count - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

                for (int dataRowsCount = 0; dataRowsCount < dataRows.Length; dataRowsCount++)
                {
                    int tmpID = MyDORVOTRO_Tools.GetIntValue(dataRows[dataRowsCount]["OA_ManagerialEntriesID"].ToString());
                    int foundRowsID = MyDORVOTRO_Tools.FindInDataTable(ImportObject.ItemsView, "OA_ManagerialEntriesID", tmpID.ToString());
                    if (foundRowsID == -1)
                    {
                        ImportObject.ItemsView.Rows.Add();
                        foundRowsID = ImportObject.ItemsView.Rows.Count - 1;
                    }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["Checked"] = true;
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["OA_TransactionsID"] = dataRows[dataRowsCount]["OA_TransactionsID"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["OA_ItemsID"] = dataRows[dataRowsCount]["OA_ItemsID"];
                    }
                    catch { }

                    // Update mode also copies OA_TransactionsID and OA_StockUnitsID, which the
                    // insert branch does not.
                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["OA_StockUnitsID"] = dataRows[dataRowsCount]["OA_StockUnitsID"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["VATRate"] = dataRows[dataRowsCount]["VATRate"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["ExciseRate"] = dataRows[dataRowsCount]["ExciseRate"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["Quantity"] = dataRows[dataRowsCount]["Quantity"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["Unit"] = dataRows[dataRowsCount]["Unit"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["Price"] = dataRows[dataRowsCount]["Price"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["VAT"] = dataRows[dataRowsCount]["VAT"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["Excise"] = dataRows[dataRowsCount]["Excise"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["Amount"] = dataRows[dataRowsCount]["Amount"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["Price"] = dataRows[dataRowsCount]["Price"];
                    }
                    catch { }

                    try
                    {
                        if (MyDORVOTRO_Tools.GetDoubleValue(dataRows[dataRowsCount]["Quantity in register unit"].ToString()) != 0)
                        {
                            ImportObject.ItemsView.Rows[foundRowsID]["Quantity in register unit"] = dataRows[dataRowsCount]["Quantity in register unit"];
                        }
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["Cost centre"] = dataRows[dataRowsCount]["Cost centre"];
                    }
                    catch { }

                    try
                    {
                        ImportObject.ItemsView.Rows[foundRowsID]["Comment"] = dataRows[dataRowsCount]["Comment"];
                    }
                    catch { }

                }
            }

            // Deletes every line left unchecked, that is, existing lines the file did not mention.
            for (ItemsCount = 0; ItemsCount < ImportObject.ItemsView.Rows.Count; ItemsCount++)
            {
                if (!MyDORVOTRO_Tools.GetBooleanValue(ImportObject.ItemsView.Rows[ItemsCount]["Checked"].ToString()))
                {
                    ImportObject.ItemsView.Rows[ItemsCount].Delete();
                }
            }

            // AcceptChanges commits the deletions, removing those rows from ItemsView before the
            // caller's Update saves the object.
            ImportObject.ItemsView.AcceptChanges();

            // Any error still in the list from this row's checks fails the row; ListImportData
            // then copies the last one into the status columns.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }
        #endregion
        #endregion

        #region Duplicate
        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }
        #endregion

        #region Attach
        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the attachment dialog modally for the current record and refreshes that record's
        /// grid row from the view after the dialog closes, so changes made there show at once.
        /// Without a current row nothing happens.
        /// </summary>
        private void ShowAttach()
        {
            int tmpID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            tmpID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyProformaInvoices.IDFieldName].ToString());
            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog
                                                                         , ActiveDatabase
                                                                         , MyDORVOTRO_Interface
                                                                         , tmpID
                                                                         , 0
                                                                         , 0
                                                                         , false
                                                                         , 0
                                                                         , 0
                                                                         , 0
                                                                         , 0
                                                                         );
            MyFormBinaryDocuments.ShowDialog();
            MyProformaInvoices.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyProformaInvoices.ViewName, MyProformaInvoices.IDFieldName, tmpID);


        }

        /// <summary>
        /// The grid's attach request takes the same path as the button and the menu.
        /// </summary>
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }
        #endregion

        #region dataTreeGridView1_CellFormatting
        /// <summary>
        /// Replaces the numeric VAT type in the two VAT type columns with its translated name from
        /// VATTypes. A value of 1 shows VATTypes[2]; values outside -1 to 2 keep their number. The
        /// empty catch covers cells with a null value or indexes the lookup cannot reach, so the
        /// handler itself never throws.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int VATType = 0;
            try
            {
                DataGridViewRow row = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                DataGridViewColumn column = dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex];

                switch (column.Name)
                {
                    case "Owner VAT type":
                        {
                            VATType = MyDORVOTRO_Tools.GetIntValue(row.Cells["Owner VAT type"].Value.ToString());
                            if (VATType >= -1 && VATType <= 2)
                            {
                                e.Value = VATTypes[VATType + 1];
                            }
                            break;
                        }
                    case "DebitorCreditor VAT type":
                        {
                            VATType = MyDORVOTRO_Tools.GetIntValue(row.Cells["DebitorCreditor VAT type"].Value.ToString());
                            if (VATType >= -1 && VATType <= 2)
                            {
                                e.Value = VATTypes[VATType + 1];
                            }
                            break;
                        }

                }
            }
            catch
            {
            }

        } 
        #endregion

        #region Grouping
        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }
        #endregion

        #region Log
        #region ===== [dataTreeGridView1] beforesho log ====
        /// <summary>
        /// Replaces the grid's log view with FormRecordLog for the OA_Transactions table, opened
        /// without blocking under the parent form. The record ID comes from the OA_TransactionsID
        /// column of row e.RowIndex; a negative index leaves it 0.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, VELVETRO.BeforeShowLogArgs e)
        {
            e.Cancel = true;

            int rID = 0;

            if (e.RowIndex >= 0)
            {
                rID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());

            }


            VELVETRO.FormRecordLog MyfrmRecordLog = new VELVETRO.FormRecordLog(MyDORVOTRO_Interface
                                                                           , ActiveDatabase
                                                                           , "MelroRo"
                                                                           , "OA_Transactions"
                                                                           , rID
                                                                           , true
                                                                           , ""
                                                                            );
            // A restore in the log window is carried out by JaldaDorTools, and the restored record
            // is added back through GetRestoredRecord.
            MyfrmRecordLog.BeforeFormRestoreLog += new VELVETRO.BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);

            MyfrmRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyfrmRecordLog.Show();
        }
        #endregion

        #region ===== Log event ====
        /// <summary>
        /// Runs when the log window asks to restore entries: a new JaldaDorTools instance restores
        /// the chosen log IDs for "ProformaInvoices" and reports through AfterRestoreLog.
        /// </summary>
        private void EventMaintRestoreLog(Object selder, VELVETRO.BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
            MyJaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "ProformaInvoices");
        }
        #endregion

        #region ===== Restore ====
        /// <summary>
        /// Adds the record the same way GetUpdateID adds an insert: a row with only the ID,
        /// refilled from the view, then located, counted and given the cursor in the column that
        /// was current.
        /// </summary>
        private void GetRestoredRecord(Object selder, AfterRestoreLogArgs e)
        {
            int columnIndex = dataTreeGridView1.GetGridViewColIndex();

            DataRow newDataRow = dataTreeGridView1.SourceDataTable.NewRow();
            newDataRow[MyProformaInvoices.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(newDataRow);


            MyProformaInvoices.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyProformaInvoices.ViewName, MyProformaInvoices.IDFieldName, e.IDValue);
            int foundRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyProformaInvoices.IDFieldName, e.IDValue.ToString(), 0, false, false);

            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(columnIndex, foundRowIndex);
            dataTreeGridView1.Focus();
        }
        #endregion
        #endregion

        #region ===== FormClosed ====
        /// <summary>
        /// Final cleanup after FormClosing has saved the settings: drops the table, disposes the
        /// helpers, the business object and the grid, and forces a collection when EnableLaunchGCC
        /// is "1".
        /// </summary>
        private void FormProformaInvoices_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyProformaInvoices.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

        }
        #endregion

    }
}
