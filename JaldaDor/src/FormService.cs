/*
 * Lists service records from the database in a grid control and lets the user browse, edit,
 * delete, import, restore from the record log and attach documents, or pick records and hand their
 * IDs back to the caller. The constructors store the database object, the mode and the arguments,
 * and then Init runs. Init restores or receives the filter and sort, loads the table through a
 * Service object and binds it to the grid. Later grid events reload the whole table, resynchronise
 * single rows after a dialog, or import a file row by row, and most steps report through the
 * database's shared error list. On closing, the settings are saved per form name and database, and
 * the GetServiceID event carries the selection and whether Choose was used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using JaldaDor.Properties;
using VELVETRO;

namespace JaldaDor {
    /// <summary>
    /// List window for service items. In Normal mode it is a plain browser. In any other mode it is
    /// a picker with Choose and Close buttons, and it hands the chosen IDs back through
    /// GetServiceID.
    /// </summary>
    public class FormService : Form, TranslateMDI {
        /// <summary>
        /// Raised from FormClosing on every close, not only after Choose. Handlers must check the
        /// OK flag in the event args before using the IDs.
        /// </summary>
        public event GetServiceIDEventHandler GetServiceID;

        /// <summary>
        /// Raises GetServiceID only when a handler is attached. In this class FormClosing is its
        /// one caller.
        /// </summary>
        protected virtual void OnGetServiceID(GetServiceIDEventArgs e) {
            if (GetServiceID != null) GetServiceID(this, e);
        }
        #region Membership

        /// <summary>
        /// This identifier is handed to the grid in SetDataSourse together with the tool strips and
        /// the Tools menu item. Nothing else in this class reads it.
        /// </summary>
        private string TaskMenuGUID = "8CC7A875-9A05-48B1-82B6-51608AE41B38";
        /// <summary>
        /// Internal import column names. They are passed to the grid, to back-translation of the
        /// file headers, and to the results window, and they are the names
        /// fillPropertiesFromImportRow reads by.
        /// </summary>
        private string ColumnNamesForImport = "OA_ItemsID,Code,Name,Comment,Group,Unit,VAT type,Cost unit,Cost unit code,Item group code";

        /// <summary>
        /// FilterXML is the filter as the grid builds it. Filter below is the WHERE text derived
        /// from it, and the two must be updated together.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text in the form the grid builds it. Init takes it from the caller or from saved
        /// settings, AfterConstructSort replaces it, and RefreshGrid and FormClosing read it.
        /// </summary>
        private string SORT_String = "";

        /// <summary>
        /// Shared helper for settings, translation, error display and grid lookups. FormClosed
        /// disposes it.
        /// </summary>
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// Value-conversion helper (GetIntValue, GetStringValue, GetDoubleValue). FormClosed
        /// disposes it too.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// MyService supplies the view name and the ID field name used throughout, and it does the
        /// list loads, deletes and single-row syncs. Import and ID sync create separate Service
        /// objects, so this one is not reloaded by them.
        /// </summary>
        private Service MyService = new Service();
        /// <summary>
        /// Part of every settings key, so saved filters and sorts are kept apart per database.
        /// </summary>
        private string DBName;
        /// <summary>
        /// After Init this holds the WHERE text passed to ListFillData and ListRefresh. Before
        /// Init, the picker constructor puts the caller's filter XML in it.
        /// </summary>
        private string Filter = "";
        /// <summary>
        /// The table Init loads and RefreshGrid replaces. Row edits and lookups go through the
        /// grid's SourceDataTable instead.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Source of the connections and the EnableLaunchGCC flag, and owner of the error list that
        /// most calls here write into and that ShowErrorMessage and ErrorsCount read.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Null until TranslateMDIForm runs in Init. After that the VAT and depreciation loops use
        /// it, and so does the delete error message.
        /// </summary>
        private ResourceManager LocRM;

        /// <summary>
        /// Decides which of the two connection fields the constructors fill. The other one stays
        /// null.
        /// </summary>
        private bool isDBCompactEdition = false;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;

        /// <summary>
        /// Stays false unless the picker constructor sets it. When false in a non-MDI mode, Init
        /// hides Choose and Close and stretches the grid, and KeyDown ignores Return.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Three entries, indexed by enum value. Init fills them, and CellFormatting only indexes
        /// 0..2.
        /// </summary>
        private string[] VATTypes = new string[3];
        /// <summary>
        /// Comma-separated IDs, e.g. "12,15,20". On input it preselects rows on Load.
        /// buttonOK_Click rebuilds it from the selection.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// MDIChildForm selects the embedded layout and the Name/DBName settings keys, and it turns
        /// KeyDown off. Every other value follows the picker branches.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Seven entries, filled in Init from the enum values 0..6.
        /// </summary>
        private string[] DepreciationAccrueTypes = new string[7];
        #endregion
        #region Init
        /// <summary>
        /// Normal-mode constructor. Exceptions from Init are logged into the database error list
        /// instead of thrown, so the form still opens with whatever was loaded.
        /// </summary>
        public FormService(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface) {
            // This constructor leaves ShowChooseButton false and SelectedIDs, Filter and
            // SORT_String empty. So in a non-MDI mode it opens without Choose and Close, with no
            // preselection and with the saved selection sort.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only the connection that matches the database kind is copied.
            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // The controls must exist before Init, because Init moves, sizes and configures them.
            InitializeComponent();
            try {
                Init();
            } catch (Exception ex) {
                // Logged with number -1 and the form name as the source. If the entry is still in
                // the list, FormService_Load shows it when the form opens.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Picker constructor. pFilter_String is filter XML, not a WHERE clause, because Init
        /// converts it. An empty pSORT_String falls back to the sort saved for selection mode.
        /// </summary>
        public FormService(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true) {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            // Kept for FormService_Load, which marks these rows once the grid has focus.
            SelectedIDs = pSelectedIDs;
            // For now Filter holds the caller's filter XML. Init moves it into FilterXML and
            // replaces Filter with its WHERE text.
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            // False hides the buttons and gives their row to the grid, as Init computes below.
            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;

            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();

            // A taskbar entry is shown when the form has no owner at this point of construction,
            // and hidden when it has one.
            if (this.Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;

            try {
                Init();
            } catch (Exception ex) {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// The order matters. TranslateMDIForm sets LocRM, and the VAT and depreciation texts are
        /// translated with LocRM, so those loops must stay after it.
        /// </summary>
        private void Init() {
            // MDIChildForm: the form shows only the grid, docked to fill it. The caller's
            // container supplies the surrounding frame, so the buttons are hidden and no minimum
            // size is kept.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            } else {
                // The application-wide wait cursor plus DoEvents makes the busy cursor visible
                // before the slow load starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                // The picker modes show the three tool strips inside the form itself and drop the
                // minimise box.
                this.MinimizeBox = false;
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                // With AutoSize off and Dock None, the three tool strips are laid side by side by
                // hand, and the grid starts just below the action strip.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                // Tools starts where Action ends. With the designer values, Action at X 0 and 156
                // wide puts Tools at X 156, and Tools 322 wide puts Miscellaneous at X 478.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                // With the designer values the grid top is 1 + 25 = 26, just under the strips.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton) {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without the buttons the grid also takes the button row. With the designer
                    // sizes that gives 390-1-25+24-2 = 386 pixels, against 390-1-25-2 = 362 when
                    // the buttons are shown.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                } else
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }

            // The same set of grid features is enabled in both modes. Inserts, updates, deletes,
            // the log and attachments still pass through the Before handlers below, which cancel
            // the grid's own action or do the work.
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
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;



            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) {
                this.MinimumSize = new Size(0, 0);
                // Normal mode restores both filter and sort under the key Name/DBName. Picker mode
                // keys its sort as Name/Selection+DBName, so a picker never overwrites the main
                // list's sort, and it never restores or saves a filter.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            } else {
                // FilterXML is handed to the grid in SetDataSourse, so the grid starts out showing
                // the caller's filter.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // A sort passed by the caller wins over the saved one. For example, an empty
                // pSORT_String reads key FormService/Selection plus the database name.
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }

            // On a load failure the error is shown but binding still goes on, so the grid opens
            // with whatever the table holds.
            if (!MyService.ListFillData(ActiveDatabase, ref DataTable, 0, Filter)) {
                // Shows the collected errors, with the executing assembly's name given as the
                // translation source.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // The grid's import dialog and ListImportData's back-translation then work from the
            // same internal names.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;

            // The grid receives this namespace as the name to translate its texts under.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the loaded table with the view name, the form name, the initial filter XML and
            // the sort. It also passes the two tool strips and the Tools menu item to the grid.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyService.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML,
                                            SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            TranslateMDIForm();

            // The array index equals the enum value. CellFormatting relies on this to map a stored
            // number to its text.
            for (int i = 0; i < 3; i++)
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(((VATTypeItemENUM)i).ToString(), LocRM);

            for (int i = 0; i < 7; i++)
                DepreciationAccrueTypes[i] = MyVELVETRO_Tools.TranslateString(((DepreciationAccrueMethodENUM)i).ToString(), LocRM);





            // Undoes whichever cursor change this mode made at the start of Init.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) {
                Cursor.Current = Cursors.Default;
            } else {
                Application.UseWaitCursor = false;
            }
            // Shows any errors collected in the database error list during the whole Init.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Reloads the whole table with the current WHERE text and sort. Callers then give
        /// DataTable back to the grid through their event args.
        /// </summary>
        void RefreshGrid() {
            DataTable = null; //GC.Collect() will not clean resources badly witout this row
            // A collection is forced only when the database setting is exactly the string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
            // DataTable is passed by ref, so ListRefresh can assign the reloaded table to the
            // field.
            MyService.ListRefresh(ref DataTable, Filter, SORT_String);
            // Errors are shown after every reload, so a failed refresh is reported at once.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

        }
        /// <summary>
        /// Translates the form and keeps the resource manager that TranslateForm returns in LocRM,
        /// which the later translations here use.
        /// </summary>
        public void TranslateMDIForm() {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }
        #endregion
        #region FormEvents
        /// <summary>
        /// The grid must have focus before the preselected IDs passed by the caller are marked.
        /// </summary>
        private void FormService_Load(object sender, EventArgs e) {
            // Applies the options saved under this form's name. FormClosing stores them again with
            // SaveFormOptionsInToUI.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            // Shows any errors still in the list, including one a constructor logged from Init.
            if (ActiveDatabase.ErrorsCount() > 0) {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.treeGridView1.Select();
            // For example, SelectedIDs "12,15" marks the grid rows whose ID field holds 12 and 15.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyService.IDFieldName);
        }

        /// <summary>
        /// Normal mode saves filter and sort, and picker mode saves only its own sort key. The
        /// event is raised last, after the settings are stored.
        /// </summary>
        private void FormService_FormClosing(object sender, FormClosingEventArgs e) {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            } else {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            // The grid style is saved on every close, in both modes.
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            // OKClicked is false unless Choose succeeded, so Close, Escape and the window's close
            // box raise the event with OK false. SelectedIDs goes out as last set.
            OnGetServiceID(new GetServiceIDEventArgs(SelectedIDs, OKClicked));
        }
        /// <summary>
        /// The new filter is turned into a WHERE clause and the list is reloaded. The fresh table
        /// is handed back to the grid through the args.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            // FilterXML is kept so that FormClosing can save it in MDIChildForm mode, and Filter
            // gets its WHERE text for RefreshGrid.
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            // The grid receives the freshly loaded table, not a filtered view of the old one.
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The grid's own insert is cancelled, and the record is edited in FormServiceUpdate
        /// instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e) {
            e.Cancel = true;
            // Control then moves to CallFormUpdate, which opens the dialog and, after OK, adds the
            // new row to the grid.
            CallFormUpdate(ActionTypeENUM.ActionType_Insert, e.AddChild);
        }

        /// <summary>
        /// Raised by the grid before it refreshes. The table is reloaded with the stored filter and
        /// sort and handed back through the args.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Called once per row being deleted. Progress is started only on the first call. A failed
        /// delete cancels the rest and closes the progress here; otherwise AfterEndDelete closes
        /// it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e) {
            // The progress range is the number of rows to delete. For example, three marked rows
            // give ProgressStart(3).
            if (e.IsProgressStart) MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length);
            // The ID comes from the grid's source table at the event's row index and is parsed
            // with int.Parse, so a non-numeric ID cell throws.
            if (!MyService.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyService.IDFieldName].ToString()),
                                      ActiveDatabase)) {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            // Called after every row, whether the delete succeeded or failed.
            MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e) {
            // Cancelled like an insert, so the edit happens in the dialog and not in the grid
            // cell.
            e.Cancel = true;
            CallFormUpdate(ActionTypeENUM.ActionType_Update, false);
        }

        /// <summary>
        /// Set only by a successful Choose and passed on in the GetServiceID args.
        /// </summary>
        private bool OKClicked = false;
        /// <summary>
        /// Public so a caller can read one ID after the dialog. It stays 0 until Choose succeeds
        /// with at least one row.
        /// </summary>
        public int SelectedID = 0;

        /// <summary>
        /// SelectedIDs is cleared first, so an empty selection leaves it empty, sounds the grid
        /// alarm and keeps the form open. SelectedID ends up holding the ID of the last selected
        /// row.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e) {
            SelectedIDs = "";
            // The returned indexes point into SourceDataTable, and the ID lookups below use them
            // that way.
            int[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (RowIndexes != null && RowIndexes.Length > 0)
                for (int i = 0; i < RowIndexes.Length; i++) {
                    // For example, rows with IDs 12 and 15 build "12", then "12,15", and
                    // SelectedID ends as 15.
                    if (SelectedIDs != "") SelectedIDs = SelectedIDs + ",";
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyService.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyService.IDFieldName].ToString());
                }

            if (RowIndexes == null || RowIndexes.Length == 0) { dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            OKClicked = true;
            // A ShowDialog caller sees OK. Close also ends a modeless form.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void buttonClose_Click(object sender, EventArgs e) {
            // Closing here leaves OKClicked false, so the GetServiceID args report no choice.
            this.Close();
        }

        #endregion
        #region Update
        /// <summary>
        /// View does nothing. After OK the grid row is refreshed from the view, and the cursor
        /// returns to the same column on the edited record's row.
        /// </summary>
        private void CallFormUpdate(ActionTypeENUM pUpdateAction, bool AddChild) {
            if (pUpdateAction == ActionTypeENUM.ActionType_View) return;
            // The column and row are saved before the dialog, so the cursor can return to the same
            // column afterwards.
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int SelectedRowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int ID_value = 0;
            // The ID is read from the current row only when the action's enum value is above zero.
            // Otherwise the update form gets ID 0.
            if (pUpdateAction > 0) ID_value = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyService.IDFieldName].ToString());
            // The dialog gets the action, the ID read above and the database. Owner is set next so
            // the dialog belongs to this form.
            FormServiceUpdate frm = new FormServiceUpdate(pUpdateAction, ID_value, ActiveDatabase, MyDORVOTRO_Interface);
            frm.Owner = this;
            // When the dialog is not closed with OK, the grid is left untouched.
            if (frm.ShowDialog() == DialogResult.OK) {
                // After OK, frm.ID holds the record's ID. For an insert it is the new record's ID,
                // which the stub row below needs.
                ID_value = frm.ID;
                if (pUpdateAction == ActionTypeENUM.ActionType_Insert) {
                    // A new record has no row yet. A stub holding only the ID is added so that
                    // ListSynchronizeOneRecord has a row to fill.
                    DataRow tmpdr = dataTreeGridView1.SourceDataTable.NewRow();
                    tmpdr[MyService.IDFieldName] = frm.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(tmpdr);
                }
                // Only this one row is reloaded from the view by its ID, so the rest of the grid
                // keeps its rows and order.
                MyService.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyService.ViewName, MyService.IDFieldName, ID_value);
                // The grid row is found by its ID text, so the cursor lands on the edited record
                // wherever the grid shows it.
                SelectedRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyService.IDFieldName, ID_value.ToString(), 0, false, false);
                dataTreeGridView1.SetCursor(ColIndex, SelectedRowIndex);
                dataTreeGridView1.Focus();
            }
        }
        /// <summary>
        /// The menu and tool strip handlers from here on only forward to the grid. Each command has
        /// a menu item and a button that call the same grid method.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.StartEditing();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.DeleteMarkedRecords();
        }
        #endregion
        #region Tools
        private void printToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormFind();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormSort();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormFilter();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormExport();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.RefreshGrid();
        }
        #endregion
        #region ToolStripButtons
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e) {
            dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e) {
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e) {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e) {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormExport();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e) {
            dataTreeGridView1.RefreshGrid();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowRecordLog();
        }
        private void toolStripButtonImport_Click(object sender, EventArgs e) {
            // The button and the menu item pass the same arguments. The file choice it produces is
            // read back from the grid in the import handler.
            dataTreeGridView1.ShowFormImport("", true, true);
        }
        private void importToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormImport("", true, true);
        }


        #region Import / Export

        /// <summary>
        /// Reads the file into a table, then imports it row by row. A read failure shows the
        /// reader's message and returns before the grid is touched. Row failures show the collected
        /// errors, but the grid is still synchronised and the per-row report is still shown.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick_1(object sender, ImporFormOKClickArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            DataTable tmpResultsDataTable = new DataTable();
            // ImportData reads the chosen file into tmpResultsDataTable and keeps its error text
            // in ErrorDescription.
            ImportData Import = new ImportData();
            // The import works on its own Service object, so the loading done by AddNew and Get
            // never touches MyService.
            Service NewServiceForImport = new Service();

            bool FileReadResult = true;
            bool ImportFileRowsResults = true;

            // The file type and the path come from the grid's import dialog.
            FileReadResult = Import.ImportDataTable(MyDORVOTRO_Interface, ref tmpResultsDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);
            if (FileReadResult)
                ImportFileRowsResults = ListImportData(ActiveDatabase, tmpResultsDataTable, e.InsertImportedRecords, NewServiceForImport);

            Cursor.Current = Cursors.Default;
            // A read failure shows the reader's own ErrorDescription, not the database error list.
            if (!FileReadResult) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", Import.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO"); return; }
            if (!ImportFileRowsResults) MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

            //Synchronize grid rows with imported rows
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(tmpResultsDataTable, ref dataTreeGridView1, MyService.IDFieldName)) {
                // The report gets the results table with its OA_Import result columns, the insert
                // flag and the internal column names, so it can show the outcome of each row.
                FormFormImportResult FormResults = new FormFormImportResult(tmpResultsDataTable, MyDORVOTRO_Interface, dataTreeGridView1, MyService.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                // Owned by the parent form and shown without blocking, so the report stays open
                // while the user works.
                FormResults.Owner = MyVELVETRO_Tools.GetParentForm(this);
                FormResults.Show();
                try {
                    // Moves the cursor to the first imported row. An empty table or a missing ID
                    // makes this throw, and that failure is ignored.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, NewServiceForImport.IDFieldName, tmpResultsDataTable.Rows[0][NewServiceForImport.IDFieldName].ToString(), -1, true, false);
                } catch { }
            }
        }
        /// <summary>
        /// Headers are translated back to internal names first, because every later lookup is by
        /// internal name. An empty file returns true before the result columns are added.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, Service ImportObject) {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);
            // If the ID column is missing, import stops before any row is written and error 51003
            // is in the list.
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject)) return false;
            // With zero rows no progress is started and true is returned.
            int RowsCount = ImportedDataTable.Rows.Count;
            if (RowsCount == 0) return true;
            // The progress range equals the row count, and the caption adds the form's Text, for
            // example "Import: Service" with the designer text.
            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + Text);
            bool ResultOK = true;
            int I = 0;
            // Result columns read by the import report. Every row starts as failed and is marked
            // succeeded only after Update.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            foreach (DataRow row in ImportedDataTable.Rows) {
                row["OA_ImportSucceeded"] = false;
                // Progress receives the index before the increment, so it runs from 0 to count-1.
                MyDORVOTRO_Interface.Progress(I);
                I++;
                // The same Service object serves every row. AddNew or Get reloads it before the
                // row's values are applied.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportObject) && ImportObject.Update()) {
                    // The ID written back is the one Update left on the object. For inserted rows
                    // it puts the new ID into the row, where the grid sync and the report read it.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                } else {
                    // Only the newest error is copied onto the row. The error list is then
                    // cleared, because fillPropertiesFromImportRow fails on any error still in the
                    // list, and a leftover error would fail every later row.
                    int lastIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (lastIndex > -1) {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(lastIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(lastIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(lastIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            // Always paired with the ProgressStart above, because the empty-file return comes
            // before that start.
            MyDORVOTRO_Interface.ProgressFinish();
            // Row failures are recorded in the row's result columns, not in this return value.
            return ResultOK;
        }
        /// <summary>
        /// In insert mode a fresh record is created. In update mode the record is loaded by the
        /// row's ID, and a missing or unparsable ID makes the row fail.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, Service ImportObject) {
            // Both AddNew and Get load the shared object again, so values from the previous row do
            // not carry over.
            if (InsertImportedRecords) {
                if (!ImportObject.AddNew(ActiveDatabase)) return false;
            } else { if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase)) return false; }
            return true;
        }
        /// <summary>
        /// The file must have a column named after IDFieldName. Otherwise error 51003 naming that
        /// column is added and false is returned.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, Service ImportObject) {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName)) {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            return true;
        }
        /// <summary>
        /// The ID cell must be non-empty even when inserting. The reported row number is 1-based.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, Service ImportObject) {
            if (row[ImportObject.IDFieldName].ToString() == "") {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }
            bool ResultOK = true;

            // Each column is read in its own try, so a column absent from the file is skipped and
            // the value set by AddNew or Get is kept.
            try { ImportObject.Code = row["Code"].ToString().Trim(); } catch { }
            try { ImportObject.Name = row["Name"].ToString().Trim(); } catch { }
            try { ImportObject.Comment = row["Comment"].ToString().Trim(); } catch { }
            try { ImportObject.Unit = row["Unit"].ToString().Trim(); } catch { }
            try { ImportObject.OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(row["OA_StockUnitsID"].ToString().Trim()); } catch { }

            try {
                // The value must be a defined VATTypeENUM value and also lie within 0..2. "3" adds
                // the error and fails the row, while "1" becomes VATTypeItemENUM 1. A file without
                // the column throws, and the catch leaves VATType as loaded.
                if (!Enum.IsDefined(typeof(VATTypeENUM), MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString())) || MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString()) < 0 || MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString()) > 2) {
                    ActiveDatabase.ErrorAdd(-1, "", "<T>Invalid</T> <T>VAT type</T> [" + row["VAT type"].ToString() + "].\n<T>Available</T> <T>Value</T> [0,1].", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "");
                    // This return skips the remaining columns. The error stays in the list until
                    // ListImportData copies it onto the row and clears it.
                    return false;
                } else ImportObject.VATType = (OA_BusinessObject.VATTypeItemENUM)MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString());
            } catch { }

            // Cost unit, group and their codes are taken as they are, without trimming, unlike the
            // text fields above.
            try { ImportObject.CostUnit = row["Cost unit"].ToString(); } catch { }
            try { ImportObject.CostUnitCode = row["Cost unit code"].ToString(); } catch { }
            try { ImportObject.ItemGroup = row["Group"].ToString(); } catch { }
            try { ImportObject.ItemGroupCode = row["Item group code"].ToString(); } catch { }
            try { ImportObject.SalePrice = MyDORVOTRO_Tools.GetDoubleValue(row["Sale price"].ToString(), 8); } catch { }

            // Any error in the database error list fails the row, including errors raised by the
            // earlier steps for this row.
            if (ActiveDatabase.ErrorsCount() > 0) return false;
            return ResultOK;
        }
        /// <summary>
        /// Picker mode only, and KeyPreview makes the form see keys before its controls. Escape
        /// closes the form. Return acts as Choose, but only when the Choose button is shown.
        /// </summary>
        private void FormService_KeyDown(object sender, KeyEventArgs e) {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) {
                this.Close();
            }
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this)) {
                // Null sender and args are fine here, because buttonOK_Click does not read them.
                buttonOK_Click(null, null);
            }
        }


        #endregion
        #endregion

        /// <summary>
        /// Stored so that FormClosing can save it under this mode's settings key.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e) {
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e) {
            // Only a newly created style is saved at once. Other style changes are saved in
            // FormClosing.
            if (e.IsStyleNew) dataTreeGridView1.SaveGridStyle();
        }
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e) {
            dataTreeGridView1.ShowFormOptions();
        }
        /// <summary>
        /// "-1" asks for a full grid refresh. Any other value is a comma list of IDs.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e) {
            if (e.ReturnValue.Trim() == "-1") {
                // When the event comes from another thread, the refresh runs on the grid's thread
                // through Invoke.
                if (dataTreeGridView1.InvokeRequired) dataTreeGridView1.Invoke(new MethodInvoker(() => { dataTreeGridView1.RefreshGrid(); }));
                return;
            }

            // A separate Service object loads only the returned records, so MyService is left as
            // it is.
            Service ForSyncronization = new OA_BusinessObject.Service();
            DataTable TMPDataTable = new DataTable();
            List<string> SafeIDs = new List<string>();
            // Only pieces that parse as integers reach the IN clause. For example "5, 7,x" becomes
            // IDFieldName IN (5,7).
            foreach (string IDText in e.ReturnValue.Split(new char[] { ',' })) {
                int ParsedID;
                if (int.TryParse(IDText.Trim(), out ParsedID)) SafeIDs.Add(ParsedID.ToString());
            }
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + string.Join(",", SafeIDs) + ")");
            // Stops when ShowErrorMessage returns true, and leaves the grid as it was.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;

            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0) return;

            if (dataTreeGridView1.InvokeRequired) {
                // Each returned ID's row in the grid's source table is replaced from TMPDataTable,
                // and then the grid is repainted once.
                dataTreeGridView1.Invoke(new MethodInvoker(() => {
                    DataTable SourceTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e) {

        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e) {
            // This closes the progress opened by the first BeforeStartDelete call once the grid
            // has finished the whole batch.
            MyDORVOTRO_Interface.ProgressFinish();
        }
        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e) {
            ShowAttach();
        }
        private void toolStripButtonAttach_Click(object sender, EventArgs e) {
            ShowAttach();
        }
        /// <summary>
        /// Does nothing without a current row. After the documents dialog closes, the row is
        /// reloaded from the view whatever the dialog's result.
        /// </summary>
        private void ShowAttach() {
            int ID = 0;
            // CurrentRowIndex -1 means no row is current.
            if (dataTreeGridView1.CurrentRowIndex == -1) return;
            ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyService.IDFieldName].ToString());
            // The documents window opens as a modal dialog for this record's ID.
            FormBinaryDocuments frm = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, 0, ID);
            frm.ShowDialog();
            MyService.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyService.ViewName, MyService.IDFieldName, ID);
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e) {
            // The grid's attach request takes the same path as the menu item and the button.
            ShowAttach();
        }

        /// <summary>
        /// Shows the translated VAT text instead of the stored number. Values outside 0..2 stay as
        /// stored, and any exception, such as a null cell, leaves the cell unchanged.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            try {
                // Only the VAT type column is replaced. Other columns fall through the switch and
                // keep their own values.
                DataGridViewRow tmpRow = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                string ColumnName = dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;
                switch (ColumnName) {
                    case "VAT type": {
                            // The number is read from the row's cell. For example, 2 is shown as
                            // VATTypes[2], the translated name of enum value 2.
                            int VATType = MyDORVOTRO_Tools.GetIntValue(tmpRow.Cells["VAT type"].Value.ToString());
                            if (VATType >= 0 && VATType <= 2)
                                e.Value = VATTypes[VATType];
                            break;
                        }
                }
            } catch { }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e) {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e) {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// The grid's own log is cancelled. The log window is opened for table OA_Items, with ID 0
        /// when no row is current. It is modeless and owned by the parent form.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e) {
            e.Cancel = true;
            int ID = 0;
            // The ID is read from column OA_ItemsID by name, not through IDFieldName.
            if (e.RowIndex >= 0) ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString());
            FormRecordLog RecordLogForm = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Items",ID, true, "Service");
            // Restore requests from the log window come back to EventMaintRestoreLog.
            RecordLogForm.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            // Owned by the parent form and shown without blocking, like the import report.
            RecordLogForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
            RecordLogForm.Show();
        }

        /// <summary>
        /// Restores the chosen log entries. GetRestoredRecord is called back with each restored
        /// record's ID.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e) {
            // A new tools object is made for each restore. Its AfterRestoreLog event feeds
            // GetRestoredRecord, once per restored record.
            JaldaDorTools ITMT = new JaldaDorTools();
            ITMT.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            // e.LogIDs are the log entries chosen in the log window.
            ITMT.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "");
        }
        /// <summary>
        /// Like an insert: a stub row with the ID is added, filled from the view, counted in the
        /// statistics and then selected.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e) {
            // The column index is kept so the cursor stays in the same column after the jump.
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();

            DataRow tmpdr = dataTreeGridView1.SourceDataTable.NewRow();
            tmpdr[MyService.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(tmpdr);
            // The stub row holds only the ID until this call fills it from the view.
            MyService.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyService.ViewName, MyService.IDFieldName, e.IDValue);
            int SelectedRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyService.IDFieldName, e.IDValue.ToString(), 0, false, false);

            // Statistics are recounted because the row was added outside the grid's own insert
            // path.
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(ColIndex, SelectedRowIndex);
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Helpers and the grid are disposed after the settings were saved in FormClosing. A
        /// collection is forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormService_FormClosed(object sender, FormClosedEventArgs e) {
            DataTable = null; //GC.Collect() will not clean resources badly witout this row
            // By now FormClosing has saved the settings and raised GetServiceID, so nothing reads
            // these helpers any more.
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyService.Dispose();
            dataTreeGridView1.Dispose();
            // As in RefreshGrid, a collection is forced only when the setting is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }

        #region Designer
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components. base.Dispose then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Every menu item and tool button starts disabled, and the strips and the
        /// menu start hidden. Init shows the strips in the picker modes and passes them to the
        /// grid. KeyPreview is on, so FormService_KeyDown sees keys first.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormService));
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddChild = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addChildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recordLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AttachtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.drillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRecordLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAttach = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripAction.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(0, 44);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(652, 343);
            this.dataTreeGridView1.TabIndex = 38;
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new System.EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.ImporFormOKClick += new VELVETRO.ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick_1);
            this.dataTreeGridView1.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.BeforeShowLog += new VELVETRO.BeforeShowLogEventHandler(this.dataTreeGridView1_BeforeShowLog);
            this.dataTreeGridView1.BeforeShowAttach += new VELVETRO.BeforeShowAttachEventHandler(this.dataTreeGridView1_BeforeShowAttach);
            this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new VELVETRO.AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new VELVETRO.AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(559, 390);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 24);
            this.buttonClose.TabIndex = 37;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::JaldaDor.Properties.Resources.Choose;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(456, 390);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(101, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // toolStripAction
            // 
            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStripAction.Location = new System.Drawing.Point(0, 1);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(156, 25);
            this.toolStripAction.TabIndex = 33;
            this.toolStripAction.Text = "Action";
            this.toolStripAction.Visible = false;
            // 
            // toolStripButtonAddNewRecord
            // 
            this.toolStripButtonAddNewRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNewRecord.Enabled = false;
            this.toolStripButtonAddNewRecord.Image = global::JaldaDor.Properties.Resources.New;
            this.toolStripButtonAddNewRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddNewRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
            this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
            this.toolStripButtonAddNewRecord.Click += new System.EventHandler(this.toolStripButtonAddNewRecord_Click);
            // 
            // toolStripButtonAddChild
            // 
            this.toolStripButtonAddChild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddChild.Enabled = false;
            this.toolStripButtonAddChild.Image = global::JaldaDor.Properties.Resources.AddChiled;
            this.toolStripButtonAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddChild.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUpdate.Text = "Update - F2";
            this.toolStripButtonUpdate.Click += new System.EventHandler(this.toolStripButtonUpdate_Click);
            // 
            // toolStripButtonDeleteRecord
            // 
            this.toolStripButtonDeleteRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDeleteRecord.Enabled = false;
            this.toolStripButtonDeleteRecord.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.toolStripButtonDeleteRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
            this.toolStripButtonDeleteRecord.Click += new System.EventHandler(this.toolStripButtonDeleteRecord_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Enabled = false;
            this.toolStripButtonCopy.Image = global::JaldaDor.Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Enabled = false;
            this.toolStripButtonPaste.Image = global::JaldaDor.Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(655, 24);
            this.menuStrip1.TabIndex = 32;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRecordToolStripMenuItem,
            this.addChildToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator12,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // addRecordToolStripMenuItem
            // 
            this.addRecordToolStripMenuItem.Enabled = false;
            this.addRecordToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.New;
            this.addRecordToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
            this.addRecordToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
            this.addRecordToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addRecordToolStripMenuItem.Text = "Add record";
            this.addRecordToolStripMenuItem.Click += new System.EventHandler(this.addRecordToolStripMenuItem_Click);
            // 
            // addChildToolStripMenuItem
            // 
            this.addChildToolStripMenuItem.Enabled = false;
            this.addChildToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.AddChiled;
            this.addChildToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
            this.addChildToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Enabled = false;
            this.updateToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Open;
            this.updateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.x_transp;
            this.deleteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.deleteToolStripMenuItem.Text = "Delete record";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(219, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Copy;
            this.copyToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Paste;
            this.pasteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.finedToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.filterToolStripMenuItem,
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
            this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // finedToolStripMenuItem
            // 
            this.finedToolStripMenuItem.Enabled = false;
            this.finedToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Fined;
            this.finedToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
            this.finedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new System.EventHandler(this.finedToolStripMenuItem_Click);
            // 
            // sortToolStripMenuItem
            // 
            this.sortToolStripMenuItem.Enabled = false;
            this.sortToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.SortAsc;
            this.sortToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
            this.sortToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.sortToolStripMenuItem.Text = "Sort";
            this.sortToolStripMenuItem.Click += new System.EventHandler(this.sortToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new System.EventHandler(this.filterToolStripMenuItem_Click);
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.Enabled = false;
            this.styleToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Style;
            this.styleToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.styleToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.styleToolStripMenuItem.Text = "Style";
            this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Enabled = false;
            this.exportToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Export;
            this.exportToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Enabled = false;
            this.importToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Import;
            this.importToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // recordLogToolStripMenuItem
            // 
            this.recordLogToolStripMenuItem.Enabled = false;
            this.recordLogToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Log;
            this.recordLogToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
            this.recordLogToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.recordLogToolStripMenuItem.Text = "Record log";
            this.recordLogToolStripMenuItem.Click += new System.EventHandler(this.recordLogToolStripMenuItem_Click);
            // 
            // AttachtoolStripMenuItem
            // 
            this.AttachtoolStripMenuItem.Enabled = false;
            this.AttachtoolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Attach;
            this.AttachtoolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.AttachtoolStripMenuItem.Name = "AttachtoolStripMenuItem";
            this.AttachtoolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.AttachtoolStripMenuItem.Text = "Record related binary documents";
            this.AttachtoolStripMenuItem.Click += new System.EventHandler(this.AttachtoolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(246, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(246, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.drillDownToolStripMenuItem.Text = "Drill down";
            // 
            // formOptionsToolStripMenuItem
            // 
            this.formOptionsToolStripMenuItem.Enabled = false;
            this.formOptionsToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.FormOptions;
            this.formOptionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
            this.formOptionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.formOptionsToolStripMenuItem.Text = "Form options";
            this.formOptionsToolStripMenuItem.Click += new System.EventHandler(this.formOptionsToolStripMenuItem_Click);
            // 
            // toolStripTools
            // 
            this.toolStripTools.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonFined,
            this.toolStripButtonFilter,
            this.toolStripButtonSort,
            this.toolStripButtonStyle,
            this.toolStripButtonExport,
            this.toolStripButtonImport,
            this.toolStripButtonRecordLog,
            this.toolStripButtonAttach,
            this.toolStripSeparator5,
            this.toolStripButtonRefresh,
            this.toolStripSeparator6,
            this.toolStripButtonDrillDown});
            this.toolStripTools.Location = new System.Drawing.Point(0, 1);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(322, 25);
            this.toolStripTools.TabIndex = 34;
            this.toolStripTools.Text = "Tools";
            this.toolStripTools.Visible = false;
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Enabled = false;
            this.toolStripButtonPrint.Image = global::JaldaDor.Properties.Resources.Print;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonPrint.Text = "Print - Ctrl+P";
            this.toolStripButtonPrint.ButtonClick += new System.EventHandler(this.toolStripButtonPrint_ButtonClick);
            // 
            // toolStripButtonFined
            // 
            this.toolStripButtonFined.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFined.Enabled = false;
            this.toolStripButtonFined.Image = global::JaldaDor.Properties.Resources.Fined;
            this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFined.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFined.Name = "toolStripButtonFined";
            this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFined.Text = "Find - Ctrl+F";
            this.toolStripButtonFined.Click += new System.EventHandler(this.toolStripButtonFined_Click);
            // 
            // toolStripButtonFilter
            // 
            this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFilter.Enabled = false;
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
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonSort.Image = global::JaldaDor.Properties.Resources.SortAsc;
            this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSort.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonSort.Name = "toolStripButtonSort";
            this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonSort.Text = "Sort";
            this.toolStripButtonSort.ButtonClick += new System.EventHandler(this.toolStripButtonSort_ButtonClick);
            // 
            // toolStripButtonStyle
            // 
            this.toolStripButtonStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStyle.Enabled = false;
            this.toolStripButtonStyle.Image = global::JaldaDor.Properties.Resources.Style;
            this.toolStripButtonStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStyle.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonStyle.Name = "toolStripButtonStyle";
            this.toolStripButtonStyle.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonStyle.Text = "Style - F10";
            this.toolStripButtonStyle.ButtonClick += new System.EventHandler(this.toolStripButtonStyle_ButtonClick);
            // 
            // toolStripButtonExport
            // 
            this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExport.Enabled = false;
            this.toolStripButtonExport.Image = global::JaldaDor.Properties.Resources.Export;
            this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonExport.Name = "toolStripButtonExport";
            this.toolStripButtonExport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonExport.Text = "Export";
            this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
            // 
            // toolStripButtonImport
            // 
            this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImport.Enabled = false;
            this.toolStripButtonImport.Image = global::JaldaDor.Properties.Resources.Import;
            this.toolStripButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonImport.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonImport.Name = "toolStripButtonImport";
            this.toolStripButtonImport.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonImport.Text = "Import";
            this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButtonImport_Click);
            // 
            // toolStripButtonRecordLog
            // 
            this.toolStripButtonRecordLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRecordLog.Enabled = false;
            this.toolStripButtonRecordLog.Image = global::JaldaDor.Properties.Resources.Log;
            this.toolStripButtonRecordLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRecordLog.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
            this.toolStripButtonRecordLog.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRecordLog.Text = "Record log";
            this.toolStripButtonRecordLog.Click += new System.EventHandler(this.toolStripButtonRecordLog_Click);
            // 
            // toolStripButtonAttach
            // 
            this.toolStripButtonAttach.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAttach.Enabled = false;
            this.toolStripButtonAttach.Image = global::JaldaDor.Properties.Resources.Attach;
            this.toolStripButtonAttach.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAttach.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonAttach.Name = "toolStripButtonAttach";
            this.toolStripButtonAttach.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAttach.Text = "Record related binary documents";
            this.toolStripButtonAttach.Click += new System.EventHandler(this.toolStripButtonAttach_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonRefresh
            // 
            this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRefresh.Enabled = false;
            this.toolStripButtonRefresh.Image = global::JaldaDor.Properties.Resources.Refresh;
            this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRefresh.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRefresh.Text = "Refresh - F5";
            this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDrillDown
            // 
            this.toolStripButtonDrillDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDrillDown.Enabled = false;
            this.toolStripButtonDrillDown.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.toolStripButtonDrillDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDrillDown.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
            this.toolStripButtonDrillDown.Size = new System.Drawing.Size(32, 22);
            this.toolStripButtonDrillDown.Text = "Drill down";
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(580, 1);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(66, 25);
            this.toolStripMiscellaneous.TabIndex = 35;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;
            // 
            // toolStripButtonFormOptions
            // 
            this.toolStripButtonFormOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFormOptions.Enabled = false;
            this.toolStripButtonFormOptions.Image = global::JaldaDor.Properties.Resources.FormOptions;
            this.toolStripButtonFormOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFormOptions.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            this.toolStripButtonFormOptions.Click += new System.EventHandler(this.toolStripButtonFormOptions_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // FormService
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 414);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormService";
            this.Text = "Service";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormService_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormService_FormClosed);
            this.Load += new System.EventHandler(this.FormService_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormService_KeyDown);
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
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
        /// The grid holds the records, and most handlers above forward to it.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ToolStrip toolStripAction;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddChild;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
        private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addChildToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        /// <summary>
        /// Passed to the grid in SetDataSourse together with both tool strips.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem finedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recordLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
        /// <summary>
        /// Hidden in MDIChildForm mode. Picker modes place it beside toolStripAction in Init.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripTools;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripButton toolStripButtonFined;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripButton toolStripButtonImport;
        private System.Windows.Forms.ToolStripButton toolStripButtonRecordLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
        /// <summary>
        /// In picker modes Init places it right after toolStripTools, and it is also passed to the
        /// grid.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripMiscellaneous;
        private System.Windows.Forms.ToolStripButton toolStripButtonFormOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem AttachtoolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonAttach;
        #endregion
    }
}
