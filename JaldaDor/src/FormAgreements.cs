using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    /// <summary>
    /// Signature of the GetAgreementID event that the form raises while it closes.
    /// </summary>
    public delegate void GetAgreementIDEventHandler(object selder, GetAgreementIDEventArgs e);
    /// <summary>
    /// Carries the selection result: the comma-joined IDs and whether the Choose button confirmed
    /// them.
    /// </summary>
    public class GetAgreementIDEventArgs : EventArgs
    {
        /// <summary>
        /// Comma-separated ID list copied from SelectedIDs at closing time, for example "5,9", or
        /// whatever the caller passed in if Choose was never used.
        /// </summary>
        public readonly String IDValue;
        /// <summary>
        /// True only when buttonOK_Click found at least one selected row before closing.
        /// </summary>
        public readonly Boolean OKClicked;

        public GetAgreementIDEventArgs(string pIDValue, Boolean pOKClicked)
		{
            IDValue = pIDValue;
			OKClicked = pOKClicked;
		}
    }

    public partial class FormAgreements : Form, TranslateMDI
    {
        /// <summary>
        /// Column list taken from ClassAgreementsImport in Init and passed to ExportDataSet, so
        /// exported files use the same columns the importer expects.
        /// </summary>
        private string[] ColumnNamesForImport;

        /// <summary>
        /// Backing delegate for the explicit add/remove accessors below; OnGetAgreementID invokes
        /// it directly.
        /// </summary>
        private GetAgreementIDEventHandler GetAgreementIDHandler;
        public event GetAgreementIDEventHandler GetAgreementID
        {
            add
            {
                GetAgreementIDHandler += value;
            }
            remove
            {
                GetAgreementIDHandler -= value;
            }
        }

        /// <summary>
        /// Raises GetAgreementID; the null check lets the form close normally when nobody
        /// subscribed.
        /// </summary>
        protected virtual void OnGetAgreementID(GetAgreementIDEventArgs e)
        {
            if (GetAgreementIDHandler != null)
            {
                GetAgreementIDHandler(this, e);
            }
        }

        /// <summary>
        /// Stays false unless buttonOK_Click completes, so closing with Close, Escape or the window
        /// frame reports OKClicked false.
        /// </summary>
        private Boolean OKClicked;
        /// <summary>
        /// Passed to SetDataSourse together with the toolbars and the Tools menu.
        /// </summary>
        String TaskMenuGUID = "A57E77E8-23E0-4DE5-8D91-1170A749BA04";
        /// <summary>
        /// Part of every settings key, so saved filters and sorts are kept per database.
        /// </summary>
        String DBName;

        /// <summary>
        /// Filter in the XML form produced by the grid's filter dialog; it is saved on close and
        /// handed to the grid.
        /// </summary>
        String FilterXML = "";
        /// <summary>
        /// ORDER text used by every reload; set from settings, the constructor or
        /// AfterConstructSort.
        /// </summary>
        String SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML through GetWHERE_From_FilterXML; this, not the XML, is
        /// what ListFillData and ListRefresh receive.
        /// </summary>
        String Filter = "";
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private Tools MyJaldaDorTools = new Tools();
        private Agreement MyAgreement = new Agreement();
        private DPCC TMP_DPCC = new DPCC();
        private ClassAgreementsImport MyClassAgreementsImport = new ClassAgreementsImport();
        private JaldaDorTools MyAccountingTools = new JaldaDorTools();
        private DataBase ActiveDatabase;
        /// <summary>
        /// The grid's row source; RefreshGrid nulls and refills it, and the refresh and filter
        /// handlers return it to the grid through e.pDatatable.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// Set by TranslateMDIForm; BeforeDelete uses its BaseName when reporting a failed delete.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// Filled in Init from OA_TransactionTypes and released in FormClosed.
        /// </summary>
        DataTable TransactionTypesDT = new DataTable();
        /// <summary>
        /// Selection mode only: false hides Choose and Close and makes Enter do nothing.
        /// </summary>
        private Boolean ShowChooseButton;
        private Boolean isDBCompactEdition = false;

        DORVOTRO_Interface MyDORVOTRO_Interface;
        OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// On entry the IDs to preselect (used in Load); after Choose, the comma-joined IDs of the
        /// selected rows.
        /// </summary>
        public String SelectedIDs = "";
        /// <summary>
        /// Receives the ID of the last selected row in buttonOK_Click.
        /// </summary>
        public int SelectedID;


        /// <summary>
        /// Конструктор для MDI
        /// </summary>
        public FormAgreements(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // Settings that Init reads are stored first, because Init runs at the end of this
            // constructor.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // Must come before Init, which resizes and moves the designer controls.
            InitializeComponent();
            this.ShowInTaskbar = false;
            // Init failures are logged with ErrorAdd instead of thrown, so the form is still
            // created and can be shown with whatever it loaded.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Конструктор для выбора значений
        /// </summary>
        public FormAgreements(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, String pSelectedIDs = "", String pFilter_String = "", String pSORT_String = "", Boolean pShowChooseButton = true)
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            // Preselected IDs, filter and sort come from the caller; the filter text is later
            // treated as filter XML (see Init).
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            this.ShowInTaskbar = false;
            // ShowInTaskbar follows whether an owner is set at this point: no owner means the
            // window appears in the taskbar.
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
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        private void Init()
        {
            //**********************************************
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode keeps the toolbars hidden and drops Choose/Close, so the grid is
                // lengthened by one button height to fill the gap.
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Height += (buttonOK.Height);
            }
            else
            {
                // DoEvents lets the wait cursor appear before the slow data load that follows.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;
                // The three toolbars are laid side by side at the top with their designer widths:
                // with Action 179 px wide, Tools starts at X=179 and, 322 px wide, pushes
                // Miscellaneous to X=501; the grid starts below the Action strip.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                //******************************************
                if (this.ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without the choose buttons the grid reaches the bottom of where they were:
                    // with designer values 389 - 0 - 25 + 24 - 2 = 386 px tall, versus 389 - 25 -
                    // 2 = 362 px when the buttons stay.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2);
                }
                else
                {
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2);
                }
            }
            //*******************************************************

            // Устанавливаю права для UC контролов
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableDuplicate = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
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

            // Makes the grid reload its data after a sort; this form serves reloads through
            // BeforeRefreshGrid.
            dataTreeGridView1.ForceRefrerGridAfterSort = true;

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;

            // MDI mode restores both filter and sort saved under Name/DBName; selection mode uses
            // the caller's filter and a separate Name/SelectionDBName sort key, so the two modes
            // never overwrite each other's sort.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                // The last argument and the empty default come from the settings store call; an
                // empty FilterXML yields whatever WHERE text GetWHERE_From_FilterXML makes of it.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // In selection mode the pFilter_String argument is taken as filter XML and
                // converted, so callers must pass XML, not a WHERE clause.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // A sort passed by the caller wins; the saved selection-mode sort is used only
                // when none was given.
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }

//-------------------------------------------------------------------
            if (MyAgreement.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, false) == false)
            {
                // A failed load is reported but Init goes on and binds whatever DataTable holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            ColumnNamesForImport = MyClassAgreementsImport.ColumnNamesForImport;

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;

            // The namespace tells the grid which translations to use for its own texts.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // The grid receives the data, view name, form name, filter, sort, the Tools and
            // Miscellaneous toolbars and the Tools menu, so it can drive those items itself.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyAgreement.ViewName, this.Name, MyDORVOTRO_Interface,
                                            FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // дополнительные таблицы
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]", TransactionTypesDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

            //  Перевести контролы
            TranslateMDIForm();

            //*******************************************
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Resets whichever wait cursor the first branch of Init switched on; the final
                // ShowErrorMessage then reports anything logged during loading.
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            //****************************************
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Заполнение и обновление данных
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is dropped before the reload, and GC.Collect runs only when the
            // database setting EnableLaunchGCC is "1".
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            // Reloads by ref with the current Filter and SORT_String; callers then hand DataTable
            // back to the grid.
            MyAgreement.ListRefresh(ref DataTable, Filter, SORT_String, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Перевод формы
        /// </summary>
        public void TranslateMDIForm()
        {
            // Translates the form's controls and keeps the returned ResourceManager in LocRM.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }

        /// <summary>
        /// Restores window options saved by SaveFormOptionsInToUI in FormClosing, reports pending
        /// errors, then focuses the inner tree grid.
        /// </summary>
        private void FormAgreements_Load(object sender, EventArgs e)
        {
            //*****************************
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            //*******************************
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            //*************************************
            dataTreeGridView1.treeGridView1.Select();
            // Preselects rows whose ID field matches the IDs in SelectedIDs; in MDI mode
            // SelectedIDs is empty.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyAgreement.IDFieldName);
        }

        /// <summary>
        /// Runs on every close. MDI mode saves both filter XML and sort, and selection mode saves
        /// only the sort, under the same keys Init reads.
        /// </summary>
        private void FormAgreements_FormClosing(object sender, FormClosingEventArgs e)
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
            // Style and options are saved here because FormClosed later disposes the grid; the
            // GetAgreementID event is raised last, after all saving.
            dataTreeGridView1.SaveGridStyle();
            //**************
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            //**************
            OnGetAgreementID(new GetAgreementIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Non-empty lists first get an informational message, then the data is reloaded and
        /// returned through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            if (dataTreeGridView1.SourceDataTable.Rows.Count != 0)
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attantion!", "After updating the screen those records that do not correspond to the diazon and filtering conditions may disappear from the screen (and not from the database)!", "VELVETRO", "AfterRefreshMayDisappearRecords", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Builds SelectedIDs from the selected rows' ID field: rows with IDs 5 and 9 give "5,9",
        /// and SelectedID ends as 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            //********************************
            SelectedIDs = "";
            // SelectedIDs was just cleared, so a click with nothing selected leaves it empty while
            // the form stays open.
            int[] RowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (RowIndexes != null)
                if (RowIndexes.Length > 0)
                {
                    for (int i = 0; i < RowIndexes.Length; i++)
                    {
                        if (SelectedIDs != "")
                        {
                            SelectedIDs += ",";
                        }
                        SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyAgreement.IDFieldName];
                        //**** Для UK совместимости ****
                        SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowIndexes[i]][MyAgreement.IDFieldName].ToString());
                        //***************************
                    }
                }
            // No selection (null or empty array) raises the grid's alarm and keeps the form open
            // without setting OKClicked.
            if (RowIndexes == null)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            else if (RowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // OKClicked must be set before Close so that FormClosing reports it in GetAgreementID.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens FormAgreementsUpdate without blocking; callers pass 0 for insert (and duplicate)
        /// and 1 for update, and action 2 returns at once.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, Boolean AddChild, Boolean Duplicate)
        {
            if (pUpdateAction == 2) return;
            int ColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int tmpID = 0;
            // Update and duplicate need the current row's ID; with no current row (-1) nothing
            // opens, and a non-numeric ID makes Int32.Parse throw.
            if ((pUpdateAction > 0) || (Duplicate == true))
            {
                if (dataTreeGridView1.CurrentRowIndex == -1) return;
                tmpID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyAgreement.IDFieldName].ToString());
            }

            //Получение ID для Update или Duplicate
            FormAgreementsUpdate MyAgreementsUpdate = new FormAgreementsUpdate(pUpdateAction, tmpID, ActiveDatabase, MyDORVOTRO_Interface, null, 0, false, "");
            // The result comes back later through GetTransactionUpdateID, because the form is
            // shown modeless with this form as owner.
            MyAgreementsUpdate.GetAgreementsUpdateID += new GetAgreementsUpdateIDEventHandler(GetTransactionUpdateID);
            MyAgreementsUpdate.Owner = this;
            MyAgreementsUpdate.Show();
        }

        /// <summary>
        /// Only a confirmed edit touches the grid; a cancelled one changes nothing.
        /// </summary>
        private void GetTransactionUpdateID(object selder, GetAgreementsUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                RefreshTransactionRecords(e.UpdateAction, e.IDValue);
            }
        }

		/// <summary>
		/// For insert (action 0) a placeholder row with just the new ID is appended, and
		/// ListSynchronizeOneRecord then fills it from the view; for other actions the existing row
		/// with that ID is re-read.
		/// </summary>
		private void RefreshTransactionRecords(int e_UpdateAction, String e_IDValue)
		{
            int ColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            //*************************************
            if (e_UpdateAction == 0)
            {
                DataRow newRow = dataTreeGridView1.SourceDataTable.NewRow();
                newRow[MyAgreement.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e_IDValue);
                dataTreeGridView1.SourceDataTable.Rows.Add(newRow);
            }
            //******************************************
            MyAgreement.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyAgreement.ViewName, MyAgreement.IDFieldName, MyDORVOTRO_Tools.GetIntValue(e_IDValue));
            //*******************************************
            int RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyAgreement.IDFieldName, e_IDValue, 0, false, false);
            // The row is searched in the displayed tree grid, not in the table, so the cursor
            // lands on the record's visible position in the column that was current before.
            dataTreeGridView1.SetCursor(ColumnIndex, RowIndex);
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.Focus();
		}

        /// <summary>
        /// Keeps the new XML for saving, converts it to WHERE text, reloads and returns the table
        /// to the grid.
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
        /// Menu items and toolbar buttons below call the same grid methods, so each action behaves
        /// the same from either.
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

        /// <summary>
        /// Cancels the grid's own insert; e.Duplicate decides whether CallFormUpdate sends the
        /// current row's ID.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Cancels the grid's delete and asks for confirmation, with No as the default button.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            e.Cancel = true;
            if (MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Delete transaction</T>\n\n<T>Are you sure?</T>", MyDORVOTRO_Interface, "JaldaDor"), MyVELVETRO_Tools.TranslateString("Delete transaction", MyDORVOTRO_Interface, "JaldaDor"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
                // Runs from the last marked row down, because each delete removes its row from
                // SourceDataTable and shifts later indexes; lower indexes still waiting keep their
                // positions as long as RowsForDelete is ascending.
                for (int i = e.RowsForDelete.Length - 1; i >= 0; i--)
				{
                    Int32 OA_AgreementsIDValue = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[i]][MyAgreement.IDFieldName].ToString());
                    MyDORVOTRO_Interface.Progress(i);

					// The first failed delete is reported and stops the loop; rows already deleted
					// stay deleted.
					if (MyAgreement.Delete(OA_AgreementsIDValue, ActiveDatabase, true)==false)			
					{
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                        break;
					}
                    deleteTransactionFromList(OA_AgreementsIDValue);
				}
                MyDORVOTRO_Interface.ProgressFinish();
                dataTreeGridView1.RefreshStatistics();
            }
        }

        /// <summary>
        /// Removes every table row with this OA_AgreementsID; AcceptChanges drops them from the
        /// table at once, which is what shifts the indexes the delete loop relies on.
        /// </summary>
        void deleteTransactionFromList(int OA_AgreementsID)
        {
            DataRow[] DataRows = dataTreeGridView1.SourceDataTable.Select("OA_AgreementsID='" + OA_AgreementsID.ToString() + "'");
            foreach (DataRow tmp in DataRows)
            {
                tmp.Delete();
            }
            dataTreeGridView1.SourceDataTable.AcceptChanges();
        }

        /// <summary>
        /// Cancels the grid's in-place edit and opens the update form on the current row instead.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Uses a fresh importer for each import; when ImportData fails, nothing in the grid
        /// changes.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            ClassAgreementsImport MyClassAgreementsImport = new ClassAgreementsImport();
            if (MyClassAgreementsImport.ImportData(ActiveDatabase, MyDORVOTRO_Interface, e.ImportType, e.ImportFilePathAndName, e.InsertImportedRecords, Assembly.GetExecutingAssembly().FullName, "") == false)
            {
                MyClassAgreementsImport.DataTableForImport = null;
                return;
            }

            // The result form is modeless and owned by the parent form; the grid merge below runs
            // at once.
            FormFormImportResult MyFormFormImportResult = new FormFormImportResult(MyClassAgreementsImport.DataTableForImport, MyDORVOTRO_Interface, dataTreeGridView1, MyAgreement.IDFieldName, true, MyClassAgreementsImport.ColumnNamesForImport, "");
            MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormFormImportResult.Show();

            //*************************** 
            int CurrentColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            // Remembers the current row count, so after appending, the cursor lands on the first
            // new row: with 40 rows and 3 new records, row index 40.
            int CurrentRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            DataTable tmpSourceDataTable = new DataTable();
            String tmpFilter;
            Int32 w;
            Int32 Row;
            DataRow addRow;
            Int32 Row1;
            //*************************** 
            w = 0;
            // Each imported ID is reloaded from the view, and the ID text is run through
            // GetIntValue before it goes into the filter.
            foreach (DataRow tmpRow in MyClassAgreementsImport.DataTableForImport.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(w);
                w++;

                //***************************
                tmpFilter = "[ViewOA_Agreements].[OA_AgreementsID]=" + MyDORVOTRO_Tools.GetIntValue(tmpRow["OA_AgreementsID"].ToString()).ToString();
                // A failed lookup skips that record and moves on to the next.
                if (MyAgreement.ListFillData(ActiveDatabase, ref tmpSourceDataTable, 0, tmpFilter, SORT_String, false) == false)
                {
                    continue;
                }
                for (Row = 0; Row < tmpSourceDataTable.Rows.Count; Row++)
                {
                    //*******************************
                    if (e.InsertImportedRecords == true)
                    {
                        // Insert mode appends only records not yet in the grid; update mode
                        // overwrites rows already shown and ignores records not in the grid.
                        Row1 = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridView1.SourceDataTable, "OA_AgreementsID", tmpSourceDataTable.Rows[Row]["OA_AgreementsID"].ToString(), 0, false);
                        if (Row1 == -1)
                        {
                            addRow = dataTreeGridView1.SourceDataTable.NewRow();
                            MyDORVOTRO_Tools.CopyDataTableRow(tmpSourceDataTable, Row, addRow);
                            dataTreeGridView1.SourceDataTable.Rows.Add(addRow);
                        }
                    }
                    else
                    {
                        Row1 = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridView1.SourceDataTable, "OA_AgreementsID", tmpSourceDataTable.Rows[Row]["OA_AgreementsID"].ToString(), 0, false);
                        if (Row1 != -1)
                        {
                            MyDORVOTRO_Tools.CopyDataTableRow(ref tmpSourceDataTable, Row, dataTreeGridView1.SourceDataTable, Row1);
                        }
                    }
                }
            }
            dataTreeGridView1.Refresh();

            //*****************************************
            dataTreeGridView1.RefreshStatistics();

            // The ShowErrorMessage call after the merge reports any errors logged during it.
            dataTreeGridView1.SetCurrentCell(CurrentColumnIndex, CurrentRowIndex);
            MyDORVOTRO_Interface.ProgressFinish();
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Cancels the grid's export and reloads fresh data with a separate Agreement object, so
        /// the export does not use the grid's table.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;
            //*******************************
            Agreement MyAgreement = new Agreement();
            // By default the current Filter applies; with selected-records-only export it becomes
            // an IN list built from e.DataTableForExport.
            DataTable BO_DataTable = new DataTable();
            String BO_Filter = Filter;
            if (e.ExportSelectedRecords == true)
            {
                BO_Filter = MyAgreement.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, MyAgreement.IDFieldName, true) + ")";
            }
            if (MyAgreement.ListFillData(ActiveDatabase, ref BO_DataTable, 0, BO_Filter, SORT_String, true) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            ExportData MyExportData = new ExportData();
            if (e.ExportVisibleColumns == true)
            {
                // Visible-columns export shapes the header table like the grid; the second table
                // in the set is shaped by the saved style key FormAgreementsUpdate/Entries/MDI.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyAgreement.ListDataSet.Tables[0], MyAgreement.IDFieldName, dataTreeGridView1.treeGridView1, null, null);

                String BO_GridStyleXML = dataTreeGridView1.GetGridStyleXML("FormAgreementsUpdate/Entries/MDI", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                String[] BO_ColumnsByDisplayIndex = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(BO_GridStyleXML);
                String[] BO_NotVisibleColumn = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(BO_GridStyleXML);

                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyAgreement.ListDataSet.Tables[1], MyAgreement.IDFieldName + ",OA_EntriesID", null, BO_ColumnsByDisplayIndex, BO_NotVisibleColumn);
            }

            if (MyExportData.ExportDataSet(MyDORVOTRO_Interface, MyAgreement.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, e.AdddRelationHyperlins, e.AdddRelationHyperlins, MyAgreement.IDFieldName, "", this.GetType().Namespace) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys first; MDI mode ignores them.
        /// </summary>
        private void FormAgreements_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            // Escape closes only when DetectFocusOnFormControll approves the focused control.
            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
                {
                    this.Close();
                }
            }

            // Enter acts like Choose only when the choose button is shown and the same focus check
            // passes.
            if (e.KeyCode == Keys.Return)
            {
                if (ShowChooseButton == true)
                {
                    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
                    {
                        buttonOK_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the new sort for the next reload; FormClosing saves it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Status 2 gets the commitment background; status 3 or higher also gets gray text.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // The grid row index is used directly as an index into SourceDataTable; any
                // exception, such as a missing status column, leaves the default style.
                DataRow SourceDataRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                if (MyDORVOTRO_Tools.GetIntValue(SourceDataRow["OA_StatusID"].ToString()) == 2)
                {
                    e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorCommitment;
                }
                if (MyDORVOTRO_Tools.GetIntValue(SourceDataRow["OA_StatusID"].ToString()) >= 3)
                {
                    e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorCommitment;
                    e.CellStyle.ForeColor = System.Drawing.Color.Gray;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only a newly created style is saved right away.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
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

        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
        }

        /// <summary>
        /// A return value of "-1" requests a full reload, marshalled with Invoke onto the grid's
        /// thread.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(() => dataTreeGridView1.RefreshGrid()));
                }
                return;
            }

            Agreement ForSyncronization = new Agreement();
            DataTable TMPDataTable = new DataTable();
            // Each comma-separated part is converted through GetIntValue before it goes into the
            // IN list: " 12, 7" gives "12,7".
            String SafeIDs = String.Join(",", Array.ConvertAll(e.ReturnValue.Split(','), v => MyDORVOTRO_Tools.GetIntValue(v.Trim()).ToString()));
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")", "", false);
            // When ShowErrorMessage reports an error, the grid is left unchanged.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true) == true)
            {
                return;
            }
            String[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }

            if (dataTreeGridView1.InvokeRequired)
            {
                // Each returned ID is merged from TMPDataTable into the grid's table on the grid's
                // thread, and the grid is redrawn afterwards.
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable CurrentSourceDataTable = dataTreeGridView1.SourceDataTable;
                    for (int d = 0; d < ReturnValues.Length; d++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref CurrentSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[d]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        /// <summary>
        /// Clicking the main part of the split button opens its drop-down.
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
        /// Takes the IDs of the selected rows and reloads the full records (last argument true)
        /// into ListDataSet.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable BO_DataTable = new DataTable();
            BO_DataTable = dataTreeGridView1.GetDataTableBySelectedRows();
            Agreement MyAgreements = new Agreement();
            //*...................................
            String BO_Filter = Filter;
            BO_Filter = MyAgreements.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(BO_DataTable, MyAgreements.IDFieldName, true) + ")";
            DataTable BO_SourceDataTable = new DataTable();
            DPCCstruct MyDPCC = new DPCCstruct();

            // These range dates are computed but not passed to ListFillData.
            MyDPCC.DiapazonStartDate = MyJaldaDorTools.GetStartDate(ActiveDatabase).AddSeconds(1);
            MyDPCC.DiapazonEndDate = MyJaldaDorTools.FullPeriodEnd(ActiveDatabase).AddDays(1);

            if (MyAgreements.ListFillData(ActiveDatabase, ref BO_SourceDataTable, 0, BO_Filter, "", true) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // ListDataSet holds what the reload above filled, not the grid's table.
            DataSet BO_Specificstion = MyAgreements.ListDataSet;
            // The whole DataSet goes to the clipboard. PasteFromClipboard reads it back through
            // ClassAgreementsImport with ExportTypeENUM.ExportTypeToClipboard.
            System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject("System.Data.DataSet", BO_Specificstion));

            //*...................................
        }

        /// <summary>
        /// Reads the DataSet that CopyToClipboard placed on the clipboard; if ImportData fails,
        /// nothing is added.
        /// </summary>
        private void PasteFromClipboard()
        {
            ClassAgreementsImport MyClassAgreementsImport = new ClassAgreementsImport();
            if (MyClassAgreementsImport.ImportData(ActiveDatabase, MyDORVOTRO_Interface, ExportTypeENUM.ExportTypeToClipboard, "", true, Assembly.GetExecutingAssembly().FullName, "FormAgreementEntries") == false)
            {
                MyClassAgreementsImport.DataTableForImport = null;
                return;
            }

            // The result form appears only when at least one row has OA_ImportSucceeded equal to
            // "False".
            if (MyDORVOTRO_Tools.FindInDataTable(MyClassAgreementsImport.DataTableForImport.Tables[0], "OA_ImportSucceeded", "False", 0, false) != -1)
            {
                FormFormImportResult MyFormFormImportResult = new FormFormImportResult(MyClassAgreementsImport.DataTableForImport, MyDORVOTRO_Interface, dataTreeGridView1, MyAgreement.IDFieldName, true, (string[])null, "");
                MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyFormFormImportResult.Show();
            }

            //***********************************************
            int CurrentColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            // As in import, the cursor is later placed on the first appended row.
            int CurrentRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            DataTable tmpSourceDataTable = new DataTable();
            Int32 w;
            Int32 Row;
            DataRow addRow;
            //*************************** 
            w = 0;
            // Rows that failed to import are skipped; every successful one is reloaded from the
            // view and appended without checking whether its ID is already shown.
            foreach (DataRow tmpRow in MyClassAgreementsImport.DataTableForImport.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(w);
                w++;
                if (MyDORVOTRO_Tools.GetBooleanValue(tmpRow["OA_ImportSucceeded"].ToString()) != true)
                {
                    continue;
                }
                if (MyAgreement.ListFillData(ActiveDatabase, ref tmpSourceDataTable, 0, "[ViewOA_Agreements].[OA_AgreementsID]=" + MyDORVOTRO_Tools.GetIntValue(tmpRow["OA_AgreementsID"].ToString()).ToString(), SORT_String, false) == false)
                {
                    continue;
                }
                for (Row = 0; Row < tmpSourceDataTable.Rows.Count; Row++)
                {
                    addRow = dataTreeGridView1.SourceDataTable.NewRow();
                    MyDORVOTRO_Tools.CopyDataTableRow(tmpSourceDataTable, Row, addRow);
                    dataTreeGridView1.SourceDataTable.Rows.Add(addRow);
                }
            }
            //*****************************************
            dataTreeGridView1.RefreshStatistics();

            dataTreeGridView1.SetCurrentCell(CurrentColumnIndex, CurrentRowIndex);
            MyDORVOTRO_Interface.ProgressFinish();
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        /// <summary>
        /// Progress starts only on the call marked IsProgressStart; every call advances it with
        /// Progress(-1), and AfterEndDelete closes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart == true)
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            MyDORVOTRO_Interface.Progress(-1);
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Shared by the toolbar, the menu and the grid's attach event; nothing happens without a
        /// current row.
        /// </summary>
        private void ShowAttach()
        {
            Int32 tmpID = 0;
            //************* Для атачей ************
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            tmpID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyAgreement.IDFieldName].ToString());

            // The documents form is modal, so the row is re-read from the view only after it
            // closes, picking up attachment changes.
            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, 0, 0, 0, false, tmpID, 0, 0, 0);
            MyFormBinaryDocuments.ShowDialog();

            MyAgreement.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyAgreement.ViewName, MyAgreement.IDFieldName, tmpID);
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// Cancels the grid's log; the variable holds the record's ID, not a row index, and is 0
        /// when no row was clicked.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            Int32 RowIndex = 0;
            if (e.RowIndex >= 0)
            {
                RowIndex = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_AgreementsID"].ToString());
            }

            // Restores started from the log form come back through EventMaintRestoreLog.
            FormRecordLog MyFormRecordLog = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Agreements", RowIndex, true, "");
            MyFormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
        }

        /// <summary>
        /// Restored IDs come back through GetRestoredRecord.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools MyAccountingTools = new JaldaDorTools();
            // A fresh JaldaDorTools per restore carries the handler, so each restore reports only
            // its own records.
            MyAccountingTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyAccountingTools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "");
        }

        /// <summary>
        /// Adds a placeholder row for the restored ID, fills it from the view, then moves the
        /// cursor to it, like the insert path in RefreshTransactionRecords.
        /// </summary>
        private void GetRestoredRecord(object sender, AfterRestoreLogArgs e)
        {
            int ColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            //*************************************
            DataRow newRow = dataTreeGridView1.SourceDataTable.NewRow();
            newRow[MyAgreement.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(newRow);
            
            //****************************************************
            MyAgreement.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyAgreement.ViewName, MyAgreement.IDFieldName, e.IDValue);
            int RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyAgreement.IDFieldName, e.IDValue.ToString(), 0, false, false);
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(ColumnIndex, RowIndex);
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Runs after FormClosing has saved settings and style, so the grid and the helper objects
        /// can be disposed here; GC.Collect again depends on EnableLaunchGCC being "1".
        /// </summary>
        private void FormAgreements_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            TransactionTypesDT = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyJaldaDorTools.Dispose();
            MyAgreement.Dispose();
            MyClassAgreementsImport.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
