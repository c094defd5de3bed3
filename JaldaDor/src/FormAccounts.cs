/*
 * Shows the chart of accounts in a tree grid, either as an MDI child browser or as a picker that
 * returns chosen IDs. The constructors copy the database and connection, build the controls and
 * run Init. Init lays out the form for its mode, reads the saved filter and sort, loads the table
 * through Account.ListFillData and binds it to the grid. After that the grid drives the form
 * through events: inserts and updates are cancelled and routed to the account dialog, and deletes
 * go row by row to Account.Delete. Filter and sort changes reload through RefreshGrid. Filter,
 * FilterXML and SORT_String are shared by these handlers, and FormClosing saves them before
 * FormClosed disposes the helpers and the grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Resources;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceTools;
using OA_InterfaceOptions;
using VELVETRO;

namespace JaldaDor
{
	/// <summary>
	/// Lists the chart of accounts as a tree. As an MDI child it is a browser whose filter and sort
	/// are kept per form and database. Otherwise it is a picker with Choose and Close buttons that
	/// hands the chosen IDs back through GetAccountsID when it closes.
	/// </summary>
	public class FormAccounts : System.Windows.Forms.Form, TranslateMDI
	{
        /// <summary>
        /// Raised when the form closes, passing the selected account IDs to the caller
        /// </summary>
        public event GetAccountsIDEventHandler GetAccountsID;
        /// <summary>
        /// Raises the GetAccountsID event
        /// </summary>
        /// <param name="e">Selected IDs and whether Choose was clicked</param>
        protected virtual void OnGetAccountsID(GetAccountsIDEventArgs e)
        {
            // With no subscriber, closing raises nothing.
            if (GetAccountsID != null)
            {
                // Handlers run on the closing form before FormClosing returns, so the grid and
                // helpers are still alive when they read SelectedIDs; disposal only happens later
                // in FormAccounts_FormClosed.
                GetAccountsID(this, e);
            }
        }


        /// <summary>
        /// The text is handed unchanged to SetDataSourse in Init as its last argument, together
        /// with the Tools strip and Tools menu.
        /// </summary>
        string TaskMenuGUID = "fca7e6f8-e42a-4238-af77-bf5d003fd876";

        /// <summary>
        /// These names are the keys the import code reads, such as row["Parent account"] and
        /// row["OA_ItemsID"]. The same list is handed to the grid, to the back-translation of
        /// headers and to the result form. If an entry is renamed here but the row lookups are not,
        /// that column is skipped without notice, because each optional column is read inside its
        /// own empty catch.
        /// </summary>
        string ColumnNamesForImport = "OA_AccountsID,Account,Parent account,Name,Comment," +
            "Close,Enable Minus Stock Balance,WriteOff method,Nonbalance,Type,Category,OA_ItemsID," +
            "OA_DebitorCreditorID,Account back color";

        /// <summary>
        /// FilterXML is the filter as saved in settings, and Filter is the WHERE text derived from
        /// it. They must be updated together.
        /// </summary>
        string FilterXML = "";
        /// <summary>
        /// The sort clause in force. It may come from the caller, from settings in Init or from the
        /// sort form. CorrectSORT_String prefixes it with [Level], and whatever value it holds at
        /// close is saved under the mode's settings key.
        /// </summary>
        string SORT_String = "";

        /// <summary>
        /// The WHERE text passed to ListFillData in Init and to ListRefresh in RefreshGrid. After a
        /// filter change it is replaced by the SQL from the filter form. See Init for how a
        /// constructor value is treated in each mode.
        /// </summary>
        string Filter = "";
        /// <summary>
        /// Helper used for settings, translation, error messages, grid searches and import helpers.
        /// FormAccounts_FormClosed disposes it, so nothing may call it after the form has closed.
        /// </summary>
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

		/// <summary>
		/// Used for text-to-number conversion (GetIntValue, GetBooleanValue, GetStringValue) and
		/// for the single-value SQL reads during multi-insert and import. It is disposed in
		/// FormAccounts_FormClosed.
		/// </summary>
		DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Supplies IDFieldName and ViewName for every grid lookup, and performs the list load, the
        /// one-row syncs and the deletes. Import and the additional-button sync each build their
        /// own Account instance instead of reusing this one.
        /// </summary>
        private Account MyAccount = new Account();
        /// <summary>
        /// Filled by ListFillData in Init and rebuilt by RefreshGrid, which first sets it to null.
        /// The grid receives each new instance through SetDataSourse or through the pDatatable
        /// event argument.
        /// </summary>
        System.Data.DataTable DataTable = new System.Data.DataTable();

        /// <summary>
        /// Comma-separated account IDs. On input it is the preselection applied in
        /// FormAccounts_Load. buttonOK_Click rebuilds it from the selected rows, and FormClosing
        /// sends it to GetAccountsID handlers.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Passed to the grid in Init. Only the constructor with optional parameters can change it
        /// from true.
        /// </summary>
        private bool ShowTreeStructure = true;

        /// <summary>
        /// In picker mode, false hides Choose and Close, gives their strip to the grid and stops
        /// Enter from acting as Choose.
        /// </summary>
        private bool ShowChooseButton = true;

        /// <summary>
        /// CellFormatting indexes these arrays with the stored integer, so slot i must hold the
        /// text for the enum value i. Init fills only slots 0-1 of AccountTypes and 0-2 of
        /// AccountCategory, so the remaining slots stay null.
        /// </summary>
        string[] AccountTypes = new string[4];

        /// <summary>
        /// Same indexing rule as AccountTypes. CellFormatting accepts stored values 0 to 3 for this
        /// array.
        /// </summary>
        string[] AccountCategory = new string[4];
        /// <summary>
        /// Init fills all four slots, one per write-off method, so every value CellFormatting
        /// accepts for this column has translated text.
        /// </summary>
        string[] AccountWriteOffMethod = new string[4];


		/// <summary>
		/// Copied from the database at construction. It forms part of both settings keys, so each
		/// database keeps its own saved filter and sort.
		/// </summary>
		private string DBName;
        /// <summary>
        /// Shared by every load, delete, sync and import call. Its error table is how failures
        /// reach ShowErrorMessage and how import copies per-row errors.
        /// </summary>
        DataBase ActiveDatabase;
        /// <summary>
        /// Set by TranslateMDIForm and read by the TranslateString calls in Init, which fill the
        /// display arrays.
        /// </summary>
        System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Decides which of the two connection fields below is copied from the database; the other
        /// one stays null.
        /// </summary>
        bool isDBCompactEdition;
        /// <summary>
        /// Host interface passed to settings, translation, messages and the progress bar calls
        /// throughout the form.
        /// </summary>
        DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// The constructors set only the field that matches isDBCompactEdition.
        /// </summary>
        System.Data.SqlClient.SqlConnection DBConnection;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        /// <summary>
        /// Chooses between browser and picker behaviour in Init, FormAccounts_FormClosing and
        /// FormAccounts_KeyDown.
        /// </summary>
        OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// This holds the last ID chosen, while SelectedIDs holds all chosen IDs comma-separated.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// This distinguishes Choose from other ways of closing in the GetAccountsID arguments.
        /// </summary>
        bool OKClicked = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds SourceDataTable, the toolbar state and the sort, filter, style and import dialogs.
        /// Most menu and toolbar handlers only forward to it, and its events call back into this
        /// form for inserts, updates, deletes, reloads and formatting.
        /// </summary>
        private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        /// <summary>
        /// Choose. Its designer Location.Y (388) and Height (24) are the base for the grid height
        /// that Init computes in picker mode.
        /// </summary>
        private System.Windows.Forms.Button buttonOK;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem addRecordToolStripMenuItem;
        private ToolStripMenuItem addChildToolStripMenuItem;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem finedToolStripMenuItem;
        private ToolStripMenuItem sortToolStripMenuItem;
        private ToolStripMenuItem filterToolStripMenuItem;
        private ToolStripMenuItem styleToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem collapsAllToolStripMenuItem;
        private ToolStripMenuItem expandAllToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem formOptionsToolStripMenuItem;
        /// <summary>
        /// Its designer location (2, 1) and size (163 x 25) anchor the side-by-side strip layout
        /// and the grid top computed in Init.
        /// </summary>
        private ToolStrip toolStripAction;
        private ToolStripButton toolStripButtonAddNewRecord;
        private ToolStripButton toolStripButtonAddChild;
        private ToolStripButton toolStripButtonUpdate;
        private ToolStripButton toolStripButtonDeleteRecord;
        private ToolStrip toolStripTools;
        private ToolStripSplitButton toolStripButtonPrint;
        private ToolStripButton toolStripButtonFined;
        private ToolStripSplitButton toolStripButtonSort;
        private ToolStripSplitButton toolStripButtonFilter;
        private ToolStripSplitButton toolStripButtonStyle;
        private ToolStripButton toolStripButtonExport;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButtonRefresh;
        private ToolStripButton toolStripButtonRecordLog;
        private ToolStripMenuItem recordLogToolStripMenuItem;
        private ToolStripButton toolStripButtonImport;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStrip toolStripMiscellaneous;
        private ToolStripButton toolStripButtonFormOptions;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator51;
        private ToolStripSplitButton toolStripButtonDrillDown;
        private ToolStripMenuItem drillDownToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonPaste;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripButton toolStripButtonAttach;
        private ToolStripMenuItem AttachtoolStripMenuItem;

		/// <summary>
		/// A call with only these three arguments binds to this constructor rather than the one
		/// with optional parameters, so no filter, sort or preselection is set.
		/// </summary>
		public FormAccounts(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
		{
            // This is read first because the connection choice below depends on it.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            // Only the connection for the current engine is copied.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

			// Controls must exist before Init positions and configures them.
			InitializeComponent();
            try
            {
                Init();
            }
            catch (Exception err)
            {
                // Init failures are logged, not thrown, so the form still opens. FormAccounts_Load
                // shows them, because ErrorsCount() is then above zero.
                ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "", 
                    ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);
            }

        }
        
        /// <summary>
        /// Init the Form with additional selection parameters
        /// </summary>
        /// <param name="pOAFormShowMode"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pDORVOTRO_Interface"></param>
        /// <param name="pSelectedIDs"></param>
        /// <param name="pFilter_String"></param>
        /// <param name="pSORT_String"></param>
        /// <param name="pShowTreeStructure"></param>
        /// <param name="pShowChooseButton"></param>
        public FormAccounts(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase,
            DORVOTRO_Interface pDORVOTRO_Interface,
            string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "",
            bool pShowTreeStructure = true, bool pShowChooseButton=true)
        {
            // This does the same setup as the three-argument constructor, and also stores the
            // preselection, the filter and sort text and the two display flags before Init reads
            // them.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            // FormAccounts_Load selects these IDs in the grid after loading.
            SelectedIDs = pSelectedIDs;
            // Init reads this text as filter XML in picker mode and converts it. In the MDI child
            // Init replaces it with the saved filter.
            Filter = pFilter_String;
            // In picker mode a non-empty value here prevents the saved selection sort from being
            // read. In the MDI child Init replaces it from settings.
            SORT_String = pSORT_String;
            this.DBName = pActiveDatabase.DatabaseName;
            ShowTreeStructure = pShowTreeStructure;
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

            // The controls are created before the taskbar flag and Init touch them.
            InitializeComponent();
            // The form shows in the taskbar when no owner is set at this point, and is hidden from
            // it otherwise.
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }
            // As in the other constructor, Init errors are logged to ActiveDatabase, and
            // FormAccounts_Load shows them once the form appears.
            try
            {
                Init();
            }
            catch (Exception err)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "", 
                    ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);
            }
            
        }

        /// <summary>
        /// Init the form
        /// </summary>
        void Init()
        {
            // The MDI child hides the buttons and fills its area with the grid. The picker keeps a
            // minimum size and lays out the tool strips by hand.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                // This clears the designer minimum of 500 x 450, so the MDI child can be sized
                // freely inside its parent.
                this.MinimumSize = new Size(0, 0);
                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                // Docking to Fill overrides the designer location, size and anchors, so the hand
                // layout of the picker branch is not needed here.
                this.dataTreeGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            else
            {
                this.MinimizeBox = false;
                Application.UseWaitCursor = true;
                // Pending messages are processed so the wait cursor is visible before the data
                // load blocks the UI thread.
                Application.DoEvents();

                // The designer keeps all three strips hidden; only the picker makes them visible.
                this.toolStripAction.Visible =
                    this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                // With AutoSize off, the strips keep their designer widths, which the position
                // sums below rely on.
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // The strips sit side by side and the grid goes under them. With the designer
                // values, Tools starts at 2 + 163 = 165, and the grid top is 1 + 25 = 26.
                this.toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                // With the designer widths, Miscellaneous starts at 165 + 326 = 491.
                this.toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y +
                    this.toolStripAction.Height);


                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    // Without the buttons the grid also takes their strip. With the designer
                    // values this gives 388 - 1 - 25 + 24 - 2 = 384, so the grid ends at 410.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y -
                        this.toolStripAction.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    // With the buttons, the height is 388 - 1 - 25 - 2 = 360, so the grid ends at
                    // 386, two pixels above them.
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y -
                        this.toolStripAction.Height - 2;
                }
            }
            // These flags are set in both modes, after the mode-specific layout and before the
            // data is bound.
            this.dataTreeGridView1.EnableInsert = true;
            this.dataTreeGridView1.EnableInsertChild = true;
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
            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;
            this.dataTreeGridView1.EnableCollapsAll = true;
            this.dataTreeGridView1.EnableExpandAll = true;
            this.dataTreeGridView1.ForceRefrerGridAfterSort = true;


            // Settings keys differ by mode. The MDI child uses Name + "/" + DBName for both filter
            // and sort, for example "FormAccounts/MyDb". Selection mode uses Name + "/Selection" +
            // DBName, with no slash before the database name, and stores only the sort.
            // FormAccounts_FormClosing must build the same keys.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                //retrive query setting
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + this.DBName, "", MyDORVOTRO_Interface, true);
                // Only the XML is stored in settings. The WHERE text is derived from it each time
                // the form opens.
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // A sort saved at an earlier close may already carry the [Level] prefix that
                // CorrectSORT_String added, so it is not added a second time.
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + this.DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // In selection mode the constructor's pFilter_String is filter XML, not a WHERE
                // clause. It is moved to FilterXML and converted here, and it is never saved on
                // close.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // A sort passed by the caller wins, and the saved selection sort is read only when
                // none was given. Either way, the sort in force is saved under the selection key
                // on close.
                if (SORT_String == "")
                {
                    //retrive query setting
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, "", MyDORVOTRO_Interface, true);
                }
            }
            // A failed load is reported at once, and the grid is still bound to whatever the table
            // holds.
            if (!MyAccount.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, CorrectSORT_String(),0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // The grid gets the same column list that ListImportData and the result form use, so
            // back-translated headers match the row lookups.
            this.dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            this.dataTreeGridView1.ShowTreeStructure = ShowTreeStructure;
            // The namespace chooses the resources used for translation. ListImportData passes the
            // same namespace when it back-translates import headers.
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The table is bound together with the saved filter XML and sort. The Tools and
            // Miscellaneous strips, the Tools menu and the GUID are also handed over.
            this.dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyAccount.ViewName, this.Name,
                MyDORVOTRO_Interface, FilterXML, SORT_String,
                this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, TaskMenuGUID);


            TranslateMDIForm();


            // LocRM must already be set by TranslateMDIForm above, because every TranslateString
            // call here uses it.
            AccountTypes[0] = MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Active.ToString(), LocRM);
            AccountTypes[1] = MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Passive.ToString(), LocRM);

            AccountCategory[0] = MyVELVETRO_Tools.TranslateString(AccountCategoryENUM.Financial.ToString(), LocRM);
            AccountCategory[1] = MyVELVETRO_Tools.TranslateString(AccountCategoryENUM.Item.ToString(), LocRM);
            AccountCategory[2] = MyVELVETRO_Tools.TranslateString(AccountCategoryENUM.DebitorCreditor.ToString(), LocRM);

            AccountWriteOffMethod[0] = MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.None.ToString(), LocRM);
            AccountWriteOffMethod[1] = MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.FIFO.ToString(), LocRM);
            AccountWriteOffMethod[2] = MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.LIFO.ToString(), LocRM);
            AccountWriteOffMethod[3] = MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.Avarage.ToString(), LocRM);
            // The wait cursor is reset the same way it was set at the top: Cursor.Current for the
            // MDI child, and Application.UseWaitCursor for the picker.
            if (OAFormShowMode== OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            } 
        }

        /// <summary>
        /// Correct the Sort string
        /// </summary>
        /// <returns></returns>
        string CorrectSORT_String()
        {

            // Whenever the grid has a tree column, [Level] is put first. For example, "Account
            // DESC" becomes "[Level],Account DESC", and an empty sort becomes "[Level]". The test
            // ignores case and matches LEVEL anywhere in the string, so a sort that mentions it in
            // any position is left as is. The result is written back to SORT_String, so the prefix
            // is also saved on close.
            if (this.dataTreeGridView1.ExistsTreeColumn &&
                SORT_String.ToUpper().IndexOf("[LEVEL]") == -1 && SORT_String.ToUpper().IndexOf("LEVEL") == -1)
            {
                // Trim is used only for the empty test, and a non-empty sort is appended
                // untrimmed, so " Account " becomes "[Level], Account ".
                SORT_String = "[Level]" + (SORT_String.Trim() != "" ? "," + SORT_String : "");
            }

            return SORT_String;
        }


        /// <summary>
        /// Reloads with the current Filter and sort. The old table is dropped first, and a
        /// collection is forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void RefreshGrid()
        {
            // The reference is dropped before the optional GC.Collect, so the old table can be
            // reclaimed before ListRefresh builds the new one.
            DataTable  = null;
            //Update the memory

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }    
            // ListRefresh fills DataTable by reference, using the current Filter and the sort
            // after the [Level] correction.
            MyAccount.ListRefresh(ref DataTable, Filter, CorrectSORT_String());
            // Unlike Init, this shows messages after every reload, whatever ListRefresh returned.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }


        /// <summary>
        /// Translate the Form
        /// </summary>
        public void TranslateMDIForm()
        {
            // The return value is kept in LocRM for the TranslateString calls in Init.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, this.MyDORVOTRO_Interface, null, false);

        }

        /// <summary>
        /// Set Form options when the For opens 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormAccounts_Load(object sender, EventArgs e)
        {
            // Form options saved by SaveFormOptionsInToUI at the last close, under the same form
            // name, are applied first.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            // This shows errors collected while the constructor ran Init.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            // Focus goes to the inner tree grid rather than to the wrapper control.
            this.dataTreeGridView1.treeGridView1.Select();

            // The IDs passed by the caller are preselected in the grid.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), this.dataTreeGridView1, MyAccount.IDFieldName);
        }

        /// <summary>
        /// Event on this OA Form closing we save Form options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormAccounts_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // These keys must match the ones read in Init, or the saved filter and sort are lost.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + this.DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + this.DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, SORT_String, MyDORVOTRO_Interface);  
            }
            // The style is saved on every close, and not only when a new style is created as in
            // dataTreeGridView1_AfterSetStyle.
            this.dataTreeGridView1.SaveGridStyle();
            // This pairs with SetFormOptionsFromUI in FormAccounts_Load, under the same form name.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            // This is raised on every close, including Close, Esc and the window box. OKClicked is
            // true only after Choose, so handlers must check it before trusting SelectedIDs.
            OnGetAccountsID(new GetAccountsIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Event to save grid style
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // The style is saved only when a new style is created.
            if (e.IsStyleNew)
            {
                this.dataTreeGridView1.SaveGridStyle();
            }
        }

        /// <summary>
        /// Event before the grid is refresh
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // RefreshGrid reloads using the Filter and SORT_String last stored by the filter and
            // sort handlers.
            RefreshGrid();
            // The grid takes the reloaded table from the event arguments. The same hand-off is
            // used after a filter change.
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Call the Form to add///update/delete records
        /// </summary>
        /// <param name="pUpdateAction"></param>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            // Action 0 inserts and 1 updates. Action 2 returns at once, so deletion never goes
            // through this dialog.
            if (pUpdateAction == 2) return;

            // The column and row are remembered so the cursor can return to the same column after
            // the dialog closes.
            int pColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int pRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            // selID stays 0 for an insert. pParendID starts at -1 when no current row gives a
            // parent.
            int selID = 0;
            int pParendID = -1;

            // For an update, the ID is read from SourceDataTable at CurrentRowIndex.
            if (pUpdateAction > 0)
            {
                selID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][MyAccount.IDFieldName].ToString());
            }
            // When a cell is current, ParentID is taken from the current row. A plain insert
            // therefore gets the current row's parent and becomes its sibling.
            if (pColumnIndex >= 0 && this.dataTreeGridView1.CurrentRowIndex >= 0)
            {
                pParendID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex]["ParentID"].ToString());
            }
            // For example, if the current row has ID 15 and ParentID 3, Add record passes parent 3
            // and Add child passes 15.
            if (pUpdateAction == 0)
            {
                // For a child, the parent is the current row's ID. With an empty table there is no
                // current row, so the parent stays -1.
                if (AddChild && this.dataTreeGridView1.SourceDataTable.Rows.Count>0)
                {
                    pParendID = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][MyAccount.IDFieldName].ToString());
                }
            }

            
            // The dialog receives the action, the ID (0 for an insert) and the parent computed
            // above.
            FormAccountsUpdate MyFormAccountsUpdate = new FormAccountsUpdate(pUpdateAction, selID, pParendID,
                ActiveDatabase,
                MyDORVOTRO_Interface);
            // With this form as owner, the modal dialog stays above it.
            MyFormAccountsUpdate.Owner = this;
            if (MyFormAccountsUpdate.ShowDialog() == DialogResult.OK)
            {
                // An empty IDs means the dialog handled a single record, which it reports through
                // ID.
                if (MyFormAccountsUpdate.IDs == "")
                {
                    selID = MyFormAccountsUpdate.ID;
                    if (pUpdateAction == 0)
                    {
                        // For an insert, a row with only the ID and ParentID is added first, so
                        // the sync by ID below has a row to fill. This avoids reloading the whole
                        // list.
                        DataRow row = this.dataTreeGridView1.SourceDataTable.NewRow();
                        row[MyAccount.IDFieldName] = MyFormAccountsUpdate.ID;
                        row["ParentID"] = MyFormAccountsUpdate.ParentID;
                        this.dataTreeGridView1.SourceDataTable.Rows.Add(row);
                    }
                    //Синхронизира се само реда който е бил обработен
                    MyAccount.ListSynchronizeOneRecord(ActiveDatabase, this.dataTreeGridView1.SourceDataTable, MyAccount.ViewName, 
                        MyAccount.IDFieldName, selID);

                    // The row is looked up again by ID, because after the sync the new or changed
                    // row may sit at another position in the tree.
                    pRowIndex = MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1,
                        MyAccount.IDFieldName, selID.ToString(), 0, false, false);
					// SetCursor puts the remembered column on the row that was just found by ID.
					dataTreeGridView1.SetCursor(pColumnIndex, pRowIndex);
                    dataTreeGridView1.Focus();
                }
                else
                {
                   
                    // The dialog returned several new IDs. Each ID's ParentID is read from the
                    // database to place it in the tree, and IDs for which no ParentID comes back
                    // are skipped. The cursor then goes to the first ID in the list.
                    if (MyFormAccountsUpdate.IDs != "" && pUpdateAction == 0)
                    {
                        // The IDs come as a comma-separated list, for example "21,22,23", and each
                        // entry is converted with GetIntValue for the query and the sync.
                        string[] arrIDs = MyFormAccountsUpdate.IDs.Split(new char[] { ',' });
                        for (int i = 0; i < arrIDs.Length; i++)
                        {
                            // GetValue returns ParentID as text. An empty result means the account
                            // was not found, and the entry is skipped.
                            string ParentID = MyDORVOTRO_Tools.GetValue("SELECT [ParentID] FROM [OA_Accounts] WHERE [OA_AccountsID]=" + MyDORVOTRO_Tools.GetIntValue(arrIDs[i]),
                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, null, null);
                            if (ParentID != "")
                            {
                                DataRow row = this.dataTreeGridView1.SourceDataTable.NewRow();
                                row[MyAccount.IDFieldName] = arrIDs[i];
                                row["ParentID"] = ParentID;
                                this.dataTreeGridView1.SourceDataTable.Rows.Add(row);
                                // Each new row is filled from the view right after it is added, as
                                // in the single-record path.
                                MyAccount.ListSynchronizeOneRecord(ActiveDatabase, this.dataTreeGridView1.SourceDataTable, MyAccount.ViewName,
                                    MyAccount.IDFieldName, MyDORVOTRO_Tools.GetIntValue(arrIDs[i]));
                            }
                        }
                        pRowIndex = MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1,
                            MyAccount.IDFieldName, arrIDs[0], 0, false, false);
                        dataTreeGridView1.SetCursor(pColumnIndex, pRowIndex);
                        dataTreeGridView1.Focus();

                        // Messages collected during the multi-record sync are shown once, after
                        // the loop and the cursor move.
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                    }
                }
            }
        }

        private void addRecordToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The menu item and the toolbar button for each action call the same grid method.
            dataTreeGridView1.InsertNewRecord();
        }

        private void addChildToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.InsertNewRecordChild();
        }

        private void updateToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // No database delete happens here. Rows are deleted one by one in
            // dataTreeGridView1_BeforeStartDelete.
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

        
        private void collapsAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CollapsAll();
        }

        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ExpandAll();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This calls the grid's own RefreshGrid method, not the private RefreshGrid of this
            // form.
            dataTreeGridView1.RefreshGrid();
        }


        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonAddChild_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecordChild();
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

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens the same drop-down as its arrow.
            toolStripButtonDrillDown.ShowDropDown();
        }

        #region Load the object
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // Cancelling stops the grid's own insert, and the account dialog in CallFormUpdate
            // handles it instead.
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Cancelling stops the grid's own edit, and the account dialog handles it instead.
            e.Cancel = true;
            // An update always passes false for AddChild.
            CallFormUpdate(1, false);
        }

        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                // The progress bar is started once, for the whole batch of RowsForDelete.
                // dataTreeGridView1_AfterEndDelete closes it when the batch ends normally.
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            // This is called once per marked row. Each row is deleted in the database immediately.
            // On the first failure the progress bar is closed and e.Cancel stops the remaining
            // rows, but rows already deleted stay deleted.
            if (!MyAccount.Delete(int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyAccount.IDFieldName].ToString()),
                ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish(); 
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            // This runs after each row, including the row whose failure just closed the progress
            // bar.
            MyDORVOTRO_Interface.Progress(-1);
        }

        //Ползва се за избор на даден сметкоплан
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // SelectedIDs is cleared before the selection is checked. A Choose click with nothing
            // selected therefore leaves it empty even if the caller passed IDs in, and that empty
            // value is what the close event reports.
            SelectedIDs = "";
            // The returned indexes are used directly as row indexes into SourceDataTable.
            int[] pIndx = dataTreeGridView1.GetSelectedRowIndexes();
            if (pIndx != null && pIndx.Length > 0)
            {
                for (int i = 0; i < pIndx.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    // IDs are joined in the order GetSelectedRowIndexes returns them. For rows
                    // with IDs 12 and 7 this gives "12,7", and SelectedID ends as 7, the last one.
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[pIndx[i]][MyAccount.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[pIndx[i]][MyAccount.IDFieldName].ToString());
                }
            }
            

            // With nothing selected, the form stays open and AlarmIsReaqired is called on the
            // grid.
            if (pIndx == null||pIndx.Length == 0)
            {
                this.dataTreeGridView1.AlarmIsReaqired();
            }
            else
            {
                OKClicked = true;
                // Setting DialogResult already closes a modal form. Close also covers a form shown
                // modelessly.
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Close still raises GetAccountsID from FormClosing, with OKClicked false.
            Close();
        }



        //Event Fires when changes the FilterXML
        //This Event fires AFTER the Форма for filtering is close
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Both forms of the filter are kept. FilterXML is what gets saved on close, and Filter
            // is the WHERE text used for the reload.
            FilterXML = e.FilterXML;
            Filter = e.SQL_WHERESring;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }


        //Event Fires when changes the Sort clause
        //This Event fires AFTER the Форма for sorting is close
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // The sort is only stored here. RefreshGrid applies it through CorrectSORT_String.
            SORT_String = e.SortResult;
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
            // The menu item and the toolbar button open the import form with the same arguments,
            // and the chosen file comes back in dataTreeGridView1_ImporFormOKClick.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// The file is read into a table and saved row by row. The rows that ListImportData marked
        /// as imported are then read back from the database to sync the grid and fill the result
        /// window.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // This table holds the parsed file. After ListImportData it also holds the per-row
            // results that the result form shows.
            DataTable ImportedDataTable = new DataTable();
            VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
            // A separate Account instance is filled and saved once per row, so MyAccount is left
            // untouched.
            Account ImportObject = new Account();
           
            bool ImportSuccesfully = true;
            bool DataSaveSuccesfully = true;

            // ImportDataTable fills the table by reference from the file and the import type
            // chosen in the import form.
            ImportSuccesfully = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedDataTable, e.ImportType, e.ImportFilePathAndName,"",true);
            if (ImportSuccesfully)
            {
                // The insert-or-update choice from the import form decides whether rows create new
                // accounts or change existing ones.
                DataSaveSuccesfully = ListImportData(ActiveDatabase, ImportedDataTable,e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;
            if (!ImportSuccesfully)
            {
                // File-read errors come from ImportData rather than from the database error table,
                // so they are shown with explicit arguments.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!",
                    MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
            }
            else
            {
                if (!DataSaveSuccesfully)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    // A false result returns here, so the grid is not synced and no result window
                    // opens.
                    return;
                }
                //Покажи резултат
                DataTable ImportResultsDataTable = ImportObject.GetDataTable(ActiveDatabase, 0,
                    ImportObject.IDFieldName + " IN(" +
                    MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",")
                    + ")", "", 0);
                // For imported IDs 5 and 9, the results query condition is the ID field name
                // followed by IN(5,9). The result window opens only when the grid sync returns
                // true.
                if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportResultsDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
                {
                    // The result window is modeless and owned by the parent form, so it can stay
                    // open after this form closes.
                    FormFormImportResult MyFormFormImportResult = new FormFormImportResult(ImportedDataTable,
                        MyDORVOTRO_Interface, dataTreeGridView1, MyAccount.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                    MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    MyFormFormImportResult.Show();
                    try
                    {
                        // Rows[0] throws when nothing was imported, and the empty catch then
                        // leaves the cursor where it was.
                        dataTreeGridView1.CurrentRowIndex =
                        MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1,
                            ImportObject.IDFieldName, ImportResultsDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                    }
                    catch { };
                }
            }
        }

        /// <summary>
        /// Runs the column check, then saves each row through DetectCodeAndParent,
        /// fillPropertiesFromImportRow and Update. The outcome is written onto the same row, so
        /// ImportedDataTable becomes the source for the results query and the result form.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords,
            Account ImportObject)
        {
            // Headers in the file may arrive translated. They are mapped back to the names in
            // ColumnNamesForImport first, because the column checks and every row[...] lookup
            // below use the untranslated names.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface,
                this.GetType().Namespace, ImportedDataTable);
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject)) return false;
            int DORVOTRO_base_ObjectsCount = ImportedDataTable.Rows.Count;
            // An empty file counts as success and returns before the progress bar is started, so
            // this path needs no ProgressFinish.
            if (DORVOTRO_base_ObjectsCount == 0) return true;
            // The progress bar counts one step per file row.
            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            // Per-row outcomes are written to OA_ImportSucceeded, and this flag is what the method
            // returns after the loop.
            bool PartialSucceeded = true;
            int RowsCount = 0;

            //Import result added 
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            // Together with OA_ImportSucceeded, these columns carry each row's outcome to
            // ConcatenateIDs and to the result form.
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            int ErrorArrayIndex;

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Every row starts as failed and is set to true only after all three steps
                // succeed.
                row["OA_ImportSucceeded"] = false;

                // Progress is reported before the counter is raised, so the first row reports 0
                // and the last reports Rows.Count - 1.
                MyDORVOTRO_Interface.Progress(RowsCount);
                RowsCount++;
                // The three steps run in this order and stop at the first false.
                // DetectCodeAndParent creates or loads the record and resolves the parent.
                // fillPropertiesFromImportRow copies the columns. Update saves.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                    fillPropertiesFromImportRow(row, InsertImportedRecords, ImportObject) && ImportObject.Update())
                {
                    // Writing the ID and ParentID back is what lets the results query and the grid
                    // sync find the imported rows. In insert mode this overwrites the file's own
                    // ID column with the new record's ID.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["ParentID"] =  ImportObject.AccountParentID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // The last entry of the error table is copied onto the row, and then the table
                    // is cleared. The clear is what keeps rows independent.
                    // fillPropertiesFromImportRow fails whenever ErrorsCount() is above zero, so
                    // an error left over from one row would fail every row after it. For the same
                    // reason, an error already in the table before the import starts fails the
                    // first row that reaches that check.
                    ErrorArrayIndex = pActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorArrayIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = pActiveDatabase.ErrorNumber(ErrorArrayIndex);
                        row["OA_ImportErrorDescriprion"] = pActiveDatabase.ErrorComment(ErrorArrayIndex);
                        row["OA_ResourceDLL_ForTranslation"] = pActiveDatabase.ResourceDLL_ForTranslation(ErrorArrayIndex);
                        pActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

            }

            MyDORVOTRO_Interface.ProgressFinish();
            return PartialSucceeded;
        }

        /// <summary>
        /// Prepares ImportObject for one row. In insert mode it creates a new account through
        /// AddNew by category. In update mode it loads the account by ID and resolves the parent
        /// account number into AccountParentID. False fails the row, and the reason stays in the
        /// database error table.
        /// </summary>
        private bool DetectCodeAndParent(System.Data.DataRow row, bool InsertImportedRecords, Account ImportObject)
        {
            // This holds the text result of the parent lookup, not a query.
            string sql;
            
            // In insert mode the parent is passed to AddNew as account text. The method returns
            // before the parent lookup below, which therefore runs only in update mode.
            if (InsertImportedRecords)
            {
                // GetIntValue turns the Category text into a number, which the switch compares
                // with the category enum values.
                int Category = MyDORVOTRO_Tools.GetIntValue(row["Category"].ToString()); 
                switch (Category)
                {
                    case (int)AccountCategoryENUM.Financial:
                        if (MyDORVOTRO_Tools.GetIntValue(row["OA_ItemsID"].ToString()) != 0)
                        {
                            // A chart-of-accounts row that carries an item ID becomes a commodity
                            // account, and one that carries a partner ID becomes a
                            // debitor/creditor account. The item ID is checked first and wins when
                            // both are set. The category is rewritten in the row so that later
                            // steps see the new category.
                            row["Category"] = (int)AccountCategoryENUM.Item;
                            if (!ImportObject.AddNew(row["Parent account"].ToString().Trim(), ActiveDatabase, AccountCategoryENUM.Item,
                                MyDORVOTRO_Tools.GetIntValue(row["OA_ItemsID"].ToString())))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (MyDORVOTRO_Tools.GetIntValue(row["OA_DebitorCreditorID"].ToString()) != 0)
                            {
                                row["Category"] = (int)AccountCategoryENUM.DebitorCreditor;
                                if (!ImportObject.AddNew(row["Parent account"].ToString().Trim(), ActiveDatabase, AccountCategoryENUM.DebitorCreditor,
                                    MyDORVOTRO_Tools.GetIntValue(row["OA_DebitorCreditorID"].ToString())))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // A Financial row with neither ID passes OA_ItemsID, which the
                                // test above found to convert to 0.
                                if (!ImportObject.AddNew(row["Parent account"].ToString().Trim(), ActiveDatabase, AccountCategoryENUM.Financial,
                                    MyDORVOTRO_Tools.GetIntValue(row["OA_ItemsID"].ToString())))
                                {
                                    return false;
                                }
                            }
                        }

                        break;

                    case (int)AccountCategoryENUM.Item:
                        // Item and DebitorCreditor rows keep their category, and the matching ID
                        // column is passed to AddNew.
                        if (!ImportObject.AddNew(row["Parent account"].ToString().Trim(), ActiveDatabase, AccountCategoryENUM.Item,
                            MyDORVOTRO_Tools.GetIntValue(row["OA_ItemsID"].ToString())))
                        {
                            return false;
                        }
                        break;

                    case (int)AccountCategoryENUM.DebitorCreditor:
                        if (!ImportObject.AddNew(row["Parent account"].ToString().Trim(), ActiveDatabase, AccountCategoryENUM.DebitorCreditor,
                                MyDORVOTRO_Tools.GetIntValue(row["OA_DebitorCreditorID"].ToString())))
                        {
                            return false;
                        }
                        break;

                    // Any other category creates nothing and still returns true.
                    default:
                       break;
                
                }
                return true;
            }
            else
            {
                //Detect Code
                if (row[ImportObject.IDFieldName].ToString() == "")
                {
                    // In update mode the ID identifies the record to change, so an empty ID fails
                    // the row. The row number in the message is 1-based.
                    ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName +
                        "] <T>Field value required!</T> <T>Row number</T> [" +
                        (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(
                        System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                        "CheckImportDataSetColumns", "JaldaDor");
                    return false;
                }

                // Get loads the existing account into ImportObject. Columns missing from the file
                // then keep the loaded values, because fillPropertiesFromImportRow skips them.
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                {
                    return false;
                }




            }

            

            //Detect Parent account code
            ImportObject.AccountParentID = 0;
            // An empty parent leaves AccountParentID at 0. A parent number that matches no account
            // fails the row.
            if (row["Parent account"].ToString().Trim() != "")
            {
                // Single quotes in the parent number are doubled to stay inside the SQL literal,
                // so 10'1 becomes WHERE [Account]='10''1'.
                sql = MyDORVOTRO_Tools.GetValue(ImportObject.IDFieldName, ImportObject.TableName,
                    "WHERE [Account]='" + row["Parent account"].ToString().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection,
                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                // Only a converted result above 0 counts as a match.
                if (MyDORVOTRO_Tools.GetIntValue(sql) > 0)
                {
                    ImportObject.AccountParentID = MyDORVOTRO_Tools.GetIntValue(sql);
                }
                else
                {
                    // The error stays in the table so that ListImportData can copy it onto the
                    // row.
                    ActiveDatabase.ErrorAdd(51001, "",
                                "<T>Parent</T> :" + row["Parent account"].ToString().Trim() + " <T>Account is not in table.</T>" +
                                ImportObject.TableName,
                                "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(
                        System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                        "GetProperties", "JaldaDor");
                    return false;
                }
            }

            return true;
        }

        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, Account ImportObject)
        {
            // These four columns are required in both modes. The checks stop at the first missing
            // column, so only that one is reported. All other columns are optional.
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                // Error 51003 is recorded and false is returned, so ListImportData stops before
                // any row is touched.
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(
                    System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                    "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Category"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Category</T>]", "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(
                    System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                    "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Account"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Account</T>]", "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(
                    System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                    "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Parent account"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Parent account</T>]", "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(
                    System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                    "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            
            
            
            return true;

        }

        /// <summary>
        /// Copies the file columns onto ImportObject after DetectCodeAndParent has prepared it. It
        /// returns false when an enum check fails or when any error was recorded for the row,
        /// including errors from earlier steps.
        /// </summary>
        private bool fillPropertiesFromImportRow(System.Data.DataRow row, bool InsertImportedRecords, Account ImportObject)
        {
            //Detect Code
            if (!InsertImportedRecords && row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName +
                    "] <T>Field value required!</T> <T>Row number</T> [" +
                    (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                    ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(
                        System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name,
                        "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            // RetValue starts true and is cleared by any invalid Type, Category or WriteOff method
            // value below.
            bool RetValue = true;


            // Each column is read in its own try block, so a missing column, which makes row[...]
            // throw, skips only that property. The number is taken first so the Type, Category and
            // WriteOff method errors below can name the account.
            try
            {
                if (row["Account"].ToString().Trim()  != "")
                {
                    ImportObject.AccountNumber = row["Account"].ToString().Trim();
                }
            }
            catch { }

            try
            {
                //  Категория
                if (MyDORVOTRO_Tools.GetIntValue(row["Category"].ToString()) == (int)AccountCategoryENUM.Financial)
                {
                    // Name is taken only for chart-of-accounts rows. For other categories it stays
                    // as AddNew or Get left it.
                    ImportObject.AccountName = row["Name"].ToString().Trim();
                }
            }
            catch { }

            try
            {
                ImportObject.AccountComment = row["Comment"].ToString().Trim();;
            }
            catch { }

            try
            {
                ImportObject.AccountIsClosed = MyDORVOTRO_Tools.GetBooleanValue(row["Close"].ToString());
            }
            catch { }

            try
            {
                ImportObject.AccountEnableMinusStockBalance = MyDORVOTRO_Tools.GetBooleanValue(row["Enable Minus Stock Balance"].ToString());
            }
            catch { }

            try
            {
                ImportObject.AccountNonbalance = MyDORVOTRO_Tools.GetBooleanValue(row["Nonbalance"].ToString());
            }
            catch { }

            try
            {
                // The colour is read with GetIntValue as a plain integer, the same kind of value
                // CellFormatting passes to Color.FromArgb.
                ImportObject.AccountBackColor = MyDORVOTRO_Tools.GetIntValue(row["Account back color"].ToString());
            }
            catch { }

            try
            {
                // An invalid value records an error but reading continues, so one row can log
                // several errors. ListImportData copies only the last of them onto the row.
                if (!Enum.IsDefined(typeof(AccountTypeENUM), MyDORVOTRO_Tools.GetIntValue(row["Type"].ToString())))
                {
                    // For a value not defined in the enum, the error is logged and the account
                    // keeps its previous type.
                    ActiveDatabase.ErrorAdd(-1, "", "<T>Invalid</T> <T>Type</T> [" + row["Type"].ToString() +
                        "].\n<T>Available</T> <T>Value</T> [0,1].\n<T>Account</T>" +
                        ImportObject.AccountNumber, "",
                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(
                        System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties");
                    RetValue = false;
                }
                else
                {
                    // The integer and the enum property are set together from the same value, so
                    // they cannot disagree.
                    ImportObject.AccountTypeInt = MyDORVOTRO_Tools.GetIntValue(row["Type"].ToString());
                    ImportObject.AccountType = (AccountTypeENUM)ImportObject.AccountTypeInt;
                }
            }
            catch { }

            try
            {
                if (!Enum.IsDefined(typeof(AccountCategoryENUM), MyDORVOTRO_Tools.GetIntValue(row["Category"].ToString())))
                {
                    ActiveDatabase.ErrorAdd(-1, "", "<T>Invalid</T> <T>Category</T> [" + row["Category"].ToString() +
                        "].\n<T>Available</T> <T>Value</T> [0,1,2,3].\n<T>Account</T>" +
                        ImportObject.AccountNumber, "",
                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(
                        System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties");
                    RetValue = false;
                }
                else
                {
                    ImportObject.AccountCategoryInt = MyDORVOTRO_Tools.GetIntValue(row["Category"].ToString());
                    ImportObject.AccountCategory = (AccountCategoryENUM)ImportObject.AccountCategoryInt;
                }
            }
            catch { }

            try
            {
                if (!Enum.IsDefined(typeof(AccountWriteOffMethodENUM), MyDORVOTRO_Tools.GetIntValue(row["WriteOff method"].ToString())))
                {
                    ActiveDatabase.ErrorAdd(-1, "", "<T>Invalid</T> <T>Write-off method</T> [" + row["WriteOff method"].ToString() +
                        "].\n<T>Available</T> <T>Value</T> [0,1,2,3].\n<T>Account</T>" +
                        ImportObject.AccountNumber, "",
                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(
                        System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties");
                    RetValue = false;
                }
                else
                {
                    ImportObject.AccountWriteOffMethodInt = MyDORVOTRO_Tools.GetIntValue(row["WriteOff method"].ToString());
                    ImportObject.AccountWriteOffMethod = (AccountWriteOffMethodENUM)ImportObject.AccountWriteOffMethodInt;
                }
            }
            catch { }

            try
            {
                  // These two IDs are copied in both modes. In insert mode they already chose the
                  // category in DetectCodeAndParent.
                  ImportObject.OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(row["OA_DebitorCreditorID"].ToString());
            }
            catch { }

            try
            {
                ImportObject.OA_ItemsID = MyDORVOTRO_Tools.GetIntValue(row["OA_ItemsID"].ToString());
            }
            catch { }

           
            // In insert mode the number is set here only for chart-of-accounts rows. Update mode
            // always takes it from the file.
            if (ImportObject.AccountCategory == AccountCategoryENUM.Financial ||
                !InsertImportedRecords)
            {
                try
                {
                    if (row["Account"].ToString().Trim() != "" )
                    {
                        ImportObject.AccountNumber = row["Account"].ToString().Trim();
                    }
                }
                catch { }
            }




            // Any error recorded for this row fails it, including ones added by AddNew or Get in
            // DetectCodeAndParent. This relies on ListImportData clearing the error table between
            // rows.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return RetValue;

        }

        #endregion


        private void FormAccounts_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are handled only in picker mode. KeyPreview lets the form see them before the
            // focused control does.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
           
                
                // Escape closes the picker the same way the Close button does, so GetAccountsID
                // still fires with OKClicked false.
                if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }

                // Enter acts as Choose only when the Choose button is shown.
                if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    // Null arguments are fine because buttonOK_Click does not use them.
                    buttonOK_Click(null, null);
                }

           
        }

        /// <summary>
        /// Formats cells while the grid paints them. The account column gets colours from category,
        /// Close, Nonbalance and the stored back colour. The Type, Category and WriteOff method
        /// columns get translated text. Any exception is swallowed by the outer catch, and the cell
        /// keeps its default look.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                int vInt;
                // Grid rows follow the tree order, not the table order, so the grid row index is
                // mapped to the SourceDataTable index before reading the data row.
                int ReccordIndx = this.dataTreeGridView1.GetTableIndex(e.RowIndex);
                DataRow MyDataRow = this.dataTreeGridView1.SourceDataTable.Rows[ReccordIndx];

                // The switch is on the column name, so columns not listed here are passed through
                // unchanged.
                switch (this.dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Account":
                        // Category is compared as text, with 0, 1 and 2 in the same order as the
                        // AccountCategory slots. Any other value keeps the default colours.
                        switch (MyDataRow["Category"].ToString())
                        {
                            case "0":
                                e.CellStyle.ForeColor = Color.Black;
                                e.CellStyle.SelectionForeColor = Color.White;
                                break;
                            case "1":
                                // Item types 0 and 1 each get their own colours. Any other value,
                                // including an empty one, gets the service colours.
                                if (MyDataRow["Item type"].ToString() == "0")
                                {
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                                }
                                else
                                {
                                    if (MyDataRow["Item type"].ToString() == "1")
                                    {
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                                    }
                                    else
                                    {
                                        e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                                    }
                                }
                                break;
                            case "2":
                                // Only the text True gives the person colours. Anything else,
                                // including DBNull, whose text is empty, gives the organisation
                                // colours.
                                if (MyDataRow["Is person"].ToString() == "True")
                                {
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.PersonForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.PersonSelectionForeColor;
                                }
                                else
                                {
                                    e.CellStyle.ForeColor = MyVELVETRO_Tools.OrganzationForeColor;
                                    e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.OrganzationSelectionForeColor;
                                }
                                break;
                        }
                        // A closed account turns grey whatever its category colour, because this
                        // runs after the category switch. Only the fore colour changes, so the
                        // selection fore colour stays the category one.
                        if (MyDataRow["Close"].ToString() == "True")
                        {
                            e.CellStyle.ForeColor = Color.Gray;
                        }
                        if (MyDataRow["Nonbalance"].ToString() == "True")
                        {
                            e.CellStyle.BackColor = Color.FromArgb(230, 230, 230);
                        }
                        // The explicit back colour is applied last, so it overrides the Nonbalance
                        // grey and also sets the selection back colour. The stored value is a
                        // 32-bit ARGB integer: -1 gives opaque white, and 0 gives fully
                        // transparent black.
                        if (!System.DBNull.Value.Equals(MyDataRow["Account back color"]))
                        {
                            e.CellStyle.BackColor = Color.FromArgb(int.Parse(MyDataRow["Account back color"].ToString()));
                            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                        }

                        
                        
                        break;

                    case "Type":
                        // int.Parse throws on a DBNull or non-numeric value, and the outer catch
                        // then leaves the raw cell value.
                        vInt = int.Parse(MyDataRow["Type"].ToString());
                        // The stored integer indexes the translated array directly. A value
                        // outside the range keeps the raw number in the cell.
                        if (vInt >= 0 && vInt <= 1)
                        {
                            e.Value = AccountTypes[vInt];
                        }
                        break;

                    case "Category":
                        vInt = int.Parse(MyDataRow["Category"].ToString());
                        if (vInt >= 0 && vInt <= 3)
                        {
                            e.Value = AccountCategory[vInt];
                        }
                        break;

                    case "WriteOff method":
                        vInt = int.Parse(MyDataRow["WriteOff method"].ToString());
                        // All four write-off slots are filled, so every accepted value shows
                        // translated text.
                        if (vInt >= 0 && vInt <= 3)
                        {
                            e.Value = AccountWriteOffMethod[vInt];
                        }
                        break;



                }
            }
            catch { }
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        /// <summary>
        /// The toolbar button and the menu item both come here.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // "-1" asks for a full reload. Any other value is a comma-separated list of account
            // IDs to refetch and merge into the current table.
            if (e.ReturnValue.Trim() == "-1")
            {
                //Refresh whoole grid
                if (this.dataTreeGridView1.InvokeRequired) this.dataTreeGridView1.Invoke((MethodInvoker)delegate { dataTreeGridView1.RefreshGrid(); });
                return;
            }
            // A separate Account instance fetches the returned rows, so MyAccount is not used for
            // this.
            Account ForSyncronization = new Account();
            // This holds only the returned rows. SynchronizeDataTableOneRecord copies each of them
            // into SourceDataTable by ID.
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            // Only the returned IDs are fetched, and each one is synced into SourceDataTable by
            // ID, so the rest of the grid is left as it is.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")",
                    "",0);
            // A true result from ShowErrorMessage stops before the grid is touched.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }
            // For "4,8", this gives two IDs, which are synced in turn.
            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });

            if (ReturnValues.Length == 0) return;

            // The grid is changed only through Invoke, when this event arrives on a thread other
            // than the UI thread.
            if (this.dataTreeGridView1.InvokeRequired)
                this.dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    // The SourceDataTable reference is copied into a local because a property
                    // cannot be passed by ref.
                    DataTable dt = this.dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++ )
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref dt, ForSyncronization.IDFieldName,
                            ReturnValues[i]);
                    }
                    // Refresh repaints the grid so the synced rows show their new values.
                    this.dataTreeGridView1.Refresh(); 
                });
           
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // This closes the progress bar started in dataTreeGridView1_BeforeStartDelete.
            MyDORVOTRO_Interface.ProgressFinish();
        }



        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item and the toolbar button both copy the grid's marked rows.
            dataTreeGridView1.CopyMarkedRecords();
        }

 

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// This runs after FormClosing, which still uses the grid and these helpers to save
        /// settings and style and to raise the event. Disposal must therefore stay here.
        /// </summary>
        private void FormAccounts_FormClosed(object sender, FormClosedEventArgs e)
        {
            //Dispose the UserControl and the UCComponent in it too
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();

            MyAccount.Dispose();
            this.dataTreeGridView1.Dispose();

            // The table reference is dropped before the optional forced collection, as in
            // RefreshGrid.
            this.DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }    
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// The helpers and the grid are disposed in FormAccounts_FormClosed. Here only the
			// designer container is disposed.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base Form disposes the child controls.
			base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAccounts));
            this.buttonClose = new System.Windows.Forms.Button();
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
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recordLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AttachtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.collapsAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator51 = new System.Windows.Forms.ToolStripSeparator();
            this.drillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddChild = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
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
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.buttonOK = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(387, 388);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 24);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(484, 23);
            this.menuStrip1.TabIndex = 12;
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
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 19);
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
            this.addChildToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.addChildToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addChildToolStripMenuItem.Text = "Add child";
            this.addChildToolStripMenuItem.Click += new System.EventHandler(this.addChildToolStripMenuItem_Click);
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
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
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
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.finedToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.sortToolStripMenuItem,
            this.styleToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.importToolStripMenuItem,
            this.recordLogToolStripMenuItem,
            this.AttachtoolStripMenuItem,
            this.toolStripSeparator3,
            this.collapsAllToolStripMenuItem,
            this.expandAllToolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator51,
            this.drillDownToolStripMenuItem,
            this.formOptionsToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 19);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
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
            this.finedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
            this.finedToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.finedToolStripMenuItem.Text = "Find";
            this.finedToolStripMenuItem.Click += new System.EventHandler(this.finedToolStripMenuItem_Click);
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.Enabled = false;
            this.filterToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Filter;
            this.filterToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control)));
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new System.EventHandler(this.filterToolStripMenuItem_Click);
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
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(246, 6);
            // 
            // collapsAllToolStripMenuItem
            // 
            this.collapsAllToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.CollapsAll;
            this.collapsAllToolStripMenuItem.Name = "collapsAllToolStripMenuItem";
            this.collapsAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control)));
            this.collapsAllToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.collapsAllToolStripMenuItem.Text = "Collaps all";
            this.collapsAllToolStripMenuItem.Click += new System.EventHandler(this.collapsAllToolStripMenuItem_Click);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.ExpandAll;
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            this.expandAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)));
            this.expandAllToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.expandAllToolStripMenuItem.Text = "Expand all";
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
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
            // toolStripSeparator51
            // 
            this.toolStripSeparator51.Name = "toolStripSeparator51";
            this.toolStripSeparator51.Size = new System.Drawing.Size(246, 6);
            // 
            // drillDownToolStripMenuItem
            // 
            this.drillDownToolStripMenuItem.Enabled = false;
            this.drillDownToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.DrillDown;
            this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Alt)));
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
            // toolStripAction
            // 
            this.toolStripAction.AutoSize = false;
            this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddNewRecord,
            this.toolStripButtonAddChild,
            this.toolStripButtonUpdate,
            this.toolStripButtonDeleteRecord,
            this.toolStripSeparator11,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste});
            this.toolStripAction.Location = new System.Drawing.Point(2, 1);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(163, 25);
            this.toolStripAction.TabIndex = 13;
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
            this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(24, 22);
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
            this.toolStripButtonAddChild.Size = new System.Drawing.Size(24, 22);
            this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
            this.toolStripButtonAddChild.Click += new System.EventHandler(this.toolStripButtonAddChild_Click);
            // 
            // toolStripButtonUpdate
            // 
            this.toolStripButtonUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUpdate.Enabled = false;
            this.toolStripButtonUpdate.Image = global::JaldaDor.Properties.Resources.Open;
            this.toolStripButtonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpdate.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Size = new System.Drawing.Size(24, 22);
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
            this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(24, 22);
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
            this.toolStripButtonCopy.Size = new System.Drawing.Size(24, 22);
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
            // toolStripTools
            // 
            this.toolStripTools.AutoSize = false;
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
            this.toolStripTools.Location = new System.Drawing.Point(107, 1);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(326, 25);
            this.toolStripTools.TabIndex = 14;
            this.toolStripTools.Text = " ";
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
            this.toolStripButtonFined.Size = new System.Drawing.Size(24, 22);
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
            this.toolStripButtonExport.Size = new System.Drawing.Size(24, 22);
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
            this.toolStripButtonImport.Size = new System.Drawing.Size(24, 22);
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
            this.toolStripButtonRecordLog.Size = new System.Drawing.Size(24, 22);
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
            this.toolStripButtonAttach.Size = new System.Drawing.Size(24, 22);
            this.toolStripButtonAttach.Text = "Record related binary documents";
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
            this.toolStripButtonRefresh.Size = new System.Drawing.Size(24, 22);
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
            this.toolStripButtonDrillDown.ButtonClick += new System.EventHandler(this.toolStripButtonDrillDown_ButtonClick);
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(414, 1);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(32, 25);
            this.toolStripMiscellaneous.TabIndex = 15;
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
            this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonFormOptions.Text = "Form options - F12";
            this.toolStripButtonFormOptions.Click += new System.EventHandler(this.toolStripButtonFormOptions_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 27);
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
            this.dataTreeGridView1.Location = new System.Drawing.Point(2, 1);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(478, 384);
            this.dataTreeGridView1.TabIndex = 5;
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new System.EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.ImporFormOKClick += new VELVETRO.ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick);
            this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new VELVETRO.AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new  VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new  VELVETRO.AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
            this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::JaldaDor.Properties.Resources.Choose;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(286, 388);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(101, 24);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FormAccounts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(484, 414);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 450);
            this.Name = "FormAccounts";
            this.Text = "Accounts";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAccounts_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormAccounts_FormClosed);
            this.Load += new System.EventHandler(this.FormAccounts_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormAccounts_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripAction.ResumeLayout(false);
            this.toolStripAction.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.toolStripMiscellaneous.ResumeLayout(false);
            this.toolStripMiscellaneous.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
