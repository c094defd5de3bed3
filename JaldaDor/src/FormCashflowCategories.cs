/*
 * Shows cashflow categories as a tree grid, docked as an MDI child or as a window for picking
 * categories, and sends the grid's insert, edit, delete, filter, sort, refresh and import events
 * to the CashflowCategories business object. The constructor stores the database and its
 * connection. Init then lays out the controls, works out the filter and sort, loads the rows and
 * binds them to the grid, and Load restores the window options and preselects SelectedIDs. Closing
 * saves the filter, sort and grid style, and the GetItemID event hands the chosen IDs back to the
 * caller. Inserts and edits open FormCashflowCategoriesUpdate and then resynchronize one row.
 * Imports read a file, save each row through the business object and mark a result on every row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;

using VELVETRO;

namespace JaldaDor
{
    public partial class FormCashflowCategories : Form, TranslateMDI
    {
        /// <summary>
        /// Handed to the grid in SetDataSourse together with the tool strips and the Tools menu.
        /// </summary>
        private string TaskMenuGUID = "19b7846b-72ea-4193-a527-19e45615fdea"; // unique identificator for the form

        /// <summary>
        /// Comma-separated headers expected in an imported file, in this order. The same string is
        /// passed to the grid, to the header back-translation and to the import results form, so
        /// all three stay in step when a column is added.
        /// </summary>
        private string ColumnNamesForImport = "OA_CashflowCategoriesID,Abridgment,Parent Abridgment,Comment,Alternative comment";

        /// <summary>
        /// Filter as XML. It is saved under the CurrentFilter setting and converted into Filter
        /// with GetWHERE_From_FilterXML.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort description as the grid last reported it in AfterConstructSort. It is saved under
        /// CurrentSort when the form closes.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text built from FilterXML and used by ListFillData and ListRefresh. In selection
        /// mode the constructor first stores the caller's filter here, and Init treats that value
        /// as XML.
        /// </summary>
        private string Filter = "";

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        /// <summary>
        /// Business object that supplies the view name and ID field name used for the grid, and
        /// does the list loading, refresh, delete and one-row synchronization.
        /// </summary>
        private CashflowCategories MyCashflowCategories = new CashflowCategories();

        /// <summary>
        /// Raised from FormClosing, so subscribers are told about every close: after Choose with
        /// OKClicked true, and after Close, Escape or the window box with OKClicked false.
        /// </summary>
        public event GetItemIDEventHandler GetItemID;

        /// <summary>
        /// Passes this form as the sender so the subscriber can tell which picker answered.
        /// </summary>
        protected virtual void OnGetItemID(GetItemIDEventArgs e)
        {
            if (GetItemID != null) // если имеются подписчики
            {
                GetItemID(this, e);
            }
        }

        /// <summary>
        /// Rows loaded by ListFillData in Init and replaced by RefreshGrid. Filter and refresh
        /// handlers return it to the grid through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();

        /// <summary>
        /// Copied to the grid's ShowTreeStructure in Init. Only the second constructor can set it,
        /// and there it defaults to true.
        /// </summary>
        private bool ShowTreeStructure = true;

        /// <summary>
        /// Part of every settings key, so filter and sort are remembered separately for each
        /// database.
        /// </summary>
        private string DBName;

        private DataBase ActiveDatabase;

        /// <summary>
        /// Set by TranslateMDIForm during Init. The delete error path reads its BaseName, so Init
        /// has to have run first.
        /// </summary>
        private ResourceManager LocRM;

        /// <summary>
        /// Picks which of the two connection fields the constructors copy from the database object.
        /// The other field is left null.
        /// </summary>
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;

        // После закрытия формы всегда заносим в кэш IDs
        public string SelectedIDs = "";

        // Открывает форму в выборочном режиме
        private bool ShowChooseButton;

        /// <summary>
        /// MDIChildForm gives the docked browsing layout. Any other value gives the window layout
        /// with tool strips and the optional Choose and Close buttons.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;


        #region CONSTRUCTOR

        /// <summary>
        /// Browsing constructor with no preselection, filter or sort arguments. ShowChooseButton
        /// stays false, so in window mode Init hides Choose and Close. An exception from Init goes
        /// into the database error list and is shown by the Load handler.
        /// </summary>
        public FormCashflowCategories(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // запоминаем информацию, для панели управления
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            // Read by Init, so it must be set before InitializeComponent and Init run.
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only the connection that matches the database edition is copied.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Designer controls must exist before Init changes their layout and binds the grid.
            InitializeComponent();

            // Catching here lets the form still open. The error goes through
            // ActiveDatabase.ErrorAdd instead of escaping to the caller.
            try
            {
                Init();
            }
            catch (Exception err)
            {
                // Сообщение об ошибке
                ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "", ErrorTypeENUM.ErrorType_Error,
                    Name, Name, "", "", 0);
            }
        }

        /// <summary>
        /// Picker constructor. pSelectedIDs is a comma-separated ID list to preselect.
        /// pFilter_String is filter XML, which Init turns into a WHERE clause. An empty
        /// pSORT_String makes Init fall back to the saved selection sort.
        /// </summary>
        public FormCashflowCategories(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase,
            DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "",
            string pSORT_String = "", bool pShowTreeStructure = true, bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            // Kept so Load can preselect these rows. buttonOK_Click overwrites it with the final
            // choice.
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            DBName = pActiveDatabase.DatabaseName;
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

            InitializeComponent();
            // ShowInTaskbar follows whether an owner form is set at this point in construction.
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
            catch (Exception err)
            {
                // Сообщение об ошибке
                ActiveDatabase.ErrorAdd(-1, "Error!", err.ToString(), "", ErrorTypeENUM.ErrorType_Error,
                    Name, Name, "", "", 0);
            }
        }

        #endregion CONSTRUCTOR

        // Declare one method to initialize the variables
        private void Init()
        {
            // DataTreeGridView settings if form opens in selection mode
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Set Cursor looking glass
                Cursor.Current = Cursors.WaitCursor;
                // MinimumSize
                MinimumSize = new Size(0, 0);

                // Hide unnecessary controls
                buttonOK.Visible = false;
                // In MDI mode the grid fills the client area, and the Choose and Close buttons are
                // not used.
                buttonClose.Visible = false;

                // Dock grid
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // Настройка формы
                Application.UseWaitCursor = true;
                // Lets the wait cursor show before the slower loading below begins.
                Application.DoEvents();

                // Доступность MinimizeBox ему присваиваем false
                MinimizeBox = false;
                // Управляющие элементы
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                // AutoSize is turned off so the widths and heights read on the next lines stay
                // fixed while the strips are placed side by side.
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                //Положение
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                // The three strips are placed left to right at Y 0, each starting where the
                // previous one ends.
                toolStripMiscellaneous.Location =
                    new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // Панель управления и инструменты
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                // With the designer values (toolStripAction at Y 0, height 25; buttonOK at Y 389,
                // height 24), the grid gets 389-0-25+24-2 = 386 pixels when the buttons are
                // hidden. That takes over the button row.
                if (ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height +
                                               buttonOK.Height - 2;
                }
                else
                {
                    // The same values give 389-0-25-2 = 362 pixels, which leaves the Choose and
                    // Close buttons visible below the grid.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height -
                                               2;
                }
            }

            // dataTreeGridView1 Settings
            dataTreeGridView1.EnableInsert = true;
            // Every grid feature is switched on in both modes. The visible menu and tool strip
            // items start disabled in the designer.
            dataTreeGridView1.EnableInsertChild = true;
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
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;

            // Экран отбора
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // MinimumSize
                MinimumSize = new Size(0, 0);

                // Определяем Filter для запроса
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                // In MDI mode the saved filter XML is used, keyed by form name and database name.
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                // Сортировка на экране отбора
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // In picker mode the caller's filter, stored in Filter by the constructor, is
                // treated as XML and replaced by its WHERE form.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // SORT_String после выполнения  
                if (SORT_String == "")
                {
                    // The picker key has no slash before the database name. For a database named
                    // Main the key is FormCashflowCategories/SelectionMain, while MDI mode uses
                    // FormCashflowCategories/Main.
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/Selection" + DBName, "",
                        MyDORVOTRO_Interface, true);
                }
            }

            // On failure the errors are shown, but binding below still runs with whatever
            // DataTable holds.
            if (!MyCashflowCategories.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                    System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // Import headers and the namespace used for translation are set before SetDataSourse
            // binds the data.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.ShowTreeStructure = ShowTreeStructure;
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;
            // Binds the loaded rows and hands the grid the filter XML, the sort, the tool strips
            // and the Tools menu, together with the view name and form name.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyCashflowCategories.ViewName,
                Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Sets LocRM, which the delete error path needs later.
            TranslateMDIForm();

            // Undoes the matching cursor change made at the start of Init for each mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Set Cursor looking glass
                Cursor.Current = Cursors.Default;
            }
            else
            {
                // Настройка формы
                Application.UseWaitCursor = false;
            }
        }

        // RefreshGrid
        private void RefreshGrid()
        {
            // The reference is dropped before the optional collection so the old table can be
            // reclaimed before ListRefresh fills a new one.
            DataTable = null;
            // GC.Collect runs only when the database setting EnableLaunchGCC is the text "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            // Refreshes with the current Filter. The caller then passes the new DataTable back to
            // the grid.
            MyCashflowCategories.ListRefresh(ref DataTable, Filter, "");
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Fills LocRM from the translation call so other handlers can use its BaseName.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this,
                MyDORVOTRO_Interface, null, false);
        }

        //#########################
        // FormCashflowCategories_Load
        private void FormCashflowCategories_Load(object sender, EventArgs e)
        {
            // Restores the saved window options for this form name before anything is shown.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            // Shows errors stored during construction, including any exception caught around Init.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                    System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // Focus на dataGridView1
            dataTreeGridView1.treeGridView1.Select();

            // ВЫДЕЛЕНИЕ строки в гриде
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyCashflowCategories.IDFieldName);
        }

        // FormCashflowCategories_FormClosing
        private void FormCashflowCategories_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are saved under the same keys Init reads, so the next open restores this
            // filter and sort. Picker mode stores only the sort, because its filter comes from the
            // caller.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                // Запоминаем последний фильтр
                MyVELVETRO_Tools.SetSetting("CurrentFilter", Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                // Запоминаем последнюю сортировку
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
                // Запоминаем последнюю сортировку
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
            }

            // Grid style and window options are saved before subscribers are notified.
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);

            // SelectedIDs keeps the constructor's value unless buttonOK_Click replaced it, so a
            // close without Choose reports the preselected IDs with OKClicked false.
            OnGetItemID(new GetItemIDEventArgs(SelectedIDs, OKClicked));
        }

        //#########################
        // DataTreeGridView1------------------------------
        // dataTreeGridView1_AfterConstructFilter
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            // Установить курсор в режим ожидания, курсор в виде песочных часов.
            Cursor.Current = Cursors.WaitCursor;

            // The new filter is kept as XML for saving and as a WHERE clause for reloading. The
            // reloaded table goes back to the grid through e.pDatatable.
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;

            // Вернуть обычный курсор.
            Cursor.Current = Cursors.Default;
        }

        // dataTreeGridView1_BeforeInsert
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            // The grid's own insert is cancelled, and the category dialog handles it instead.
            // e.AddChild decides whether the new record becomes a child of the current row.
            e.Cancel = true;
            CallFormUpdate(0, AddChild: e.AddChild);
        }

        // dataTreeGridView1_BeforeRefreshGrid
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // Установить курсор в режим ожидания, курсор в виде песочных часов.
            Cursor.Current = Cursors.WaitCursor;

            // Reloads the rows with the filter already stored. The grid's refresh command comes
            // through here.
            RefreshGrid();
            e.pDatatable = DataTable;

            // Вернуть обычный курсор.
            Cursor.Current = Cursors.Default;
        }

        // dataTreeGridView1_BeforeStartDelete
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // The progress bar is started only when the event asks for it, sized to the number of
            // rows being deleted. AfterEndDelete closes it.
            if (e.IsProgressStart == true)
            {
                // Each call deletes the single row at e.RowIndex, looked up by its ID in the
                // source table.
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            // Код выполняющий удаление
            if (MyCashflowCategories.Delete(
                int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyCashflowCategories.IDFieldName]
                    .ToString()), ActiveDatabase, true) == false)
            {
                // On failure the progress bar is closed and e.Cancel is set, and the error is
                // shown with LocRM.BaseName.
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            // Полоса прогресса
            MyDORVOTRO_Interface.Progress(-1);
        }

        // dataTreeGridView1_BeforeUpdate
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // The grid's editing is cancelled, and the category dialog opens in update mode.
            e.Cancel = true;
            CallFormUpdate(1, false);
        }

        // ButtonOK
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Rebuilds the list from the rows marked now, replacing any preselected IDs.
            SelectedIDs = "";

            // Selected rows with IDs 4 and 9 give SelectedIDs "4,9". SelectedID keeps the last
            // one, 9.
            int[] myArray = dataTreeGridView1.GetSelectedRowIndexes();
            if (myArray != null && myArray.Length > 0)
            {
                for (int i = 0; i < myArray.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }
                    SelectedIDs +=
                        dataTreeGridView1.SourceDataTable.Rows[myArray[i]][MyCashflowCategories.IDFieldName].ToString();
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(
                        dataTreeGridView1.SourceDataTable.Rows[myArray[i]][MyCashflowCategories.IDFieldName].ToString());
                }
            }

            // With nothing selected, the form stays open and the grid flags the choice as
            // required.
            if (myArray == null || myArray.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
            }
            else
            {
                // OKClicked is set before Close so FormClosing reports the choice as confirmed.
                OKClicked = true;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Integer ID of the last selected row, set by buttonOK_Click.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Sent with SelectedIDs in GetItemID. It is true only after a Choose with rows selected.
        /// </summary>
        private bool OKClicked;

        // ButtonClose
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Goes through FormClosing, so filter, sort and style are saved and GetItemID is
            // raised with OKClicked false.
            Close();
        }

        // CallFormUpdate
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
            // 0 - Insert; 1 - Update; 2 - Delete; 3 - NULL
            if (pUpdateAction == 2)
            {
                // Action 2 returns at once. Deletes run through BeforeStartDelete instead.
                return;
            }

            // Column and row positions are taken before the dialog opens so the cursor can return
            // to the same column afterwards.
            int currentGridViewColIndex = dataTreeGridView1.GetGridViewColIndex();
            int currentGridViewRowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int currentID = 0;
            int currentParentID = 0;

            // Update takes the ID of the current row. Insert keeps 0, which tells the dialog to
            // create a new record.
            if (pUpdateAction > 0)
            {
                currentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCashflowCategories.IDFieldName].ToString());
            }
            // By default the new record's parent is the current row's ParentID. If the current row
            // has ID 7 and ParentID 3, Insert makes a sibling under 3.
            if (currentGridViewColIndex >= 0 && dataTreeGridView1.CurrentRowIndex >= 0)
            {
                currentParentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["ParentID"].ToString());
            }
            // Add child uses the current row's own ID as parent, so the same row gives a child
            // under 7.
            if (pUpdateAction == 0)
            {
                if (AddChild)
                {
                    // Подставляем ID для ParentID = CashflowCategoriesID открывая форму AddChild 
                    currentParentID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCashflowCategories.IDFieldName].ToString());
                }
            }

            // The dialog gets the action, the record and parent IDs, and the database. It is shown
            // modally with this form as owner.
            FormCashflowCategoriesUpdate ChildForm = new FormCashflowCategoriesUpdate(pUpdateAction, currentID, currentParentID,
                ActiveDatabase, MyDORVOTRO_Interface);
            ChildForm.Owner = this;

            // Nothing in the grid changes unless the dialog returns OK.
            if (ChildForm.ShowDialog() == DialogResult.OK)
            {
                // For inserts, ChildForm.ID is the new record's ID, and it is used to find the row
                // again below.
                currentID = ChildForm.ID;
                // A new row gets only its ID and ParentID, so it lands in the tree.
                // ListSynchronizeOneRecord then fills its other columns from the view.
                if (pUpdateAction == 0)
                {

                    // Создаем новую строчку DataRow row
                    DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
                    row[MyCashflowCategories.IDFieldName] = ChildForm.ID;
                    row["ParentID"] = ChildForm.ParentID;

                    // Добавляем строку в DataTable
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);
                }

                // Reloads this one record into the source table instead of refreshing the whole
                // grid.
                MyCashflowCategories.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
                    MyCashflowCategories.ViewName, MyCashflowCategories.IDFieldName, currentID);

                // The row index may change after synchronization, so the record is found again by
                // ID before the cursor is set.
                currentGridViewRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                    MyCashflowCategories.IDFieldName, currentID.ToString(), 0, false, false);

                dataTreeGridView1.SetCursor(currentGridViewColIndex, currentGridViewRowIndex);
                dataTreeGridView1.Focus();
            }
        }

        // AddRecord menuitem 
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Grid insert commands raise BeforeInsert, which opens the category dialog. The same
            // holds for the child insert and StartEditing handlers below.
            dataTreeGridView1.InsertNewRecord();
        }

        //AddRecord toolbar 
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            // Toolbar twin of the Add record menu item.
            dataTreeGridView1.InsertNewRecord();
        }

        //AddChild toolbar 
        private void toolStripButtonAddChild_Click(object sender, EventArgs e)
        {
            // Raises BeforeInsert with AddChild set, so the new record's parent is the current
            // row.
            dataTreeGridView1.InsertNewRecordChild();
        }

        //Update 
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            // Raises BeforeUpdate, which opens the dialog in update mode.
            dataTreeGridView1.StartEditing();
        }

        //Delete 
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            // Goes through BeforeStartDelete for each row and then AfterEndDelete.
            dataTreeGridView1.DeleteMarkedRecords();
        }

        //AddChild menuitem
        private void addChildToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu twin of the Add child toolbar button.
            dataTreeGridView1.InsertNewRecordChild();
        }

        //Update menuitem
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu twin of the Update toolbar button.
            dataTreeGridView1.StartEditing();
        }

        //Delete menuitem
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu twin of the Delete toolbar button.
            dataTreeGridView1.DeleteMarkedRecords();
        }


        // printToolStripMenuItem
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Print, find, sort, filter, style and export all open the grid's own dialogs. A new
            // filter comes back through AfterConstructFilter, and a new sort through
            // AfterConstructSort.
            dataTreeGridView1.ShowPrintPreview();
        }

        // finedToolStripMenuItem 
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the grid's find dialog.
            dataTreeGridView1.ShowFormFind();
        }

        // sortToolStripMenuItem 
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The chosen sort comes back through AfterConstructSort.
            dataTreeGridView1.ShowFormSort();
        }

        // filterToolStripMenuItem 
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The chosen filter comes back through AfterConstructFilter.
            dataTreeGridView1.ShowFormFilter();
        }

        // styleToolStripMenuItem 
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new style comes back through AfterSetStyle.
            dataTreeGridView1.ShowFormStyle();
        }

        // exportToolStripMenuItem 
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the grid's export dialog with an empty first argument.
            dataTreeGridView1.ShowFormExport("");
        }

        // refreshToolStripMenuItem
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Raises BeforeRefreshGrid, which reloads the rows with the current filter.
            dataTreeGridView1.RefreshGrid();
        }

        // toolStripButtonPrint
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            // Toolbar twin of the Print menu item.
            dataTreeGridView1.ShowPrintPreview();
        }

        // toolStripButtonFined 
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            // Toolbar twin of the Find menu item.
            dataTreeGridView1.ShowFormFind();
        }

        // toolStripButtonSort 
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            // Only the main part of the split button is handled here.
            dataTreeGridView1.ShowFormSort();
        }

        // toolStripButton_filter
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            // Toolbar twin of the Filter menu item.
            dataTreeGridView1.ShowFormFilter();
        }

        // toolStripButton_style 
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            // Toolbar twin of the Style menu item.
            dataTreeGridView1.ShowFormStyle();
        }

        // toolStripButtonExport 
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            // Toolbar twin of the Export menu item.
            dataTreeGridView1.ShowFormExport("");
        }

        // toolStripButtonRefresh
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // Toolbar twin of the Refresh menu item.
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Opens the grid's record log viewer.
        /// </summary>
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// Menu twin of the Record log toolbar button.
        /// </summary>
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// When the import dialog is confirmed, the grid raises ImporFormOKClick, where the actual
        /// import runs.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Menu twin of the Import toolbar button.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        private void Import()
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Runs in three steps. The file named by the grid is read into a table, each row is
        /// written through the business object, and the saved records are loaded and merged into
        /// the grid. A failed read or a false result from ListImportData shows its error and stops
        /// before the grid is changed.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            // BEGIN InputData_Import
            Cursor.Current = Cursors.WaitCursor;
            // A fresh CashflowCategories object is used so the import does not change
            // MyCashflowCategories.
            DataTable ImportedDataTable = new DataTable();

            ImportData MyImportData = new ImportData();

            CashflowCategories ImportObject = new CashflowCategories();
            bool IsClearSucceeded = true;
            bool IsSucceeded_ImportDataTable = true;

            //2 Read Excel to table 
            IsSucceeded_ImportDataTable = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedDataTable,
                dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);

            //3 import each row
            if (IsSucceeded_ImportDataTable == true)
            {
                // e.InsertImportedRecords decides whether each row creates a new record or updates
                // an existing one by ID.
                IsClearSucceeded = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords,
                    ImportObject);
            }

            //5 ВЫВОД РЕЗУЛЬТАТОВ!!!!
            //DisplayImportResults
            Cursor.Current = Cursors.Default;
            if (IsSucceeded_ImportDataTable == false)
            {
                // Read failures are reported from MyImportData.ErrorDescription, not from the
                // database error list.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!",
                    MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            // A missing column shows its error and stops before the grid is touched.
            if (IsClearSucceeded == false)
            {
                // The error list of the database is shown here.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                    System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            //4 Get SQL records from grid if there is	
            //DataTableForSynchronization
            DataTable DataTableForSynchronization = ImportObject.GetDataTable(ActiveDatabase, 0,
                ImportObject.IDFieldName + " IN(" +
                MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") +
                ")", "", 0);

            // ШАГ 5.2 проверяем сразу все ошибки и выходим из метода 
            //DisplayImportResultsDataTable
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(DataTableForSynchronization, ref dataTreeGridView1,
                ImportObject.IDFieldName) == true)
            {
                // CurrentRowIndex не меняется только выбираются соответствующие записи проимпортированные 
                FormFormImportResult MyForm = new FormFormImportResult(ImportedDataTable, MyDORVOTRO_Interface,
                    dataTreeGridView1, MyCashflowCategories.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                // The results form is modeless and owned by this form's parent form, so it stays
                // open next to the grid.
                MyForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyForm.Show();

                // Moves the current row to the first synchronized record. If the loaded table is
                // empty, Rows[0] throws, the catch absorbs it, and the current row stays where it
                // was.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(
                        dataTreeGridView1.treeGridView1, ImportObject.IDFieldName,
                        DataTableForSynchronization.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns false only when the header check fails. A failing row never makes it return
        /// false; the row's own status columns record the error, and the loop goes on.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords,
            CashflowCategories ImportObject)
        {
            #region Back translate

            // BackTranslateHeader
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface,
                GetType().Namespace, ImportedDataTable);

            #endregion Back translate

            // ПРОВЕРКА ЗАГОЛОВКА 1 
            if (CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject) == false)
            {
                return false;
            }


            // ПРОВЕРКА ЗАПИСЕЙ В ТАБЛИЦЕ ДЛЯ ИМПОРТА 2
            int NumRows = ImportedDataTable.Rows.Count;
            // An empty file counts as success, and no progress bar is started.
            if (NumRows == 0)
            {
                return true;
            }
            // BeginProgress
            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + Text);

            bool IsSucceeded_ImportDataTable = true;
            int j = 0;
            // Status columns are added to the imported table and filled for each row. The results
            // form and ConcatenateIDs read them later.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            int Temp_Row;

            // The progress position is set before j is increased, so the first row reports 0.
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // ProgressPosition
                MyDORVOTRO_Interface.Progress(j);
                j++;

                // Код выполняющий импорт  
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) &&
                    fillPropertiesFromImportRow(row, ImportObject) &&
                    ImportObject.Update())
                {
                    // The saved ID and parent ID are written back into the row so the later lookup
                    // and the tree can use them.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["ParentID"] = ImportObject.CashflowParentID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the newest error in the database list is copied to the row. The list is
                    // then cleared so the next row starts clean; otherwise the ErrorsCount check
                    // in fillPropertiesFromImportRow would fail every later row.
                    Temp_Row = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (Temp_Row > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(Temp_Row);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(Temp_Row);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(Temp_Row);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            // EndProgress
            MyDORVOTRO_Interface.ProgressFinish();

            return IsSucceeded_ImportDataTable;
        }

        /// <summary>
        /// Insert mode creates a new record under the parent named in Parent Abridgment. Update
        /// mode loads the record by ID and, if the file has a Parent Abridgment column, resolves
        /// that text to a parent ID.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, CashflowCategories ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (ImportObject.AddNew(row["Parent Abridgment"].ToString().Trim(), ActiveDatabase) == false)
                {
                    return false;
                }
            }
            else
            {
                if (ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase,
                    true) == false)
                {
                    return false;
                }
                // When the column exists, an empty cell moves the record to the top level (parent
                // 0).
                if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Parent Abridgment"))
                {
                    ImportObject.CashflowParentID = 0;
                    if (row["Parent Abridgment"].ToString().Trim() != "")
                    {
                        // Matches the parent by Abridgment. Single quotes are doubled so the text
                        // fits inside the N'...' literal: Bob's becomes N'Bob''s'.
                        string TempValue = MyDORVOTRO_Tools.GetValue(ImportObject.IDFieldName, ImportObject.TableName,
                             "WHERE [Abridgment]=N'" + row["Parent Abridgment"].ToString().Replace("'", "''") + "'",
                             ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout,
                             (SqlCeTransaction)null, (SqlTransaction)null);
                        // A lookup that gives 0 or no ID adds error 51001 with the parent text and
                        // the table name, and the row fails.
                        if (MyDORVOTRO_Tools.GetIntValue(TempValue) > 0)
                        {
                            ImportObject.CashflowParentID = MyDORVOTRO_Tools.GetIntValue(TempValue);
                        }
                        else
                        {
                            ActiveDatabase.ErrorAdd(51001,
                                "",
                                "<T>Parent</T> [" + row["Parent Abridgment"].ToString().Trim() +
                                "] <T>Record is not in table.</T>[" + ImportObject.TableName + "]", "",
                                ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                GetType().Name, "DetectCodeAndParent", "JaldaDor", 0);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, CashflowCategories ImportObject)
        {
            return true;
        }

        /// <summary>
        /// An empty ID cell fails the row in both modes. The message uses a row number counted from
        /// 1, so the third data row reports [3].
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, CashflowCategories ImportObject)
        {
            //ID FIELD
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "",
                        "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                        ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        GetType().Name,
                        "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            // Comment, alternative comment and abridgment are copied from the cells with
            // surrounding spaces trimmed.
            ImportObject.CashflowComment = row["Comment"].ToString().Trim();
            ImportObject.CashflowAlternativeComment = row["Alternative comment"].ToString().Trim();

            ImportObject.CashflowAbridgment = row["Abridgment"].ToString().Trim();
            // Any entry in the database error list fails the row, including entries from earlier
            // steps for this row.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }


        // FormCashflowCategories_KeyDown 
        private void FormCashflowCategories_KeyDown(object sender, KeyEventArgs e)
        {
            // Проверка на всё, но не для экрана выбора
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

            // KeyPreview is on in the designer, so the form sees these keys before the focused
            // control. In MDI mode this handler returns before any key is checked.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            // Enter acts as Choose only when the Choose button is meant to be shown and the focus
            // check allows it.
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        // dataTreeGridView1_AfterConstructSort
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Kept so FormClosing can save the latest sort under the setting for the current mode.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a style marked as new is saved at once. Other style changes are saved with the
            // grid style when the form closes.
            if (e.IsStyleNew == true)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        // formOptionsToolStripMenuItem_Click 
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu item and toolbar button both go through ShowFormOptions.
            ShowFormOptions();
        }

        // toolStripButtonFormOptions_Click 
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        // ShowFormOptions
        private void ShowFormOptions()
        {
            // Opens the grid's form options dialog.
            dataTreeGridView1.ShowFormOptions();
        }

        // dataTreeGridView1_AdditionalButtonReturnsValue 
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender,
            AdditionalButtonReturnsValueArgs e)
        {
            // 0. Проверка кнопки REFRESH !!!
            if (e.ReturnValue.Trim() == "-1")
            {
                // A return value of -1 asks for a full refresh. The refresh is passed to the
                // grid's thread with Invoke.
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate { dataTreeGridView1.RefreshGrid(); }));
                }
                return;
            }

            // Только числовые ID попадают в запрос
            List<string> SafeIDs = new List<string>();
            // Only parts that parse as integers reach the IN clause, so " 5, x,12" becomes "5,12".
            foreach (string Part in e.ReturnValue.Split(','))
            {
                int PartID;
                if (int.TryParse(Part.Trim(), out PartID))
                {
                    SafeIDs.Add(PartID.ToString());
                }
            }

            // DataTableForSynchronization
            CashflowCategories ForSyncronization = new CashflowCategories();
            DataTable TMPDataTable = new DataTable();
            // Loads the returned records into a temporary table so they can be merged one by one
            // into the grid's source table.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0,
                ForSyncronization.IDFieldName + " IN (" + string.Join(",", SafeIDs) + ")", "", 0);
            // When the error display call returns true, the merge is skipped.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;


            // The merge runs through Invoke on the grid's thread, one record per returned value,
            // followed by a repaint.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    // SourceDataTable
                    DataTable LocSourceDataTable = dataTreeGridView1.SourceDataTable;

                    for (int i = 0; i < (ReturnValues.Length); i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable,
                            ref LocSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        // toolStripButtonDrillDown_ButtonClick
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens its drop-down too.
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        // dataTreeGridView1_AfterEndDelete
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress bar that BeforeStartDelete started for the batch.
            MyDORVOTRO_Interface.ProgressFinish();
        }

        //copyToolStripMenuItem 
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the marked rows through the grid.
            dataTreeGridView1.CopyMarkedRecords();
        }

        // toolStripButtonCopy 
        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            // Toolbar twin of the Copy menu item.
            dataTreeGridView1.CopyMarkedRecords();
        }

        // FormCashflowCategories_FormClosed
        private void FormCashflowCategories_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after FormClosing has saved the settings and raised GetItemID, so the helper
            // objects, business object and grid can be released.
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();

            MyCashflowCategories.Dispose();

            // Освобождение памяти
            dataTreeGridView1.Dispose();

            // As in RefreshGrid, the forced collection depends on the database's EnableLaunchGCC
            // setting.
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
