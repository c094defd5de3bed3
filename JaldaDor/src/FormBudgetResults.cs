/*
 * Shows budget results in dialog or MDI-child mode. BudgetResults loads rows into a DataTable,
 * which dataTreeGridView1 displays. The period, budget and cost-centre choice is held in a
 * DPCCstruct that oucdpcc1 edits. The constructors set up the connection and interface, then call
 * Init, which lays out controls, restores filter and sort, loads data and binds it to the grid.
 * After that, every reload goes through the grid's BeforeRefreshGrid event into RefreshGrid, and
 * AfterRefreshGrid calls ReorganizeColumns to translate, format and order the result columns
 * again. Filter, sort, the oucdpcc1 state and the form options are stored in settings keyed by
 * Name and DBName; in dialog mode the OK button returns the selected row IDs in SelectedIDs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormBudgetResults : Form, TranslateMDI, RefreshGridMDIForm
    {
        /// <summary>
        /// Subscribers receive this form as sender; OnGetBudgetResultsCostUnitID is the only shown
        /// place that raises it.
        /// </summary>
        public event GetBudgetResultsCostUnitIDEventHandler GetBudgetResultsCostUnitID;

        /// <summary>
        /// Raising with no handler attached does nothing, because of the null check.
        /// </summary>
        protected virtual void OnGetBudgetResultsCostUnitID(GetBudgetResultsCostUnitIDEventArgs e)
        {
            if (GetBudgetResultsCostUnitID != null)
                GetBudgetResultsCostUnitID(this, e);
        }

        /// <summary>
        /// Passed to SetDataSourse together with the toolstrips and the Tools menu.
        /// </summary>
        private string TaskMenuGUID = "84DE8539-2302-4F42-A290-452A2953AFCD";

        /// <summary>
        /// Appended to every settings key, so each database keeps its own filter, sort and oucdpcc1
        /// state for this form.
        /// </summary>
        private string DBName;
        private DataBase ActiveDatabase;
        /// <summary>
        /// XML form of the current filter; Filter holds the WHERE text produced from it by
        /// GetWHERE_From_FilterXML, and the two are always updated together.
        /// </summary>
        private string FilterXML = "";

        /// <summary>
        /// Filled from settings in Init, replaced by AfterConstructSort, and written back to
        /// settings in FormBudgetResults_FormClosing.
        /// </summary>
        private string SORT_String = "";
        private string Filter = "";
        private readonly VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private readonly ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        
/// <summary>
/// Source of the data (ListFillData, ListRefresh) and of the metadata used for columns: ViewName,
/// IDFieldName, ResultColumns and BaseTableColumnsCount.
/// </summary>
private readonly BudgetResults MyBudgetResults = new BudgetResults();

/// <summary>
/// Used in RefreshGridMDIForm to parse the global-period XML before its dates are copied into
/// MyDPCCstruct.
/// </summary>
private DPCC TMP_DPCC = new DPCC();

/// <summary>
/// Null until TranslateMDIForm runs, which is why Init translates before calling ReorganizeColumns.
/// </summary>
private ResourceManager LocRM;
        private string ParentCostUnit = "";
        /// <summary>
        /// Numeric format applied to every result column. The default "#,##0.00;-#,##0.00;#" has
        /// positive, negative and zero sections: 1234.5 shows as 1,234.50, -3 as -3.00, and 0 as an
        /// empty cell.
        /// </summary>
        private string ValueFormat = "";
        private string BudgetIDs = "";
        /// <summary>
        /// Holds the rows loaded by ListFillData or ListRefresh; RefreshGrid sets it to null and
        /// refills it by ref.
        /// </summary>
        private DataTable DataTable = new DataTable();
        private DataTable FieldDescription = new DataTable();
        /// <summary>
        /// Comma-separated IDs. The dialog constructor uses it to preselect rows; after OK it holds
        /// the IDs the user chose.
        /// </summary>
        public string SelectedIDs = "";

        private Color EquivalentColor = Color.FromArgb(224, 255, 255);
        private Color Equivalent2Color = Color.FromArgb(232, 255, 255);

        /// <summary>
        /// Both exclusion strings are passed unchanged to every ListFillData and ListRefresh call.
        /// </summary>
        private string ExcludeOA_TransactionsID = "";
        private string ExcludeOA_AgreementsID = "";
        /// <summary>
        /// Decides whether the Choose and Close buttons stay visible in dialog mode, and whether
        /// Enter triggers buttonOK_Click.
        /// </summary>
        private bool ShowChooseButton;
        private bool OKClicked;
        /// <summary>
        /// Working copy of the oucdpcc1 selection. RefreshGrid copies it from the control before
        /// each reload, so edits made in the control take effect.
        /// </summary>
        private DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Created in FormBudgetResults_Load from the grid font; CellFormatting uses it for Code
        /// and Name cells.
        /// </summary>
        private Font BoldFont;

        /// <summary>
        /// Fields that Init reads (mode, database, interface and the connection picked by
        /// isDBCompactEdition) are set before InitializeComponent and Init. Any exception from Init
        /// is recorded with ActiveDatabase.ErrorAdd instead of propagating, so the form is still
        /// created and FormBudgetResults_Load shows the stored errors.
        /// </summary>
        public FormBudgetResults(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            // Only one of the two connection fields is set, matching the database type.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();

            ShowInTaskbar = false;
            
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name);
            }
        }

/// <summary>
/// Constructor for selection use. pFilter_String is filter XML, which Init converts to WHERE text.
/// pSORT_String, when empty, is replaced by the saved dialog sort, and pSelectedIDs preselects rows
/// after loading. In MDI mode Init replaces pDPCC with the saved oucdpcc1 state.
/// </summary>
public FormBudgetResults(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface,
 DPCCstruct pDPCC, string pExcludeOA_TransactionsID = "", 
 string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true,
 string pExcludeOA_AgreementsID = "")
        { 
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase; 
            SelectedIDs = pSelectedIDs;
            Filter = pFilter_String;
            SORT_String = pSORT_String;
            MyDPCCstruct = pDPCC;

            ExcludeOA_TransactionsID = pExcludeOA_TransactionsID;
            ExcludeOA_AgreementsID = pExcludeOA_AgreementsID;


            DBName = pActiveDatabase.DatabaseName;
            ShowChooseButton = pShowChooseButton;


            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;

            MyORIS_Interface = pORIS_Interface;
            InitializeComponent();

            ShowInTaskbar = false;
            
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name);
            }
        }

/// <summary>
/// The order of steps matters. Layout depends on the mode, the grid features are enabled before
/// SetDataSourse, filter and sort are known before the first load, INIT_MyDPCCstruct runs before
/// the struct is shown as text, and translation comes before ReorganizeColumns because that step
/// needs LocRM.
/// </summary>
private void Init()
        {
            #region Инициализация DataTreeGridView

            
            // MDI branch: uses the cursor only, restored at the end of Init.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;

                MinimumSize = new Size(0, 0);
                //Убираем кнопки  с формы и разворачиваем грид к низу
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                // The grid takes over the space of the hidden buttons; with designer sizes, 330 +
                // 24 gives a height of 354.
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                
                // Same key that oucdpcc1_OUCCDPCCChanged writes, so an MDI form reopens with the
                // last period and budget choice.
                string TmpSTR = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", Name + "/" + DBName,
                                                           "", MyORIS_Interface, true);
                oucdpcc1.SetXML_ToDPCCstruct(TmpSTR);

                MyDPCCstruct = oucdpcc1.MyDPCCstruct;

                
// DateTime.MinValue means nothing was saved. The range then starts at FullPeriodStart and ends on
// January 1 of the next year, and the budget list is filled from OA_Budget rows whose [Close] is
// NULL or 0.
if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
                {
                    Tools MyTools = new Tools();
                    DateTime FirstDateTime = MyTools.FullPeriodStart(ActiveDatabase);
                    //Первую дату месяца получаем максимального периода

                    MyDPCCstruct.DiapazonStartDate = FirstDateTime;
                    MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
                    MyDPCCstruct.BudgetIDs = MyORIS_Tools.GetValue("OA_BudgetID", "OA_Budget",
                                                                   "WHERE [Close] IS NULL OR [Close]=0",
                                                                   ActiveDatabase.DBCeConnection,
                                                                   ActiveDatabase.DBConnection,
                                                                   ActiveDatabase.ConnectionTimeout,
                                                                   ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                }
            }
            else
            {
                // DoEvents lets the wait cursor appear before the blocking load.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;

                // Auto-size is turned off so the strips keep their designer widths. Each strip is
                // placed right after the previous one: action at x=2 with width 156 puts tools at
                // x=158, and tools width 276 puts the misc strip at x=434.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                
// With a 25-pixel action strip and a 58-pixel oucdpcc1 control, the selector sits at y=25 and the
// grid at y=84.
oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                dataTreeGridView1.Location = new Point(0, oucdpcc1.Location.Y + oucdpcc1.Height + 1);

                if (!ShowChooseButton)
                {
                    //Убираем кнопки  с формы и применяем на всю область
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height +
                                               buttonOK.Height - 2;
                }
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height - 2;
                }
            }

            // Feature flags must be set before SetDataSourse binds the grid and its toolstrips.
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

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);

                // MDI mode restores the saved filter XML and sort under the key Name/DBName, the
                // same key FormBudgetResults_FormClosing writes.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                // In dialog mode the constructor's filter argument is XML: it is kept as FilterXML
                // and turned into WHERE text.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                if (SORT_String == "")
                {
                    // Uses the separate key Name + "/Selection" + DBName, so the dialog sort and
                    // the MDI sort are stored independently.
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/Selection" + DBName, "", MyORIS_Interface,
                                                             true);
                }
            }


            // Configures which oucdpcc1 tabs are shown and pushes the struct into the control
            // before its text summary is drawn.
            INIT_MyDPCCstruct();

            //Показать текущий DPCC RchTxt под панелью OUCDPCC
            oucdpcc1.SetStructToRichText();

            ParentCostUnit = MyVELVETRO_Tools.GetSetting("CurrentSettings", Name + "/ParentCostUnit/DB_" + DBName, "",
                                                        MyORIS_Interface, true);

               ValueFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", Name + "/ValueFormat/DB_" + DBName, "#,##0.00;-#,##0.00;#", MyORIS_Interface, true);

            // The 0, "" and 0 arguments are passed as literals. When loading fails, the collected
            // errors are shown and Init continues with whatever DataTable holds.
            if (
                !MyBudgetResults.ListFillData(ActiveDatabase, ref DataTable,
 MyDPCCstruct, ExcludeOA_TransactionsID, 0, Filter, "", 0, ExcludeOA_AgreementsID)
 )
            
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                                 System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            //Восстановление DPCC
            oucdpcc1.MyDPCCstruct.DiapazonSplitPeriod = MyDPCCstruct.DiapazonSplitPeriod;

            // Sets the namespace used when the grid translates its own texts.
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;
            


// The grid also receives the toolstrips and the Tools menu so it can drive those items, plus
// FilterXML and SORT_String so its filter and sort state match this form.
dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, FieldDescription, MyBudgetResults.ViewName, Name,
                                            MyORIS_Interface,
                                            FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous,
                                            toolsToolStripMenuItem, TaskMenuGUID);


            //За РАЗ!!! после инициализации таблица выделяется согласно SelectedIDs
            //выделяется курсор в первое выделенное поле

            if ((MyORIS_Tools.GetStringValue(SelectedIDs) != "")
                && (dataTreeGridView1.SourceDataTable.Rows.Count != 0))
            {
                // Starts from an empty selection so only the requested IDs end up highlighted.
                dataTreeGridView1.treeGridView1.ClearSelection();
                string[] IDs = SelectedIDs.Split(new char[] {','});
                // The current row moves to the first requested ID. For "5,12", the cursor goes to
                // the row with ID 5.
                dataTreeGridView1.CurrentRowIndex = dataTreeGridView1.FindInTreeGridView(MyBudgetResults.IDFieldName, IDs[0], 0, false, false);

                // k stays 0, so only the first-column cell of each matching row is selected.
                int k = 0;
                int j;
                for (int i = 0; i < IDs.Length; i++)
                {
                    j = dataTreeGridView1.FindInTreeGridView(MyBudgetResults.IDFieldName, IDs[i], 0, false, false);
                    // FindInTreeGridView returns a negative index when an ID is not in the grid;
                    // such IDs are skipped.
                    if (j >= 0)
                        dataTreeGridView1.treeGridView1.Rows[j].Cells[k].Selected = true;
                }
            }



            #endregion

            TranslateMDIForm();
            ReorganizeColumns(true);

            // Resets whichever cursor mechanism the layout branch turned on.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                Cursor.Current = Cursors.Default;
            else
                Application.UseWaitCursor = false;

            // Shows any errors collected during Init.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                                 System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

/// <summary>
/// Later assignments override earlier ones: the currency tab and cost-unit tab end up hidden, the
/// cost-centre tab stays shown, and the budget tab allows several budgets but only one currency.
/// InitOUCDPCC takes the struct by ref, so the control can change it.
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
            MyDPCCstruct.ChooseOneCurrency = true;

            MyDPCCstruct.ShowCostCentreTab = true;

            MyDPCCstruct.ShowCostUnitTab = false;
            MyDPCCstruct.ShowCrossRateCheckBox = false;

            MyDPCCstruct.ShowZeroResultsCheckBox = true;
            MyDPCCstruct.ShowStockValuesCheckBox = false;
            MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
            MyDPCCstruct.ShowShowableUnitsCheckBox = false;
            MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox = false;
            MyDPCCstruct.ShowEquivalentCheckBox2 = false;

            MyDPCCstruct.ShowBudgetTab = true;
            MyDPCCstruct.ChooseOneBudget = false;

oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
        }
 

//Перечитывает всю таблицу с тем же фильтром и сортировкой
        private void RefreshGrid()
        {
            // ListRefresh refills the table by ref, so the old table is dropped first; GC.Collect
            // runs only when EnableLaunchGCC is "1".
            DataTable = null;

            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();

            // Reloads with the selection as the user last set it in oucdpcc1.
            MyDPCCstruct = oucdpcc1.MyDPCCstruct;
            MyBudgetResults.ListRefresh(ref DataTable, Filter, "", MyDPCCstruct, ExcludeOA_TransactionsID, ExcludeOA_AgreementsID);

            // Copies the split period back into the control after the load, the same step Init
            // performs after ListFillData.
            oucdpcc1.MyDPCCstruct.DiapazonSplitPeriod = MyDPCCstruct.DiapazonSplitPeriod;

             MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                                 System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

/// <summary>
/// Translation runs first. The formatting step then sets its own header texts for result columns,
/// and display order comes last.
/// </summary>
private void ReorganizeColumns(bool SetDisplayIndex = false)
        {
            MyVELVETRO_Tools.TranslateDataTreeGridView(dataTreeGridView1, LocRM);

            SetFormatAndColorForResultFelds();
            SetDisplayIndexForResultFelds();
        }

/// <summary>
/// Hides every grid column from the HasResult index to the end of the source table. If HasResult is
/// absent, HasResultColumnIndex returns 0 and all columns are hidden. A failure on one column is
/// swallowed so the loop continues.
/// </summary>
private void HideDisplayResultColumns()
        {
            for (int j = HasResultColumnIndex(); j < dataTreeGridView1.SourceDataTable.Columns.Count; j++)
            {
                string fieldName = dataTreeGridView1.treeGridView1.Columns[j].Name;

                try
                {
                    dataTreeGridView1.treeGridView1.Columns[j].Visible = false;
                }
                catch  
                {
                    
                }
            }
        }
        
/// <summary>
/// Returns 0 both when HasResult is the first column and when it does not exist.
/// </summary>
private int HasResultColumnIndex()
        {
            for (int i = 0; i < dataTreeGridView1.SourceDataTable.Columns.Count; i++)
            {
                if (dataTreeGridView1.SourceDataTable.Columns[i].ColumnName == "HasResult")
                    return i;
            }

            return 0;
        }

        /// <summary>
        /// Each ResultColumns row yields seven columns named Description + separator + suffix. With
        /// a split period, Description "Q1" gives "Q1 Approved" and header "Q1 " plus the
        /// translated word; with no split the separator is empty ("Q1Approved"). The first column
        /// that cannot be formatted throws, and the catch ends the whole pass, so the remaining
        /// columns keep their previous format.
        /// </summary>
        private void SetFormatAndColorForResultFelds()
        {
            //На этом этапе уже все колонки опрошены

            try
            {
string TmpApproved = MyVELVETRO_Tools.TranslateString("Approved", LocRM, "", "");
string TmpModified = MyVELVETRO_Tools.TranslateString("Modified", LocRM, "", "");
string TmpDetailed = MyVELVETRO_Tools.TranslateString("Detailed", LocRM, "", "");
string TmpCommitment = MyVELVETRO_Tools.TranslateString("Commitment", LocRM, "", "");
string TmpResource = MyVELVETRO_Tools.TranslateString("Resource", LocRM, "", "");
string TmpActual = MyVELVETRO_Tools.TranslateString("Actual", LocRM, "", "");
string TmpDifference = MyVELVETRO_Tools.TranslateString("Difference", LocRM, "", "");
string TmpPurchasePlan = MyVELVETRO_Tools.TranslateString("Purchase plan", LocRM, "", "");
string TmpPurchasePlanDifference = MyVELVETRO_Tools.TranslateString("Purchase plan difference", LocRM, "", "");
string TmpAgreement = MyVELVETRO_Tools.TranslateString("Agreement", LocRM, "", "");
string TmpCommitmentWithoutAgreement = MyVELVETRO_Tools.TranslateString("Commitment without agreement", LocRM, "", "");
string TmpAgreementResource = MyVELVETRO_Tools.TranslateString("Agreement resource", LocRM, "", "");

                dataTreeGridView1.treeGridView1.Columns["HasResult"].Visible = false;
                    //Отображать ли колонку для хранения признака, надо ли выполнить запрос для нее

                    string TmpDiap = " ";
                    // The space separator is dropped only when DiapazonSplitPeriod is None;
                    // SetDisplayIndexForResultFelds builds names the same way, so the two must
                    // stay in sync.
                    if (oucdpcc1.MyDPCCstruct.DiapazonSplitPeriod == SplitPeiodTypeENUM.None) TmpDiap = "";
                    
                foreach (DataRow Row in MyBudgetResults.ResultColumns.Rows)
                {
SetFormatAlignmentColor(Row["Description"] + TmpDiap + "Approved", Color.White,
                                            Row["Description"] + TmpDiap + TmpApproved);
                        SetFormatAlignmentColor(Row["Description"] + TmpDiap + "Modified", MyVELVETRO_Tools.BackColorBudgetModification,
                                            Row["Description"] + TmpDiap + TmpModified);
                        SetFormatAlignmentColor(Row["Description"] + TmpDiap + "Detailed", MyVELVETRO_Tools.BackColorBudgetModification,
                                            Row["Description"] + TmpDiap + TmpDetailed);
                        SetFormatAlignmentColor(Row["Description"] + TmpDiap + "Commitment", MyVELVETRO_Tools.BackColorCommitment,
                                            Row["Description"] + TmpDiap + TmpCommitment);
                        SetFormatAlignmentColor(Row["Description"] + TmpDiap + "Resource", MyVELVETRO_Tools.BackColorCommitment,
                                            Row["Description"] + TmpDiap + TmpResource);
                        SetFormatAlignmentColor(Row["Description"] + TmpDiap + "Actual", MyVELVETRO_Tools.BackColorNominal,
                                            Row["Description"] + TmpDiap + TmpActual);
                        SetFormatAlignmentColor(Row["Description"] + TmpDiap + "Difference", MyVELVETRO_Tools.BackColorNominal,
                                            Row["Description"] + TmpDiap + TmpDifference);
                    }

// These five columns appear once, not per ResultColumns row.
SetFormatAlignmentColor("Purchase plan", MyVELVETRO_Tools.BackColorStock, TmpPurchasePlan);
SetFormatAlignmentColor("Purchase plan difference", MyVELVETRO_Tools.BackColorStock,
                                        TmpPurchasePlanDifference);

                    SetFormatAlignmentColor("Agreement", MyVELVETRO_Tools.BackColorEquivalent2, TmpAgreement);
                    SetFormatAlignmentColor("Commitment without agreement", MyVELVETRO_Tools.BackColorEquivalent2,
                                            TmpCommitmentWithoutAgreement);
SetFormatAlignmentColor("Agreement resource", MyVELVETRO_Tools.BackColorEquivalent2,
                                            TmpAgreementResource);
            }
            catch 
            {
            }
        }

/// <summary>
/// Sets ValueFormat, right alignment, the given back colour and the translated header, looking the
/// column up by name four times.
/// </summary>
private void SetFormatAlignmentColor(string FieldName, Color FieldColor, string HeaderText)
        {
            dataTreeGridView1.treeGridView1.Columns[FieldName].DefaultCellStyle.Format = ValueFormat;
            dataTreeGridView1.treeGridView1.Columns[FieldName].DefaultCellStyle.Alignment =
                DataGridViewContentAlignment.MiddleRight;
            dataTreeGridView1.treeGridView1.Columns[FieldName].DefaultCellStyle.BackColor = FieldColor;
            dataTreeGridView1.treeGridView1.Columns[FieldName].HeaderText = HeaderText;
        }

/// <summary>
/// Places the result columns right after the base columns, in the same order the format pass uses.
/// With BaseTableColumnsCount 6 and two ResultColumns rows, the 14 per-row columns take display
/// indexes 6 to 19 and the five fixed ones 20 to 24. As in the format pass, a missing column ends
/// the pass through the catch.
/// </summary>
private void SetDisplayIndexForResultFelds()
        {
            //На этом этапе уже все колонки опрошены, первые колонки уже отображены 

            try
            {
            int LatIndex = MyBudgetResults.BaseTableColumnsCount;

                    string TmpDiap = " ";
                    if (oucdpcc1.MyDPCCstruct.DiapazonSplitPeriod == SplitPeiodTypeENUM.None) TmpDiap = "";

                    foreach (DataRow Row in MyBudgetResults.ResultColumns.Rows)
                    {
                        SetLastIndex(Row["Description"] + TmpDiap + "Approved", ref LatIndex);
                        SetLastIndex(Row["Description"] + TmpDiap + "Modified", ref LatIndex);
                        SetLastIndex(Row["Description"] + TmpDiap + "Detailed", ref LatIndex);
                        SetLastIndex(Row["Description"] + TmpDiap + "Commitment", ref LatIndex);
                        SetLastIndex(Row["Description"] + TmpDiap + "Resource", ref LatIndex);
                        SetLastIndex(Row["Description"] + TmpDiap + "Actual", ref LatIndex);
                        SetLastIndex(Row["Description"] + TmpDiap + "Difference", ref LatIndex);
                    }

SetLastIndex("Purchase plan", ref LatIndex);
                    SetLastIndex("Purchase plan difference", ref LatIndex);

                    SetLastIndex("Agreement", ref LatIndex);
                    SetLastIndex("Commitment without agreement", ref LatIndex);
                    SetLastIndex("Agreement resource", ref LatIndex);
            }
            catch
            {
            }
        }

/// <summary>
/// Also makes the column visible, then advances the shared index by one.
/// </summary>
private void SetLastIndex(string FieldName, ref int LatIndex)
        {
            dataTreeGridView1.treeGridView1.Columns[FieldName].DisplayIndex = LatIndex;
            dataTreeGridView1.treeGridView1.Columns[FieldName].Visible = true;

            LatIndex += 1;
        }
        
private OAFormShowModeENUM OAFormShowMode;

private DORVOTRO_Interface MyORIS_Interface;

private bool isDBCompactEdition = false;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// Set in buttonOK_Click_1 to the ID of the last selected row.
        /// </summary>
        public int SelectedID;

public void TranslateMDIForm()
        {
            // The returned resource manager is kept in LocRM, where the column translation in
            // ReorganizeColumns uses it.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null,
                                                  false);
        }

public void RefreshGridMDIForm()
        {
            // Only the start and end dates of the global period are taken over; the rest of
            // MyDPCCstruct stays as is. After the control is reinitialized, grid RefreshGrid
            // raises BeforeRefreshGrid, which reloads using the control's struct.
            string GPDCXML = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyORIS_Interface,
                                                        true);
            TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(GPDCXML);
            MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
            MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;

oucdpcc1.InitOUCDPCC(ActiveDatabase, MyORIS_Interface, ref MyDPCCstruct);
            oucdpcc1.SetStructToRichText();

            dataTreeGridView1.RefreshGrid();
        }

        private void FormBudgetResults_Load(object sender, EventArgs e)
        {
            // Applies saved form options and shows errors recorded while the constructor ran.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                                 Assembly.GetExecutingAssembly().FullName, true);

            BoldFont = new Font(dataTreeGridView1.Font, FontStyle.Bold);
            dataTreeGridView1.treeGridView1.Select();
        }

        private void FormBudgetResults_FormClosing(object sender, FormClosingEventArgs e)
        {
            // In MDI mode both filter and sort are saved; in dialog mode only the sort is saved,
            // under the /Selection key read in Init.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);

            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyORIS_Interface);
        }

        /// <summary>
        /// Builds SelectedIDs from the grid's SourceDataTable, e.g. rows with IDs 3 and 9 give
        /// "3,9" and SelectedID 9. With nothing selected, the grid signals the missing input and
        /// the form stays open.
        /// </summary>
        private void buttonOK_Click_1(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if ((SelectedRowIndexes != null) && (SelectedRowIndexes.Length > 0))
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs = SelectedIDs + ",";

                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyBudgetResults.IDFieldName];
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyBudgetResults.IDFieldName].ToString());
                }
            }

            if ((SelectedRowIndexes == null) || (SelectedRowIndexes.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Stores the new filter in both forms, reloads, and hands the new table back to the grid
        /// through e.pDatatable.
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

        #region Менюшка

/// <summary>
/// Gives the grid the current oucdpcc1 selection for the action it is about to run.
/// </summary>
private void dataTreeGridView1_MisceleniousButtonClick(object sender, MisceleniousButtonClickArgs e)
        {
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }

/// <summary>
/// A return value of "-1" asks for a full refresh. Any other value is a list of IDs whose rows are
/// reloaded and merged into the grid without rereading the whole table.
/// </summary>
private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke((MethodInvoker) (() => dataTreeGridView1.RefreshGrid()));

                return;
            }

            //Обновляем состояние таблицы
            BudgetResults ForSyncronization = new BudgetResults();
            DataTable TMPDataTable = new DataTable();
            string SafeIDs = "";
            // Only parts that parse as integers go into the IN list, e.g. " 4, x,7" becomes "4,7".
            foreach (string Value in e.ReturnValue.Split(','))
            {
                int ParsedID;
                if (int.TryParse(Value.Trim(), out ParsedID))
                    SafeIDs += (SafeIDs == "" ? "" : ",") + ParsedID;
            }
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, "",0,
                ForSyncronization.IDFieldName + " IN ("+SafeIDs+")" , "");
            // When ShowErrorMessage returns true, the merge is skipped.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                                 System.Reflection.Assembly.GetExecutingAssembly().FullName, true)) return;

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            if (dataTreeGridView1.InvokeRequired)
                dataTreeGridView1.Invoke((MethodInvoker) delegate
                                                             {
                                                                 // Changes the grid's own source table in place, one
                                                                 // returned ID at a time, then repaints. The merge
                                                                 // runs through Invoke inside the InvokeRequired
                                                                 // branch.
                                                                 DataTable MainDataTable = dataTreeGridView1.SourceDataTable;

                                                                 for (int i = 0; i < ReturnValues.Length; i++)
                                                                 {
                                                                     MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref MainDataTable, ForSyncronization.IDFieldName,
                                                                                                    ReturnValues[i]);
                                                                 }
                                                                 dataTreeGridView1.Refresh();
                                                             });
        }

/// <summary>
/// Grid refresh raises BeforeRefreshGrid and AfterRefreshGrid, so reloading and column layout
/// happen in those handlers.
/// </summary>
private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }


private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }


private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }


private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }


/// <summary>
/// The filter dialog's result comes back through dataTreeGridView1_AfterConstructFilter.
/// </summary>
private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }


private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

/// <summary>
/// A changed style can reset column settings, so the result columns are formatted and ordered
/// again.
/// </summary>
private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            ReorganizeColumns();
        }


private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
            ReorganizeColumns();
        }


private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }


private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }
        #endregion

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }


        /// <summary>
        /// The chosen sort comes back through dataTreeGridView1_AfterConstructSort.
        /// </summary>
        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }


        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }


        /// <summary>
        /// Only stores the sort text; it is saved to settings on closing.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }


        /// <summary>
        /// Same checks as FormBudgetResults_KeyDown, except that Enter does not look at
        /// ShowChooseButton.
        /// </summary>
        private void Turnover_KeyDown(object sender, KeyEventArgs e)
        {
            //Не работает F12 для формы
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                Close();

            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }

        /// <summary>
        /// Reloads the data and tells the grid that columns from BaseTableColumnsCount onward are
        /// result columns, whose display order SetDisplayIndexForResultFelds sets.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();

            e.pDatatable = DataTable;

            e.RedundantColumnsFirstIndex = MyBudgetResults.BaseTableColumnsCount;

            Cursor.Current = Cursors.Default;

            dataTreeGridView1.Focus();
        }

/// <summary>
/// Indexes the form's DataTable field with the grid's selected row indexes. Rows with IDs 3 and 9
/// give "3,9". An empty selection signals the grid and leaves the form open; otherwise the dialog
/// closes with OK.
/// </summary>
private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if ((SelectedRowIndexes != null) && (SelectedRowIndexes.Length > 0))
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs = SelectedIDs + ",";

                    SelectedIDs = SelectedIDs + DataTable.Rows[SelectedRowIndexes[i]][MyBudgetResults.IDFieldName];
                }
            }

            if ((SelectedRowIndexes == null) || (SelectedRowIndexes.Length == 0))
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        
private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonClose_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Rectangle a = drillDownToolStripMenuItem.Bounds;
        }


        /// <summary>
        /// A new style is saved right away and the result columns are formatted again.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
                ReorganizeColumns();
            }
        }


        private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
        {
            // Printouts carry the oucdpcc1 summary text as their header comment.
            e.PrintHeaderComment = oucdpcc1.DPCCRichText.Text;
        }

        #region Form options

private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }


private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }


        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            ShowFormOptions();
        }

        #endregion


private void dataTreeGridView1_DrillDownButtonClick(object sender, DrillDownButtonClickArgs e)
        {
            // Drill-down receives the current oucdpcc1 selection.
            e.DPCC = oucdpcc1.MyDPCCstruct;
        }


        private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
        {
            // Saves the new selection under the key Init reads in MDI mode, then reloads.
            MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", Name + "/" + DBName, oucdpcc1.GetXML_FromDPCCstruct(), MyORIS_Interface);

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
        /// KeyPreview lets the form see keys before its controls. MDI children ignore them. Escape
        /// closes and Enter chooses, each only when DetectFocusOnFormControll approves, and Enter
        /// only when the Choose button is in use.
        /// </summary>
        private void FormBudgetResults_KeyDown(object sender, KeyEventArgs e)
        {
            //Не работает F12 для формы
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                Close();

            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }



        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {


                // Grid rows are mapped to source rows through GetTableIndex, because the tree
                // layout can order rows differently from the table.
                int TableIndex = dataTreeGridView1.GetTableIndex(e.RowIndex);
                DataRow TableRow = dataTreeGridView1.SourceDataTable.Rows[TableIndex];
                string FieldName = dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;

                //Если наименование объекта или его код
                if ((FieldName == "Code") || (FieldName == "Name"))
                    if (TableRow["IsApprovedOrModified"].ToString() == "True")
                        e.CellStyle.Font = BoldFont;

                // The checks are case-sensitive and stop at the first match. "Agreement resource"
                // has a lowercase r, so it fails this test and reaches the last one, while
                // "Commitment without agreement" is caught by the Commitment test. Any negative
                // value turns red, including when the cell is selected.
                if (FieldName.IndexOf("Resource") != -1)
                {
                    if (MyORIS_Tools.GetDoubleValue(e.Value.ToString(), 8) < 0)
                    {
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                    }
                    return;
                }

                if (FieldName.IndexOf("Commitment") != -1)
                {
                    if (MyORIS_Tools.GetDoubleValue(e.Value.ToString(), 8) < 0)
                    {
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                    }
                    return;
                }
                if (FieldName.IndexOf("Agreement resource") != -1)
                {
                    if (MyORIS_Tools.GetDoubleValue(e.Value.ToString(), 8) < 0)
                    {
                        e.CellStyle.ForeColor = Color.Red;
                        e.CellStyle.SelectionForeColor = Color.Red;
                    }
                    return;
                }
            }
            catch
            {
            }
        }

        #region Привкепление бинарных документов

private void attachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }
        
private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();    
        }
        
/// <summary>
/// Does nothing without a current row. Otherwise the row's ID is parsed with Int32.Parse and the
/// binary-documents form opens modally for it.
/// </summary>
private void ShowAttach()
        {
            int ID = 0;
            if (dataTreeGridView1.CurrentRowIndex == -1) 
                return;

            ID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBudgetResults.IDFieldName].ToString());

            FormBinaryDocuments MyFormDocuments = new FormBinaryDocuments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, 0, 0, ID, true,
                                                                          0, 0, 0, 0);
            MyFormDocuments.ShowDialog();
        }

        #endregion



        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }


        /// <summary>
        /// Columns rebuilt from the reloaded table need their translation, format, colours and
        /// order applied again.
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

#region Копирование выделенных строк в клипборд

/// <summary>
/// Among the action strip buttons, only Copy is handled here.
/// </summary>
private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == toolStripButtonCopy) dataTreeGridView1.CopyMarkedRecords();
        }

private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        #endregion


        /// <summary>
        /// Drops the tables and disposes the helpers and the grid after the form has closed;
        /// GC.Collect runs only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormBudgetResults_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            FieldDescription = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyBudgetResults.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }


private void dataTreeGridView1_BeforeExport(object sender, BeforeExportArgs e)
        {
            // Export file names are built from the view name followed by "Turnover".
            e.ExportFileName = MyBudgetResults.ViewName + "Turnover";
        }
        
    }

}
