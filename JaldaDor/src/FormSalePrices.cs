/*
 * Shows items with their sale prices for each sale price type in a tree grid, either as an MDI
 * child window or as a chooser dialog that returns the picked IDs. The constructors store the
 * database and show mode, build the designer controls and run Init. Init lays out the form, loads
 * filter, sort and period settings, fills the grid through SalePrices, and builds one value column
 * and one "$" currency column for each sale price type. Grid events send edits, import, copy,
 * paste and refresh back into this class, which writes changes through Item and SalePrices and
 * then reloads the grid. On closing, settings are saved and GetSalePricesID reports the selection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormSalePrices : System.Windows.Forms.Form, TranslateMDI
    {
        /// <summary>
        /// Raised from FormClosing with the chosen IDs and whether Choose was pressed, so callers
        /// that open the form without waiting on it can still read the result.
        /// </summary>
        public event GetSalePricesIDEventHandler GetSalePricesID;

        /// <summary>
        /// Calls the subscribers only when at least one is attached, with this form as sender.
        /// </summary>
        protected virtual void OnGetSalePricesID(GetSalePricesIDEventArgs e)
        {
            if (GetSalePricesID != null)
            {
                GetSalePricesID(this, e);
            }
        }

        /// <summary>
        /// Passed unchanged to the grid's SetDataSourse in Init.
        /// </summary>
        string TaskMenuGUID = "a5cbfc47-5286-4f80-afae-f39dac080fbb";
        /// <summary>
        /// Base list of import and export headers. ConstructHeaders appends
        /// "&lt;type&gt;,$&lt;type&gt;" for each sale price type before an import or export, and
        /// ListImportData back-translates file headers against this list.
        /// </summary>
        string ColumnNamesForImport = "OA_ItemsID,Sale price,Sale unit,Currency,Price increase percentage";

        /// <summary>
        /// FilterXML is the grid's filter in XML form and is saved on close in MDI mode. Filter,
        /// below, is the WHERE text that GetWHERE_From_FilterXML derives from it, and that text is
        /// what the data queries receive.
        /// </summary>
        string FilterXML = "";
        /// <summary>
        /// Sort text reported by the grid after the user builds a sort; handed to SetDataSourse in
        /// Init and saved on close.
        /// </summary>
        string SORT_String = "";

        /// <summary>
        /// In dialog mode the constructor stores the caller's filter XML here; Init then moves it
        /// into FilterXML and replaces it with the derived WHERE text.
        /// </summary>
        string Filter = "";

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        /// <summary>
        /// Business objects reused across calls: MyItem writes the fixed item columns, MySalePrices
        /// loads the grid and writes per-type prices, and MyCurrency and MyStockUnits feed the
        /// combo lists. All four are disposed in FormClosed.
        /// </summary>
        Item MyItem = new Item();
        Currency MyCurrency = new Currency();
        SalePrices MySalePrices = new SalePrices();
        StockUnits MyStockUnits = new StockUnits();

        /// <summary>
        /// Current grid source. RefreshGrid replaces it, and the before-refresh and after-filter
        /// handlers hand the new table back to the grid through e.pDatatable.
        /// </summary>
        DataTable DataTable = new DataTable();

        /// <summary>
        /// Scratch table refilled by each combo list lookup for currencies or sale units.
        /// </summary>
        DataTable ListForBrows = new DataTable();

        /// <summary>
        /// Display names for VAT type codes 0–2: filled with enum names in Init, translated in
        /// Load, and used by CellFormatting to show the code as text.
        /// </summary>
        string[] VATTypesItem = new string[3];

        /// <summary>
        /// Used only in Init, to parse the global period XML so that its date can replace the
        /// loaded one.
        /// </summary>
        DPCC TMP_DPCC = new DPCC();

        /// <summary>
        /// Comma-separated IDs. On entry they are the rows Load preselects; after Choose they are
        /// the rows the user picked.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// Comma list of the price columns placed by the last SetDisplayIndexForResultFelds call,
        /// consumed at the start of the next one.
        /// </summary>
        string PrevResultColumns = "";

        /// <summary>
        /// Names for item type codes 0–2, translated in Load and shown by CellFormatting in the
        /// "Item type" column.
        /// </summary>
        string[] ItemTypes = new string[3];

        /// <summary>
        /// Constructor without a DPCC structure, filter, sort or preselection; those keep their
        /// field defaults unless Init loads them, which it does in MDIChildForm mode.
        /// ShowChooseButton stays false here, so in dialog mode Choose and Close are hidden.
        /// </summary>
        public FormSalePrices(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            // Only one of the two connection fields is set, chosen by the database edition.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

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

            MyORIS_Interface = pORIS_Interface;

            // InitializeComponent must run before Init, which moves, resizes and configures the
            // designer controls.
            InitializeComponent();

            // Errors in Init are logged to the database error list instead of being thrown, so
            // construction completes and Load shows them.
            try
            {
                Init();
            }
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Chooser constructor. pDPCC supplies period and currency, pFilter_String is filter XML
        /// that Init converts, pSORT_String is an initial sort, pSelectedIDs lists rows to
        /// preselect, and pShowChooseButton decides whether Choose and Close stay visible and
        /// whether Enter acts as Choose.
        /// </summary>
        public FormSalePrices(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, GalmeBex.DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            MyDPCCstruct = pDPCC;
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

            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            // Owner is read right after InitializeComponent, so ShowInTaskbar reflects an owner
            // only if one is already set at this point.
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
            catch (Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }


        /// <summary>
        /// Lays out the form for its show mode, settles the DPCC structure, loads filter and sort,
        /// queries the data, builds the column description table and binds everything to the grid.
        /// It finishes by translating the form, arranging the price columns and showing any queued
        /// errors.
        /// </summary>
        private void Init()
        {
            // MDI child: Choose and Close are hidden and the grid grows into their space. The DPCC
            // structure comes from the setting stored for this form and database.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;

                this.MinimumSize = new System.Drawing.Size(0, 0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;

                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                string DPCCstructXML;
                bool GlobalPeriod;
                string PeriodXML;

                DPCCstructXML = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                oucdpcc1.SetXML_ToDPCCstruct(DPCCstructXML);

                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                // When the global period setting is on (its default is "true"), only its Date
                // replaces the saved structure's date; the other DPCC fields keep their saved
                // values.
                GlobalPeriod = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyORIS_Interface, true));

                if (GlobalPeriod)
                {
                    PeriodXML = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);

                    TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(PeriodXML);

                    MyDPCCstruct.Date = TMP_DPCC.Date;
                }
            }
            else
            {
                // Dialog mode: DoEvents lets the wait cursor appear before the load starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                this.MinimizeBox = false;

                // The three strips are shown and laid side by side on the top row, each starting
                // at the previous strip's right edge. The DPCC control and the grid are stacked
                // below them.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                // With the designer heights (strip 25, DPCC control 56), the DPCC control lands at
                // y 25 and the grid at y 81.
                oucdpcc1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                dataTreeGridView1.Location = new System.Drawing.Point(0, oucdpcc1.Location.Y + oucdpcc1.Height);

                // Without Choose, the grid takes over the button row but gives back one strip
                // height; with Choose, it only shrinks by the strip height. With designer sizes
                // 325, 25 and 25, the grid height becomes 325 - 25 + 25 = 325 in the first case
                // and 300 in the second.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;

                    dataTreeGridView1.Height = dataTreeGridView1.Height - toolStripAction.Height + buttonOK.Height;
                }
                else
                {
                    dataTreeGridView1.Height = dataTreeGridView1.Height - toolStripAction.Height;
                }
            }

            // Year 1 is the DateTime default, so no date was set. The date becomes midnight on 1
            // January of the next calendar year, meaning a run in year Y uses the start of Y+1.
            if (MyDPCCstruct.Date.Year == 1)
            {
                MyDPCCstruct.Date = new DateTime(DateTime.Now.Year + 1, 1, 1, 0, 0, 0);
            }

            // An empty currency list becomes "0", so the query still gets a value.
            if (MyORIS_Tools.GetStringValue(MyDPCCstruct.CurrenciesIDs) == "")
            {
                MyDPCCstruct.CurrenciesIDs = "0";
            }

            // INIT_MyDPCCstruct decides what the DPCC control shows and binds the structure to it;
            // SetStructToRichText then renders the result.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            // Update stays enabled, but BeforeStartUpdate cancels the grid's own editing and
            // writes the values itself. Copy and paste are switched off in the grid.
            dataTreeGridView1.EnableUpdate = true;

            dataTreeGridView1.EnableCopy = false;
            dataTreeGridView1.EnablePaste = false;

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

            // MDI child reads the saved filter XML and sort for this form and database. The inner
            // mode check repeats the outer one.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);

                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // Dialog mode: the filter passed in as XML is converted here. A missing sort falls
                // back to the setting saved under "Selection" by earlier dialog sessions.
                FilterXML = Filter;

                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                if (SORT_String == "")
                {
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
                }
            }

            // On failure the error is shown, and setup continues with whatever DataTable holds.
            if (!MySalePrices.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, 0, Filter, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = false;

            // Column description table for the grid: one row for each fixed column listed in
            // MySalePrices.ItemsList, then two rows for each sale price type.
            DataTable GradeByPriceType = new System.Data.DataTable();

            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref GradeByPriceType);

            foreach (DataRow dr in MySalePrices.ItemsList.Rows)
            {
                // The four editable fixed columns get a last value of 30 (Sale price, Price
                // increase percentage) or 22 (Currency, Sale unit); every other fixed column gets
                // 0.
                if (dr["Description"].ToString() == "Sale price")
                {
                    GradeByPriceType.Rows.Add(new Object[] { dr["Description"].ToString(), dr["Description"].ToString(),
                                           dr["Description"].ToString(), "", "", "",
                                           false, false, false, false, false,
                                           30});
                }
                else if (dr["Description"].ToString() == "Currency")
                {
                    GradeByPriceType.Rows.Add(new Object[] { dr["Description"].ToString(), dr["Description"].ToString(),
                                           dr["Description"].ToString(), "", "", "",
                                           false, false, false, false, false,
                                           22});
                }
                else if (dr["Description"].ToString() == "Sale unit")
                {
                    GradeByPriceType.Rows.Add(new Object[] { dr["Description"].ToString(), dr["Description"].ToString(),
                                           dr["Description"].ToString(), "", "", "",
                                           false, false, false, false, false,
                                           22});
                }
                else if (dr["Description"].ToString() == "Price increase percentage")
                {
                    GradeByPriceType.Rows.Add(new Object[] { dr["Description"].ToString(),dr["Description"].ToString(),
                                           dr["Description"].ToString(), "", "", "",
                                           false, false, false, false, false,
                                           30});
                }
                else
                {
                    GradeByPriceType.Rows.Add(new Object[] { dr["Description"].ToString(), dr["Description"].ToString(),
                                           dr["Description"].ToString(), "", "", "",
                                           false, false, false, false, false,0});
                }
            }

            // Each price type adds a value column named by its description and a "$"-prefixed
            // currency column. For a type "Retail" these are "Retail" (30) and "$Retail" (22),
            // both with the two trailing flags true. The "$" prefix is how BeforeStartUpdate,
            // import and the combo handlers recognise currency columns.
            foreach (DataRow dr in MySalePrices.SalePriceTypes.Rows)
            {
                string tmpHeader = dr["Description"].ToString();
                string tmpFormat = dr["Description"].ToString();

                GradeByPriceType.Rows.Add(new Object[] { tmpFormat,tmpHeader,
                                       tmpFormat, "", "", "",
                                       false, false, false, true, true,
                                       30});

                GradeByPriceType.Rows.Add(new Object[] { "$" + tmpFormat,"$" + tmpHeader,
                                       "$" + tmpFormat, "", "", "",
                                       false, false, false, true, true,
                                       22});
            }

            // Base import header list; ConstructHeaders extends it with the price type columns
            // when an import or export starts.
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // Binds the data, column descriptions, filter, sort, the tool strips and the Tools
            // menu to the grid.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, GradeByPriceType, MySalePrices.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem,TaskMenuGUID);

            // Sets LocRM, which Load needs in order to translate the type names.
            TranslateMDIForm();

            // Enum names for codes 0–2 are stored untranslated here; Load translates them once
            // LocRM exists.
            for (int i = 0; i < 3; i++)
            {
                VATTypesItem[i] = ((VATTypeItemENUM)i).ToString();
            }

            for (int i = 0; i < 3; i++)
            {
                ItemTypes[i] = ((ItemTypeENUM)i).ToString();
            }

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Column layout can only run after SetDataSourse has created the grid columns.
            ReorganizeColumns(true);

            // Shows, in one place, any errors queued during Init, such as a failed data load.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }


        /// <summary>
        /// Sets which DPCC tabs and options the control shows: Diapazon, currency and cost centre
        /// tabs on, Diapazon and its split hidden, date shown, a single currency choice, and no
        /// option check boxes. The structure is then handed to oucdpcc1 by ref. The prompt is
        /// translated with the "JaldaDor" resources.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.PeriodDatePrompt = "<T>Properties for costing:</T> <T>Date</T>";
            MyDPCCstruct.PeriodDatePromptDLL_NameForTranslate = "JaldaDor";

            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.ShowCostCentreTab = true;

            MyDPCCstruct.ShowDiapazon = false;

            MyDPCCstruct.ShowDiapazonSplit = false;

            MyDPCCstruct.ShowDate = true;

            MyDPCCstruct.ShowConsolidateCurrencies = true;
            MyDPCCstruct.ChooseOneCurrency = true;

            MyDPCCstruct.ShowCrossRateCheckBox = false;
            MyDPCCstruct.ShowZeroResultsCheckBox = false;
            MyDPCCstruct.ShowStockValuesCheckBox = false;
            MyDPCCstruct.ShowFinanceValuesCheckBox = false;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;

            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
        }

        /// <summary>
        /// Recolours the price columns and then places them after the fixed columns. It is called
        /// at the end of Init and after every grid refresh.
        /// </summary>
        private void ReorganizeColumns(bool SetDisplayIndex = false)
        {
            SetFormatAndColorForResultFelds();
            SetDisplayIndexForResultFelds();
        }

        /// <summary>
        /// Each price type's value and "$" columns get a light grey header and cells, and the "$"
        /// column is set to width 37. The catch skips any type whose columns are missing.
        /// </summary>
        private void SetFormatAndColorForResultFelds()
        {
            foreach (DataRow dr in MySalePrices.SalePriceTypes.Rows)
            {
                try
                {
                    dataTreeGridView1.treeGridView1.Columns["$" + dr["Description"].ToString()].Width = 37;

                    SetCGridolorAndFormat(dr["Description"].ToString(), Color.FromArgb(211, 211, 211));

                    SetCGridolorAndFormat("$" + dr["Description"].ToString(), Color.FromArgb(211, 211, 211));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Applies one back colour to a column's header and cells; the catch ignores unknown column
        /// names.
        /// </summary>
        private void SetCGridolorAndFormat(string ColName, Color pColor)
        {
            try
            {
                dataTreeGridView1.treeGridView1.Columns[ColName].HeaderCell.Style.BackColor = pColor;

                dataTreeGridView1.treeGridView1.Columns[ColName].DefaultCellStyle.BackColor = pColor;
            }
            catch
            {
            }
        }

        /// <summary>
        /// The first pass clamps the fixed columns into the first ItemsList.Count + 1 positions and
        /// finds the highest index among them. The second pass places each price type's value and
        /// "$" columns next, in SalePriceTypes order, and makes them visible.
        /// </summary>
        private void SetDisplayIndexForResultFelds()
        {
            // The list left by the previous call is processed and cleared here; the second loop
            // below rebuilds it.
            if (PrevResultColumns != "")
            {
                string[] Columns = PrevResultColumns.Split(',');

                for (int i = 0; i < Columns.Length; i++)
                {
                    try
                    {
                        if (!MyVELVETRO_Tools.IsColumnExists(dataTreeGridView1.treeGridView1, Columns[i]))
                        {
                            dataTreeGridView1.treeGridView1.Columns[Columns[i]].Visible = false;
                        }
                    }
                    catch
                    {
                    }
                }

                PrevResultColumns = "";
            }

            int startColumnIndex = 0;

            // Example: 6 fixed columns give Columns_Count 7, so a fixed column with display index
            // 9 is pulled back to 6. startColumnIndex ends as the largest fixed index seen.
            int Columns_Count = MySalePrices.ItemsList.Rows.Count + 1;

            for (int i = 0; i < MySalePrices.ItemsList.Rows.Count; i++)
            {
                try
                {
                    string tmpHeader = MySalePrices.ItemsList.Rows[i]["Description"].ToString();

                    int tmpIndex = dataTreeGridView1.treeGridView1.Columns[tmpHeader].DisplayIndex;

                    if (tmpIndex >= Columns_Count)
                    {
                        tmpIndex = Columns_Count - 1;

                        dataTreeGridView1.treeGridView1.Columns[tmpHeader].DisplayIndex = tmpIndex;
                    }

                    if (tmpIndex > startColumnIndex)
                    {
                        startColumnIndex = tmpIndex;
                    }
                }
                catch
                {
                }
            }

            // Price columns take consecutive indexes from startColumnIndex: with a start of 6 and
            // types A and B, A gets 6, $A 7, B 8 and $B 9. Each value column's name is appended to
            // PrevResultColumns before the column is looked up, so its name stays in the list even
            // when the lookup throws.
            foreach (DataRow dr in MySalePrices.SalePriceTypes.Rows)
            {
                try
                {
                    string tmpHeader = dr["Description"].ToString();

                    PrevResultColumns = PrevResultColumns + (PrevResultColumns == "" ? "" : ",") + tmpHeader;

                    dataTreeGridView1.treeGridView1.Columns[tmpHeader].DisplayIndex = startColumnIndex++;

                    dataTreeGridView1.treeGridView1.Columns[tmpHeader].Visible = true;

                    tmpHeader = "$" + dr["Description"].ToString();

                    PrevResultColumns = PrevResultColumns + (PrevResultColumns == "" ? "" : ",") + tmpHeader;

                    dataTreeGridView1.treeGridView1.Columns[tmpHeader].DisplayIndex = startColumnIndex++;
                    dataTreeGridView1.treeGridView1.Columns[tmpHeader].Visible = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reloads DataTable using the current filter and the DPCC structure now held by oucdpcc1,
        /// so a changed date or currency takes effect. Errors are shown afterwards. Callers pass
        /// the new table to the grid themselves.
        /// </summary>
        private void RefreshGrid()
        {
            DataTable = null;

            // Full garbage collection runs only when the database setting EnableLaunchGCC is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }

            MyDPCCstruct = oucdpcc1.MyDPCCstruct;

            MySalePrices.ListRefresh(ref DataTable, Filter, "", MyDPCCstruct);

            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
        }


        #region Translation
        ResourceManager LocRM;

        /// <summary>
        /// Translates the form's controls and keeps the returned ResourceManager for later string
        /// translation.
        /// </summary>
        public void TranslateMDIForm()
        {
            string localizationDLLname = Assembly.GetExecutingAssembly().FullName;

            LocRM = MyVELVETRO_Tools.TranslateForm(localizationDLLname, this, MyORIS_Interface, null);
        }
        #endregion


        /// <summary>
        /// The constructor sets exactly one of the two connections, depending on
        /// isDBCompactEdition.
        /// </summary>
        bool isDBCompactEdition;
        OAFormShowModeENUM OAFormShowMode;
        DataBase ActiveDatabase;
        DORVOTRO_Interface MyORIS_Interface;
        SqlConnection DBConnection;

        SqlCeConnection DBCeConnection;

        string DBName;

        /// <summary>
        /// Chooser mode only: decides whether Choose and Close stay visible and whether Enter acts
        /// as Choose. The first constructor leaves it false.
        /// </summary>
        bool ShowChooseButton;
        GalmeBex.DPCCstruct MyDPCCstruct;

        /// <summary>
        /// ID of the last selected row after Choose; SelectedIDs holds all of them.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Set only by a completed Choose and passed out through GetSalePricesID, so subscribers
        /// can tell Choose apart from Close.
        /// </summary>
        bool OKClicked;


        /// <summary>
        /// Runs after the constructor's Init. It applies saved form options, shows errors queued
        /// during construction, translates the type names with LocRM, focuses the grid, and
        /// preselects the rows listed in SelectedIDs by the ID field.
        /// </summary>
        private void FormSalePrices_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            for (int i = 0; i < 3; i++)
            {
                VATTypesItem[i] = MyVELVETRO_Tools.TranslateString(VATTypesItem[i], LocRM);
            }

            for (int i = 0; i < 3; i++)
            {
                ItemTypes[i] = MyVELVETRO_Tools.TranslateString(ItemTypes[i], LocRM);
            }

            dataTreeGridView1.treeGridView1.Select();

            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MySalePrices.IDFieldName);

            Setoucdpcc1BackColor();
        }

        /// <summary>
        /// Matches the DPCC text area's background to the "Prime cost" header colour, or uses pale
        /// yellow (255, 255, 192) when that column is missing. It runs on load and after each style
        /// change.
        /// </summary>
        void Setoucdpcc1BackColor()
        {
            Color tmpColor = Color.FromArgb(255, 255, 192);

            try
            {
                tmpColor = ((System.Windows.Forms.DataGridView)dataTreeGridView1.treeGridView1).Columns["Prime cost"].HeaderCell.Style.BackColor;
            }
            catch { }

            oucdpcc1.DPCCRichText.BackColor = tmpColor;
        }


        /// <summary>
        /// An MDI child saves filter XML and sort under "&lt;form name&gt;/&lt;database&gt;".
        /// Dialog mode saves only the sort, under "&lt;form name&gt;/Selection&lt;database&gt;",
        /// which is the key Init reads back. Grid style and form options are saved in both modes,
        /// and GetSalePricesID is raised last so SelectedIDs and OKClicked are final.
        /// </summary>
        private void FormSalePrices_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            OnGetSalePricesID(new GetSalePricesIDEventArgs(SelectedIDs, OKClicked));
        }


        /// <summary>
        /// The grid asks for fresh data; it is reloaded here and returned through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();

            e.pDatatable = DataTable;

            Cursor.Current = Cursors.Default;
        }


        private void CallFormUpdate(ActionTypeENUM pUpdateAction, bool AddChild)
        {
        }


        /// <summary>
        /// Joins the ID field of each selected row into SelectedIDs in selection order: rows with
        /// IDs 7 and 12 give "7,12", and SelectedID ends as 12. With nothing selected, the grid
        /// raises its alarm and the form stays open with SelectedIDs emptied.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            int[] MyArray = dataTreeGridView1.GetSelectedRowIndexes();

            if (MyArray != null && MyArray.Length > 0)
            {
                for (int i = 0; i < MyArray.Length; i++)
                {
                    if (SelectedIDs != "")
                    {
                        SelectedIDs += ",";
                    }

                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[MyArray[i]][MySalePrices.IDFieldName];

                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[MyArray[i]][MySalePrices.IDFieldName].ToString());
                }
            }

            if (MyArray == null || MyArray.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();

                return;
            }

            // OKClicked must be set before Close, because FormClosing reports it through
            // GetSalePricesID.
            OKClicked = true;

            DialogResult = DialogResult.OK;

            this.Close();
        }


        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// The grid supplies new filter XML, which is kept for saving and converted to WHERE text.
        /// The data is then reloaded and returned to the grid.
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
        /// These menu items and tool strip buttons forward to the matching grid command, so each
        /// menu entry and its button behave the same.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.StartEditing();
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
        /// Every insert request from the grid is cancelled, so no rows can be added from this form.
        /// </summary>
        private void dataTreeGridView_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// The grid keeps the edit for the four fixed price columns and for any column named after
        /// a sale price type, with or without "$". Any other column cancels the grid edit and opens
        /// the item's own editor through CallFormUpdate. Example: "$Retail" is stripped to
        /// "Retail", found in SalePriceTypes, and the handler returns.
        /// </summary>
        private void dataTreeGridView_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            if (e.ColumnName == "Sale price" || e.ColumnName == "Currency" || e.ColumnName == "Sale unit" || e.ColumnName == "Price increase percentage")
            {
                return;
            }

            string tmpHeader = e.ColumnName;

            if (e.ColumnName.Substring(0, 1) == "$")
            {
                tmpHeader = e.ColumnName.Substring(1);
            }

            int Row_Number = MyORIS_Tools.FindInDataTable((System.Data.DataTable)MySalePrices.SalePriceTypes, "Description", tmpHeader);

            if (Row_Number != -1)
            {
                return;
            }

            e.Cancel = true;
            CallFormUpdate();
        }

        /// <summary>
        /// Reads the current row's item ID, looks up its ItemType in OA_Items and opens the
        /// matching editor: 0 for items, 1 for fixed assets, 2 for services; other values open
        /// nothing. After OK, the edited record is re-synchronised into the grid source and the
        /// cursor returns to it.
        /// </summary>
        private void CallFormUpdate()
        {
            int ColIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            int ItemType = 0;

            // The ID is taken from the source row at CurrentRowIndex.
            ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyItem.IDFieldName].ToString());

            ItemType = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("ItemType", "OA_Items", "OA_ItemsID=" + ID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));

            if (ItemType == 0)
            {
                FormItemsUpdate frmUpdate = new FormItemsUpdate(ActionTypeENUM.ActionType_Update, ID, ActiveDatabase, MyORIS_Interface, null);

                if (frmUpdate.ShowDialog() == DialogResult.OK)
                {
                    ID = frmUpdate.ID;

                    MyItem.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyItem.ViewName, MyItem.IDFieldName, ID);

                    RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyItem.IDFieldName, ID.ToString());

                    dataTreeGridView1.SetCursor(ColIndex, RowIndex);
                }
            }
            else if (ItemType == 1)
            {
                FormFixedAssetsUpdate frmUpdate = new FormFixedAssetsUpdate(1, ID, ActiveDatabase, MyORIS_Interface, null);

                if (frmUpdate.ShowDialog() == DialogResult.OK)
                {
                    ID = frmUpdate.ID;

                    FixedAssets ForSynchronize = new OA_BusinessObject.FixedAssets();

                    // Fixed assets and services are synchronised into the item view, matched by
                    // their own ID field names.
                    ForSynchronize.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyItem.ViewName, ForSynchronize.IDFieldName, ID);

                    RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ForSynchronize.IDFieldName, ID.ToString());

                    dataTreeGridView1.SetCursor(ColIndex, RowIndex);
                }
            }
            else if (ItemType == 2)
            {
                FormServiceUpdate frmUpdate = new FormServiceUpdate(ActionTypeENUM.ActionType_Update, ID, ActiveDatabase, MyORIS_Interface, null);

                if (frmUpdate.ShowDialog() == DialogResult.OK)
                {
                    ID = frmUpdate.ID;

                    OA_BusinessObject.Service ForSynchronize = new Service();

                    ForSynchronize.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyItem.ViewName, ForSynchronize.IDFieldName, ID);

                    RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ForSynchronize.IDFieldName, ID.ToString());

                    dataTreeGridView1.SetCursor(ColIndex, RowIndex);

                    dataTreeGridView1.Focus();
                }
            }
        }

        /// <summary>
        /// The first call of a delete run (IsProgressStart) sizes the progress bar to the number of
        /// rows to delete, and every call then steps it with Progress(-1). AfterEndDelete finishes
        /// it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length);
            }

            MyORIS_Interface.Progress(-1);
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// The import type "ItemsSalePrices" is the same name BeforeExport gives the export file.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("ItemsSalePrices");
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("ItemsSalePrices");
        }


        /// <summary>
        /// Reads the chosen file into a table, writes each row through ListImportData, then
        /// refreshes the grid and shows a per-row result window. A read failure shows the reader's
        /// message. A write failure shows the database errors and skips both the refresh and the
        /// result window.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            DataTable ImportedDataTable = new DataTable();
            ImportData MyImportData = new VELVETRO.ImportData();

            // One Item instance serves every imported row; DetectCodeAndParent reloads it for each
            // row.
            Item ImportObject = new Item();

            bool processResult = true;
            bool Result = true;

            processResult = MyImportData.ImportDataTable(MyORIS_Interface, ref ImportedDataTable, e.ImportType, e.ImportFilePathAndName, "", true);

            if (processResult)
            {
                Result = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords, ImportObject);
            }

            Cursor.Current = Cursors.Default;

            if (!processResult)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
            }
            else
            {
                if (!Result)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                dataTreeGridView1.RefreshGrid();

                FormFormImportResult frmShow = new FormFormImportResult(ImportedDataTable, MyORIS_Interface, dataTreeGridView1, MySalePrices.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                frmShow.Owner = MyVELVETRO_Tools.GetParentForm(this);
                frmShow.Show();
            }
        }

        /// <summary>
        /// File headers are first back-translated to the internal names, and the item ID column is
        /// required. An empty file succeeds with no work. Four result columns are added, then each
        /// row is loaded, filled and saved. On any failure the newest database error is copied into
        /// the row and the error list is cleared, so the next row starts clean.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, Item ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);

            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
            {
                return false;
            }

            int Records_Count = ImportedDataTable.Rows.Count;

            if (Records_Count == 0)
            {
                return true;
            }

            MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool Result = true;
            int progressValue = 0;

            // These columns carry each row's outcome to FormFormImportResult.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            // The headers come from the grid's extended list, which ConstructHeaders sets in
            // BeforeImport, so they include every price type column and its "$" column.
            string[] Headers = dataTreeGridView1.ColumnNamesForImport.Split(',');

            int tmpIndex;

            foreach (DataRow row in ImportedDataTable.Rows)
            {
                row["OA_ImportSucceeded"] = false;

                MyORIS_Interface.Progress(progressValue);
                progressValue++;

                // The order matters: the item is loaded before its fields are set, and Update runs
                // only if both earlier steps succeed. Price type columns are already written
                // during the fill step, before Update.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject)
                    && fillPropertiesFromImportRow(Headers, row, InsertImportedRecords, ImportObject)
                    && ImportObject.Update())
                {
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the last logged error is copied into the row. Clearing the list stops
                    // it from counting against later rows, because fillPropertiesFromImportRow
                    // fails whenever any error is logged.
                    tmpIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;

                    if (tmpIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(tmpIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(tmpIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(tmpIndex);

                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyORIS_Interface.ProgressFinish();

            return Result;
        }

        /// <summary>
        /// Fails with a "Field value required" error carrying the 1-based row number when the item
        /// ID is empty; for example, the third data row without an ID reports row [3]. Otherwise it
        /// loads that item into ImportObject and fails if Get fails.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, Item ImportObject)
        {
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true, 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false after logging error 51003 when the imported table lacks the item ID
        /// column; otherwise returns true.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, Item ImportObject)
        {
            for (int tmpI = 0; tmpI < ColumnNamesForImport.Length; tmpI++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the four fixed fields on the loaded Item and writes price type columns straight
        /// through changePriceValue, before the caller's Item.Update. A plain type column sets that
        /// type's price, and a "$" column sets its currency. A header missing from the row throws
        /// inside the try and is skipped. The row fails if any error was logged along the way.
        /// </summary>
        private bool fillPropertiesFromImportRow(string[] Headers, DataRow row, bool InsertImportedRecords, Item ImportObject)
        {
            if (!InsertImportedRecords && row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            int ItemID = MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString());

            bool IsPrice;
            string Header;

            for (int tmpI = 0; tmpI < Headers.Length; tmpI++)
            {
                IsPrice = false;

                Header = Headers[tmpI];

                try
                {
                    if (Header == "Sale price")
                    {
                        ImportObject.SalePrice = MyORIS_Tools.GetDoubleValue(row[Header].ToString(), 8);
                    }
                    else if (Header == "Currency")
                    {
                        ImportObject.Currencies = row[Header].ToString();
                    }
                    else if (Header == "Sale unit")
                    {
                        ImportObject.SaleUnit = row[Header].ToString();
                    }
                    else if (Header == "Price increase percentage")
                    {
                        ImportObject.PriceIncreasePercentage = MyORIS_Tools.GetDoubleValue(row[Header].ToString(), 8);
                    }
                    else if (Header != "OA_ItemsID")
                    {
                        // Example: the header "$Retail" becomes "Retail" with IsPrice true, so the
                        // cell text is passed as the new currency. The header "Retail" passes the
                        // cell text as the price, with the "No" marker.
                        if (Header.Substring(0, 1) == "$")
                        {
                            Header = Header.Substring(1);

                            IsPrice = true;
                        }

                        if (IsPrice)
                        {
                            changePriceValue(ItemID, Header, "", row[Headers[tmpI]].ToString());
                        }
                        else
                        {
                            changePriceValue(ItemID, Header, row[Headers[tmpI]].ToString(), "No");
                        }
                    }
                }
                catch
                {
                }
            }

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Handled in dialog mode only, and KeyPreview lets the form see keys first. Escape closes
        /// the form, and Enter acts like Choose when that button is shown; each works only while
        /// DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormSalePrices_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }

        }

        /// <summary>
        /// Kept so that FormClosing can save it.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// A newly created style is saved at once, and the DPCC text area picks up the new "Prime
        /// cost" header colour.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }

            Setoucdpcc1BackColor();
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
        /// ReturnValue is either "-1" or a comma list of IDs. For "-1" the grid is reloaded through
        /// Invoke only when the call comes from another thread, and the handler ends. Otherwise the
        /// listed records are queried with an IN filter and merged one by one into the grid source
        /// inside Invoke, a step that also runs only when InvokeRequired is true. Example: "5,9"
        /// queries "&lt;ID field&gt; IN (5,9)".
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke((MethodInvoker)delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    });
                }

                return;
            }

            SalePrices ForSyncronization = new SalePrices();

            DataTable TMPDataTable = new DataTable();

            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, MyDPCCstruct,
                                                                        0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0);

            // The handler stops when ShowErrorMessage returns true.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName))
            {
                return;
            }

            string[] ReturnValues = e.ReturnValue.Split(',');

            if (ReturnValues.Length == 0)
            {
                return;
            }

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke((MethodInvoker)delegate
                {
                    DataTable SourseTable = dataTreeGridView1.SourceDataTable;

                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourseTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    dataTreeGridView1.Refresh();
                });
            }
        }

        /// <summary>
        /// Copy and paste commands forward to the grid, which raises BeforeCopy and BeforePaste
        /// below.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }


        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.PasteMarkedRecords();
        }

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.PasteMarkedRecords();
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
        /// Places SalePrices.ListDataSet on the clipboard under the "System.Data.DataSet" format,
        /// which PasteFromClipboard reads back.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable Rows = new DataTable();

            Rows = dataTreeGridView1.GetDataTableBySelectedRows();

            SalePrices tmp = new SalePrices();

            string Filter = tmp.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(Rows, tmp.IDFieldName) + ")";

            DataSet ItemsList = tmp.ListDataSet;

            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ItemsList));
        }

        /// <summary>
        /// Uses an empty DataObject when the clipboard returns null and ignores any content not in
        /// the "System.Data.DataSet" format.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject ClipboardData;
            ClipboardData = Clipboard.GetDataObject() ?? new DataObject();

            DataSet ClipboardDataSet;

            if (ClipboardData.GetDataPresent("System.Data.DataSet"))
            {
                ClipboardDataSet = (DataSet)ClipboardData.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            ListPasteData(ActiveDatabase, ClipboardDataSet);
        }

        /// <summary>
        /// Returns without action for a data set with no tables or an empty first table. Otherwise
        /// it steps the progress bar once for each row of the first table, then moves the grid
        /// cursor to the current column at the source table's row count, which is one past its last
        /// row.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            if (PastedDataSet.Tables.Count == 0)
            {
                return;
            }

            int Records_Count = PastedDataSet.Tables[0].Rows.Count;

            if (Records_Count == 0)
            {
                return;
            }

            MyORIS_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count);

            int progressValue = 0;

            SalePrices PasteRow = new SalePrices();

            int CursorCol = dataTreeGridView1.CurrentColumnIndex;
            int CursorRow = dataTreeGridView1.SourceDataTable.Rows.Count;


            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyORIS_Interface.Progress(progressValue);
                progressValue++;

                int OA_VATTypesID = MyORIS_Tools.GetIntValue(row["SalePrices type"].ToString());
            }

            dataTreeGridView1.SetCurrentCell(CursorCol, CursorRow);

            MyORIS_Interface.ProgressFinish();

            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
        }




        private bool fillPropertiesFromImportRow_SalePrices(DataRow row, DataSet ImportedDataSet, SalePrices ImportObject, bool IsImport = true)
        {
            return true;
        }

        /// <summary>
        /// Acts only when the first table has exactly one row. It looks up that row's ID in the
        /// table at TableIndex; if the ID is absent while that table has rows, it logs error 51195,
        /// writes the error code into the row, appends the comment on a new line to the row's
        /// description, and clears the error list.
        /// </summary>
        private void CheckIDinRelatedTable(DataSet ImportedDataSet, string IDFieldName, string TableName, DataRow row, int TableIndex)
        {
            if (ImportedDataSet.Tables[0].Rows.Count == 1)
            {
                // The Select filter is built as "<field>='<value>'".
                DataRow[] foundRows = ImportedDataSet.Tables[TableIndex].Select(IDFieldName + "='" + row[IDFieldName].ToString() + "'");

                if (foundRows.Length == 0 && ImportedDataSet.Tables[TableIndex].Rows.Count != 0)
                {
                    ActiveDatabase.ErrorAdd(51195, "", "[" + IDFieldName + "]=" + row[IDFieldName].ToString() + ". <T>cann't found in table</T>: <T>" + TableName + "</T> [Table" + TableIndex + "]"
                                                       , MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);

                    row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ImportedDataSet.Tables[0].Rows.IndexOf(row));
                    row["OA_ImportErrorDescriprion"] = row["OA_ImportErrorDescriprion"] + (row["OA_ImportErrorDescriprion"].ToString() == "" ? "" : "\n") + ActiveDatabase.ErrorComment(ImportedDataSet.Tables[0].Rows.IndexOf(row));

                    ActiveDatabase.ErrorDataTable.Rows.Clear();
                }
            }
        }

        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, Item ImportObject, int ItemType, bool IsImport = true)
        {
            return true;
        }

        /// <summary>
        /// A plain click on the drill-down split button opens its drop-down list as well.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// Colours the Code column by item type (0 uses the commodity colours, 1 the fixed asset
        /// colours, any other value the service colours) and shows Item type and VAT type codes 0–2
        /// as their translated names. It then tints the cell by row status, taking the first match
        /// in this order: written off, close date set, closed by desintegration, closed by
        /// integration. A missing column or row throws into the empty catch, which skips the rest
        /// of that cell's formatting.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataRow dr = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];

                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Code":
                        if (dr["Item type"].ToString() == "0")
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;

                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                        }
                        else if (dr["Item type"].ToString() == "1")
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;

                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                        }
                        else
                        {
                            e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;

                            e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                        }
                        break;

                    case "Item type":
                        int Item_type = MyORIS_Tools.GetIntValue(dr["Item type"].ToString());

                        // Codes outside 0–2 keep their raw value.
                        if (Item_type >= 0 && Item_type <= 2)
                        {
                            e.Value = ItemTypes[Item_type];
                        }

                        break;

                    case "VAT type":
                        int int_VAT_Type = MyORIS_Tools.GetIntValue(dr["VAT type"].ToString());

                        if (int_VAT_Type >= 0 && int_VAT_Type <= 2)
                        {
                            e.Value = VATTypesItem[int_VAT_Type];
                        }
                        break;
                }

                if (dr["Written off"].ToString() == "True")
                {
                    Color tmpBackColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = tmpBackColor;
                    e.CellStyle.ForeColor = Color.FromArgb(190, 0, 0);
                    e.CellStyle.SelectionForeColor = Color.FromArgb(252, 220, 222);

                }
                else if (dr["Close date"] != System.DBNull.Value)
                {
                    Color tmpBackColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = tmpBackColor;

                }
                else if (dr["Closed by desintegration"].ToString() == "True")
                {
                    Color tmpBackColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = tmpBackColor;

                    e.CellStyle.ForeColor = System.Drawing.Color.Navy;
                    e.CellStyle.SelectionForeColor = Color.FromArgb(215, 215, 255);
                }
                else if (dr["Closed by integration"].ToString() == "True")
                {
                    Color tmpBackColor = Color.FromArgb(252, 220, 222);
                    e.CellStyle.BackColor = tmpBackColor;

                    e.CellStyle.ForeColor = System.Drawing.Color.Green;
                    e.CellStyle.SelectionForeColor = Color.FromArgb(185, 255, 185);
                }

            }
            catch
            {
            }
        }


        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        /// <summary>
        /// Closes the progress bar that BeforeStartDelete started.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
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

        /// <summary>
        /// Does nothing when there is no current row. Otherwise it opens the binary documents
        /// dialog for that row's ID and, after the dialog closes, re-synchronises the row so it
        /// shows any change.
        /// </summary>
        private void ShowAttach()
        {
            int ID = 0;

            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }

            ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MySalePrices.IDFieldName].ToString());

            FormBinaryDocuments frm = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog,
                                                        ActiveDatabase, MyORIS_Interface, 0, ID, 0, false, 0, 0, 0, 0);

            frm.ShowDialog();

            MySalePrices.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MySalePrices.ViewName, MySalePrices.IDFieldName, ID);
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }


        /// <summary>
        /// The grid's own edit is always cancelled; the new value is written through the business
        /// objects and the grid is reloaded. Fixed columns go to the Item through
        /// changeItemSalePriceValue, and price type columns go to SalePrices through
        /// changePriceValue. With more than one selected row, the same value is written to each
        /// selected row's item, skipping entries of -1; otherwise only the edited row changes.
        /// </summary>
        private void dataTreeGridView1_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            e.Cancel = true;

            bool priceHeader = false;
            // The "$" test uses the source table's column name, not e.ColumnName.
            string tmpHeader = dataTreeGridView1.SourceDataTable.Columns[e.ColumnIndex].ToString();

            if (e.ColumnName == "Sale price" || e.ColumnName == "Currency" || e.ColumnName == "Sale unit" || e.ColumnName == "Price increase percentage")
            {
                // Called for its side effect of filling SelectedRows, which is read next.
                dataTreeGridView1.GetSelectedRowIndexes();

                if (dataTreeGridView1.SelectedRows.Length > 1)
                {
                    for (int i = 0; i < dataTreeGridView1.SelectedRows.Length; i++)
                    {
                        if (int.Parse(dataTreeGridView1.SelectedRows[i].ToString()) != -1)
                        {
                            changeItemSalePriceValue(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[int.Parse(dataTreeGridView1.SelectedRows[i].ToString())]["OA_ItemsID"].ToString()), e.ColumnName, e.NewValue);
                        }
                    }
                }
                else
                {
                    changeItemSalePriceValue(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()), e.ColumnName, e.NewValue);
                }

                dataTreeGridView1.RefreshGrid();

                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
                return;
            }


            // Example: editing "$Retail" to "EUR" calls changePriceValue(id, "Retail", "", "EUR"),
            // while editing "Retail" to "12.5" calls changePriceValue(id, "Retail", "12.5", "No").
            if (tmpHeader.Substring(0, 1) == "$")
            {
                tmpHeader = tmpHeader.Substring(1);

                priceHeader = true;
            }

            dataTreeGridView1.GetSelectedRowIndexes();

            if (dataTreeGridView1.SelectedRows.Length > 1)
            {
                for (int i = 0; i < dataTreeGridView1.SelectedRows.Length; i++)
                {
                    if (int.Parse(dataTreeGridView1.SelectedRows[i].ToString()) != -1)
                    {
                        if (priceHeader)
                        {
                            changePriceValue(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[int.Parse(dataTreeGridView1.SelectedRows[i].ToString())]["OA_ItemsID"].ToString()), tmpHeader, "", e.NewValue);
                        }
                        else
                        {
                            changePriceValue(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[int.Parse(dataTreeGridView1.SelectedRows[i].ToString())]["OA_ItemsID"].ToString()), tmpHeader, e.NewValue, "No");
                        }
                    }
                }
            }
            else
            {
                if (priceHeader)
                {
                    changePriceValue(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()), tmpHeader, "", e.NewValue);
                }
                else
                {
                    changePriceValue(MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()), tmpHeader, e.NewValue, "No");
                }
            }

            dataTreeGridView1.RefreshGrid();

            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "");
        }

        /// <summary>
        /// Loads the item and sets one of the four fixed fields from NewValue, parsing numbers with
        /// GetDoubleValue. An unknown column name still calls Update, with nothing changed. When
        /// the item cannot be loaded, nothing is written.
        /// </summary>
        private void changeItemSalePriceValue(int pOA_ItemsID, string ColumnName, string NewValue)
        {
            if (MyItem.GetByID(pOA_ItemsID, ActiveDatabase, true, 0))
            {
                if (ColumnName == "Sale price")
                {
                    MyItem.SalePrice = MyORIS_Tools.GetDoubleValue(NewValue, 8);
                }
                else if (ColumnName == "Currency")
                {
                    MyItem.Currencies = NewValue;
                }
                else if (ColumnName == "Sale unit")
                {
                    MyItem.SaleUnit = NewValue;
                }
                else if (ColumnName == "Price increase percentage")
                {
                    MyItem.PriceIncreasePercentage = MyORIS_Tools.GetDoubleValue(NewValue, 8);
                }

                MyItem.Update();
            }
        }

        /// <summary>
        /// Loads the sale price record for one item and one price type description. "No" in
        /// NewCurrency means NewValue is the new price; any other NewCurrency replaces the
        /// currency, and NewValue is then unused. Nothing is written when Get fails.
        /// </summary>
        private void changePriceValue(int pOA_ItemsID, string Header, string NewValue, string NewCurrency)
        {
            if (MySalePrices.Get(ActiveDatabase, pOA_ItemsID, Header))
            {
                if (NewCurrency == "No")
                {
                    MySalePrices.SalePrice = MyORIS_Tools.GetDoubleValue(NewValue, 8);
                }
                else
                {
                    MySalePrices.Currency = NewCurrency;
                }

                MySalePrices.Update();
            }
        }

        /// <summary>
        /// For currency columns ("$" types and Currency), it lists up to ComboButtonListItemsCount
        /// currencies whose code starts with, or whose name contains, the typed text, ignoring
        /// case. Each item displays "code - name" and returns the code, and the query uses the
        /// current DPCC date. For Sale unit it lists matching units instead. The typed text passes
        /// through CorrectForTSQLLike before going into the LIKE patterns with the stated ESCAPE
        /// character.
        /// </summary>
        private void dataTreeGridView1_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            if ((e.ColumnName.Substring(0, 1) == "$") || (e.ColumnName == "Currency"))
            {
                e.ComboList.Clear();

                GalmeBex.DPCCstruct DPCCcurrency = new GalmeBex.DPCCstruct();

                DPCCcurrency.Date = MyDPCCstruct.Date;

                if (!MyCurrency.ListFillData(ActiveDatabase, ref ListForBrows, DPCCcurrency, ActiveDatabase.ComboButtonListItemsCount,
                                              " UPPER([Currency]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR " +
                                              "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", ""))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Currency"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Currency"].ToString() });
                }
            }
            else if (e.ColumnName == "Sale unit")
            {
                e.ComboList.Clear();

                // The two unit patterns (starts with, contains) overlap, so the result is every
                // unit that contains the typed text.
                if (!MyStockUnits.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                                              " UPPER([Unit]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR " +
                                              "UPPER([Unit]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", ""
                                              , 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["Unit"].ToString() });
                }
            }
        }

        /// <summary>
        /// Opens the currencies dialog dated at the current DPCC date. On OK, it looks up the
        /// chosen currency's code by its ID and writes it into the cell's editor text box.
        /// </summary>
        private void dataTreeGridView1_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            if ((e.ColumnName.Substring(0, 1) == "$") || (e.ColumnName == "Currency"))
            {
                string tmpName = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString();

                GalmeBex.DPCCstruct DPCCcurrency = new GalmeBex.DPCCstruct();

                DPCCcurrency.Date = MyDPCCstruct.Date;

                FormCurrencies frmTMP = new FormCurrencies(OAFormShowModeENUM.ShowDialog,
                                                           ActiveDatabase, MyORIS_Interface, DPCCcurrency, "", "", "", true);

                if (frmTMP.ShowDialog() == DialogResult.OK)
                {
                    e.CellTextBox.Text = MyORIS_Tools.GetValue("Currency", "OA_Currencies", "OA_CurrenciesID=" + frmTMP.SelectedID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                }
            }
        }

        /// <summary>
        /// Extends the grid's header list with the price type columns and names the export file
        /// ItemsSalePrices, the same type name the import uses.
        /// </summary>
        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            ConstructHeaders();

            e.ExportFileName = "ItemsSalePrices";
        }

        private void dataTreeGridView1_BeforeImport(object sender, BeforeImportArgs e)
        {
            ConstructHeaders();
        }

        /// <summary>
        /// Resets the list to the base headers each time, so repeated calls do not add duplicates.
        /// Example with the types Retail and Bulk: the base list followed by
        /// ",Retail,$Retail,Bulk,$Bulk".
        /// </summary>
        private void ConstructHeaders()
        {
            dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;

            foreach (DataRow dr in MySalePrices.SalePriceTypes.Rows)
            {
                string tmpHeader = dr["Description"].ToString();

                dataTreeGridView1.ColumnNamesForImport = dataTreeGridView1.ColumnNamesForImport + "," + tmpHeader + ",$" + tmpHeader;
            }
        }

        /// <summary>
        /// The price columns are recoloured and repositioned after each reload.
        /// </summary>
        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            ReorganizeColumns(false);
        }

        /// <summary>
        /// The record log reads table OA_SalePrices, matched on the grid index of the OA_ItemsID
        /// column.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.AutoIncrementFieldIndex = MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridView1.treeGridView1, "OA_ItemsID");
            e.TableName = "OA_SalePrices";
        }

        /// <summary>
        /// Drill-down and the other extra buttons receive the DPCC structure as currently set in
        /// oucdpcc1.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// An MDI child saves the new structure for its next session; in both modes the grid is
        /// refreshed.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            }

            dataTreeGridView1.RefreshGrid();
        }


        private void toolStripButtonSalePriceForm_Click(object sender, EventArgs e)
        {
            FormSalePriceFormula();
        }

        private void toolStripButtonSalePriceFormulas_Click(object sender, EventArgs e)
        {
            FormSalePriceFormula();
        }

        /// <summary>
        /// Opens the formulas dialog with the grid source and the current row, and reloads the grid
        /// only on OK.
        /// </summary>
        private void FormSalePriceFormula()
        {
            FormSalePriceFormulas tmpFormSalePriceFormulas= new FormSalePriceFormulas(ActiveDatabase, MyORIS_Interface,dataTreeGridView1.SourceDataTable,dataTreeGridView1.CurrentRowIndex);

            if(tmpFormSalePriceFormulas.ShowDialog()== DialogResult.OK)
            {
                dataTreeGridView1.RefreshGrid();
            }
        }

        private void salePriceFormulasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSalePriceFormula();
        }


        /// <summary>
        /// Releases the data tables, disposes the helper objects, business objects and grid, then
        /// runs the optional collection under the same EnableLaunchGCC setting that RefreshGrid
        /// uses.
        /// </summary>
        private void FormSalePrices_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            ListForBrows = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyItem.Dispose();
            MyCurrency.Dispose();
            MySalePrices.Dispose();
            MyStockUnits.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
