/*
 * Shows the macro list as a tree grid in which the user can add, edit, delete, move, copy, paste,
 * import, print and run macros, and reports the chosen rows back to the caller. A constructor
 * stores the database, the show mode and any caller selection, filter and sort, then calls
 * InitializeComponent and Init. Init arranges the layout for the mode, switches on grid features,
 * loads the list through Macros.ListFillData, binds it to the grid and reselects the caller's IDs.
 * The grid's events call back here: insert and update are cancelled in the grid and done through
 * the FormMacrosUpdate dialog, while filter and refresh events reload the table with the shared
 * Filter and hand it back through e.pDatatable. Import and paste run each row through
 * DetectCodeAndParent and fillPropertiesFromImportRow before saving, collecting failures in
 * ActiveDatabase's error list. On closing, filter and sort are saved in MDI child mode, and
 * GetMacrosID passes SelectedIDs and whether OK was clicked.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Data.SqlClient;
using System.Data.SqlServerCe;


using GalmeBex;
using OA_InterfaceOptions;
using OA_BusinessObject;

namespace IxsaLor
{
    public partial class FormMacros : Form, VELVETRO.TranslateMDI
    {
        #region Events

        /// <summary>
        /// Raised from FormMacros_FormClosing on every close, whether by OK, Close, Escape or the
        /// window frame, so a subscriber reads the outcome from the event arguments rather than
        /// from DialogResult alone.
        /// </summary>
        public event GetMacrosIDEventHandler GetMacrosID;
        
        /// <summary>
        /// Does nothing when no handler is attached, so a caller that never subscribes gets no
        /// selection back except through the public SelectedIDs and SelecteID fields.
        /// </summary>
        protected virtual void OnGetMacrosID(GetMacrosIDEventArgs e)
        {
            if (GetMacrosID != null)
            {
                GetMacrosID(this, e);
            }
        }

        #endregion Events

        #region Fields (30) 

            /// <summary>
            /// ColumnNamesForImport is a comma-separated list of five names;
            /// CheckImportDataTableColumns requires each one in an import table, and the same
            /// string goes to the grid, to back-translation and to the import result form.
            /// FilterXML holds the grid's filter definition, Filter the WHERE condition used by
            /// every list query, and SORT_String the sort passed to the initial load and to copy.
            /// </summary>
            private string
                TaskMenuGUID = "d6dd1794-e3c0-4c19-a7da-a092fa6fd757"
                ,ColumnNamesForImport = "OA_MacrosID,Name,Parent Macros,Comment,ParentID"
                ,FilterXML = ""
                ,SORT_String = ""
                ,Filter = "";
                
                /// <summary>
                /// Second half of the settings key under which the MDI child mode stores filter and
                /// sort, so each database keeps its own saved filter and sort for this form.
                /// </summary>
                private string DBName;
                /// <summary>
                /// Assigned by TranslateMDIForm, which Init calls after the list loads;
                /// dataTreeGridView1_BeforeStartDelete reads its BaseName when it reports a failed
                /// delete.
                /// </summary>
                private ResourceManager LocRM;
                private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
                private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
                /// <summary>
                /// Replaced by the database passed to the constructor; its error list is where list
                /// loading, deletes, imports and pastes record errors, and ShowErrorMessage is
                /// given this object to display them.
                /// </summary>
                private DataBase ActiveDatabase = new DataBase();
                /// <summary>
                /// Used for the main list: loading, refresh, delete, tree structure and the
                /// IDFieldName and ViewName lookups; import and paste create their own Macros
                /// instances so their per-row state does not touch this one.
                /// </summary>
                private Macros MyMacros = new Macros();
                /// <summary>
                /// Eight display texts filled by Init: slots 0 to 6 for macro types "0" to "6", and
                /// slot 7 for type "-1". dataTreeGridView1_CellFormatting shows them in place of
                /// the stored number.
                /// </summary>
                private string[] MacroTypes = new string[8];
                private bool isDBCompactEdition;
                /// <summary>
                /// Loaded by ListFillData in Init and set to a fresh table by RefreshGrid; after
                /// each reload it is handed to the grid through the event's pDatatable.
                /// </summary>
                private DataTable DataTable = new DataTable();
                private OA_InterfaceOptions.ORIS_Interface MyORIS_Interface;
                /// <summary>
                /// Decides three things: the layout in Init, whether filter and sort are saved and
                /// restored, and whether Escape and Enter act on the form.
                /// </summary>
                private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
                /// <summary>
                /// Set by buttonOK_Click to the ID of the last row in the selected-row array, so
                /// with several rows selected it holds only one of them.
                /// </summary>
                public int SelecteID;
                /// <summary>
                /// Stays false unless buttonOK_Click runs, so the GetMacrosID subscriber can tell
                /// an OK from any other way of closing.
                /// </summary>
                private bool OKClicked;
                /// <summary>
                /// Comma-separated ID list. On entry it names rows for Init to preselect; after OK
                /// it is rebuilt from the grid selection, for example "12,15"; on any other close
                /// it still holds the value given to the constructor.
                /// </summary>
                public string SelectedIDs = "";
                /// <summary>
                /// Passed to FormMacrosUpdate only when the list is restricted; otherwise the
                /// dialog receives an empty filter.
                /// </summary>
                private string MacroTypeFilter = "";
                /// <summary>
                /// Restricted macros. Uses in [Macros registration]
                /// </summary>
                private bool IsRestrictedMakros = false;
                /// <summary>
                /// Runs the current macro in RunMacro; disposed when the form closes.
                /// </summary>
                private ClassRunMacro MyClassRunMacro = new ClassRunMacro();

        #endregion Fields 

        #region Constructors (2) 

            /// <summary>
            /// Initialize form FormMacros
            /// </summary>
            /// <param name="pOAFormShowMode">Mode of form</param>
            /// <param name="pActiveDatabase">Instance of ActiveDatabase</param>
            /// <param name="pORIS_Interface">Instance of ORIS_Interface</param>
            public FormMacros(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.ORIS_Interface pORIS_Interface)
            {
                // With this constructor no selection, filter or sort is given, so
                // IsRestrictedMakros stays false and both add child and the filter tool are
                // enabled.
                isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
                OAFormShowMode = pOAFormShowMode;
                ActiveDatabase = pActiveDatabase;
                DBName = pActiveDatabase.DatabaseName;
                MyORIS_Interface = pORIS_Interface;
                // The wait cursor covers control creation and the data load in Init, which sets
                // the default cursor back only after a successful load.
                Cursor.Current = Cursors.WaitCursor;
                // Must run before Init, because Init sets visibility, location and feature flags
                // on the controls created here.
                InitializeComponent();
                // Init sets this back to true in every mode other than MDI child.
                this.ShowInTaskbar = false;
                Init();
            } // FormMacros


            /// <summary>
            /// Initialize form FormMacros
            /// </summary>
            /// <param name="pOAFormShowMode">Mode of form</param>
            /// <param name="pActiveDatabase">Instance of ActiveDatabase</param>
            /// <param name="pORIS_Interface">Instance of ORIS_Interface</param>
            /// <param name="pSelectedIDs">IDs marked for processing</param>
            /// <param name="pFilter_String">String with filter condition</param>
            /// <param name="pSORT_String">String with sort condition</param>
            /// <param name="pMacroTypeFilter">String with filter for macro type field</param>
            public FormMacros(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, OA_InterfaceOptions.ORIS_Interface pORIS_Interface, string pSelectedIDs = ""
                    , string pFilter_String = "", string pSORT_String = "", string pMacroTypeFilter = "")
            {
                // A call with only the first three arguments binds to the other constructor, since
                // C# prefers the overload that needs no default values; this one is chosen once a
                // selection, filter, sort or type filter is passed.
                isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
                OAFormShowMode = pOAFormShowMode;
                ActiveDatabase = pActiveDatabase;
                this.SelectedIDs = pSelectedIDs;
                this.Filter = pFilter_String;
                this.SORT_String = pSORT_String;
                DBName = pActiveDatabase.DatabaseName;
                this.MacroTypeFilter = pMacroTypeFilter;
                // Any non-empty filter string marks the list as restricted: Init then leaves add
                // child off and disables the filter tool, and CallFormUpdate passes
                // MacroTypeFilter to the edit dialog.
                if (Filter != "")
                {
                    IsRestrictedMakros = true;
                }
                MyORIS_Interface = pORIS_Interface;
                Cursor.Current = Cursors.WaitCursor;
                InitializeComponent();
                this.ShowInTaskbar = false;
                Init();
            } // FormMacros

        #endregion Constructors 

        #region Methods (32) 

        // Private Methods (32) 

            private void Init()
            {
                // In MDI child mode the form has no OK or Close button and the grid fills it.
                // The toolbars keep the hidden state set in the designer.
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    this.dataTreeGridView1.Dock = DockStyle.Fill;
                }
                else
                {
                    this.buttonOK.Visible = true;
                    this.buttonClose.Visible = true;
                    this.toolStripAction.Visible = true;
                    this.toolStripTools.Visible = true;
                    // Places the tools strip right after the action strip on the top edge; with
                    // the designer values the action strip starts at X 3 and is 237 wide, so the
                    // tools strip starts at X 240, Y 0.
                    this.toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                    this.toolStripMiscellaneous.Visible = true;
                    // The grid starts just under the action strip and ends 2 pixels above the
                    // buttons. With the designer values: top 2 + 25 = 27, height 389 - 2 - 25 - 2
                    // = 360.
                    dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                    this.ShowInTaskbar = true;
                    
                }
                
                // Switches on the grid's own features; each menu and toolbar item stays as the
                // designer left it unless the grid changes it.
                this.dataTreeGridView1.EnableInsert = true;
                // A restricted list cannot get child records, so macros added from it stay at the
                // level the dialog chooses.
                if (!IsRestrictedMakros)
                {
                    this.dataTreeGridView1.EnableInsertChild = true;
                }
                this.dataTreeGridView1.EnableUpdate = true;
                this.dataTreeGridView1.EnableCopy = true;
                this.dataTreeGridView1.EnablePaste = true;
                this.dataTreeGridView1.EnableDelete = true;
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
                this.dataTreeGridView1.EnableCollapsAll = true;
                this.dataTreeGridView1.EnableExpandAll = true;
                this.dataTreeGridView1.EnableTreeMoveDown = true;
                this.dataTreeGridView1.EnableTreeMoveLeft = true;
                this.dataTreeGridView1.EnableTreeMoveRight = true;
                this.dataTreeGridView1.EnableTreeMoveUp = true;

                // Only in MDI child mode are the filter and sort restored from settings. They
                // are keyed by form name and database, e.g. "FormMacros/" followed by DBName. This
                // replaces any filter or sort given to the constructor, and FormMacros_FormClosing
                // writes them back under the same keys.
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    // Removes the designer's minimum size so the child can be shrunk freely inside
                    // its parent window.
                    this.MinimumSize = new System.Drawing.Size(0, 0);
                    //Get FilterXML
                    FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                    if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    {
                        // Turns the saved filter XML into the WHERE condition used by the load
                        // below, replacing any filter passed to the constructor.
                        Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                    }
                    //Get SORT_String 
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                }
                // Keeps the user from replacing the caller's restricting filter through the filter
                // tool.
                if (IsRestrictedMakros)
                {
                    this.dataTreeGridView1.EnableFilter = false;
                }
                
                // Loads the list into DataTable with the current filter and sort. On failure the
                // errors are shown and Init stops, so the grid is not bound, the selection and
                // translation steps are skipped and the cursor is not reset.
                if (!MyMacros.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // Set before SetDataSourse so the grid already knows the import columns when it is
                // bound.
                this.dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
                // Binds the loaded table and hands over the tools strips and tools menu, the
                // filter XML and sort, so the grid can show the current filter and sort and drive
                // those controls itself.
                this.dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyMacros.ViewName
                                            , this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

                //SelectedRows
                if (MyORIS_Tools.GetStringValue(SelectedIDs) != "" && dataTreeGridView1.SourceDataTable.Rows.Count != 0)
                {
                    // The grid's default selection is cleared first, so afterwards only rows named
                    // in SelectedIDs are selected.
                    this.dataTreeGridView1.treeGridView1.ClearSelection();
                    string[] IDsArray;
                    // Splits the caller's list on commas; for example "12,15" gives the two values
                    // "12" and "15", each searched for separately in the ID column.
                    IDsArray = SelectedIDs.Split(new char[] { ',' });

                    // The first ID decides the current row, so the current cell lands on it; when
                    // that ID is not found (-1) the current row stays where it was.
                    int FirstRowIndex = this.dataTreeGridView1.FindInTreeGridView(MyMacros.IDFieldName, IDsArray[0], -1, false);
                    if (FirstRowIndex >= 0)
                        this.dataTreeGridView1.CurrentRowIndex = FirstRowIndex;
                    // Each found row is selected in the current cell's column, so this needs a
                    // current cell to exist; it is read once, before the loop.
                    int CurrentCellColumnIndex = this.dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex;
                    for (int i = 0; i < IDsArray.Length; i++)
                    {
                        // IDs that are not in the grid return -1 and are skipped without an error.
                        int RowIndex = this.dataTreeGridView1.FindInTreeGridView(MyMacros.IDFieldName, IDsArray[i], -1, false);
                        if (RowIndex >= 0)
                        {
                            this.dataTreeGridView1.treeGridView1.Rows[RowIndex].Cells[CurrentCellColumnIndex].Selected = true;
                        }
                    }
                }

                // Translate form and menu
                this.TranslateMDIForm();
                // The type texts are translated once here; CellFormatting reuses them for every
                // cell it formats.
                this.MacroTypes[0] = MyVELVETRO_Tools.TranslateString("0 - Universal macro.", MyORIS_Interface, "IxsaLor");
                this.MacroTypes[1] = MyVELVETRO_Tools.TranslateString("1 - Form macro - Additional button on the form toolbar.", MyORIS_Interface, "IxsaLor");
                this.MacroTypes[2] = MyVELVETRO_Tools.TranslateString("2 - Form macro - Menu item for [Report] button.", MyORIS_Interface, "IxsaLor");
                this.MacroTypes[3] = MyVELVETRO_Tools.TranslateString("3 - Form macro - Menu item for [Drill down] button.", MyORIS_Interface, "IxsaLor");
                this.MacroTypes[4] = MyVELVETRO_Tools.TranslateString("4 - Salary macro.", MyORIS_Interface, "IxsaLor");
                this.MacroTypes[5] = MyVELVETRO_Tools.TranslateString("5 - Auxiliary macro.", MyORIS_Interface, "IxsaLor");
                this.MacroTypes[6] = MyVELVETRO_Tools.TranslateString("6 - Form macro - Import.", MyORIS_Interface, "IxsaLor");
                // The eighth slot holds the text for stored type "-1", which CellFormatting maps
                // to index 7.
                this.MacroTypes[7] = MyVELVETRO_Tools.TranslateString("-1 - Macro list tree record.", MyORIS_Interface, "IxsaLor");

                Cursor.Current = Cursors.Default;

                // Runs after the load, selection and translation, so errors recorded in
                // ActiveDatabase during those steps are passed to ShowErrorMessage.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            } // Init
        
            /// <summary>
            /// Refresh DataTable
            /// </summary>
            private void RefreshGrid()
            {
                // The old table reference is dropped first; when the database setting
                // EnableLaunchGCC is "1" a full garbage collection runs before the new table is
                // built.
                this.DataTable = null;
                if (ActiveDatabase.EnableLaunchGCC == "1")
                {
                    GC.Collect();
                }
                // Fills a new table with the current Filter and an empty sort string; the caller
                // gives the result to the grid through the event's pDatatable.
                MyMacros.ListRefresh(ref this.DataTable, Filter, "");
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            } // RefreshGrid

            /// <summary>
            /// TranslateTable MDI form header
            /// </summary>
            public void TranslateMDIForm()
            {
                // The ResourceManager returned by the translation is kept in LocRM for later error
                // messages.
                LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
            } // TranslateMDIForm
        
            /// <summary>
            /// Event - Form load
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void FormMacros_Load(object sender, EventArgs e)
            {
                // Saved form options, such as size and position, are applied before the error
                // check so a form that closes at once still had them applied.
                MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

                // Errors already in ActiveDatabase at load time, such as from a failed list load
                // in Init, are shown and the form closes during its own Load.
                if (ActiveDatabase.ErrorsCount() > 0)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    Close();
                }
                // Gives the tree grid keyboard focus so shortcuts and arrow keys act on the list
                // at once.
                this.dataTreeGridView1.treeGridView1.Select();
            } // Event - Form load
        
            /// <summary>
            /// Event - Form closing
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void FormMacros_FormClosing(object sender, FormClosingEventArgs e)
            {
                // Filter and sort are saved only in MDI child mode, the only mode in which
                // Init reads them back.
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    //Save FilterXML
                    MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                    //Save sort
                    MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
                }
                // Grid style and form options are saved in every mode, unlike filter and sort.
                this.dataTreeGridView1.SaveGridStyle();
                MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

                // Raised last, after all settings are saved; SelectedIDs is the list rebuilt by
                // OK, or the constructor's value when OK was not used.
                OnGetMacrosID(new GetMacrosIDEventArgs(SelectedIDs, OKClicked));
            } // Event - Form closing

            /// <summary>
            /// Event AfterConstructFilter in control Data Tree Grid View.
            /// Fire after set filter properties
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
            {
                // In MDI child mode the WHERE condition is rebuilt from the new filter XML.
                // In other modes only FilterXML changes, and the reload keeps the constructor's
                // Filter. The reloaded table goes back to the grid through e.pDatatable.
                Cursor.Current = Cursors.WaitCursor;
                this.FilterXML = e.FilterXML;
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                RefreshGrid();
                // The grid receives the reloaded table through the event argument; without this
                // the grid would keep showing the old rows.
                e.pDatatable = DataTable;
                Cursor.Current = Cursors.Default;
            } // Event AfterConstructFilter in control Data Tree Grid View.

            /// <summary>
            /// Event BeforeRefreshGrid in control Data Tree Grid View.
            /// Fire befor Refresh grid.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
            {
                // Reloads with the unchanged Filter and hands the new table back to the grid, the
                // same way the filter event does.
                Cursor.Current = Cursors.WaitCursor;
                RefreshGrid();
                e.pDatatable = DataTable;
                Cursor.Current = Cursors.Default;
            } // Event BeforeRefreshGrid in control Data Tree Grid View.
        
            /// <summary>
            /// OK button click
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void buttonOK_Click(object sender, EventArgs e)
            {
                // Cleared first so that with no rows selected the caller receives an empty list.
                SelectedIDs = "";
                int[] SelectedRowIndexArray = dataTreeGridView1.GetSelectedRowIndexes();
                if (SelectedRowIndexArray != null)
                {
                    if (SelectedRowIndexArray.Length > 0)
                    {
                        for (int i = 0; i < SelectedRowIndexArray.Length; i++)
                        {
                            if (SelectedIDs != "")
                            {
                                SelectedIDs = SelectedIDs + ",";
                            }
                            // The indexes are source table rows. For selected rows with IDs 12 and
                            // 15 the list grows from "12" to "12,15", and SelecteID ends as 15.
                            SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[(SelectedRowIndexArray[i])][MyMacros.IDFieldName];
                            SelecteID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexArray[i]][MyMacros.IDFieldName].ToString());
                        }
                    }
                }
                // Must be set before Close, because FormMacros_FormClosing reads it when raising
                // GetMacrosID.
                OKClicked = true;
                // Lets a caller that opened the form with ShowDialog see OK as the result.
                DialogResult = DialogResult.OK;
                Close();
            } // OK button click

            /// <summary>
            /// Close button click
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void buttonClose_Click(object sender, EventArgs e)
            {
                // Closes without touching SelectedIDs or OKClicked, so GetMacrosID reports the
                // caller's original IDs and false.
                Close();
            } // Close button click
            
            /// <summary>
            /// Event AfterConstructSort in control Data Tree Grid View.
            /// Fire after set Sort properties
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
            {
                // The sort is only stored here. Init reads it at load, and FormMacros_FormClosing
                // saves it in MDI child mode.
                this.SORT_String = e.SortResult;
            } // AfterConstructSort

            //Edit
            //Addrecord -Insert
            private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
            {
                // The menu item and the toolbar button call the same grid method, so both paths
                // behave alike; dataTreeGridView1_BeforeInsert below handles the grid's
                // BeforeInsert event.
                dataTreeGridView1.InsertNewRecord();
            } // Addrecord -Insert

            //toolStripButtonNew
            private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
            {
                dataTreeGridView1.InsertNewRecord();
            } // toolStripButtonNew

            //AddChild -Ctlt+Insert
            private void addChildToolStripMenuItem_Click(object sender, EventArgs e)
            {
                // Passing true asks for a child of the current row rather than a sibling.
                dataTreeGridView1.InsertNewRecord(true);
            } // AddChild -Ctlt+Insert

            //toolStripButtonAddChild
            private void toolStripButtonAddChild_Click(object sender, EventArgs e)
            {
                dataTreeGridView1.InsertNewRecord(true);
            } // toolStripButtonAddChild

            //UpdateToolStripMenuItem - F2
            private void updateToolStripMenuItem_Click(object sender, EventArgs e)
            {
                // dataTreeGridView1_BeforeUpdate below handles the grid's BeforeUpdate event by
                // opening the edit dialog.
                this.dataTreeGridView1.StartEditing();
            } // UpdateToolStripMenuItem - F2
            
            //toolStripButtonUpdate
            private void toolStripButtonUpdate_Click(object sender, EventArgs e)
            {
                this.dataTreeGridView1.StartEditing();
            } // toolStripButtonUpdate

            //DeleteToolStripMenuItem
            private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
            {
                // The grid's delete goes through dataTreeGridView1_BeforeStartDelete, which
                // removes the record from the database and can cancel the delete for a row.
                dataTreeGridView1.DeleteMarkedRecords();
            } // DeleteToolStripMenuItem
            
            //toolStripButtonDeleteRecord
            private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
            {
                dataTreeGridView1.DeleteMarkedRecords();
            } // toolStripButtonDeleteRecord


            //Tools
            //PrintToolStripMenuItem
            private void printToolStripMenuItem_Click(object sender, EventArgs e)
            {
                // Print, find, sort, filter and style are dialogs owned by the grid; the sort and
                // filter results come back through the AfterConstructSort and AfterConstructFilter
                // handlers.
                this.dataTreeGridView1.ShowPrintPreview();
            } // PrintToolStripMenuItem

            //toolStripButton
            private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
            {
                this.dataTreeGridView1.ShowPrintPreview();
            } // toolStripButtonPreview

            //FinedToolStripMenuItem
            private void finedToolStripMenuItem_Click(object sender, EventArgs e)
            {
                dataTreeGridView1.ShowFormFind();
            } // FinedToolStripMenuItem

            //toolStripButtonFined
            private void toolStripButtonFined_Click(object sender, EventArgs e)
            {
                dataTreeGridView1.ShowFormFind();
            } // toolStripButtonFined

            //sortToolStripMenuItem
            private void sortToolStripMenuItem_Click(object sender, EventArgs e)
            {
                dataTreeGridView1.ShowFormSort();
            } // sortToolStripMenuItem

            //toolStripButtonSort
            private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
            {
                dataTreeGridView1.ShowFormSort();
            } // toolStripButtonSort

            //filterToolStripMenuItem
            private void filterToolStripMenuItem_Click(object sender, EventArgs e)
            {
                this.dataTreeGridView1.ShowFormFilter();
            } // filterToolStripMenuItem

            //toolStripButtonFilter
            private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
            {
                this.dataTreeGridView1.ShowFormFilter();
            } // toolStripButtonFilter

            //StyleToolStripMenuItem
            private void styleToolStripMenuItem_Click(object sender, EventArgs e)
            {
                this.dataTreeGridView1.ShowFormStyle();
            } // StyleToolStripMenuItem

            //toolStripButtonStyle
            private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
            {
                this.dataTreeGridView1.ShowFormStyle();
            } // toolStripButtonStyle

            //exportToolStripMenuItem
            private void exportToolStripMenuItem_Click(object sender, EventArgs e)
            {
                // Export is started with an empty string argument from both the menu and the
                // toolbar.
                this.dataTreeGridView1.ShowFormExport("");
            } // exportToolStripMenuItem

            //toolStripButtonExport
            private void toolStripButtonExport_Click(object sender, EventArgs e)
            {
                this.dataTreeGridView1.ShowFormExport("");
            } // toolStripButtonExport

            //importToolStripMenuItem
            private void importToolStripMenuItem_Click(object sender, EventArgs e)
            {
                // Both import entries open the grid's import form with the same arguments.
                this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
            } // importToolStripMenuItem

            //toolStripButtonImport
            private void toolStripButtonImport_Click(object sender, EventArgs e)
            {
                this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
            } // toolStripButtonImport

            //recordLogToolStripMenuItem
            private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
            {
                // Shows the grid's record log for the current record.
                this.dataTreeGridView1.ShowRecordLog();
            } // recordLogToolStripMenuItem
            
            //toolStripButtonRecordLog
            private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
            {
                this.dataTreeGridView1.ShowRecordLog();
            } // toolStripButtonRecordLog

            //collapsAllToolStripMenuItem
            private void collapsAllToolStripMenuItem_Click(object sender, EventArgs e)
            {
                // Collapse and expand act on the whole tree and do not reload data.
                dataTreeGridView1.CollapsAll();
            } // collapsAllToolStripMenuItem

            //expandAllToolStripMenuItem
            private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
            {
                dataTreeGridView1.ExpandAll();
            } // expandAllToolStripMenuItem

            //refreshToolStripMenuItem
            private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
            {
                // Calls the grid's own RefreshGrid, not this form's private RefreshGrid.
                this.dataTreeGridView1.RefreshGrid();
            } // refreshToolStripMenuItem

            //toolStripButtonRefresh
            private void toolStripButtonRefresh_Click(object sender, EventArgs e)
            {
                this.dataTreeGridView1.RefreshGrid();
            } // toolStripButtonRefresh
            

            /// <summary>
            /// dataTreeGridView1_BeforeInsert
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
            {
                // The grid's built-in insert is cancelled and the record is created through the
                // edit dialog instead; e.AddChild carries whether a child of the current row was
                // asked for.
                e.Cancel = true;
                CallFormUpdate((int)ActionTypeENUM.ActionType_Insert, e.AddChild);
            } // dataTreeGridView1_BeforeInsert

            /// <summary>
            /// Event CellFormatting in control Data Grid View.
            /// Fire befor the DataGridView displays a value in a cell. This event is used to format the value for display or to add an entirely formatted value. 
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
            {
                // Any exception while formatting, such as a row index outside the source table, is
                // caught and ignored, leaving that cell with its default value and style.
                try
                {
                    // Display row order in the tree can differ from the source table, so the
                    // display index is mapped to the source row before reading its values.
                    int SourceRowIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);
                    DataRow row = dataTreeGridView1.SourceDataTable.Rows[SourceRowIndex];

                    // Rows with an empty OA_MacrosID are left unformatted.
                    if (row["OA_MacrosID"].ToString() != "")
                    {
                        // Only the Macro type column gets its text replaced: a stored "3" shows
                        // MacroTypes[3], an empty value shows type 0's text, and any value not
                        // listed keeps its raw text.
                        if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Macro type")
                        {
                            switch (row["Macro type"].ToString())
                            {
                                case "":
                                case "0":
                                    e.Value = MacroTypes[0];
                                    break;
                                case "1":
                                    e.Value = MacroTypes[1];
                                    break;
                                case "2":
                                    e.Value = MacroTypes[2];
                                    break;
                                case "3":
                                    e.Value = MacroTypes[3];
                                    break;
                                case "4":
                                    e.Value = MacroTypes[4];
                                    break;
                                case "5":
                                    e.Value = MacroTypes[5];
                                    break;
                                case "6":
                                    e.Value = MacroTypes[6];
                                    break;
                                case "-1":
                                    e.Value = MacroTypes[7];
                                    break;
                                default:
                                    break;
                            }
                        }
                   
                        // Every cell of a row whose type is neither empty nor "0" gets a
                        // background color by type, while those two keep the default style; type
                        // "-1" gets white and unlisted values keep the default.
                        if (row["Macro type"].ToString() != "" && row["Macro type"].ToString() != "0")
                        {
                            switch (row["Macro type"].ToString())
                            {
                                case "":
                                case "0":
                                    e.CellStyle.BackColor = Color.White;
                                    break;
                                case "1":
                                    e.CellStyle.BackColor = Color.LightBlue;
                                    break;
                                case "2":
                                    e.CellStyle.BackColor = Color.LightSkyBlue;
                                    break;
                                case "3":
                                    e.CellStyle.BackColor = Color.LightCyan;
                                    break;
                                case "4":
                                    e.CellStyle.BackColor = Color.FromArgb(255, 255, 192);
                                    break;
                                case "5":
                                    e.CellStyle.BackColor = Color.FromArgb(203, 241, 205);
                                    break;
                                case "6":
                                    e.CellStyle.BackColor = Color.Azure;
                                    break;
                                case "-1":
                                    e.CellStyle.BackColor = Color.White;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                catch
                {
                }
            } // Event CellFormatting in control Data Grid View.

            /// <summary>
            /// dataTreeGridView1_BeforeStartDelete
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
            {
                // Deletes the record whose ID is in source row e.RowIndex directly in the
                // database. If Delete fails, the grid's delete of that row is cancelled and the
                // collected errors are shown.
                if (!MyMacros.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyMacros.IDFieldName].ToString())
                                                                                                             ,ActiveDatabase))
                {
                    e.Cancel = true;
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                }
            } // dataTreeGridView1_BeforeStartDelete


            /// <summary>
            /// Event BeforeUpdate in control Data Tree Grid View.
            /// Fire Before update.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
            {
                // The grid's inline edit is cancelled and the current record is edited in
                // FormMacrosUpdate instead; an update never adds a child.
                e.Cancel = true;
                CallFormUpdate((int)ActionTypeENUM.ActionType_Update, false);
            } // Event BeforeUpdate in control Data Tree Grid View

            /// <summary>
            /// iniicialize and show form FormMacrosUpdate
            /// </summary>
            /// <param name="pUpdateAction">Action</param>
            /// <param name="AddChild">Add Child</param>
            private void CallFormUpdate(int pUpdateAction, bool AddChild)
            {
                //Read only
                if (pUpdateAction == (int)ActionTypeENUM.ActionType_View)
                {
                    // A read-only request returns without opening the dialog.
                    return;
                }

                // The grid position is kept so that after the dialog the cursor can return to the
                // same column.
                int CurrentColIndex = dataTreeGridView1.GetGridViewColIndex();
                int CurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();
                
                int ID = 0;
                int ParentID = 0;

                // Parameters for update
                if (pUpdateAction > (int)ActionTypeENUM.ActionType_Insert)
                {
                    // Every action numbered above ActionType_Insert edits an existing record, so
                    // its ID is read from the current row; an insert keeps ID 0.
                    ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyMacros.IDFieldName].ToString());
                }

                // When the current column index is above 0, the current row's ParentID is read; in
                // column 0 ParentID stays 0 unless the child branch below sets it.
                if (CurrentColIndex > 0)
                {
                    ParentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["ParentID"].ToString());
                }

                // Parameters for AddChild
                if (pUpdateAction == (int)ActionTypeENUM.ActionType_Insert)
                {
                    if (AddChild)
                    {
                        // For add child, the current row's own ID becomes the new record's parent,
                        // replacing the ParentID read above.
                        ParentID = (int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyMacros.IDFieldName].ToString()));
                    }
                }

                FormMacrosUpdate formMacrosUpdate;
                if (IsRestrictedMakros)
                {
                    // A restricted list passes its type filter to the dialog; an unrestricted one
                    // passes an empty string.
                    formMacrosUpdate = new FormMacrosUpdate(pUpdateAction, ID, ParentID, ActiveDatabase, MyORIS_Interface, MacroTypeFilter);
                }
                else
                {
                    formMacrosUpdate = new FormMacrosUpdate(pUpdateAction, ID, ParentID, ActiveDatabase, MyORIS_Interface, "");
                }
                formMacrosUpdate.Owner = this;
                // The dialog is modal and owned by this form; nothing in the grid changes unless
                // it returns OK.
                if (formMacrosUpdate.ShowDialog() == DialogResult.OK)
                {
                    // The dialog's ID is used from here on, which for an insert is the ID of the
                    // newly created record.
                    ID = formMacrosUpdate.ID; // for new record
                    if (pUpdateAction == (int)ActionTypeENUM.ActionType_Insert)
                    {
                        // For an insert a row holding only the new ID and ParentID is added, and
                        // ListSynchronizeOneRecord then fills the rest of it from the database.
                        DataRow row = this.dataTreeGridView1.SourceDataTable.NewRow();
                        row[MyMacros.IDFieldName] = formMacrosUpdate.ID;
                        row["ParentID"] = formMacrosUpdate.ParentID;
                        this.dataTreeGridView1.SourceDataTable.Rows.Add(row);
                    }
                    MyMacros.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ID);
                    // Finds the record by ID in the displayed grid, so the cursor can be put on it
                    // in the column noted before the dialog.
                    CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyMacros.IDFieldName, ID.ToString());

                    dataTreeGridView1.SetCursor(CurrentColIndex, CurrentRowIndex);
                    dataTreeGridView1.Focus();
                
                    //Reorder SequenceNumber
                    if (pUpdateAction == (int)ActionTypeENUM.ActionType_Insert)
                    {
                        // The sequence reorder runs for an insert only when the found index is
                        // above 1; indexes 0 and 1, or -1 when not found, skip it.
                        if (CurrentRowIndex > 1)
                        {
                            this.dataTreeGridView1.ReorderSequenceNumber(ID);
                        }
                    }

                }
            } // CallFormUpdate



            /// <summary>
            /// dataTreeGridView1_ImporFormOKClick
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
            {
                // Reads the import source chosen in the grid's import form, using the grid's
                // ImportType and file path, into a new table.
                Cursor.Current = Cursors.WaitCursor;
                
                DataTable ImportedDataTable = new DataTable();
                VELVETRO.ImportData ImportDataInstance = new VELVETRO.ImportData();
                // One Macros instance is reused for every imported row; DetectCodeAndParent
                // reloads or resets it at the start of each row.
                Macros ImportObject = new Macros();

                bool resultCode = true;
                bool resultCode1 = true;
                //----Import DataTable from file or clipboard
                resultCode = ImportDataInstance.ImportDataTable(MyORIS_Interface, ref ImportedDataTable, dataTreeGridView1.ImportType
                                                          , dataTreeGridView1.ImportFilePathAndName, "", true);
                //----List Import Data
                if (resultCode)
                {
                    // Rows are saved only when reading succeeded; resultCode1 stays true
                    // otherwise.
                    resultCode1 = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords, ImportObject);
                }

                Cursor.Current = Cursors.Default;
                
                // Show error message
                if (!resultCode)
                {
                    // A reading failure shows the reader's own error description and returns
                    // before the grid is touched.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", ImportDataInstance.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                    return;
                }
                if (!resultCode1)
                {
                    // Failed rows are reported through the database errors, but the grid is still
                    // synchronized with whatever rows succeeded.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "JaldaDor", true);
                }
                
                // When synchronizing succeeds, a non-modal result form is shown, owned by the
                // parent form, listing each imported row with the result columns ListImportData
                // added.
                if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedDataTable, ref dataTreeGridView1, MyMacros.IDFieldName))
                {
                    VELVETRO.FormFormImportResult FormImportResult = new VELVETRO.FormFormImportResult(ImportedDataTable, MyORIS_Interface, dataTreeGridView1, MyMacros.IDFieldName
                                                                    , e.InsertImportedRecords, ColumnNamesForImport, this.GetType().Namespace);
                    FormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    FormImportResult.Show();
                }
                
            } // dataTreeGridView1_ImporFormOKClick

            /// <summary>
            /// ListImportData
            /// </summary>
            /// <param name="pActiveDataBase">pActiveDataBase</param>
            /// <param name="ImportedDataTable">ImportedDataTable</param>
            /// <param name="InsertImportedRecords"></param>
            /// <param name="ImportObject"></param>
            /// <returns></returns>
            private bool ListImportData(DataBase pActiveDataBase, DataTable ImportedDataTable, bool InsertImportedRecords, Macros ImportObject)
            {
                // Translated column headers in the imported table are turned back into the
                // internal names in ColumnNamesForImport before they are checked.
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);

                // A missing column or an empty table ends the import before any row is saved; the
                // reason is already in the error list.
                if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords))
                {
                    return false;
                }
                int DataTableRowsCount = ImportedDataTable.Rows.Count;
            
                // An empty table counts as success and starts no progress display.
                if (DataTableRowsCount == 0)
                {
                    return true;
                }
            
                MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: "+ this.Text);
                
                bool resultCode = true;
                int ProgressIndicatorCounter = 0;
            
                // Four result columns are added to every row; OA_ImportSucceeded is set to false
                // first and becomes true only after a successful save.
                ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
                ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
                ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
                ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));
            

                foreach (DataRow row in ImportedDataTable.Rows)
                {
                    row["OA_ImportSucceeded"] = false;
                
                    MyORIS_Interface.Progress(ProgressIndicatorCounter);
                    ProgressIndicatorCounter = ProgressIndicatorCounter + 1;


                    // The three steps run in order and each only if the one before succeeded: find
                    // or create the record, copy the row's fields, then save with Update(false).
                    if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportObject) && ImportObject.Update(false))
                    {
                        // The saved record's ID is written back into the row, which for inserted
                        // records is the new ID.
                        row[ImportObject.IDFieldName] = ImportObject.ID;
                        row["OA_ImportSucceeded"] = true;
                    }
                    else
                    {
                        // Only the newest entry in the error list is copied to the row. The whole
                        // list is then cleared so the next row starts with no errors. If
                        // nothing was logged, the row stays failed with empty error columns.
                        int lastrow = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                        if (lastrow > -1)
                        {
                            row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(lastrow);
                            row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(lastrow);
                            row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(lastrow);

                            ActiveDatabase.ErrorDataTable.Rows.Clear();
                        }
                        // A failed row is skipped and the loop goes on to the next one.
                        continue;
                    }
                }
                MyORIS_Interface.ProgressFinish();
                // Returns true once the column check has passed, even when some rows failed;
                // per-row failures are carried in the result columns.
                return resultCode;
            } // ListImportData

            /// <summary>
            /// In insert mode a new record is started with AddNew, given the trimmed Parent Macros
            /// name. In update mode the existing record is loaded by the row's ID, then its parent
            /// is resolved by name when that column exists: a blank name makes it a root (ParentID
            /// 0), a name not found logs error 51001 and fails the row.
            /// </summary>
            private bool DetectCodeAndParent(System.Data.DataRow row, bool InsertImportedRecords, Macros ImportObject)
            {
                //-- Detect existence of record for update
                if (InsertImportedRecords)
                {
                    if (!ImportObject.AddNew(row["Parent Macros"].ToString().Trim(), ActiveDatabase))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase))
                    {
                        return false;
                    }
                
                    // ParentID
                    if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Parent Macros"))
                    {
                        ImportObject.ParentID = 0;
                        if (row["Parent Macros"].ToString().Trim() != "")
                        {
                            // Looks up the parent ID by exact Name; single quotes in the name are
                            // doubled, so Daily 'A' is searched as 'Daily ''A'''.
                            string parentID = MyORIS_Tools.GetValue(ImportObject.IDFieldName, ImportObject.TableName
                                , "WHERE [Name]='" + row["Parent Macros"].ToString().Trim().Replace("'", "''") + "'"
                                , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                        
                            if (MyORIS_Tools.GetIntValue(parentID) > 0)
                            {
                                ImportObject.ParentID = MyORIS_Tools.GetIntValue(parentID);
                            }
                            else
                            {
                                // The error is added to ActiveDatabase so ListImportData can copy
                                // it into this row's result columns.
                                ActiveDatabase.ErrorAdd(51001, "", "<T>Parent</T> [" + row["Parent Macros"].ToString().Trim() + "] <T>Record is not in table.</T> [" + ImportObject.TableName + "]"
                                                                , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "GetProperties", "JaldaDor",0);
                                return false;
                            }
                        }
                    }
                }
                return true;
            } // DetectCodeAndParent

            /// <summary>
            /// Fails with error 51002 when the table is empty. Otherwise every name in
            /// ColumnNamesForImport must be a column, and the first missing one logs error 51003
            /// listing all required columns and stops the check.
            /// </summary>
            private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords) 
            {
                if (MyORIS_Tools.IsDataTableEmpty(ImportedResultsDataTable))
                {
                    ActiveDatabase.ErrorAdd(51002, "", "Check import file.", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor",0);
                    return false;
                }
                
                string[] ArrayOfColNames;
                ArrayOfColNames = ColumnNamesForImport.Split(new char[] { ',' });
                
                for (int i = 0; i < ArrayOfColNames.Length; i++)
                {
                    if (!MyORIS_Tools.CheckColumnExistanceInDataTable(ImportedResultsDataTable, ArrayOfColNames[i])) 
                    {
                        ActiveDatabase.ErrorAdd(51003, "", "<T>Column</T> :" + ArrayOfColNames[i] + "\n<T>Following columns have to be in import file:</T> " + ColumnNamesForImport, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor",0);
                        return false;
                    }
                }
                return true;
            } // CheckImportDataTableColumns
            
            /// <summary>
            /// Fill Properties From ImportRow
            /// </summary>
            /// <param name="row"></param>
            private bool fillPropertiesFromImportRow(DataRow row, Macros ImportObject)
            {
                // The error count before reading the row is kept, so any error added while
                // reading, such as from a value conversion, can be detected at the end.
                int ErrorsCountBefore = ActiveDatabase.ErrorsCount();
                if (row[ImportObject.IDFieldName].ToString() == "")
                {
                   // An empty ID fails the row even in insert mode, with a 1-based row number: the
                   // third row of the table is reported as [3].
                   ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]"
                                               , "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor",0);
                    return false;
                   
                }
                // Name and Comment are trimmed before they are set on the record.
                ImportObject.Name = row["Name"].ToString().Trim();
                ImportObject.Comment = row["Comment"].ToString().Trim();

                // Macro type, Hide and Run at system startup are read only when the table has them.
                // CheckImportDataTableColumns only checks the names in ColumnNamesForImport, and
                // the DataRow indexer throws for a missing column.
                if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Macro type"))
                {
                    // The type text is converted with GetIntValue before it is stored.
                    ImportObject.Type = MyORIS_Tools.GetIntValue(row["Macro type"].ToString());
                }
                if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Hide"))
                {
                    ImportObject.Hide = MyORIS_Tools.GetBooleanValue(row["Hide"].ToString());
                }
                if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Run at system startup"))
                {
                    ImportObject.RunAtSystemStartup = MyORIS_Tools.GetBooleanValue(row["Run at system startup"].ToString());
                }
                
                // An error added to the database error list while this row is read makes this
                // return false.
                if (ActiveDatabase.ErrorsCount() > ErrorsCountBefore)
                {
                    return false;
                }
                return true;
            } // fillPropertiesFromImportRow for ImportObject
            
            /// <summary>
            /// Event - form KeyDown
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void FormMacros_KeyDown(object sender, KeyEventArgs e)
            {
                // In MDI child mode Escape and Enter are left alone, since there are no OK or
                // Close buttons. KeyPreview is on, so these keys reach the form before the grid.
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    return;
                }

                // Escape closes the form only when DetectFocusOnFormControll returns true, so the
                // key is not taken from every control that has focus.
                if(e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }

                if(e.KeyCode == Keys.Enter && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    // Enter runs the same code as the OK button, rebuilding SelectedIDs and
                    // closing with OK.
                    buttonOK_Click(null, null);
                }
            } // Event - form KeyDown


            #region Macro
            //Macro

            //macroToolStripMenuItem
            private void macroToolStripMenuItem_Click(object sender, EventArgs e)
            {
                // Opens the macro of the current row in its editor form.
                CallFormMacro();
            } // macroToolStripMenuItem
            
            //----------
            private void CallFormMacro()
            {
                // Reads the macro name from the source row at the grid's current row index; the
                // editor is looked up by that name, not by ID.
                string MacroName = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Name"].ToString();

                System.Data.DataTable PublishObject = new System.Data.DataTable();
                System.Data.DataTable PublishDocClasses = new System.Data.DataTable();
                DPCC dpcc = new DPCC();
                System.Data.DataTable ToolItemsDataTable = new System.Data.DataTable();
                // The three tables and the DPCC object are created empty and passed in; what the
                // editor does with them is up to FormMacro.
                FormMacro formMacro = new FormMacro(ActiveDatabase, MyORIS_Interface, MacroName, ref PublishObject, ref PublishDocClasses, dpcc, ref ToolItemsDataTable);
                formMacro.Owner = this;
                // Shown non-modal and owned by this form, so the list stays usable while the
                // editor is open.
                formMacro.Show();   
            } // CallFormMacro

            //toolStripButtonMacro
            private void toolStripButtonMacro_Click(object sender, EventArgs e)
            {

            } // toolStripButtonMacro

            //Open macro (Leftside toolbar) (Not available on form Site)
            private void toolStripButtonMacro1_Click(object sender, EventArgs e)
            {
                CallFormMacro();
            } // Actions toolbar

            //toolStripButton1
            private void toolStripButton1_Click(object sender, EventArgs e)
            {
                // Wired to the Open macro button on the miscellaneous toolbar.
                CallFormMacro();
            } // toolStripButton1

            //Macro run
            //runMacroToolStripMenuItem
            private void runMacroToolStripMenuItem_Click(object sender, EventArgs e)
            {
                RunMacro();
            } // runMacroToolStripMenuItem

            //toolStripButtonRunMacro
            private void toolStripButtonRunMacro_Click(object sender, EventArgs e)
            {
                RunMacro();
            } // toolStripButtonRunMacro

            private void RunMacro()
            {
                // Runs the macro named in the current row, passing the same kind of empty tables
                // and DPCC object as the editor gets.
                string MacroName = dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Name"].ToString();

                System.Data.DataTable PublishObject = new System.Data.DataTable();
                System.Data.DataTable PublishDocClasses = new System.Data.DataTable();
                DPCC dpcc = new DPCC();
                System.Data.DataTable ToolItemsDataTable = new System.Data.DataTable();
                MyClassRunMacro.RunMacro(ActiveDatabase, MyORIS_Interface, MacroName, ref PublishObject, ref PublishDocClasses, dpcc, false, false, ref ToolItemsDataTable);
            } // RunMacro

            #endregion Macro

            /// <summary>
            /// dataTreeGridView1_AfterSetStyle
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
            {
                // A newly created style is saved at once; the style in use is saved again when the
                // form closes.
                if (e.IsStyleNew)
                {
                    this.dataTreeGridView1.SaveGridStyle();
                }
            } // dataTreeGridView1_AfterSetStyle
            
            /// <summary>
            /// dataTreeGridView1_BeforePrint
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void dataTreeGridView1_BeforePrint(object sender, VELVETRO.BeforePrintArgs e)
            {
                // The printout header is the form title, which is the translated text set by
                // TranslateMDIForm.
                e.PrintHeaderText = this.Text;
            } // dataTreeGridView1_BeforePrint


            //formOptionsToolStripMenuItem
            private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
            {
                this.ShowFormOptions();
            } // formOptionsToolStripMenuItem

            //toolStripButtonFormOptions
            private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
            {
                this.ShowFormOptions();
            } // toolStripButtonFormOptions
            
            private void ShowFormOptions()
            {
                // Menu item and toolbar button both open the grid's form options dialog.
                this.dataTreeGridView1.ShowFormOptions();
            } // ShowFormOptions
            
            /// <summary>
            /// dataTreeGridView1_AfterMoveRow
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void dataTreeGridView1_AfterMoveRow(object sender, VELVETRO.AfterMoveRowArgs e)
            {
                // After a row is moved in the tree, the new structure from e.pDatatable is written
                // to the database, and on failure the collected errors are shown.
                if (!MyMacros.UpdateTreeStructure(e.pDatatable))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                }
            } // dataTreeGridView1_AfterMoveRow

            //toolStripButtonCopy
            private void toolStripButtonCopy_Click(object sender, EventArgs e)
            {
                CopyToClipboard();
            } // toolStripButtonCopy

            //copyToolStripMenuItem
            private void copyToolStripMenuItem_Click(object sender, EventArgs e)
            {
                CopyToClipboard();
            } // copyToolStripMenuItem

            private void CopyToClipboard()
            {
                // Copies the selected rows by reloading them from the database rather than copying
                // the grid cells.
                DataTable SelectedRowsDatatable = new DataTable();
                
                SelectedRowsDatatable = dataTreeGridView1.GetDataTableBySelectedRows();

                Macros objMacros = new Macros();

                string ftlt = Filter;
                // The condition lists only the selected IDs, for example IDFieldName IN (12,15);
                // the caller's Filter is not combined with it, while SORT_String still orders the
                // result.
                ftlt = objMacros.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(SelectedRowsDatatable, objMacros.IDFieldName, true) + ")";
                DataTable DT = new DataTable();
                if (!objMacros.ListFillData(ActiveDatabase, ref DT, 0, ftlt, SORT_String))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // The table goes into a DataSet stored under the format name
                // "System.Data.DataSet", which is the full name of the type that
                // PasteFromClipboard asks for.
                DataSet CopyDataSet = new DataSet();
                CopyDataSet.Tables.Add(DT.Copy());

                Clipboard.SetDataObject(new DataObject("System.Data.DataSet", CopyDataSet));
            } // CopyToClipboard

            //toolStripButtonPaste
            private void toolStripButtonPaste_Click(object sender, EventArgs e)
            {
                PasteFromClipboard();
            } // toolStripButtonPaste

            // pasteToolStripMenuItem
            private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
            {
                PasteFromClipboard();
            } // pasteToolStripMenuItem

            private void PasteFromClipboard()
            {
                // When the clipboard returns null an empty data object takes its place, so the
                // check below fails and paste does nothing.
                IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();
                DataSet PasteDataSet;
                if (iData.GetDataPresent(typeof(DataSet)))
                {
                    PasteDataSet = (DataSet)iData.GetData(typeof(DataSet));
                }
                else
                {
                    return;
                }
                // Only the first table of the pasted DataSet is used.
                DataTable PasteDataTable = PasteDataSet.Tables[0];
                ListPasteData(ActiveDatabase, PasteDataTable);

            } // PasteFromClipboard
            
            /// <summary>
            /// Each pasted row is saved as a new record with Update(true), using the same helpers
            /// as import. For each saved row a grid row is added and synchronized, then the source
            /// macro's code and VisualisationP are copied to the new macro. The cursor goes to the
            /// first pasted record, and errors from failed rows are shown once at the end.
            /// </summary>
            private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
            {
                int DataTableRowsCount = PastedDataTable.Rows.Count;

                // An empty clipboard table returns before the progress display starts.
                if (DataTableRowsCount == 0)
                {
                    return;
                }

                MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);

                int ProgressIndicatorCounter = 0;
                // One Macros object and two Macro objects are reused for every pasted row.
                Macros PasteObject = new Macros();
                Macro MacroDestination = new Macro();
                Macro MacroSource = new Macro();

                int CurrentColumnIndex = this.dataTreeGridView1.CurrentColumnIndex;
                int CurrentRowIndex = this.dataTreeGridView1.SourceDataTable.Rows.Count;
                int PasteID = 0;
                DataRow row;
                foreach (DataRow dr in PastedDataTable.Rows)
                {
                    MyORIS_Interface.Progress(ProgressIndicatorCounter);
                    ProgressIndicatorCounter = ProgressIndicatorCounter + 1;

                    // Runs as an insert, so DetectCodeAndParent calls AddNew with the row's Parent
                    // Macros name and does no lookup by ID.
                    if (DetectCodeAndParent(dr, true, PasteObject) && fillPropertiesFromImportRow(dr, PasteObject) && PasteObject.Update(true))
                    {
                        row = this.dataTreeGridView1.SourceDataTable.NewRow();
                        row[PasteObject.IDFieldName] = PasteObject.ID;
                        // The grid row is added with ParentID 0, and ListSynchronizeOneRecord then
                        // fills its fields from the saved record.
                        row["ParentID"] = 0;
                        this.dataTreeGridView1.SourceDataTable.Rows.Add(row);
                        // Only the first successfully pasted ID is kept; the cursor is placed on
                        // it after the loop.
                        if (PasteID == 0)
                        {
                            PasteID = PasteObject.ID;
                        }

                        PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ID);

                        // Visualisation is set before each Get, so both macros are read for the
                        // database's owner application.
                        MacroSource.Visualisation = ActiveDatabase.OwnerApp;
                        MacroSource.Get(dr["Name"].ToString(), ActiveDatabase);
                        MacroDestination.Visualisation = ActiveDatabase.OwnerApp;
                        MacroDestination.Get(PasteObject.Name, ActiveDatabase);
                        // The new macro receives the source macro's code and VisualisationP and is
                        // saved, so a pasted macro keeps its code as well as its list fields.
                        MacroDestination.MacroCode = MacroSource.MacroCode;
                        MacroDestination.VisualisationP = MacroSource.VisualisationP;

                        MacroDestination.Update(MacroSource.VisualisationP, false);
                    }
                }
                // Finds the first pasted record in the displayed grid to place the current cell
                // there.
                CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, PasteObject.IDFieldName, PasteID.ToString());

                this.dataTreeGridView1.SetCurrentCell(CurrentColumnIndex, CurrentRowIndex);

                MyORIS_Interface.ProgressFinish();

                // Errors collected for rows that failed are shown together after the progress
                // display finishes.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
            } // ListPasteData



            /// <summary>
            /// Moving rows goes through the grid; dataTreeGridView1_AfterMoveRow then saves the new
            /// tree structure.
            /// </summary>
            private void toolStripButtonMoveUp_Click(object sender, EventArgs e)
            {
                this.dataTreeGridView1.MoveRowUp();
            } // toolStripButtonMoveUp_Click

            private void toolStripButtonMoveDown_Click(object sender, EventArgs e)
            {
                this.dataTreeGridView1.MoveRowDown();
            } // toolStripButtonMoveDown_Click

            private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
            {
                this.dataTreeGridView1.MoveRowUp();
            } // moveUpToolStripMenuItem_Click

            private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
            {
                this.dataTreeGridView1.MoveRowDown();
            } // moveDownToolStripMenuItem_Click


            /// <summary>
            /// Event - Form closed
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void FormMacros_FormClosed(object sender, FormClosedEventArgs e)
            {
                // Runs after FormMacros_FormClosing, so GetMacrosID subscribers have already been
                // notified before these helpers, the table and the grid are disposed or cleared.
                if (MyVELVETRO_Tools != null)
                {
                    MyVELVETRO_Tools.Dispose();
                }
                if (MyORIS_Tools != null)
                {
                    MyORIS_Tools.Dispose();
                }
                if (MyMacros != null)
                {
                    MyMacros.Dispose();
                }
                if (MyClassRunMacro != null)
                {
                    MyClassRunMacro.Dispose();
                }
                // The table is cleared and its reference dropped, and the type texts are released,
                // before the grid itself is disposed.
                DataTable.Clear();
                DataTable = null;
                MacroTypes = null;
                this.dataTreeGridView1.Dispose();
            } // Event - Form closed

        #endregion Methods 

    }
}
