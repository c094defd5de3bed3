/*
 * Lists debtor and creditor records in a tree grid and lets the user add, edit, delete, copy,
 * paste, import, export and pick them, either as an MDI child or as a selection dialog. The
 * constructors store the database and its connection, build the controls and call Init, which
 * loads the list through the DebitorCreditor business object, binds it to the grid and translates
 * the form. Most toolbar and menu handlers only forward to the grid, which raises Before/After
 * events that this form answers by opening the organization or person editor, deleting,
 * refetching, or synchronizing single rows by ID. The filter, filter XML and sort strings are
 * shared state: Init reads them from saved settings or constructor arguments, grid events replace
 * them, every refetch uses them, and FormClosing writes them back before raising
 * GetDebitorCreditorsID with the chosen IDs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

using OA_InterfaceOptions;
using OA_BusinessObject;

namespace JaldaDor
{
    public partial class FormDebitorCreditors : Form, VELVETRO.TranslateMDI
    {
        #region " -------------------- Events -------------------- "

        #region "  -------------------- GetDebitorCreditorsIDEventEventHandler --------------------  "

        /// <summary>
        /// Raised once from FormClosing, on every close path, so a caller that opened this form as
        /// a picker receives the comma-separated IDs in SelectedIDs together with a flag saying
        /// whether Choose was pressed; closing with Close or Escape reports the flag as false.
        /// </summary>
        public event GetDebitorCreditorsIDEventHandler GetDebitorCreditorsID;
        /// <summary>
        /// Copies nothing and does nothing when no handler is attached; derived forms can override
        /// it to intercept the result before subscribers see it.
        /// </summary>
        protected virtual void OnGetDebitorCreditorsID(GetDebitorCreditorsIDEventArgs e)
        {
            if (GetDebitorCreditorsID != null)
            {
                GetDebitorCreditorsID(this, e);
            }
        }

        #endregion "  -------------------- GetDebitorCreditorsIDEventEventHandler --------------------  "

        #endregion " -------------------- Events -------------------- "

        #region " -------------------- module Attributes -------------------- "

        /// <summary>
        /// Passed unchanged to the grid in SetDataSourse together with the Tools toolstrip and
        /// menu; this class never reads it otherwise.
        /// </summary>
        private string TaskMenuGUID = "7d7a3486-f590-4aaa-9af1-15f220625228";

        /// <summary>
        /// Database name, used as the suffix of the settings keys under which the current filter
        /// and sort are saved and restored, so each database keeps its own.
        /// </summary>
        private string DBName;
        /// <summary>
        /// Source of the connection, the error list (ErrorDataTable, ErrorAdd, ErrorsCount) and the
        /// EnableLaunchGCC switch; every business-object call in this form receives it.
        /// </summary>
        private DataBase ActiveDatabase;
        /// <summary>
        /// Set by TranslateMDIForm and used to translate the VAT type names and by the delete error
        /// message, so it stays null until Init has called TranslateMDIForm.
        /// </summary>
        private ResourceManager LocRM;
        private bool isDBCompactEdition;
        /// <summary>
        /// Host interface handed to every helper, dialog and progress call; ProgressStart, Progress
        /// and ProgressFinish on it drive the progress display during delete, import and paste.
        /// </summary>
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// Only the second constructor sets it; the three-argument constructor leaves it false,
        /// which in dialog mode makes Init hide both Choose and Close.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// Decides the layout in Init, which settings keys are read and written, and whether Escape
        /// and Enter are handled in KeyDown.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// After Choose, holds the ID of the last row in the selection order, while SelectedIDs
        /// holds all of them.
        /// </summary>
        public int SelectedID = 0;

        /// <summary>
        /// One comma-separated header list per table of the import/export DataSet, in table order 0
        /// to 5; each list starts with OA_DebitorCreditorID, which links rows of tables 1 to 5 to
        /// their parent row in table 0, and each child table then carries its own row ID. The same
        /// array labels columns on export, so an exported file has the headers an import expects.
        /// </summary>
        private string[] ColumnNamesForImport = {"OA_DebitorCreditorID,Code,Name,Is person,Birth day,Clock number,City,Country,Address,Zip,SWIFT code,First person,Second person,Treasury code,Comment,Is foreigner,VAT type,Group,Sale price type,Income tax,Accumulated pension,Income tax rate,Register parent account", //Table 0
                                "OA_DebitorCreditorID,OA_DebitorCreditorBankAccountsID,Bank code,Account,Comment", //Table 1
                                "OA_DebitorCreditorID,OA_DebitorCreditorAddressesID,Address,City,Country,Zip,Comment", //Table 2
                                "OA_DebitorCreditorID,OA_DebitorCreditorPhonesID,Phone,Comment", //Table 3
                                "OA_DebitorCreditorID,OA_LegalIdentifiersID,Number,Date,Issued by,Comment", //Table 4
                                "OA_DebitorCreditorID,OA_EmploymentHistoryID,Employment start date,Employment end date,Comment"};  //Table 5
        /// <summary>
        /// Filter as XML, as the grid's filter dialog produces it; it is the form that is saved in
        /// settings and handed back to the grid.
        /// </summary>
        private string FilterXML = "";
        private string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML by GetWHERE_From_FilterXML; this is what ListFillData,
        /// ListRefresh and the export use, so the two must be updated together, as
        /// AfterConstructFilter does.
        /// </summary>
        private string Filter = "";
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        private OA_BusinessObject.DebitorCreditor MyDebitorCreditor = new OA_BusinessObject.DebitorCreditor();
        /// <summary>
        /// The list bound to the grid; RefreshGrid replaces the instance, and handlers that refetch
        /// hand the new instance back through the event argument's pDatatable.
        /// </summary>
        private System.Data.DataTable DataTable = new System.Data.DataTable();
        /// <summary>
        /// Translated VAT type names indexed by enum value plus one, so that slot 0 holds the name
        /// for value -1 and slot 3 the name for value 2; CellFormatting reads it the same way.
        /// </summary>
        private string[] VATTypes = new string[4];
        /// <summary>
        /// Comma-separated record IDs; on entry the rows to preselect in Load, after Choose the IDs
        /// of the selected rows.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// Set only by buttonOK_Click just before closing, so FormClosing can tell Choose apart
        /// from any other way of closing.
        /// </summary>
        bool OKClicked = false;
        #endregion " -------------------- module Attributes -------------------- "

        #region " -------------------- Constractors -------------------- "

        /// <summary>
        /// Three-argument constructor; because C# prefers an overload that needs no default
        /// arguments, a call with exactly these three arguments lands here rather than in the next
        /// constructor, leaving SelectedIDs, Filter and SORT_String empty and ShowChooseButton
        /// false.
        /// </summary>
        public FormDebitorCreditors(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // The flag picks which of the two connections is kept; only one of DBCeConnection and
            // DBConnection is assigned, the other stays null.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Has to run before Init, which changes visibility, sizes and positions of the
            // controls it creates.
            InitializeComponent();

            // A failure while loading is recorded in the database error list instead of escaping
            // the constructor, so the form is still created; Load shows such errors when
            // ErrorsCount is above zero.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        /// <summary>
        /// Full constructor used for selection: pSelectedIDs preselects rows, pFilter_String is
        /// taken as filter XML (Init converts it to WHERE text), a non-empty pSORT_String overrides
        /// the saved selection sort, and pShowChooseButton controls the Choose and Close buttons
        /// and the Enter key.
        /// </summary>
        public FormDebitorCreditors(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface,
                                    string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            InitializeComponent();

            // Shows the form in the taskbar when it has no owner at this point and hides it from
            // the taskbar otherwise.
            if (Owner == null) ShowInTaskbar = true;
            else ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }


        #endregion " -------------------- Constractors -------------------- "

        #region " ------------------------------ Methods ------------------------------ "

        /// <summary>
        /// Lays out the form for its show mode, turns on every grid feature, loads the filter and
        /// sort, fills DataTable through ListFillData, binds it to the grid, translates the form
        /// and builds the VAT type names; called once from a constructor.
        /// </summary>
        private void Init()
        {
            // As an MDI child the grid fills the window and the dialog buttons are hidden; the
            // toolstrips stay hidden here because SetDataSourse receives them and the host window
            // shows the commands.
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
                // In dialog mode the wait cursor is set application-wide and DoEvents lets it
                // appear before the load, which may take some time.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                MinimizeBox = false;
                // The three toolstrips are placed side by side from x = 0 by adding each one's
                // width to the previous location; AutoSize is turned off first so the widths from
                // the designer stay fixed while they are chained.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid starts just below the toolbar row and ends two pixels above the
                // buttons; with the designer sizes (toolbar height 25 at y = 0, Choose at y = 397
                // with height 24) that gives 397 - 0 - 25 - 2 = 370 pixels with buttons and 397 -
                // 25 + 24 - 2 = 394 pixels when the buttons are hidden and the grid takes their
                // space.
                dataTreeGridView1.Location = new Point(0, (toolStripAction.Location.Y + toolStripAction.Height));
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height) + buttonOK.Height - 2;
                }
                else dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
            }

            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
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
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.EnableAttach = true;
            // Makes the grid reload after a sort instead of only reordering the rows it already
            // holds, so the new SORT_String from AfterConstructSort takes effect on the query.
            dataTreeGridView1.ForceRefrerGridAfterSort = true;
            dataTreeGridView1.EnableGroup = true;

            // As an MDI child the filter and sort come from the settings saved by FormClosing
            // under "CurrentFilter"/"CurrentSort" and the key form name + "/" + DBName.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }
            else
            {
                // In dialog mode the caller's filter argument is the XML, and the sort falls back
                // to the setting saved under the "/Selection" key only when the caller gave none,
                // so a picker keeps a sort separate from the MDI list.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
            }

            // The fourth argument 0 and the last argument false are the list-mode call; on failure
            // the error is shown but binding still goes ahead with whatever DataTable holds.
            if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the table and hands the grid the view name, the settings key (form name), the
            // current filter XML and sort, and the toolstrips and Tools menu that it manages.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyDebitorCreditor.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Must run before the loop below, because it assigns LocRM, which TranslateString uses
            // for the VAT type names.
            TranslateMDIForm();

            // Fills slots 0 to 3 with enum values -1 to 2: for i = 0 the cast gives
            // (VATTypeENUM)(-1), whose name is translated and stored in VATTypes[0].
            for (int i = 0; i < 4; i++ )
                 {
                     VATTypes[i] = MyVELVETRO_Tools.TranslateString(((VATTypeENUM)(i-1)).ToString(), LocRM);
                }
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Displays any errors collected during the load, such as one from ListFillData.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        /// <summary>
        /// Reloads the list with the current Filter and SORT_String into a new DataTable instance;
        /// callers hand that instance back to the grid through the event argument.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;
            // A full garbage collection is forced only when the database setting EnableLaunchGCC
            // is the string "1", after the old table reference has been dropped.
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
            MyDebitorCreditor.ListRefresh(ref DataTable, Filter, SORT_String, false);

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        #endregion  ------------------------------ Methods ------------------------------ 

        #region " -------------------- TranslateMDIForm -------------------- "

        /// <summary>
        /// Translates the form's controls and keeps the resource manager that TranslateForm returns
        /// for later string translations; public because it is the VELVETRO.TranslateMDI member.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }

        #endregion " -------------------- TranslateMDIForm -------------------- "

        #region " -------------------- Sevents -------------------- "

        /// <summary>
        /// Restores the saved window options, shows any errors left by the constructor, then
        /// focuses the inner tree grid and selects the rows whose IDs are in SelectedIDs, matched
        /// on the business object's ID field.
        /// </summary>
        private void FormDebitorCreditors_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyDebitorCreditor.IDFieldName);
        }

        /// <summary>
        /// Writes the filter XML and sort back under the same keys Init reads for this show mode,
        /// saves the grid style and window options, then raises GetDebitorCreditorsID as the last
        /// step so subscribers see the final SelectedIDs and OKClicked.
        /// </summary>
        private void FormDebitorCreditors_FormClosing(object sender, FormClosingEventArgs e)
        {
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

            OnGetDebitorCreditorsID(new GetDebitorCreditorsIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Answers the grid's refresh request with a new query using the current filter and sort,
        /// and hands the new table back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Opens the editor that matches the record kind: pUpdateAction 0 adds, 1 edits the current
        /// row, and 2 returns at once. On OK the grid's source table is synchronized for that one
        /// ID and the cursor moves to it, keeping the column that was current before the dialog
        /// opened.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            if (pUpdateAction == 2)
            {
                return;
            }
            int parentCurrentColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int parentCurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            bool IsPerson = false;

            // For an edit, the ID and the "Is person" flag are read from the current row of
            // SourceDataTable; for an add there is no row yet, so the user first chooses
            // organization or person, and cancelling that choice ends the call.
            if (pUpdateAction > 0)
            {
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDebitorCreditor.IDFieldName].ToString());
                IsPerson = MyDORVOTRO_Tools.GetBooleanValue(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Is person"].ToString());
            }
            else
            {
                FormChooseOrganizationOrPerson MyForm = new FormChooseOrganizationOrPerson(MyDORVOTRO_Interface);
                if (MyForm.ShowDialog() == DialogResult.OK)
                {
                    IsPerson = MyForm.IsPerson;
                }
                else
                {
                    return;
                }
            }

            // Organizations and persons have separate editor dialogs; both branches then follow
            // the same steps.
            if (!IsPerson)
            {
                FormOrganizationsUpdate UpdateForm = new FormOrganizationsUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);

                if (UpdateForm.ShowDialog() == DialogResult.OK)
                {
                    ID = UpdateForm.ID;
                    // A new record has no row in the grid yet, so an empty row carrying only the
                    // new ID is appended first; ListSynchronizeOneRecord then fills it from the
                    // view by that ID, and for an edit it refreshes the existing row.
                    if (pUpdateAction == 0)
                    {
                        DataRow NewRow1 = dataTreeGridView1.SourceDataTable.NewRow();
                        NewRow1[MyDebitorCreditor.IDFieldName] = UpdateForm.ID;
                        dataTreeGridView1.SourceDataTable.Rows.Add(NewRow1);
                    }
                    MyDebitorCreditor.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyDebitorCreditor.ViewName, MyDebitorCreditor.IDFieldName, ID);
                    // The row's position is looked up again in the tree grid by ID, because
                    // sorting or grouping can place it at an index other than the one in
                    // SourceDataTable.
                    parentCurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyDebitorCreditor.IDFieldName, ID.ToString());
                    dataTreeGridView1.SetCursor(parentCurrentColumnIndex, parentCurrentRowIndex);
                    dataTreeGridView1.Focus();
                }
            }
            else
            {
                FormPersonUpdate UpdateForm = new FormPersonUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);

                if (UpdateForm.ShowDialog() == DialogResult.OK)
                {
                    ID = UpdateForm.ID;
                    if (pUpdateAction == 0)
                    {
                        DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                        NewRow[MyDebitorCreditor.IDFieldName] = UpdateForm.ID;
                        dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                    }
                    MyDebitorCreditor.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyDebitorCreditor.ViewName, MyDebitorCreditor.IDFieldName, ID);

                    parentCurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyDebitorCreditor.IDFieldName, ID.ToString());
                    dataTreeGridView1.SetCursor(parentCurrentColumnIndex, parentCurrentRowIndex);
                    dataTreeGridView1.Focus();
                }
            }
        }
        /// <summary>
        /// Joins the IDs of all selected rows with commas, in the order returned by
        /// GetSelectedRowIndexes; for rows with IDs 5 and 9 that gives "5,9" and SelectedID 9. With
        /// nothing selected the grid shows its required-value alarm and the form stays open;
        /// otherwise OKClicked is set before Close so FormClosing reports the choice.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRIndex = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRIndex != null && SelectedRIndex.Length > 0)
            {
                for (int i = 0; i < SelectedRIndex.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRIndex[i]][MyDebitorCreditor.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRIndex[i]][MyDebitorCreditor.IDFieldName].ToString());
                }
            }
            if (SelectedRIndex == null || SelectedRIndex.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Takes the filter XML built by the grid's filter dialog, converts it to WHERE text,
        /// requeries and hands the new table back to the grid; FormClosing later saves this XML.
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
        /// Cancels the grid's own inline insert and opens the editor dialogs through CallFormUpdate
        /// instead.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }

        /// <summary>
        /// Runs once per row being deleted; the progress display is started only on the call that
        /// marks the start, with the total number of rows. A failed delete finishes the progress,
        /// cancels the grid's delete and shows the error; AfterEndDelete finishes the progress
        /// after a completed run.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart == true)
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length);
            if (!MyDebitorCreditor.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyDebitorCreditor.IDFieldName].ToString()), ActiveDatabase))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            MyDORVOTRO_Interface.Progress();
        }
        
        /// <summary>
        /// Cancels the grid's inline editing so that changes always go through the organization or
        /// person editor.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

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
            // The same five arguments are used from the toolbar and the menu; once a file is
            // chosen in the grid's import dialog, ImporFormOKClick below does the actual work.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Reads the chosen file into a DataSet, writes each parent row to the database through
        /// ListImportData, then reloads the rows that were written and merges them into the grid.
        /// Import errors from reading the file and from writing records are shown by different
        /// calls, and the result window is opened without blocking so the user can keep working.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataSet ImportedResultsDataSet = new DataSet();
            VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
            // A local business object used only for this import; it shadows the form's field of
            // the same name for the rest of the method.
            OA_BusinessObject.DebitorCreditor MyDebitorCreditor = new OA_BusinessObject.DebitorCreditor();
            bool ImportResult = true;
            bool LINQImportResult = true;
            ImportResult = MyImportData.ImportDataSet(MyDORVOTRO_Interface, ref ImportedResultsDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName);
            if (ImportResult == true)
            {
                LINQImportResult = ListImportData(ActiveDatabase, ImportedResultsDataSet, e.InsertImportedRecords, MyDebitorCreditor);
            }
            Cursor.Current = Cursors.Default;

            if (!ImportResult)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
            }
            else
            {
                if (!LINQImportResult)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // Fetches the imported records by an IN list that ConcatenateIDs builds from table
                // 0, using the ID column written back by ListImportData and the OA_ImportSucceeded
                // column that it fills.
                DataTable ImportedDatatable = MyDebitorCreditor.GetDataTable(ActiveDatabase,0,
                                                            MyDebitorCreditor.IDFieldName +
                                                            " IN(" +
                                                MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataSet.Tables[0],
                                                                  MyDebitorCreditor.IDFieldName,
                                                                  "OA_ImportSucceeded",
                                                                  "0", ",") +
                                                            ")"
                                                            );

                // After the grid is synchronized, the result window gets the import DataSet with
                // its per-row status columns and the same column names, and is owned by the parent
                // form.
                if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedDatatable, ref dataTreeGridView1, MyDebitorCreditor.IDFieldName))
                {
                    VELVETRO.FormFormImportResult formFormImportResult = new VELVETRO.FormFormImportResult(ImportedResultsDataSet, MyDORVOTRO_Interface, dataTreeGridView1, MyDebitorCreditor.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
                    formFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    formFormImportResult.Show();
                    // Moves the cursor to the first imported record; when no record came back,
                    // Rows[0] throws and the catch leaves the cursor where it was.
                    try
                    {
                        dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyDebitorCreditor.IDFieldName, ImportedDatatable.Rows[0][MyDebitorCreditor.IDFieldName].ToString(), -1, true, false);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Main import procedure 
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords, OA_BusinessObject.DebitorCreditor ImportObject)
        {
            // Turns the translated column headers of the file back into the internal names of
            // ColumnNamesForImport, table by table; the DataSet must have at least six tables, in
            // the same order as that array.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, GetType().Namespace, ImportedDataSet.Tables[0]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface, GetType().Namespace, ImportedDataSet.Tables[1]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[2], MyDORVOTRO_Interface, GetType().Namespace, ImportedDataSet.Tables[2]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[3], MyDORVOTRO_Interface, GetType().Namespace, ImportedDataSet.Tables[3]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[4], MyDORVOTRO_Interface, GetType().Namespace, ImportedDataSet.Tables[4]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[5], MyDORVOTRO_Interface, GetType().Namespace, ImportedDataSet.Tables[5]);
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords, ImportObject)) return false;

            // An empty parent table counts as success and writes nothing.
            int RowCount = ImportedDataSet.Tables[0].Rows.Count;
            if (RowCount == 0) return true;

            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count);
            bool Result = true;
            int i = 0;

            // Per-row status columns read later by ConcatenateIDs and the import result window:
            // success flag, error code, error text and the resource DLL used to translate that
            // text.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            int ErrorIndex;
            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                // Each row starts as failed and is only marked as succeeded after all three steps
                // pass; the && chain stops at the first step that returns false, so Update is
                // never called for a row whose fields did not load.
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(i);
                i++;
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                    fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, true, InsertImportedRecords) &&
                    ImportObject.Update())
                {
                    // Writes the database ID back into the file's ID column, so the IN list built
                    // afterwards finds the records; for inserts this replaces the file's linking
                    // ID.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the last error logged is copied to the row, and the error list is then
                    // cleared so the next row's checks, which count errors, start from an empty
                    // list.
                    ErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();
            return Result;
        }

        /// <summary>
        /// Prepares the reused business object for one row: for an insert AddNew starts a new
        /// record, otherwise Get loads the existing record whose ID is in the row's ID column; a
        /// non-numeric ID is converted by GetIntValue before the lookup.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.DebitorCreditor ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase)) return false;
            }
            else if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase)) return false;
            return true;
        }

        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords, OA_BusinessObject.DebitorCreditor ImportObject)
        {
            return true;
        }

        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport, OA_BusinessObject.DebitorCreditor ImportObject)
        {
            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                return false;
            }
            return true;
        }
    
        /// <summary>
        /// Replaces the grid's own export: it cancels it, requeries with detail data (last argument
        /// true) so ListDataSet carries the parent table and the five child tables, and exports
        /// that DataSet with ColumnNamesForImport as headers. With ExportSelectedRecords the
        /// current filter is swapped for an IN list of the selected IDs.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, VELVETRO.BeforeStartExportArgs e)
        {
            e.Cancel = true;
            OA_BusinessObject.DebitorCreditor MyDebitorCreditor = new OA_BusinessObject.DebitorCreditor();
            string ExportFilterString = Filter;
            if (e.ExportSelectedRecords == true)
            {
                ExportFilterString = MyDebitorCreditor.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, MyDebitorCreditor.IDFieldName) + ")";
            }

            System.Data.DataTable DataTable = new System.Data.DataTable();
            if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref DataTable, 0, ExportFilterString, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            VELVETRO.ExportData MyVELVETRO_ExportData = new VELVETRO.ExportData();
            // With ExportVisibleColumns the parent table follows the column order and visibility
            // of the tree grid, and each child table follows the grid style saved for the matching
            // grid of the person editor; the ID and child row ID columns are named so they are
            // kept.
            if (e.ExportVisibleColumns == true)
            {
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyDebitorCreditor.ListDataSet.Tables[0], MyDebitorCreditor.IDFieldName, dataTreeGridView1.treeGridView1);
                string TMPGridStyleXML = dataTreeGridView1.GetGridStyleXML("FormPersonUpdate/BankAccounts", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] ColumnsByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(TMPGridStyleXML);
                string[] NotVisibleColum = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(TMPGridStyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyDebitorCreditor.ListDataSet.Tables[1], MyDebitorCreditor.IDFieldName + ",OA_DebitorCreditorBankAccountsID", null, ColumnsByDisplayIndex, NotVisibleColum);

                TMPGridStyleXML = dataTreeGridView1.GetGridStyleXML("FormPersonUpdate/Addresses", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                ColumnsByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(TMPGridStyleXML);
                NotVisibleColum = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(TMPGridStyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyDebitorCreditor.ListDataSet.Tables[2], MyDebitorCreditor.IDFieldName + ",OA_DebitorCreditorAddressesID", null, ColumnsByDisplayIndex, NotVisibleColum);

                TMPGridStyleXML = dataTreeGridView1.GetGridStyleXML("FormPersonUpdate/Phones", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                ColumnsByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(TMPGridStyleXML);
                NotVisibleColum = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(TMPGridStyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyDebitorCreditor.ListDataSet.Tables[3], MyDebitorCreditor.IDFieldName + ",OA_DebitorCreditorPhonesID", null, ColumnsByDisplayIndex, NotVisibleColum);

                TMPGridStyleXML = dataTreeGridView1.GetGridStyleXML("FormPersonUpdate/LegalIdentifiers", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                ColumnsByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(TMPGridStyleXML);
                NotVisibleColum = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(TMPGridStyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyDebitorCreditor.ListDataSet.Tables[4], MyDebitorCreditor.IDFieldName + ",OA_LegalIdentifiersID", null, ColumnsByDisplayIndex, NotVisibleColum);

                TMPGridStyleXML = dataTreeGridView1.GetGridStyleXML("FormPersonUpdate/EmploymentHistory", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                ColumnsByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(TMPGridStyleXML);
                NotVisibleColum = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(TMPGridStyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyDebitorCreditor.ListDataSet.Tables[5], MyDebitorCreditor.IDFieldName + ",OA_EmploymentHistoryID", null, ColumnsByDisplayIndex, NotVisibleColum);
            }

            if (!MyVELVETRO_ExportData.ExportDataSet(MyDORVOTRO_Interface, MyDebitorCreditor.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins, MyDebitorCreditor.IDFieldName, "", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

        }
        #endregion " -------------------- Sevents -------------------- "

        #region " -------------------- Form_KeyDown -------------------- "

        /// <summary>
        /// Escape and Enter are handled only in dialog modes and only while
        /// DetectFocusOnFormControll returns true; KeyPreview is on, so the form sees these keys
        /// before the grid. Enter acts like Choose only when that button is shown.
        /// </summary>
        private void FormDebitorCreditors_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
            if ((e.KeyCode == Keys.Escape) & (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true))
            {
                Close();
            }
            else if ((e.KeyCode == Keys.Return) & (ShowChooseButton == true) & (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true))
            {
                buttonOK_Click(null, null);
            }
        }

        #endregion " -------------------- Form_KeyDown -------------------- "

        /// <summary>
        /// Keeps the grid's new sort text for later queries and for FormClosing to save.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Only a newly created style is saved immediately; other style changes are saved by
        /// FormClosing through SaveGridStyle.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew) dataTreeGridView1.SaveGridStyle();
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Receives a value from the grid's additional button: "-1" asks for a full refresh,
        /// anything else is taken as a comma-separated list of record IDs to reload one by one.
        /// Grid work is marshalled onto the grid's thread with Invoke when InvokeRequired is true.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                {
                    this.dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        this.dataTreeGridView1.RefreshGrid();
                    });
                }
                return;
            }
            OA_BusinessObject.DebitorCreditor ForSyncronization = new OA_BusinessObject.DebitorCreditor();
            DataTable TMPDataTable = new DataTable();
            // Only tokens that parse as integers go into the IN list, each kept as written: "12,
            // 15,x" becomes "12, 15".
            string SafeReturnValue = string.Join(",", Array.FindAll(e.ReturnValue.Split(new char[] { ',' }), v => { int n; return int.TryParse(v.Trim(), out n); }));
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeReturnValue + ")", "", false);
            // ShowErrorMessage is assumed to return true when it showed errors, and the handler
            // then stops before touching the grid.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;
            string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0)
            {
                return;
            }

            if (this.dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    // Each returned ID is synchronized into the grid's source table from the rows
                    // just fetched, then the grid is repainted.
                    DataTable TMPSourceDataTable = dataTreeGridView1.SourceDataTable;
                    for (int t = 0; t < ReturnValues.Length; t++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[t]);

                    this.dataTreeGridView1.Refresh();
                });
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// Colours the Code cell by record kind and shows the translated VAT type name instead of
        /// its number. For a stored value of 1 the index check passes and the cell shows
        /// VATTypes[2]; values outside -1 to 2 keep their raw text. Any exception, for example when
        /// the row index has no match in SourceDataTable, is swallowed so painting goes on.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow row = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Code":
                        // Compared as text, so only a value whose string form is exactly "True"
                        // counts as a person.
                        if (row["Is person"].ToString() == "True")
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
                    case "VAT type":
                        int VATTypeIndex = MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString());
                        if ((VATTypeIndex >= -1) && (VATTypeIndex <= 2)) e.Value = VATTypes[VATTypeIndex + 1];
                        break;
                }
            }
            catch { }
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
        /// Puts the full records behind the selected rows on the clipboard: IDs are taken from the
        /// selected rows, the parent and child tables are requeried with detail data, and
        /// ListDataSet is stored under the format name "System.Data.DataSet", which
        /// PasteFromClipboard looks for.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable TMPDataTable = new DataTable();
            TMPDataTable = dataTreeGridView1.GetDataTableBySelectedRows();
            OA_BusinessObject.DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
            string ExportFilterString = Filter;
            ExportFilterString = MyDebitorCreditor.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(TMPDataTable, MyDebitorCreditor.IDFieldName) + ")";
            System.Data.DataTable DataTable = new System.Data.DataTable();
            if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref DataTable, 0, ExportFilterString, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            DataSet MyDataset = MyDebitorCreditor.ListDataSet;
            System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject("System.Data.DataSet", MyDataset));
        }

        /// <summary>
        /// Does nothing unless the clipboard holds data under "System.Data.DataSet"; an empty
        /// clipboard is replaced by an empty DataObject so the check simply fails.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject testDataObject = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();
            DataSet MyDataset;
            if (testDataObject.GetDataPresent("System.Data.DataSet"))
            {
                MyDataset = (DataSet)testDataObject.GetData("System.Data.DataSet");
            }
            else return;
            ListPasteData(ActiveDatabase, MyDataset);
        }

        /// <summary>
        /// Creates a new record for every parent row of the pasted DataSet, child rows included,
        /// and appends each saved record to the grid. Errors are kept per row: before each row the
        /// error list is moved into PasteErrors and cleared, because fillPropertiesFromImportRow
        /// fails whenever any error is present; at the end all collected errors are put back and
        /// shown together.
        /// </summary>
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            if (PastedDataSet.Tables.Count == 0) return;

            int RowCount = PastedDataSet.Tables[0].Rows.Count;
            if (RowCount == 0) return;

            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count);
            int i = 0;
            OA_BusinessObject.DebitorCreditor ImportObject = new OA_BusinessObject.DebitorCreditor();
            int parentCurrentColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            // The first pasted row will be appended at index Rows.Count; with 40 rows and three
            // pasted the new rows are 40 to 42, and the cursor goes to 40.
            int parentCurrentRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(i);
                i++;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Always inserts (second argument true), so pasted rows become new records even if
                // their IDs exist; passing false marks the call as a paste, while
                // InsertImportedRecords keeps its default of true, so child rows are added as new
                // rows too.
                if (DetectCodeAndParent(row, true, ImportObject) &&
                    fillPropertiesFromImportRow(row, PastedDataSet, ImportObject, false) &&
                    ImportObject.Update())
                {
                    // An empty row with the new ID is appended and then filled from the view, the
                    // same way CallFormUpdate adds a record.
                    DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow[ImportObject.IDFieldName] = ImportObject.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                    ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
                }
            }
            dataTreeGridView1.SetCurrentCell(parentCurrentColumnIndex, parentCurrentRowIndex);
            MyDORVOTRO_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Copies one parent row onto the business object, setting only the properties whose column
        /// is present in table 0, then loads the matching child rows. It returns false if the ID
        /// cell is empty, if the VAT type is not a defined enum value, or if any error is in the
        /// database error list when it ends, so callers have to clear that list between rows.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, OA_BusinessObject.DebitorCreditor ImportObject, bool IsImport = true, bool InsertImportedRecords = true)
        {
            // The ID is required even when inserting, because it is the key that links this row to
            // its rows in tables 1 to 5.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Code"))
            {
                ImportObject.Code = row["Code"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Name"))
            {
                ImportObject.Name = row["Name"].ToString();
            }
            bool ImputBool;
            // "True"/"False" in any letter case are parsed; a blank cell means false; any other
            // text also sets false but logs an error, which makes the final error check fail the
            // row.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Is person"))
            {
                if (bool.TryParse(row["Is person"].ToString(), out ImputBool))
                {
                    ImportObject.IsPerson = ImputBool;
                }
                else if (string.IsNullOrWhiteSpace(row["Is person"].ToString()))
                {
                    ImportObject.IsPerson = false;
                }
                else
                {
                    ImportObject.IsPerson = false;
                    ActiveDatabase.ErrorAdd(0, "", "Is person" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Is foreigner"))
            {
                if (bool.TryParse(row["Is foreigner"].ToString(), out ImputBool))
                {
                    ImportObject.IsForeigner = ImputBool;
                }
                else if (string.IsNullOrWhiteSpace(row["Is foreigner"].ToString()))
                {
                    ImportObject.IsForeigner = false;
                }
                else
                {
                    ImportObject.IsForeigner = false;
                    ActiveDatabase.ErrorAdd(0, "", "Is foreigner" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                }
            }
            DateTime ImportedDateTime;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Birth day"))
            {
                // A blank cell clears the birth date by marking it null; a date that does not
                // parse logs an error, so the row fails at the final check.
                if (!string.IsNullOrWhiteSpace(row["Birth day"].ToString()))
                    if (DateTime.TryParse(row["Birth day"].ToString(), out ImportedDateTime))
                    {
                        ImportObject.BirthDay = ImportedDateTime;
                        ImportObject.IsBirthDayNull = false;
                    }
                    else
                    {
                        ImportObject.IsBirthDayNull = false;
                        ActiveDatabase.ErrorAdd(0, "", "Birth day" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                    }
                else
                {
                    ImportObject.IsBirthDayNull = true;
                }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Clock number"))
            {
                ImportObject.ClockNumber = row["Clock number"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Accumulated pension"))
                ImportObject.AccumulatedPension = MyDORVOTRO_Tools.GetBooleanValue(row["Accumulated pension"].ToString());
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Income tax"))
                ImportObject.IncomeTax = MyDORVOTRO_Tools.GetBooleanValue(row["Income tax"].ToString());
            // The 8 passed to GetDoubleValue goes with the tax rate value; its meaning is defined
            // in DORVOTRO_Tools.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Income tax rate"))
                ImportObject.IncomeTaxRate = MyDORVOTRO_Tools.GetDoubleValue(row["Income tax rate"].ToString(), 8);
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Register parent account"))
                ImportObject.RegisterParentAccount = MyDORVOTRO_Tools.GetStringValue(row["Register parent account"].ToString());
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
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "SWIFT code"))
                ImportObject.SWIFT_Code = row["SWIFT code"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "First person"))
                ImportObject.FirstPerson = row["First person"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Second person"))
                ImportObject.SecondPerson = row["Second person"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Treasury code"))
                ImportObject.TreasuryCode = row["Treasury code"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
                ImportObject.Comment = row["Comment"].ToString();
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "VAT type"))
                {
                    // The file value is converted with GetIntValue and must be a defined
                    // VATTypeENUM value; the message lists -1, 0, 1 and 2 as the allowed values,
                    // the same range that CellFormatting translates.
                    if (!Enum.IsDefined(typeof(VATTypeENUM), MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString())))
                    {
                        ActiveDatabase.ErrorAdd(-1, "", "<T>Invalid</T> <T>VAT type</T> [" + row["VAT type"].ToString() + "].\n" +
                            "<T>Available</T> <T>Value</T> [-1,0,1,2].",
                            "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow");
                        return false;
                    }
                    else
                    ImportObject.VATType = (VATTypeENUM)MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString());
                }

            DataRow[] SubTableRow;
            // Child rows are found by the file's own OA_DebitorCreditorID value, compared as text:
            // for a parent row with ID 17 the filter is [OA_DebitorCreditorID]= '17' on each of
            // tables 1 to 5; ImportDataTable then applies them to the matching view, either adding
            // them or updating by child ID according to InsertImportedRecords.
            SubTableRow = ImportedDataSet.Tables[1].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
            MyDORVOTRO_Tools.ImportDataTable(SubTableRow, ImportObject.DebitorCreditorBankAccountsView, "OA_DebitorCreditorBankAccountsID", InsertImportedRecords, "Bank code,Account,Comment");
            SubTableRow = ImportedDataSet.Tables[2].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
            MyDORVOTRO_Tools.ImportDataTable(SubTableRow, ImportObject.DebitorCreditorAddressesView, "OA_DebitorCreditorAddressesID", InsertImportedRecords, "Address,City,Country,Zip,Comment");
            SubTableRow = ImportedDataSet.Tables[3].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
            MyDORVOTRO_Tools.ImportDataTable(SubTableRow, ImportObject.DebitorCreditorPhonesView, "OA_DebitorCreditorPhonesID", InsertImportedRecords, "Phone,Comment");
            SubTableRow = ImportedDataSet.Tables[4].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
            MyDORVOTRO_Tools.ImportDataTable(SubTableRow, ImportObject.DebitorCreditorLegalIdentifiersView, "OA_LegalIdentifiersID", InsertImportedRecords, "Number,Date,Issued by,Comment");
            SubTableRow = ImportedDataSet.Tables[5].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
            MyDORVOTRO_Tools.ImportDataTable(SubTableRow, ImportObject.DebitorCreditorEmploymentHistoryView, "OA_EmploymentHistoryID", InsertImportedRecords, "Employment start date,Employment end date,Comment");

            // Catches errors logged by the checks above and by the child-table imports, and also
            // any error left in the list by earlier work.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }

        private void CheckIDinRelatedTable(DataSet ImportedDataSet, string IDFieldName, string TableName, DataRow row, int TableIndex)
        {
            if (ImportedDataSet.Tables[0].Rows.Count == 1)
            {
                DataRow[] SelectRows = ImportedDataSet.Tables[TableIndex].Select(IDFieldName + "='" + row[IDFieldName].ToString() + "'"); 
                if ((SelectRows.Length == 0) && (ImportedDataSet.Tables[TableIndex].Rows.Count != 0))
                {
                    ActiveDatabase.ErrorAdd(51195, "", "[" + IDFieldName + "]=" + row[IDFieldName].ToString() + ". <T>cann't found in table</T>: <T>" + TableName + "</T>" +
                        " [Table" + TableIndex + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning, System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ImportedDataSet.Tables[0].Rows.IndexOf(row));
                    row["OA_ImportErrorDescriprion"] = row["OA_ImportErrorDescriprion"] + (row["OA_ImportErrorDescriprion"].ToString() == "" ? "" : "\n")
                                    + ActiveDatabase.ErrorComment(ImportedDataSet.Tables[0].Rows.IndexOf(row));
                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                }
            }
        }

        /// <summary>
        /// Copy and paste started from the grid's own commands use the same clipboard routines as
        /// the toolbar and menu.
        /// </summary>
        private void dataTreeGridView1_BeforePaste(object sender, VELVETRO.BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, VELVETRO.BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Ends the progress display opened in BeforeStartDelete after the grid has finished a
        /// delete run.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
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
        /// Opens the binary documents dialog for the current record and, once it closes, reloads
        /// that row so the grid shows current values; nothing happens when no row is current.
        /// </summary>
        private void ShowAttach()
        {
            int ID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1) return;
            ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyDebitorCreditor.IDFieldName].ToString());
            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, 0, 0, ID);
            MyFormBinaryDocuments.ShowDialog();
            MyDebitorCreditor.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyDebitorCreditor.ViewName, MyDebitorCreditor.IDFieldName, ID);
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, VELVETRO.BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Cancels the grid's own log window and opens the record log for the current record's ID,
        /// or for 0 when no row is given; the window is modeless and its restore request is routed
        /// to EventMaintRestoreLog.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, VELVETRO.BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int RecordIndex = 0;
            if (e.RowIndex >= 0) RecordIndex = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_DebitorCreditorID"].ToString());
            VELVETRO.FormRecordLog MyFormRecordLog = new VELVETRO.FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_DebitorCreditor", RecordIndex, true, "");
            MyFormRecordLog.BeforeFormRestoreLog += new VELVETRO.BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
        }

        /// <summary>
        /// Restores the chosen log entries through JaldaDorTools, which reports each restored
        /// record to GetRestoredRecord through AfterRestoreLog.
        /// </summary>
        private void EventMaintRestoreLog(Object selder, VELVETRO.BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
            MyJaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "");
        }

        /// <summary>
        /// Appends a row for the restored ID and fills it from the view, the same way an added
        /// record is shown, then updates the grid statistics and moves the cursor to that row in
        /// the current column.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            int parentCurrentColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
            NewRow[MyDebitorCreditor.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
            MyDebitorCreditor.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyDebitorCreditor.ViewName, MyDebitorCreditor.IDFieldName, e.IDValue);
            int parentCurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyDebitorCreditor.IDFieldName, e.IDValue.ToString());
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(parentCurrentColumnIndex, parentCurrentRowIndex);
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Releases the table, the helper objects, the business object and the grid once the form
        /// is closed, after FormClosing has already saved settings and style; a garbage collection
        /// follows only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormDebitorCreditors_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyDebitorCreditor.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }


        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }
    }
}
