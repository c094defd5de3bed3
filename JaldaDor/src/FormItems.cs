/*
 * Runs the items list window. It loads item records through an OA_BusinessObject.Item into a
 * DataTable and binds that table to a DataTreeGridView. It then answers the grid's Before/After
 * events to do the real work of adding, editing, deleting, exporting, importing, copying, pasting
 * and opening history or attached documents. Each constructor stores the database and interface
 * objects and runs Init, which sets the layout for an MDI child or a standalone selection window,
 * settles the filter and sort, and fills the grid; Load then translates type names and preselects
 * rows. Filter, FilterXML and SORT_String are shared state that the filter and sort events change
 * and RefreshGrid reads. Closing saves the settings and raises GetItemID with the chosen IDs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using SolteLix;
using VELVETRO;
using TreeGridViewLib;

namespace JaldaDor
{
    /// <summary>
    /// Items
    /// </summary>
    public partial class FormItems : Form, TranslateMDI
    {
       #region Тип документа и событие для выбора
        /// <summary>
        /// Returns selected ID
        /// Вернуть выбранный ID
        /// </summary>
        public event GetItemIDEventHandler GetItemID;
        /// <summary>
        /// Raises GetItemID for whoever subscribed. FormItems_FormClosing is the only caller shown,
        /// so subscribers hear from the form once, when it closes, and learn the chosen IDs and
        /// whether Choose was pressed.
        /// </summary>
        protected virtual void OnGetItemID(GetItemIDEventArgs e)
        {
            // With no subscriber the event field is null, and invoking it would throw; the check
            // turns a close without listeners into a no-op.
            if (GetItemID != null)
            {
                GetItemID(this, e);
            }
        }
        #endregion

        #region Глобальные переменные формы и обработчики событий

        //GridView форму для оптимизации функц.возможностей
        //GridView form options
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// Helper used throughout for reading typed values from strings and cells (GetIntValue,
        /// GetStringValue, GetBooleanValue, GetDoubleValue), for running single-value queries and
        /// for copying related import rows. FormItems_FormClosed disposes it, so it must not be
        /// used after the form is closed.
        /// </summary>
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        /// <summary>
        /// Identifier handed to dataTreeGridView1.SetDataSourse in Init together with the tool
        /// strips and the Tools menu; its value is passed through as it stands.
        /// </summary>
        private string TaskMenuGUID = "852eb949-f7e0-43ad-87b8-c493f0f1014d";
                                             
                                           
              
        /// <summary>
        /// Expected column lists for the four tables of an import or export, one comma-separated
        /// string per table: the head item table, stock units, locations and responsible persons.
        /// The first column of each list is OA_ItemsID, which links related rows to their item.
        /// CheckImportDataSetColumns requires exactly as many tables as entries here (four).
        /// ListImportData uses each string to back-translate the headers of the matching table, and
        /// the export passes the whole array to ExportDataSet.
        /// </summary>
        private string[] ColumnNamesForImport = new string[] 
            {"OA_ItemsID,Code,Name,Unit,Item type,Register parent account,Group,Sale price,Sale unit,Currency,VAT type,Inventory number,Date of expiration,Close date,Manufacturer,Comment,Manufacturer number,Code contains weight,Has a double registration unit,Excise rate,Excise unit,Price increase percentage,Item write-off expense account,Cost unit,Cost unit code,Item group code",
              "OA_ItemsID,OA_ItemStockUnitsID,Related unit quantity,Related unit,Measure",
              "OA_ItemsID,OA_ItemLocationsID,Cost centre,Location",
              "OA_ItemsID,OA_ItemResponsiblePersonID,OA_DebitorCreditorID,Cost centre,Transmetted" 
            };

        /// <summary>
        /// Filter as XML from the grid's filter builder. In MDI mode it is saved under the
        /// "CurrentFilter" setting at closing and read back in Init. Filter below is always derived
        /// from it through GetWHERE_From_FilterXML.
        /// </summary>
        string FilterXML = "";
        /// <summary>
        /// ORDER BY text used by every data load (Init, RefreshGrid, export and copy).
        /// AfterConstructSort replaces it, and FormItems_FormClosing stores it under a key that
        /// depends on the show mode.
        /// </summary>
        string SORT_String = "";
        /// <summary>
        /// WHERE text that RefreshGrid and the export of all records use. In selection mode the
        /// constructor first puts filter XML here, and Init converts it in place to a WHERE
        /// expression.
        /// </summary>
        string Filter = "";
        /// <summary>
        /// ID of the last row in the selection made by buttonOK_Click. For a single selection it is
        /// that row's ID; for several rows it keeps only the final one, while SelectedIDs holds
        /// them all.
        /// </summary>
        public int SelectedID;

        #region События формы

        /// <summary>
        /// Initialising the localisation and the forn form options
        /// Инициализация локализации и настроек формы
        /// </summary>
        /// <param name="pOAFormShowMode"> On call type (as MDIForm in Forms.OA_Accounting project (1) или как компонента (2) 
        /// Тип вызова (как MDIForm в проекте Forms.OA_Accounting(1) или как компонента(2)</param>
        /// <param name="pActiveDatabase">Main data base object
        /// Объект главной базы данных</param>
        /// <param name="pDORVOTRO_Interface">Interface object
        /// Интерфейсный объект</param>
        public FormItems(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
        {
            // The edition flag decides which of the two connection fields is filled below; the
            // other one keeps its default null.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            // ShowChooseButton is not set by this constructor, so it stays false. In any mode
            // other than MDIChildForm, Init therefore hides Choose and Close and stretches the
            // grid over their place.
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
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // InitializeComponent must run before Init, because Init moves, hides and resizes the
            // controls it creates.
            InitializeComponent();
            try
            {
                // Any exception from Init is written to ActiveDatabase's error list instead of
                // escaping the constructor, so the form is still built. Those errors are shown
                // later by FormItems_Load when ErrorsCount() is above zero.
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "");
            }
        }

        /// <summary>
        /// Initialising the localisation and the forn form options
        /// Инициализация локализации и настроек формы
        /// </summary>
        /// <param name="pOAFormShowMode"> On call type (as MDIForm in Forms.OA_Accounting project (1) или как компонента (2) 
        /// Тип вызова (как MDIForm в проекте Forms.OA_Accounting(1) или как компонента(2)</param>
        /// <param name="pActiveDatabase">Main data base object
        /// Объект главной базы данных</param>
        /// <param name="pDORVOTRO_Interface">Interface object
        /// Интерфейсный объект</param>
        /// <param name="pSelectedIDs">Selected IDs
        /// Выбранные ID</param>
        /// <param name="pFilter_String">Filter as db Where expression
        /// Фильтр в виде выражения Where в формате базы данных</param>
        /// <param name="pSORT_String">Sort as db ORDER BY expression
        /// Сортировка в виде выражения ORDER BY в формате базы данных</param>
        public FormItems(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface,
            string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            // Same setup as the shorter constructor, plus an initial selection, filter, sort and
            // the Choose button switch. pFilter_String is filter XML, not SQL: Init converts it
            // into a WHERE expression. pSelectedIDs is a comma-separated ID list that
            // FormItems_Load uses to preselect rows.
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
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            // Owner is read right after InitializeComponent, before a caller can assign it through
            // this new object. The taskbar entry therefore depends on the owner state at
            // construction time, not on any owner set before Show.
            if (Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "");
            }
        }


        /// <summary>
        /// Data initialization, form options setting, localisation
        /// Инициализация данных, настройка формы, локализация и т.д.
        /// </summary>
        private void Init()
        {
            // The server date, not the local clock, decides which rows
            // dataTreeGridView1_CellFormatting marks as expired.
            // dataTreeGridView1_BeforeRefreshGrid reads it again on each refresh.
            ServerDate = MyTools.GetServerDateTime(ActiveDatabase);
            // In MDI child mode the window fills its parent: the size limit is removed, the
            // buttons are hidden, and the grid is docked to fill the client area. Its tool strips
            // stay hidden here.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                this.dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // A standalone window shows the application-wide wait cursor and pumps messages so
                // the cursor appears before the slow load starts. Init clears it again near the
                // end.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;
                // The three designer tool strips start hidden. Here they are shown with AutoSize
                // off, so their designer widths (156, 385 and 66) stay fixed and can be used to
                // lay them out side by side.
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // Chains the strips left to right. With toolStripAction at X 0 and width 156,
                // toolStripTools starts at X 156, and toolStripMiscellaneous at 156 + 385 = 541.
                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                // Puts the grid just under the tool strip row, at Y 0 + 25 = 25.
                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    // Without Choose/Close the grid also takes the button row. With the designer
                    // values (button Y 389, strip Y 0, strip height 25, button height 24) the
                    // height is 389 − 0 − 25 + 24 − 2 = 386.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height) + buttonOK.Height-2;
                }
                else
                {
                    // With the buttons visible, the grid ends two pixels above them: 389 − 0 − 25
                    // − 2 = 362.
                    dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height)-2;
                }
            }

            // Turns on every grid feature. The grid raises its Before/After events for these
            // actions, and the handlers below take over inserts, updates, deletes, export, import,
            // copy, paste, log and attachments.
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint          = true;
            dataTreeGridView1.EnableFined          = true;
            dataTreeGridView1.EnableExport         = true;
            dataTreeGridView1.EnableImport         = true;
            dataTreeGridView1.EnableStyle          = true;
            dataTreeGridView1.EnableRecordLog      = true;
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort           = true;
            dataTreeGridView1.EnableFilter         = true;
            dataTreeGridView1.EnableRefresh        = true;
            dataTreeGridView1.EnableFormOptions    = true;
            dataTreeGridView1.EnableDrillDown      = true;
            dataTreeGridView1.ForceRefrerGridAfterSort = true;
            dataTreeGridView1.EnableGroup          = true;

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                // MDI mode restores the filter and sort last saved by FormItems_FormClosing. The
                // settings key is the form name plus "/" plus the database name, for example
                // "FormItems/Demo", so each database keeps its own filter and sort.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
            }
            else
            {
                // Selection mode takes its filter from the caller, not from settings. The
                // constructor stored the XML in Filter, so it is copied to FilterXML first and
                // Filter is then overwritten with the derived WHERE text.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                // A sort passed by the caller wins. Only an empty one falls back to the sort saved
                // for selection windows, under a key such as "FormItems/SelectionDemo", which is
                // separate from the MDI key.
                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
                }
            }

            // Fill datatable
            // Заполнение таблицы
            if (!MyItem.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, false))
            {
                // A failed load does not stop Init. The errors are shown and the grid is still
                // bound to whatever DataTable holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                        System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            // Tells the grid which namespace to use for translating texts, the same value the
            // import and export code pass for translation.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Привязывание данных к конроллеру, команда инициализации панелей и служебных настроек
            // Bind the data to the conroller, the initialization team panels and service options
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyItem.ViewName, this.Name, MyDORVOTRO_Interface,
                FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            
            // TranslateMDIForm sets LocRM. It must run before FormItems_Load, which translates the
            // type names with it, and before a failed delete, which passes LocRM.BaseName.
            TranslateMDIForm();
            // Fills the three lookup slots with the enum names for values 0 to 2. FormItems_Load
            // replaces them with translated text, and dataTreeGridView1_CellFormatting shows them
            // in place of the raw numbers in the "VAT type" and "Item type" columns.
            for (int i = 0; i < 3; i++)
            {
                VATTypesItem[i] = ((VATTypeItemENUM)(i)).ToString();
            }
            for (int i = 0; i < 3; i++)
            {
                ItemTypes[i] = ((ItemTypeENUM)(i)).ToString();
            }

            // Ends the wait state started at the top of Init, matching the kind of cursor used for
            // each mode.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors gathered during Init, such as a failed data load.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                        System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }
        
        /// <summary>
        /// Refresh the dataset
        /// Обновление набора данных
        /// </summary>
        private void RefreshGrid()
        {
            // Drops the current table so a new one is built by ListRefresh with the current Filter
            // and SORT_String. When EnableLaunchGCC is "1", a garbage collection is forced between
            // the two steps. Callers pass the new table back to the grid through e.pDatatable.
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MyItem.ListRefresh(ref DataTable, Filter, SORT_String, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                      System.Reflection.Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Форма перевода
        /// Translate Form
        /// </summary>
        public void TranslateMDIForm()
        {
            // Translates the form's texts and keeps the returned ResourceManager in LocRM for
            // later use with TranslateString and in error display.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Плдгрузка настроек формы при загрузке
        /// Upload settings form when loading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormItems_Load(object sender, EventArgs e)
        {
            // Applies the form options stored for this form name, such as size or position. This
            // happens at Load, after Init has already laid out the controls.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            // При загрузке формы могут возникнуть ошибки
            // Upon loading the form may experience errors
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                // Errors logged during construction, including an exception caught around Init,
                // are shown here once the window is loading.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                         System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }

            // Replaces the enum names gathered in Init with text translated through LocRM. A null
            // LocRM, from an Init that failed before TranslateMDIForm, is handed to
            // TranslateString unchanged.
            for (int i = 0; i < 3; i++)
            {
                VATTypesItem[i] =  MyVELVETRO_Tools.TranslateString(VATTypesItem[i], LocRM);
            }
            for (int i = 0; i < 3; i++)
            {
                ItemTypes[i] = MyVELVETRO_Tools.TranslateString(ItemTypes[i], LocRM);
            }

            // Gives the inner grid focus and then selects the rows whose IDs appear in
            // SelectedIDs, so a selection window reopens with the caller's previous choice marked.
            this.dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyItem.IDFieldName);
        }
        
        /// <summary>
        /// Freezing current filter and sort
        /// Фиксирование текущего фильтра  и стортировки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormItems_FormClosing(object sender, FormClosingEventArgs e)
        {
            // In MDI mode both the filter XML and the sort are saved, for Init to restore. A
            // selection window saves only its sort, under the separate "/Selection" key, because
            // its filter always comes from the caller.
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
            // Runs on every close, including Close, Escape and the window's close box. OKClicked
            // is true only after buttonOK_Click. Otherwise SelectedIDs still holds the value from
            // the constructor, or "" if that button was pressed with nothing selected.
            OnGetItemID(new GetItemIDEventArgs(SelectedIDs, OKClicked));
        }

        /// <summary>
        /// Refresh the grid data on request
        /// Обновление данных таблицы по запросу
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // Reads the server date again so expiry colouring uses the current date, then hands
            // the refreshed table back through the event args for the grid to bind.
            Cursor.Current = Cursors.WaitCursor;
            ServerDate = MyTools.GetServerDateTime(ActiveDatabase);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Call the edit form of the item, fixed asset or service
        /// Вызов формы редактирования товара, основного средства или услуги
        /// </summary>
        /// <param name="pUpdateAction">Action type
        /// Тип действия</param>
        /// <param name="AddChild">Add child record
        /// Добавить дочернюю запись</param>
        private void CallFormUpdate(ActionTypeENUM pUpdateAction, bool AddChild)
        {
            // Deletion never goes through an edit dialog; dataTreeGridView1_BeforeStartDelete
            // handles it.
            if (pUpdateAction == ActionTypeENUM.ActionType_Delete)
            {
                return;
            }
            // The current column and row are captured first so the cursor can be placed back in
            // the same column on the saved record after the dialog.
            int MyCurrentColIndex = dataTreeGridView1.GetGridViewColIndex();
            int MyCurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();
            int ID = 0;
            int ItemType = 0;
            // Every action ordered after Insert in ActionTypeENUM, such as Update, edits an
            // existing record. Its ID comes from the current source row, and its type is read from
            // OA_Items.ItemType in the database, not from the grid row.
            if (pUpdateAction > ActionTypeENUM.ActionType_Insert)
            {
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyItem.IDFieldName].ToString());
                ItemType = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("ItemType", "OA_Items", "OA_ItemsID=" + ID.ToString(),
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
            }
            else
            {
                // A new record needs a type, so the user chooses between item, fixed asset or
                // service first. Cancelling leaves the grid untouched.
                FormChooseItemsOrFixedAssets MyFormChoose = new FormChooseItemsOrFixedAssets(MyDORVOTRO_Interface);
                MyFormChoose.Owner = this;
                if (MyFormChoose.ShowDialog() == DialogResult.OK)
                {
                    ItemType = MyFormChoose.ItemType;
                }
                else
                {
                    return;
                }
            }

            // Type 0 opens the item editor. On OK with Insert, a row holding only the new ID is
            // appended to the source table. ListSynchronizeOneRecord then fills that row, or an
            // existing one on Update, from the view, and the cursor moves to the row found by ID.
            if (ItemType == 0)
            {
                FormItemsUpdate MyFormItemsUpdate = new FormItemsUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface, null);
                if (MyFormItemsUpdate.ShowDialog() == DialogResult.OK)
                {
                    ID = MyFormItemsUpdate.ID;
                    if (pUpdateAction == ActionTypeENUM.ActionType_Insert)
                    {
                        DataRow MyDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                        MyDataRow[MyItem.IDFieldName] = MyFormItemsUpdate.ID;
                        dataTreeGridView1.SourceDataTable.Rows.Add(MyDataRow);
                    }
                    MyItem.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyItem.ViewName, MyItem.IDFieldName, ID);
                    MyCurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                        MyItem.IDFieldName, ID.ToString(), 0, false, false);
                    dataTreeGridView1.SetCursor(MyCurrentColIndex, MyCurrentRowIndex);
                    return;
                }
            }
            else if (ItemType == 1)
            {
                // Type 1 uses the fixed asset editor, which takes the action as an int. Its ID
                // field names the new row, but the row is still synchronised from MyItem.ViewName,
                // the same view as plain items.
                FormFixedAssetsUpdate MyFormFixedAssetsUpdate = new FormFixedAssetsUpdate((int)pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface, null);
                if (MyFormFixedAssetsUpdate.ShowDialog() == DialogResult.OK)
                {
                    ID = MyFormFixedAssetsUpdate.ID;
                    FixedAssets MyFixedAssets = new FixedAssets();
                    if (pUpdateAction == ActionTypeENUM.ActionType_Insert)
                    {
                        DataRow MyDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                        MyDataRow[MyFixedAssets.IDFieldName] = MyFormFixedAssetsUpdate.ID;
                        dataTreeGridView1.SourceDataTable.Rows.Add(MyDataRow);
                    }
                    MyFixedAssets.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyItem.ViewName, MyFixedAssets.IDFieldName, ID);
                    MyCurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                        MyFixedAssets.IDFieldName, ID.ToString(), 0, false, false);
                    dataTreeGridView1.SetCursor(MyCurrentColIndex, MyCurrentRowIndex);
                    return;
                }
            }
            else if (ItemType == 2)
            {
                // Type 2 uses the service editor in the same way. Any other ItemType value matches
                // none of the branches, so nothing opens.
                FormServiceUpdate MyFormServiceUpdate = new FormServiceUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface, null);
                if (MyFormServiceUpdate.ShowDialog() == DialogResult.OK)
                {
                    ID = MyFormServiceUpdate.ID;
                    Service MyService = new Service();
                    if (pUpdateAction == ActionTypeENUM.ActionType_Insert)
                    {
                        DataRow MyDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                        MyDataRow[MyService.IDFieldName] = MyFormServiceUpdate.ID;
                        dataTreeGridView1.SourceDataTable.Rows.Add(MyDataRow);
                    }
                    MyService.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyItem.ViewName, MyService.IDFieldName, ID);
                    MyCurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                        MyService.IDFieldName, ID.ToString(), 0, false, false);
                    dataTreeGridView1.SetCursor(MyCurrentColIndex, MyCurrentRowIndex);
                    dataTreeGridView1.Focus();
                }
            }
        }
        #endregion

        #region Кнопки Выбрать Закрыть + кнопки DataTreeGridView1, добавление/обновление/удаление записи
        /// <summary>
        /// Pressing the button "Choose"
        /// Нажатие кнопки Выбрать
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // SelectedIDs is cleared before reading the selection. An empty selection therefore
            // also leaves it empty, and FormItems_FormClosing would report "" if the window is
            // closed afterwards.
            SelectedIDs = "";
            // Builds a comma-separated list from the ID column of the selected source rows. Rows
            // with IDs 5 and 9 give "5,9" and leave SelectedID at 9.
            int[] SelecteRows = dataTreeGridView1.GetSelectedRowIndexes();
            if ((SelecteRows != null) && (SelecteRows.Length > 0))
            {
                for (int i = 0; i < SelecteRows.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelecteRows[i]][MyItem.IDFieldName];
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelecteRows[i]][MyItem.IDFieldName].ToString());
                }
            }
            // With nothing selected, the grid signals that a choice is required and the window
            // stays open.
            if ((SelecteRows == null) || (SelecteRows.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // OKClicked is what tells GetItemID subscribers that a choice was made. Close then
            // raises FormClosing, which fires the event with these values.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Pressing the button "Cancel"
        /// Нажатие кнопки Закрыть
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Calling the filter and applying it to the column
        /// Вызов окна фильтра и его применение в столбце формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Keeps the XML for saving at close, derives the WHERE text that RefreshGrid uses, and
            // hands the filtered table back to the grid.
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Record deletion event
        /// Событие удаления записи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu items and toolbar buttons call the same grid methods. The grid then raises the
            // Before events handled further down, where the actual database work happens.
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// Adding a record event
        /// Событие добавления записи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // InsertNewRecord leads to dataTreeGridView_BeforeInsert, which opens the type chooser
            // and the matching edit dialog.
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// Event modification of the selected record
        /// Событие редактирования выбранной записи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // StartEditing leads to dataTreeGridView_BeforeUpdate, which opens the edit dialog for
            // the current record.
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// Pressing the button "Print preview"
        /// Нажатие кнопки Предварительный просмотр и печать
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// Pressing the button to call the search form
        /// Нажатие кнопки вызова формы поиска
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// Pressing the button to call the form sort
        /// Нажатие кнопки вызова формы сртировки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Pressing the button call the filter form
        /// Нажатие кнопки вызова формы фильтра
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// Pressing the button call the style of form
        /// Нажатие кнопки вызова формы стиля формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// Pressing the button call Export form
        /// Нажатие кнопки вызова формы Экспорта
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport();
        }

        /// <summary>
        /// Pressing the button call Refresh form
        /// Нажатие кнопки вызова формы Обновить данные формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The grid's RefreshGrid raises BeforeRefreshGrid, and
            // dataTreeGridView1_BeforeRefreshGrid reloads the data with the current filter and
            // sort.
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Pressing the button "New Record"
        /// Нажатие кнопки Новая запись
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            // Toolbar twin of addRecordToolStripMenuItem_Click; both end in CallFormUpdate through
            // BeforeInsert.
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// Pressing the button "Edit Current Record"
        /// Нажатие кнопки Редактирования выбранной записи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// Pressing the button "Delete selected record"
        /// Нажатие кнопки удаления выбранной записи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            // Toolbar twin of deleteToolStripMenuItem_Click; the per-row deletion runs in
            // dataTreeGridView1_BeforeStartDelete.
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// Pressing the button "Print preview"
        /// Предварительный просмотр и печать
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// Pressing the button to call the search form
        /// Нажатие кнопки вызова формы поиска
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// Pressing the button to call the form sort
        /// Нажатие кнопки вызова формы сортировки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Pressing the button call the filter form
        /// Нажатие кнопки вызова формы фильтра
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// Pressing the button call the style of form
        /// Нажатие кнопки вызова формы стиля формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// Pressing the button call Export form
        /// Нажатие кнопки вызова формы Экспорта
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport();
        }

        /// <summary>
        /// Pressing the button call Refresh form
        /// Нажатие кнопки вызова формы Обновить данные формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // Toolbar twin of refreshToolStripMenuItem_Click.
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Insert record event
        /// Событие добавления записи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            // Cancelling stops the grid from adding a row itself. The record is created through
            // the edit dialog instead, and the grid row is added only after the dialog returns OK.
            e.Cancel = true;
            CallFormUpdate(ActionTypeENUM.ActionType_Insert, e.AddChild);
        }

        /// <summary>
        /// Ëдит record event
        /// Событие редактирования записи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Cancelling stops in-grid editing; CallFormUpdate opens the dialog for the current
            // row and synchronises that row afterwards.
            e.Cancel = true;
            CallFormUpdate(ActionTypeENUM.ActionType_Update, false);
        }

        /// <summary>
        /// Delete record event
        /// Событие удаления записи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // The grid flags the first row of a delete run. The progress bar is sized to the total
            // number of rows to delete, and each call below advances it by one step.
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            // Deletes the record whose ID is in the source row at e.RowIndex. On failure the
            // progress bar is closed, the grid is told to cancel, and the database errors are
            // shown. Otherwise dataTreeGridView1_AfterEndDelete closes the bar when the run ends.
            if (!MyItem.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyItem.IDFieldName].ToString()), ActiveDatabase))
                    
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true; 
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
            }
            MyDORVOTRO_Interface.Progress(-1);
        }
        
        /// <summary>
        /// Calling up the history of corrections to the record
        /// Вызов истории корректировок записи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// Calling up the history of corrections to the record
        /// Вызов истории корректировок записи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            // Both log entry points go through the grid, which raises BeforeShowLog;
            // dataTreeGridView1_BeforeShowLog opens the record log.
            dataTreeGridView1.ShowRecordLog();    
        }

        /// <summary>
        /// Calling up the import form
        /// Вызов формы импорта
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport();
        }

        /// <summary>
        /// Calling up the import form
        /// Вызов формы импорта
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // The grid shows its import dialog; when the user confirms, it raises ImporFormOKClick
            // with the chosen file and mode.
            dataTreeGridView1.ShowFormImport();
        }

        /// <summary>
        /// Import Data order filling
        /// Загрузка импортированных данных
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            // Reads the chosen file into a DataSet with the grid's import type and path, and then
            // writes it to the database row by row through ListImportData.
            Cursor.Current = Cursors.WaitCursor;
            DataSet ImportedResultsDataSet = new DataSet();
            ImportData MyImportData = new ImportData();
            Item ImportedObject = new Item();
            bool isOK = true;
            bool ImportSucceeded = true;
            // Таблица(и) для загрузки
            //Таблица(0) - головная транзакция
            //Таблица(1) - Связанные таблицы

            //Import data from file to DataSet
            //Импорт данных из файла в DataSet

            isOK = MyImportData.ImportDataSet(MyDORVOTRO_Interface, ref ImportedResultsDataSet,
                dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);
            // Import Data from Dataset to Database
            // Импорт данных из набора данных в БД
            if (isOK)
            {
                // ListImportData returns false only when the back-translated tables fail the
                // structure check. Per-row failures are written into the head table's status
                // columns and are shown later by the result window.
                ImportSucceeded = ListImportData(ActiveDatabase, ImportedResultsDataSet, e.InsertImportedRecords);
            }

            Cursor.Current = Cursors.Default;
            // A file that could not be read at all is reported with ImportData's own description,
            // and nothing else runs.
            if (!isOK)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!",
                    MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }

            // Errors of a failed column check are shown and the import stops.
            if (!ImportSucceeded)
            {
                // A structure failure leaves its messages in ActiveDatabase's error table; they
                // are shown and the grid is left untouched.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName);
                return;
            }

            // Reloads the imported records by ID. ConcatenateIDs joins IDs from the head table
            // with commas, taking the OA_ImportSucceeded column and the value "0" as selection
            // arguments. The resulting table is merged into the grid before the result window
            // opens.
            DataTable ImportResultDatatable = ImportedObject.GetDataTable(ActiveDatabase, 0,
                ImportedObject.IDFieldName + " IN(" +
                MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataSet.Tables[0], ImportedObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")");
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportResultDatatable, ref this.dataTreeGridView1, ImportedObject.IDFieldName))
            {
                // The result window gets the whole DataSet, including the per-row status columns,
                // and is shown without blocking, owned by the parent form.
                FormFormImportResult FormImportResult = new FormFormImportResult(ImportedResultsDataSet, MyDORVOTRO_Interface, 
                    dataTreeGridView1, MyItem.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
                FormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                FormImportResult.Show();
                try
                {
                    // Moves to the first reloaded record. The empty catch covers a reload that
                    // returned no rows, where Rows[0] throws.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                        ImportedObject.IDFieldName, ImportResultDatatable.Rows[0][ImportedObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {
                    ;
                }
            }
        }

        /// <summary>
        /// Import Data from Dataset to Database
        /// Импорт данных из набора данных в БД
        /// </summary>
        /// <param name="pActiveDatabase">database</param>
        /// <param name="ImportedDataSet">Dataset from we import</param>
        /// <returns></returns>
        private bool ListImportData(DataBase pActiveDatabase, DataSet ImportedDataSet,
    bool InsertImportedRecords)
        {
            // Import files may carry translated column headers. Each present table is renamed back
            // to the names in ColumnNamesForImport, so every later lookup can use fixed English
            // names such as "Code" or "Item type".
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, 
                this.GetType().Namespace, ImportedDataSet.Tables[0]);
            // Related tables are optional in the file, so each one is renamed only when it exists.
            // A file with fewer than four tables still fails in CheckImportDataSetColumns.
            if (ImportedDataSet.Tables.Count > 1)
            {
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface,
                this.GetType().Namespace, ImportedDataSet.Tables[1]);
            }
            if (ImportedDataSet.Tables.Count > 2)
            {
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[2], MyDORVOTRO_Interface,
                this.GetType().Namespace, ImportedDataSet.Tables[2]);
            }

            if (ImportedDataSet.Tables.Count > 3)
            {
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[3], MyDORVOTRO_Interface,
                this.GetType().Namespace, ImportedDataSet.Tables[3]);  
            }
            
            // Check for incorrect table structure
            // Проверка правильности структуры импортируемого набора данных
            if (!CheckImportDataSetColumns( ImportedDataSet, InsertImportedRecords))
            {
                // On a structure error no row is written and no status columns are added.
                return false;
            }

            // Check for empty head transaction
            // Проверка на пустую головную транзакцию
            DataTable ImportedTable = ImportedDataSet.Tables[0];
            int RecordCount = ImportedTable.Rows.Count;
            // An empty head table counts as success and returns before the status columns are
            // added.
            if (RecordCount == 0)
            {
                return true;
            }

            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            bool AllIsSuccessful = true;
            int i = 0;
            // These four columns carry each row's outcome: a success flag, plus error code,
            // description and resource DLL on failure. FormFormImportResult receives them with the
            // DataSet.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                // Starts each row as failed, so any exit through the else branch leaves false in
                // the flag.
                row["OA_ImportSucceeded"] = false;
                Item ImportObject = new Item();
                MyDORVOTRO_Interface.Progress(i); i++;

                int ItemType = 0;
                // Item type defaults to 0 when the file has no such column.
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Item type"))
                {
                    ItemType = MyDORVOTRO_Tools.GetIntValue(row["Item type"].ToString());
                }

                // The three steps short-circuit: get or create the Item, copy the row into it,
                // save. fillPropertiesFromImportRow selects related rows by the file's OA_ItemsID,
                // so the ID must not be overwritten until after this call. On success the database
                // ID replaces the file's ID in the row, which for an insert means the newly
                // generated one.
                if (AddChangeItem(out ImportObject, ItemType, InsertImportedRecords, row)
                    && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, ItemType,true, InsertImportedRecords)
                    && ImportObject.Update())
                {
                    row[ImportObject.IDFieldName] = ImportObject.ID;

                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the last logged error is copied into the row. Clearing the error table
                    // afterwards is what lets the next row pass, since AddChangeItem and the fill
                    // methods fail whenever ErrorsCount() is above zero.
                    int j = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (j > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(j);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(j);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(j);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();
            // Reports success once the structure check has passed; row-level results live in the
            // status columns, not in this value.
            return AllIsSuccessful;
        }

        /// <summary>
        /// Add a new object or get the existing one for import
        /// Добавление нового или получение существующего объекта для импорта
        /// </summary>
        /// <param name="row"></param>
        /// <param name="ImportObject"></param>
        /// <returns></returns>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, 
            Item ImportObject)
        {
            // Insert mode creates a new Item; update mode loads the existing one by the ID in the
            // row's ID column, failing when it cannot be read.
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                {
                    return false;
                }
            }
            else
            {
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Check for incorrect table structure
        /// Проверка правильности структуры импортируемого набора данных
        /// </summary>
        /// <param name="ImportedResultsDataSet"></param>
        /// <returns></returns>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            // The file must have exactly as many tables as ColumnNamesForImport, which is four. A
            // file with three gives the message "Wrong number of tables! [3]. Must be [4]." and
            // the import stops.
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> ["
                    + ColumnNamesForImport.Length + "].",
                MyDORVOTRO_Interface.GetInterfaceErrorDescription(1), "", ErrorTypeENUM.ErrorType_Error,
                                Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            // The head table is always checked. A related table is checked only when it holds
            // data, so empty stock unit, location or responsible person sheets need no particular
            // columns.
            for (int i = 0; i < (ColumnNamesForImport.Length); i++)
            {
                if (((i > 0) && (!MyDORVOTRO_Tools.IsDataTableEmpty(ImportedResultsDataSet.Tables[i])))
                    || i == 0)
                {
                    if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Check for incorrect structure of the imported document
        /// Проверка неверной структуры импортируемого документа
        /// </summary>
        /// <param name="ImportedResultsDataTable"></param>
        /// <param name="InsertImportedRecords"></param>
        /// <returns></returns>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, 
            bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {
            for (int i = 0; i < (ColumnNamesForImport.Length); i++)
            {
                // A table passes only when it has an OA_ItemsID column, the key that ties related
                // rows to their head row. A missing column logs error 51003 and fails the import.
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_ItemsID"))
                {
                    ActiveDatabase.ErrorAdd(51003, "", 
                        "<T>Following columns have to be in import file:</T> OA_ItemsID"
                        , "",
                    ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Data export beginning from DATAGRIDVIEW
        /// Подготовка и экспорт данных товаров
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // Cancelling replaces the grid's own export with a fresh database read, so related
            // tables can be exported as well as the visible rows.
            e.Cancel = true;
            Item ListExportObject = new Item();
            // By default the export uses the window's current WHERE filter; with "selected
            // records" it is replaced by an IN list of the IDs in the grid's export table, for
            // example "OA_ItemsID IN (5,9)".
            string WhereSTR = Filter;
            if (e.ExportSelectedRecords)
            {
                WhereSTR =ListExportObject.IDFieldName + " IN ("
                    + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, ListExportObject.IDFieldName, true) + ")";
            }

            DataTable DT = new DataTable();
            // The final true makes ListFillData also fill ListExportObject.ListDataSet; that
            // DataSet, not DT, is what gets exported.
            if (!(ListExportObject.ListFillData(ActiveDatabase, ref DT,0, WhereSTR, SORT_String, true)))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                   System.Reflection.Assembly.GetExecutingAssembly().FullName);
                return;
            }
            ExportData MyExportData = new ExportData();

            // With "visible columns only", the head table is trimmed and reordered like the
            // on-screen grid. The stock unit table follows the style saved under
            // "FormItemsUpdate/StockUnits/MDI", keeping OA_ItemsID and OA_ItemStockUnitsID so its
            // rows stay linked to their items.
            if (e.ExportVisibleColumns)
            {
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ListExportObject.ListDataSet.Tables[0],
                    ListExportObject.IDFieldName, dataTreeGridView1.treeGridView1);
                string StyleXML = dataTreeGridView1.GetGridStyleXML("FormItemsUpdate/StockUnits/MDI", MyDORVOTRO_Interface,
                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] GridColumns = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(StyleXML);
                string[] GridHideColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(StyleXML);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(ListExportObject.ListDataSet.Tables[1],
                    ListExportObject.IDFieldName + ",OA_ItemStockUnitsID", null, GridColumns, GridHideColumns);
            }
            
            // ColumnNamesForImport is passed along with the DataSet, so the export names its
            // columns after the same lists that the import back-translates against.
            if (!(MyExportData.ExportDataSet(MyDORVOTRO_Interface, ListExportObject.ListDataSet,
                e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true,e.AdddRelationHyperlins,
                ListExportObject.IDFieldName,"" ,this.GetType().Namespace)))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }

        }

        /// <summary>
        /// Handle keyboard input
        /// Обработка нажатия горячих клавиш
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormItems_KeyDown(object sender, KeyEventArgs e)
        {
            // Shortcut keys apply only to a standalone window; in an MDI child, Escape and Enter
            // are left to the controls. KeyPreview is on, so the form sees keys before the focused
            // control.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                // Escape closes the window only when DetectFocusOnFormControll approves the
                // current focus.
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                // Enter acts as Choose only when the Choose button is in use, with the same focus
                // test as Escape.
                if (ShowChooseButton)
                {
                    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    {
                        buttonOK_Click(null, null);
                    }
                }
            }
        }
        #endregion

        #region SortFilterStyle
        /// <summary>
        /// Sorting and filtering
        /// Сортировка и фильтрация формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Only stores the new ORDER BY text. RefreshGrid, export and copy use it later, and
            // FormItems_FormClosing saves it as a setting.
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Saving the stylestyle requests and its addition / updating
        /// Сохранение стиля при запросе сохранения стиля и её добавления/обновления
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a style flagged as new is saved right away; FormItems_FormClosing saves the
            // grid style on every close anyway.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        /// <summary>
        /// Call the Form Options
        /// Вызов формы настроек формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        /// <summary>
        /// Call the Form Options
        /// Вызов формы настроек формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }   

        /// <summary>
        /// Show Form Options
        /// Показать настройки формы
        /// </summary>
        private void ShowFormOptions()
        {
            // Both the menu item and the toolbar button lead here, and the grid shows its own
            // options dialog.
            dataTreeGridView1.ShowFormOptions();
        }
        #endregion

        #endregion

        #region Event Function

        /// <summary>
        /// Additional button pressed event
        /// Событие нажатие кнопки дополнительного функционального назначения 
        /// </summary>
        /// <param name="sender">sender object
        /// Объект инициировавший событие</param>
        /// <param name="e">Event arg</param>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // A return value of "-1" asks for a full reload. The reload is marshalled through
            // Invoke. When InvokeRequired is false the handler returns without refreshing.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate { dataTreeGridView1.RefreshGrid(); }));
                }
                return;
            }
            Item ForSyncronization = new Item();
            DataTable TMPDataTable = new DataTable();
            // Otherwise ReturnValue is a comma-separated ID list, for example "12,15". Those
            // records are read from the database into TMPDataTable, and a true result from
            // ShowErrorMessage ends the handler before the grid is touched.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "");
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                System.Reflection.Assembly.GetExecutingAssembly().FullName)) { return; }
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }
            if (dataTreeGridView1.InvokeRequired)
            {
                // Each returned ID is copied from TMPDataTable into the grid's source table, and
                // the grid is repainted. Like the "-1" case, this runs only through Invoke, when
                // InvokeRequired is true.
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    DataTable MyDataTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref MyDataTable,
                            ForSyncronization.IDFieldName, ReturnValues[i]);
                    }
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        #endregion

        #region Copy/Paste

        /// <summary>
        /// Copy handling
        /// Копирование
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CopyMarkedRecords and PasteMarkedRecords raise BeforeCopy and BeforePaste, which
            // lead to CopyToClipboard and PasteFromClipboard.
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Copy handling
        /// Копирование
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Paste handling
        /// Вставка
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.PasteMarkedRecords();
        }

        /// <summary>
        /// Paste handling
        /// Вставка
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.PasteMarkedRecords();
        }

        
        /// <summary>
        /// Copy to Clipboard
        /// Копирование в буфер
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            // The handler does not cancel; it puts the full records of the selected rows on the
            // clipboard as a DataSet.
            CopyToClipboard();
        }
        
        /// <summary>
        /// Paste from Clipboard
        /// Вставка из буфера
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }
        
        /// <summary>
        /// Copy to Clipboard
        /// Копирование в буфер обмена
        /// </summary>
        private void CopyToClipboard()
        {
            // The selected grid rows supply only IDs. The records are read again with ListFillData
            // and its final true argument, so ListDataSet holds the head table and its related
            // tables.
            DataTable RowsForCopy = new DataTable();
            RowsForCopy = dataTreeGridView1.GetDataTableBySelectedRows();
            Item ListExportObject = new Item();
            string WhereSTR = Filter;
            WhereSTR = ListExportObject.IDFieldName + " IN ("
                + MyDORVOTRO_Tools.GetIDsFromDatatable(RowsForCopy, ListExportObject.IDFieldName, true) + ")";

            DataTable DT = new DataTable();
            if (!(ListExportObject.ListFillData(ActiveDatabase, ref DT, 0, WhereSTR, SORT_String, true)))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                   System.Reflection.Assembly.GetExecutingAssembly().FullName);
                return;
            }
            DataSet ExportDataSet = ListExportObject.ListDataSet;
            // The DataSet is placed under the format name "System.Data.DataSet", the same name
            // PasteFromClipboard checks for.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ExportDataSet));
        }

        /// <summary>
        /// Paste from Clipboard
        /// Вставка из буфера
        /// </summary>
        private void PasteFromClipboard()
        {
            // A null clipboard object becomes an empty DataObject, so the format test below is
            // false and nothing is pasted; clipboard content in any other format is ignored too.
            IDataObject data = Clipboard.GetDataObject() ?? new DataObject();
            DataSet PastedDataSet;
            if (data.GetDataPresent("System.Data.DataSet"))
            {
                PastedDataSet = (DataSet)data.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }
            ListPasteData(ActiveDatabase, PastedDataSet);
        }

        /// <summary>
        /// Paste from Dataset to Database
        /// Вставка из набора данных в БД
        /// </summary>
        /// <param name="pActiveDatabase">database</param>
        /// <param name="ImportedDataSet">Dataset from we import</param>
        /// <returns></returns>
        private void ListPasteData(DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            // An empty DataSet or an empty head table ends the paste before the progress bar
            // starts.
            if (PastedDataSet.Tables.Count == 0)
            {
                return;
            }
            int RecordCount = PastedDataSet.Tables[0].Rows.Count;
            if (RecordCount == 0)
            {
                return;
            }
            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int i = 0;
            Item ImportObject = new Item();
            // The row count is taken before pasting. New rows are appended at the end, so this
            // count becomes the index of the first pasted row. With 40 rows, the cursor goes to
            // index 40.
            int ColNum = dataTreeGridView1.CurrentColumnIndex;
            int RowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
            // PasteErrors has the error table's layout. Errors are moved into it before each row
            // and the live table is cleared, so each row's checks start from zero errors. At the
            // end everything gathered is put back into the live table and shown at once.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(i); i++;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                // Pasted data has the layout of ListFillData's output, so "Item type" is read
                // without first checking that the column exists.
                int ItemType = MyDORVOTRO_Tools.GetIntValue(row["Item type"].ToString());

                // Pasting always inserts, never updates, and runs the fill with IsImport false, so
                // "Inventory number" is not copied. Each saved record gets a new grid row, which
                // is then filled from the view by ID.
                if ( AddChangeItem(out ImportObject, ItemType, true, row)
                    && fillPropertiesFromImportRow(row, PastedDataSet, ImportObject,ItemType, false, true)
                    && ImportObject.Update())
                {
                    DataRow MyDataRow = dataTreeGridView1.SourceDataTable.NewRow();
                    MyDataRow[ImportObject.IDFieldName] = ImportObject.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(MyDataRow);
                    ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
                }
            }
            dataTreeGridView1.SetCurrentCell(ColNum, RowIndex);
            MyDORVOTRO_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                        "");
        }

        /// <summary>
        /// Add Change Item
        /// Добавление Изменение Товар
        /// </summary>
        /// <param name="pActiveDatabase"></param>
        /// <param name="NewObject"></param>
        /// <param name="ItemType"></param>
        /// <param name="InsertImportedRecords"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        private bool AddChangeItem(out Item NewObject, int ItemType, bool InsertImportedRecords, DataRow row)
        {
            // Creates a fresh Item. Insert mode calls AddNew, and update mode loads the record
            // named by the row's ID column. The return value of AddNew is not tested; a failure is
            // caught only through ActiveDatabase's error count.
            NewObject = new Item();
            if (InsertImportedRecords)
            {
                NewObject.AddNew(ActiveDatabase);
            }
            else
            {
                if (!NewObject.Get(MyDORVOTRO_Tools.GetIntValue(row[NewObject.IDFieldName].ToString()), ActiveDatabase))
                {
                    return false;
                }
            }
            // Any logged error fails the row, including errors left over from earlier work. That
            // is why ListImportData and ListPasteData clear or move the error table between rows.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fill object properties from import file table row
        /// Наполнение свойств объекта с строчки таблицы импортного файла
        /// </summary>
        /// <param name="row">Row with data</param>
        /// <param name="ImportProperties">Dataset form import file with properties</param>
        /// <param name="ImportObject">Object where properties passed</param>
        private bool fillPropertiesFromImportRow_Items(DataRow row, DataSet ImportedDataSet, Item ImportObject,
            bool IsImport = true, bool InsertImportedRecords=true)
        {
            // Each property is set only when its column exists. A file with just OA_ItemsID and
            // "Sale price" changes the price and leaves every other property as AddNew or Get set
            // it.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Item type"))
            {
                ImportObject.ItemType = (ItemTypeENUM)MyDORVOTRO_Tools.GetIntValue(row["Item type"].ToString());
            }            
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Code"))
            {
                ImportObject.Code = row["Code"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Code contains weight"))
            {
                ImportObject.CodeContainsWeight = MyDORVOTRO_Tools.GetBooleanValue(row["Code contains weight"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Name"))
            {
                ImportObject.Name = row["Name"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Unit"))
            {
                ImportObject.Unit = row["Unit"].ToString();
            }
            // When both group columns exist and both are blank, the group link is cleared by
            // setting OA_ItemGroupID to 0. Otherwise a non-blank group name and a non-blank group
            // code are each applied, so a row with only a code changes the group by code.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Group") && MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Item group code")
                && (MyDORVOTRO_Tools.GetStringValue(row["Group"].ToString()) == "" && MyDORVOTRO_Tools.GetStringValue(row["Item group code"].ToString()) == ""))
            {
                ImportObject.OA_ItemGroupID = 0;
            }
            else
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Group")
                    && MyDORVOTRO_Tools.GetStringValue(row["Group"].ToString()) != "")
                {
                    ImportObject.ItemGroup = row["Group"].ToString();
                }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Item group code")
                    && MyDORVOTRO_Tools.GetStringValue(row["Item group code"].ToString()) != "")
                {
                    ImportObject.ItemGroupCode = row["Item group code"].ToString();
                }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Manufacturer"))
            {
                ImportObject.Manufacturer = row["Manufacturer"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Manufacturer number"))
            {
                ImportObject.ManufacturerNumber = row["Manufacturer number"].ToString();
            }
            DateTime DateValue;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Close date"))
            {
                // An empty cell means no close date: the NULL flag is set, and CloseDate still
                // receives the current time as its value.
                if (string.IsNullOrEmpty(row["Close date"].ToString()))
                {
                    ImportObject.IsCloseDateNULL = true;
                    ImportObject.CloseDate = DateTime.Now;
                }
                else
                {
                    // An unparsable date logs an error with the 1-based row number, "[3]" for the
                    // third row, and leaves CloseDate unchanged. The fill carries on, and the
                    // error count makes the row fail at the end.
                    if (DateTime.TryParse(row["Close date"].ToString(), out DateValue))
                    {
                        ImportObject.CloseDate = DateValue;
                        ImportObject.IsCloseDateNULL = false;
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(0, "", "Close date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error,
                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                    }
                }
            }
            // Same rule as the close date: empty means NULL, and an unparsable value logs an error
            // with the row number.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Date of expiration"))
            {
                if (string.IsNullOrEmpty(row["Date of expiration"].ToString()))
                {
                    ImportObject.IsDateOfExpirationNull = true;
                    ImportObject.DateOfExpiration = DateTime.Now;
                }
                else
                {
                    if (DateTime.TryParse(row["Date of expiration"].ToString(), out DateValue))
                    {
                        ImportObject.DateOfExpiration = DateValue;
                        ImportObject.IsDateOfExpirationNull = false;
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(0, "", "Date of expiration<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error,
                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                    }
                }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
            {
                ImportObject.Comment = row["Comment"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Register parent account"))
            {
                ImportObject.RegisterParentAccount = row["Register parent account"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Item write-off expense account"))
            {
                ImportObject.ItemWriteOffExpenseAccount = row["Item write-off expense account"].ToString();
            }
            // Cost unit follows the group rule: both columns present and both blank clear
            // OA_CostUnitID to 0; otherwise each non-blank name or code is applied.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost unit") && MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost unit code")
                && (MyDORVOTRO_Tools.GetStringValue(row["Cost unit"].ToString()) == "" && MyDORVOTRO_Tools.GetStringValue(row["Cost unit code"].ToString()) == ""))
            {
                ImportObject.OA_CostUnitID = 0;
            }
            else
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost unit")
                    && MyDORVOTRO_Tools.GetStringValue(row["Cost unit"].ToString()) != "")
                {
                    ImportObject.CostUnit = row["Cost unit"].ToString();
                }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost unit code")
                    && MyDORVOTRO_Tools.GetStringValue(row["Cost unit code"].ToString()) != "")
                {
                    ImportObject.CostUnitCode = row["Cost unit code"].ToString();
                }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Sale price"))
            {
                ImportObject.SalePrice = MyDORVOTRO_Tools.GetDoubleValue(row["Sale price"].ToString().ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Sale unit"))
            {
                ImportObject.SaleUnit = row["Sale unit"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Currency"))
            {
                ImportObject.Currencies = row["Currency"].ToString();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "VAT type"))
            {
                // The VAT type must be defined in VATTypeENUM and also lie between 0 and 2. A
                // value such as 5 logs an error and fails the row at once, before any related
                // table is read.
                if ((!Enum.IsDefined(typeof(VATTypeENUM), MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString())))
                    || !(MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString()) >= 0 && MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString()) <= 2))
                {

                    ActiveDatabase.ErrorAdd(-1, "",
                    "<T>Invalid</T> <T>VAT type</T> [" + row["VAT type"].ToString() + "].\n<T>Available</T> <T>Value</T> [0,1]."
                    , "", ErrorTypeENUM.ErrorType_Error,
                    Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                    return false;
                }
                // The checked number is stored as a VATTypeItemENUM, the enum whose names Init
                // shows in the grid.
                ImportObject.VATType = (VATTypeItemENUM)MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString());
            }

            // The inventory number is taken only on import; pasting passes IsImport false and
            // leaves it at the value set by AddNew.
            if (IsImport && MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Inventory number"))
            {
                ImportObject.InventoryNumber = row["Inventory number"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Has a double registration unit"))
            {
                ImportObject.HasDoubleRegisterUnit = MyDORVOTRO_Tools.GetBooleanValue(row["Has a double registration unit"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Excise rate"))
            {
                ImportObject.ExciseRate = MyDORVOTRO_Tools.GetDoubleValue(row["Excise rate"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Excise unit"))
            {
                ImportObject.ExciseUnit = MyDORVOTRO_Tools.GetStringValue(row["Excise unit"].ToString());
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Price increase percentage"))
            {
                ImportObject.PriceIncreasePercentage = MyDORVOTRO_Tools.GetDoubleValue(row["Price increase percentage"].ToString());
            }


            // Master Unit ----------------------------------------------------------------
            // Основная единица измерении-------------------------------------------------
            if (MyVELVETRO_Tools.IsColumnExists(ImportObject.ItemUnitsView, "Checked"))
            {
                // Every existing unit row is unchecked first, so only the units ImportDataTable
                // brings in from the file are left checked.
                for (int i = 0; i < ImportObject.ItemUnitsView.Rows.Count; i++)
                {
                    ImportObject.ItemUnitsView.Rows[i]["Checked"] = false;
                }
            }

            // Picks the stock unit rows whose OA_ItemsID equals this head row's ID as text, for
            // example "[OA_ItemsID]= '12'". They are merged into ItemUnitsView by
            // OA_ItemStockUnitsID, either inserted or updated according to InsertImportedRecords.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[1], "OA_ItemStockUnitsID"))
            {
                DataRow[] ItemStockUnits = ImportedDataSet.Tables[1].Select("[OA_ItemsID]= '" + row["OA_ItemsID"].ToString() + "'");
               
                MyDORVOTRO_Tools.ImportDataTable(ItemStockUnits, ImportObject.ItemUnitsView, "OA_ItemStockUnitsID",
                    InsertImportedRecords, "Related unit quantity,Related unit,Measure");
            }
                // Items locations-------------------------------------------------------------
                // Места расположения товаров---------------------------------------------------
                if ((ImportedDataSet.Tables.Count > 2) &&
               (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[2], "OA_ItemLocationsID")))
                {
                    // Locations need a database key. A working OA_CostCentreLocationsID column is
                    // added to the file's location table when it is missing, so the looked-up keys
                    // have somewhere to go.
                    if (!MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[2], "OA_CostCentreLocationsID"))
                    {
                        ImportedDataSet.Tables[2].Columns.Add("OA_CostCentreLocationsID", typeof(int));
                    }

                    // Both name columns are needed to find the key; without them an error is
                    // logged and the row fails at the final error count.
                    if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[2], "Cost centre") &&
                        MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[2], "Location"))
                    {
                        foreach (DataRow Location in ImportedDataSet.Tables[2].Select("[OA_ItemsID]= '" + row["OA_ItemsID"].ToString() + "'"))
                        {
                            // Rows with a blank cost centre or location are skipped, not reported,
                            // and their OA_CostCentreLocationsID stays empty.
                            if (Location["Cost centre"].ToString() != "" && Location["Location"].ToString() != "")
                            {
                                // Looks up the location key by cost centre name and location name.
                                // Single quotes in the names are doubled for the SQL literal, and
                                // the query runs on the current connection and transaction.
                                string strValue = MyDORVOTRO_Tools.GetValue(
                                    "SELECT [OA_CostCentreLocationsID]  FROM [OA_CostCentre] RIGHT JOIN [OA_CostCentreLocations] ON [OA_CostCentre].[OA_CostCentreID]=[OA_CostCentreLocations].[OA_CostCentreID]"
                                    + "  WHERE [OA_CostCentre].[Name]=N'" + Location["Cost centre"].ToString().Replace("'", "''") + "' AND [OA_CostCentreLocations].[Location]=N'" +
                                    Location["Location"].ToString().Replace("'", "''") + "'",
                                    ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                                    ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                                // A result that GetIntValue turns into 0 means no match; an error
                                // naming the cost centre and location is logged, and the row
                                // fails.
                                if (MyDORVOTRO_Tools.GetIntValue(strValue) != 0)
                                {
                                    Location["OA_CostCentreLocationsID"] =
                                        MyDORVOTRO_Tools.GetIntValue(strValue);
                                }
                                else
                                {
                                    ActiveDatabase.ErrorAdd(-1, "",
                                        "<T>Table</T> 2. <T>No location!</T> [" + Location["Cost centre"].ToString() + "],[" +
                                        Location["Location"].ToString() + "].", "",
                                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                        this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                                }
                            }
                        }
                    }
                    else
                    {
                        ActiveDatabase.ErrorAdd(-1, "",
                            "<T>Fields required!</T> [<T>Cost centre</T>], [<T>Location</T>]", "", ErrorTypeENUM.ErrorType_Error,
                            Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                    }

                    // The matching location rows are merged into DataTableLocationsView by
                    // OA_ItemLocationsID, taking only the looked-up OA_CostCentreLocationsID.
                    DataRow[] ItemLocation = ImportedDataSet.Tables[2].Select("[OA_ItemsID]= '" + row["OA_ItemsID"].ToString() + "'");
                    MyDORVOTRO_Tools.ImportDataTable(ItemLocation, ImportObject.DataTableLocationsView, "OA_ItemLocationsID",
                        InsertImportedRecords, "OA_CostCentreLocationsID");
                }
                // Responcible Persons-------------------------------------------------------------
                // Ответственные лица--------------------------------------------------------------
                if ((ImportedDataSet.Tables.Count > 3) &&
                    (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[3], "OA_ItemResponsiblePersonID")))
                {
                    // Responsible persons come from the fourth table when it exists and has its
                    // key column. They are merged by OA_ItemResponsiblePersonID with the
                    // debtor/creditor ID, cost centre and "Transmetted" columns.
                    DataRow[] ItemResponsiblePerson = ImportedDataSet.Tables[3].Select("[OA_ItemsID]= '" + row["OA_ItemsID"].ToString() + "'");
                    MyDORVOTRO_Tools.ImportDataTable(ItemResponsiblePerson, ImportObject.DataTableResponsiblePersonView, "OA_ItemResponsiblePersonID",
                        InsertImportedRecords, "OA_DebitorCreditorID,Cost centre,Transmetted");
                }
                //-----------------------------------------------------------------------------

                //Check if values are set correctly
                //Проверка установки значений верно
                if (ActiveDatabase.ErrorsCount() > 0)
                {
                    // Errors logged anywhere above without an early return, such as bad dates or
                    // missing locations, fail the row here.
                    return false;
                }

            return true;
        }

        /// <summary>
        /// Check the ID in the import tables
        /// Проверка ID в импортируемых таблицах
        /// </summary>
        /// <param name="ImportedDataSet">Import dataset
        /// Набор данных импорта</param>
        /// <param name="IDFieldName">ID name
        /// Имя поля ID</param>
        /// <param name="TableName">Table name 
        /// Имя таблицы</param>
        /// <param name="row"></param>
        private void CheckIDinRelatedTable(DataSet ImportedDataSet, string IDFieldName, string TableName, DataRow row
            , int TableIndex)
        {
            // Runs only when the head table has a single row. It logs error 51195 if the related
            // table has rows but none with this ID. The error is read back at the head row's
            // index, 0 in this case, appended to the row's description, and then cleared from the
            // error table.
            if (ImportedDataSet.Tables[0].Rows.Count == 1)
            {
                DataRow[] ItemProperty = ImportedDataSet.Tables[TableIndex].Select(IDFieldName + "='" + row[IDFieldName].ToString() + "'");
                if ((ItemProperty.Length == 0) && (ImportedDataSet.Tables[TableIndex].Rows.Count != 0))
                {
                    ActiveDatabase.ErrorAdd(51195, "", "[" + IDFieldName + "]=" + row[IDFieldName].ToString() + ". <T>cann't found in table</T>: <T>" + TableName + "</T>"
                        + " [Table" + TableIndex + "]", MyDORVOTRO_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error,
                        Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ImportedDataSet.Tables[0].Rows.IndexOf(row));
                    row["OA_ImportErrorDescriprion"] = row["OA_ImportErrorDescriprion"] +
                        (row["OA_ImportErrorDescriprion"].ToString() == "" ? "" : "\n") + ActiveDatabase.ErrorComment(ImportedDataSet.Tables[0].Rows.IndexOf(row));
                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                }
            }
        }

        /// <summary>
        /// Fill object properties from import file table row
        /// Наполнение свойств объекта с строчки таблицы импортного файла
        /// </summary>
        /// <param name="row">Row with data</param>
        /// <param name="ImportProperties">Dataset form import file with properties</param>
        /// <param name="ImportObject">Object where properties passed</param>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, Item ImportObject,
            int ItemType, bool IsImport = true, bool InsertImportedRecords = true)
        {
            // Every row needs a value in its ID column, even when inserting, because related rows
            // are matched by it. A blank ID logs an error with the 1-based row number.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName
                    + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error,
                             Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }
            if (!fillPropertiesFromImportRow_Items(row, ImportedDataSet,
                 ImportObject, IsImport, InsertImportedRecords))
            {
                return false;
            }

            //Check if values are set correctly
            //Проверка установки значений верно
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                // A second error check covers any error logged during the fill that did not
                // already return false.
                return false;
            }
            return true;
        }

        #endregion

        #region DrillDown
        /// <summary>
        /// Drill down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button opens its drop-down, just like the arrow
            // does.
            this.toolStripButtonDrillDown.ShowDropDown();
        }
        #endregion

        /// <summary>
        /// Colours and relabels cells from the source row at the same index as the grid row. The
        /// empty catch swallows any failure, such as a missing column or a row index outside the
        /// source table, and the cell is left with default formatting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow row = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];
                switch (this.dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    // The "Code" text colour marks the kind of record. Type "0" uses the commodity
                    // colours and "1" the fixed asset colours. Every other value, including an
                    // empty one, uses the service colours.
                    case "Code":
                        if (row["Item type"].ToString() == "0")//Commodity
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                        }
                        else if (row["Item type"].ToString() == "1")//Fixed assets
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                        }
                        else//Service
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                        }
                        break;
                    // Shows the translated type name for values 0 to 2; any other number is
                    // displayed as stored.
                    case "Item type":
                        int ItemTypesIndex = MyDORVOTRO_Tools.GetIntValue(row["Item type"].ToString());
                        if (ItemTypesIndex >= 0 && ItemTypesIndex <= 2)
                        {
                            e.Value = ItemTypes[ItemTypesIndex];
                        }
                        break;
                    // Same lookup for VAT type using VATTypesItem; values outside 0 to 2 stay as
                    // raw numbers.
                    case "VAT type":
                        int i = MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString());
                        if (i >= 0 && i <= 2)
                        {
                            e.Value = VATTypesItem[i];
                        }
                        break;
                }

                //Written off
                if (row["Written off"].ToString() == "True")
                {
                    // Applies to every cell of the row, and the first matching status wins. The
                    // order is written off, then closed, then expired, then closed by
                    // disintegration, then closed by integration. A written-off row with a close
                    // date therefore gets only the written-off style.
                    System.Drawing.Color WrittenOffBackColor = System.Drawing.Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = WrittenOffBackColor;
                    e.CellStyle.ForeColor = System.Drawing.Color.FromArgb(190, 0, 0);
                    e.CellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(252, 220, 222);
                }
                //Closed
                else if (!DBNull.Value.Equals(row["Close date"]))
                {
                    // Any non-null "Close date" marks the row as closed; only the background
                    // changes.
                    System.Drawing.Color ClosedBackColor = System.Drawing.Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = ClosedBackColor;
                }
                //Expired
                else if (!DBNull.Value.Equals(row["Date of expiration"])
                    && MyDORVOTRO_Tools.GetDateTimeValue((DateTime)row["Date of expiration"], true) < ServerDate.Date)
                {
                    // Expired means an expiration date before the server's date, comparing dates
                    // only. With ServerDate on the 10th, an item expiring on the 9th is coloured
                    // and one expiring on the 10th is not.
                    System.Drawing.Color ExpiredBackColor = System.Drawing.Color.FromArgb(215, 255, 215);
                    e.CellStyle.BackColor = ExpiredBackColor;
                }
                //Closed by desintegration
                else if (row["Closed by desintegration"].ToString() == "True")
                {
                    // Rows closed by disintegration share the pink background but get a navy
                    // foreground.
                    System.Drawing.Color DesintegrationBackColor = System.Drawing.Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = DesintegrationBackColor;
                    e.CellStyle.ForeColor = System.Drawing.Color.Navy;
                    e.CellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(215, 215, 255);
                }
                //Closed by integration
                else if (row["Closed by integration"].ToString() == "True")
                {
                    // Rows closed by integration share the pink background with a green
                    // foreground.
                    System.Drawing.Color IntegrationBackColor = System.Drawing.Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = IntegrationBackColor;
                    e.CellStyle.ForeColor = System.Drawing.Color.Green;
                    e.CellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(185, 255, 185);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Requesting delete action alert
        /// Уведомление о запросе действия удаления
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        /// <summary>
        /// Requesting after delete action alert
        /// Уведомление после запроса действия удаления
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress bar that dataTreeGridView1_BeforeStartDelete opened at the start
            // of the run.
            MyDORVOTRO_Interface.ProgressFinish();
        }

        #region Attach
        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void ShowAttach()
        {
            // Without a current row nothing opens. Otherwise the dialog is modal, and once it
            // closes the row is read again from the view, so the grid shows any change made in the
            // dialog.
            int ID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyItem.IDFieldName].ToString());
            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, 
                MyDORVOTRO_Interface, 0, ID);
            MyFormBinaryDocuments.ShowDialog();
            MyItem.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyItem.ViewName, MyItem.IDFieldName, ID);
            
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            // The event is not cancelled; the form only opens its own binary documents dialog for
            // the current row.
            ShowAttach();
        }

        /// <summary>
        /// Open FormRecordLog for current item record
        /// Открыть FormRecordLog для текущей записи item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            // Cancelling replaces the grid's own log with FormRecordLog for OA_Items. With no
            // current row, ID stays 0.
            e.Cancel = true;
            int ID = 0;
            if (e.RowIndex >= 0)
            {
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString());
            }
            FormRecordLog MyFormRecordLog = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Items", ID, true);
            // Restores chosen in the log window come back through EventMaintRestoreLog. The window
            // is shown without blocking, owned by the parent form.
            MyFormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
        }

        /// <summary>
        /// Record change restoration
        /// Восстановить исправление записи
        /// </summary>
        /// <param name="selder"></param>
        /// <param name="e"></param>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            // A new JaldaDorTools is made for each restore request. GetRestoredRecord receives
            // each restored record through AfterRestoreLog.
            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
            MyJaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "");
        }

        /// <summary>
        /// Receipt of recovered record and refresh data
        /// Получение восстановленной записи и обновление данных
        /// </summary>
        /// <param name="selder"></param>
        /// <param name="e"></param>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            // The restored record gets a new grid row holding just its ID, which
            // ListSynchronizeOneRecord then fills from the view. The statistics are refreshed and
            // the cursor goes to that row in the column that was current.
            int MyCurrentColIndex = dataTreeGridView1.GetGridViewColIndex();

            DataRow MyDataRow = dataTreeGridView1.SourceDataTable.NewRow();
            MyDataRow[MyItem.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(MyDataRow);

            MyItem.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyItem.ViewName, MyItem.IDFieldName, e.IDValue);
            int MyCurrentRowIndex =
                (((MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1,
                   MyItem.IDFieldName, e.IDValue.ToString(), 0, false))));
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(MyCurrentColIndex, MyCurrentRowIndex);
            dataTreeGridView1.Focus();
        }

        #endregion
     
        /// <summary>
        /// Form destroy
        /// Разрушить форму
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormItems_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the table and every helper object. Nothing in the form may call them after
            // this; when EnableLaunchGCC is "1" a collection is forced at the end.
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyItem.Dispose();
            MyTools.Dispose();
            dataTreeGridView1.Dispose(); //есть IDisposable

            //Больше не использую инн тут.Если нужно кому то освободить память можно запустить сборщик мусора
            //Но по замерам значания очень разные
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu item and toolbar button both open the grid's grouping dialog.
            dataTreeGridView1.ShowFormGroup();
        }

        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }
        #region Private Data

        /// <summary>
        /// The loaded item list. Init binds it to the grid, RefreshGrid replaces it, and
        /// FormItems_FormClosed sets it to null.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// Display names for VAT types 0 to 2, set in Init and translated in FormItems_Load.
        /// </summary>
        private string[] VATTypesItem = new string[3];
        /// <summary>
        /// Display names for item types 0 to 2, filled the same way as VATTypesItem.
        /// </summary>
        private string[] ItemTypes = new string[3];
        /// <summary>
        /// Business object used for list loads, deletions and single-row synchronisation. Its
        /// IDFieldName and ViewName name the grid's key column and source view.
        /// </summary>
        Item MyItem = new OA_BusinessObject.Item();
        OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();
        /// <summary>
        /// Comma-separated item IDs. The caller's value is used to preselect rows, and
        /// buttonOK_Click replaces it with the chosen IDs; both are reported through GetItemID at
        /// close.
        /// </summary>
        public string SelectedIDs = "";
        private string DBName;
        private DataBase ActiveDatabase;
        private ResourceManager LocRM;
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private bool ShowChooseButton;
        private OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Set only by buttonOK_Click; it tells GetItemID subscribers whether the close came from a
        /// choice.
        /// </summary>
        private bool OKClicked;
        /// <summary>
        /// Server date read in Init and on each refresh, used to find expired items.
        /// </summary>
        private DateTime ServerDate;

        #endregion

        

    }
}
