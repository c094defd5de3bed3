/*
 * Shows buyer orders in a DataTreeGridView and handles every grid action for them, either embedded
 * as an MDI child or as a dialog for choosing records. The constructors copy database state before
 * InitializeComponent runs, and Init then loads the filter and sort, fills the list through the
 * OrdersFromByuers business object and binds it to the grid. Insert, update and duplicate open
 * FormOrdersFromByuerUpdate without waiting; its callback merges the saved record back into the
 * grid. Import and paste send each header row through DetectCodeAndParent,
 * fillPropertiesFromImportRow and Update, reading and clearing the shared ActiveDatabase error
 * table between rows. On closing, the form saves filter, sort and style and raises
 * GetOrdersFromByuersID with the chosen IDs.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using VELVETRO;
using OA_BusinessObject;

namespace JaldaDor
{
    /// <summary>
    /// Klase atver formu, uz kuras tiek noradīti pircēju pasūtījumi un detalizācija
    /// </summary>
    public partial class FormOrdersFromByuers : Form, TranslateMDI
    {
        #region Variables

        /// <summary>
        /// Set to true only while the import dialog is open and set back to false when
        /// ShowFormImport returns.
        /// </summary>
        private bool IsExportImport = false;
        /// <summary>
        /// Handed unchanged to SetDataSourse as its last argument.
        /// </summary>
        private string TaskMenuGUID = "7C1CFD45-8B15-4D7B-9752-4B11CE5CA7B3";

        /// <summary>
        /// Two comma-separated column lists: index 0 for the order header table and index 1 for the
        /// order lines table. Import uses them to back-translate headers, CheckImportDataSetColumns
        /// needs exactly this many tables (two), and export and the import result form receive the
        /// same array.
        /// </summary>
        private string[] ColumnNamesForImport = new string[] { "OA_TransactionsID,Document date,Due date,Supplier,Supplier address,Comment,Document number,Buyer code,Cost centre,Receiver code,Receiver address,Is rate fixed,Currency,Rate,Price type,Status",
                                                               "OA_TransactionsID,OA_ManagerialEntriesID,OA_ItemsID,Unit,Amount,Excise,ExciseRate,Quantity,VAT,VATRate,Quantity in register unit,Cost centre,Comment" };

        /// <summary>
        /// Part of every settings key, such as this.Name + "/" + DBName, so each database keeps its
        /// own filter and sort.
        /// </summary>
        private string DBName;
        /// <summary>
        /// Shared helper for settings, translation, error display and grid searches; disposed in
        /// FormClosed.
        /// </summary>
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// The form's own business object, used for the list, IDFieldName, ViewName, delete and
        /// single-row sync. Import, paste, copy and export each create a new OrdersFromByuers
        /// instead, so this object's loaded state is left alone.
        /// </summary>
        private OA_BusinessObject.OrdersFromByuers MyOrdersFromByuer = new OA_BusinessObject.OrdersFromByuers();
        /// <summary>
        /// Holds the list rows. RefreshGrid replaces it, and the filter and refresh handlers pass
        /// the new table back to the grid through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Converts strings into int, double, bool and string values, and reads IDs from tables;
        /// disposed in FormClosed.
        /// </summary>
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();

        /// <summary>
        /// Errors from every business call gather in its ErrorDataTable; import and paste read its
        /// last row and clear it so that each record starts with no errors.
        /// </summary>
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Stays null until TranslateMDIForm runs; the VATTypes loop and the delete error message
        /// both need it.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Decides which one of the two connections the constructors keep.
        /// </summary>
        private bool isDBCompactEdition = false;
        /// <summary>
        /// Gives progress display, settings storage and error text; every progress bar and every
        /// saved setting goes through it.
        /// </summary>
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// Stays false with the first constructor and defaults to true in the second. It decides
        /// whether the Choose and Close buttons are shown and whether Enter acts as Choose.
        /// </summary>
        private bool ShowChooseButton = false;

        /// <summary>
        /// After Choose it holds the ID of the last selected row, for callers that expect a single
        /// record.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// MDIChildForm means the form is embedded and keeps its own saved filter; any other value
        /// runs the dialog layout.
        /// </summary>
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Translated VAT type names. Each index is the enum value plus one, so index 0 holds the
        /// name for value -1 and index 3 the name for value 2.
        /// </summary>
        private string[] VATTypes = new string[4];
        /// <summary>
        /// Comma-separated IDs. The value passed in picks the rows selected on load; buttonOK_Click
        /// rewrites it, and closing hands it to GetOrdersFromByuersID.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// FilterXML is the filter as the grid's filter dialog builds it, Filter is the WHERE text
        /// derived from it, and SORT_String is the ORDER text. The three are kept in step so that
        /// list reads and saved settings agree.
        /// </summary>
        private string FilterXML = "";
        private string SORT_String = "";
        private string Filter = "";
        
        /// <summary>
        /// Becomes true only in buttonOK_Click, so the closing event can tell Choose apart from
        /// Close or Escape.
        /// </summary>
        private bool OKClicked = false;

        /// <summary>
        /// lietotājs atbildējis uz jautājumu par pirmo ielīmēšanu
        /// </summary>
        private bool FistrQuesTionInPaste = false;

        /// <summary>
        /// Set back to false at the end of each paste.
        /// </summary>
        private bool CreateEntriesInCasePaste = false;

        #endregion

        #region Events

        /// <summary>
        /// Pēc atvērtās formas aizvēršanas, atgriež izvēlētā ieraksta ID vērtību
        /// </summary>
        public event GetOrdersFromByuersIDEventHandler GetOrdersFromByuersID;

        /// <summary>
        /// Raises the event only when there is a subscriber, so a form opened without a listener
        /// still closes without error.
        /// </summary>
        protected virtual void OnGetOrdersFromByuersID(GetOrdersFromByuersIDEventArgs e)
        {
            if (GetOrdersFromByuersID != null)
            {
                GetOrdersFromByuersID(this, e);
            }
        } 

        #endregion

        #region Construktors

        /// <summary>
        /// Klases konstruktors, kas defina nepieciešamas vērtības izgadījumā, ja forma tiek palaista ORIS saskarnes režīmā
        /// </summary>
        /// <param name="pOAFormShowMode">OA formas aktivizācijas režīms</param>
        /// <param name="pActiveDatabase">Aktīva datubāze</param>
        /// <param name="pORIS_Interface">ORIS saskarnes parametri</param>
        public FormOrdersFromByuers(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
                                    OA_BusinessObject.DataBase pActiveDatabase,                                     
                                    OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // This constructor leaves SelectedIDs, Filter and SORT_String empty and
            // ShowChooseButton false, so in dialog mode it lists all orders without the choose
            // buttons.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            
            this.DBName = pActiveDatabase.DatabaseName;

            // Only the connection that matches the database edition is stored; the other field
            // stays null.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyORIS_Interface = pORIS_Interface;

            // The controls must exist before Init, because Init changes their visibility, layout
            // and data source.
            InitializeComponent();

            // Init failures are logged in the database error list instead of being thrown, so the
            // form is still created, and Load shows the logged errors.
            try
            {
                Init();
            }
            catch (System.Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);

            }
        }

        /// <summary>
        /// Klases konstruktors, kas defina nepieciešamas vērtības parastas inicializācijas gadījumā
        /// </summary>        
        /// <param name="pOAFormShowMode">OA formas aktivizācijas režīms</param>
        /// <param name="pActiveDatabase">Aktīva datubāze</param>
        /// <param name="pORIS_Interface">ORIS saskarnes parametri</param>
        /// <param name="pSelectedIDs">Datubāzes tabulas datu ierakstu identifikatori</param>
        /// <param name="pFilter_String">Filtra teikums, kurš būs pievienots SQL krātuves procedūrai, kura atgriezīs datus</param>
        /// <param name="pSORT_String">Kārtošanas teikums, kurš būs pievienots SQL krātuves procedūrai, kura atgriezīs datus</param>
        /// <param name="pShowChooseButton">Vai parādīt formu, kura atļauj no saraksta izvēlēties nepieciešamos ierakstus</param>
        public FormOrdersFromByuers(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
                                    OA_BusinessObject.DataBase pActiveDatabase,                                     
                                    OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
                                    string pSelectedIDs = "",
                                    string pFilter_String = "",
                                    string pSORT_String = "",
                                    bool pShowChooseButton = true)
        {
            // The dialog constructor also takes preselected IDs, a caller filter and sort, and
            // whether to show the Choose button.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;

            SelectedIDs = pSelectedIDs;
            // In dialog mode this string is treated as filter XML: Init copies it to FilterXML and
            // only then turns it into a WHERE clause.
            Filter = pFilter_String;
            SORT_String = pSORT_String;

            this.DBName = pActiveDatabase.DatabaseName;

            ShowChooseButton = pShowChooseButton;

            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            // A form with no owner gets its own taskbar button, so it can still be found when it
            // is not tied to a parent window.
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }

            // As in the other constructor, errors from Init go into the database error list and
            // are not thrown.
            try
            {
                Init();
            }
            catch (System.Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }        

        #endregion

        #region Methods

        /// <summary>
        /// Inicializācijas funkcija
        /// </summary>
        void Init()
        {
            // MDI mode uses the thread cursor and lets the grid fill the client area with no
            // buttons; dialog mode uses the application-wide wait cursor and lays the tool strips
            // out by hand.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;

                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                Application.UseWaitCursor = true;
                // Lets the wait cursor appear before the long list load starts.
                Application.DoEvents();

                this.MinimizeBox = false;

                toolStripAction.Visible = true;
                toolStripTools.Visible = true;
                toolStripMiscellaneous.Visible = true;

                // With AutoSize off the strips keep their designer widths, which the position
                // arithmetic below depends on.
                toolStripAction.AutoSize = false;
                toolStripTools.AutoSize = false;
                toolStripMiscellaneous.AutoSize = false;

                // The strips sit in one row: with the designer widths the action strip spans X 0
                // to 179, tools starts at 179, and with width 354 the miscellaneous strip starts
                // at 533.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // The grid begins right under the strip row, at Y 25 with the designer height.
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;

                    // Without buttons the grid also covers the button row. With designer values
                    // (button Y 389, height 24, strip bottom 25) this gives 389 - 25 + 24 - 2 =
                    // 386, against 389 - 25 - 2 = 362 when the buttons stay.
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
                }
            }

            #region Uzliek vajadzīgo vērtību Tools izvēlnes pogām

            // Turns on every grid feature, and with it the matching tool strip buttons and menu
            // items, all of which the designer creates disabled.
            this.dataTreeGridView1.EnableInsert = true;
            this.dataTreeGridView1.EnableDuplicate = true;
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableDelete = true;

            this.dataTreeGridView1.EnableQuickSearch = true;

            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableImport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableRecordLog = true;
            this.dataTreeGridView1.EnableAttach = true;

            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableGroup = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;

            this.dataTreeGridView1.EnableFormOptions = true;

            this.dataTreeGridView1.EnableDrillDown = true;

            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnablePaste = true;

            #endregion

            // Sorting leads to a grid refresh; AfterConstructSort only stores SORT_String, and
            // RefreshGrid then reads the data again with it.
            this.dataTreeGridView1.ForceRefrerGridAfterSort = true;

            // In MDI mode the saved filter and sort replace whatever the constructor set. With
            // database Shop the key is FormOrdersFromByuers/Shop.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)   // ORIS saskarnes režīms
            {
                this.MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else // Parasta dialoga režīms
            {
                // In dialog mode the caller's filter is used, and the sort is read from a separate
                // key only when the caller gave none. With database Shop that key is
                // FormOrdersFromByuers/SelectionShop, with no separator before the database name.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }

            // A failed read shows the errors, and the form still binds whatever DataTable holds.
            if (!MyOrdersFromByuer.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;

            // The namespace tells the grid which resources to use for translation.
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the data and also gives the grid the tool strips and the Tools menu, so the
            // grid enables and drives those items itself; FilterXML and SORT_String set its
            // starting filter and sort.
            dataTreeGridView1.SetDataSourse( DataTable,
                                             ActiveDatabase,
                                             null,
                                             MyOrdersFromByuer.ViewName,
                                             this.Name,
                                             MyORIS_Interface,
                                             FilterXML,
                                             SORT_String,
                                             toolStripTools,
                                             toolStripMiscellaneous,
                                             toolsToolStripMenuItem,
                                             TaskMenuGUID);

            // Must run before the VATTypes loop, because that loop translates with the LocRM set
            // here.
            TranslateMDIForm();

            // Fills index i with the name of enum value i - 1: i = 0 gives value -1 and i = 3
            // gives value 2. CellFormatting reverses this with value + 1.
            for (int i = 0; i < VATTypes.Length; i++)
            {
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(((VATTypeENUM)(i - 1)).ToString(),LocRM);
            }

            // Resets the same cursor that Init set at its start for the current mode.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors gathered during setup, such as a failed settings read or data load.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }

        /// <summary>
        /// Procedūra uzaicina atkārtoti lasīt saraksta datus no datubāzes un veic mainīgo ListDataSet un DataTable atkārtotu inicializāciju
        /// </summary>
        private void RefreshGrid()
        {
            // Drops the old table first, so the optional collection can free it before the new
            // table is filled.
            DataTable = null;
            // The collection runs only when the database setting EnableLaunchGCC is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            // Fills the table again using the current Filter and SORT_String, so callers must
            // update those before calling and then give DataTable back to the grid.
            MyOrdersFromByuer.ListRefresh(ref DataTable, Filter, SORT_String, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }

        #region Translate

        /// <summary>
        /// Formas un lietotās kontroles tulkošana
        /// </summary>
        public void TranslateMDIForm()
        {
            // Translates the form's controls and keeps the resource manager for later string
            // translation and error display.
            LocRM = MyVELVETRO_Tools.TranslateForm(this.GetType().Assembly.FullName, this, MyORIS_Interface);
        }

        #endregion

        #region Methods for form events

        /// <summary>
        /// Ielādējot dialoga formu, tiek atjaunotas saskarnes iestatījumu vērtības no ORIS datnes, kura norādīta ORIS ini datnē
        /// </summary>
        private void FormOrdersFromByuers_Load(object sender, EventArgs e)
        {
            // Restores the saved form options through MyORIS_Interface; SaveFormOptionsInToUI in
            // FormClosing writes them back.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);


            #region Parāda paziņojumu par kļūdām

            // Shows errors logged while the constructor or Init ran, since those were stored and
            // not thrown.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            #endregion

            // Focuses the inner grid so keyboard shortcuts and Enter work on it at once.
            dataTreeGridView1.treeGridView1.Select();

            // Selects the rows whose IDs are in SelectedIDs; GetStringValue passes the comma list
            // on in string form.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(this.SelectedIDs), dataTreeGridView1, MyOrdersFromByuer.IDFieldName);
        }

        /// <summary>
        /// Settings are written under the same keys that Init reads. MDI mode saves both filter and
        /// sort, while dialog mode saves only the sort under the Selection key, so a caller's
        /// filter is never saved.
        /// </summary>
        private void FormOrdersFromByuers_FormClosing(object sender, FormClosingEventArgs e)
        {
            #region Saglabā saskarnes iestatījumus ORIS ini datnē

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)   // ORIS saskarnes režīms
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);        
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            #endregion

            // The grid's column style is saved while the grid still exists, before FormClosed
            // disposes it.
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Raised on every close, including Close and Escape. OKClicked tells them apart, and
            // when Choose was not used SelectedIDs still holds the IDs passed to the constructor.
            OnGetOrdersFromByuersID(new GetOrdersFromByuersIDEventArgs(SelectedIDs, OKClicked));
        }

        #endregion

        #region Methods for dataTreeGridView events

        /// <summary>
        /// Apstrādā notikumu, kad filtrs ir uzstādīts. Iestata vēl nepieciešamos parametrus un atjauno sarakstu
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            // Filter must be updated before RefreshGrid, because RefreshGrid reads it; the new
            // table goes back to the grid through e.pDatatable.
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Apstrādā notikumu, kad nepieciešams atvērt formu jauna ieraksta pievienošanai
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            // Cancels the grid's own insert and opens the order edit form in insert mode (action
            // 0). When Duplicate is set, the current row's ID is passed in too.
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Apstrādā notikumu, kad nepieciešams atjaunot sarakstu 
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            // The grid asks for fresh data; this reads it with the current filter and sort and
            // gives the table back.
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Apstrādā notikumu, kad sākas dzēšana
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // Called for each row being deleted; the progress bar starts only on the first call,
            // sized to the number of rows.
            if (e.IsProgressStart)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            // Deletes by the ID in the source row at e.RowIndex; a non-numeric ID value makes
            // int.Parse throw.
            if (!MyOrdersFromByuer.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyOrdersFromByuer.IDFieldName].ToString()), this.ActiveDatabase))
            {
                // On failure the progress bar is closed and e.Cancel stops the rest of the delete
                // before the errors are shown.
                MyORIS_Interface.ProgressFinish();
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
            }

            // Moves the progress bar one step for each row handled.
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Apstrādā notikumu, kad nepieciešams atvērt formu esošā ieraksta atjaunošanai
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            // Cancels editing in the grid and opens the edit form in update mode (action 1) for
            // the current row.
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }
        #endregion

        /// <summary>
        /// Apstrādā notikumu, kad tiek nospiesta poga OK
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Builds a comma list of the selected rows' IDs. Rows with IDs 5 and 9 give
            // SelectedIDs "5,9" and SelectedID 9.
            SelectedIDs = "";
            int[] MyRows = dataTreeGridView1.GetSelectedRowIndexes();

            if (MyRows != null && MyRows.Length > 0)
            {
                for (int i = 0; i < MyRows.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }

                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[MyRows[i]][MyOrdersFromByuer.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[MyRows[i]][MyOrdersFromByuer.IDFieldName].ToString());
                }
            }

            // With nothing selected the grid shows its alarm and the form stays open.
            if (MyRows == null || MyRows.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // OKClicked must be set before Close, because FormClosing reads it when it raises
            // GetOrdersFromByuersID.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;

            this.Close();
        }

        /// <summary>
        /// Apstrādā notikumu, kad tiek nospiesta poga Close
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closes without setting OKClicked, so subscribers get false.
            Close();
        }

        /// <summary>
        /// Atver formu jauna ieraksta pievienošanai vai esoša ieraksta atjaunošanai
        /// </summary>
        /// <param name="pUpdateAction">jauna ieraksta pievienošana vai esoša ieraksta atjaunošana</param>
        /// <param name="AddChild">bērna iera'ksta pievienošana</param>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            // pUpdateAction is 0 for insert and 1 for update; 2 returns at once and opens nothing.
            Form pFormOrdersFromByuer;
            int MyID = 0;
            int GridColIndex;
            int GridRowIndex;


            if (pUpdateAction == 2)
            {
                return;
            }

            GridColIndex = dataTreeGridView1.GetGridViewColIndex();
            GridRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            // esoša ieraksta atjaunošana
            if (pUpdateAction > 0 || Duplicate)
            {
                // Update and duplicate need a current row; with none (index -1) no form opens.
                if (dataTreeGridView1.CurrentRowIndex == -1)
                {
                    return;
                }

                // Insert without duplicate keeps MyID at 0; duplicate passes the current ID
                // together with action 0.
                MyID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyOrdersFromByuer.IDFieldName].ToString());
            }

            // The edit form gets the same database and interface objects, so its errors and
            // settings go to the same places.
            pFormOrdersFromByuer = new FormOrdersFromByuerUpdate(pUpdateAction,
                                                                  MyID,
                                                                  ActiveDatabase,
                                                                  MyORIS_Interface);

            ((FormOrdersFromByuerUpdate)pFormOrdersFromByuer).GetOrdersFromByuerUpdateID += new GetOrdersFromByuerUpdateIDEventHandler(GetUpdateID);

            // Opened without waiting, with this form as owner; the result arrives later through
            // GetUpdateID.
            pFormOrdersFromByuer.Owner = this;
            pFormOrdersFromByuer.Show();
            return;
        }

        /// <summary>
        /// Apstrādā notikumu, kad tiek saņemts atvērtās formas ID
        /// </summary>
        private void GetUpdateID(object selder, GetOrdersFromByuerUpdateIDEventArgs e)
        {
            // Runs when the edit form reports back; a cancelled edit (OKClicked false) changes
            // nothing.
            int UpdateAction = e.UpdateAction;
            string IDValue = e.IDValue;

            if (e.OKClicked)
            {
                int ColIndex = dataTreeGridView1.GetGridViewColIndex();
                DataRow myRow;

                #region notikusi jauna ieraksta pievienošana - ievieto jaunu rindu tabulā

                // After an insert, a row holding only the new ID is added so that
                // ListSynchronizeOneRecord has a row to fill; after an update, the existing row is
                // filled again.
                if (UpdateAction == 0)
                {
                    myRow = dataTreeGridView1.SourceDataTable.NewRow();
                    myRow[MyOrdersFromByuer.IDFieldName] = MyORIS_Tools.GetIntValue(IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(myRow);
                }
                #endregion

                // Reads this single record from the view and copies its values into the grid's
                // source table.
                MyOrdersFromByuer.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyOrdersFromByuer.ViewName, MyOrdersFromByuer.IDFieldName, MyORIS_Tools.GetIntValue(e.IDValue));

                // Searches the visible grid rows for the ID, because sorting or grouping can put
                // the row anywhere.
                int NewRowIndex = MyVELVETRO_Tools.FindInDataGridView((DataGridView)dataTreeGridView1.treeGridView1, MyOrdersFromByuer.IDFieldName, e.IDValue, 0, false, false);

                dataTreeGridView1.RefreshStatistics();

                // Keeps the column the user was in and moves to the row that was saved.
                dataTreeGridView1.SetCursor(ColIndex, NewRowIndex);

                this.dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts redigēšanas panelī izvēlnes postenis AddRecord.
        /// Uzaicina procedūru, kas atver formu jauna ieraksta pievienošanai
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the same grid call as the Add record toolbar button, so both behave the same
            // way.
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts redigēšanas panelī izvēlnes postenis Update.
        /// Uzaicina procedūru, kas atver formu esoša ieraksta atjaunošanai
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts editing through the grid, which reaches BeforeUpdate and opens the edit form.
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts redigēšanas panelī izvēlnes postenis DeleteRecord.
        /// Uzaicina procedūru, kas dzēš marķētos rierakstus
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Deletes the marked rows; the rows pass through BeforeStartDelete and AfterEndDelete.
            dataTreeGridView1.DeleteMarkedRecords();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts rīku panelī izvēlnes postenis Print. 
        /// Uzaicina procedūru, kas ielādē priekšskatīšanas logu
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts rīku panelī izvēlnes postenis Find. 
        /// Uzaicina procedūru, kas ielādē meklēšanas logu
        /// </summary>
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts rīku panelī izvēlnes postenis Sort. 
        /// Uzaicina procedūru, kas ielādē kārošanas logu
        /// </summary>
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts rīku panelī izvēlnes postenis Filter. 
        /// Uzaicina procedūru, kas ielādē filtrēšanas logu
        /// </summary>
        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts rīki panelī izvēlnes postenis Style. 
        /// Uzaicina procedūru, kas ielādē formatēšans logu
        /// </summary>
        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts rīku panelī izvēlnes postenis Export.
        /// Uzaicina procedūru, kas ielādē eksportēšanas logu
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The export dialog opens here, but the file is written in BeforeStartExport, which
            // cancels the grid's own export.
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts rīku panelī izvēlnes postenis Refresh.
        /// Uzaicina procedūru, kas atjauno sarakstu
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Makes the grid refresh, which reaches BeforeRefreshGrid and reads the data again.
            dataTreeGridView1.RefreshGrid();
        }

        #region Redigēšanas panelis

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts redigēšanas panelī postenis AddRecord.
        /// Uzaicina procedūru, kas atver formu jauna ieraksta pievienošanai
        /// </summary>
        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
        {
            // Toolbar twin of addRecordToolStripMenuItem_Click.
            dataTreeGridView1.InsertNewRecord();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts redigēšanas panelī postenis Update.
        /// Uzaicina procedūru, kas atver formu esoša ieraksta atjaunošanai
        /// </summary>
        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts redigēšanas panelī postenis DeleteRecord.
        /// Uzaicina procedūru, kas dzēš marķētos rierakstus
        /// </summary>
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }
        #endregion

        #region Rīku panelis

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts izvēlnes postenis formatēšanas panelī - Print.
        /// Uzaicina procedūru, kas ielādē priekšskatīšanas logu
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            // Print, Find, Sort, Filter and Style buttons each call the same grid method as their
            // menu item.
            dataTreeGridView1.ShowPrintPreview();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts izvēlnes postenis formatēšanas panelī - Find.
        /// Uzaicina procedūru, kas ielādē meklēšanas logu
        /// </summary>
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts izvēlnes postenis formatēšanas panelī - Sort.
        /// Uzaicina procedūru, kas ielādē kārošanas logu
        /// </summary>
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts izvēlnes postenis formatēšanas panelī - Filter.
        /// Uzaicina procedūru, kas ielādē filtrēšanas logu
        /// </summary>
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts izvēlnes postenis formatēšanas panelī - Style.
        /// Uzaicina procedūru, kas ielādē formatēšans logu
        /// </summary>
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts izvēlnes postenis eksportēšanas panelī - Export.
        /// Uzaicina procedūru, kas ielādē eksportēšanas logu
        /// </summary>
        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            // Writing the file happens in BeforeStartExport, the same as for the menu item.
            dataTreeGridView1.ShowFormExport("");
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts izvēlnes postenis rīku panelī - Refresh.
        /// Uzaicina procedūru, kas atjauno sarakstu
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // Toolbar twin of the Refresh menu item.
            dataTreeGridView1.RefreshGrid();
        }
        #endregion

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts izvēlnes postenis Record log.
        /// Uzaicina procedūru, kas palaiž ierakstu reģistra skata formu
        /// </summary>
        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// Apstrādā notikumu, kad ir izvēlēts rīka joslas textā izvēlnes postenis Record log.
        /// Uzaicina procedūru, kas palaiž ierakstu reģistra skata formu
        /// </summary>
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // The flag marks the time the import dialog is open; the rows themselves are imported
            // in dataTreeGridView1_ImporFormOKClick.
            IsExportImport = true;
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
            IsExportImport = false;
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu twin of toolStripButtonImport_Click.
            IsExportImport = true;
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
            IsExportImport = false;
        }

        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            // Reads the file chosen in the grid's import dialog into a DataSet, in the format the
            // dialog chose, and then imports its rows as order records.
            Cursor.Current = Cursors.WaitCursor;
            DataSet ImportedDataSet = new DataSet();

            ImportData MyImportData = new ImportData();
            OrdersFromByuers ListDisplay = new OrdersFromByuers();
            bool Succeeded = true;
            bool ListImportDataResults = true; ;
            Succeeded = MyImportData.ImportDataSet( MyORIS_Interface,
                                            ref ImportedDataSet,
                                            dataTreeGridView1.ImportType,
                                            dataTreeGridView1.ImportFilePathAndName);

            // Rows are processed only when the file could be read; otherwise ListImportDataResults
            // stays true and only the read error is shown.
            if (Succeeded)
            {
                ListImportDataResults = ListImportData(ActiveDatabase, ImportedDataSet, e.InsertImportedRecords, ListDisplay);
            }

            Cursor.Current = Cursors.Default;

            if (!Succeeded)
            {
                // A read failure is shown with ImportData's own error text, because nothing was
                // logged in the database error list.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
            }
            else
            {
                if (!ListImportDataResults)
                {
                    // Failures of the column check are logged in the database error list and shown
                    // from there; the grid is not touched.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                // Reads back the rows for the IDs that ConcatenateIDs collects from Table 0 using
                // its OA_ImportSucceeded column, so the grid shows them as stored.
                DataTable TmpDataTable = ListDisplay.GetDataTable(ActiveDatabase, 0, ListDisplay.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataSet.Tables[0], ListDisplay.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);

                if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TmpDataTable, ref dataTreeGridView1, ListDisplay.IDFieldName))
                {
                    // The result form gets the imported DataSet with its per-row result columns
                    // and the column lists, and is owned by the parent form.
                    FormFormImportResult FormFormImportResult = new FormFormImportResult(ImportedDataSet, MyORIS_Interface, dataTreeGridView1, MyOrdersFromByuer.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
                    FormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                    FormFormImportResult.Show();

                    // Tries to move to the first row read back; with no rows, Rows[0] throws, the
                    // empty catch ignores it and the cursor stays where it was.
                    try
                    {
                        dataTreeGridView1.CurrentRowIndex = (MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ListDisplay.IDFieldName, TmpDataTable.Rows[0][ListDisplay.IDFieldName].ToString(), -1, true, false));
                    }
                    catch
                    {
                    }
                }
            }
        }


        /// <param name="ImportedDataSet">Uz pārbaudi nododamā datu kopa</param>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase,
                                    DataSet ImportedDataSet,
                                    bool InsertImportedRecords,
                                    OrdersFromByuers ImportObject)
        {
            // Turns translated column headers back into internal names; the lines table is handled
            // only when it exists.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            if (ImportedDataSet.Tables.Count > 1)
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);

            // Checks for exactly two tables, each with OA_TransactionsID; when this fails nothing
            // is written.
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords))
            {
                return false;
            }

            // A header table with no rows counts as success and starts no progress bar.
            if (ImportedDataSet.Tables[0].Rows.Count == 0)
            {
                return true;
            }

            MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            bool ok = true;
            int ProgressIndex = 0;

            // Adds result columns to each header row, which are filled below and used later to
            // report how each row went.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
                        
            int ImportErrorIndex;
            // Each row starts marked as failed and is marked as succeeded only after Update works,
            // so any step that stops early leaves it failed.
            foreach (DataRow dataRow in ImportedDataSet.Tables[0].Rows)
            {
                dataRow["OA_ImportSucceeded"] = false;
                MyORIS_Interface.Progress(ProgressIndex);
                ProgressIndex++;

                // Each stage either moves on to the next or, on failure, copies the last logged
                // error into the row.
                if (DetectCodeAndParent(dataRow, InsertImportedRecords,ImportObject))
                {
                    if (fillPropertiesFromImportRow(dataRow, ImportedDataSet, ImportObject, InsertImportedRecords, true))
                    {
                        if (ImportObject.Update())
                        {
                            // Stores the new or existing record ID in the import row, so the rows
                            // can be read back after import.
                            dataRow[ImportObject.IDFieldName] = ImportObject.ID;
                            dataRow["OA_ImportSucceeded"] = true;
                        }
                        else
                        {
                            // The last error is copied into the row, then the error table is
                            // cleared so that the next row's checks start with no errors.
                            ImportErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                            if (ImportErrorIndex > -1)
                            {
                                dataRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ImportErrorIndex);
                                dataRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ImportErrorIndex);
                                dataRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ImportErrorIndex);

                                ActiveDatabase.ErrorDataTable.Rows.Clear();
                            }
                        }
                    }
                    else
                    {
                        ImportErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                        if (ImportErrorIndex > -1)
                        {
                            dataRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ImportErrorIndex);
                            dataRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ImportErrorIndex);
                            dataRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ImportErrorIndex);

                            ActiveDatabase.ErrorDataTable.Rows.Clear();
                        }
                    }
                }
                else
                {
                    ImportErrorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ImportErrorIndex > -1)
                    {
                        dataRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ImportErrorIndex);
                        dataRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ImportErrorIndex);
                        dataRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ImportErrorIndex);

                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyORIS_Interface.ProgressFinish();
            // Per-row failures appear only in the result columns; the return value is never set to
            // false here.
            return ok;
        }

        private bool DetectCodeAndParent(DataRow row,
                                        bool InsertImportedRecords,
                                        OrdersFromByuers ImportObject)
        {
            // When inserting, a new empty record is prepared; when updating, the record named by
            // the row's ID column is loaded, and a failed load ends this row.
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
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
            }
            return true;
        }

        /// <summary>
        /// pārbauda vai datu kopai pievienotajai datu tabulai ir visas kolonas, kas nepieciešamas importa izpildei
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet,
                                              bool InsertImportedRecords)
        {
            // The file must contain exactly as many tables as ColumnNamesForImport has lists,
            // which is two; the counts are included in the logged message.
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count +
                    "]. <T>Must be</T> [" + ColumnNamesForImport.Length + "].",
                    MyORIS_Interface.GetInterfaceErrorDescription(1), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                    this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            // Every table is checked; the first one that fails stops the check.
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport))
                {
                    return false;         
                }
            }

            return true;
        }

        /// <summary>
        /// Pārbauda vai norādītā importējamā datu tabula satur visas kolonnas, kuras ir nepieciešamas tabulas apstrādei     
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable,
                                              bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {
            // The test inside the loop checks only for OA_TransactionsID, which both tables must
            // have, and logs error 51003 when it is missing.
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_TransactionsID"))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_TransactionsID", "",
                        ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                        this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor");
                    return false;
                }
            }

            return true;
        }
        #endregion

        private void FormOrdersFromByuers_KeyDown(object sender, KeyEventArgs e)
        {
            // In MDI mode the keys are left to the host; with KeyPreview on, the form sees keys
            // before the grid does in dialog mode.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            // Escape closes and Enter chooses only when DetectFocusOnFormControll returns true for
            // the form; Enter needs the Choose button to be enabled as well.
            if ((e.KeyCode == Keys.Escape) && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            if ((e.KeyCode == Keys.Return) && (ShowChooseButton) && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Only stores the sort; the grid refresh and FormClosing then use it.
            SORT_String = e.SortResult;
        }

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Saves the grid style only when the style dialog made a new one.
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // "-1" asks for a full refresh, which runs only through Invoke when called from
            // another thread; on the UI thread this branch returns without refreshing.
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate() { dataTreeGridView1.RefreshGrid(); }));
                }

                return;
            }

            OrdersFromByuers ForSyncronization = new OrdersFromByuers();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();

            // Otherwise the value is a comma list of IDs placed in an IN filter, so only those
            // records are read again.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", false, 0);
            // When ShowErrorMessage returns true, processing stops before the grid is changed.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName))
            {
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }

            // Each returned ID is copied into the source table on the UI thread. For "12,15" two
            // rows are updated and the cursor goes to 12.
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate()
                {
                    System.Data.DataTable dt = dataTreeGridView1.SourceDataTable;

                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref dt, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    dataTreeGridView1.Refresh();
                    dataTreeGridView1.SetCurrentCellByID(MyORIS_Tools.GetIntValue(ReturnValues[0]), ForSyncronization.IDFieldName);
                }));
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the button opens its drop-down list too.
            this.toolStripButtonDrillDown.ShowDropDown();
        }

        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            // Cancels the grid's own export; this handler reads the data again with detail lines
            // included.
            e.Cancel = true;

            OrdersFromByuers MyOrdersFromByuers = new OrdersFromByuers();
            string MyWhere = Filter;

            // Exporting the selection swaps the filter for an ID list; selected IDs 3 and 7 give
            // "<IDFieldName> IN (3,7)". Otherwise the current Filter is used.
            if (e.ExportSelectedRecords)
            {
                MyWhere = MyOrdersFromByuers.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(e.DataTableForExport, MyOrdersFromByuers.IDFieldName, true) + ")";
            }

            DataTable ExportResultsForExport = new DataTable();
            // The last argument true asks for detail data as well, so ListDataSet holds both the
            // header and line tables that are exported.
            if (!MyOrdersFromByuers.ListFillData(ActiveDatabase, ref ExportResultsForExport, 0, MyWhere, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }

            ExportData MyExportData = new ExportData();
            // For visible columns only, header columns follow the grid's order, while line columns
            // follow the style stored for the edit form's items grid.
            if (e.ExportVisibleColumns)
            {
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyOrdersFromByuers.ListDataSet.Tables[0], MyOrdersFromByuers.IDFieldName, dataTreeGridView1.treeGridView1);

                string MyXML = dataTreeGridView1.GetGridStyleXML("FormOrdersFromByuerUpdate/OrdersFromByuersItems/MDI",MyORIS_Interface,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection);

                string[] ColumnByDisplayIndexInStyle = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(MyXML);
                string[] NotVisibleColumnFromStyle = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(MyXML);
                
                // The ID, OA_ManagerialEntriesID and OA_ItemsID columns are kept in the line table
                // whatever the style hides.
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyOrdersFromByuers.ListDataSet.Tables[1], MyOrdersFromByuers.IDFieldName + ",OA_ManagerialEntriesID,OA_ItemsID",null, ColumnByDisplayIndexInStyle, NotVisibleColumnFromStyle);
            }

            // Exports with the same column lists that import checks against, so headers are
            // translated the same way in both directions.
            if (!MyExportData.ExportDataSet( MyORIS_Interface,
                                             MyOrdersFromByuers.ListDataSet,
                                            e.ExportType,
                                            e.ExportFilePathAndName,
                                            ColumnNamesForImport,
                                            true,
                                            false,
                                            true,
                                            e.AdddRelationHyperlins,
                                            MyOrdersFromByuers.IDFieldName,
                                            "",
                                            this.GetType().Namespace))

            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            // Toolbar, menu and the grid's BeforeCopy all go through CopyToClipboard.
            CopyToClipboard();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            // Toolbar, menu and the grid's BeforePaste all go through PasteFromClipboard.
            PasteFromClipboard();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        private void CopyToClipboard()
        {
            DataTable SelectedTable = new DataTable();
            SelectedTable = dataTreeGridView1.GetDataTableBySelectedRows();
            OrdersFromByuers ListDisplay = new OrdersFromByuers();

            string MyWhere = Filter;
            // The ID list of the selected rows replaces the Filter assigned just above, so only
            // the selection is read.
            MyWhere = ListDisplay.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(SelectedTable, ListDisplay.IDFieldName, true) + ")";

            DataTable ExportResultsForCopy = new DataTable();
            // Reads with detail lines (last argument true), so ListDataSet holds both the header
            // and line tables.
            if (!ListDisplay.ListFillData(ActiveDatabase, ref ExportResultsForCopy, 0, MyWhere, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                return;
            }

            DataSet MyDataSet = ListDisplay.ListDataSet;

            // The whole DataSet is placed under the format name "System.Data.DataSet", which
            // PasteFromClipboard looks for.
            System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject("System.Data.DataSet", MyDataSet));
        }

        private void PasteFromClipboard()
        {
            // An empty clipboard is replaced by an empty DataObject, so the format check fails and
            // the method returns.
            IDataObject ClipboardData = Clipboard.GetDataObject() ?? new DataObject();
            DataSet PastedDataSet;

            if (ClipboardData.GetDataPresent("System.Data.DataSet"))
            {
                PastedDataSet = (DataSet)ClipboardData.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            ListPasteData(ActiveDatabase, PastedDataSet);
        }

        /// <param name="PastedDataSet">Ievietojamie dati</param>
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase,
                                    DataSet PastedDataSet)
        {

            // Stops before starting the progress bar when there are no tables or no header rows.
            if (PastedDataSet.Tables.Count == 0)
            {
                return;
            }
            
            if (PastedDataSet.Tables[0].Rows.Count == 0)
            {
                return;
            }

            MyORIS_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");

            int ProgressIndex = 0;

            OrdersFromByuers TmpOrdersFromByuers = new OrdersFromByuers();
            int CurrColIndex = dataTreeGridView1.CurrentColumnIndex;
            // The row count before pasting is the index of the first pasted row; with 10 rows the
            // cursor later moves to index 10.
            int CurrRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            FistrQuesTionInPaste = true;
            // An empty copy of the error table's schema gathers errors across rows while the live
            // table is cleared for each row.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

            foreach (DataRow dataRow in PastedDataSet.Tables[0].Rows)
            {
                MyORIS_Interface.Progress(ProgressIndex);
                ProgressIndex++;
                // Clearing before each row lets fillPropertiesFromImportRow's error check see only
                // that row's errors; the previous row's errors are kept in PasteErrors.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Paste always creates new records (insert mode), even when the source row already
                // has an ID.
                if (DetectCodeAndParent(dataRow,true,TmpOrdersFromByuers))
                {
                    // IsImport false skips Status and the missing-lines warning, which would write
                    // to result columns that only import adds.
                    if (fillPropertiesFromImportRow(dataRow, PastedDataSet, TmpOrdersFromByuers, true, false))
                    {
                        if (TmpOrdersFromByuers.Update())
                        {
                            // A row with the new ID and document number is added first, so
                            // ListSynchronizeOneRecord has a row to fill.
                            DataRow row = dataTreeGridView1.SourceDataTable.NewRow();

                            row[TmpOrdersFromByuers.IDFieldName] = TmpOrdersFromByuers.ID;
                            row["Document number"] = TmpOrdersFromByuers.DocumentNumber;
                            dataTreeGridView1.SourceDataTable.Rows.Add(row);

                            TmpOrdersFromByuers.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, TmpOrdersFromByuers.ViewName, TmpOrdersFromByuers.IDFieldName, TmpOrdersFromByuers.ID);
                        }
                    }
                }
            }

            dataTreeGridView1.RefreshStatistics();

            // Puts the cursor on the first pasted row in the column that was current before.
            dataTreeGridView1.SetCurrentCell(CurrColIndex, CurrRowIndex);

            CreateEntriesInCasePaste = false;

            MyORIS_Interface.ProgressFinish();
            // Errors from the last row are added to the saved ones and all of them go back into
            // the live table, so a single message lists every paste error.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
         }

        /// <summary>
        /// Aizpilda ierakstu ar datiem, kuri tika padoti vai nolasīti no datnes CSV formātā
        /// </summary>
        /// <param name="row">Padotā datne, no kuras tiek nolasīti dati un ielādēti ieraksta parametros</param>
        /// <returns>Ieraksta dati</returns>
        private bool fillPropertiesFromImportRow(DataRow row,
                                                  DataSet ImportedDataSet,
                                                  OrdersFromByuers ImportObject,
                                                  bool InsertImportedRecords, bool IsImport = true)
        {
            // The ID column must not be empty, because in insert mode its value is what links the
            // header to its lines in Table 1. The message gives the 1-based row number, for
            // example [3] for the third row.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                            this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor");
                return false;
            }

            // These three IDs are set to 0 before the code and name fields below are assigned.
            ImportObject.SupplierID = 0;
            ImportObject.ReceiverID = 0;
            ImportObject.BuyerID = 0;
           
            // Each header field is set only when its column exists, so a missing column keeps the
            // value from AddNew or Get. A date that cannot be parsed logs an error and later makes
            // the method return false.
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date"))
            {
                DateTime TmpDateTime;
                if (DateTime.TryParse(row["Document date"].ToString(), out TmpDateTime))
                {
                    ImportObject.DocumentDate = TmpDateTime;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Document date" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number"))
            {
                ImportObject.TransactionDocumentNumber = row["Document number"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Due date"))
            {
                try
                {
                    // IsDueDateNULL is set to true before parsing, and DueDate is assigned only
                    // when the text parses as a date.
                    ImportObject.IsDueDateNULL = true;
                    DateTime TmpDateTime;

                    if (DateTime.TryParse(row["Due date"].ToString(), out TmpDateTime))
                    {
                        ImportObject.DueDate = TmpDateTime;
                    }
                }
                catch
                {
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier"))
            {
                ImportObject.Supplier = row["Supplier"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier address"))
            {
                ImportObject.SupplierAddress = row["Supplier address"].ToString().Trim();
            }
            
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Buyer code"))
            {
                ImportObject.BuyerCode = row["Buyer code"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver code"))
            {
                ImportObject.ReceiverCode = row["Receiver code"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver address"))
            {
                ImportObject.ReceiverAddress = row["Receiver address"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre"))
            {
                ImportObject.CostCentreName = row["Cost centre"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
            {
                ImportObject.DocumentComment = row["Comment"].ToString();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Is rate fixed"))
            {
                ImportObject.IsRateFixed = MyORIS_Tools.GetBooleanValue(row["Is rate fixed"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Currency"))
            {
                ImportObject.Currency = row["Currency"].ToString();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Rate"))
            {
                ImportObject.Rate = MyORIS_Tools.GetDoubleValue(row["Rate"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Has entries"))
            {
                MyORIS_Tools.GetBooleanValue(row["Has entries"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Price type"))
            {
                ImportObject.SalePriceType = MyORIS_Tools.GetStringValue(row["Price type"].ToString());
            }

            // Status is taken only when importing, so a paste does not copy the source document's
            // status.
            if (IsImport)
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Status"))
                {
                    ImportObject.Status = MyORIS_Tools.GetStringValue(row["Status"].ToString());
                }
            }

            #region Tabula ar ierakstiem

            // A Checked marker column is added once and cleared on every line, so that lines
            // matched below can be marked and the rest removed at the end.
            if (!MyORIS_Tools.CheckColumnExistanceInDataTable(ImportObject.ItemsView, "Checked"))
            {
                ImportObject.ItemsView.Columns.Add("Checked", typeof(Boolean));
            }

            for (int i = 0; i < ImportObject.ItemsView.Rows.Count;i++)
            {
                ImportObject.ItemsView.Rows[i]["Checked"] = false;
            }
            
            DataRow[] dataRows;

            // When inserting, lines are found by the row's OA_TransactionsID text, with quotes
            // doubled for Select; a value of 7 gives "[OA_TransactionsID]= '7'". When updating,
            // lines are found by the loaded record's ID.
            if (InsertImportedRecords)
            {
                dataRows = ImportedDataSet.Tables[1].Select(@"[OA_TransactionsID]= '" + row["OA_TransactionsID"].ToString().Replace("'", "''") + "'");
                
                // A header with no lines gets warning 51195 in its result columns; the error table
                // is then cleared, so this alone does not make the row fail.
                if (dataRows.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning,
                                                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                    this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorsCount() - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorsCount() - 1);

                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

            }
            else
            {
                dataRows = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + ImportObject.ID.ToString() + "'");

                if (dataRows.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Warning,
                                                    Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                                    this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor");
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorsCount() - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorsCount() - 1);

                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            int current;
            int current_MR_ID;
            for (int i = 0; i < dataRows.Length; i++)
            {

                #region  Atrod indeksu

                // Inserting always adds a new line. Updating reuses the line with the same
                // OA_ManagerialEntriesID and adds one only when FindInDataTable returns -1.
                if (InsertImportedRecords)
                {
                    ImportObject.ItemsView.Rows.Add();
                    current = ImportObject.ItemsView.Rows.Count - 1;
                }
                else
                {
                    current_MR_ID = MyORIS_Tools.GetIntValue(dataRows[i]["OA_ManagerialEntriesID"].ToString());
                    current = MyORIS_Tools.FindInDataTable(ImportObject.ItemsView, "OA_ManagerialEntriesID", current_MR_ID.ToString(), 0, false);

                    if (current == -1)
                    {
                        ImportObject.ItemsView.Rows.Add();
                        current = ImportObject.ItemsView.Rows.Count - 1;
                    }
                }
                #endregion

                // Marks this line to be kept by the cleanup after the loop.
                ImportObject.ItemsView.Rows[current]["Checked"] = true;
                #region  Aizpilda 

                // Each field is copied inside its own try, so a column missing from the file or a
                // value that cannot be converted is simply skipped.
                if (!InsertImportedRecords)
                {
                    try
                    {
                        ImportObject.ItemsView.Rows[current]["OA_TransactionsID"] = dataRows[i]["OA_TransactionsID"];
                    }
                    catch
                    {
                    }
                }
                try
                {
                    ImportObject.ItemsView.Rows[current]["OA_ItemsID"] = dataRows[i]["OA_ItemsID"];
                }
                catch
                {
                }
                if (!InsertImportedRecords)
                {
                    try
                    {
                        ImportObject.ItemsView.Rows[current]["OA_StockUnitsID"] = dataRows[i]["OA_StockUnitsID"];
                    }
                    catch
                    {
                    }
                }
                try
                {
                    ImportObject.ItemsView.Rows[current]["VATRate"] = dataRows[i]["VATRate"];
                }
                catch
                {
                }
                try
                {
                    ImportObject.ItemsView.Rows[current]["ExciseRate"] = dataRows[i]["ExciseRate"];
                }
                catch
                {
                }
                try
                {
                    ImportObject.ItemsView.Rows[current]["Quantity"] = dataRows[i]["Quantity"];
                }
                catch
                {
                }
                try
                {
                    ImportObject.ItemsView.Rows[current]["Unit"] = dataRows[i]["Unit"];
                }
                catch
                {
                }
                try
                {
                    ImportObject.ItemsView.Rows[current]["Price"] = dataRows[i]["Price"];
                }
                catch
                {
                }

                try
                {
                    ImportObject.ItemsView.Rows[current]["VAT"] = dataRows[i]["VAT"];
                }
                catch
                {
                }
                try
                {
                    ImportObject.ItemsView.Rows[current]["Excise"] = dataRows[i]["Excise"];
                }
                catch
                {
                }
                try
                {
                    ImportObject.ItemsView.Rows[current]["Amount"] = dataRows[i]["Amount"];
                }
                catch
                {
                }
                try
                {
                    ImportObject.ItemsView.Rows[current]["Price"] = dataRows[i]["Price"];
                }
                catch
                {
                }

                // The register-unit quantity is copied only when inserting and only when it is not
                // zero.
                if (InsertImportedRecords)
                {
                    try
                    {
                        if (MyORIS_Tools.GetDoubleValue(dataRows[i]["Quantity in register unit"].ToString()) != 0.0)
                        {
                            ImportObject.ItemsView.Rows[current]["Quantity in register unit"] = dataRows[i]["Quantity in register unit"];
                        }
                    }
                    catch
                    {
                    }
                }

                try
                {
                    ImportObject.ItemsView.Rows[current]["Cost centre"] = dataRows[i]["Cost centre"];
                }
                catch
                {
                }
                try
                {
                    ImportObject.ItemsView.Rows[current]["Comment"] = dataRows[i]["Comment"];
                }
                catch
                {
                }

                #endregion 
            }
            #endregion

            #region Dzēš tukšās rindas, kuras atstājis ievietojamais datatable

            // Deletes every line not marked as matched, so in update mode lines missing from the
            // file are removed from the order; AcceptChanges then commits the deletions.
            for (int i = 0; i < ImportObject.ItemsView.Rows.Count; i++)
            {
                if (!MyORIS_Tools.GetBooleanValue(ImportObject.ItemsView.Rows[i]["Checked"].ToString()))
                {
                    ImportObject.ItemsView.Rows[i].Delete();
                }
            }
            ImportObject.ItemsView.AcceptChanges(); 

            #endregion

         

            // Any error logged while filling this row, such as a date that could not be parsed,
            // makes the row fail so that Update is not called.
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }

        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            // The grid's copy shortcut uses the same path as the menu and toolbar.
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            // The grid's paste shortcut uses the same path as the menu and toolbar.
            PasteFromClipboard();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Duplicate goes through the grid and reaches BeforeInsert with Duplicate set.
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress bar that BeforeStartDelete opened on its first row.
            MyORIS_Interface.ProgressFinish();
        }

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
            int MyID = 0;
            // With no current row, no dialog opens.
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }

            MyID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyOrdersFromByuer.IDFieldName].ToString());

            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(    OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                                                                    ActiveDatabase,
                                                                                    MyORIS_Interface,
                                                                                    MyID
                                                                                    );
            // Waits for the attachments dialog to close, then reads the row again so any values
            // changed there appear in the grid.
            MyFormBinaryDocuments.ShowDialog();
            
            MyOrdersFromByuer.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyOrdersFromByuer.ViewName, MyOrdersFromByuer.IDFieldName, MyID);

        }

        /// <summary>
        /// The grid's own attach request uses the same dialog as the menu and toolbar.
        /// </summary>
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Pievieno krāsu šūnām, kurām pievienotas saktas
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int MyValue = 0;
            try
            {
                // Colours every cell in a row that has Linked operations with
                // BackColorAlreadyUsed; all other rows get white.
                DataGridViewRow PDFirst = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];

                #region Back Color
                if (PDFirst.Cells["Linked operations"].Value != null && PDFirst.Cells["Linked operations"].Value.ToString() != "")
                {
                    e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorAlreadyUsed;
                }
                else
                {
                    e.CellStyle.BackColor = Color.White;
                }
                #endregion

                // The VAT type columns hold numbers that are shown as translated names: 0 shows
                // VATTypes[1] and -1 shows VATTypes[0]. Values outside -1 to 2 stay as they are.
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Owner VAT type":
                        {
                            MyValue = MyORIS_Tools.GetIntValue(PDFirst.Cells["Owner VAT type"].Value.ToString());

                            if ((MyValue >= -1) && (MyValue <= 2))
                            {
                                e.Value = VATTypes[MyValue + 1];
                            }

                            break;
                        }

                    case "DebitorCreditor VAT type":
                        {
                            MyValue = MyORIS_Tools.GetIntValue(PDFirst.Cells["DebitorCreditor VAT type"].Value.ToString());

                            if ((MyValue >= -1) && (MyValue <= 2))
                            {
                                e.Value = VATTypes[MyValue + 1];
                            }

                            break;
                        }

                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Toolbar and menu both open the grouping dialog.
        /// </summary>
        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            // Cancels the grid's own log view and opens the record log for table OA_Transactions;
            // with no row index, MyID stays 0.
            e.Cancel = true;
            int MyID = 0;

            if (e.RowIndex >= 0)
            {
                MyID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }

            FormRecordLog FormRecordLog = new VELVETRO.FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", MyID, true);
            // Hooked so that restoring from the log adds the restored record to this grid.
            FormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            FormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            FormRecordLog.Show();
        }

        /// <summary>
        /// Restores the selected log entries; AfterRestoreLog then calls GetRestoredRecord with the
        /// restored ID.
        /// </summary>
        private void EventMaintRestoreLog(Object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
            MyJaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyORIS_Interface, e.LogIDs, "OrdersFromByuers");
        }

        private void GetRestoredRecord(Object selder, AfterRestoreLogArgs e)
        {
            // Same as the insert path of GetUpdateID: a row holding only the ID is added, filled
            // from the view, found in the visible grid and made current.
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
            row[MyOrdersFromByuer.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(row);

            MyOrdersFromByuer.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyOrdersFromByuer.ViewName, MyOrdersFromByuer.IDFieldName, e.IDValue);

            int NewRowIndex = MyVELVETRO_Tools.FindInDataGridView((DataGridView)dataTreeGridView1.treeGridView1, MyOrdersFromByuer.IDFieldName, e.IDValue.ToString(), 0, false, false);
            dataTreeGridView1.RefreshStatistics();

            dataTreeGridView1.SetCursor(ColIndex, NewRowIndex);

            this.dataTreeGridView1.Focus();
        }


        /// <summary>
        /// Runs after FormClosing has saved settings and style, so the helpers and the grid can be
        /// disposed safely here.
        /// </summary>
        private void FormOrdersFromByuers_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyOrdersFromByuer.Dispose();
            dataTreeGridView1.Dispose();

            // As in RefreshGrid, a collection runs only when EnableLaunchGCC is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
