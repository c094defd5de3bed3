/*
 * Lets a user edit the extra buttons attached to one task menu entry. The buttons are split over
 * four tabs (tool bar, print, drill down, import), whose rows are stored in the task menu table
 * with macro types 1, 2, 3 and 6 under the entry's OA_TaskMenuID. The constructor stores the
 * database and caller context, builds the controls and calls Init, which loads each type into its
 * own DataTable and binds it to one of four grids. Grid edits stay in those tables and set a
 * per-row IsDurty flag, while inserts, renames and hides also write the macro table at once. OK
 * runs SaveOptions, which reconciles all four tables with the database in one transaction, and the
 * Open macro buttons or F11 open the current row's macro in an editor created from a separately
 * loaded assembly.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;
using System.IO;
using System.Resources;
using OA_BusinessObject;
using System.Runtime.InteropServices;

namespace VELVETRO
{
    public partial class FormOptions : Form
    {
        #region Globals

        /// <summary>
        /// Raised by buttonOK_Click only after SaveOptions succeeded, with true passed to the
        /// arguments' constructor, so a subscriber learns that stored options changed.
        /// </summary>
        public event GetOptionsUpdateEventHandler GetOptionsUpdate;
        /// <summary>
        /// The null check skips the call when nothing is subscribed, so raising the event without
        /// listeners is harmless.
        /// </summary>
        protected virtual void OnGetOptionsUpdate(GetOptionsUpdateEventArgs e) { if (GetOptionsUpdate != null) GetOptionsUpdate(this, e); }

        /// <summary>
        /// Identifies the OA_TaskMenu row whose buttons are edited. Init and the AfterInsert
        /// handlers look that row up with this value in a quoted literal, after EscapeSql doubles
        /// any quotes.
        /// </summary>
        public string GUID;

        /// <summary>
        /// Helper for settings, translation, messages and dirty-state prompts; disposed in
        /// FormClosed.
        /// </summary>
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Helper for single-value queries, table searches, value conversion and transactions;
        /// every database read here goes through it.
        /// </summary>
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// One record object reused by all four tabs. Init and the save methods call ListFillData,
        /// ListRefresh, Get, AddNew, Update and Delete on it in turn, so each Update writes
        /// whichever record the most recent Get or AddNew left in it.
        /// </summary>
        TaskMenu MyTaskMenuToolBar = new TaskMenu();
        /// <summary>
        /// Shared by AddMacros, RenameMacro, HideMacro and dataTreeGridViewShowMacro; each of them
        /// loads a macro into it first and then changes and saves that macro.
        /// </summary>
        Macros MyMacros = new Macros();
        /// <summary>
        /// Holds a macro's code rows while dataTreeGridViewShowMacro seeds default code into an
        /// empty macro.
        /// </summary>
        Macro MyMacro = new Macro();
        /// <summary>
        /// The parent entry's OA_TaskMenuID as text, read in Init. It is pasted without quotes into
        /// every [ParentID] filter and converted to int when rows are saved, so it must hold a
        /// number. Empty means the GUID was not found.
        /// </summary>
        string MenuTextParentID = "";
        /// <summary>
        /// Prefix for generated macro names. The first AfterInsert on any tab fills it, and the
        /// other three tabs then reuse the cached value without querying again.
        /// </summary>
        string ParentFormName = "";
        /// <summary>
        /// Last selected tab as text, read from the CurrentSettings group in Init; FormClosing
        /// writes the new index straight from the tab control.
        /// </summary>
        string tabControlIndex = "0";

        //Localization
        private System.Resources.ResourceManager LocRM = null;

        /// <summary>
        /// Supplies connections, the transaction fields, timeouts and the error list to every
        /// database call. SaveOptions passes its transaction fields by ref, so begin, commit and
        /// rollback all act on the same pair.
        /// </summary>
        private DataBase ActiveDatabase = null;

        /// <summary>
        /// Created in the Load handler, not the constructor, so it stays null until the form has
        /// loaded. The edit handlers set IsDirty, and FormClosing asks for confirmation while it is
        /// set.
        /// </summary>
        public ClassFormDirtyTracker DirtyTracker;

        /// <summary>
        /// The caller's grid, optional in the constructor. dataTreeGridViewShowMacro hands its
        /// source table and current selection to the macro editor.
        /// </summary>
        private VELVETRO.DataTreeGridView ParentdataTreeGridView;

        /// <summary>
        /// One table per tab, filled in Init and bound to the matching grid. Each gets an extra
        /// Boolean IsDurty column that marks rows the save must write back.
        /// </summary>
        private DataTable ToolBarListForBrows = new DataTable();
        private DataTable PrintListForBrows = new DataTable();
        private DataTable DrillDownListForBrows = new DataTable();
        private DataTable ImportListForBrows = new DataTable();

        /// <summary>
        /// Wraps the caller's DPCC structure so it can travel to the macro editor as a single
        /// constructor argument.
        /// </summary>
        private DPCC CallerFormDPCC = new DPCC();

        /// <summary>
        /// Order matters here. The connection and interface fields are set before
        /// InitializeComponent and Init, because Init queries the database and binds grids that
        /// InitializeComponent creates.
        /// </summary>
        public FormOptions(
            string pGUID,
            DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
            GalmeBex.DPCCstruct pCallerFormDPCC,
            VELVETRO.DataTreeGridView pdataTreeGridView = null)
        {
            // pActiveDatabase must not be null; its edition flag decides which of the two
            // connection fields receives a value.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            this.ParentdataTreeGridView = pdataTreeGridView;
            CallerFormDPCC.Structure = pCallerFormDPCC;

            GUID = pGUID;
            // Only the connection of the edition in use is copied, and the other field stays null.
            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;
            // Must be set before Init, which passes it to GetSetting, SetDataSourse and
            // TranslateForm.
            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();
            // Init returning false closes the form straight from the constructor.
            if (!Init()) Close();
        }

        //Database parameters
        bool isDBCompactEdition;
        SqlConnection DBConnection = null;
        SqlCeConnection DBCeConnection = null;
        #endregion

        #region Properties
        public int CustomerCode
        {
            get;
            set;
        }
        /// <summary>
        /// Interface object passed to the settings, translation, message and error helpers and to
        /// the macro editor.
        /// </summary>
        OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface = null;
        #endregion

        #region Methods
        //Doubles single quotes so a value can be placed inside a quoted SQL literal
        private static string EscapeSql(object Value)
        {
            // Convert.ToString turns a null object into an empty string, so null gives an empty
            // literal. For example it's becomes it''s, which SQL reads back as it's.
            return Convert.ToString(Value).Replace("'", "''");
        }

        //Init procedure
        private bool Init()
        {
            // The wait cursor covers the four list loads and the translation and is reset just
            // before the final return.
            Cursor.Current = Cursors.WaitCursor;
            // Reads the last used tab, defaulting to "0" when no setting exists yet.
            tabControlIndex = MyVELVETRO_Tools.GetSetting("CurrentSettings", "FormOptionsTabControlIndex", "0", MyORIS_Interface);
            // Int32.Parse throws on text that is not a whole number, so the stored setting must be
            // one that FormClosing wrote.
            tabControl1.SelectedIndex = Int32.Parse(tabControlIndex);
            // Looks up the task menu row's ID by GUID. Every list filter and every save in this
            // class depends on the value it returns.
            MenuTextParentID = MyORIS_Tools.GetValue("[OA_TaskMenuID]",
                                                     "[OA_TaskMenu]",
                                                     "[GUID] = '" + EscapeSql(GUID) + "'",
                                                     ActiveDatabase.DBCeConnection,
                                                     ActiveDatabase.DBConnection,
                                                     ActiveDatabase.CommandTimeout, null);
            // An unknown GUID shows a message and returns true before any list is loaded or bound,
            // so the form still opens with empty grids.
            if (MenuTextParentID == "")
            {
                MessageBox.Show("Hey programmer!\nGUID does not exists in OA_TaskMenu:[" + GUID + "]");
                return true;
            }
            //Tool bar
            MyTaskMenuToolBar.ListFillData(ActiveDatabase, ref ToolBarListForBrows, 0, " [ParentID] = " + MenuTextParentID + " AND  [Macro type]=1 ", "SequenceNumber", 0);
            // Tool bar tab: the preceding call loaded rows with macro type 1 under this parent,
            // ordered by SequenceNumber. The grid then allows insert, update, delete, style
            // changes and drag and drop, each handled by the dataTreeGridView1 handlers below.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableDragDrop = true;

            // The column is added after the fill and before binding, so the grid carries it and
            // every loaded row starts with no value. The save updates an existing row only when
            // this flag reads true.
            ToolBarListForBrows.Columns.Add("IsDurty", typeof(System.Boolean));
            // Each grid gets its own key, the form name plus a tab suffix (here
            // FormOptions/ToolBar), which keeps the four grids' saved styles apart.
            dataTreeGridView1.SetDataSourse(ToolBarListForBrows, ActiveDatabase, null, MyTaskMenuToolBar.ViewName, this.Name + "/" + "ToolBar",
                MyORIS_Interface, "", "", null, null, null);
            //Print
            MyTaskMenuToolBar.ListFillData(ActiveDatabase, ref PrintListForBrows, 0, " [ParentID] = " + MenuTextParentID + " AND  [Macro type]=2 ", "SequenceNumber", 0);
            // Print tab: the same setup for rows with macro type 2, bound to dataTreeGridView2.
            dataTreeGridView2.EnableInsert = true;
            dataTreeGridView2.EnableUpdate = true;
            dataTreeGridView2.EnableDelete = true;
            dataTreeGridView2.EnableStyle = true;
            dataTreeGridView2.EnableDragDrop = true;

            // Same IsDurty column as the tool bar table, for the print rows.
            PrintListForBrows.Columns.Add("IsDurty", typeof(System.Boolean));
            // Style key FormOptions/Print.
            dataTreeGridView2.SetDataSourse(PrintListForBrows, ActiveDatabase, null, MyTaskMenuToolBar.ViewName, this.Name + "/" + "Print",
                MyORIS_Interface, "", "", null, null, null);
            //DrillDown
            MyTaskMenuToolBar.ListFillData(ActiveDatabase, ref DrillDownListForBrows, 0, " [ParentID] = " + MenuTextParentID + " AND  [Macro type]=3 ", "SequenceNumber", 0);
            // Drill down tab: rows with macro type 3, bound to dataTreeGridView3.
            dataTreeGridView3.EnableInsert = true;
            dataTreeGridView3.EnableUpdate = true;
            dataTreeGridView3.EnableDelete = true;
            dataTreeGridView3.EnableStyle = true;
            dataTreeGridView3.EnableDragDrop = true;

            // IsDurty column for the drill down rows, added before binding like the others.
            DrillDownListForBrows.Columns.Add("IsDurty", typeof(System.Boolean));
            // Style key FormOptions/Drilldown.
            dataTreeGridView3.SetDataSourse(DrillDownListForBrows, ActiveDatabase, null, MyTaskMenuToolBar.ViewName, this.Name + "/" + "Drilldown",
                MyORIS_Interface, "", "", null, null, null);
            //Import
            MyTaskMenuToolBar.ListFillData(ActiveDatabase, ref ImportListForBrows, 0, " [ParentID] = " + MenuTextParentID + " AND  [Macro type]=6 ", "SequenceNumber", 0);
            // Import tab: rows with macro type 6, bound to dataTreeGridView4.
            dataTreeGridView4.EnableInsert = true;
            dataTreeGridView4.EnableUpdate = true;
            dataTreeGridView4.EnableDelete = true;
            dataTreeGridView4.EnableStyle = true;
            dataTreeGridView4.EnableDragDrop = true;

            // IsDurty column for the import rows.
            ImportListForBrows.Columns.Add("IsDurty", typeof(System.Boolean));
            // Style key FormOptions/Import.
            dataTreeGridView4.SetDataSourse(ImportListForBrows, ActiveDatabase, null, MyTaskMenuToolBar.ViewName, this.Name + "/" + "Import",
                MyORIS_Interface, "", "", null, null, null);


            // TranslateForm returns the resource manager kept in LocRM. buttonOK_Click reads
            // LocRM.BaseName when a save fails, so this call has to have run before OK can be
            // pressed.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1);

            // Sets the tool bar tab's Open macro button from the row that is current once loading
            // has finished.
            HideMacroEditButton1();

            Cursor.Current = Cursors.Default;

            return true;
        }


        //Buttons
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The wait cursor is reset on both the failure path and the success path before
            // anything else is shown.
            Cursor.Current = Cursors.WaitCursor;
            // On failure the form stays open with all edits still in the grids; SaveOptions has
            // already rolled back the transaction.
            if (!SaveOptions())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                Cursor.Current = Cursors.Default;
                return;
            }
            // Cleared before Close so FormClosing does not ask about discarding changes that were
            // just saved.
            DirtyTracker.IsDirty = false;
            // DialogResult is set before the event and before Close, so a caller that opened the
            // form modally sees OK.
            DialogResult = DialogResult.OK;
            Cursor.Current = Cursors.Default;

            // Subscribers are notified only after the commit, so they can reload the saved
            // buttons.
            GetOptionsUpdateEventArgs args = new GetOptionsUpdateEventArgs(true);
            OnGetOptionsUpdate(args);

            Close();
        }

        /// <summary>
        /// Saves all four tabs inside one transaction opened on ActiveDatabase's transaction
        /// fields. The || chain stops at the first tab that fails: if the print tab fails, drill
        /// down and import are not attempted, and the tool bar rows already written are rolled back
        /// with it.
        /// </summary>
        private bool SaveOptions()
        {
            MyORIS_Tools.DB_BeginTransaction(ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
            if (!SaveToolBar() ||
                !SavePrintBar() ||
                !SaveDrillDownBar() ||
                !SaveImportBar())
            {
                MyORIS_Tools.DB_RollbackTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return false;
            }
            // The commit is reached only when all four save methods returned true.
            MyORIS_Tools.DB_CommitTransaction(ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
            return true;
        }

        /// <summary>
        /// Reconciles the tool bar grid with stored type 1 rows in two passes. The first pass
        /// deletes stored rows whose OA_TaskMenuID no longer appears in the grid. The second pass
        /// walks the grid, inserting rows with no stored record and updating existing ones only
        /// when IsDurty is set. For example, stored IDs 5 and 7 against grid rows 5 (dirty) and one
        /// new row: 7 is deleted, 5 is updated and the new row is inserted.
        /// </summary>
        private bool SaveToolBar()
        {
            DataTable DT = new DataTable();
            // Reads the stored rows again inside the open transaction rather than reusing the list
            // Init loaded, so the delete pass sees the current database state.
            MyTaskMenuToolBar.ListRefresh(ref DT, " [ParentID] = " + MenuTextParentID + " AND  [Macro type]=1 ", "SequenceNumber");
            foreach (DataRow DR in DT.Rows)
            {
                // FindInDataTable gives -1 when no grid row has this ID, which is the sign that
                // the user removed the row.
                int I = MyORIS_Tools.FindInDataTable(dataTreeGridView1.SourceDataTable, "OA_TaskMenuID", DR["OA_TaskMenuID"].ToString(), 0, false);
                if (I == -1)
                {
                    // Any failed delete returns false at once, and SaveOptions rolls back
                    // everything written so far.
                    if (!MyTaskMenuToolBar.Delete(MyORIS_Tools.GetIntValue(DR["OA_TaskMenuID"].ToString()), ActiveDatabase))
                    {
                        return false;
                    }
                }
            }
            foreach (DataRow DR in dataTreeGridView1.SourceDataTable.Rows)
            {
                // Row IDs come from the grid's table as text and are converted to int.
                int OA_TaskMenuID = MyORIS_Tools.GetIntValue(DR["OA_TaskMenuID"].ToString());
                // A row whose ID reads as 0 has no stored record yet and is always inserted,
                // whatever its IsDurty flag says.
                if (OA_TaskMenuID == 0)
                {
                    if (!AddNewTaskMenu(DR, 1)) return false;
                    continue;
                }
                // Get loads the stored record into MyTaskMenuToolBar, and SetProperties then edits
                // that loaded record. A row with IsDurty not set is skipped and its stored record
                // stays as it is.
                if (MyTaskMenuToolBar.Get(OA_TaskMenuID, ActiveDatabase))
                {
                    if (MyORIS_Tools.GetBooleanValue(DR["IsDurty"].ToString()))
                    {
                        if (!SetProperties(DR, 1)) return false;
                    }
                    continue;
                }
                else
                {
                    // A nonzero ID that Get cannot find is written as a brand-new record through
                    // AddNew.
                    if (!AddNewTaskMenu(DR, 1)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// AddNew starts a new record under the parent ID, and SetProperties fills it from the grid
        /// row and writes it. The first step failing stops before anything is written.
        /// </summary>
        private bool AddNewTaskMenu(DataRow DR, int FormOptionType)
        {
            // MenuTextParentID is converted from text to the int parent ID here.
            if (!MyTaskMenuToolBar.AddNew(MyORIS_Tools.GetIntValue(MenuTextParentID), ActiveDatabase)) return false;
            return SetProperties(DR, FormOptionType);
        }

        /// <summary>
        /// Copies the grid row's columns onto whatever record MyTaskMenuToolBar currently holds and
        /// writes it with Update, so a call must follow a Get or an AddNew.
        /// </summary>
        private bool SetProperties(DataRow DR, int FormOptionType)
        {
            // The parent ID is set again on every write, so an updated row stays under the entry
            // being edited.
            MyTaskMenuToolBar.ParentID = MyORIS_Tools.GetIntValue(MenuTextParentID);
            MyTaskMenuToolBar.FormName = DR["Form name"].ToString();
            MyTaskMenuToolBar.DLL = DR["DLL"].ToString();
            MyTaskMenuToolBar.OA_MacrosID = MyORIS_Tools.GetIntValue(DR["OA_MacrosID"].ToString());
            MyTaskMenuToolBar.MenuText = DR["Menu text"].ToString();
            MyTaskMenuToolBar.SequenceNumber = MyORIS_Tools.GetIntValue(DR["SequenceNumber"].ToString());
            // A DBNull image clears the stored image. Any other value must already be a byte
            // array, as the AfterInsert handlers write it, or the cast throws.
            if (DBNull.Value.Equals(DR["Image"]))
            {
                MyTaskMenuToolBar.Image = null;
            }
            else
            {
                MyTaskMenuToolBar.Image = (byte[])DR["Image"];
            }
            // Update's result becomes the method's result, and false makes the calling save method
            // stop.
            return MyTaskMenuToolBar.Update();
        }

        /// <summary>
        /// Same two-pass reconcile as SaveToolBar for type 2 rows and dataTreeGridView2. The four
        /// save methods mirror each other, so a change to one usually belongs in all four.
        /// </summary>
        private bool SavePrintBar()
        {
            DataTable DT = new DataTable();
            // Stored print rows read inside the transaction.
            MyTaskMenuToolBar.ListRefresh(ref DT, " [ParentID] = " + MenuTextParentID + " AND  [Macro type]=2 ", "SequenceNumber");
            foreach (DataRow DR in DT.Rows)
            {
                // -1 means the print grid no longer holds this ID, so the stored row is deleted.
                int I = MyORIS_Tools.FindInDataTable(dataTreeGridView2.SourceDataTable, "OA_TaskMenuID", DR["OA_TaskMenuID"].ToString(), 0, false);
                if (I == -1)
                {
                    if (!MyTaskMenuToolBar.Delete(MyORIS_Tools.GetIntValue(DR["OA_TaskMenuID"].ToString()), ActiveDatabase))
                    {
                        return false;
                    }
                }
            }
            foreach (DataRow DR in dataTreeGridView2.SourceDataTable.Rows)
            {
                int OA_TaskMenuID = MyORIS_Tools.GetIntValue(DR["OA_TaskMenuID"].ToString());
                // A zero ID is a print row not yet stored and is inserted.
                if (OA_TaskMenuID == 0)
                {
                    if (!AddNewTaskMenu(DR, 2)) return false;
                    continue;
                }
                // Existing print rows are rewritten only when their IsDurty flag is set.
                if (MyTaskMenuToolBar.Get(OA_TaskMenuID, ActiveDatabase))
                {
                    if (MyORIS_Tools.GetBooleanValue(DR["IsDurty"].ToString()))
                    {
                        if (!SetProperties(DR, 2)) return false;
                    }
                    continue;
                }
                else
                {
                    if (!AddNewTaskMenu(DR, 2)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same reconcile for drill down rows (type 3) against dataTreeGridView3.
        /// </summary>
        private bool SaveDrillDownBar()
        {
            DataTable DT = new DataTable();
            // Stored drill down rows read inside the transaction.
            MyTaskMenuToolBar.ListRefresh(ref DT, " [ParentID] = " + MenuTextParentID + " AND  [Macro type]=3 ", "SequenceNumber");
            foreach (DataRow DR in DT.Rows)
            {
                // Stored drill down rows missing from the grid are deleted.
                int I = MyORIS_Tools.FindInDataTable(dataTreeGridView3.SourceDataTable, "OA_TaskMenuID", DR["OA_TaskMenuID"].ToString(), 0, false);
                if (I == -1)
                {
                    if (!MyTaskMenuToolBar.Delete(MyORIS_Tools.GetIntValue(DR["OA_TaskMenuID"].ToString()), ActiveDatabase))
                    {
                        return false;
                    }
                }
            }
            foreach (DataRow DR in dataTreeGridView3.SourceDataTable.Rows)
            {
                int OA_TaskMenuID = MyORIS_Tools.GetIntValue(DR["OA_TaskMenuID"].ToString());
                // Zero ID means an unsaved drill down row, which is inserted.
                if (OA_TaskMenuID == 0)
                {
                    if (!AddNewTaskMenu(DR, 3)) return false;
                    continue;
                }
                // Existing drill down rows are rewritten only when marked dirty.
                if (MyTaskMenuToolBar.Get(OA_TaskMenuID, ActiveDatabase))
                {
                    if (MyORIS_Tools.GetBooleanValue(DR["IsDurty"].ToString()))
                    {
                        if (!SetProperties(DR, 3)) return false;
                    }
                    continue;
                }
                else
                {
                    if (!AddNewTaskMenu(DR, 3)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same reconcile for import rows (type 6) against dataTreeGridView4, the last step of the
        /// SaveOptions chain.
        /// </summary>
        private bool SaveImportBar()
        {
            DataTable DT = new DataTable();
            // Stored import rows read inside the transaction.
            MyTaskMenuToolBar.ListRefresh(ref DT, " [ParentID] = " + MenuTextParentID + " AND  [Macro type]=6 ", "SequenceNumber");
            foreach (DataRow DR in DT.Rows)
            {
                // Stored import rows missing from the grid are deleted.
                int I = MyORIS_Tools.FindInDataTable(dataTreeGridView4.SourceDataTable, "OA_TaskMenuID", DR["OA_TaskMenuID"].ToString(), 0, false);
                if (I == -1)
                {
                    if (!MyTaskMenuToolBar.Delete(MyORIS_Tools.GetIntValue(DR["OA_TaskMenuID"].ToString()), ActiveDatabase))
                    {
                        return false;
                    }
                }
            }
            foreach (DataRow DR in dataTreeGridView4.SourceDataTable.Rows)
            {
                int OA_TaskMenuID = MyORIS_Tools.GetIntValue(DR["OA_TaskMenuID"].ToString());
                // Zero ID means an unsaved import row, which is inserted.
                if (OA_TaskMenuID == 0)
                {
                    if (!AddNewTaskMenu(DR, 6)) return false;
                    continue;
                }
                // Existing import rows are rewritten only when marked dirty.
                if (MyTaskMenuToolBar.Get(OA_TaskMenuID, ActiveDatabase))
                {
                    if (MyORIS_Tools.GetBooleanValue(DR["IsDurty"].ToString()))
                    {
                        if (!SetProperties(DR, 6)) return false;
                    }
                    continue;
                }
                else
                {
                    if (!AddNewTaskMenu(DR, 6)) return false;
                }
            }
            return true;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Whether unsaved edits are lost is decided in FormClosing, which can cancel this
            // close.
            Close();
        }

        private void FormFormOptionsUpdate_Load(object sender, EventArgs e)
        {
            // Restores the form's saved window options before the dirty tracker is created.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            // From here on the handlers can set IsDirty; any code that touches DirtyTracker must
            // run after Load.
            DirtyTracker = new ClassFormDirtyTracker(this, "");
            // Errors recorded by ActiveDatabase so far, for example during Init's queries, are
            // shown and close the form right away.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                Close();
            }
        }

        private void FormFormOptionsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When there are unsaved edits and the user does not confirm, the close is cancelled
            // and no settings are written.
            if (DirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text))
            {
                e.Cancel = true;
                return;
            }

            //Save current setting
            MyVELVETRO_Tools.SetSetting("CurrentSettings", "FormOptionsTabControlIndex", tabControl1.SelectedIndex.ToString(), MyORIS_Interface);
            // Each grid's layout is saved on every close that gets past the prompt, whether it
            // came from OK, Close or Escape.
            dataTreeGridView1.SaveGridStyle();
            dataTreeGridView2.SaveGridStyle();
            dataTreeGridView3.SaveGridStyle();
            dataTreeGridView4.SaveGridStyle();
            // Writes the form's window options, which the Load handler restores next time.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // Cleared after the settings are written, so a later closing event of this form does
            // not prompt again.
            DirtyTracker.IsDirty = false;
        }

        private void FormFormOptionsUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so keys reach this handler before the focused control. Escape
            // closes only when DetectFocusOnFormControll agrees.
            if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                Close();
            }
            if ((e.KeyCode == Keys.Return) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                // Calls the OK handler directly with null arguments, which it does not read.
                buttonOK_Click(null, null);
            }
            // F11 opens the current row's macro on the visible tab with the same kind flags as
            // that tab's Open macro button. Tab indexes 0 to 3 map to grids 1 to 4.
            if (e.KeyCode == Keys.F11)
            {
                if (tabControl1.SelectedIndex == 0)
                {
                    // An empty tool bar grid ends the handler without doing anything; otherwise
                    // the row is read at CurrentRowIndex.
                    if (dataTreeGridView1.SourceDataTable.Rows.Count == 0) return;
                    string strTemp = MyORIS_Tools.GetStringValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Macro"].ToString().Trim());
                    // The miscellaneous flag selects the Main() template when the macro has no
                    // code yet.
                    dataTreeGridViewShowMacro(strTemp, true, false, false);
                }
                if (tabControl1.SelectedIndex == 1)
                {
                    if (dataTreeGridView2.SourceDataTable.Rows.Count == 0) return;
                    string strTemp = MyORIS_Tools.GetStringValue(dataTreeGridView2.SourceDataTable.Rows[dataTreeGridView2.CurrentRowIndex]["Macro"].ToString().Trim());
                    // The print tab passes the report flag, so an empty macro gets the report
                    // template.
                    dataTreeGridViewShowMacro(strTemp, false, true, false);
                }
                if (tabControl1.SelectedIndex == 2)
                {
                    if (dataTreeGridView3.SourceDataTable.Rows.Count == 0) return;
                    string strTemp = MyORIS_Tools.GetStringValue(dataTreeGridView3.SourceDataTable.Rows[dataTreeGridView3.CurrentRowIndex]["Macro"].ToString().Trim());
                    // The drill down tab passes the drill down flag.
                    dataTreeGridViewShowMacro(strTemp, false, false, true);
                }
                if (tabControl1.SelectedIndex == 3)
                {
                    if (dataTreeGridView4.SourceDataTable.Rows.Count == 0) return;
                    string strTemp = MyORIS_Tools.GetStringValue(dataTreeGridView4.SourceDataTable.Rows[dataTreeGridView4.CurrentRowIndex]["Macro"].ToString().Trim());
                    // The import tab uses the fifth parameter, IsImportMacro, which seeds the same
                    // template as miscellaneous macros.
                    dataTreeGridViewShowMacro(strTemp, false, false, false, true);
                }
            }
        }

        /// <summary>
        /// Returns the ID of the macro named MacroName with its Type set to Type, creating the
        /// macro when Get finds none. A return of 0 means failure after an error message. The
        /// AfterInsert handlers pass 1, 2, 3 or 6, the same code as the row's macro type, and
        /// delete the new row on 0.
        /// </summary>
        private int AddMacros(string MacroName, int Type)
        {
            // An existing macro with this name is reused as it is, and only its Type is
            // overwritten.
            if (MyMacros.Get(MacroName, ActiveDatabase))
            {
                MyMacros.Type = Type;
                if (!MyMacros.Update(false))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                    return 0;
                }
                return MyMacros.ID;
            }

            // Clears ActiveDatabase's error list before adding, so the ShowErrorMessage below
            // reports only errors from the add and the update.
            ActiveDatabase.ErrorClear();
            MyMacros.AddNew(0, ActiveDatabase);
            // Name and Type are set on the new record before the first write.
            MyMacros.Name = MacroName;
            MyMacros.Type = Type;
            if (!MyMacros.Update(false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                return 0;
            }
            // The ID read after Update is what the new grid row stores in OA_MacrosID.
            return MyMacros.ID;
        }

        /// <summary>
        /// Opens the macro editor for MacroName, first seeding default code when the macro has
        /// none; the flags choose which template is used. When OA_Macros already holds MacroCode
        /// text for the name, seeding is skipped. An unknown name shows an error and returns before
        /// the editor assembly is loaded.
        /// </summary>
        private void dataTreeGridViewShowMacro(string MacroName, bool IsMisceleniousMacro = false, bool IsReportMacro = false, bool IsDrilldownMacro = false, bool IsImportMacro = false)
        {
            string MacroCode = MyORIS_Tools.GetValue("MacroCode", "OA_Macros", "[Name]='" + EscapeSql(MacroName) + "'",
                                                      ActiveDatabase.DBCeConnection,
                                                      ActiveDatabase.DBConnection,
                                                      ActiveDatabase.CommandTimeout, null);
            // An empty result, which an unknown name also gives, leads into the existence check
            // and seeding.
            if (MacroCode == "")
            {
                if (!MyMacros.Get(MacroName, ActiveDatabase))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                    return;
                }
                // Miscellaneous and import macros get a four-row template: a Main() call line, a
                // Function Main() header with ID 2, a Main variable line and End Function. The
                // last two rows are children of ID 2 at level 1.
                if (IsMisceleniousMacro || IsImportMacro)
                {
                    MyMacro.Visualisation = ActiveDatabase.OwnerApp;
                    // Get reloads the macro with its code rows into MacroCode, and seeding happens
                    // only when that table is empty.
                    MyMacro.Get(MacroName, ActiveDatabase, "");
                    if (MyMacro.MacroCode.Rows.Count == 0)
                    {
                        MyMacro.MacroCode.Rows.Add();
                        MyMacro.MacroCode.Rows[0]["Command line"] = @"Main()";
                        MyMacro.MacroCode.Rows[0]["Comment"] = @"v 1. Uncomment this command in case debugging this macro only!";
                        // ID, ParentID, Level and SequenceNumber give the code rows their tree
                        // shape and order; the first row sits at the root with sequence 0.
                        MyMacro.MacroCode.Rows[0]["ID"] = 1;
                        MyMacro.MacroCode.Rows[0]["ParentID"] = 0;
                        MyMacro.MacroCode.Rows[0]["Level"] = 0;
                        MyMacro.MacroCode.Rows[0]["SequenceNumber"] = 0;
                        MyMacro.MacroCode.Rows[0]["MacroCodeType"] = 1;
                        MyMacro.MacroCode.Rows.Add();
                        MyMacro.MacroCode.Rows[1]["Command line"] = @"Function Main()";
                        MyMacro.MacroCode.Rows[1]["Comment"] = @"Do not change function name.";
                        MyMacro.MacroCode.Rows[1]["ID"] = 2;
                        MyMacro.MacroCode.Rows[1]["ParentID"] = 0;
                        MyMacro.MacroCode.Rows[1]["Level"] = 0;
                        MyMacro.MacroCode.Rows[1]["SequenceNumber"] = 1;
                        MyMacro.MacroCode.Rows.Add();
                        MyMacro.MacroCode.Rows[2]["Variable"] = @"Main";
                        MyMacro.MacroCode.Rows[2]["Command line"] = @"""""";
                        MyMacro.MacroCode.Rows[2]["Comment"] = @"Fill this variable with ID values separated by commas or set ""-1"" (full refresh grid), so they are reflected in caller brows.";
                        MyMacro.MacroCode.Rows[2]["ID"] = 3;
                        // ParentID 2 and Level 1 nest this row under the Function Main() row.
                        MyMacro.MacroCode.Rows[2]["ParentID"] = 2;
                        MyMacro.MacroCode.Rows[2]["Level"] = 1;
                        MyMacro.MacroCode.Rows[2]["SequenceNumber"] = 2;
                        MyMacro.MacroCode.Rows.Add();
                        MyMacro.MacroCode.Rows[3]["Command line"] = @"End Function";
                        MyMacro.MacroCode.Rows[3]["ID"] = 4;
                        MyMacro.MacroCode.Rows[3]["ParentID"] = 2;
                        MyMacro.MacroCode.Rows[3]["Level"] = 1;
                        MyMacro.MacroCode.Rows[3]["SequenceNumber"] = 3;
                        // AcceptChanges marks the seeded rows as unchanged before Update saves the
                        // macro.
                        MyMacro.MacroCode.AcceptChanges();
                        MyMacro.Update("", false);
                    }
                }
                // Report macros get three rows: copy the selected rows of FormDataTable into
                // ReportTable, store the designer result in Report1, then preview Report1.
                if (IsReportMacro)
                {
                    MyMacro.Visualisation = ActiveDatabase.OwnerApp;
                    MyMacro.Get(MacroName, ActiveDatabase, "");
                    if (MyMacro.MacroCode.Rows.Count == 0)
                    {
                        //Create default report macro
                        MyMacro.MacroCode.Rows.Add();
                        // The call names the SelectedRows table and its RowIndex column, the same
                        // names used for the table built below, whose indexes are one-based.
                        MyMacro.MacroCode.Rows[0]["Command line"] = @"Tables.CopyTable( ""FormDataTable"", ""ReportTable"", Tables.GetFieldValue(""SelectedRows"", 1, ""RowIndex""))";
                        MyMacro.MacroCode.Rows[0]["Comment"] = @"v 1.";
                        MyMacro.MacroCode.Rows[0]["ID"] = 1;
                        MyMacro.MacroCode.Rows[0]["ParentID"] = 0;
                        MyMacro.MacroCode.Rows[0]["Level"] = 0;
                        MyMacro.MacroCode.Rows[0]["SequenceNumber"] = 0;
                        MyMacro.MacroCode.Rows.Add();
                        MyMacro.MacroCode.Rows[1]["Variable"] = @"Report1";
                        MyMacro.MacroCode.Rows[1]["Command line"] = @"Report.ShowDesigner()";
                        MyMacro.MacroCode.Rows[1]["Comment"] = @"";
                        MyMacro.MacroCode.Rows[1]["ID"] = 2;
                        MyMacro.MacroCode.Rows[1]["ParentID"] = 0;
                        MyMacro.MacroCode.Rows[1]["Level"] = 0;
                        MyMacro.MacroCode.Rows[1]["SequenceNumber"] = 1;
                        MyMacro.MacroCode.Rows.Add();
                        MyMacro.MacroCode.Rows[2]["Command line"] = @"Report.Preview(""Report1"")";
                        MyMacro.MacroCode.Rows[2]["Comment"] = @"";
                        MyMacro.MacroCode.Rows[2]["ID"] = 3;
                        MyMacro.MacroCode.Rows[2]["ParentID"] = 0;
                        MyMacro.MacroCode.Rows[2]["Level"] = 0;
                        MyMacro.MacroCode.Rows[2]["SequenceNumber"] = 2;
                        // The three report rows are committed locally and then saved with the
                        // macro.
                        MyMacro.MacroCode.AcceptChanges();
                        MyMacro.Update("", false);
                    }
                }
                // Drill down macros get a single row that copies the selected rows into
                // DrillDownTable.
                if (IsDrilldownMacro)
                {
                    MyMacro.Visualisation = ActiveDatabase.OwnerApp;
                    MyMacro.Get(MacroName, ActiveDatabase, "");
                    if (MyMacro.MacroCode.Rows.Count == 0)
                    {
                        //Create default drilldown macro
                        MyMacro.MacroCode.Rows.Add();
                        MyMacro.MacroCode.Rows[0]["Command line"] = @"Tables.CopyTable( ""FormDataTable"", ""DrillDownTable"", Tables.GetFieldValue(""SelectedRows"", 1, ""RowIndex""))";
                        MyMacro.MacroCode.Rows[0]["Comment"] = @"v 1.";
                        MyMacro.MacroCode.Rows[0]["ID"] = 1;
                        MyMacro.MacroCode.Rows[0]["ParentID"] = 0;
                        MyMacro.MacroCode.Rows[0]["Level"] = 0;
                        MyMacro.MacroCode.Rows[0]["SequenceNumber"] = 0;
                        MyMacro.MacroCode.AcceptChanges();
                        MyMacro.Update("", false);
                    }
                }
            }
            // The editor is loaded by file path from the application folder. LoadFile and GetType
            // run before the try, so their exceptions are not caught here. A type that is not
            // found makes GetType return null, and CreateInstance then throws inside the try.
            string macroPath = Application.StartupPath;
            Assembly MacroAssembly = Assembly.LoadFile(macroPath + "\\" + "IxsaLor.dll");
            Type FormMacro = MacroAssembly.GetType("IxsaLor.FormMacro");

            try
            {
                // SelectedRows has one RowIndex column with one row per selected caller row,
                // shifted to one-based: selected rows 0 and 3 become 1 and 4.
                DataTable SelectedRowsDT = new DataTable();
                SelectedRowsDT.TableName = "SelectedRows";
                SelectedRowsDT.Columns.Add("RowIndex", typeof(int));
                // An empty caller table sends the table with no rows. When no parent grid was
                // given, this line throws and the catch shows the error.
                if (ParentdataTreeGridView.SourceDataTable.Rows.Count > 0)
                {
                    // GetSelectedRowIndexes is called before SelectedRows is read.
                    ParentdataTreeGridView.GetSelectedRowIndexes();
                    for(int I=0; I < ParentdataTreeGridView.SelectedRows.Length; I++)
                    {
                        SelectedRowsDT.Rows.Add(ParentdataTreeGridView.SelectedRows[I]+1);
                    }
                }

                // SelectedCells holds one-based row and column indexes. In the source array, index
                // 0 is the column and index 1 is the row, and entries are copied from last to
                // first. For example, the entry {2, 0} becomes RowIndex 1, ColIndex 3.
                DataTable SelectedCellsDT = new DataTable();
                SelectedCellsDT.TableName = "SelectedCells";
                SelectedCellsDT.Columns.Add("RowIndex", typeof(int));
                SelectedCellsDT.Columns.Add("ColIndex", typeof(int));
                if ((ParentdataTreeGridView.SelectedCells != null) && (ParentdataTreeGridView.SourceDataTable.Rows.Count != 0))
                {
                    for (int I = ParentdataTreeGridView.SelectedCells.GetLength(0)-1; I >= 0; I--)
                    {
                        DataRow dtrow = SelectedCellsDT.NewRow();
                        dtrow["RowIndex"] = ParentdataTreeGridView.SelectedCells[I, 1] + 1;
                        dtrow["ColIndex"] = ParentdataTreeGridView.SelectedCells[I, 0] + 1;
                        SelectedCellsDT.Rows.Add(dtrow);
                    }
                }
                // The argument order must match a constructor of IxsaLor.FormMacro. Activator
                // picks the constructor by the runtime argument types, and a mismatch throws and
                // is caught below. The editor is shown modeless, so this dialog stays usable.
                Form frmMacro = Activator.CreateInstance(FormMacro, new Object[] { ActiveDatabase, MyORIS_Interface, MacroName, ParentdataTreeGridView.SourceDataTable, SelectedRowsDT, CallerFormDPCC, SelectedCellsDT }) as Form;
                // The as cast gives null when the created object is not a Form, and then nothing
                // is shown.
                if (frmMacro != null) frmMacro.Show();
            }
            catch
            {
                // Every exception inside the try ends in this one message, with no detail about
                // the cause.
                MessageBox.Show("ERROR: Can't call IxsaLor.FormMacro");
            }
        }
        #endregion

        #region FormEvents
        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            // Starts a new row in the tool bar grid; its defaults are filled in
            // dataTreeGridView1_AfterInsert_1.
            dataTreeGridView1.InsertNewRecord(false);
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // Puts the current tool bar cell into edit mode, which leads to the BeforeStartUpdate,
            // BeforeUpdate and AfterUpdate handlers.
            dataTreeGridView1.StartEditing();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // Deletes the marked rows from the grid only; the stored rows go in SaveToolBar's
            // delete pass.
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            // Nothing happens on an empty grid; the macro name is read from the row at
            // CurrentRowIndex and trimmed.
            if (dataTreeGridView1.SourceDataTable.Rows.Count == 0) return;
            string strTemp = MyORIS_Tools.GetStringValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Macro"].ToString().Trim());
            // Tool bar macros use the miscellaneous template.
            dataTreeGridViewShowMacro(strTemp, true, false, false);
        }

        private void dataTreeGridView1_ComboBoxButtonClick(object sender, VELVETRO.ComboBoxButtonEventArgs e)
        {
            // Fills the drop-down of the cell being edited, chosen by column: every macro name for
            // Macro, every DLL in the application folder for DLL, and the form types in the row's
            // DLL for Form name. Each case clears the items first, so repeated clicks do not pile
            // them up.
            switch (e.ColumnName)
            {
                case "Macro":
                    e.CellComboBox.Items.Clear();
                    DataTable DT = new DataTable();
                    // Macro names come sorted by name. This tab passes ActiveDatabase's current
                    // transaction fields, while the other three tabs pass null.
                    MyORIS_Tools.FillDataTableFromDatabase(
                            "SELECT [Name] FROM [OA_Macros] ORDER BY [Name]", DT,
                            ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout,
                            ActiveDatabase.oCeTrans,
                            ActiveDatabase.oTrans);
                    foreach (DataRow DR in DT.Rows)
                    {
                        e.CellComboBox.Items.Add(DR["Name"].ToString());
                    }
                    break;
                case "DLL":
                    e.CellComboBox.Items.Clear();
                    string appPath = Application.StartupPath;
                    // Lists the *.dll files in the application folder. Names are added without
                    // extension, which the Form name case relies on when it appends ".DLL".
                    string[] dllLibs = Directory.GetFiles(appPath + "\\", "*.dll");
                    for (int i = 0; i < dllLibs.Length; i++)
                    {
                        try
                        {
                            string dllName = Path.GetFileNameWithoutExtension(dllLibs[i]);
                            e.CellComboBox.Items.Add(dllName);
                        }
                        catch { }
                    }
                    break;
                case "Form name":
                    e.CellComboBox.Items.Clear();
                    // The length of the DLL name plus one for the dot strips the namespace prefix
                    // from each type name. With DLL "JaldaDor" (15 characters), len is 16
                    // and "JaldaDor.FormX" becomes "FormX". Names come out right only when
                    // the namespace equals the DLL name.
                    int len = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["DLL"].ToString().Trim().Length + 1;
                    try
                    {
                        // The row's DLL value plus ".DLL" is loaded from the application folder.
                        // Any exception, for example a missing file, is swallowed and leaves the
                        // list with whatever was added before it.
                        Assembly assembly = Assembly.LoadFrom(Application.StartupPath + "\\" + dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["DLL"].ToString().Trim() + ".DLL");
                        Type[] types = assembly.GetTypes();
                        for (int Idx = 0; Idx < types.Length; Idx++)
                        {
                            // Only types whose direct base class is named Form are listed, so a
                            // form derived from another custom form does not appear.
                            if (types[Idx].BaseType.Name == "Form")
                                e.CellComboBox.Items.Add(types[Idx].FullName.ToString().Substring(len));
                        }
                    }
                    catch { }
                    break;
            }
        }

        /// <summary>
        /// Fills a row the tool bar grid has just inserted. It finds a free macro name, creates or
        /// reuses that macro with type 1 and writes the defaults into the row; if no macro ID comes
        /// back, the row is deleted. For example, with ParentFormName Orders and
        /// Orders_ToolBoxButton1 already in the grid, the new row gets Orders_ToolBoxButton2.
        /// </summary>
        private void dataTreeGridView1_AfterInsert_1(object sender, VELVETRO.AfterInsertArgs e)
        {
            // Any insert counts as an unsaved change, even when the row is deleted again below.
            DirtyTracker.IsDirty = true;
            // FormName is tried first and ViewName second; the result is cached in ParentFormName
            // for all later inserts on every tab.
            if (ParentFormName == "") ParentFormName = MyORIS_Tools.GetValue("[FormName]", "[OA_TaskMenu]", "[GUID] = '" + EscapeSql(GUID) + "'",
                                                             ActiveDatabase.DBCeConnection,
                                                             ActiveDatabase.DBConnection,
                                                             ActiveDatabase.CommandTimeout, null);
            if (ParentFormName == "") ParentFormName = MyORIS_Tools.GetValue("[ViewName]", "[OA_TaskMenu]", "[GUID] = '" + EscapeSql(GUID) + "'",
                                                             ActiveDatabase.DBCeConnection,
                                                             ActiveDatabase.DBConnection,
                                                             ActiveDatabase.CommandTimeout, null);
            string strMacroName = ParentFormName.Trim() + "_ToolBoxButton" + e.RowIndex.ToString();
            //Remove possible conflict with 'FormOptions_ToolBoxButton'
            int I;
            // Tries suffixes 1 to 99999 and keeps the first name not already in this grid's Macro
            // column. Only the grid is searched, so a stored macro with that name is reused by
            // AddMacros rather than created.
            for (I = 1; I < 100000; I++)
            {
                strMacroName = ParentFormName.Trim() + "_ToolBoxButton" + I.ToString();
                int ii = MyORIS_Tools.FindInDataTable(dataTreeGridView1.SourceDataTable, "Macro", strMacroName, 0, false);
                if (ii == -1) break;
                // Reset to empty on every taken name, so a run that exhausts all suffixes ends
                // with an empty name rather than the last one tried.
                strMacroName = "";
            }
            // A macro is created or updated in the database at once, outside the transaction
            // SaveOptions uses.
            int MyMacroID = AddMacros(strMacroName, 1);
            if (MyMacroID != 0)
            {
                // A new GUID string becomes the row's macro name only when the suffix search ended
                // empty.
                if (strMacroName == "") strMacroName = Guid.NewGuid().ToString();
                // Defaults for the new button: the tab's icon, menu text "Task" plus the row
                // index, DLL JaldaDor and this tab's macro type. IsDurty is set so the save
                // inserts the row.
                dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Image"] = MyORIS_Tools.imageToByteArray(VELVETRO.Properties.Resources.UserTools, "");
                dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Macro"] = strMacroName;
                dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Menu text"] = "Task" + e.RowIndex.ToString();
                dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["IsDurty"] = true;
                dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"] = MyMacroID;
                dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Macro type"] = 1;
                dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["DLL"] = "JaldaDor";
            }
            else
            {
                // Delete only marks the row as deleted in the table.
                dataTreeGridView1.SourceDataTable.Rows[e.RowIndex].Delete();
            }
            // Puts the new row after all others: SequenceNumber becomes the current maximum plus
            // one.
            dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["SequenceNumber"] = GetMaxSequenceNumber(dataTreeGridView1.SourceDataTable);
            // RefreshGrid redraws the grid so the defaults written above appear.
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Returns one more than the largest SequenceNumber in DT, so a new row sorts last. For
        /// example, values 1, 4 and 2 give 5, and an empty table gives 1.
        /// </summary>
        private int GetMaxSequenceNumber(DataTable DT)
        {
            int MaxValue = 0;
            foreach (DataRow DR in DT.Rows)
            {
                if (MyORIS_Tools.GetIntValue(DR["SequenceNumber"].ToString()) > MaxValue)
                {
                    MaxValue = MyORIS_Tools.GetIntValue(DR["SequenceNumber"].ToString());
                }
            }
            return MaxValue + 1;
        }

        private bool CreateMacro()
        {
            return true;
        }

        /// <summary>
        /// Renames the macro with ID OA_MacrosID to MacroName and stores MenuText as its comment,
        /// writing immediately. A failed load or write shows the error and leaves the macro as it
        /// was.
        /// </summary>
        private void RenameMacro(string MacroName, string MenuText, int OA_MacrosID)
        {
            if (!MyMacros.Get(OA_MacrosID, ActiveDatabase))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                return;
            }
            // Name and comment are taken straight from the grid row, so the stored macro follows
            // the row's current Macro and Menu text.
            MyMacros.Name = MacroName;
            MyMacros.Comment = MenuText;
            if (!MyMacros.Update(false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                return;
            }
        }

        /// <summary>
        /// Loads the macro by ID, sets its Hide flag to HideValue and writes it at once. Either
        /// failure shows the error and returns.
        /// </summary>
        private void HideMacro(bool HideValue, int OA_MacrosID)
        {
            if (!MyMacros.Get(OA_MacrosID, ActiveDatabase))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                return;
            }
            MyMacros.Hide = HideValue;
            if (!MyMacros.Update(false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                return;
            }
        }

        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            // Setting Cancel blocks edits to Run at startup and Is default on the tool bar tab;
            // every other column passes.
            switch (e.ColumnName)
            {
                case "Run at startup":
                case "Is default":
                    e.Cancel = true;
                    break;
                default:
                    break;
            }
        }

        private void dataTreeGridView1_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
        {
            // When a Macro cell gets a new name, the macro's ID is looked up with an N'' Unicode
            // literal. A match rewrites OA_MacrosID so that later rename, hide and save work on
            // the chosen macro, while a name with no match keeps the old ID.
            switch (e.ColumnName)
            {
                case "Macro":
                    string strTemp = MyORIS_Tools.GetValue("OA_MacrosID",
                                                          "OA_Macros",
                                                          "[Name]=N'" + EscapeSql(e.NewValue) + "'",
                                                          ActiveDatabase.DBCeConnection,
                                                          ActiveDatabase.DBConnection,
                                                          ActiveDatabase.ConnectionTimeout, null);
                    if (MyORIS_Tools.GetIntValue(strTemp) != 0)
                    {
                        dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"] = strTemp;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// After any edit, marks the form dirty and keeps related state in step. A Macro or Menu
        /// text edit renames the macro by ID, a Hide edit updates the macro's hidden flag, a Form
        /// name edit clears Macro, and the row is always flagged with IsDurty for the save.
        /// </summary>
        private void dataTreeGridView1_AfterUpdate(object sender, VELVETRO.AfterUpdateArgs e)
        {
            DirtyTracker.IsDirty = true;
            switch (e.ColumnName)
            {
                case "Macro":
                case "Menu text":
                    // Only a non-empty edited cell triggers the rename.
                    if (MyORIS_Tools.GetStringValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()) != "")
                    {
                        RenameMacro(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Macro"].ToString(),
                                    dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Menu text"].ToString(),
                                    MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"].ToString()));
                        // Clearing Form name after a macro change, and clearing Macro after a form
                        // name change below, keeps at most one of the two set.
                        dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Form name"] = "";
                    }
                    break;
                case "Hide":
                    // The macro flag is written only when the row holds a macro ID.
                    if (MyORIS_Tools.GetStringValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"].ToString()) != "")
                    {
                        HideMacro(MyORIS_Tools.GetBooleanValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Hide"].ToString()),
                                  MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"].ToString()));
                    }
                    break;
                case "Form name":
                    // A non-empty Form name leads to clearing Macro.
                    if ((MyORIS_Tools.GetStringValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()) != "") ||
                        (MyORIS_Tools.GetStringValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Form name"].ToString()) != ""))
                    {
                        dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["Macro"] = "";
                    }
                    break;
                default:
                    break;
            }
            // Every edit that reaches this handler marks the row for the update branch of
            // SaveToolBar.
            dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["IsDurty"] = true;
        }

        private void dataTreeGridView1_AfterDelete(object sender, VELVETRO.AfterDeleteArgs e)
        {
            // Only the dirty state changes here; the stored row is removed by the delete pass of
            // the next save.
            DirtyTracker.IsDirty = true;
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Row 0 cannot move up. For example, from current row 2 the contents of rows 2 and 1
            // swap, and the selection follows to row 1.
            if (dataTreeGridView1.CurrentRowIndex > 0)
            {
                // When Substitution refuses because the row is marked default, nothing moves and
                // the selection stays.
                if (!Substitution(dataTreeGridView1.CurrentRowIndex, dataTreeGridView1.CurrentRowIndex - 1, dataTreeGridView1.SourceDataTable)) return;
                dataTreeGridView1.Refresh();
                dataTreeGridView1.CurrentRowIndex = dataTreeGridView1.CurrentRowIndex - 1;
                // The moved row is now current, so the Open macro button is set again from its
                // Macro value.
                HideMacroEditButton1();
            }
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            // The last row cannot move down; otherwise it swaps with the next row and the
            // selection follows.
            if (dataTreeGridView1.CurrentRowIndex < dataTreeGridView1.SourceDataTable.Rows.Count - 1)
            {
                if (!Substitution(dataTreeGridView1.CurrentRowIndex, dataTreeGridView1.CurrentRowIndex + 1, dataTreeGridView1.SourceDataTable)) return;
                dataTreeGridView1.Refresh();
                dataTreeGridView1.CurrentRowIndex = dataTreeGridView1.CurrentRowIndex + 1;
                HideMacroEditButton1();
            }
        }

        private void dataTreeGridView1_AfterDragDrop(object sender, VELVETRO.AfterDragDropArgs e)
        {
            // Moves the dragged row to the drop position by swapping it one step at a time. For
            // example, dragging from 4 to 1 swaps (4,3), (3,2) and (2,1), so rows 1 to 3 shift
            // down by one. Equal indexes do nothing.
            if (e.GridRowIndexFromMouseDown > e.GridRowIndexOfItemUnderMouseToDrop)
            {
                for (int i = e.GridRowIndexFromMouseDown; i > e.GridRowIndexOfItemUnderMouseToDrop; i--)
                {
                    // Substitution checks only its From row, and here From always holds the
                    // dragged row, so a row marked default stops at the first swap and nothing
                    // moves.
                    if (!Substitution(i, i - 1, dataTreeGridView1.SourceDataTable)) return;
                }
                dataTreeGridView1.Refresh();
                dataTreeGridView1.CurrentRowIndex = e.GridRowIndexOfItemUnderMouseToDrop;
                HideMacroEditButton1();
            }
            else if (e.GridRowIndexFromMouseDown < e.GridRowIndexOfItemUnderMouseToDrop)
            {
                // Downward drags mirror the upward case. For example, dragging from 1 to 3 swaps
                // (1,2) and then (2,3).
                for (int i = e.GridRowIndexFromMouseDown; i < e.GridRowIndexOfItemUnderMouseToDrop; i++)
                {
                    if (!Substitution(i, i + 1, dataTreeGridView1.SourceDataTable)) return;
                }
                dataTreeGridView1.Refresh();
                dataTreeGridView1.CurrentRowIndex = e.GridRowIndexOfItemUnderMouseToDrop;
                HideMacroEditButton1();

            }
        }

        /// <summary>
        /// Swaps the contents of two rows while each position keeps its own SequenceNumber. For
        /// example, A (seq 1) at row 0 and B (seq 2) at row 1 become B with seq 1 at row 0 and A
        /// with seq 2 at row 1. It refuses, with a translated message, when the From row is marked
        /// Is default.
        /// </summary>
        private bool Substitution(int FromIndex, int ToIndex, DataTable SourceDataTableX)
        {
            if (MyORIS_Tools.GetBooleanValue(SourceDataTableX.Rows[FromIndex]["Is default"].ToString()))
            {
                MessageBox.Show(MyVELVETRO_Tools.TranslateString("Row is marked as 'default'.", MyORIS_Interface, "VELVETRO"),
                                MyVELVETRO_Tools.TranslateString("Movement Prohibition!", MyORIS_Interface, "VELVETRO"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return false;
            }
            DirtyTracker.IsDirty = true;
            // Clone copies only the schema, and the single empty row in TempDT serves as the swap
            // buffer.
            DataTable TempDT = SourceDataTableX.Clone();
            TempDT.Rows.Add();

            // The From position's sequence number is kept before its contents are overwritten and
            // written back afterwards; the same is done for the To position.
            int TEMP = MyORIS_Tools.GetIntValue(SourceDataTableX.Rows[FromIndex]["SequenceNumber"].ToString());
            MyORIS_Tools.CopyDataTableRow(SourceDataTableX, FromIndex, ref TempDT, 0);
            MyORIS_Tools.CopyDataTableRow(SourceDataTableX, ToIndex, ref SourceDataTableX, FromIndex);
            SourceDataTableX.Rows[FromIndex]["SequenceNumber"] = TEMP;
            TEMP = MyORIS_Tools.GetIntValue(SourceDataTableX.Rows[ToIndex]["SequenceNumber"].ToString());
            MyORIS_Tools.CopyDataTableRow(TempDT, 0, ref SourceDataTableX, ToIndex);
            SourceDataTableX.Rows[ToIndex]["SequenceNumber"] = TEMP;


            // Both rows are flagged so the save writes their new contents and sequence numbers.
            SourceDataTableX.Rows[FromIndex]["IsDurty"] = true;
            SourceDataTableX.Rows[ToIndex]["IsDurty"] = true;
            // AcceptChanges commits the row states in the table; what the save writes is decided
            // by the IsDurty flags, not by these states.
            SourceDataTableX.AcceptChanges();

            TempDT.Dispose();
            return true;
        }

        private void dataTreeGridView1_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enables the tool bar tab's Open macro button only when the current row has a macro name.
        /// With no rows or no current row, the button keeps its previous state.
        /// </summary>
        private void HideMacroEditButton1()
        {
            if ((dataTreeGridView1.SourceDataTable.Rows.Count > 0) && (dataTreeGridView1.CurrentRowIndex != -1))
            {
                string strTemp = MyORIS_Tools.GetStringValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Macro"].ToString());
                if (strTemp == "")
                {
                    toolStripButton6.Enabled = false;
                }
                else
                {
                    toolStripButton6.Enabled = true;
                }
            }
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            // Starts a new row in the print grid; dataTreeGridView2_AfterInsert fills its
            // defaults.
            dataTreeGridView2.InsertNewRecord(false);
        }

        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            // Puts the current print cell into edit mode.
            dataTreeGridView2.StartEditing();
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            // Deletes the marked print rows from the grid; SavePrintBar removes the stored ones.
            dataTreeGridView2.DeleteMarkedRecords();
        }

        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            // Moves the current print row up one place by swapping contents; the first row stays
            // where it is.
            if (dataTreeGridView2.CurrentRowIndex > 0)
            {
                if (!Substitution(dataTreeGridView2.CurrentRowIndex, dataTreeGridView2.CurrentRowIndex - 1, dataTreeGridView2.SourceDataTable)) return;
                dataTreeGridView2.Refresh();
                dataTreeGridView2.CurrentRowIndex = dataTreeGridView2.CurrentRowIndex - 1;
                HideMacroEditButton2();
            }
        }

        /// <summary>
        /// Enables the print tab's Open macro button only when the current row has a macro name.
        /// </summary>
        private void HideMacroEditButton2()
        {
            if ((dataTreeGridView2.SourceDataTable.Rows.Count > 0) && (dataTreeGridView2.CurrentRowIndex != -1))
            {
                string strTemp = MyORIS_Tools.GetStringValue(dataTreeGridView2.SourceDataTable.Rows[dataTreeGridView2.CurrentRowIndex]["Macro"].ToString());
                if (strTemp == "")
                {
                    toolStripButton12.Enabled = false;
                }
                else
                {
                    toolStripButton12.Enabled = true;
                }
            }
        }



        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            // Moves the current print row down one place; the last row stays where it is.
            if (dataTreeGridView2.CurrentRowIndex < dataTreeGridView2.SourceDataTable.Rows.Count - 1)
            {
                if (!Substitution(dataTreeGridView2.CurrentRowIndex, dataTreeGridView2.CurrentRowIndex + 1, dataTreeGridView2.SourceDataTable)) return;
                dataTreeGridView2.Refresh();
                dataTreeGridView2.CurrentRowIndex = dataTreeGridView2.CurrentRowIndex + 1;
                HideMacroEditButton2();
            }
        }

        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            // Opens the current print row's macro, and an empty macro is seeded with the report
            // template.
            if (dataTreeGridView2.SourceDataTable.Rows.Count == 0) return;
            string strTemp = MyORIS_Tools.GetStringValue(dataTreeGridView2.SourceDataTable.Rows[dataTreeGridView2.CurrentRowIndex]["Macro"].ToString().Trim());
            dataTreeGridViewShowMacro(strTemp, false, true, false);
        }

        private void dataTreeGridView2_AfterDelete(object sender, VELVETRO.AfterDeleteArgs e)
        {
            // Stored print rows are removed by the next save.
            DirtyTracker.IsDirty = true;
        }

        private void dataTreeGridView2_AfterDragDrop(object sender, VELVETRO.AfterDragDropArgs e)
        {
            // Same step-by-step swap as the tool bar drag, applied to the print grid.
            if (e.GridRowIndexFromMouseDown > e.GridRowIndexOfItemUnderMouseToDrop)
            {
                for (int i = e.GridRowIndexFromMouseDown; i > e.GridRowIndexOfItemUnderMouseToDrop; i--)
                {
                    if (!Substitution(i, i - 1, dataTreeGridView2.SourceDataTable)) return;
                }
                dataTreeGridView2.Refresh();
                dataTreeGridView2.CurrentRowIndex = e.GridRowIndexOfItemUnderMouseToDrop;
                HideMacroEditButton2();
            }
            else if (e.GridRowIndexFromMouseDown < e.GridRowIndexOfItemUnderMouseToDrop)
            {
                for (int i = e.GridRowIndexFromMouseDown; i < e.GridRowIndexOfItemUnderMouseToDrop; i++)
                {
                    if (!Substitution(i, i + 1, dataTreeGridView2.SourceDataTable)) return;
                }
                dataTreeGridView2.Refresh();
                dataTreeGridView2.CurrentRowIndex = e.GridRowIndexOfItemUnderMouseToDrop;
                HideMacroEditButton2();

            }
        }

        /// <summary>
        /// Fills a new print row in the same way as the tool bar insert, using the _PrintButton
        /// name prefix, macro type 2 and the Print icon.
        /// </summary>
        private void dataTreeGridView2_AfterInsert(object sender, VELVETRO.AfterInsertArgs e)
        {
            DirtyTracker.IsDirty = true;
            // The cached ParentFormName is shared with the other tabs, so this query runs only if
            // no earlier insert filled it.
            if (ParentFormName == "") ParentFormName = MyORIS_Tools.GetValue("[FormName]", "[OA_TaskMenu]", "[GUID] = '" + EscapeSql(GUID) + "'",
                                                             ActiveDatabase.DBCeConnection,
                                                             ActiveDatabase.DBConnection,
                                                             ActiveDatabase.CommandTimeout, null);
            if (ParentFormName == "") ParentFormName = MyORIS_Tools.GetValue("[ViewName]", "[OA_TaskMenu]", "[GUID] = '" + EscapeSql(GUID) + "'",
                                                             ActiveDatabase.DBCeConnection,
                                                             ActiveDatabase.DBConnection,
                                                             ActiveDatabase.CommandTimeout, null);
            string strMacroName = ParentFormName.Trim() + "_PrintButton" + e.RowIndex.ToString();
            //Remove possible conflict with 'FormOptions_ToolBoxButton'
            int I;
            // First free _PrintButton suffix in the print grid, searched from 1.
            for (I = 1; I < 100000; I++)
            {
                strMacroName = ParentFormName.Trim() + "_PrintButton" + I.ToString();
                int ii = MyORIS_Tools.FindInDataTable(dataTreeGridView2.SourceDataTable, "Macro", strMacroName, 0, false);
                if (ii == -1) break;
                strMacroName = "";
            }
            // Creates or reuses the macro with type 2; 0 deletes the new row below.
            int MyMacroID = AddMacros(strMacroName, 2);
            if (MyMacroID != 0)
            {
                if (strMacroName == "") strMacroName = Guid.NewGuid().ToString();
                dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["Image"] = MyORIS_Tools.imageToByteArray(VELVETRO.Properties.Resources.Print, "");
                dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["Macro"] = strMacroName;
                dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["Menu text"] = "Task" + e.RowIndex.ToString();
                dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["IsDurty"] = true;
                dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"] = MyMacroID;
                dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["Macro type"] = 2;
                dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["DLL"] = "JaldaDor";
            }
            else
            {
                // The row is marked deleted when no macro ID came back.
                dataTreeGridView2.SourceDataTable.Rows[e.RowIndex].Delete();
            }
            // The new print row is placed last.
            dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["SequenceNumber"] = GetMaxSequenceNumber(dataTreeGridView2.SourceDataTable);
            dataTreeGridView2.RefreshGrid();
        }

        private void dataTreeGridView2_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            // On the print tab only Run at startup is blocked; edits to Hide, Is default and all
            // other columns pass.
            switch (e.ColumnName)
            {
                case "Run at startup":
                    e.Cancel = true;
                    break;
                case "Hide":
                    break;
                default:
                    break;
            }
        }

        private void dataTreeGridView2_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
        {
            // Links a print row to the macro whose name was typed, when one exists.
            switch (e.ColumnName)
            {
                case "Macro":
                    string strTemp = MyORIS_Tools.GetValue("OA_MacrosID",
                                                          "OA_Macros",
                                                          "[Name]=N'" + EscapeSql(e.NewValue) + "'",
                                                          ActiveDatabase.DBCeConnection,
                                                          ActiveDatabase.DBConnection,
                                                          ActiveDatabase.ConnectionTimeout, null);
                    if (MyORIS_Tools.GetIntValue(strTemp) != 0)
                    {
                        dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"] = strTemp;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same follow-up as the tool bar AfterUpdate, for the print grid.
        /// </summary>
        private void dataTreeGridView2_AfterUpdate(object sender, VELVETRO.AfterUpdateArgs e)
        {
            DirtyTracker.IsDirty = true;
            switch (e.ColumnName)
            {
                case "Macro":
                case "Menu text":
                    // A non-empty Macro or Menu text renames the linked macro and clears Form
                    // name.
                    if (MyORIS_Tools.GetStringValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()) != "")
                    {
                        RenameMacro(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["Macro"].ToString(),
                                    dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["Menu text"].ToString(),
                                    MyORIS_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"].ToString()));
                        dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["Form name"] = "";
                    }
                    break;
                case "Hide":
                    // A Hide edit is written to the macro at once when the row has a macro ID.
                    if (MyORIS_Tools.GetStringValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"].ToString()) != "")
                    {
                        HideMacro(MyORIS_Tools.GetBooleanValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["Hide"].ToString()),
                                  MyORIS_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"].ToString()));
                    }
                    break;
                case "Form name":
                    // A non-empty Form name clears Macro.
                    if ((MyORIS_Tools.GetStringValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()) != "") ||
                        (MyORIS_Tools.GetStringValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["Form name"].ToString()) != ""))
                    {
                        dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["Macro"] = "";
                    }
                    break;
                default:
                    break;
            }
            // The print row is flagged for the update branch of SavePrintBar.
            dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["IsDurty"] = true;
        }

        private void dataTreeGridView2_ComboBoxButtonClick(object sender, VELVETRO.ComboBoxButtonEventArgs e)
        {
            // Fills the print cell's drop-down in the same way as the tool bar tab, except that
            // the macro query passes null transaction fields.
            switch (e.ColumnName)
            {
                case "Macro":
                    e.CellComboBox.Items.Clear();
                    DataTable DT = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase(
                            "SELECT [Name] FROM [OA_Macros] ORDER BY [Name]", DT,
                            ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout,
                            null,
                            null);
                    foreach (DataRow DR in DT.Rows)
                    {
                        e.CellComboBox.Items.Add(DR["Name"].ToString());
                    }
                    break;
                case "DLL":
                    e.CellComboBox.Items.Clear();
                    string appPath = Application.StartupPath;
                    string[] dllLibs = Directory.GetFiles(appPath + "\\", "*.dll");
                    for (int i = 0; i < dllLibs.Length; i++)
                    {
                        try
                        {
                            string dllName = Path.GetFileNameWithoutExtension(dllLibs[i]);
                            e.CellComboBox.Items.Add(dllName);
                        }
                        catch { }
                    }
                    break;
                case "Form name":
                    e.CellComboBox.Items.Clear();
                    int len = dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["DLL"].ToString().Trim().Length + 1;
                    try
                    {
                        // The print row's DLL is loaded to list its form types, and failures are
                        // swallowed.
                        Assembly assembly = Assembly.LoadFrom(Application.StartupPath + "\\" + dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["DLL"].ToString().Trim() + ".DLL");
                        Type[] types = assembly.GetTypes();
                        for (int Idx = 0; Idx < types.Length; Idx++)
                        {
                            if (types[Idx].BaseType.Name == "Form")
                                e.CellComboBox.Items.Add(types[Idx].FullName.ToString().Substring(len));
                        }
                    }
                    catch { }
                    break;
            }
        }

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            // Starts a new row in the drill down grid; dataTreeGridView3_AfterInsert fills its
            // defaults.
            dataTreeGridView3.InsertNewRecord(false);
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            // Puts the current drill down cell into edit mode.
            dataTreeGridView3.StartEditing();
        }

        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            // Deletes the marked drill down rows from the grid; SaveDrillDownBar removes the
            // stored ones.
            dataTreeGridView3.DeleteMarkedRecords();
        }

        private void toolStripButtonUp_Click(object sender, EventArgs e)
        {
            // Moves the current drill down row up one place; the first row stays.
            if (dataTreeGridView3.CurrentRowIndex > 0)
            {
                if (!Substitution(dataTreeGridView3.CurrentRowIndex, dataTreeGridView3.CurrentRowIndex - 1, dataTreeGridView3.SourceDataTable)) return;
                dataTreeGridView3.Refresh();
                dataTreeGridView3.CurrentRowIndex = dataTreeGridView3.CurrentRowIndex - 1;
                HideMacroEditButton3();
            }
        }

        /// <summary>
        /// Enables the drill down tab's Open macro button only when the current row has a macro
        /// name.
        /// </summary>
        private void HideMacroEditButton3()
        {
            if ((dataTreeGridView3.SourceDataTable.Rows.Count > 0) && (dataTreeGridView3.CurrentRowIndex != -1))
            {
                string strTemp = MyORIS_Tools.GetStringValue(dataTreeGridView3.SourceDataTable.Rows[dataTreeGridView3.CurrentRowIndex]["Macro"].ToString());
                if (strTemp == "")
                {
                    toolStripButtonOpenMacro.Enabled = false;
                }
                else
                {
                    toolStripButtonOpenMacro.Enabled = true;
                }
            }
        }

        private void toolStripButtonDown_Click(object sender, EventArgs e)
        {
            // Moves the current drill down row down one place; the last row stays.
            if (dataTreeGridView3.CurrentRowIndex < dataTreeGridView3.SourceDataTable.Rows.Count - 1)
            {
                if (!Substitution(dataTreeGridView3.CurrentRowIndex, dataTreeGridView3.CurrentRowIndex + 1, dataTreeGridView3.SourceDataTable)) return;
                dataTreeGridView3.Refresh();
                dataTreeGridView3.CurrentRowIndex = dataTreeGridView3.CurrentRowIndex + 1;
                HideMacroEditButton3();
            }
        }

        private void toolStripButtonOpenMacro_Click(object sender, EventArgs e)
        {
            // Opens the current drill down row's macro, and an empty macro is seeded with the
            // one-row DrillDownTable template.
            if (dataTreeGridView3.SourceDataTable.Rows.Count == 0) return;
            string strTemp = MyORIS_Tools.GetStringValue(dataTreeGridView3.SourceDataTable.Rows[dataTreeGridView3.CurrentRowIndex]["Macro"].ToString().Trim());
            dataTreeGridViewShowMacro(strTemp, false, false, true);
        }

        private void dataTreeGridView3_AfterDelete(object sender, VELVETRO.AfterDeleteArgs e)
        {
            // Stored drill down rows are removed by the next save.
            DirtyTracker.IsDirty = true;
        }

        private void dataTreeGridView3_AfterDragDrop(object sender, VELVETRO.AfterDragDropArgs e)
        {
            // Same step-by-step swap as the other tabs, applied to the drill down grid.
            if (e.GridRowIndexFromMouseDown > e.GridRowIndexOfItemUnderMouseToDrop)
            {
                for (int i = e.GridRowIndexFromMouseDown; i > e.GridRowIndexOfItemUnderMouseToDrop; i--)
                {
                    if (!Substitution(i, i - 1, dataTreeGridView3.SourceDataTable)) return;
                }
                dataTreeGridView3.Refresh();
                dataTreeGridView3.CurrentRowIndex = e.GridRowIndexOfItemUnderMouseToDrop;
                HideMacroEditButton3();
            }
            else if (e.GridRowIndexFromMouseDown < e.GridRowIndexOfItemUnderMouseToDrop)
            {
                for (int i = e.GridRowIndexFromMouseDown; i < e.GridRowIndexOfItemUnderMouseToDrop; i++)
                {
                    if (!Substitution(i, i + 1, dataTreeGridView3.SourceDataTable)) return;
                }
                dataTreeGridView3.Refresh();
                dataTreeGridView3.CurrentRowIndex = e.GridRowIndexOfItemUnderMouseToDrop;
                HideMacroEditButton3();

            }
        }

        /// <summary>
        /// Fills a new drill down row using the _DrillDownButton prefix, macro type 3 and the
        /// DrillDown icon.
        /// </summary>
        private void dataTreeGridView3_AfterInsert(object sender, VELVETRO.AfterInsertArgs e)
        {
            DirtyTracker.IsDirty = true;
            if (ParentFormName == "") ParentFormName = MyORIS_Tools.GetValue("[FormName]", "[OA_TaskMenu]", "[GUID] = '" + EscapeSql(GUID) + "'",
                                                             ActiveDatabase.DBCeConnection,
                                                             ActiveDatabase.DBConnection,
                                                             ActiveDatabase.CommandTimeout, null);
            if (ParentFormName == "") ParentFormName = MyORIS_Tools.GetValue("[ViewName]", "[OA_TaskMenu]", "[GUID] = '" + EscapeSql(GUID) + "'",
                                                             ActiveDatabase.DBCeConnection,
                                                             ActiveDatabase.DBConnection,
                                                             ActiveDatabase.CommandTimeout, null);
            string strMacroName = ParentFormName.Trim() + "_DrillDownButton" + e.RowIndex.ToString();
            //Remove possible conflict with 'FormOptions_ToolBoxButton'
            int I;
            // First free _DrillDownButton suffix in this grid.
            for (I = 1; I < 100000; I++)
            {
                strMacroName = ParentFormName.Trim() + "_DrillDownButton" + I.ToString();
                int ii = MyORIS_Tools.FindInDataTable(dataTreeGridView3.SourceDataTable, "Macro", strMacroName, 0, false);
                if (ii == -1) break;
                strMacroName = "";
            }
            // Creates or reuses the macro with type 3; 0 deletes the row.
            int MyMacroID = AddMacros(strMacroName, 3);
            if (MyMacroID != 0)
            {
                if (strMacroName == "") strMacroName = Guid.NewGuid().ToString();
                dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["Image"] = MyORIS_Tools.imageToByteArray(VELVETRO.Properties.Resources.DrillDown, "");
                dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["Macro"] = strMacroName;
                dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["Menu text"] = "Task" + e.RowIndex.ToString();
                dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["IsDurty"] = true;
                dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"] = MyMacroID;
                dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["Macro type"] = 3;
                dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["DLL"] = "JaldaDor";
            }
            else
            {
                dataTreeGridView3.SourceDataTable.Rows[e.RowIndex].Delete();
            }
            // The new drill down row is placed last.
            dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["SequenceNumber"] = GetMaxSequenceNumber(dataTreeGridView3.SourceDataTable);
            dataTreeGridView3.RefreshGrid();
        }

        private void dataTreeGridView3_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            // Blocks edits to Run at startup and Is default on the drill down tab.
            switch (e.ColumnName)
            {
                case "Run at startup":
                case "Is default":
                    e.Cancel = true;
                    break;
                default:
                    break;
            }
        }

        private void dataTreeGridView3_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
        {
            // Links a drill down row to the macro whose name was typed, when one exists.
            switch (e.ColumnName)
            {
                case "Macro":
                    string strTemp = MyORIS_Tools.GetValue("OA_MacrosID",
                                                          "OA_Macros",
                                                          "[Name]=N'" + EscapeSql(e.NewValue) + "'",
                                                          ActiveDatabase.DBCeConnection,
                                                          ActiveDatabase.DBConnection,
                                                          ActiveDatabase.ConnectionTimeout, null);
                    if (MyORIS_Tools.GetIntValue(strTemp) != 0)
                    {
                        dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"] = strTemp;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same follow-up as the other tabs' AfterUpdate, for the drill down grid.
        /// </summary>
        private void dataTreeGridView3_AfterUpdate(object sender, VELVETRO.AfterUpdateArgs e)
        {
            DirtyTracker.IsDirty = true;
            switch (e.ColumnName)
            {
                case "Macro":
                case "Menu text":
                    if (MyORIS_Tools.GetStringValue(dataTreeGridView3.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()) != "")
                    {
                        RenameMacro(dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["Macro"].ToString(),
                                    dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["Menu text"].ToString(),
                                    MyORIS_Tools.GetIntValue(dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"].ToString()));
                        dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["Form name"] = "";
                    }
                    break;
                case "Hide":
                    if (MyORIS_Tools.GetStringValue(dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"].ToString()) != "")
                    {
                        HideMacro(MyORIS_Tools.GetBooleanValue(dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["Hide"].ToString()),
                                  MyORIS_Tools.GetIntValue(dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"].ToString()));
                    }
                    break;
                case "Form name":
                    if ((MyORIS_Tools.GetStringValue(dataTreeGridView3.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()) != "") ||
                        (MyORIS_Tools.GetStringValue(dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["Form name"].ToString()) != ""))
                    {
                        dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["Macro"] = "";
                    }
                    break;
                default:
                    break;
            }
            // The drill down row is flagged for the update branch of SaveDrillDownBar.
            dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["IsDurty"] = true;
        }

        private void dataTreeGridView3_ComboBoxButtonClick(object sender, VELVETRO.ComboBoxButtonEventArgs e)
        {
            // Fills the drill down cell's drop-down: macro names, DLL files, or the form types of
            // the row's DLL.
            switch (e.ColumnName)
            {
                case "Macro":
                    e.CellComboBox.Items.Clear();
                    DataTable DT = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase(
                            "SELECT [Name] FROM [OA_Macros] ORDER BY [Name]", DT,
                            ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout,
                            null,
                            null);
                    foreach (DataRow DR in DT.Rows)
                    {
                        e.CellComboBox.Items.Add(DR["Name"].ToString());
                    }
                    break;
                case "DLL":
                    e.CellComboBox.Items.Clear();
                    string appPath = Application.StartupPath;
                    string[] dllLibs = Directory.GetFiles(appPath + "\\", "*.dll");
                    for (int i = 0; i < dllLibs.Length; i++)
                    {
                        try
                        {
                            string dllName = Path.GetFileNameWithoutExtension(dllLibs[i]);
                            e.CellComboBox.Items.Add(dllName);
                        }
                        catch { }
                    }
                    break;
                case "Form name":
                    e.CellComboBox.Items.Clear();
                    int len = dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["DLL"].ToString().Trim().Length + 1;
                    try
                    {
                        Assembly assembly = Assembly.LoadFrom(Application.StartupPath + "\\" + dataTreeGridView3.SourceDataTable.Rows[e.RowIndex]["DLL"].ToString().Trim() + ".DLL");
                        Type[] types = assembly.GetTypes();
                        for (int Idx = 0; Idx < types.Length; Idx++)
                        {
                            if (types[Idx].BaseType.Name == "Form")
                                e.CellComboBox.Items.Add(types[Idx].FullName.ToString().Substring(len));
                        }
                    }
                    catch { }
                    break;
            }
        }

        /// <summary>
        /// Runs once the form has closed: it drops the four tables and the DPCC wrapper and
        /// disposes the helpers and all four grids. No handler may use them afterwards.
        /// </summary>
        private void FormOptions_FormClosed(object sender, FormClosedEventArgs e)
        {
            ToolBarListForBrows = null;
            PrintListForBrows = null;
            DrillDownListForBrows = null;
            ImportListForBrows = null;
            CallerFormDPCC = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyTaskMenuToolBar.Dispose();
            MyMacros.Dispose();
            MyMacro.Dispose();
            dataTreeGridView1.Dispose();
            dataTreeGridView2.Dispose();
            dataTreeGridView3.Dispose();
            dataTreeGridView4.Dispose();
        }

        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            // Starts a new row in the import grid; dataTreeGridView4_AfterInsert fills its
            // defaults.
            dataTreeGridView4.InsertNewRecord(false);
        }

        private void toolStripButton14_Click(object sender, EventArgs e)
        {
            // Puts the current import cell into edit mode.
            dataTreeGridView4.StartEditing();
        }

        private void toolStripButton15_Click(object sender, EventArgs e)
        {
            // Deletes the marked import rows from the grid; SaveImportBar removes the stored ones.
            dataTreeGridView4.DeleteMarkedRecords();
        }

        private void toolStripButton16_Click(object sender, EventArgs e)
        {
            // Moves the current import row up one place; the first row stays.
            if (dataTreeGridView4.CurrentRowIndex > 0)
            {
                if (!Substitution(dataTreeGridView4.CurrentRowIndex, dataTreeGridView4.CurrentRowIndex - 1, dataTreeGridView4.SourceDataTable)) return;
                dataTreeGridView4.Refresh();
                dataTreeGridView4.CurrentRowIndex = dataTreeGridView4.CurrentRowIndex - 1;
                HideMacroEditButton4();
            }
        }

        /// <summary>
        /// Enables the import tab's Open macro button only when the current row has a macro name.
        /// </summary>
        private void HideMacroEditButton4()
        {
            if ((dataTreeGridView4.SourceDataTable.Rows.Count > 0) && (dataTreeGridView4.CurrentRowIndex != -1))
            {
                string strTemp = MyORIS_Tools.GetStringValue(dataTreeGridView4.SourceDataTable.Rows[dataTreeGridView4.CurrentRowIndex]["Macro"].ToString());
                if (strTemp == "")
                {
                    toolStripButton18.Enabled = false;
                }
                else
                {
                    toolStripButton18.Enabled = true;
                }
            }
        }

        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            // Moves the current import row down one place; the last row stays.
            if (dataTreeGridView4.CurrentRowIndex < dataTreeGridView4.SourceDataTable.Rows.Count - 1)
            {
                if (!Substitution(dataTreeGridView4.CurrentRowIndex, dataTreeGridView4.CurrentRowIndex + 1, dataTreeGridView4.SourceDataTable)) return;
                dataTreeGridView4.Refresh();
                dataTreeGridView4.CurrentRowIndex = dataTreeGridView4.CurrentRowIndex + 1;
                HideMacroEditButton4();
            }
        }

        private void toolStripButton18_Click(object sender, EventArgs e)
        {
            // Opens the current import row's macro, and an empty macro gets the same Main()
            // template as tool bar macros.
            if (dataTreeGridView4.SourceDataTable.Rows.Count == 0) return;
            string strTemp = MyORIS_Tools.GetStringValue(dataTreeGridView4.SourceDataTable.Rows[dataTreeGridView4.CurrentRowIndex]["Macro"].ToString().Trim());
            dataTreeGridViewShowMacro(strTemp, false, false, false, true);
        }

        private void dataTreeGridView4_AfterDelete(object sender, VELVETRO.AfterDeleteArgs e)
        {
            // Stored import rows are removed by the next save.
            DirtyTracker.IsDirty = true;
        }

        private void dataTreeGridView4_AfterDragDrop(object sender, VELVETRO.AfterDragDropArgs e)
        {
            // Same step-by-step swap as the other tabs, applied to the import grid.
            if (e.GridRowIndexFromMouseDown > e.GridRowIndexOfItemUnderMouseToDrop)
            {
                for (int i = e.GridRowIndexFromMouseDown; i > e.GridRowIndexOfItemUnderMouseToDrop; i--)
                {
                    if (!Substitution(i, i - 1, dataTreeGridView4.SourceDataTable)) return;
                }
                dataTreeGridView4.Refresh();
                dataTreeGridView4.CurrentRowIndex = e.GridRowIndexOfItemUnderMouseToDrop;
                HideMacroEditButton4();
            }
            else if (e.GridRowIndexFromMouseDown < e.GridRowIndexOfItemUnderMouseToDrop)
            {
                for (int i = e.GridRowIndexFromMouseDown; i < e.GridRowIndexOfItemUnderMouseToDrop; i++)
                {
                    if (!Substitution(i, i + 1, dataTreeGridView4.SourceDataTable)) return;
                }
                dataTreeGridView4.Refresh();
                dataTreeGridView4.CurrentRowIndex = e.GridRowIndexOfItemUnderMouseToDrop;
                HideMacroEditButton4();

            }
        }

        /// <summary>
        /// Fills a new import row using the _ImportButton prefix, macro type 6 and the Import icon.
        /// </summary>
        private void dataTreeGridView4_AfterInsert(object sender, VELVETRO.AfterInsertArgs e)
        {
            DirtyTracker.IsDirty = true;
            if (ParentFormName == "") ParentFormName = MyORIS_Tools.GetValue("[FormName]", "[OA_TaskMenu]", "[GUID] = '" + EscapeSql(GUID) + "'",
                                                             ActiveDatabase.DBCeConnection,
                                                             ActiveDatabase.DBConnection,
                                                             ActiveDatabase.CommandTimeout, null);
            if (ParentFormName == "") ParentFormName = MyORIS_Tools.GetValue("[ViewName]", "[OA_TaskMenu]", "[GUID] = '" + EscapeSql(GUID) + "'",
                                                             ActiveDatabase.DBCeConnection,
                                                             ActiveDatabase.DBConnection,
                                                             ActiveDatabase.CommandTimeout, null);
            string strMacroName = ParentFormName.Trim() + "_ImportButton" + e.RowIndex.ToString();
            //Remove possible conflict with 'FormOptions_ToolBoxButton'
            int I;
            // First free _ImportButton suffix in this grid.
            for (I = 1; I < 100000; I++)
            {
                strMacroName = ParentFormName.Trim() + "_ImportButton" + I.ToString();
                int ii = MyORIS_Tools.FindInDataTable(dataTreeGridView4.SourceDataTable, "Macro", strMacroName, 0, false);
                if (ii == -1) break;
                strMacroName = "";
            }
            // Creates or reuses the macro with type 6; 0 deletes the row.
            int MyMacroID = AddMacros(strMacroName, 6);
            if (MyMacroID != 0)
            {
                if (strMacroName == "") strMacroName = Guid.NewGuid().ToString();
                dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["Image"] = MyORIS_Tools.imageToByteArray(VELVETRO.Properties.Resources.Import, "");
                dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["Macro"] = strMacroName;
                dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["Menu text"] = "Task" + e.RowIndex.ToString();
                dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["IsDurty"] = true;
                dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"] = MyMacroID;
                dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["Macro type"] = 6;
                dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["DLL"] = "JaldaDor";
            }
            else
            {
                dataTreeGridView4.SourceDataTable.Rows[e.RowIndex].Delete();
            }
            // The new import row is placed last.
            dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["SequenceNumber"] = GetMaxSequenceNumber(dataTreeGridView4.SourceDataTable);
            dataTreeGridView4.RefreshGrid();
        }

        /// <summary>
        /// Same follow-up as the other tabs' AfterUpdate, for the import grid.
        /// </summary>
        private void dataTreeGridView4_AfterUpdate(object sender, VELVETRO.AfterUpdateArgs e)
        {
            DirtyTracker.IsDirty = true;
            switch (e.ColumnName)
            {
                case "Macro":
                case "Menu text":
                    if (MyORIS_Tools.GetStringValue(dataTreeGridView4.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()) != "")
                    {
                        RenameMacro(dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["Macro"].ToString(),
                                    dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["Menu text"].ToString(),
                                    MyORIS_Tools.GetIntValue(dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"].ToString()));
                        dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["Form name"] = "";
                    }
                    break;
                case "Hide":
                    if (MyORIS_Tools.GetStringValue(dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"].ToString()) != "")
                    {
                        HideMacro(MyORIS_Tools.GetBooleanValue(dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["Hide"].ToString()),
                                  MyORIS_Tools.GetIntValue(dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"].ToString()));
                    }
                    break;
                case "Form name":
                    if ((MyORIS_Tools.GetStringValue(dataTreeGridView4.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()) != "") ||
                        (MyORIS_Tools.GetStringValue(dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["Form name"].ToString()) != ""))
                    {
                        dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["Macro"] = "";
                    }
                    break;
                default:
                    break;
            }
            // The import row is flagged for the update branch of SaveImportBar.
            dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["IsDurty"] = true;
        }

        private void dataTreeGridView4_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
        {
            // Links an import row to the macro whose name was typed, when one exists.
            switch (e.ColumnName)
            {
                case "Macro":
                    string strTemp = MyORIS_Tools.GetValue("OA_MacrosID",
                                                          "OA_Macros",
                                                          "[Name]=N'" + EscapeSql(e.NewValue) + "'",
                                                          ActiveDatabase.DBCeConnection,
                                                          ActiveDatabase.DBConnection,
                                                          ActiveDatabase.ConnectionTimeout, null);
                    if (MyORIS_Tools.GetIntValue(strTemp) != 0)
                    {
                        dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["OA_MacrosID"] = strTemp;
                    }
                    break;
                default:
                    break;
            }
        }

        private void dataTreeGridView4_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            // Blocks edits to Run at startup and Is default on the import tab.
            switch (e.ColumnName)
            {
                case "Run at startup":
                case "Is default":
                    e.Cancel = true;
                    break;
                default:
                    break;
            }
        }

        private void dataTreeGridView4_ComboBoxButtonClick(object sender, VELVETRO.ComboBoxButtonEventArgs e)
        {
            // Fills the import cell's drop-down: macro names, DLL files, or the form types of the
            // row's DLL.
            switch (e.ColumnName)
            {
                case "Macro":
                    e.CellComboBox.Items.Clear();
                    DataTable DT = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase(
                            "SELECT [Name] FROM [OA_Macros] ORDER BY [Name]", DT,
                            ActiveDatabase.DBCeConnection,
                            ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout,
                            null,
                            null);
                    foreach (DataRow DR in DT.Rows)
                    {
                        e.CellComboBox.Items.Add(DR["Name"].ToString());
                    }
                    break;
                case "DLL":
                    e.CellComboBox.Items.Clear();
                    string appPath = Application.StartupPath;
                    string[] dllLibs = Directory.GetFiles(appPath + "\\", "*.dll");
                    for (int i = 0; i < dllLibs.Length; i++)
                    {
                        try
                        {
                            string dllName = Path.GetFileNameWithoutExtension(dllLibs[i]);
                            e.CellComboBox.Items.Add(dllName);
                        }
                        catch { }
                    }
                    break;
                case "Form name":
                    e.CellComboBox.Items.Clear();
                    int len = dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["DLL"].ToString().Trim().Length + 1;
                    try
                    {
                        Assembly assembly = Assembly.LoadFrom(Application.StartupPath + "\\" + dataTreeGridView4.SourceDataTable.Rows[e.RowIndex]["DLL"].ToString().Trim() + ".DLL");
                        Type[] types = assembly.GetTypes();
                        for (int Idx = 0; Idx < types.Length; Idx++)
                        {
                            if (types[Idx].BaseType.Name == "Form")
                                e.CellComboBox.Items.Add(types[Idx].FullName.ToString().Substring(len));
                        }
                    }
                    catch { }
                    break;
            }
        }

        #endregion
    }
}
