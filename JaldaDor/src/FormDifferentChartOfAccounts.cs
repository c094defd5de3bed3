/*
 * Shows the accounts of one chart-of-accounts type as a tree grid (upper), with a second grid
 * (lower) listing the related accounts of the current account. It runs either docked as an MDI
 * child or as a selection dialog that returns the chosen IDs. Construction stores the database
 * handles and calls Init, which resolves the type name to an ID, loads the accounts, binds both
 * grids and translates the form. Load then preselects rows and turns on selection tracking, so
 * each selection change reloads the shared business object whose RelatedAccountsView feeds the
 * lower grid. Inserts, edits, imports, pastes and exports are intercepted from grid events and run
 * through the business object, with errors collected in ActiveDatabase and shown afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Data.SqlClient;
using System.Data.SqlServerCe;

using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Xml.XPath;

using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormDifferentChartOfAccounts : System.Windows.Forms.Form, TranslateMDI
    {
        /// <summary>
        /// Backing delegate for GetDifferentChartOfAccountsID; the custom accessors below update it
        /// without taking a lock.
        /// </summary>
        private GetDifferentChartOfAccountsIDEventHandler el;
        public event GetDifferentChartOfAccountsIDEventHandler GetDifferentChartOfAccountsID
        {
            // Adds a handler with a compare-and-swap loop: read the current list, build the
            // combined list, and store it only if el still holds what was read. If another thread
            // changed el in between, CompareExchange returns that newer value, eh differs from
            // eh2, and the loop retries against it, so no concurrent subscription is lost.
            add
            {
                GetDifferentChartOfAccountsIDEventHandler eh;
                GetDifferentChartOfAccountsIDEventHandler eh2 =
                    (GetDifferentChartOfAccountsIDEventHandler)el;
                do
                {
                    eh = eh2;
                    GetDifferentChartOfAccountsIDEventHandler eh3 =
                        (GetDifferentChartOfAccountsIDEventHandler)
                        Delegate.Combine(eh, value);
                    eh2 = System.Threading.Interlocked.CompareExchange
                                                        (ref el, eh3, eh);
                }
                while (eh != eh2);
            }
            // Same compare-and-swap retry as add, but with Delegate.Remove; removing a handler
            // that was never added leaves the list as it was.
            remove
            {
                GetDifferentChartOfAccountsIDEventHandler eh;
                GetDifferentChartOfAccountsIDEventHandler eh2 =
                    (GetDifferentChartOfAccountsIDEventHandler)el;
                do
                {
                    eh = eh2;
                    GetDifferentChartOfAccountsIDEventHandler eh3 =
                        (GetDifferentChartOfAccountsIDEventHandler)
                        Delegate.Remove(eh, value);
                    eh2 = System.Threading.Interlocked.CompareExchange
                                                        (ref el, eh3, eh);
                }
                while (eh != eh2);
            }
        }
        /// <summary>
        /// Called from FormClosing on every close, whether or not Choose was pressed; subscribers
        /// tell the two cases apart by the OK flag in the arguments.
        /// </summary>
        protected virtual void OnGetDifferentChartOfAccountsID
                                  (GetDifferentChartOfAccountsIDEventArgs e)
        {
            if (el != null) el(this, e);
        }
        //******** Form_Load & Form_Constructor variables & constants*****************
        //------------------------- Start ---------------------------------------------
        private string TaskMenuGUID = "6BF399C2-8BAF-4ABE-A160-B213224DA38E"; //TASK MENU GUID UNIQUE VALUE!

        private string DBName;                      // Here will be active DB name
        private DataBase ActiveDatabase;            // Here will be active DB connection 
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Copied from the database at construction; it decides which of the two connection fields
        /// below gets filled.
        /// </summary>
        private bool isDBCompactEdition;
        // Interface in and out variables 
        private DORVOTRO_Interface MyDORVOTRO_Interface;    // Here will be JaldaDor_UserInterfaceOptions
        // DB connection or Compact DB connection will be used depend of transmitted value
        private SqlConnection DBConnection = null;  //Variable for DB connection
        /// <summary>
        /// The constructors assign only one of DBConnection and DBCeConnection, depending on
        /// isDBCompactEdition; the other stays null.
        /// </summary>
        private SqlCeConnection DBCeConnection = null;   //Variable for Compact version DB connection 

        /// <summary>
        /// Only the second constructor sets this; with the first one it stays false. In non-MDI
        /// mode false hides Choose and Close and disables Enter-to-choose.
        /// </summary>
        private bool ShowChooseButton;
        //Form Activated variable
        private bool FormAlreadyActivated = false;
        //'Form show mode Used           
        private OAFormShowModeENUM OAFormShowMode;

        /// <summary>
        /// After Choose, holds the ID of the last selected row; SelectedIDs carries all of them
        /// when several rows are selected.
        /// </summary>
        public int SelectedID = 0;                              //This variable transmitted to main form
        /// <summary>
        /// Passed out through the closing event so callers can tell Choose apart from Close or
        /// Escape.
        /// </summary>
        private bool OKClicked = false;                 //This variable using for check if in form OK button was clicked befor form closing 'GetDifferentChartOfAccountsID' even arguments 'OKwasClicked
        //***************Form_Load & Form_Constructor variables & constants*************
        //------------------------- End -----------------------------------------------


        //************************Import export************************************
        //------------------------- Start -----------------------------------------------
        //Columns names in correct order for import RESULTSET 1
        private string[] ColumnNamesForImport = { "OA_DifferentChartOfAccountsID,Name,Comment,Parent Account,Account,Parent account,Type,Nonbalance",
                                                  "OA_DifferentChartOfAccountsID,OA_DifferentChartOfAccountsRelatedAccountsID,Account"};
        //************************Import Export************************************
        //------------------------- End -----------------------------------------------


        private int OA_DifferentChartOfAccountsTypeID = 0;
        //********* Proceeds variables **************************************************
        //------------------------- Start ---------------------------------------------

        // Filter and Sort variables
        String FilterXML = "";                                                   // Here will be stored FilterXML
        /// <summary>
        /// Sort text from the grid's sort dialog or from saved settings; copy and export also use
        /// it as their ordering.
        /// </summary>
        String SORT_String = "";                                                 // Here will be stored Sort String

        /// <summary>
        /// WHERE fragment derived from FilterXML; RefreshGrid, copy and export all query with it.
        /// </summary>
        String Filter = "";                                                      // Here will be stored Filter String
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();             // DORVOTRO UC Tools (used form different purposes)
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        /// <summary>
        /// Shared business object. GetByID on it sets the current account, and its
        /// RelatedAccountsView is what the lower grid shows, so any call that reloads it changes
        /// what dataTreeGridView2 displays.
        /// </summary>
        DifferentChartOfAccounts MyDifferentChartOfAccounts = new DifferentChartOfAccounts();
        /// <summary>
        /// Holds the type last loaded through the type selector; its Name and ID are copied into
        /// the form after each keyboard change.
        /// </summary>
        DifferentChartOfAccountsType MyDifferentChartOfAccountsType = new DifferentChartOfAccountsType();

        DataTable ListForBrows = new DataTable();                                // Here will be stored list of value for 'attachOUCComboButton'
        /// <summary>
        /// Rows for the upper grid; RefreshGrid replaces this table through ListRefresh, and the
        /// grid handlers hand it back via e.pDatatable.
        /// </summary>
        DataTable DataTable = new DataTable();                                  // Here will be stored DataTable for DataTreeGridView
        //********* Proceeds variables ************+**************************************
        //------------------------- End -----------------------------------------------


        //------ -------- -------- - -------- -------- -------- -------- -------- --------
        //<------ -------- -------- pubic vars -------- -------- -------- -------- ------>
        //------ -------- -------- - -------- -------- -------- -------- -------- --------
        public String SelectedIDs = ""; // Here will be stored selected row ID                         

        /// <summary>
        /// Row index last used to load related accounts. -1 means none, and resetting it to -1
        /// forces the next SelectionChanged to reload even when the row has not changed.
        /// </summary>
        private int PreviousSelectedRowIndex = -1;
        /// <summary>
        /// Display text for the Type column, indexed by the stored type number; Init fills only the
        /// Passive and Active slots, and CellFormatting reads only indexes 0 and 1.
        /// </summary>
        string[] AccountTypes = new string[4];

        /// <summary>
        /// Name of the type the form is limited to; it is set from the constructor, from saved
        /// settings (MDI) or from the type selector, and Init resolves it to
        /// OA_DifferentChartOfAccountsTypeID.
        /// </summary>
        string DifferentChartOfAccountsTypeName = "";

        /// <summary>
        /// Constructor for the docked MDI case; it leaves type name, filter and sort empty, so in
        /// MDI mode Init loads them from saved settings.
        /// </summary>
        public FormDifferentChartOfAccounts(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase,
                                          DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // The controls must exist before Init, which reads, moves and binds them.
            InitializeComponent();
            // Init failures are recorded in ActiveDatabase's error list instead of being thrown,
            // so the form still opens and Load displays them.
            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }
        //*** Form constructor used by other forms *********
        public FormDifferentChartOfAccounts(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface,
                                          string pDifferentChartOfAccountsTypeName, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "",
                                          bool pShowChooseButton = true)
        {
            // Selection constructor: the caller supplies the type, preselected IDs, a filter
            // (given as filter XML and converted in Init) and a sort; an empty sort falls back to
            // the saved selection sort.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DifferentChartOfAccountsTypeName = pDifferentChartOfAccountsTypeName;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();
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
                Init();		//necessary inits  for main two cases: OAFormShow= MDI or Selection
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }
        private void Init()
        {
            // MDI child mode has no dialog buttons and takes its type from settings; the split
            // area grows by the button height to fill the freed space.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false; //Form dock
                buttonClose.Visible = false; //Form dock
                // The settings key is the form name plus the database name, e.g.
                // FormDifferentChartOfAccounts/Acc, so each database remembers its own type.
                DifferentChartOfAccountsTypeName = MyVELVETRO_Tools.GetSetting("DifferentChartOfAccountsTypeName", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                splitContainer1.Height = splitContainer1.Height + buttonOK.Height;
            }
            else
            {
                //Used for delive MDI translated forms 
                System.Windows.Forms.Application.UseWaitCursor = true;
                // DoEvents lets the wait cursor appear before the loading below starts.
                System.Windows.Forms.Application.DoEvents();
                MinimizeBox = false;

                //show standart toolbars and menus on MDI
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // With fixed sizes the three strips can be laid side by side: Tools starts where
                // Action ends, and Miscellaneous starts where Tools ends.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // Pushes the content below the toolbars that have just been made visible.
                splitContainer1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                // Without the Choose button, the grid area extends over the row the buttons
                // occupied.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    splitContainer1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    splitContainer1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }

                splitContainer1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }

            // Looks up the type ID by its trimmed name, doubling single quotes, so a name such as
            // A'B is written N'A''B' in the condition.
            OA_DifferentChartOfAccountsTypeID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_DifferentChartOfAccountsTypeID", "OA_DifferentChartOfAccountsType", "Name=N'" + DifferentChartOfAccountsTypeName.Trim().Replace("'", "''") + "'",
                                                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));

            oucComboButtonType.textBox1.Text = DifferentChartOfAccountsTypeName;

            //DataTreeGridView variable settings
            dataTreeGridView1.EnableInsert = true;
            // The upper grid gets the full set of edit and tool actions; BeforeInsert and
            // BeforeUpdate intercept inserts and updates and route them to the update form.
            dataTreeGridView1.EnableInsertChild = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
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
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                // MDI mode restores the filter XML and sort that FormClosing saved under the same
                // form/database key.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);

            }
            else
            {
                // In selection mode the constructor's filter argument is treated as filter XML and
                // converted to a WHERE clause here.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // The saved selection sort uses the key form name + "/Selection" + database name,
                // matching FormClosing.
                if (SORT_String == "") SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }

            // Loads the accounts of the resolved type with the current filter; on failure the
            // error is shown and initialization carries on.
            if (!MyDifferentChartOfAccounts.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0, OA_DifferentChartOfAccountsTypeID, false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // Only the accounts layout is given to the grid; the related-accounts layout comes
            // into play when an import is processed.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport[0];
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Binds the upper grid to the loaded table, its view name and saved filter and sort,
            // and hands it the toolbars, the Tools menu and TaskMenuGUID.
            dataTreeGridView1.SetDataSourse((DataTable)DataTable, ActiveDatabase, null, MyDifferentChartOfAccounts.ViewName,
                                                this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous,
                                                toolsToolStripMenuItem, TaskMenuGUID);

            // Preloads the first account, or ID 0 when the list is empty, so the lower grid has a
            // RelatedAccountsView before any selection happens.
            int RelatedID = 0;
            if (DataTable.Rows.Count > 0) RelatedID = MyDORVOTRO_Tools.GetIntValue(DataTable.Rows[0]["OA_DifferentChartOfAccountsID"].ToString());
            MyDifferentChartOfAccounts.GetByID(RelatedID, ActiveDatabase, true);


            // The lower grid only views and updates: no insert, delete, import, sort or filter
            // flags are set for it.
            dataTreeGridView2.EnableUpdate = true;
            dataTreeGridView2.EnablePrint = true;
            dataTreeGridView2.EnableFined = true;
            dataTreeGridView2.EnableExport = true;
            dataTreeGridView2.EnableStyle = true;
            dataTreeGridView2.EnableRefresh = true;
            dataTreeGridView2.DLL_NameForTranslate = this.GetType().Namespace;

            // The lower grid is bound directly to the business object's RelatedAccountsView, and
            // its style is kept under its own name suffix.
            dataTreeGridView2.SetDataSourse(MyDifferentChartOfAccounts.RelatedAccountsView, ActiveDatabase, null, "",
                                         this.Name + "/RelatedAccountsView", MyDORVOTRO_Interface, "", "",
                                         toolStripTools2, null, null);

            // Must run before the AccountTypes lines, because TranslateMDIForm assigns LocRM,
            // which TranslateString uses.
            TranslateMDIForm();

            AccountTypes[(int)AccountTypeENUM.Passive] = MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Passive.ToString(), LocRM, "", "");
            AccountTypes[(int)AccountTypeENUM.Active] = MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Active.ToString(), LocRM, "", "");


            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = false;
            }
            // Shows any errors collected during Init.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reloads the upper grid's rows with the current Filter and type ID; the grid handlers
        /// then pass the new DataTable back through e.pDatatable.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null; //Clear datatable view from memory for not to create leak
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

            // ListRefresh refills DataTable by ref; a type changed in the type selector takes
            // effect here through OA_DifferentChartOfAccountsTypeID.
            MyDifferentChartOfAccounts.ListRefresh(ref DataTable, Filter, "", OA_DifferentChartOfAccountsTypeID,false);


            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        public void TranslateMDIForm()
        {
            // Translates the form's controls and keeps the returned resource manager in LocRM for
            // later string translation and error display.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }

        private void FormDifferentChartOfAccounts_Load(object sender, EventArgs e)
        {
            // Restores saved window options before rows are selected.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            // Shows errors queued by Init during construction, since Init logs them instead of
            // throwing.
            if (ActiveDatabase.ErrorsCount() > 0) MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            dataTreeGridView1.treeGridView1.Select();

            // Preselects the rows whose IDs were passed in SelectedIDs as a comma list, e.g.
            // "5,9".
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyDifferentChartOfAccounts.IDFieldName);

            // From here on, SelectionChanged reloads related accounts; selection events raised
            // during setup were ignored.
            FormAlreadyActivated = true;
            dataTreeGridView2.RefreshGrid();

        }

        /// <summary>
        /// Persists state under the keys Init reads: MDI mode saves filter, sort and type, while
        /// selection mode saves only the sort.
        /// </summary>
        private void FormDifferentChartOfAccounts_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save grid style to grid file
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("DifferentChartOfAccountsTypeName", this.Name + "/" + DBName, DifferentChartOfAccountsTypeName, MyDORVOTRO_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            dataTreeGridView1.SaveGridStyle();
            dataTreeGridView2.SaveGridStyle();
            //  Save form options to file
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            // Raised on every close, including Close and Escape; OKClicked is true only after a
            // successful Choose.
            OnGetDifferentChartOfAccountsID(new GetDifferentChartOfAccountsIDEventArgs(this.SelectedIDs, OKClicked));

            // Stops SelectionChanged from reloading related data while the form is being torn
            // down.
            FormAlreadyActivated = false;
        }

        /// <summary>
        /// After the user builds a filter: keep the XML (saved on close), derive the WHERE clause,
        /// reload, and return the new table to the grid.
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
        /// Cancels the grid's own insert and opens the update form in insert mode (0), as a child
        /// of the current row when AddChild is set.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// The grid asks for fresh data; RefreshGrid reloads with the current filter and type, and
        /// the new table goes back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Replaces in-grid editing with the update form in update mode (1) for the current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// Builds SelectedIDs as a comma list of the selected rows' IDs and keeps the last one in
        /// SelectedID; e.g. rows with IDs 5 and 9 give "5,9" and 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if ((SelectedRowIndexes != null) && (SelectedRowIndexes.Length > 0))
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs = SelectedIDs + ",";
                    // The selected indexes are used as SourceDataTable indexes, so the ID is read
                    // from the source table rather than from the visible grid row.
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyDifferentChartOfAccounts.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyDifferentChartOfAccounts.IDFieldName].ToString());
                }
            }
            // With nothing selected, the grid is flagged and the form stays open with OKClicked
            // false.
            if ((SelectedRowIndexes == null) || (SelectedRowIndexes.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Set before Close so FormClosing passes true in the event.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens FormDifferentChartOfAccountsUpdate. pUpdateAction 0 inserts, 1 updates the current
        /// row, and 2 returns at once. A new record gets the current row's ParentID as its parent,
        /// making it a sibling; with AddChild the parent is the current row itself. E.g. for a
        /// current row with ID 12 and ParentID 3, insert passes 3 and add child passes 12. The
        /// lower grid's current related-account ID is passed too.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2) return;
            int tmpGridViewColIndex = dataTreeGridView1.GetGridViewColIndex();
            // The row index is looked up again with FindInDataGridView after the dialog, because
            // inserts and updates can move the row.
            int tmpGridViewRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int RecortdID = 0;
            int ParentID = 0;
            int OA_DifferentChartOfAccountsRelatedAccountsID = 0;


            if (pUpdateAction > 0)
            {
                // Update mode reads the record ID from the current source row, so a current row is
                // expected.
                RecortdID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDifferentChartOfAccounts.IDFieldName].ToString());
            }
            // ParentID is read only when a current column and a current row both exist; otherwise
            // a new record is top-level with ParentID 0.
            if (tmpGridViewColIndex >= 0 && dataTreeGridView1.CurrentRowIndex >= 0)
            {
                ParentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["ParentID"].ToString());
            }
            if (pUpdateAction == 0)
            {
                if (AddChild)
                {
                    ParentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDifferentChartOfAccounts.IDFieldName].ToString());
                }
            }
            if (dataTreeGridView2.CurrentRowIndex >= 0)
            {
                OA_DifferentChartOfAccountsRelatedAccountsID = int.Parse(dataTreeGridView2.SourceDataTable.Rows[dataTreeGridView2.CurrentRowIndex]["OA_DifferentChartOfAccountsRelatedAccountsID"].ToString());
            }

            FormDifferentChartOfAccountsUpdate UpdateForm = new FormDifferentChartOfAccountsUpdate(pUpdateAction, RecortdID, ParentID, ActiveDatabase, MyDORVOTRO_Interface
                                                                                                              , DifferentChartOfAccountsTypeName, null, OA_DifferentChartOfAccountsRelatedAccountsID);
            UpdateForm.Owner = this;

            // The grid changes only when the update form returns OK; Cancel leaves everything as
            // it was.
            if (UpdateForm.ShowDialog() == DialogResult.OK)
            {
                // Takes the ID from the update form; for an insert this is the new record's ID.
                RecortdID = UpdateForm.ID;

                if (pUpdateAction == 0)
                {
                    // For an insert, a stub row holding only the ID and ParentID is added, so
                    // ListSynchronizeOneRecord has a row to fill and the tree has a parent to
                    // place it under.
                    DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
                    row[MyDifferentChartOfAccounts.IDFieldName] = UpdateForm.ID;
                    row["ParentID"] = UpdateForm.ParentID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);

                }
                // Reloads this one record from the view into the source table; this covers both
                // new and edited rows.
                MyDifferentChartOfAccounts.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyDifferentChartOfAccounts.ViewName,
                                                                  MyDifferentChartOfAccounts.IDFieldName, RecortdID);

                // Finds where the record now sits in the tree and puts the cursor back on it, in
                // the original column.
                tmpGridViewRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyDifferentChartOfAccounts.IDFieldName, RecortdID.ToString());
                dataTreeGridView1.SetCursor(tmpGridViewColIndex, tmpGridViewRowIndex);
                dataTreeGridView1.Focus();
                //part of the solution for changing grid row elements table order when insert new row or update existing
                // Disable logick for getting five row around current
                PreviousSelectedRowIndex = -1;
                // Calling the handler directly with the index reset forces the lower grid to
                // reload for the edited record.
                dataTreeGridView1_SelectionChanged(null, null);

            }

        }

        /// <summary>
        /// The menu items and toolbar buttons from here on forward to the matching grid action; the
        /// grid then raises BeforeInsert, BeforeUpdate, BeforeStartExport and the other events this
        /// form handles.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void addChildToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord(true);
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
            // The grid's import dialog only collects the file and options; the rows are processed
            // in dataTreeGridView1_ImporFormOKClick.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void toolStripButtonAddChild_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord(true);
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

        /// <summary>
        /// Called for each row being deleted. The progress bar starts only when the grid marks the
        /// start, sized to the number of rows marked for deletion. The record ID comes from the
        /// source row at e.RowIndex.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart) MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            if (!MyDifferentChartOfAccounts.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyDifferentChartOfAccounts.IDFieldName].ToString()),
                                    ActiveDatabase, true))
            {
                // On failure the progress bar is closed, e.Cancel stops the grid from removing the
                // row, and the error is shown.
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                return;
            }
            //part of the solution for changing grid row elements table order when insert new row or update existing
            //Disable logick for getting five row around current
            PreviousSelectedRowIndex = -1;
            // Makes the lower grid follow whichever row is current after the deletion.
            dataTreeGridView1_SelectionChanged(null, null);
            MyDORVOTRO_Interface.Progress(-1);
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

        /// <summary>
        /// Reads the chosen file into a DataSet, writes each row to the database through
        /// ListImportData, then reloads the imported records into the grid and opens a results
        /// window.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            System.Data.DataSet ds = new DataSet();
            ImportData MyImportData = new ImportData();
            // This local object shadows the form's field, so the import leaves alone the record
            // the lower grid is showing.
            DifferentChartOfAccounts MyDifferentChartOfAccounts = new DifferentChartOfAccounts();

            bool ImportTableIsOk = true;
            bool ListImportDataIsOk = true;
            ImportTableIsOk = MyImportData.ImportDataSet(MyDORVOTRO_Interface, ref ds, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);

            // The database import runs only if the file was read; e.InsertImportedRecords chooses
            // between inserting records and updating existing IDs.
            if (ImportTableIsOk) ListImportDataIsOk = ListImportData(ActiveDatabase, ds, e.InsertImportedRecords);

            Cursor.Current = Cursors.Default;

            // File read errors come from ImportData's ErrorDescription rather than from
            // ActiveDatabase, so they are shown through a different overload.
            if (ImportTableIsOk == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription
                                          , MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            if (ListImportDataIsOk == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }


            // Builds an IN list from the first table's ID column, with OA_ImportSucceeded passed
            // to ConcatenateIDs, and loads those records of the current type to sync into the
            // grid.
            DataTable ListForImportResult = MyDifferentChartOfAccounts.GetDataTable(ActiveDatabase, 0,
                      MyDifferentChartOfAccounts.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ds.Tables[0], MyDifferentChartOfAccounts.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")",
                      "", 0, OA_DifferentChartOfAccountsTypeID);


            // The results window opens and the cursor moves to the first imported record only when
            // the grid was synchronized; a failure while locating that row is ignored.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ListForImportResult, ref dataTreeGridView1, MyDifferentChartOfAccounts.IDFieldName))
            {
                VELVETRO.FormFormImportResult MyFormFormImportResult = new VELVETRO.FormFormImportResult(ds, MyDORVOTRO_Interface, dataTreeGridView1,
                                                                        MyDifferentChartOfAccounts.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyFormFormImportResult.Show();
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyDifferentChartOfAccounts.IDFieldName, ListForImportResult.Rows[0][MyDifferentChartOfAccounts.IDFieldName].ToString(), -1, true, false);
                }
                catch (Exception)
                {
                }
            }

        }

        //-------------------------------------------------------------------------------------
        //<> for import process list 
        //-------------------------------------------------------------------------------------
        private bool ListImportData(DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords)
        {
            // Import column headers may be translated, so both tables' headers are mapped back to
            // field names before validation.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            if (ImportedDataSet.Tables.Count > 1)
            {
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);
            }

            // Table count and required columns are checked before any row is written; a failure
            // here aborts with nothing imported.
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords)) return false;

            int ItemsCount = ImportedDataSet.Tables[0].Rows.Count;  //Determining wath to display quantety of current rows*********** 
            // An empty accounts table counts as success, and no progress bar is shown.
            if (ItemsCount == 0) return true;
            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            bool ImportResult = true;
            int DataSetRowIndex = 0;
            // These status columns are filled for each row and read afterwards when the imported
            // IDs are collected and when the results window is built.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
            DifferentChartOfAccounts ImportItem;
            int ERRORS_Count;

            foreach (DataRow r in ImportedDataSet.Tables[0].Rows)
            {
                // Each row starts marked as failed and is switched only after a successful Update.
                r["OA_ImportSucceeded"] = false;
                ImportItem = new DifferentChartOfAccounts();

                MyDORVOTRO_Interface.Progress(DataSetRowIndex);
                DataSetRowIndex++;

                // Short-circuit chain: load or create the record, copy the row's fields, then
                // save. Any false stops the chain for this row, and the next row is still
                // attempted.
                if (AddChangeItem(out ImportItem, InsertImportedRecords, r) &&
                    fillPropertiesFromImportRow(ImportedDataSet, r, ImportItem, InsertImportedRecords) &&
                    ImportItem.Update())
                {
                    // Writes the saved ID back into the row, so inserted records carry their new
                    // database ID into the reload that follows.
                    r[ImportItem.IDFieldName] = ImportItem.ID;
                    r["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Takes the last queued error as this row's reason (with three errors queued,
                    // index 2 is used), then clears the error table so the next row's ErrorsCount
                    // check starts from zero.
                    ERRORS_Count = pActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ERRORS_Count > -1)
                    {
                        r["OA_ImportErrorCode"] = pActiveDatabase.ErrorNumber(ERRORS_Count);
                        r["OA_ImportErrorDescriprion"] = pActiveDatabase.ErrorComment(ERRORS_Count);
                        r["OA_ResourceDLL_ForTranslation"] = pActiveDatabase.ResourceDLL_ForTranslation(ERRORS_Count);
                        pActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

            }
            MyDORVOTRO_Interface.ProgressFinish();
            return ImportResult;
        }

        /// <summary>
        /// Prepares the record object for one import or paste row. Insert mode creates a new record
        /// under the row's "Parent account" for the form's type. Update mode loads the existing
        /// record by ID, refuses a record of another type, and resolves the parent again from its
        /// account code.
        /// </summary>
        private bool AddChangeItem(out DifferentChartOfAccounts NewObject, bool InsertImportedRecords, DataRow row)
        {
            NewObject = new DifferentChartOfAccounts();
            if (InsertImportedRecords) NewObject.AddNew(MyDORVOTRO_Tools.GetStringValue(row["Parent account"].ToString()), ActiveDatabase, DifferentChartOfAccountsTypeName);
            else
            {
                if (!NewObject.Get(MyDORVOTRO_Tools.GetIntValue(row[NewObject.IDFieldName].ToString()), ActiveDatabase, true)) return false;
                // A record can be updated only through the form showing its own type; e.g. a
                // record of type B imported while the form shows type A is refused.
                if (DifferentChartOfAccountsTypeName != NewObject.DifferentChartOfAccountsType)
                {
                    ActiveDatabase.ErrorAdd(0, "<T>Wrong different chart of accounts type!</T> [" + DifferentChartOfAccountsTypeName + "]. <T>Must be</T> [" + NewObject.DifferentChartOfAccountsType + "].",
                                        MyDORVOTRO_Interface.GetInterfaceErrorDescription(1), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                    return false;
                }

                // The parent is first reset to 0 (top level), so a blank Parent account moves the
                // record to the root.
                if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Parent account"))
                {
                    NewObject.DifferentChartOfAccountsParentID = 0;
                    if (row["Parent account"].ToString().Trim() != "")
                    {
                        // Finds the parent by its Account code, doubling quotes as Init does; a
                        // result that does not convert to a positive ID is reported as error
                        // 51001.
                        string tmps = MyDORVOTRO_Tools.GetValue(NewObject.IDFieldName, NewObject.TableName, "WHERE [Account]='" + row["Parent account"].ToString().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection,
                                                                                    ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                        if (MyDORVOTRO_Tools.GetIntValue(tmps) > 0)
                        {
                            NewObject.DifferentChartOfAccountsParentID = MyDORVOTRO_Tools.GetIntValue(tmps);
                        }
                        else
                        {
                            // Error "Parent record is not in table"
                            ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T> [" + row["Parent account"].ToString().Trim() + "] <T>Record is not in table.</T> [" + NewObject.TableName + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor", 0);
                            return false;
                        }
                    }
                }
            }

            // Any error queued in ActiveDatabase, including one raised by AddNew or Get, makes the
            // row fail; callers clear the error table between rows so earlier errors do not carry
            // over.
            if (ActiveDatabase.ErrorsCount() > 0) return false;
            return true;
        }

        /// <summary>
        /// Requires exactly one table per ColumnNamesForImport entry, i.e. two: accounts and
        /// related accounts. An empty related-accounts table is skipped, while the accounts table
        /// is always checked.
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> [" + ColumnNamesForImport.Length + "].",
                                         MyDORVOTRO_Interface.GetInterfaceErrorDescription(1), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if ((i > 0) && MyDORVOTRO_Tools.IsDataTableEmpty(ImportedResultsDataSet.Tables[i])) continue;
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport)) return false;
            }

            return true;
        }

        /// <summary>
        /// Every table must carry OA_DifferentChartOfAccountsID, which links related rows to their
        /// account; only the accounts table (number 0) must also have Account and Parent account.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, String[] ColumnNamesForImport)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_DifferentChartOfAccountsID"))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_DifferentChartOfAccountsID", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
                if (pTableNumber == 0)
                {
                    if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Account"))
                    {
                        ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Account</T>]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                        return false;
                    }
                    if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Parent account"))
                    {
                        ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Parent account</T>]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Takes the ID column name from the business object instead of the fixed name, and checks
        /// the same three columns.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, DifferentChartOfAccounts ImportObject)
        {
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }

            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Account"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Account</T>]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }

            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Parent account"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Parent account</T>]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shortcuts apply only in dialog use, and KeyPreview lets the form see keys before its
        /// controls do. Escape closes and Enter acts as Choose when that button is shown, both only
        /// when DetectFocusOnFormControll allows it.
        /// </summary>
        private void FormDifferentChartOfAccounts_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    this.Close();
                }
            }

            if ((e.KeyCode == Keys.Return) && ShowChooseButton)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this)) buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Keeps the grid's sort so FormClosing can save it and copy and export can order by it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// A newly created style is saved straight away rather than at close.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew) dataTreeGridView1.SaveGridStyle();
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
        /// Handles a value returned by an additional grid button: "-1" asks for a full grid
        /// refresh, and any other value is read as a comma list of IDs, e.g. "4,7", whose records
        /// are reloaded and synchronized one by one.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // Trim lets " -1 " count as the refresh request too.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate { dataTreeGridView1.RefreshGrid(); }));
                }
                return;
            }



            DifferentChartOfAccounts ForSyncronization = new DifferentChartOfAccounts();
            DataTable TMPDataTable = new DataTable();
            // Loads only the returned IDs, for the current type, into a temporary table that
            // serves as the source for synchronization.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0, OA_DifferentChartOfAccountsTypeID, false);
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName,
                                      true))
            {
                return;
            }
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    DataTable tmpDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref tmpDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    dataTreeGridView1.Refresh();
                }));
            }
        }

        /// <summary>
        /// Clicking the main part of the split button opens its drop-down, so both halves show the
        /// same list.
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
        /// Copies the selected accounts as a DataSet. The selected grid rows supply only IDs; the
        /// records are reloaded from the database for the current type and sort. The clipboard
        /// receives ObjectForCopy.ListDataSet under the format name "System.Data.DataSet", which
        /// PasteFromClipboard checks for.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable SelectedDataTable = new DataTable();
            SelectedDataTable = dataTreeGridView1.GetDataTableBySelectedRows();
            DifferentChartOfAccounts ObjectForCopy = new DifferentChartOfAccounts();
            // This local Filter shadows the field and is replaced at once by an IN list of the
            // selected IDs, e.g. IDFieldName IN (3,8).
            string Filter = this.Filter;
            Filter = ObjectForCopy.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(SelectedDataTable, ObjectForCopy.IDFieldName, true) + ")";  //only seected rows
            DataTable SelectedRowsTable = new DataTable();
            if (!ObjectForCopy.ListFillData(ActiveDatabase, ref SelectedRowsTable, 0, Filter, SORT_String, 0, OA_DifferentChartOfAccountsTypeID, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject("System.Data.DataSet", ObjectForCopy.ListDataSet));
            
            return;
        }

        private void PasteFromClipboard()
        {
            // An empty clipboard yields a blank DataObject, so the format check below fails and
            // paste simply returns.
            IDataObject Data = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();
            DataSet PastedData;
            if (Data.GetDataPresent("System.Data.DataSet"))
            {
                PastedData = (DataSet)Data.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }
            ListPasteData(ActiveDatabase, PastedData);

       }
        /// <summary>
        /// Inserts every pasted account as a new record of the form's type, appends it to the upper
        /// grid, and reports all row errors together at the end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            // A DataSet with no tables, or with an empty first table, pastes nothing.
            if (PastedDataSet.Tables.Count == 0) return;
                int ItemsCount = PastedDataSet.Tables[0].Rows.Count;  //#Error Determining wath to display quantety of current rows*********** 
            if (ItemsCount == 0) return;                           
            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int DataSetRowIndex = 0;

            DifferentChartOfAccounts ImportItem;

            int tmpCursorPositionCol = dataTreeGridView1.CurrentColumnIndex;
            // Row count before pasting, so the first pasted row lands at this index; e.g. with 40
            // rows, 3 pasted rows fill indexes 40 to 42 and the cursor goes to 40.
            int newRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Empty copy of the error table's schema that collects errors across rows; the live
            // table has to be cleared before each row, because AddChangeItem fails when any error
            // is queued.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow r in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(DataSetRowIndex);
                DataSetRowIndex++;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                ImportItem = new DifferentChartOfAccounts();
                // Always insert mode, so pasted rows become new records instead of overwriting the
                // copied ones; the ID column must still be filled for fillPropertiesFromImportRow.
                if (AddChangeItem(out ImportItem, true, r))
                {
                    if (fillPropertiesFromImportRow(PastedDataSet, r, ImportItem, true))
                    {
                        if (ImportItem.Update())
                        {
                            // Same stub-row-then-synchronize pattern as CallFormUpdate, using the
                            // resolved parent ID.
                            DataRow datarow = dataTreeGridView1.SourceDataTable.NewRow();
                            datarow[ImportItem.IDFieldName] = ImportItem.ID;
                            datarow["ParentID"] = ImportItem.DifferentChartOfAccountsParentID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(datarow);
                            ImportItem.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportItem.ViewName,
                                                                              ImportItem.IDFieldName, ImportItem.ID);
                        }
                    }
                }
            }
            dataTreeGridView1.SetCurrentCell(tmpCursorPositionCol, newRowIndex);
            dataTreeGridView1_SelectionChanged(null, null);
            MyDORVOTRO_Interface.ProgressFinish();
            // Gathers the last row's errors, then puts all collected errors back into the live
            // table so one message shows them all.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }


        /// <summary>
        /// Copies one row's fields into the record. The ID cell must be non-empty even in insert
        /// mode, and optional columns are copied only when present, so missing columns keep the
        /// record's current values. The related accounts are then rebuilt from the DataSet's second
        /// table, which must exist.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataSet ImportedDataSet, DataRow row, DifferentChartOfAccounts ImportObject, bool InsertImportedRecords = true)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // The reported row number is 1-based, e.g. the third row reports 3.
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment")) ImportObject.DifferentChartOfAccountsComment = row["Comment"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Name")) ImportObject.DifferentChartOfAccountName = row["Name"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Account")) ImportObject.DifferentChartOfAccount = row["Account"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Nonbalance")) ImportObject.AccountNonbalance = MyDORVOTRO_Tools.GetBooleanValue(row["Nonbalance"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Type"))
            {
                try
                {
                    // Type must be a defined AccountTypeENUM value; the message lists 0 and 1 as
                    // the allowed values.
                    if (!Enum.IsDefined(typeof(OA_BusinessObject.AccountTypeENUM), MyDORVOTRO_Tools.GetIntValue(row["Type"].ToString())))
                    {
                        ActiveDatabase.ErrorAdd(-1, "", "<T>Invalid</T> <T>Type</T> [" + row["Type"].ToString() + "].\n<T>Available</T> <T>Value</T> [0,1].\n<T>Account</T>" + ImportObject.DifferentChartOfAccount, "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "", 0);
                        return false;
                    }
                    ImportObject.AccountTypeInt = MyDORVOTRO_Tools.GetIntValue(row["Type"].ToString());
                    ImportObject.AccountType = (OA_BusinessObject.AccountTypeENUM)ImportObject.AccountTypeInt;
                }
                catch
                {

                }
            }


            // A Checked column is ensured and reset to false on every related row before the
            // imported related accounts are merged in.
            if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportObject.RelatedAccountsView, "Checked"))
            {
                ImportObject.RelatedAccountsView.Columns.Add("Checked", typeof(bool));
            }
            for (int i = 0; i < ImportObject.RelatedAccountsView.Rows.Count; i++)
            {
                ImportObject.RelatedAccountsView.Rows[i]["Checked"] = false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "OA_DifferentChartOfAccountsRelatedAccountsID"))
            {
                // Picks this account's related rows by the ID in the imported row, e.g.
                // [OA_DifferentChartOfAccountsID]= '5'; for inserts this is the file's ID, not the
                // new database ID.
                DataRow[] rows = ImportedDataSet.Tables[1].Select("[OA_DifferentChartOfAccountsID]= '" + row["OA_DifferentChartOfAccountsID"].ToString() + "'");
                // Rows are matched on OA_DifferentChartOfAccountsRelatedAccountsID with Account
                // passed as an extra column, in insert or update mode.
                MyDORVOTRO_Tools.ImportDataTable(rows, ImportObject.RelatedAccountsView, "OA_DifferentChartOfAccountsRelatedAccountsID", InsertImportedRecords, "Account");
            }
            // Any error queued while filling, including one from ImportDataTable, fails the row.
            if (ActiveDatabase.ErrorsCount() > 0) return false;
            return true;
        }
        /// <summary>
        /// Copy and paste started from the grid itself use the same clipboard routines as the menu
        /// and toolbar.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        /// <summary>
        /// Closes the progress bar that BeforeStartDelete opened.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        /// <summary>
        /// Releases the tools, the business object and the upper grid after close; FormClosing has
        /// already saved settings and styles by then.
        /// </summary>
        private void FormDifferentChartOfAccounts_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null; //Clear datatable view from memory for not to create leak
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyDifferentChartOfAccounts.Dispose();
            dataTreeGridView1.Dispose();
            ListForBrows = null;
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }

        /// <summary>
        /// Account cells of nonbalance records get a light grey background, and Type cells show
        /// translated names for values 0 and 1; any other value stays as stored.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // In the tree, grid row indexes differ from source table indexes, so the table
                // index is looked up first.
                int i = dataTreeGridView1.GetTableIndex(e.RowIndex);
                DataRow row = dataTreeGridView1.SourceDataTable.Rows[i];

                int colindex = 0;
                switch (((TreeGridViewLib.TreeGridView)(dataTreeGridView1.treeGridView1)).Columns[e.ColumnIndex].Name)
                {
                    case "Account":
                        {
                            // Nonbalance is compared as text, so the grey appears only when the
                            // value prints as "True".
                            if (row["Nonbalance"].ToString() == "True")
                            {
                                e.CellStyle.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
                            }
                            break;
                        }

                    case "Type":
                        {

                            // A Type value that does not parse throws, and the catch swallows it,
                            // leaving the cell unchanged.
                            colindex = int.Parse(row["Type"].ToString());
                            if (colindex >= 0 && colindex <= 1) e.Value = AccountTypes[colindex];

                            break;
                        }
                }
            }
            catch (Exception)
            {

            }
        }

        private void toolStripSplitButton4_ButtonClick(object sender, EventArgs e)
        {

        }

        private void toolStripButton8_Click(object sender, EventArgs e)
        {

        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Drives the type selector at the top: it fills the drop-down, opens the full type
        /// chooser, or resolves typed text. Each path that changes the type updates the type name
        /// and ID and refreshes the upper grid, which reloads through BeforeRefreshGrid with the
        /// new ID.
        /// </summary>
        private void oucComboButtonType_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Lists types whose upper-cased name contains the typed text, sorted by name and
                // capped at ComboButtonListItemsCount; CorrectForTSQLLike prepares the text for
                // LIKE, using the ESCAPE character given in the clause.
                if (!MyDifferentChartOfAccountsType.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonType.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each type name serves as both the value and the display text.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString());
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // The chooser opens with the current type ID held in
                    // MyDifferentChartOfAccounts as its preselection.
                    FormDifferentChartOfAccountsType ChooseForm = new FormDifferentChartOfAccountsType(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyDifferentChartOfAccounts.OA_DifferentChartOfAccountsTypeID.ToString(), "", "");
                    if (ChooseForm.ShowDialog() == DialogResult.OK)
                    {
                        MyDifferentChartOfAccountsType.Get(ChooseForm.SelectedID, ActiveDatabase, true);
                        // If the chosen type cannot be loaded, the selector and type are cleared
                        // to empty and 0.
                        if (ActiveDatabase.IsError())
                        {
                            MyDifferentChartOfAccounts.OA_DifferentChartOfAccountsTypeID = 0;
                            oucComboButtonType.textBox1.Text = "";
                            DifferentChartOfAccountsTypeName = "";
                            OA_DifferentChartOfAccountsTypeID = 0;
                        }
                        else
                        {
                            MyDifferentChartOfAccounts.OA_DifferentChartOfAccountsTypeID = MyDifferentChartOfAccountsType.ID;
                            oucComboButtonType.textBox1.Text = MyDifferentChartOfAccountsType.Name;
                            DifferentChartOfAccountsTypeName = MyDifferentChartOfAccountsType.Name;
                            OA_DifferentChartOfAccountsTypeID = MyDifferentChartOfAccountsType.ID;
                        }
                        dataTreeGridView1.RefreshGrid();
                    }

                }
                else
                {
                    // Return or Tab resolves the typed text as a type name; an unknown name clears
                    // the text.
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {

                        MyDifferentChartOfAccountsType.Get(oucComboButtonType.textBox1.Text, ActiveDatabase, true);
                        if (ActiveDatabase.IsError()) { MyDifferentChartOfAccounts.OA_DifferentChartOfAccountsTypeID = 0; oucComboButtonType.textBox1.Text = ""; }
                        else MyDifferentChartOfAccounts.OA_DifferentChartOfAccountsTypeID = MyDifferentChartOfAccountsType.ID;
                    }
                    else
                    {
                        switch (e.PressedKey)
                        {
                            case Keys.Up:
                                break;
                            case Keys.Down:
                                break;
                        }
                    }
                    // Runs for other keys too, so text, name and ID are reset to the type last
                    // loaded into MyDifferentChartOfAccountsType before the grid refresh.
                    oucComboButtonType.textBox1.Text      = MyDifferentChartOfAccountsType.Name;
                    DifferentChartOfAccountsTypeName      = MyDifferentChartOfAccountsType.Name;
                    OA_DifferentChartOfAccountsTypeID = MyDifferentChartOfAccountsType.ID;
                    dataTreeGridView1.RefreshGrid();

                }

            }
        }

        #region misselenious mostly Events
        //******************* misselenious methods *************************************
        //------------------------- Start ---------------------------------------------
        private void dataTreeGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // Ignored until Load finishes, and ignored while the current row stays the same, so
            // repeated events do not reload related accounts. Internal callers pass null arguments
            // and reset PreviousSelectedRowIndex to -1 to force a reload.
            if (FormAlreadyActivated)
            {
                if ((PreviousSelectedRowIndex == dataTreeGridView1.CurrentRowIndex))
                {
                    return;
                }
                PreviousSelectedRowIndex = dataTreeGridView1.CurrentRowIndex;
                // Loads the current account's related accounts into the lower grid, then shows any
                // errors from that load.
                RefreshGridRelations(PreviousSelectedRowIndex);
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
            }
        }
        /// <summary>
        /// RefreshGridRelations
        /// </summary>
        /// <param name="RowIndex"></param>
        public void RefreshGridRelations(int RowIndex)
        {
            // With RowIndex -1 (no current row), ID 0 is loaded into the shared business object.
            int tmpID = 0;

            if (RowIndex >= 0)
            {
                tmpID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndex]["OA_DifferentChartOfAccountsID"].ToString());
            }

            // GetByID replaces the shared record, whose RelatedAccountsView is what
            // dataTreeGridView2_BeforeRefreshGrid returns.
            MyDifferentChartOfAccounts.GetByID(tmpID, ActiveDatabase, true);
            dataTreeGridView2.RefreshGrid();
        }
        //******************* misselenious methods *************************************
        //------------------------- End -----------------------------------------------
        #endregion misselenious mostly Events

        private void dataTreeGridView2_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;


            // The lower grid never runs its own query; it always takes the shared record's
            // RelatedAccountsView.
            e.pDatatable = MyDifferentChartOfAccounts.RelatedAccountsView;


            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// After each upper-grid refresh the lower grid is synced; when the current row index is
        /// unchanged the handler returns without reloading.
        /// </summary>
        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            dataTreeGridView1_SelectionChanged(null, null);
        }

        /// <summary>
        /// The lower grid's update button starts editing there; BeforeUpdate then opens the account
        /// update form.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.StartEditing();
        }

        /// <summary>
        /// Editing a related account opens the update form for the upper grid's current account in
        /// update mode, and CallFormUpdate also passes the lower grid's current related-account ID.
        /// </summary>
        private void dataTreeGridView2_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        /// <summary>
        /// The lower toolbar's buttons forward to dataTreeGridView2.
        /// </summary>
        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowPrintPreview();
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormFind();
        }

        private void toolStripButtonStyle2_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormStyle();
        }

        private void toolStripButton8_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowFormExport("");
        }



        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.ShowRecordLog();
        }

        private void toolStripButton11_Click_1(object sender, EventArgs e)
        {
            // Resetting the index makes SelectionChanged reload the current account from the
            // database; then the lower grid is refreshed again.
            PreviousSelectedRowIndex = -1;
            dataTreeGridView1_SelectionChanged(null, null);
            dataTreeGridView2.RefreshGrid();
        }

        /// <summary>
        /// Replaces the grid's own export. Records are reloaded from the database with the current
        /// filter and sort, or only the selected IDs, optionally trimmed to the visible columns.
        /// They are written with ColumnNamesForImport headers so the file matches the import
        /// layout.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;

            DifferentChartOfAccounts ObjectForExport = new DifferentChartOfAccounts();
            string Filter = this.Filter;
            // A selected-only export filters by the IDs in e.DataTableForExport, e.g. IDFieldName
            // IN (2,6).
            if (e.ExportSelectedRecords)
            {
                Filter = ObjectForExport.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, ObjectForExport.IDFieldName, true) + ")";
            }
            DataTable SelectedRowsTable = new DataTable();
            if (!ObjectForExport.ListFillData(ActiveDatabase, ref SelectedRowsTable, 0, Filter, SORT_String, 0, OA_DifferentChartOfAccountsTypeID, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            ExportData MyExportData = new ExportData();

            if (e.ExportVisibleColumns)
            {
                // The main table's columns follow the upper grid's order and visibility, with the
                // ID column kept.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ObjectForExport.ListDataSet.Tables[0], ObjectForExport.IDFieldName, dataTreeGridView1.treeGridView1,null,null);
                // The related table's column order and hidden columns come from the style saved
                // under FormDifferentChartOfAccounts/RelatedAccountsView/MDI, with the ID and
                // related-account ID columns kept.
                string tmpStyle = dataTreeGridView1.GetGridStyleXML("FormDifferentChartOfAccounts/RelatedAccountsView/MDI", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] ColumnsByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(tmpStyle);
                string[] NotVisibleColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(tmpStyle);
                

                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ObjectForExport.ListDataSet.Tables[1], 
                                                           ObjectForExport.IDFieldName + ",OA_DifferentChartOfAccountsRelatedAccountsID",
                                                           null,
                                                           ColumnsByDisplayIndex,
                                                           NotVisibleColumns);
            }
            if (!MyExportData.ExportDataSet(MyDORVOTRO_Interface, ObjectForExport.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true,
                                              e.AdddRelationHyperlins, ObjectForExport.IDFieldName, "", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
        }
    }
}
