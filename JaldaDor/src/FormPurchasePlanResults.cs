/*
 * Shows purchase plan results in a tree grid and, when opened as a dialog, lets the user choose
 * rows whose IDs are returned through SelectedIDs and SelectedID. The constructors store the
 * database, show mode and caller options, then Init reads saved settings, sets up oucdpcc1 through
 * MyDPCCstruct, loads rows with ListFillData and binds them to dataTreeGridView1. Later reloads
 * run through the grid: its RefreshGrid raises BeforeRefreshGrid, whose handler calls this form's
 * RefreshGrid to rebuild DataTable from the control's struct, and AfterRefreshGrid then reapplies
 * result-column headers, formats and order. Filter, FilterXML, SORT_String and MyDPCCstruct are
 * shared by these paths, and filter and sort are saved to settings when the form closes.
 * TranslateMDIForm must run before ReorganizeColumns because it sets LocRM, which header
 * translation reads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceTools;
using GalmeBex;

using SolteLix;

namespace JaldaDor
{
    public partial class FormPurchasePlanResults : Form, VELVETRO.TranslateMDI, VELVETRO.RefreshGridMDIForm
    {
        /// <summary>
        /// Database name appended to every settings key, so each database keeps its own filter,
        /// sort, period choice and value format.
        /// </summary>
        private string DBName;
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Translation resources assigned by TranslateMDIForm and passed to every TranslateString
        /// and TranslateDataTreeGridView call; it stays null until that method has run.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        /// <summary>
        /// Decides which connection the constructors copy from the database object; only one of
        /// DBConnection and DBCeConnection receives a value.
        /// </summary>
        private bool isDBCompactEdition;
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// False hides the Choose and Close buttons in dialog modes and stops Enter from confirming
        /// a choice in FormPurchasePlanResults_KeyDown. The first constructor never assigns it, so
        /// there it keeps the default false.
        /// </summary>
        private bool ShowChooseButton;
        /// <summary>
        /// MDIChildForm mode hides the buttons, loads and saves the filter under the plain form key
        /// and ignores Escape and Enter; every other value takes the dialog path in Init,
        /// FormClosing and the key handler.
        /// </summary>
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Integer ID of the last selected row, filled only by buttonOK_Click_1; buttonOK_Click
        /// fills SelectedIDs alone.
        /// </summary>
        public int SelectedID;
        /// <summary>
        /// Set to true only when buttonOK_Click_1 accepts a non-empty selection.
        /// </summary>
        private bool OKClicked;
        /// <summary>
        /// Period, plan and display options used for loading. Init and RefreshGrid copy it from
        /// oucdpcc1, whose struct holds the values the user edits.
        /// </summary>
        private GalmeBex.DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Passed unchanged to ListFillData and ListRefresh together with ExcludeOA_AgreementsID;
        /// both stay 0 when the caller gives none or uses the first constructor.
        /// </summary>
        private int ExcludeOA_TransactionsID;
        private int ExcludeOA_AgreementsID;

        /// <summary>
        /// Event for subscribers that supply a cost unit ID; it is raised through
        /// OnGetPurchasePlanResultsCostUnitID.
        /// </summary>
        public event GetPurchasePlanResultsCostUnitIDEventHandler GetPurchasePlanResultsCostUnitID;

        protected virtual void OnGetPurchasePlanResultsCostUnitID(GetPurchasePlanResultsCostUnitIDEventArgs e)
        {
            // The null check skips the call when nobody has subscribed; otherwise handlers run
            // with this form as sender.
            if (GetPurchasePlanResultsCostUnitID != null)
                GetPurchasePlanResultsCostUnitID(this, e);
        }

        /// <summary>
        /// Fixed identifier handed to SetDataSourse together with the toolstrips and the Tools
        /// menu.
        /// </summary>
        private string TaskMenuGUID = "99b800f3-5a2d-465a-841c-a42e2a5ac501";

        /// <summary>
        /// Filter in XML form, as produced by the grid's filter dialog or passed by a caller;
        /// Filter holds the WHERE text GetWHERE_From_FilterXML derives from it, and each place that
        /// changes FilterXML recomputes Filter right after.
        /// </summary>
        private string FilterXML = "";

        /// <summary>
        /// Sort text, replaced by AfterConstructSort and saved in FormClosing under a key that
        /// depends on the show mode.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// In the selection constructor this first receives the caller's filter XML; Init moves
        /// that into FilterXML and overwrites this field with the derived WHERE text.
        /// </summary>
        private string Filter = "";
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        OA_BusinessObject.PurchasePlanResults MyPurchasePlanResults = new OA_BusinessObject.PurchasePlanResults();
        /// <summary>
        /// Scratch object that RefreshGridMDIForm uses to parse the global period XML before
        /// copying its dates.
        /// </summary>
        OA_BusinessObject.DPCC TMP_DPCC = new OA_BusinessObject.DPCC();

        private string ParentCostUnit = "";
        /// <summary>
        /// Number format applied to every result column by SetFormatAlignmentColor; Init reads it
        /// from settings with a default.
        /// </summary>
        private string ValueFormat = "";
        private string PurchasePlanIDs = "";

        /// <summary>
        /// Rows currently loaded. ListFillData and ListRefresh fill it by reference, and the grid
        /// receives it through SetDataSourse and through event arguments.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// Passed to SetDataSourse as created, with no columns or rows added here.
        /// </summary>
        DataTable FieldDescription = new DataTable();
        /// <summary>
        /// Comma-separated IDs. On entry they pick the rows to select after loading; on Choose they
        /// are rebuilt from the grid's selected rows.
        /// </summary>
        public string SelectedIDs = "";
        System.Drawing.Color EquivalentColor = Color.FromArgb(224, 255, 255);
        System.Drawing.Color Equivalent2Color = Color.FromArgb(232, 255, 255);

        #region Constructors block

        /// <summary>
        /// Конструктор формы результатов плана закупок
        /// </summary>
        public FormPurchasePlanResults(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // Copies what Init needs before InitializeComponent. Filter, SORT_String, SelectedIDs,
            // the exclusion IDs and MyDPCCstruct keep their field defaults in this constructor.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;

            // InitializeComponent must run before Init, which moves, resizes and configures the
            // controls it creates.
            InitializeComponent();
            this.ShowInTaskbar = false;

            // An exception from Init is recorded with ErrorAdd instead of escaping, so the form is
            // still constructed and the Load handler shows the error when ErrorsCount is above
            // zero.
            try
            {
                Init();
            }
            catch (System.Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Конструктор для выбора результатов плана закупок
        /// </summary>
        public FormPurchasePlanResults(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, GalmeBex.DPCCstruct pDPCC,
            int pExcludeOA_TransactionsID = 0, int pExcludeOA_AgreementsID = 0, string pSelectedIDs = "", string pFilter_String = "",
            string pSORT_String = "", bool pShowChooseButton = true)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            // In dialog modes this struct is the starting period and plan choice; in MDIChildForm
            // mode Init replaces it with the saved setting.
            MyDPCCstruct = pDPCC;
            ExcludeOA_TransactionsID = pExcludeOA_TransactionsID;
            ExcludeOA_AgreementsID = pExcludeOA_AgreementsID;

            DBName = pActiveDatabase.DatabaseName;
            // Defaults to true, so callers must pass false to get a view-only dialog without
            // Choose and Close.
            ShowChooseButton = pShowChooseButton;
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;

            // Same order as the first constructor: controls are created before Init touches them,
            // and Init failures are logged instead of thrown.
            InitializeComponent();
            this.ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (System.Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        #endregion

        /// <summary>
        /// Lays out the form for the show mode, enables the grid tools, resolves filter and sort,
        /// sets up oucdpcc1, loads and binds the data, restores the incoming selection and finally
        /// shows any errors collected along the way.
        /// </summary>
        private void Init()
        {

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // MDI mode uses Cursor.Current while dialog modes set Application.UseWaitCursor;
                // the end of Init resets whichever of the two was set.
                Cursor.Current = Cursors.WaitCursor;

                this.MinimumSize = new System.Drawing.Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                // The grid takes over the space of the hidden buttons: with the designer height of
                // 24 for buttonOK it grows from 315 to 339 pixels.
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                // Reads back the period and plan choice saved by oucdpcc1_OUCCDPCCChanged under
                // the same key, loads it into the control and then copies the control's struct.
                string TMPDPCC = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                oucdpcc1.SetXML_ToDPCCstruct(TMPDPCC);
                MyDPCCstruct = oucdpcc1.MyDPCCstruct;
                // A minimum start date means no usable saved range, so a default one is built.
                if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
                {
                    OA_BusinessObject.Tools MyTools = new OA_BusinessObject.Tools();
                    MyDPCCstruct.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                    // The end is 1 January of the year after the start: a start in March of year N
                    // gives an end of 1 January of year N+1.
                    MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
                    MyDPCCstruct.ShowStockValues = true;
                    // Default plan list from the OA_PurchasePlanID column of OA_PurchasePlan, read
                    // with whichever connection and transaction the database object currently
                    // holds.
                    MyDPCCstruct.PurchasePlanIDs = MyORIS_Tools.GetValue("OA_PurchasePlanID", "OA_PurchasePlan",
                    "WHERE [Close] IS NOT NULL OR [Close]=0",
                       ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout,
                       ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }

            }
            else
            {
                Application.UseWaitCursor = true;
                // временно покажет форму
                Application.DoEvents();


                this.MinimizeBox = false;

                #region ToolStrip заполняю

                // The three toolstrips are hidden in the designer and shown only in dialog modes;
                // AutoSize is switched off so their designer widths stay fixed for the placement
                // below.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // Strips are placed left to right. With designer sizes Tools starts at x = 2 + 156
                // = 158 and Miscellaneous at 158 + 276 = 434, and oucdpcc1 moves to y = 0 + 25 =
                // 25 below them.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                dataTreeGridView1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height + 1);
                // The grid fills the space between oucdpcc1 and the button row. With designer
                // values (button y 393, control y 25, height 73) that is 393 - 25 - 73 - 2 = 293,
                // or 317 when the hidden buttons' 24 pixels are added.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height + buttonOK.Height - 2;
                }
                else
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height - 2;
                #endregion
            }


            // All grid tools are enabled in both modes; the toolstrips and Tools menu are handed
            // to the grid later in SetDataSourse.
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableExpandAll = true;
            dataTreeGridView1.EnableCollapsAll = true;


            // MDI mode restores the last filter and sort saved by FormClosing under the form and
            // database key.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new System.Drawing.Size(0, 0);
                // чтение установок из БД
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // In dialog modes Filter holds the caller's filter XML at this point, so it is
                // kept as FilterXML and replaced by the derived WHERE text.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                // The sort saved under the Selection key is used only when the caller passed none;
                // FormClosing writes the same key in dialog modes, so selection dialogs and the
                // MDI view keep separate sorts.
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
            }



            // Flags are set and the control initialised before SetStructToRichText renders its
            // text, so the text reflects the final struct.
            INIT_MyDPCCstruct();
            oucdpcc1.SetStructToRichText();

            // Stored in ParentCostUnit; nothing else in this class reads it.
            ParentCostUnit = MyVELVETRO_Tools.GetSetting("CurrentSettings",
                this.Name + "/ParentCostUnit/DB_" + DBName, "", MyORIS_Interface, true);
            // Чтение формата цифровых показателей
            ValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", this.Name + "/ValueFormat/DB_" + DBName, "#,##0.00;-#,##0.00;#", MyORIS_Interface, true);

            // --------- обязательно
            if (!MyPurchasePlanResults.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct,
                 ExcludeOA_TransactionsID, ExcludeOA_AgreementsID, 0, Filter,"",0))
            {
                // A failed load is reported, but Init carries on and binds whatever DataTable
                // holds.
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // The split period is copied into the control's struct because the column-naming
            // methods read it from there to decide the separator, and it must match the columns
            // the load produced.
            oucdpcc1.MyDPCCstruct.DiapazonSplitPeriod = MyDPCCstruct.DiapazonSplitPeriod;

            // --------- обязательно
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the rows together with the filter XML, sort text, toolstrips and Tools menu;
            // later refreshes go back through the grid's events instead of calling SetDataSourse
            // again.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, FieldDescription,
                MyPurchasePlanResults.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String,
                toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

            // The incoming selection is restored only when there are IDs and rows. For SelectedIDs
            // "5,9" the row with ID 5 becomes current, then the first cell of each row found for 5
            // and 9 is selected; IDs not found are skipped.
            if (MyORIS_Tools.GetStringValue(SelectedIDs) != "" &&
                dataTreeGridView1.SourceDataTable.Rows.Count != 0)
            {

                // Clearing first keeps the grid's default selection from being added to the
                // restored one.
                dataTreeGridView1.treeGridView1.ClearSelection();
                string[] SelectedIDsArray = SelectedIDs.Split(new char[] { ',' });
                int FirstRowIndex = dataTreeGridView1.FindInTreeGridView(MyPurchasePlanResults.IDFieldName, SelectedIDsArray[0], 0, false, false);
                if (FirstRowIndex >= 0)
                    dataTreeGridView1.CurrentRowIndex = FirstRowIndex;

                int FoundedRowIndex = 0;
                int CurrentColumnIndex = 0;
                for (int i = 0; i < SelectedIDsArray.Length; i++)
                {
                    FoundedRowIndex = dataTreeGridView1.FindInTreeGridView(MyPurchasePlanResults.IDFieldName, SelectedIDsArray[i], 0, false, false);
                    if (FoundedRowIndex >= 0)
                        dataTreeGridView1.treeGridView1.Rows[FoundedRowIndex].Cells[CurrentColumnIndex].Selected = true;
                }
            }

            // Sets LocRM, which ReorganizeColumns needs for translated headers, so this call has
            // to come first.
            TranslateMDIForm();



            ReorganizeColumns(true);



            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            }
            else
                Application.UseWaitCursor = false;

            // Shows errors gathered anywhere in Init in one message.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

        }

        /// <summary>
        /// Sets which tabs and check boxes oucdpcc1 offers, then initialises the control with the
        /// struct by reference. Flags assigned twice keep the later value, so ShowCurrencyTab and
        /// ShowCostUnitTab end up false while ShowCostCentreTab stays true.
        /// </summary>
        private void INIT_MyDPCCstruct()
        {
            MyDPCCstruct.ShowDiapazonTab = true;
            MyDPCCstruct.ShowCurrencyTab = true;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = true;
            MyDPCCstruct.ShowDiapazon = true;
            MyDPCCstruct.ShowDiapazonSplit = true;
            MyDPCCstruct.ShowDate = false;
            MyDPCCstruct.ShowConsolidateCurrencies = false;
            MyDPCCstruct.ShowCurrencyTab = false;
            // Exactly one currency can be chosen, while ChooseOnePurchasePlan below is false so
            // several plans can be combined.
            MyDPCCstruct.ChooseOneCurrency = true;
            MyDPCCstruct.ShowCostCentreTab = true;
            MyDPCCstruct.ShowCostUnitTab = false;
            MyDPCCstruct.ShowCrossRateCheckBox = false;
            MyDPCCstruct.ShowZeroResultsCheckBox = true;
            MyDPCCstruct.ShowStockValuesCheckBox = true;
            MyDPCCstruct.ShowFinanceValues = true;
            MyDPCCstruct.ShowFinanceValuesCheckBox = true;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;
            MyDPCCstruct.ShowPurchasePlanTab = true;
            MyDPCCstruct.ShowBudgetTab = true;
            MyDPCCstruct.ChooseOnePurchasePlan = false;
            
            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
            
        }

        /// <summary>
        /// Reloads DataTable from the control's current settings. BeforeRefreshGrid and
        /// AfterConstructFilter call it and then pass the new table to the grid through their event
        /// arguments.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table reference is dropped first, and a full garbage collection runs only
            // when EnableLaunchGCC is "1".
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
                System.GC.Collect();

            // Picks up the user's latest period and plan choice before reloading.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;

            MyPurchasePlanResults.ListRefresh(ref DataTable, Filter, "", MyDPCCstruct, ExcludeOA_TransactionsID, ExcludeOA_AgreementsID);

            // Keeps the control's split period in step with the reload, as in Init, so column
            // names built afterwards use the right separator.
            oucdpcc1.MyDPCCstruct.DiapazonSplitPeriod = MyDPCCstruct.DiapazonSplitPeriod;

            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Runs the grid translation, then result-column formats and headers, then display order.
        /// It is called after binding, after every refresh and after style changes.
        /// </summary>
        private void ReorganizeColumns(bool SetDisplayIndex = false)
        {
            MyVELVETRO_Tools.TranslateDataTreeGridView(dataTreeGridView1, LocRM);
            SetFormatAndColorForResultFelds();
            SetDisplayIndexForResultFelds();
        }



        /// <summary>
        /// Hides every grid column from HasResult to the last source-table column; a failure on one
        /// column is absorbed so the rest are still processed. If HasResult is missing the loop
        /// starts at 0 and hides all columns.
        /// </summary>
        private void HideDisplayResultColumns()
        {
            for (Int32 j = HasResultColumnIndex(); j < dataTreeGridView1.SourceDataTable.Columns.Count; j++)
            {
                String ColumnName = dataTreeGridView1.treeGridView1.Columns[j].Name;
                try
                {
                    dataTreeGridView1.treeGridView1.Columns[j].Visible = false;
                }
                catch { }
            }
        }

        /// <summary>
        /// Поиск колонки HasResult
        /// </summary>
        private Int32 HasResultColumnIndex()
        {
            // Linear search by exact column name; returns 0 when the column is absent, the same
            // value as when HasResult is the first column.
            for (Int32 j = 0; j < dataTreeGridView1.SourceDataTable.Columns.Count; j++)
            {
                if (dataTreeGridView1.SourceDataTable.Columns[j].ColumnName == "HasResult")
                    return j;
            }
            return 0;
        }

        /// <summary>
        /// For each ResultColumns row builds column names from Description, a separator and a
        /// suffix, then formats, colours and retitles them. A missing column throws from
        /// SetFormatAlignmentColor and the empty catch ends the whole pass there, so later columns
        /// stay unformatted.
        /// </summary>
        private void SetFormatAndColorForResultFelds()
        {
            try
            {
                String TranslateString1 = "";
                String TranslateString2 = "";
                TranslateString1 = MyVELVETRO_Tools.TranslateString("Approved", LocRM, "", "");
                TranslateString2 = MyVELVETRO_Tools.TranslateString("Approved (quantity)", LocRM, "", "");
                String ApprovedString = TranslateString1;
                String Approved2String = TranslateString2;

                TranslateString1 = MyVELVETRO_Tools.TranslateString("Modified", LocRM, "", "");
                TranslateString2 = MyVELVETRO_Tools.TranslateString("Modified (quantity)", LocRM, "", "");
                String ModifiedString = TranslateString1;
                String Modified2String = TranslateString2;

                TranslateString1 = MyVELVETRO_Tools.TranslateString("Detailed", LocRM, "", "");
                TranslateString2 = MyVELVETRO_Tools.TranslateString("Detailed (quantity)", LocRM, "", "");
                String DetailedString = TranslateString1;
                String Detailed2String = TranslateString2;


                TranslateString1 = MyVELVETRO_Tools.TranslateString("Agreement", LocRM, "", "");
                TranslateString2 = MyVELVETRO_Tools.TranslateString("Agreement (quantity)", LocRM, "", "");
                String AgreementsOrder = TranslateString1;
                String AgreementsOrder2 = TranslateString2;

                TranslateString1 = MyVELVETRO_Tools.TranslateString("Resource", LocRM, "", "");
                TranslateString2 = MyVELVETRO_Tools.TranslateString("Resource (quantity)", LocRM, "", "");
                String BalanceOrder = TranslateString1;
                String BalanceOrder2 = TranslateString2;

                // HasResult is kept in the data but never shown.
                dataTreeGridView1.treeGridView1.Columns["HasResult"].Visible = false;
                // The separator is a space only when the period is split: a Description "P" gives
                // "P Approved" when split and "PApproved" when not.
                String rrs = " ";
                if (oucdpcc1.MyDPCCstruct.DiapazonSplitPeriod == SplitPeiodTypeENUM.None)
                    rrs = "";

                foreach (DataRow ResultColumnsrow in MyPurchasePlanResults.ResultColumns.Rows)
                {
                    // Value columns: Approved on white, Modified and Detailed on the budget
                    // modification colour; headers use the translated words after the same prefix.
                    if (MyDPCCstruct.ShowFinanceValues)
                    {
                        SetFormatAlignmentColor(ResultColumnsrow["Description"].ToString() + rrs + "Approved",
                            Color.White, ResultColumnsrow["Description"].ToString() + rrs + ApprovedString);

                        SetFormatAlignmentColor(ResultColumnsrow["Description"].ToString() + rrs + "Modified",
                            MyVELVETRO_Tools.BackColorBudgetModification, ResultColumnsrow["Description"].ToString() + rrs + ModifiedString);

                        SetFormatAlignmentColor(ResultColumnsrow["Description"].ToString() + rrs + "Detailed",
                            MyVELVETRO_Tools.BackColorBudgetModification, ResultColumnsrow["Description"].ToString() + rrs + DetailedString);
                    }

                    // Quantity columns all use the stock colour.
                    if (MyDPCCstruct.ShowStockValues)
                    {
                        SetFormatAlignmentColor(ResultColumnsrow["Description"].ToString() + rrs + "Approved (quantity)",
                            MyVELVETRO_Tools.BackColorStock, ResultColumnsrow["Description"].ToString() + rrs + Approved2String);

                        SetFormatAlignmentColor(ResultColumnsrow["Description"].ToString() + rrs + "Modified (quantity)",
                            MyVELVETRO_Tools.BackColorStock, ResultColumnsrow["Description"].ToString() + rrs + Modified2String);

                        SetFormatAlignmentColor(ResultColumnsrow["Description"].ToString() + rrs + "Detailed (quantity)",
                            MyVELVETRO_Tools.BackColorStock, ResultColumnsrow["Description"].ToString() + rrs + Detailed2String);
                    }
                }
                // Agreement and Resource are single trailing columns, not repeated per result row.
                if (MyDPCCstruct.ShowFinanceValues)
                {
                    SetFormatAlignmentColor("Agreement", MyVELVETRO_Tools.BackColorEquivalent2, AgreementsOrder);

                    SetFormatAlignmentColor("Resource", MyVELVETRO_Tools.BackColorEquivalent2, BalanceOrder);
                }

                if (MyDPCCstruct.ShowStockValues)
                {
                    SetFormatAlignmentColor("Agreement (quantity)", MyVELVETRO_Tools.BackColorStock,
                       AgreementsOrder2);

                    SetFormatAlignmentColor("Resource (quantity)", MyVELVETRO_Tools.BackColorStock,
                        BalanceOrder2);

                }
            }
            catch
            { }
        }

        /// <summary>
        /// Applies ValueFormat, right alignment, back colour and header text to one column found by
        /// name; a name not in the grid throws to the caller.
        /// </summary>
        private void SetFormatAlignmentColor(String FieldName, System.Drawing.Color FieldColor, String HeaderText)
        {
            dataTreeGridView1.treeGridView1.Columns[FieldName].DefaultCellStyle.Format = ValueFormat;
            dataTreeGridView1.treeGridView1.Columns[FieldName].DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataTreeGridView1.treeGridView1.Columns[FieldName].DefaultCellStyle.BackColor = FieldColor;
            dataTreeGridView1.treeGridView1.Columns[FieldName].HeaderText = HeaderText;
        }

        /// <summary>
        /// Places the visible result columns right after the base columns in a fixed order. With
        /// BaseTableColumnsCount 5, both kinds shown and two ResultColumns rows, the first row
        /// takes positions 5 to 10 with each quantity column before its value column, the second 11
        /// to 16, then the four Agreement and Resource columns take 17 to 20. If neither kind is
        /// shown nothing moves.
        /// </summary>
        private void SetDisplayIndexForResultFelds()
        {
            try
            {
                Int32 LatIndex = MyPurchasePlanResults.BaseTableColumnsCount;

                String rrs = " ";
                if (oucdpcc1.MyDPCCstruct.DiapazonSplitPeriod == SplitPeiodTypeENUM.None)
                    rrs = "";
                foreach (DataRow ResultColumnsrow in MyPurchasePlanResults.ResultColumns.Rows)
                {
                    if (MyDPCCstruct.ShowFinanceValues && !MyDPCCstruct.ShowStockValues)
                    {
                        SetLastIndex(ResultColumnsrow["Description"].ToString() + rrs + "Approved", ref LatIndex);
                        SetLastIndex(ResultColumnsrow["Description"].ToString() + rrs + "Modified", ref LatIndex);
                        SetLastIndex(ResultColumnsrow["Description"].ToString() + rrs + "Detailed", ref LatIndex);
                    }
                    else if (!MyDPCCstruct.ShowFinanceValues && MyDPCCstruct.ShowStockValues)
                    {
                        SetLastIndex(ResultColumnsrow["Description"].ToString() + rrs + "Approved (quantity)", ref LatIndex);
                        SetLastIndex(ResultColumnsrow["Description"].ToString() + rrs + "Modified (quantity)", ref LatIndex);
                        SetLastIndex(ResultColumnsrow["Description"].ToString() + rrs + "Detailed (quantity)", ref LatIndex);
                    }
                    else if (MyDPCCstruct.ShowFinanceValues && MyDPCCstruct.ShowStockValues)
                    {
                        SetLastIndex(ResultColumnsrow["Description"].ToString() + rrs + "Approved (quantity)", ref LatIndex);
                        SetLastIndex(ResultColumnsrow["Description"].ToString() + rrs + "Approved", ref LatIndex);
                        SetLastIndex(ResultColumnsrow["Description"].ToString() + rrs + "Modified (quantity)", ref LatIndex);
                        SetLastIndex(ResultColumnsrow["Description"].ToString() + rrs + "Modified", ref LatIndex);
                        SetLastIndex(ResultColumnsrow["Description"].ToString() + rrs + "Detailed (quantity)", ref LatIndex);
                        SetLastIndex(ResultColumnsrow["Description"].ToString() + rrs + "Detailed", ref LatIndex);
                    }

                }
                if (MyDPCCstruct.ShowFinanceValues && !MyDPCCstruct.ShowStockValues)
                {

                    SetLastIndex("Agreement", ref LatIndex);
                    SetLastIndex("Resource", ref LatIndex);
                }
                else if (!MyDPCCstruct.ShowFinanceValues && MyDPCCstruct.ShowStockValues)
                {

                    SetLastIndex("Agreement (quantity)", ref LatIndex);
                    SetLastIndex("Resource (quantity)", ref LatIndex);

                }
                else if (MyDPCCstruct.ShowFinanceValues && MyDPCCstruct.ShowStockValues)
                {

                    SetLastIndex("Agreement (quantity)", ref LatIndex);
                    SetLastIndex("Agreement", ref LatIndex);
                    SetLastIndex("Resource (quantity)", ref LatIndex);
                    SetLastIndex("Resource", ref LatIndex);

                }
            }
            catch
            { }
        }

        /// <summary>
        /// Moves one column to the running position, makes it visible and advances the counter by
        /// one, so calls in sequence lay columns out left to right.
        /// </summary>
        private void SetLastIndex(String FieldName, ref Int32 LatIndex)
        {
            dataTreeGridView1.treeGridView1.Columns[FieldName].DisplayIndex = LatIndex;
            dataTreeGridView1.treeGridView1.Columns[FieldName].Visible = true;
            LatIndex = LatIndex + 1;
        }

        /// <summary>
        /// Translates the form's texts and keeps the returned resource manager for later header
        /// translation.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
        }

        /// <summary>
        /// Takes only the start and end dates from the global period setting and keeps the other
        /// choices, reinitialises and re-renders oucdpcc1, then asks the grid to refresh, which
        /// reloads through BeforeRefreshGrid.
        /// </summary>
        public void RefreshGridMDIForm()
        {
            string TMPDPCC = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface, true);
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(TMPDPCC);
            MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
            MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;

            oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
            oucdpcc1.SetStructToRichText();

            dataTreeGridView1.RefreshGrid();

        }

        #region Form block

        /// <summary>
        /// Restores saved form options, shows any error recorded while Init ran in the constructor,
        /// and puts focus on the grid.
        /// </summary>
        private void FormPurchasePlanResults_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.treeGridView1.Select();
        }

        /// <summary>
        /// MDI mode saves filter XML and sort under the plain key that Init reads; dialog modes
        /// save only the sort, under the Selection key. Grid style and form options are saved in
        /// every mode.
        /// </summary>
        private void FormPurchasePlanResults_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);

            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
        }

        #endregion

        #region Grid moving block
        /// <summary>
        /// Reads IDs from the grid's SourceDataTable, also sets SelectedID to the last selected ID
        /// and sets OKClicked. Rows with IDs 3 and 8 give SelectedIDs "3,8" and SelectedID 8.
        /// </summary>
        private void buttonOK_Click_1(object sender, EventArgs e)
        {


            SelectedIDs = "";

            Int32[] SelectedRowIndex = null;
            // Получение выделенных строк и выделенных ячеек
            SelectedRowIndex = dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedRowIndex != null && SelectedRowIndex.Length > 0)
            {
                for (Int32 ii = 0; ii < SelectedRowIndex.Length; ii++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs = SelectedIDs + ",";
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndex[ii]][MyPurchasePlanResults.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndex[ii]][MyPurchasePlanResults.IDFieldName].ToString());
                }
            }
            // With nothing selected the grid signals the user and the form stays open with
            // SelectedIDs empty.
            if (SelectedRowIndex == null || SelectedRowIndex.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            OKClicked = true;
            // DialogResult is set before Close so a ShowDialog caller sees OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion



        #region Form event handlers


        #region Обработчики событий от dataTreeGridView1 - main component

        /// <summary>
        /// Stores the new filter XML, derives the WHERE text, reloads and returns the table to the
        /// grid through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter_1(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }

        private void printToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void finedToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void filterToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// After the style dialog, result-column formats, headers and order are applied again.
        /// </summary>
        private void styleToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            ReorganizeColumns();
        }

        private void exportToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void refreshToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonPrint_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        /// <summary>
        /// Same follow-up as the menu item: the style dialog is followed by ReorganizeColumns.
        /// </summary>
        private void toolStripButtonStyle_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            ReorganizeColumns();
        }

        private void toolStripButtonExport_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRefresh_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void sortToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// The sort text is only stored here; FormClosing writes it to settings.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort_1(object sender, AfterConstructSortArgs e)
        {
            this.SORT_String = e.SortResult;
        }

        /// <summary>
        /// Same checks as FormPurchasePlanResults_KeyDown except that Enter does not test
        /// ShowChooseButton.
        /// </summary>
        private void Turnover_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);

        }
        #endregion

        /// <summary>
        /// Reloads, returns the table, tells the grid that result columns start at
        /// BaseTableColumnsCount, then puts focus back on the grid.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid_1(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            e.RedundantColumnsFirstIndex = MyPurchasePlanResults.BaseTableColumnsCount;
            Cursor.Current = Cursors.Default;
            dataTreeGridView1.Focus();
        }

        /// <summary>
        /// Choose handler wired in the designer and reused by Enter. Indexes from
        /// GetSelectedRowIndexes are applied to DataTable, and the IDs are joined with commas; an
        /// empty selection signals the user and keeps the form open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {

            SelectedIDs = "";

            Int32[] SelectedRowIndex = null;
            // Получение выделенных строк и выделенных ячеек
            SelectedRowIndex = dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedRowIndex != null && SelectedRowIndex.Length > 0)
            {
                for (Int32 ii = 0; ii < SelectedRowIndex.Length; ii++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs = SelectedIDs + ",";
                    SelectedIDs = SelectedIDs + DataTable.Rows[SelectedRowIndex[ii]][MyPurchasePlanResults.IDFieldName];
                }
            }
            if (SelectedRowIndex == null || SelectedRowIndex.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Setting DialogResult before Close is what returns OK to a ShowDialog caller.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonClose_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        private void drillDownToolStripMenuItem_Click_2(object sender, EventArgs e)
        {
            Rectangle r = drillDownToolStripMenuItem.Bounds;
        }

        /// <summary>
        /// Only a newly created style is saved and followed by reapplying the result-column layout.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle_1(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
                ReorganizeColumns();
            }
        }

        /// <summary>
        /// The printed header carries the period and plan text shown in oucdpcc1.
        /// </summary>
        private void dataTreeGridView1_BeforePrint_1(object sender, BeforePrintArgs e)
        {
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        private void formOptionsToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        /// <summary>
        /// Drill-down receives the control's current struct so it works with the same period and
        /// plans as the grid.
        /// </summary>
        private void dataTreeGridView1_DrillDownButtonClick_1(object sender, DrillDownButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        private void dataTreeGridView1_MisceleniousButtonClick_1(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

        /// <summary>
        /// A return value of "-1" asks for a full grid refresh. Any other value is a comma list of
        /// IDs whose rows are reloaded and merged into the grid one by one.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue_1(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke(new MethodInvoker(() =>
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                return;
            }
            OA_BusinessObject.PurchasePlanResults ForSyncronization = new PurchasePlanResults();
            DataTable TMPDataTable = new DataTable();
            // Keeps only parts that parse as integers after trimming: "12, x ,7" becomes "12,7" in
            // the IN list.
            String SafeIDs = String.Join(",", e.ReturnValue.Split(new char[] { ',' })
                .Select(x => x.Trim()).Where(x => { long ParsedID; return long.TryParse(x, out ParsedID); }));
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0, 0, 0,
                ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")", "", 0);
            // When ShowErrorMessage returns true the merge is skipped.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
               System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
                return;

            // The merge uses the raw split values; each is passed to SynchronizeDataTableOneRecord
            // against the grid's source table.
            String[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
            if (ReturnValues.Length == 0)
                return;

            // The grid is updated through Invoke when the event arrives on another thread, then
            // repainted.
            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke(new MethodInvoker(() =>
                {
                    DataTable TMPTable = dataTreeGridView1.SourceDataTable;
                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPTable,
                            ForSyncronization.IDFieldName, ReturnValues[i]);

                    }
                    dataTreeGridView1.Refresh();
                }));
        }

        /// <summary>
        /// Saves the control's struct as XML under the key Init reads in MDI mode, then refreshes
        /// the grid, which reloads from the changed struct.
        /// </summary>
        private void oucdpcc1_OUCCDPCCChanged_1(object sender, OUCCDPCCEventArgs e)
        {
            MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName,
                        oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonFormOptions_Click_1(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        private void toolStripButtonSort_ButtonClick_1(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        /// <summary>
        /// KeyPreview is set in the designer, so the form sees keys before its controls. MDI mode
        /// ignores them; otherwise Escape closes and Enter chooses, each only when
        /// DetectFocusOnFormControll returns true, and Enter also needs ShowChooseButton.
        /// </summary>
        private void FormPurchasePlanResults_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }

        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridViewRow row = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                String ColumnName = dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;
            }
            catch { }
        }


        #region attach clickes
        private void attachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the binary documents dialog modally for the current row's ID. A CurrentRowIndex of
        /// -1 means no current row, so nothing opens; the ID is read with int.Parse from the
        /// IDFieldName column.
        /// </summary>
        private void ShowAttach()
        {
            int ChildPurchasePlanResults_ID = 0;
            int SelectedRowIndex = dataTreeGridView1.CurrentRowIndex;
            if (SelectedRowIndex == -1)
                return;
            ChildPurchasePlanResults_ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndex][MyPurchasePlanResults.IDFieldName].ToString());
            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, 0, 0, ChildPurchasePlanResults_ID, true, 0, 0, 0, 0);
            MyFormBinaryDocuments.ShowDialog();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }
        #endregion

        /// <summary>
        /// A reload can bring a different set of result columns, so their headers, formats and
        /// order are applied again after every refresh.
        /// </summary>
        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            ReorganizeColumns();
        }

        private void radioButtonCompressed_CheckedChanged(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void radioButtonExpanded_CheckedChanged(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Only the Copy button is handled here; the other Action buttons are disabled in the
        /// designer.
        /// </summary>
        private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == toolStripButtonCopy) dataTreeGridView1.CopyMarkedRecords();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        /// <summary>
        /// Runs after FormClosing has saved settings, then drops the tables and disposes the
        /// helpers and grid, with a forced collection only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormPurchasePlanResults_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            FieldDescription = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyPurchasePlanResults.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
                System.GC.Collect();
        }

        /// <summary>
        /// The export file name is the view name with "Turnover" appended, so a ViewName "V" gives
        /// "VTurnover".
        /// </summary>
        private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            e.ExportFileName = MyPurchasePlanResults.ViewName + "Turnover";
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}
