/*
 * Shows items with a stock column and a minimum-stock column for each cost centre, lets the user
 * edit minimum stock, and can hand chosen item IDs back to the code that opened it. Both
 * constructors store the database handles and call Init, which reads saved or passed-in settings
 * depending on the show mode, loads rows through ItemsMinimumStock.ListFillData, binds them to
 * dataTreeGridView1 and arranges the cost-centre columns. Later reloads run through the grid's
 * BeforeRefreshGrid handler, which calls the private RefreshGrid and returns the new table, and
 * AfterRefreshGrid reapplies column formatting. Edits, export and import all work on the "Minimum
 * stock <cost centre>" columns. When the form closes it saves filter, sort and checkbox settings
 * and raises GetItemsMinimumStockItemsID.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using JaldaDor.Properties;
using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormItemsMinimumStock : Form, TranslateMDI, RefreshGridMDIForm
    {



        /// <summary>
        /// Raised once per close, from FormItemsMinimumStock_FormClosing. It carries SelectedIDs,
        /// OKClicked and the grid's SourceDataTable, so a caller that opened the form as a picker
        /// can tell a Choose from a plain close and read the chosen IDs.
        /// </summary>
        public event GetItemsMinimumStockItemsIDEventHandler GetItemsMinimumStockItemsID;

        /// <summary>
        /// Invokes the handlers only when at least one is attached. Without the null check, closing
        /// a form with no subscribers would throw a NullReferenceException.
        /// </summary>
        protected virtual void OnGetItemsMinimumStockItemsID(GetItemsMinimumStockItemsIDEventArgs e)
        {
            // If any subscribers, notify them.
            if (GetItemsMinimumStockItemsID != null)
            {
                GetItemsMinimumStockItemsID(this, e);
            }
        }



        /// <summary>
        /// Passed unchanged to SetDataSourse in Init, together with the two tool strips and the
        /// Tools menu.
        /// </summary>
        const string TaskMenuGUID = "DBFF0EAD-C28B-4DC5-B141-0D325FDADC9F";

        /// <summary>
        /// Given to the grid in Init as its import column list. dataTreeGridView1_BeforeStartExport
        /// rebuilds it from the exported headers, so after an export it holds "OA_ItemsID" followed
        /// by translated header texts rather than these two names. That rebuilt value is also what
        /// the import result form receives.
        /// </summary>
        private string ColumnNamesForImport = "OA_ItemsID,Unit";

        /// <summary>
        /// Appended to every settings key this form reads or writes, so each database keeps its own
        /// filter, sort, checkbox and format settings.
        /// </summary>
        private String DBName;
        /// <summary>
        /// Shared business object that supplies the loaded rows, IDFieldName, ViewName,
        /// BaseTableColumnsCount and the CostCentre table that drives column names. It also writes
        /// minimum stock values through SetItemMinimumStock. The column, header and import code all
        /// rely on its CostCentre rows.
        /// </summary>
        private OA_BusinessObject.ItemsMinimumStock MyItemsMinimumStock = new OA_BusinessObject.ItemsMinimumStock();


        private OA_BusinessObject.DataBase ActiveDatabase;
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        /// <summary>
        /// Filter as XML, either from the filter dialog, from saved settings in MDI mode, or as
        /// passed by a caller in other modes. It is saved on close in MDI mode.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text kept only so it can be saved on close and handed back to the grid in
        /// SetDataSourse on the next open. dataTreeGridView1_AfterConstructSort keeps it current.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML by GetWHERE_From_FilterXML. It is passed to
        /// ListFillData and ListRefresh.
        /// </summary>
        private string Filter = "";

        /// <summary>
        /// Set only by the second constructor. Outside MDI mode, Init copies it into
        /// checkBoxShowInSaleUnit.Checked.
        /// </summary>
        private bool ShowResultsInSaleUnit;
        /// <summary>
        /// Set only by the second constructor. Outside MDI mode, Init copies it into
        /// checkBoxNoMinimumStock.Checked.
        /// </summary>
        private bool ShowItemsWithLessThanMinimumStock;
        /// <summary>
        /// Scratch object used to parse the global period XML. Only its Date is copied into
        /// MyDPCCstruct, in Init and in RefreshGridMDIForm.
        /// </summary>
        private OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();
        private OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();
        /// <summary>
        /// Applied as the cell format of every Stock and Minimum stock column. With the default
        /// "#,##0.0000;-#,##0.0000;#", 1234.5 shows as "1,234.5000", -3 as "-3.0000", and zero as
        /// an empty cell because the third section is a bare "#".
        /// </summary>
        private string StockValueFormat = "";
        private string FinanceValueFormat = "";
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// Three slots for VAT type codes 0 to 2. Init fills them with the enum names,
        /// FormItemsMinimumStock_Load translates them with LocRM, and CellFormatting shows them in
        /// place of the stored numbers.
        /// </summary>
        private string[] VATTypesItem = new string[3];
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Most recent result table. The private RefreshGrid replaces it, and it is handed to the
        /// grid through e.pDatatable after each reload.
        /// </summary>
        private DataTable DataTable = new System.Data.DataTable();
        /// <summary>
        /// Passed to SetDataSourse just as it is created here; nothing in this class adds rows to
        /// it.
        /// </summary>
        private DataTable FieldDescription = new System.Data.DataTable();
        /// <summary>
        /// Copied from the database object. It decides which of the two connection fields below the
        /// constructors assign; the other one stays null.
        /// </summary>
        private bool isDBCompactEdition = false;
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// Outside MDI mode, false hides Choose and Close, gives their height to the grid, and
        /// makes the Enter key do nothing.
        /// </summary>
        private bool ShowChooseButton = true;
        /// <summary>
        /// Chosen by the caller. MDIChildForm means settings come from storage, the buttons are
        /// hidden and in-grid editing is enabled. Any other mode lays the form out as a selection
        /// dialog with quick search and no editing.
        /// </summary>
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Comma-separated item IDs. On input, Init uses it to preselect rows; buttonOK_Click
        /// rebuilds it from the selected rows.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// After Choose, this holds the ID of the last selected row that buttonOK_Click processed.
        /// </summary>
        public int SelectedID = 0;
        /// <summary>
        /// Becomes true only after buttonOK_Click has found a selection, so the close event can
        /// tell Choose apart from Close or Escape.
        /// </summary>
        private bool OKClicked = false;
        /// <summary>
        /// Options passed to every data call. It is synchronised with oucdpcc1: INIT_MyDPCCstruct
        /// hands it to the control, and RefreshGrid copies the control's version back before each
        /// reload, so changes made in the control reach the query.
        /// </summary>
        public GalmeBex.DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Three slots for item type codes 0 to 2, filled and translated the same way as
        /// VATTypesItem.
        /// </summary>
        private string[] ItemTypes = new string[3];

        /// <summary>
        /// Read from the server in Init and again before every reload in
        /// dataTreeGridView1_BeforeRefreshGrid.
        /// </summary>
        private System.DateTime ServerDate;

        /// <summary>
        /// Background colour that SetFormatAndColorForResultFelds applies to the cells and header
        /// of each Stock column.
        /// </summary>
        private System.Drawing.Color StockColor = System.Drawing.Color.FromArgb(224, 224, 224);
        private System.Drawing.Color MinimumStockColor = System.Drawing.Color.FromArgb(255, 255, 200);

        /// <summary>
        /// Constructor used when there is no preset selection, filter, sort or option set. In MDI
        /// mode, Init takes all of these from saved settings instead.
        /// </summary>
        public FormItemsMinimumStock(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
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

            // Must run before Init, because Init moves, resizes and fills the controls this
            // creates.
            InitializeComponent();

            this.ShowInTaskbar = false;
            // An exception in Init is logged into ActiveDatabase instead of being thrown, so the
            // form is still built. FormItemsMinimumStock_Load then shows the logged error, because
            // ErrorsCount is above zero at that point.
            try
            {
                Init();
            }
            catch (Exception error)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", error.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error,
                    this.Name,
                    this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Constructor for callers that preselect options and rows. pFilter_String is filter XML;
        /// Init converts it to WHERE text. pSORT_String, when empty, is replaced by this form's
        /// saved selection sort. The two trailing flags set the checkboxes outside MDI mode.
        /// </summary>
        public FormItemsMinimumStock(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, GalmeBex.DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true, bool pShowResultsInSaleUnit = false, bool pShowItemsWithLessThanMinimumStock = false)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            MyDPCCstruct = pDPCC;
            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;
            ShowResultsInSaleUnit = pShowResultsInSaleUnit;
            ShowItemsWithLessThanMinimumStock = pShowItemsWithLessThanMinimumStock;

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

            this.ShowInTaskbar = false;
            try
            {
                Init();
            }
            catch (Exception error)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", error.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error,
                    this.Name,
                    this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Runs once from the constructor. It configures layout and options for the show mode,
        /// normalises the date and currency fields, loads and binds the data, preselects rows, then
        /// translates and arranges columns. The order matters: columns exist only after
        /// SetDataSourse, and LocRM exists only after TranslateMDIForm.
        /// </summary>
        private void Init()
        {
            ServerDate = MyTools.GetServerDateTime(ActiveDatabase);

            // MDI child: hide both buttons, restore the saved control settings and checkbox
            // states.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
                this.MinimumSize = new Size(0, 0);

                this.buttonOK.Visible = false;
                this.buttonClose.Visible = false;
                // Gives the height freed by the hidden buttons to the grid.
                this.dataTreeGridView1.Height = dataTreeGridView1.Height + this.buttonOK.Height;

                // Saved settings for this form and database. An empty string means nothing was
                // saved yet, and only in that case stock values are switched on by default.
                string TMPParameters = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                this.oucdpcc1.SetXML_ToDPCCstruct(TMPParameters);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;
                if (TMPParameters == "")
                {
                    MyDPCCstruct.ShowStockValues = true;
                }

                //next lines are for global period settings
                bool ShowSetGlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface, true));
                if (ShowSetGlobalPeriod)
                {
                    string TMPDPCC = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(TMPDPCC);
                    MyDPCCstruct.Date = TMP_DPCC.Date;
                }
                checkBoxShowInSaleUnit.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ShowRezultsInSaleUnit" + "/" + DBName, "false", MyORIS_Interface, true));
                checkBoxNoMinimumStock.Checked = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ShowRezultsWithoutMinimumStock" + "/" + DBName, "false", MyORIS_Interface, true));
            }
            else
            {
                // DoEvents lets the wait cursor appear before the blocking load.
                Application.UseWaitCursor = true;
                Application.DoEvents();
                this.MinimizeBox = false;

                // Shows the three tool strips and places them side by side, each starting where
                // the previous one ends.
                this.toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;

                this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);

                // Stacks the controls downward, each at the bottom of the one above. With the
                // designer heights (tool strip 25, oucdpcc1 54, checkboxes 24 each), oucdpcc1
                // lands at Y 25, the checkboxes at 79 and 103, and the grid at 127.
                this.oucdpcc1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
                this.checkBoxShowInSaleUnit.Location = new System.Drawing.Point(5, this.oucdpcc1.Location.Y + this.oucdpcc1.Height);
                this.checkBoxNoMinimumStock.Location = new System.Drawing.Point(5, this.checkBoxShowInSaleUnit.Location.Y + this.checkBoxShowInSaleUnit.Height);
                this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.checkBoxNoMinimumStock.Location.Y + this.checkBoxNoMinimumStock.Height);

                // Without the Choose button the grid also takes the buttons' height. With OK at Y
                // 465 and the second checkbox at 103, the grid is 465 - 103 - 24 + 24 - 2 = 360
                // high; with the buttons shown it is 336.
                if (!ShowChooseButton)
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.checkBoxNoMinimumStock.Location.Y - this.checkBoxNoMinimumStock.Height + this.buttonOK.Height - 2;
                }
                else
                {
                    this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.checkBoxNoMinimumStock.Location.Y - this.checkBoxNoMinimumStock.Height - 2;
                }

                checkBoxShowInSaleUnit.Checked = ShowResultsInSaleUnit;
                checkBoxNoMinimumStock.Checked = ShowItemsWithLessThanMinimumStock;

                // Outside MDI mode, ShowStockValues comes from a separate key that defaults to
                // true, and FormClosing saves it back under the same key.
                MyDPCCstruct.ShowStockValues = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ShowStockValues" + "/" + DBName, "true", MyORIS_Interface, true));
            }

            // Year 1 is the value of an unset DateTime. It is replaced by January 1 of the year
            // after the current one.
            if (MyDPCCstruct.Date.Year == 1)
                MyDPCCstruct.Date = new DateTime(System.DateTime.Now.Year + 1, 1, 1, 0, 0, 0);

            // An empty or missing currency list becomes "0" before the license rules below are
            // checked.
            if (MyORIS_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "")
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }

            // In-grid editing is enabled only for the MDI child. Dialog modes get quick search
            // instead and no editing. The remaining grid features are enabled in every mode.
            this.dataTreeGridView1.EnableUpdate = true;
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnableQuickSearch = false;
            if (OAFormShowMode != OAFormShowModeENUM.MDIChildForm)
            {
                this.dataTreeGridView1.EnableQuickSearch = true;
                this.dataTreeGridView1.EnableUpdate = false;
            }
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableImport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;
            this.dataTreeGridView1.EnableAttach = true;
            this.dataTreeGridView1.EnableExpandAll = true;
            this.dataTreeGridView1.EnableCollapsAll = true;

            //for modal forms
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // Outside MDI mode, the caller's filter is XML. It is kept as is for the grid and
                // converted to WHERE text for the data calls.
                FilterXML = Filter;//globalni filter u filter xml, bice transleted
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);//globalni filter u lokal string

                if (SORT_String == "")//ako nije prosledjen globalni son string, upisuje se u globalni sort lokalni
                {
                    // The key "/Selection" + DBName, without a slash, must match the one written
                    // in FormClosing, or the saved sort will not be found again.
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);//ako nije prosledjen globalni sort string, cita se lokalni
                }

            }

            //during program initialization if DatePeriod parameters from preferences settings are incorect - are set default - Wit out zero results... 
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
                {
                    MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
                    MyDPCCstruct.ShowEquivalent = false;
                    MyDPCCstruct.ShowEquivalent = false;
                }
            }

            //when users changing from a multicurrency to one-currency acount
            if ((ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency) && (MyDPCCstruct.CurrenciesIDs == "-1"))
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }

            // The tabs and checkboxes oucdpcc1 offers must be set before its summary text is
            // drawn.
            INIT_MyDPCCstruct();
            this.oucdpcc1.SetStructToRichText();

            // Unlike the other settings keys, these two use a "DB_" prefix before the database
            // name.
            StockValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/StockValueFormat" + "/" + "DB_" + DBName, "#,##0.0000;-#,##0.0000;#", MyORIS_Interface, true);
            FinanceValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/FinanceValueFormat" + "/" + "DB_" + DBName, "#,##0.00;-#,##0.00;#", MyORIS_Interface, true);


            // First load, with the current filter and both checkbox states. If it fails, the
            // accumulated errors are shown but binding still goes ahead with whatever table is
            // present.
            if (!MyItemsMinimumStock.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, Filter, "",false, checkBoxShowInSaleUnit.Checked, 0, checkBoxNoMinimumStock.Checked))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }



            // Which fields the filter dialog hides is worked out from the loaded table and
            // BaseTableColumnsCount.
            this.dataTreeGridView1.FieldsNotVisibleInFilter = MyVELVETRO_Tools.GetFieldsNotVisibleInFilter(DataTable, MyItemsMinimumStock.BaseTableColumnsCount);


            this.dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the table and also gives the grid the tool strips and Tools menu, together
            // with the filter XML and sort to apply.
            this.dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, FieldDescription, MyItemsMinimumStock.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // Preselection. The first ID's row becomes current; Math.Max turns a not-found result
            // of -1 into row 0. Then, in the current cell's column, the cell of each ID that is
            // found gets selected. For SelectedIDs "12,40", the row of 12 becomes current and the
            // cells in the rows of 12 and 40 are selected; unknown IDs are skipped.
            if ((MyORIS_Tools.GetStringValue(SelectedIDs) != "") && (dataTreeGridView1.SourceDataTable.Rows.Count != 0))
            {
                this.dataTreeGridView1.treeGridView1.ClearSelection();
                string[] IDStrings = SelectedIDs.Split(',');
                int FirstRowIndex = this.dataTreeGridView1.FindInTreeGridView(MyItemsMinimumStock.IDFieldName, IDStrings[0], 0, false);
                this.dataTreeGridView1.CurrentRowIndex = Math.Max(FirstRowIndex, 0);
                int PasteColumnIndex = dataTreeGridView1.treeGridView1.CurrentCell.ColumnIndex;
                for (int i = 0; i < IDStrings.Length; i++)
                {
                    int RowIndex = this.dataTreeGridView1.FindInTreeGridView(MyItemsMinimumStock.IDFieldName, IDStrings[i], 0, false);
                    if (RowIndex >= 0)
                    {
                        dataTreeGridView1.treeGridView1.Rows[RowIndex].Cells[PasteColumnIndex].Selected = true;
                    }
                }
            }


            // Translation comes after binding so that the cost-centre headers exist to be
            // rewritten. It also sets LocRM, which Load needs to translate the enum names stored
            // next.
            TranslateMDIForm();
            for (int i = 0; i < 3; i++) VATTypesItem[i] = ((VATTypeItemENUM)i).ToString();
            for (int i = 0; i < 3; i++) ItemTypes[i] = ((ItemTypeENUM)i).ToString();
            ReorganizeColumns(true);

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }
            // Shows any errors collected during Init, including a load failure that was already
            // reported above.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

        }


        /// <summary>
        /// Part of the TranslateMDI interface. It keeps the resource manager returned by
        /// TranslateForm for later string translation, then rewrites the two-line cost-centre
        /// headers.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface);
            SetTranslatedHeaderForResultFelds();
        }


        /// <summary>
        /// Part of the RefreshGridMDIForm interface. It takes only the Date from the current global
        /// period, reinitialises oucdpcc1 with it, redraws the summary, and asks the grid to
        /// reload, which reaches the private RefreshGrid through BeforeRefreshGrid.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            string TMPDPCC = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(TMPDPCC);
            MyDPCCstruct.Date = TMP_DPCC.Date;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
            this.oucdpcc1.SetStructToRichText();
            this.dataTreeGridView1.RefreshGrid();
        }


        /// <summary>
        /// Chooses which tabs and checkboxes oucdpcc1 offers for this report, then passes the
        /// struct to the control by ref.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = false;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = false;
            MyDPCCstruct.ShowDiapazon = false;
            MyDPCCstruct.ShowDiapazonSplit = false;
            MyDPCCstruct.ShowDate = true;
            MyDPCCstruct.ShowConsolidateCurrencies = true;
            MyDPCCstruct.ChooseOneCurrency = true;
            MyDPCCstruct.ShowCrossRateCheckBox = false;
            MyDPCCstruct.ShowZeroResultsCheckBox = true;
            MyDPCCstruct.ShowStockValuesCheckBox = true;
            MyDPCCstruct.ShowFinanceValuesCheckBox = false;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            this.oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);

            // Set on the control's own struct after InitOUCDPCC, so that it survives that call. A
            // bool prints as "True" or "False", giving for example
            // "<ShowInSaleUnit>True</ShowInSaleUnit>".
            this.oucdpcc1.MyDPCCstruct.AdditionalParameters = "<ShowInSaleUnit>" + checkBoxShowInSaleUnit.Checked + "</ShowInSaleUnit>";
        }


        /// <summary>
        /// Reloads DataTable from the database using the current filter, the control's options and
        /// both checkboxes. It is called from the grid's BeforeRefreshGrid handler and from
        /// AfterConstructFilter; both then pass DataTable back to the grid.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is released before the reload. The table handed to the grid afterwards
            // is whatever ListRefresh leaves in this ref argument.
            DataTable = null;


            // A forced garbage collection runs only when the database setting is the string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }


            // The current sale-unit state is written into the control's struct before it is
            // copied, so the options and the separate flag agree.
            this.oucdpcc1.MyDPCCstruct.AdditionalParameters = "<ShowInSaleUnit>" + checkBoxShowInSaleUnit.Checked + "</ShowInSaleUnit>";
            MyDPCCstruct = this.oucdpcc1.MyDPCCstruct;

            MyItemsMinimumStock.ListRefresh(ref DataTable, Filter, "", MyDPCCstruct,false, checkBoxShowInSaleUnit.Checked, checkBoxNoMinimumStock.Checked);


            this.dataTreeGridView1.FieldsNotVisibleInFilter = MyVELVETRO_Tools.GetFieldsNotVisibleInFilter(DataTable, MyItemsMinimumStock.BaseTableColumnsCount);

            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }



        /// <summary>
        /// Applies the saved window options and shows any errors logged by Init during
        /// construction. It translates the enum names now that LocRM has been set, and focuses the
        /// inner grid.
        /// </summary>
        private void FormItemsMinimumStock_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            for (int i = 0; i < 3; i++) VATTypesItem[i] = MyVELVETRO_Tools.TranslateString(VATTypesItem[i], LocRM);
            for (int i = 0; i < 3; i++) ItemTypes[i] = MyVELVETRO_Tools.TranslateString(ItemTypes[i], LocRM);


            this.dataTreeGridView1.treeGridView1.Select();
        }



        /// <summary>
        /// MDI mode saves the filter XML, the sort and both checkbox states under keys that Init
        /// reads back. Other modes save only the selection sort and ShowStockValues. Every mode
        /// then saves the grid style and window options and raises the result event.
        /// </summary>
        private void FormItemsMinimumStock_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSettings", this.Name + "/ShowRezultsInSaleUnit" + "/" + DBName, checkBoxShowInSaleUnit.Checked.ToString(), MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSettings", this.Name + "/ShowRezultsWithoutMinimumStock" + "/" + DBName, checkBoxNoMinimumStock.Checked.ToString(), MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSettings", this.Name + "/ShowStockValues" + "/" + DBName, MyDPCCstruct.ShowStockValues.ToString(), MyORIS_Interface);
            }

            dataTreeGridView1.SaveGridStyle();


            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Runs on every close, including Close and Escape. The handler tells a real choice
            // apart through OKClicked.
            OnGetItemsMinimumStockItemsID(new GetItemsMinimumStockItemsIDEventArgs(this.SelectedIDs, this.OKClicked, dataTreeGridView1.SourceDataTable));

        }
        
        /// <summary>
        /// Builds SelectedIDs in the order returned by GetSelectedRowIndexes. For selected rows 3
        /// and 7 with IDs 15 and 22, it gives "15,22" and SelectedID 22. With no selection the grid
        /// gives its alarm and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] indl = dataTreeGridView1.GetSelectedRowIndexes();
            if (indl != null) if (indl.Length > 0)
            {
                for (int i = 0; i < indl.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[indl[i]][MyItemsMinimumStock.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[indl[i]][MyItemsMinimumStock.IDFieldName].ToString());
                }
            }

            if ((indl == null) || (indl.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A ReturnValue of "-1" means only reload the grid. Otherwise ReturnValue is a
        /// comma-separated ID list: it is put into an IN clause to re-read those turnover records,
        /// and each one is synchronised into the grid's source table. Both the reload and the
        /// synchronisation go through Invoke under an InvokeRequired check.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (this.dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(() =>
                    {
                        this.dataTreeGridView1.RefreshGrid();
                    }));
                }
                return;
            }

            OA_BusinessObject.Turnover ForSyncronization = new OA_BusinessObject.Turnover();
            DataTable TMPDataTable = new DataTable();
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, this.oucdpcc1.MyDPCCstruct, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", "", 0);

            // Stops when ShowErrorMessage returns true after the re-read.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            if (this.dataTreeGridView1.InvokeRequired)
            {
                this.dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable TMPSourceDataTable = dataTreeGridView1.SourceDataTable;

                    //for synchronization will be better that I offer one TMP table
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    this.dataTreeGridView1.Refresh();
                }));
            }
            return;
        }

        /// <summary>
        /// Called when the filter dialog finishes. It stores the new XML, derives the WHERE text,
        /// reloads through the private RefreshGrid, gives the result to the grid through
        /// e.pDatatable, and then asks the grid to refresh.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();

            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;

            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Only stored here; FormClosing saves it for the next open.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }


        /// <summary>
        /// Only a newly created style is saved immediately and followed by a full column
        /// rearrangement.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                this.dataTreeGridView1.SaveGridStyle();
                ReorganizeColumns();
            }
        }

        /// <summary>
        /// Order of work: formats and colours first, then headers, then visibility and display
        /// order, which hides all value columns before showing the chosen ones again.
        /// </summary>
        private void ReorganizeColumns(bool SetDisplayIndex = false)
        {
            SetFormatAndColorForResultFelds();
            SetTranslatedHeaderForResultFelds();

            SetDisplayIndexForResultFelds();

        }

        /// <summary>
        /// Returns the index of the source column named "HasResult", or 0 when there is none.
        /// </summary>
        private int HasResultColumnIndex()
        {
            for (int i = 0; i < dataTreeGridView1.SourceDataTable.Columns.Count; i++)
            {
                if (dataTreeGridView1.SourceDataTable.Columns[i].ColumnName == "HasResult")
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Hides every grid column from the HasResult index up to the source table's column count.
        /// A failure on one column is swallowed and the loop moves on to the next.
        /// </summary>
        private void HideDisplayResultColumns()
        {
            for (int i = HasResultColumnIndex(); i < dataTreeGridView1.SourceDataTable.Columns.Count; i++)
            {
                string ColumnName = dataTreeGridView1.treeGridView1.Columns[i].Name;
                try
                {
                    dataTreeGridView1.treeGridView1.Columns[i].Visible = false;
                }
                catch { }
            }
        }

        /// <summary>
        /// For each cost centre row, formats the columns named "Stock &lt;Name&gt;" and "Minimum
        /// stock &lt;Name&gt;". If a column is missing, the lookup fails and the catch skips the
        /// rest of that cost centre, so the other cost centres are still formatted.
        /// </summary>
        private void SetFormatAndColorForResultFelds()
        {
            for (int i = 0; i < MyItemsMinimumStock.CostCentre.Rows.Count; i++)
            {
                string CostCentreName = MyItemsMinimumStock.CostCentre.Rows[i]["Name"].ToString();
                try
                {
                    dataTreeGridView1.treeGridView1.Columns["Stock " + CostCentreName].DefaultCellStyle.Format = StockValueFormat;
                    dataTreeGridView1.treeGridView1.Columns["Stock " + CostCentreName].DefaultCellStyle.BackColor = StockColor;
                    dataTreeGridView1.treeGridView1.Columns["Stock " + CostCentreName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dataTreeGridView1.treeGridView1.Columns["Stock " + CostCentreName].HeaderCell.Style.ForeColor = Color.Black;
                    dataTreeGridView1.treeGridView1.Columns["Stock " + CostCentreName].HeaderCell.Style.BackColor = StockColor;

                    dataTreeGridView1.treeGridView1.Columns["Minimum stock " + CostCentreName].DefaultCellStyle.Format = StockValueFormat;
                    dataTreeGridView1.treeGridView1.Columns["Minimum stock " + CostCentreName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Headers become the translated label, a line break, and the bracketed cost-centre name,
        /// for example "Stock\n[Main]". Export copies these headers into the file, and
        /// fillPropertiesFromImportRow finds cost centres by the bracketed part.
        /// </summary>
        private void SetTranslatedHeaderForResultFelds()
        {
            string FieldHeader1 = MyVELVETRO_Tools.TranslateString("Stock", MyORIS_Interface, "JaldaDor");
            string FieldHeader2 = MyVELVETRO_Tools.TranslateString("Minimum stock", MyORIS_Interface, "JaldaDor");

            for (int i = 0; i < MyItemsMinimumStock.CostCentre.Rows.Count; i++)
            {
                string CostCentreName = MyItemsMinimumStock.CostCentre.Rows[i]["Name"].ToString();
                try
                {
                    dataTreeGridView1.treeGridView1.Columns["Stock " + CostCentreName].HeaderText = FieldHeader1 + "\n" + "[" + CostCentreName + "]";
                    dataTreeGridView1.treeGridView1.Columns["Minimum stock " + CostCentreName].HeaderText = FieldHeader2 + "\n" + "[" + CostCentreName + "]";
                }
                catch { }
            }
        }




        //Hide value columns
        private void RemoveValueColumns()
        {
            int TotalColumnsCount = this.dataTreeGridView1.treeGridView1.Columns.Count;
            for (int i = MyItemsMinimumStock.BaseTableColumnsCount, ColumnIndex = TotalColumnsCount - 1; ColumnIndex >= i; ColumnIndex--)
            {
                this.dataTreeGridView1.treeGridView1.Columns[ColumnIndex].Visible = false;
            }
        }


        /// <summary>
        /// Re-shows the value columns in cost-centre order, directly after the base columns. With
        /// 10 base columns and cost centres A and B, stock values on gives Stock A 10, Minimum A
        /// 11, Stock B 12, Minimum B 13; off gives Minimum A 10, Minimum B 11, with the Stock
        /// columns left hidden.
        /// </summary>
        private void SetDisplayIndexForResultFelds()
        {
            RemoveValueColumns();
            int TotalColumnsCount = this.dataTreeGridView1.treeGridView1.Columns.Count;
            int DisplayIndex = MyItemsMinimumStock.BaseTableColumnsCount;

            if (MyItemsMinimumStock.CostCentre.Rows.Count > 0)
            {
                for (int i = 0; i < MyItemsMinimumStock.CostCentre.Rows.Count; i++)
                {
                    string CostCentreName = MyItemsMinimumStock.CostCentre.Rows[i]["Name"].ToString();
                    if (MyDPCCstruct.ShowStockValues)
                    {
                        try
                        {
                            dataTreeGridView1.treeGridView1.Columns["Stock " + CostCentreName].DisplayIndex = DisplayIndex;
                            dataTreeGridView1.treeGridView1.Columns["Stock " + CostCentreName].Visible = true;
                            DisplayIndex++;

                            dataTreeGridView1.treeGridView1.Columns["Minimum stock " + CostCentreName].DisplayIndex = DisplayIndex;
                            dataTreeGridView1.treeGridView1.Columns["Minimum stock " + CostCentreName].Visible = true;
                            DisplayIndex++;



                        }
                        catch { }
                    }
                    else
                    {
                        try
                        {
                            dataTreeGridView1.treeGridView1.Columns["Stock " + CostCentreName].Visible = false;

                            dataTreeGridView1.treeGridView1.Columns["Minimum stock " + CostCentreName].DisplayIndex = DisplayIndex;
                            dataTreeGridView1.treeGridView1.Columns["Minimum stock " + CostCentreName].Visible = true;
                            DisplayIndex++;

                        }
                        catch { }
                    }
                }
            }
        }



        /// <summary>
        /// The printout header is the summary text shown by oucdpcc1.
        /// </summary>
        private void dataTreeGridView1_BeforePrint(object sender, VELVETRO.BeforePrintArgs e)
        {
            e.PrintHeaderComment = this.oucdpcc1.DPCCRichText.Text;
        }

        /// <summary>
        /// Reload hook of the grid. It refreshes the server date, reloads, marks the columns from
        /// BaseTableColumnsCount onward through RedundantColumnsFirstIndex, and returns the new
        /// table.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            //server time buffer
            ServerDate = MyTools.GetServerDateTime(ActiveDatabase);
            this.RefreshGrid();

            e.RedundantColumnsFirstIndex = MyItemsMinimumStock.BaseTableColumnsCount;
            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
            this.dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Drill down receives the control's current options, not a copy saved earlier.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, VELVETRO.DrillDownButtonClickArgs e)
        {
            e.DPCC = this.oucdpcc1.MyDPCCstruct;
        }


        /// <summary>
        /// The miscellaneous button receives the control's current options in the same way.
        /// </summary>
        private void dataTreeGridView1_MisceleniousButtonClick(object sender, VELVETRO.MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// In MDI mode every change in the control is saved at once under the key Init reads. Then
        /// the grid reloads with the new options.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, VELVETRO.OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            }
            this.dataTreeGridView1.RefreshGrid();
        }

        #region ToolTrip buttons

        /// <summary>
        /// The tool strip buttons and Tools menu items below forward to the same grid dialogs, so
        /// both paths behave the same.
        /// </summary>
        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            this.ShowFormOptions();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFind();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormFilter();
        }

        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormStyle();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormExport("");
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.dataTreeGridView1.RefreshGrid();
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Drawing.Rectangle size = this.drillDownToolStripMenuItem.Bounds;
        }

        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowFormOptions();
        }


        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            this.dataTreeGridView1.ShowFormSort();
        }

        #endregion


        /// <summary>
        /// Formatting, headers and column order are reapplied after every reload.
        /// </summary>
        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            ReorganizeColumns();
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before its controls. MDI children ignore these
        /// shortcuts. Escape closes the form, and Enter acts as Choose when that button exists, but
        /// only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormItemsMinimumStock_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;

            if (e.KeyCode == Keys.Escape)
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    this.Close();
            if((e.KeyCode == Keys.Return) && ShowChooseButton)
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                this.buttonOK_Click(null, null);


        }

        /// <summary>
        /// The whole body sits in a try, so a missing column or a value that cannot be parsed
        /// leaves the cell with its default formatting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridViewRow Row = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                string ColumnName = dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;

                switch (ColumnName)
                {
                    #region Type of item
                    // The Code text is coloured by item type: "0" uses the commodity colours, "1"
                    // the fixed-asset colours, and any other value the service colours.
                    case "Code":
                        System.Drawing.Color ForeColor = System.Drawing.Color.Black;//default color
                        if (Row.Cells["Item type"].Value.ToString() == "0")
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                        }
                        else
                        {
                            if (Row.Cells["Item type"].Value.ToString() == "1")
                            {
                                e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                                e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                            }
                            else //Service
                            {
                                e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                                e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                            }
                        }
                        break;
                    #endregion


                    // Codes 0 to 2 are displayed as the translated names; for example "2" shows
                    // ItemTypes[2]. Codes outside that range are shown unchanged.
                    case "Item type":
                        int ItemTypeValue = MyORIS_Tools.GetIntValue(Row.Cells["Item type"].Value.ToString());
                        if ((ItemTypeValue < 0) || (ItemTypeValue > 2))
                        { }
                        else
                        {
                            e.Value = ItemTypes[ItemTypeValue];
                        }
                        break;

                    // The same mapping as Item type, using the VAT type names.
                    case "VAT type":
                        int VatTypeValue = MyORIS_Tools.GetIntValue(Row.Cells["VAT type"].Value.ToString());
                        if ((VatTypeValue < 0) || (VatTypeValue > 2))
                        { }
                        else
                        {
                            e.Value = VATTypesItem[VatTypeValue];
                        }
                       break;

                }

                // A negative stock value is drawn in red. An empty cell fails to parse and is
                // skipped by the catch.
                if (ColumnName.StartsWith("Stock "))
                {
                    if (double.Parse(e.Value.ToString()) < 0)
                    {
                        e.CellStyle.ForeColor = System.Drawing.Color.Red;
                        e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                    }
                }

                // A row with no minimum stock gets the same pink background that the designer
                // gives checkBoxNoMinimumStock, so the checkbox doubles as a legend.
                if (Row.Cells["Has minimum stock"].Value.ToString() == "False")
                {
                    e.CellStyle.BackColor = System.Drawing.Color.FromArgb(252, 220, 222);

                }

                // Substring(14) removes the 14 characters of "Minimum stock ", so "Minimum stock
                // Main" is paired with "Stock Main". The minimum is drawn in red when that stock
                // is empty or lower; for example, a minimum of 10 against a stock of 4 is red.
                if(ColumnName.StartsWith("Minimum stock "))
                {
                    if ((!System.DBNull.Value.Equals(Row.Cells[ColumnName].Value)) && (Row.Cells[ColumnName].Value!="0"))
                    {
                        string StockColumnName = "Stock " + ColumnName.Substring(14);

                        if (System.DBNull.Value.Equals(Row.Cells[StockColumnName].Value))
                        {
                            e.CellStyle.ForeColor = System.Drawing.Color.Red;
                            e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            if (double.Parse(e.Value.ToString()) > double.Parse(Row.Cells[StockColumnName].Value.ToString()))
                            {
                            

                                e.CellStyle.ForeColor = System.Drawing.Color.Red;
                                e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                            }
                        }

                    }
                }

            }
            catch { }
        }



        /// <summary>
        /// Both checkboxes trigger a grid reload, and the private RefreshGrid reads their current
        /// state.
        /// </summary>
        private void checkBoxShowInSaleUnit_CheckedChanged(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the binary documents dialog for the current row's item ID. Without a current row
        /// it returns and shows nothing.
        /// </summary>
        private void ShowAttach()
        {

            int ID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1) return;
         
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyItemsMinimumStock.IDFieldName].ToString());
        


            FormBinaryDocuments FormBinaryDocuments1 = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, 0, ID, 0);
            FormBinaryDocuments1.ShowDialog();
        }

        /// <summary>
        /// The grid's own attach request follows the same path as the tool strip button and menu
        /// item.
        /// </summary>
        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Releases the table, the helper objects and the grid once the form has closed, after
        /// FormClosing has already used them for saving and for the result event.
        /// </summary>
        private void FormItemsMinimumStock_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
           
            MyItemsMinimumStock.Dispose();
            MyTools.Dispose();
            this.dataTreeGridView1.Dispose();
            
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }
        }

        /// <summary>
        /// Only Minimum stock columns can be edited; an edit in any other column is cancelled
        /// before it starts.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            if (!e.ColumnName.StartsWith("Minimum stock"))
            {
                e.Cancel = true;
                return;
            }

        }

        /// <summary>
        /// Applies one edited value to every selected cell, which is how the multi-cell F2 fill
        /// described in the Shown message works. SelectedCells holds column index [i,0] and row
        /// index [i,1]. The edited value is read with e.ColumnIndex as a source table column index,
        /// so grid and table column positions must match. Then each selected row is re-read from
        /// the database.
        /// </summary>
        private void dataTreeGridView1_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            if(!this.dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name.StartsWith("Minimum stock"))
            {
                return;
            }


            // The edited value is converted once and reused for every selected cell.
            double ChangedValue = MyORIS_Tools.GetDoubleValue(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString(), 8);

            // Brings SelectedCells and SelectedRows up to date before they are used below.
            this.dataTreeGridView1.FillSelectedRowIndexes();


            if(this.dataTreeGridView1.SelectedCells.Length!=0)
            {
                for (int i = 0; i < this.dataTreeGridView1.SelectedCells.GetLength(0); i++)
                {
                    string OA_ItemsID = this.dataTreeGridView1.SourceDataTable.Rows[(this.dataTreeGridView1.SelectedCells)[i, 1]]["OA_ItemsID"].ToString();
                    int OA_StockUnitsID = MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[(this.dataTreeGridView1.SelectedCells)[i, 1]]["OA_StockUnitsID"].ToString());
                    RealUpdate(OA_ItemsID, (this.dataTreeGridView1.SelectedCells)[i, 0], ChangedValue, OA_StockUnitsID);
                }
            }

            if (this.dataTreeGridView1.SelectedRows.Length != 0)
            {
                for (int i = 0; i < this.dataTreeGridView1.SelectedRows.Length; i++)
                {
                    RefreshOneRow(this.dataTreeGridView1.SourceDataTable.Rows[(this.dataTreeGridView1.SelectedRows)[i]]["OA_ItemsID"].ToString(), this.dataTreeGridView1.SelectedRows[i]);
                }
            }

            this.dataTreeGridView1.treeGridView1.Refresh();

            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

        }

        /// <summary>
        /// Re-reads one item with the filter "[OA_ItemsID]=&lt;id&gt;" and copies the first result
        /// row over the source row at Index, so the row shows the stored values after an update.
        /// </summary>
        private void RefreshOneRow(string pOA_ItemsID, int Index)
        {

            OA_BusinessObject.ItemsMinimumStock TMPItemsMinimumStock=new ItemsMinimumStock();
            DataTable TMPDataTable =new DataTable();

            if (TMPItemsMinimumStock.ListFillData(ActiveDatabase, ref TMPDataTable, MyDPCCstruct, 0, "[OA_ItemsID]=" + pOA_ItemsID, "", false, checkBoxShowInSaleUnit.Checked))
            {
                MyORIS_Tools.CopyDataTableRow(TMPDataTable, TMPDataTable.Rows[0], this.dataTreeGridView1.SourceDataTable.Rows[Index]);
            }

            TMPItemsMinimumStock.Dispose();
            TMPDataTable = null;
        }

        /// <summary>
        /// Writes a minimum stock value for one item and one cost centre. The cost centre ID is
        /// looked up by the name after "Minimum stock ", with quotes doubled for SQL, so "Shop's"
        /// is searched as N'Shop''s'. The row's stock unit is passed only when sale units are
        /// shown; otherwise 0 is passed.
        /// </summary>
        private bool RealUpdate(string OA_ItemsID, int e_ColumnIndex, Double MinimumStock, int OA_StockUnitsID)
        {
            //minimum stock
            if (dataTreeGridView1.treeGridView1.Columns[e_ColumnIndex].Name.StartsWith("Minimum stock"))
            {
                string CostCentreName = dataTreeGridView1.treeGridView1.Columns[e_ColumnIndex].Name.Substring(14);
                int OA_CostCentreID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("[OA_CostCentreID]", "[OA_CostCentre]", "[Name]=N'" + CostCentreName.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                if (checkBoxShowInSaleUnit.Checked)
                {
                    MyItemsMinimumStock.SetItemMinimumStock(ActiveDatabase, MyORIS_Tools.GetIntValue(OA_ItemsID), OA_CostCentreID, MinimumStock, OA_StockUnitsID, "");
                }
                else
                {
                    MyItemsMinimumStock.SetItemMinimumStock(ActiveDatabase, MyORIS_Tools.GetIntValue(OA_ItemsID), OA_CostCentreID, MinimumStock, 0, "");
                }
            }
            return true;
        }
        /// <summary>
        /// Starts in-grid editing; F2 is this menu item's shortcut.
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {

            dataTreeGridView1.StartEditing();
        }

        private void toolStripButtonUpdate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();

        }

        private void checkBoxNoMinimumStock_CheckedChanged(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Only the MDI child shows the instructions for filling minimum stock, each time the form
        /// first appears.
        /// </summary>
        private void FormItemsMinimumStock_Shown(object sender, EventArgs e)
        {
            if (OAFormShowMode != OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "To get results!",
"<T>Fill in the minimum stock fields.</T>" + "\n" +
"<T>To fill in multiple fields at the same time, select the required fields with the mouse, use the CRTL or SHIFT keys, and then press F2.</T>",

 "JaldaDor", "Items minimum stock. to get results!", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Cancels the grid's own export and writes the file here, with translated headers. The
        /// import column list becomes "OA_ItemsID" plus the header texts of the Unit and Minimum
        /// stock columns, so an import of the file can find them. Optionally the table is first
        /// reduced and reordered to the visible columns.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {

            e.Cancel = true;
            VELVETRO.ExportData MyExportData = new VELVETRO.ExportData();

            if (e.ExportVisibleColumns)
            {
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(e.DataTableForExport, MyItemsMinimumStock.IDFieldName, this.dataTreeGridView1.treeGridView1);
            }
            ColumnNamesForImport = "OA_ItemsID";
            for (int i = 0; i < e.DataTableForExport.Columns.Count; i++)
            {
                string TMPColumnName = e.DataTableForExport.Columns[i].ColumnName;
                string ColumnName_ForTranslation = this.dataTreeGridView1.treeGridView1.Columns[TMPColumnName].HeaderText;
                e.DataTableForExport.Columns[i].ColumnName = ColumnName_ForTranslation;

                if (TMPColumnName.StartsWith("Minimum stock ") | (TMPColumnName=="Unit"))
                {
                    ColumnNamesForImport = ColumnNamesForImport + "," + ColumnName_ForTranslation;
                }
            }

            if (!MyExportData.ExportDataTable(MyORIS_Interface, e.DataTableForExport, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }

        /// <summary>
        /// Reads the chosen file, writes its minimum stock values, then reloads the affected items
        /// and merges them into the grid. A failed read and a failed import each show their errors
        /// and return before the grid is touched.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            DataTable ImportDataTable = new DataTable();

            VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();

            OA_BusinessObject.ItemsMinimumStock TMPItemsMinimumStock = new OA_BusinessObject.ItemsMinimumStock();

            bool ImportOperationResult = true;
            bool ImportTablesResult = true;
            ImportOperationResult = MyImportData.ImportDataTable(MyORIS_Interface, ref ImportDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "");

            if (ImportOperationResult)
                ImportTablesResult = ListImportData(ActiveDatabase, ImportDataTable, e.InsertImportedRecords, TMPItemsMinimumStock);

            Cursor.Current = Cursors.Default;

            if (!ImportOperationResult)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData",


                    "", "Import", Assembly.GetExecutingAssembly().FullName);
                return;
            }

            if (!ImportTablesResult)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            OA_BusinessObject.DPCC TMPDPCC = new OA_BusinessObject.DPCC();
            OA_BusinessObject.Tools TMPTools = new OA_BusinessObject.Tools();
            // The reload after import uses the full period range as its date span.
            TMPDPCC.DiapazonStartDate = TMPTools.FullPeriodStart(ActiveDatabase);
            TMPDPCC.DiapazonEndDate = TMPTools.FullPeriodEnd(ActiveDatabase);
            DataTable ImportedDataTable = TMPItemsMinimumStock.GetDataTable(ActiveDatabase, TMPDPCC, 0, TMPItemsMinimumStock.IDFieldName+" IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportDataTable, TMPItemsMinimumStock.IDFieldName, "OA_ImportSucceeded", "0") + ")");

            // When the merge succeeds, the import result window opens and the first imported item
            // becomes the current row; a failed lookup of that row is ignored.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedDataTable, ref dataTreeGridView1, MyItemsMinimumStock.IDFieldName))
            {
                (new FormFormImportResult(
                    ImportDataTable, MyORIS_Interface, dataTreeGridView1, MyItemsMinimumStock.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "")
                { Owner = MyVELVETRO_Tools.GetParentForm(this) }).Show();

                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, TMPItemsMinimumStock.IDFieldName, ImportedDataTable.Rows[0][TMPItemsMinimumStock.IDFieldName].ToString(), -1);
                }
                catch { }
            }
        }

        /// <summary>
        /// Imports minimum stock values row by row. Header names are translated the same way export
        /// wrote them. An empty table counts as success; missing required columns fail before any
        /// row is written. Each row is marked with technical result columns that the result window
        /// reads.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, System.Data.DataTable ImportedDataTable, bool InsertImportedRecords, OA_BusinessObject.ItemsMinimumStock ImportObject)
        {

            string MinimumStockColumnName = MyVELVETRO_Tools.TranslateString("Minimum stock", MyORIS_Interface, "JaldaDor");
            string UnitColumnName = MyVELVETRO_Tools.TranslateString("Unit", MyORIS_Interface, "JaldaDor");

            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject, UnitColumnName))
            {
                return false;
            }

            int ImportedResultsCount = ImportedDataTable.Rows.Count;
            if (ImportedResultsCount == 0)
            {
                return true;
            }


            // Progress runs from 0 to the row count and is updated before each row is processed.
            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool AreAllRowsImportedCorrect = true;
            int RowIndex = 0;

            //Add technical fields
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", Type.GetType("System.Boolean"));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", Type.GetType("System.String"));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", Type.GetType("System.String"));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", Type.GetType("System.String"));

            DataTable TMPDataTable = new DataTable();
            OA_BusinessObject.DPCC TMPDPCC = new OA_BusinessObject.DPCC();
            ImportObject.GetDataTable(ActiveDatabase, TMPDPCC, 0, " 1=2 ");


            foreach (DataRow Row in ImportedDataTable.Rows)
            {
                // Each row starts as failed and is marked succeeded only after all of its
                // cost-centre values were written without a logged error.
                Row["OA_ImportSucceeded"] = false;
                MyORIS_Interface.Progress(RowIndex);
                RowIndex++;
                if (fillPropertiesFromImportRow(ImportedDataTable, Row, ImportObject, MinimumStockColumnName, UnitColumnName))
                {
                    Row[ImportObject.IDFieldName] = ImportObject.ID;
                    Row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // The newest logged error is copied into the row.
                    int ErrorCode = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorCode > -1)
                    {
                        Row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorCode);
                        Row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorCode);
                        Row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorCode);
                        ActiveDatabase.ErrorDataTable.Rows.Clear(); //zato sto inace prepisuje preko vec prethodno vracene greske
                    }
                }
            }
            MyORIS_Interface.ProgressFinish();
            return AreAllRowsImportedCorrect;
        }

        /// <summary>
        /// Writes every cost-centre value found in one import row. A column matches when it starts
        /// with the translated "Minimum stock" and contains the bracketed cost-centre name. The
        /// brackets keep "[A]" from matching a column for "[AB]". A row without an ID logs an error
        /// and fails at once.
        /// </summary>
        private bool fillPropertiesFromImportRow(System.Data.DataTable PastedDataTable, DataRow row, OA_BusinessObject.ItemsMinimumStock ImportObject, string MinimumStockColumnName, string UnitColumnName)
        {
            //--------Column requirment
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "]" + " <T>Field value required!</T> " + "<T>Row number</T>" + " [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                    OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns",
                    "JaldaDor");

                return false;
            }

            for (int i = 0; i < ImportObject.CostCentre.Rows.Count; i++)
            {
                try
                {
                    string CostCentreName = "[" + ImportObject.CostCentre.Rows[i]["Name"].ToString() + "]";

                    for (int z = 0; z < PastedDataTable.Columns.Count; z++)
                    {
                        string ColumnName = PastedDataTable.Columns[z].ColumnName;
                        if (ColumnName.StartsWith(MinimumStockColumnName) & (ColumnName.IndexOf(CostCentreName) >= 0))
                        {
                            ImportObject.SetItemMinimumStock(ActiveDatabase,
                           MyORIS_Tools.GetIntValue(row["OA_ItemsID"].ToString()),
                           MyORIS_Tools.GetIntValue(ImportObject.CostCentre.Rows[i]["OA_CostCentreID"].ToString()),
                            MyORIS_Tools.GetDoubleValue(row[ColumnName].ToString(), 8),0,MyORIS_Tools.GetStringValue(row[UnitColumnName].ToString()));
                        }
                    }



                }
                catch { }
            }

          // Success is judged only by whether the database error list is empty, which is why
          // ListImportData clears that list after each failed row.
          if (ActiveDatabase.ErrorsCount() > 0)
          {
              return false;
          }
          else
          {
              return true;
          }
        }

        /// <summary>
        /// Checks, in order, that the table has data, then the ID column, "OA_ItemsID" and the
        /// translated Unit column. The first check that fails logs error 51002 or 51003 and returns
        /// false.
        /// </summary>
        private bool CheckImportDataTableColumns(System.Data.DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.ItemsMinimumStock ImportObject, string UnitColumnName)
        {     
            if (MyORIS_Tools.IsDataTableEmpty(ImportedResultsDataTable))
            {
                ActiveDatabase.ErrorAdd(51002, "", "Check import file.", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns",
                    "");

                return false;
            }


            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T>" + " [" + ImportObject.IDFieldName + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns",

                    "JaldaDor");
                return false;
            }

            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_ItemsID"))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T>" + " [<T>OA_ItemsID</T>]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns",

                    "JaldaDor");
                return false;
            }



            if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, UnitColumnName))
            {
                ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T>" + " [" + UnitColumnName + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns","JaldaDor");

                return false;
            }

            return true;
        }

        /// <summary>
        /// Both flags are switched off, so an import only updates existing items and never inserts
        /// or replaces records.
        /// </summary>
        private void dataTreeGridView1_BeforeImport(object sender, BeforeImportArgs e)
        {
            e.InsertImportedRecords = false;
            e.ReplaceImportedRecords = false;
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("");
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("");
        }

        /// <summary>
        /// Export files are named after the view name with "MinimumStock" appended.
        /// </summary>
        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            e.ExportFileName = MyItemsMinimumStock.ViewName + "MinimumStock";
        }


    }
}
