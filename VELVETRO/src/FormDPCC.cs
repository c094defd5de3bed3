/*
 * Shows a tabbed dialog where the user picks a date or period, report options, and checked sets of
 * currencies, cost centres, cost units, budgets and purchase plans, and writes the choices back
 * into the DPCCstruct passed in. The constructor loads each list into a DataTable, adds a boolean
 * Check column and restores marks from the struct's comma-separated ID strings. HideObjects then
 * removes the tabs and controls that the struct or the database license rules out. Grid clicks and
 * BeforeUpdate events go to the Set methods, which toggle or single-select rows; budget and
 * purchase plan choices also push a derived range into the period picker. The OK handler checks
 * the range, copies the options, joins the checked IDs back into strings and closes with
 * DialogResult.OK, while closing saves column widths, grid styles and per-database filters for the
 * next opening.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;

#endregion

// ReSharper disable InconsistentNaming
// ReSharper disable PossibleNullReferenceException

namespace VELVETRO
{
    public partial class FormDPCC : Form
    {
        #region Declarations

        private readonly VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Supplies the value parsers (GetIntValue, GetBooleanValue, GetDateTimeValue), the
        /// FindInDataTable row lookup and the byteArrayToImage decoding used throughout the form.
        /// </summary>
        private readonly DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        /// <summary>
        /// Carries the options in and out. Its flags and ID lists decide what the form shows and
        /// pre-marks. buttonSort_Click overwrites its fields before returning OK, and
        /// CrossRateCurrency is also written earlier, whenever the cross-rate combo changes.
        /// </summary>
        public GalmeBex.DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Eight slots indexed by split-criterion code. FillBudget stores the enum names for codes
        /// 0 to 7, FormDCPW_Load replaces them with translations, and
        /// dataTreeGridView7_CellFormatting displays them. The slots stay null unless the budget
        /// tab was filled.
        /// </summary>
        private readonly string[] SplitPeiodType = new string[8];

        /// <summary>
        /// Working currency list behind dataTreeGridView1, with columns Check, Currency, Name,
        /// OA_CurrenciesID and Image. Consolidate rows carry IDs 0 and -1 and come before the real
        /// currencies, and the row offsets in the currency handlers rely on that order.
        /// </summary>
        private System.Data.DataTable AllCurrencyList = new System.Data.DataTable();
        /// <summary>
        /// Field description table that tells dataTreeGridView1 how to present and edit each
        /// currency column; it is built once in FillCurrency.
        /// </summary>
        private System.Data.DataTable AllCurrencyListFields = new System.Data.DataTable();
        /// <summary>
        /// Default column widths. The constructor replaces them with the comma list saved under the
        /// Grid style setting. FormDCPW_FormClosing saves nine values, but only entries 0 to 2 are
        /// read, as the widths of the currency grid's Check, Currency and Name columns.
        /// </summary>
        private readonly string[] ListWidth =
        {
            "50", "75", "300", "50",
            "250", "200", "200", "50",
            "250", "300", "50", "250",
            "300"
        };
        private DataTreeGridView dataTreeGridView5;
        /// <summary>
        /// Cost centre rows loaded through MyCostCentre with a Check column added. After a filter
        /// the refreshed table is handed back to dataTreeGridView4 as its SourceDataTable.
        /// </summary>
        private System.Data.DataTable AllCostCentreList = new System.Data.DataTable();
        private System.Data.DataTable AllCostCentreListFields = new System.Data.DataTable();
        /// <summary>
        /// Business objects that load and refresh each list through ListFillData and ListRefresh
        /// and supply the view name passed to each grid.
        /// </summary>
        private CostCentre MyCostCentre = new CostCentre();
        /// <summary>
        /// Current filter as XML, saved per style name and database when the form closes.
        /// FilterCostCentre holds the WHERE text derived from it, which ListFillData and
        /// ListRefresh take.
        /// </summary>
        private string FilterXMLCostCentre = "";
        private string FilterCostCentre = "";
        /// <summary>
        /// Resource manager returned by TranslateForm in the constructor. Every later
        /// TranslateString call that passes LocRM depends on it, so code that runs before that
        /// point cannot translate through it.
        /// </summary>
        private ResourceManager LocRM;
        private Parameters MyParameters;

        private DataBase ActiveDatabase;
        /// <summary>
        /// Style names key the saved grid styles and CurrentFilter settings. Each one is set only
        /// by its Fill method, so BudgetStyleName and PurchasePlanStyleName stay null when those
        /// tabs are not filled.
        /// </summary>
        private string CostCentreStyleName;
        private string CostUnitStyleName;
        private string BudgetStyleName;
        private string PurchasePlanStyleName;


        private OA_BusinessObject.CostUnit MyCostUnit = new OA_BusinessObject.CostUnit();
        /// <summary>
        /// Cost unit filter XML and its derived WHERE text, kept in step by FillCostUnit and
        /// dataTreeGridView5_AfterConstructFilter.
        /// </summary>
        private string FilterXMLCostUnit = "";
        private string FilterCostUnit = "";

        private OA_BusinessObject.Budget MyBudget = new OA_BusinessObject.Budget();
        /// <summary>
        /// Budget filter XML and WHERE text, set by FillBudget and replaced after each budget
        /// filter change.
        /// </summary>
        private string FilterXMLBudget = "";
        private string FilterBudget = "";

        private OA_BusinessObject.PurchasePlan MyPurchasePlan = new OA_BusinessObject.PurchasePlan();
        /// <summary>
        /// Purchase plan filter XML and WHERE text, set by FillPurchasePlan and replaced by
        /// dataTreeGridView8_AfterConstructFilter.
        /// </summary>
        private string FilterXMLPurchasePlan = "";
        private string FilterPurchasePlan = "";

        private System.Data.DataTable AllCostUnitList = new System.Data.DataTable();
        private System.Data.DataTable AllCostUnitListFields = new System.Data.DataTable();

        private System.Data.DataTable AllBudgetList = new System.Data.DataTable();
        private System.Data.DataTable AllBudgetListFields = new System.Data.DataTable();

        private System.Data.DataTable AllPurchasePlanList = new System.Data.DataTable();
        private System.Data.DataTable AllPurchasePlanListFields = new System.Data.DataTable();

        private DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// Source tables passed in by the caller. CurrencyList is also read directly by the
        /// currency image handlers, which map grid rows back to it by position.
        /// </summary>
        private System.Data.DataTable CurrencyList;
        private System.Data.DataTable CostCentreList;
        private System.Data.DataTable CostUnitList;
        private System.Data.DataTable BudgetList;
        private System.Data.DataTable PurchasePlanList;
        /// <summary>
        /// Custom format applied both to the single date picker and to the period picker.
        /// </summary>
        private string DateTimeFormat;

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the caller's data, then builds controls and tables in a fixed order. Cost centre
        /// and cost unit grids come first, and budget and purchase plan grids follow only when
        /// their tabs are requested. Translation comes next, then the currency list, whose
        /// Consolidate captions need LocRM. HideObjects runs last because it restores marks into
        /// the filled currency table.
        /// </summary>
        public FormDPCC(DataBase pActiveDataBase, DORVOTRO_Interface pDORVOTRO_Interface, GalmeBex.DPCCstruct pMyDCPWstruct,
            Parameters pMyParameters,
            System.Data.DataTable pCurrencyList, System.Data.DataTable pCostCentreList,
            System.Data.DataTable pCostUnitList, string pDateTimeFormat, System.Data.DataTable pBudgetList = null,
            System.Data.DataTable pPurchasePlanList = null)
        {
            ActiveDatabase = pActiveDataBase;
            MyDPCCstruct = pMyDCPWstruct;
            MyParameters = pMyParameters;
            CurrencyList = pCurrencyList;
            CostCentreList = pCostCentreList;
            CostUnitList = pCostUnitList;
            BudgetList = pBudgetList;
            PurchasePlanList = pPurchasePlanList;
            DateTimeFormat = pDateTimeFormat;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Must run before any control is touched, since every later step in the constructor
            // writes to the controls it creates.
            InitializeComponent();

            // The prompt is translated only when the struct names a DLL for the translation;
            // otherwise PeriodDatePrompt is shown as given.
            PeriodOrDatePrompt.Text = (MyDORVOTRO_Tools.GetStringValue(MyDPCCstruct.PeriodDatePromptDLL_NameForTranslate) != "")
                ? MyVELVETRO_Tools.TranslateString(MyDPCCstruct.PeriodDatePrompt, MyDORVOTRO_Interface,
                    MyDPCCstruct.PeriodDatePromptDLL_NameForTranslate)
                : MyDPCCstruct.PeriodDatePrompt;

            // An empty setting keeps the built-in widths. A saved value replaces the whole array,
            // so its length is whatever was stored.
            string TempSt = MyVELVETRO_Tools.GetSetting("Grid style", "FormDPCC", "", MyDORVOTRO_Interface);
            if (TempSt != "")
            {
                ListWidth = TempSt.Split(',');
            }

            //Cost Centre
            FillCostCentre();

            //Cost Unit
            FillCostUnit();

            //Budget
            if ((MyDPCCstruct.ShowBudgetTab))
            {
                // Besides loading budgets, this fills SplitPeiodType, which FormDCPW_Load and the
                // budget cell formatting read.
                FillBudget();
            }

            //PurchasePlan
            if ((MyDPCCstruct.ShowPurchasePlanTab))
            {
                FillPurchasePlan();
            }

            // With a budget or purchase plan tab, the period is derived from the checked rows by
            // AnalisePEriodByBudget or AnalisePEriodByPurchasePlan. Manual editing of both dates
            // and the period button is therefore turned off.
            if ((MyDPCCstruct.ShowBudgetTab) || (MyDPCCstruct.ShowPurchasePlanTab))
            {
                oucPeriodPicker1.dateTimePicker1.Enabled = false;
                oucPeriodPicker1.dateTimePicker2.Enabled = false;
                oucPeriodPicker1.button1.Enabled = false;
            }

            //Локализуем элементы управления формы и классы
            LocRM =
                MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this,
                    MyDORVOTRO_Interface, toolTip1);

            //Currency
            FillCurrency();

            // Hands the same resource manager to the period picker so that its captions translate
            // the same way as the form.
            oucPeriodPicker1.LocRM = LocRM;

            // Runs last. It restores currency marks into AllCurrencyList, removes tabs that the
            // struct or license rules out, and sets the main tab's controls from the struct.
            HideObjects();
        }

        #endregion

        #region FormEvents

        /// <summary>
        /// Saves the form placement, the first three column widths of the currency, cost centre and
        /// cost unit grids, the styles of the four filtered grids and the current filter XML of all
        /// four filtered lists.
        /// </summary>
        private void FormDCPW_FormClosing(object sender, FormClosingEventArgs e)
        {
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
            // Nine comma-separated widths in grid order 1, 4, 5. On the next opening the
            // constructor reads them into ListWidth, and FillCurrency uses only the first three.
            string OptionValue = dataTreeGridView1.treeGridView1.Columns[0].Width + "," +
                                 dataTreeGridView1.treeGridView1.Columns[1].Width + "," +
                                 dataTreeGridView1.treeGridView1.Columns[2].Width + "," +
                                 dataTreeGridView4.treeGridView1.Columns[0].Width + "," +
                                 dataTreeGridView4.treeGridView1.Columns[1].Width + "," +
                                 dataTreeGridView4.treeGridView1.Columns[2].Width + "," +
                                 dataTreeGridView5.treeGridView1.Columns[0].Width + "," +
                                 dataTreeGridView5.treeGridView1.Columns[1].Width + "," +
                                 dataTreeGridView5.treeGridView1.Columns[2].Width;
            MyVELVETRO_Tools.SetSetting("Grid style", "FormDPCC", OptionValue, MyDORVOTRO_Interface);
            dataTreeGridView4.SaveGridStyle();
            dataTreeGridView5.SaveGridStyle();
            dataTreeGridView7.SaveGridStyle();
            dataTreeGridView8.SaveGridStyle();

            // Each key joins the style name and the database name, so every database keeps its own
            // last filter. The Fill methods read the filters back under the same keys.
            MyVELVETRO_Tools.SetSetting("CurrentFilter", CostCentreStyleName + "/" + ActiveDatabase.DatabaseName,
                FilterXMLCostCentre, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("CurrentFilter", CostUnitStyleName + "/" + ActiveDatabase.DatabaseName,
                FilterXMLCostUnit, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("CurrentFilter", BudgetStyleName + "/" + ActiveDatabase.DatabaseName,
                FilterXMLBudget, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("CurrentFilter", PurchasePlanStyleName + "/" + ActiveDatabase.DatabaseName,
                FilterXMLPurchasePlan, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Moves focus into the newly shown page. The main page tries its inputs in a fixed order
        /// and stops at the first visible one; the list pages focus their grid when it is visible.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabControl SendTabControl = sender as TabControl;
            string TabPageName = SendTabControl.SelectedTab.Name;

            switch (TabPageName)
            {
                case "tabPage1":
                    // The single date picker and the period picker are alternatives chosen by
                    // HideObjects, so whichever is visible gets focus before any of the check
                    // boxes.
                    if (dateTimePickerDate.Visible)
                    {
                        dateTimePickerDate.Select();
                        break;
                    }
                    if (oucPeriodPicker1.Visible)
                    {
                        oucPeriodPicker1.dateTimePicker1.Select();
                        break;
                    }
                    if (checkBoxShowZeroResults.Visible)
                    {
                        checkBoxShowZeroResults.Select();
                        break;
                    }
                    if (checkBoxIncludeInternalTurns.Visible)
                    {
                        checkBoxIncludeInternalTurns.Select();
                        break;
                    }
                    if (checkBoxShowableUnits.Visible)
                    {
                        checkBoxShowableUnits.Select();
                        break;
                    }
                    if (checkBoxStockAccountBalanceAveraging.Visible)
                    {
                        checkBoxStockAccountBalanceAveraging.Select();
                        break;
                    }
                    break;
                case "tabPage2":
                    if (dataTreeGridView1.Visible) dataTreeGridView1.Select();
                    break;
                case "tabPage5":
                    if (dataTreeGridView4.Visible) dataTreeGridView4.Select();
                    break;
                case "tabPage6":
                    if (dataTreeGridView5.Visible) dataTreeGridView5.Select();
                    break;
                case "tabPage7":
                    if (dataTreeGridView7.Visible) dataTreeGridView7.Select();
                    break;
                case "tabPage8":
                    if (dataTreeGridView8.Visible) dataTreeGridView8.Select();
                    break;
            }
        }


        /// <summary>
        /// Runs after the constructor, so the currency table and the visibility choices made by
        /// HideObjects are already in place.
        /// </summary>
        private void FormDCPW_Load(object sender, EventArgs e)
        {
            // Recomputes cross-rate and equivalent visibility from the currency marks restored in
            // HideObjects.
            HideCrossRate();
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);
            // Translates the eight split names that FillBudget stored, so the Split criteria
            // column shows translated text.
            for (int i = 0; i < 8; i++)
                SplitPeiodType[i] = MyVELVETRO_Tools.TranslateString(SplitPeiodType[i], LocRM);
            // The second equivalent is labelled first because both captions are built from
            // checkBoxShowEquivalent.Text. Once that text has the register currency appended,
            // reusing it would add a second currency code. Example: base text Show equivalent with
            // register currencies A and B gives Show equivalent B here and Show equivalent A
            // below.
            checkBoxShowEquivalent2.Text = MyVELVETRO_Tools.TranslateString(checkBoxShowEquivalent.Text, LocRM) + " " +
                                           ActiveDatabase.RegisterCurrency2;
            checkBoxShowEquivalent.Text = MyVELVETRO_Tools.TranslateString(checkBoxShowEquivalent.Text, LocRM) + " " +
                                          ActiveDatabase.RegisterCurrency;
            SetFocus();
        }

        /// <summary>
        /// Applies the same focus order as the tab handler when the form loads. Control.Contains on
        /// the form tests whether a page is still a descendant, so pages removed by HideObjects are
        /// skipped and the first remaining page with a visible target gets focus.
        /// </summary>
        private void SetFocus()
        {
            if (tabControl1.Parent.Contains(tabPage1)) //Main
            {
                if (dateTimePickerDate.Visible)
                {
                    dateTimePickerDate.Select();
                    return;
                }
                if (oucPeriodPicker1.Visible)
                {
                    oucPeriodPicker1.dateTimePicker1.Select();
                    return;
                }
                if (checkBoxShowZeroResults.Visible)
                {
                    checkBoxShowZeroResults.Select();
                    return;
                }
                if (checkBoxIncludeInternalTurns.Visible)
                {
                    checkBoxIncludeInternalTurns.Select();
                    return;
                }
                if (checkBoxShowableUnits.Visible)
                {
                    checkBoxShowableUnits.Select();
                    return;
                }
                if (checkBoxStockAccountBalanceAveraging.Visible)
                {
                    checkBoxStockAccountBalanceAveraging.Select();
                    return;
                }
            }
            if (tabControl1.Parent.Contains(tabPage2)) //Valute
            {
                if (dataTreeGridView1.Visible)
                {
                    dataTreeGridView1.Select();
                    return;
                }
            }
            if (tabControl1.Parent.Contains(tabPage5)) //CostCentre
            {
                if (dataTreeGridView4.Visible)
                {
                    dataTreeGridView4.Select();
                    return;
                }
            }
            if (tabControl1.Parent.Contains(tabPage6)) //CostUnit
            {
                if (dataTreeGridView5.Visible)
                {
                    dataTreeGridView5.Select();
                    return;
                }
            }
        }

        /// <summary>
        /// Handles the OK button and the Enter key. If a shown range is too short, the dialog stays
        /// open. Otherwise every option is copied into MyDPCCstruct, the checked rows of each list
        /// are turned into ID strings and the form closes with DialogResult.OK.
        /// </summary>
        private void buttonSort_Click(object sender, EventArgs e)
        {
            // Without a visible range there is nothing to check, so all three date values are
            // copied as they are, including those of hidden pickers.
            if ((!MyDPCCstruct.ShowDiapazonTab) || (!MyDPCCstruct.ShowDiapazon))
            {
                MyDPCCstruct.Date = dateTimePickerDate.Value;
                MyDPCCstruct.DiapazonStartDate = oucPeriodPicker1.dateTimePicker1.Value;
                MyDPCCstruct.DiapazonEndDate = oucPeriodPicker1.dateTimePicker2.Value;
            }
            else
            {
                // The range must cover at least one day, with the time of day counted. Example: a
                // start at 10:00 and an end at 18:00 on the same day is earlier than start plus
                // one day. The main tab is then selected, the pickers and label are highlighted,
                // and the method returns without closing.
                if (oucPeriodPicker1.dateTimePicker2.Value < oucPeriodPicker1.dateTimePicker1.Value.AddDays(1))
                {
                    tabControl1.SelectedTab = tabPage1;

                    // Repaints the tab control so that the page just switched to is drawn before
                    // its controls are highlighted.
                    tabControl1.Refresh();
                    MyVELVETRO_Tools.AlarmIsReaqired(oucPeriodPicker1.dateTimePicker1, true);
                    MyVELVETRO_Tools.AlarmIsReaqired(oucPeriodPicker1.dateTimePicker2, true);
                    MyVELVETRO_Tools.AlarmIsReaqired(oucPeriodPicker1.label2, true);
                    return;
                }
                MyDPCCstruct.Date = dateTimePickerDate.Value;
                MyDPCCstruct.DiapazonStartDate = oucPeriodPicker1.dateTimePicker1.Value;
                MyDPCCstruct.DiapazonEndDate = oucPeriodPicker1.dateTimePicker2.Value;
            }

            // The Tag holds the untranslated split name set by HideObjects or SetBudget, so it is
            // compared against fixed English names. A null Tag or any other string leaves
            // DiapazonSplitPeriod unchanged.
            if (oucPeriodPicker1.SplitCriteria.Tag != null)
            {
                switch (oucPeriodPicker1.SplitCriteria.Tag.ToString())
                {
                    case "Year":
                        MyDPCCstruct.DiapazonSplitPeriod = SplitPeiodTypeENUM.Year;
                        break;
                    case "Quarter":
                        MyDPCCstruct.DiapazonSplitPeriod = SplitPeiodTypeENUM.Quarter;
                        break;
                    case "Month":
                        MyDPCCstruct.DiapazonSplitPeriod = SplitPeiodTypeENUM.Month;
                        break;
                    case "Ten day":
                        MyDPCCstruct.DiapazonSplitPeriod = SplitPeiodTypeENUM.TenDay;
                        break;
                    case "Week":
                        MyDPCCstruct.DiapazonSplitPeriod = SplitPeiodTypeENUM.Week;
                        break;
                    case "Five day":
                        MyDPCCstruct.DiapazonSplitPeriod = SplitPeiodTypeENUM.FiveDay;
                        break;
                    case "Day":
                        MyDPCCstruct.DiapazonSplitPeriod = SplitPeiodTypeENUM.Day;
                        break;
                    // An empty Tag and Do not split both mean no split.
                    case "":
                    case "Do not split":
                        MyDPCCstruct.DiapazonSplitPeriod = SplitPeiodTypeENUM.None;
                        break;
                }
            }

            // Check box states are copied first and then overridden by the license.
            // Single-currency databases return no cross rate and no equivalents, and
            // multi-currency databases return no second equivalent.
            MyDPCCstruct.ShowZeroResults = checkBoxShowZeroResults.Checked;
            MyDPCCstruct.ShowStockValues = checkBoxShowStockValues.Checked;
            MyDPCCstruct.ShowFinanceValues = checkBoxShowFinanceValues.Checked;
            MyDPCCstruct.IncludeInternalTurns = checkBoxIncludeInternalTurns.Checked;
            MyDPCCstruct.ShowableUnits = checkBoxShowableUnits.Checked;
            MyDPCCstruct.StockAccountBalanceAveraging = checkBoxStockAccountBalanceAveraging.Checked;
            MyDPCCstruct.ShowCrossRate = checkBoxCrossRate.Checked;
            MyDPCCstruct.ShowEquivalent = checkBoxShowEquivalent.Checked;
            MyDPCCstruct.ShowEquivalent2 = checkBoxShowEquivalent2.Checked;
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
            {
                MyDPCCstruct.ShowCrossRate = false;
                MyDPCCstruct.ShowEquivalent = false;
                MyDPCCstruct.ShowEquivalent2 = false;
            }
            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
                MyDPCCstruct.ShowEquivalent2 = false;

            // The chosen cross-rate currency is kept only while the cross-rate box is checked.
            if (!checkBoxCrossRate.Checked) MyDPCCstruct.CrossRateCurrency = "";
            // The ID strings are rebuilt from scratch, and the ForShow texts are cleared and left
            // empty here. A row counts as checked only when its cell text is True, so DBNull cells
            // from the added Check column count as unchecked.
            MyDPCCstruct.CurrenciesIDs = "";
            MyDPCCstruct.CurrenciesForShow = "";
            for (int i = 0; i < AllCurrencyList.Rows.Count; i++)
                if (AllCurrencyList.Rows[i]["Check"].ToString() == "True")
                {
                    // Builds a comma list with a trailing comma that is trimmed below. Example:
                    // rows with IDs 3 and 7 checked give 3,7, with a trailing comma, then 3,7.
                    // Checked consolidate rows add 0 or -1.
                    MyDPCCstruct.CurrenciesIDs = MyDPCCstruct.CurrenciesIDs +
                                                 AllCurrencyList.Rows[i]["OA_CurrenciesID"].ToString() + ",";
                }
            // Trimming only when something was added keeps an empty selection as an empty string
            // instead of calling Substring on an empty string.
            if (MyDPCCstruct.CurrenciesIDs != "")
                MyDPCCstruct.CurrenciesIDs = MyDPCCstruct.CurrenciesIDs.Substring(0,
                    MyDPCCstruct.CurrenciesIDs.Length - 1);

            MyDPCCstruct.CostCentreIDs = "";
            MyDPCCstruct.CostCentreForShow = "";
            // Applies the same serialisation to the rows loaded in the cost centre grid. Rows
            // excluded by the active filter are not loaded, so they cannot be returned.
            for (int i = 0; i < dataTreeGridView4.SourceDataTable.Rows.Count; i++)
            {
                if (dataTreeGridView4.SourceDataTable.Rows[i]["Check"].ToString() == "True")
                {
                    MyDPCCstruct.CostCentreIDs = MyDPCCstruct.CostCentreIDs +
                                                 dataTreeGridView4.SourceDataTable.Rows[i]["OA_CostCentreID"] + ",";
                }
            }
            if (MyDPCCstruct.CostCentreIDs != "")
                MyDPCCstruct.CostCentreIDs = MyDPCCstruct.CostCentreIDs.Substring(0,
                    MyDPCCstruct.CostCentreIDs.Length - 1);

            MyDPCCstruct.CostUnitIDs = "";
            MyDPCCstruct.CostUnitForShow = "";
            for (int i = 0; i < dataTreeGridView5.SourceDataTable.Rows.Count; i++)
                if (dataTreeGridView5.SourceDataTable.Rows[i]["Check"].ToString() == "True")
                {
                    MyDPCCstruct.CostUnitIDs = MyDPCCstruct.CostUnitIDs +
                                               dataTreeGridView5.SourceDataTable.Rows[i]["OA_CostUnitID"] + ",";
                }
            if (MyDPCCstruct.CostUnitIDs != "")
                MyDPCCstruct.CostUnitIDs = MyDPCCstruct.CostUnitIDs.Substring(0, MyDPCCstruct.CostUnitIDs.Length - 1);

            //Budget
            if (MyDPCCstruct.ShowBudgetTab)
            {
                // Budget and purchase plan IDs are rebuilt only when their tabs were requested;
                // otherwise the struct keeps the values it came in with.
                MyDPCCstruct.BudgetIDs = "";
                MyDPCCstruct.BudgetForShow = "";
                for (int i = 0; i < dataTreeGridView7.SourceDataTable.Rows.Count; i++)
                    if (dataTreeGridView7.SourceDataTable.Rows[i]["Check"].ToString() == "True")
                    {
                        MyDPCCstruct.BudgetIDs = MyDPCCstruct.BudgetIDs + dataTreeGridView7.SourceDataTable.Rows[i]["OA_BudgetID"] + ",";
                    }
                if (MyDPCCstruct.BudgetIDs != "")
                    MyDPCCstruct.BudgetIDs = MyDPCCstruct.BudgetIDs.Substring(
                        0, MyDPCCstruct.BudgetIDs.Length - 1
                        );
            }

            //PurchasePlan
            if (MyDPCCstruct.ShowPurchasePlanTab)
            {
                MyDPCCstruct.PurchasePlanIDs = "";
                MyDPCCstruct.PurchasePlanForShow = "";
                for (int i = 0; i < dataTreeGridView8.SourceDataTable.Rows.Count; i++)
                {
                    if (dataTreeGridView8.SourceDataTable.Rows[i]["Check"].ToString() == "True")
                    {
                        MyDPCCstruct.PurchasePlanIDs = MyDPCCstruct.PurchasePlanIDs + dataTreeGridView8.SourceDataTable.Rows[i]["OA_PurchasePlanID"] + ",";
                    }
                }
                if (MyDPCCstruct.PurchasePlanIDs != "")
                    MyDPCCstruct.PurchasePlanIDs = MyDPCCstruct.PurchasePlanIDs.Substring(
                        0, MyDPCCstruct.PurchasePlanIDs.Length - 1
                        );
            }

            // DialogResult is set before Close so that the caller of ShowDialog receives OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        #region FillDPCC

        /// <summary>
        /// Adjusts the form to the struct and the license. It hides mark buttons for single-choice
        /// lists and removes tabs that are not requested or not licensed. It lays out the main tab
        /// in one of three modes (period range, split only, single date) and restores currency
        /// marks and cross-rate state.
        /// </summary>
        private void HideObjects()
        {
            // Mark-all and sub-level buttons are hidden when only one row may be checked.
            toolStripButtonMarkAllCostCentre.Visible = (!MyDPCCstruct.ChooseOneCostCentre);
            toolStripButtonUnMarkAllCostCentre.Visible = (!MyDPCCstruct.ChooseOneCostCentre);
            toolStripButtonMarkSubCostCentre.Visible = (!MyDPCCstruct.ChooseOneCostCentre);
            toolStripButtonUnMarkSubCostCentre.Visible = (!MyDPCCstruct.ChooseOneCostCentre);

            toolStripButtonMarkAllCostUnit.Visible = (!MyDPCCstruct.ChooseOneCostUnit);
            toolStripButtonUnMarkAllCostUnit.Visible = (!MyDPCCstruct.ChooseOneCostUnit);
            toolStripButtonMarkSubCostUnit.Visible = (!MyDPCCstruct.ChooseOneCostUnit);
            toolStripButtonUnMarkSubCostUnit.Visible = (!MyDPCCstruct.ChooseOneCostUnit);

            toolStripButtonMarkAllBudget.Visible = (!MyDPCCstruct.ChooseOneBudget);
            toolStripButtonUnMarkAllBudget.Visible = (!MyDPCCstruct.ChooseOneBudget);

            // Without the main tab none of its controls are configured, and buttonSort_Click then
            // copies the untouched picker values.
            if (!MyDPCCstruct.ShowDiapazonTab) tabControl1.TabPages.Remove(tabPage1);
            else
            {
                // Range mode: the period picker replaces the single date, and its two dates are
                // loaded from the struct.
                if (MyDPCCstruct.ShowDiapazon)
                {
                    dateTimePickerDate.Visible = false;
                    label1.Visible = false;
                    oucPeriodPicker1.ActiveDatabase = ActiveDatabase;
                    oucPeriodPicker1.SetDateFormat(DateTimeFormat);
                    oucPeriodPicker1.dateTimePicker1.Value =
                        MyDORVOTRO_Tools.GetDateTimeValue(MyDPCCstruct.DiapazonStartDate, true);
                    oucPeriodPicker1.dateTimePicker2.Value = MyDORVOTRO_Tools.GetDateTimeValue(MyDPCCstruct.DiapazonEndDate, true);
                    oucPeriodPicker1.toolTip1.SetToolTip(oucPeriodPicker1.button1,
                        MyVELVETRO_Tools.TranslateString("Choose period", LocRM));
                    oucPeriodPicker1.label2.Text = MyVELVETRO_Tools.TranslateString(oucPeriodPicker1.label2.Tag.ToString(),
                        LocRM);
                    if (MyDPCCstruct.ShowDiapazonSplit)
                    {
                        // The Tag keeps the untranslated split name that buttonSort_Click parses,
                        // while the Text and the button caption show its translation. Do not split
                        // stays when the struct holds None.
                        oucPeriodPicker1.SplitCriteria.Tag = "Do not split";
                        oucPeriodPicker1.SplitCriteria.Text = "";
                        if (MyDPCCstruct.DiapazonSplitPeriod != SplitPeiodTypeENUM.None)
                            oucPeriodPicker1.SplitCriteria.Tag = MyDPCCstruct.DiapazonSplitPeriod.ToString();
                        oucPeriodPicker1.SplitCriteria.Text =
                            MyVELVETRO_Tools.TranslateString(oucPeriodPicker1.SplitCriteria.Tag.ToString(), LocRM);
                        oucPeriodPicker1.toolTip1.SetToolTip(oucPeriodPicker1.buttonSplit,
                            MyVELVETRO_Tools.TranslateString("Choose split type of period", LocRM));
                        oucPeriodPicker1.buttonSplit.Text = oucPeriodPicker1.SplitCriteria.Text;
                    }
                    oucPeriodPicker1.SplitCriteria.Visible = MyDPCCstruct.ShowDiapazonSplit;
                    oucPeriodPicker1.buttonSplit.Visible = MyDPCCstruct.ShowDiapazonSplit;
                }
                else
                {
                    // Split-only mode: every date part of the picker is hidden and the split
                    // button moves to the picker's top-left corner, so only the split choice
                    // remains.
                    if (MyDPCCstruct.ShowDiapazonSplit)
                    {
                        dateTimePickerDate.Visible = false;
                        oucPeriodPicker1.dateTimePicker1.Visible = false;
                        oucPeriodPicker1.dateTimePicker2.Visible = false;
                        label1.Visible = false;
                        oucPeriodPicker1.label2.Text = "";
                        oucPeriodPicker1.label1.Text = "";
                        oucPeriodPicker1.label2.Visible = false;
                        oucPeriodPicker1.label1.Visible = false;
                        oucPeriodPicker1.button1.Visible = false;
                        oucPeriodPicker1.buttonSplit.Location = new System.Drawing.Point(0, 0);

                        oucPeriodPicker1.SplitCriteria.Tag = "Do not split";
                        oucPeriodPicker1.SplitCriteria.Text = "";
                        if (MyDPCCstruct.DiapazonSplitPeriod != SplitPeiodTypeENUM.None)
                            oucPeriodPicker1.SplitCriteria.Tag = MyDPCCstruct.DiapazonSplitPeriod.ToString();
                        oucPeriodPicker1.SplitCriteria.Text =
                            MyVELVETRO_Tools.TranslateString(oucPeriodPicker1.SplitCriteria.Tag.ToString(), LocRM);
                        oucPeriodPicker1.toolTip1.SetToolTip(oucPeriodPicker1.buttonSplit,
                            MyVELVETRO_Tools.TranslateString("Choose split type of period", LocRM));
                        oucPeriodPicker1.buttonSplit.Text = oucPeriodPicker1.SplitCriteria.Text;
                    }
                    else
                    {
                        // Single-date mode: the date picker is shown only when ShowDate is set,
                        // and it takes the struct's Date in the caller's format.
                        label1.Text = MyVELVETRO_Tools.TranslateString(label1.Tag.ToString(), LocRM);
                        oucPeriodPicker1.ActiveDatabase = ActiveDatabase;
                        dateTimePickerDate.Visible = MyDPCCstruct.ShowDate;
                        dateTimePickerDate.Value = MyDORVOTRO_Tools.GetDateTimeValue(MyDPCCstruct.Date, true);
                        oucPeriodPicker1.Visible = false;
                        dateTimePickerDate.Format = DateTimePickerFormat.Custom;
                        dateTimePickerDate.CustomFormat = DateTimeFormat;
                    }
                }

                //OpportunitiesAccounting
                checkBoxShowZeroResults.Visible = MyDPCCstruct.ShowZeroResultsCheckBox;
                checkBoxShowStockValues.Visible = MyDPCCstruct.ShowStockValuesCheckBox;
                checkBoxShowFinanceValues.Visible = MyDPCCstruct.ShowFinanceValuesCheckBox;
                checkBoxIncludeInternalTurns.Visible = MyDPCCstruct.ShowIncludeInternalTurnsCheckBox;
                checkBoxShowableUnits.Visible = MyDPCCstruct.ShowShowableUnitsCheckBox;
                checkBoxStockAccountBalanceAveraging.Visible = MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox;
                // Equivalent check boxes follow the license: both are shown for dual register
                // currency, and only the first for multi currency.
                if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
                {
                    checkBoxShowEquivalent.Visible = MyDPCCstruct.ShowEquivalentCheckBox;
                    checkBoxShowEquivalent2.Visible = MyDPCCstruct.ShowEquivalentCheckBox2;
                }
                if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
                {
                    checkBoxShowEquivalent.Visible = MyDPCCstruct.ShowEquivalentCheckBox;
                    checkBoxShowEquivalent2.Visible = false;
                }
                else
                {
                    checkBoxShowEquivalent.Checked = false;
                    checkBoxShowEquivalent2.Checked = false;
                }

                // Checked states are loaded from the struct regardless of license, and
                // buttonSort_Click applies the license limits when reading them back. Setting
                // Checked fires the CheckedChanged handlers, so the indicator icons of options
                // that are on appear at once.
                checkBoxShowEquivalent.Checked = MyDPCCstruct.ShowEquivalent;
                checkBoxShowEquivalent2.Checked = MyDPCCstruct.ShowEquivalent2;
                checkBoxShowZeroResults.Checked = MyDPCCstruct.ShowZeroResults;
                checkBoxShowStockValues.Checked = MyDPCCstruct.ShowStockValues;
                checkBoxShowFinanceValues.Checked = MyDPCCstruct.ShowFinanceValues;
                checkBoxIncludeInternalTurns.Checked = MyDPCCstruct.IncludeInternalTurns;
                checkBoxShowableUnits.Checked = MyDPCCstruct.ShowableUnits;
                checkBoxStockAccountBalanceAveraging.Checked = MyDPCCstruct.StockAccountBalanceAveraging;
            }
            //Currency
            toolStripButtonMarkAllCurrencies.Visible = false;
            toolStripButtonUnMarkAllCurrencies.Visible = false;
            // The currency tab is dropped when it is not requested or when the database has a
            // single currency. Its mark buttons come back only when more than one currency may be
            // chosen.
            if (!MyDPCCstruct.ShowCurrencyTab)
            {
                tabControl1.TabPages.Remove(tabPage2);
            }
            else
            {
                if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
                {
                    tabControl1.TabPages.Remove(tabPage2);
                }
                else
                {
                    if (!MyDPCCstruct.ChooseOneCurrency)
                    {
                        toolStripButtonMarkAllCurrencies.Visible = true;
                        toolStripButtonUnMarkAllCurrencies.Visible = true;
                    }
                    // Restores marks from the comma list. An ID with no matching row, such as a
                    // consolidate ID when no consolidate rows were added, is skipped by the RowNo
                    // check.
                    if (MyDPCCstruct.CurrenciesIDs != null)
                    {
                        string[] TempArray = MyDPCCstruct.CurrenciesIDs.Split(',');
                        for (int i = 0; i < TempArray.Length; i++)
                        {
                            int RowNo = MyDORVOTRO_Tools.FindInDataTable(AllCurrencyList, "OA_CurrenciesID", TempArray[i], 0,
                                false);
                            if (RowNo >= 0) AllCurrencyList.Rows[RowNo]["Check"] = true;
                        }
                    }
                    // Cross-rate state is restored after the marks, because HideCrossRate decides
                    // visibility from which rows are checked.
                    if (MyDPCCstruct.ShowCrossRate)
                    {
                        checkBoxCrossRate.Checked = MyDPCCstruct.ShowCrossRate;
                        if (MyDPCCstruct.CrossRateCurrency != null)
                            comboBoxCrossRate.Text = MyDPCCstruct.CrossRateCurrency;

                        HideCrossRate();
                        SetCrossRateCurrency();
                    }
                }
            }
            //Cost Centre
            if (!MyDPCCstruct.ShowCostCentreTab)
            {
                tabControl1.TabPages.Remove(tabPage5);
            }
            //Cost Unit
            if (!MyDPCCstruct.ShowCostUnitTab)
            {
                tabControl1.TabPages.Remove(tabPage6);
            }
            else
            {
                // Cost units need managerial or budget accounting; when both license values are
                // zero, the tab is removed.
                if ((ActiveDatabase.LicenseManagerialAccounting == 0) &&
                    (ActiveDatabase.LicenseBudgetAccounting == 0))
                {
                    tabControl1.TabPages.Remove(tabPage6);
                }
            }

            //Budget
            if (!MyDPCCstruct.ShowBudgetTab)
            {
                tabControl1.TabPages.Remove(tabPage7);
            }
            else
            {
                // Budget and purchase plan tabs both depend on the budget accounting license.
                if (ActiveDatabase.LicenseBudgetAccounting == 0)
                {
                    tabControl1.TabPages.Remove(tabPage7);
                }
            }
            //PurchasePlan
            if (!MyDPCCstruct.ShowPurchasePlanTab)
            {
                tabControl1.TabPages.Remove(tabPage8);
            }
            else
            {
                if (ActiveDatabase.LicenseBudgetAccounting == 0)
                {
                    tabControl1.TabPages.Remove(tabPage8);
                }
            }
        }

        /// <summary>
        /// Runs after each load and each filter refresh. Marks come from the ID list in
        /// MyDPCCstruct, which only buttonSort_Click rewrites, so a refresh restores the marks the
        /// form opened with.
        /// </summary>
        private void SetChecksToCostCentre()
        {
            if (!MyDPCCstruct.ShowCostCentreTab) tabControl1.TabPages.Remove(tabPage5);
            else
            {
                if (MyDPCCstruct.CostCentreIDs != null)
                {
                    // Example: 5,12 marks the rows whose OA_CostCentreID is 5 and 12; an ID with
                    // no row is passed over.
                    string[] TempArray = MyDPCCstruct.CostCentreIDs.Split(',');
                    for (int i = 0; i < TempArray.Length; i++)
                    {
                        int RowNo = MyDORVOTRO_Tools.FindInDataTable(AllCostCentreList, "OA_CostCentreID", TempArray[i], 0,
                            false);
                        if (RowNo >= 0) AllCostCentreList.Rows[RowNo]["Check"] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same as SetChecksToCostCentre for cost units, matched on OA_CostUnitID.
        /// </summary>
        private void SetChecksToCostUnit()
        {
            if (!MyDPCCstruct.ShowCostUnitTab) tabControl1.TabPages.Remove(tabPage6);
            else
            {
                if (MyDPCCstruct.CostUnitIDs != null)
                {
                    string[] TempArray = MyDPCCstruct.CostUnitIDs.Split(',');
                    for (int i = 0; i < TempArray.Length; i++)
                    {
                        int RowNo = MyDORVOTRO_Tools.FindInDataTable(AllCostUnitList, "OA_CostUnitID", TempArray[i], 0,
                            false);
                        if (RowNo >= 0) AllCostUnitList.Rows[RowNo]["Check"] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same restore for budgets, matched on OA_BudgetID.
        /// </summary>
        private void SetChecksToBudget()
        {
            if (!MyDPCCstruct.ShowBudgetTab) tabControl1.TabPages.Remove(tabPage7);
            else
            {
                if (MyDPCCstruct.BudgetIDs != null)
                {
                    string[] TempArray = MyDPCCstruct.BudgetIDs.Split(',');
                    for (int i = 0; i < TempArray.Length; i++)
                    {
                        int RowNo = MyDORVOTRO_Tools.FindInDataTable(AllBudgetList, "OA_BudgetID", TempArray[i], 0,
                            false);
                        if (RowNo >= 0) AllBudgetList.Rows[RowNo]["Check"] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same restore for purchase plans, matched on OA_PurchasePlanID.
        /// </summary>
        private void SetChecksToPurchasePlan()
        {
            if (!MyDPCCstruct.ShowPurchasePlanTab)
                tabControl1.TabPages.Remove(tabPage8);
            else
            {
                if (MyDPCCstruct.PurchasePlanIDs != null)
                {
                    string[] TempArray = MyDPCCstruct.PurchasePlanIDs.Split(',');
                    for (int i = 0; i < TempArray.Length; i++)
                    {
                        int RowNo = MyDORVOTRO_Tools.FindInDataTable(AllPurchasePlanList, "OA_PurchasePlanID", TempArray[i],
                            0,
                            false);
                        if (RowNo >= 0)
                            AllPurchasePlanList.Rows[RowNo]["Check"] = true;
                    }
                }
            }
        }

        #endregion

        #region Currency

        /// <summary>
        /// Builds AllCurrencyList according to the license. Dual register currency gets two
        /// consolidate rows (IDs 0 and -1) before the currencies, multi currency gets one
        /// consolidate row (ID 0), and any other license lists only the register currency. The
        /// cross-rate combo is filled with the same currency codes, and then the grid is bound.
        /// </summary>
        private void FillCurrency()
        {
            // Column order here matches the value order of every Rows.Add call below and in
            // AddCurrencyRow.
            AllCurrencyList.Columns.Add("Check", typeof (bool));
            AllCurrencyList.Columns.Add("Currency", typeof (string));
            AllCurrencyList.Columns.Add("Name", typeof (string));
            AllCurrencyList.Columns.Add("OA_CurrenciesID", typeof (int));
            AllCurrencyList.Columns.Add("Image", typeof (Image));

            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
            {
                if (MyDPCCstruct.ShowConsolidateCurrencies)
                {
                    // Consolidate rows have no currency code and the fixed IDs 0 and -1, which
                    // HideCrossRate uses to recognise them.
                    AllCurrencyList.Rows.Add(false, "",
                        MyVELVETRO_Tools.TranslateString("Consolidate", LocRM) + " " + MyParameters.RegisterCurrency, 0);
                    AllCurrencyList.Rows.Add(false, "",
                        MyVELVETRO_Tools.TranslateString("Consolidate", LocRM) + " " + MyParameters.RegisterCurrency2,
                        -1);
                }

                comboBoxCrossRate.Items.Clear();

                for (int i = 0; i < CurrencyList.Rows.Count; i++)
                {
                    AddCurrencyRow(CurrencyList.Rows[i]);
                }
            }
            else if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
            {
                if (MyDPCCstruct.ShowConsolidateCurrencies)
                {
                    AllCurrencyList.Rows.Add(false, "",
                        MyVELVETRO_Tools.TranslateString("Consolidate", LocRM) + " " + MyParameters.RegisterCurrency, 0);
                }

                comboBoxCrossRate.Items.Clear();

                for (int i = 0; i < CurrencyList.Rows.Count; i++)
                {
                    AddCurrencyRow(CurrencyList.Rows[i]);
                }
                checkBoxShowEquivalent2.Visible = false;
                checkBoxShowEquivalent2.Checked = false;
            }
            else
            {
                comboBoxCrossRate.Items.Clear();
                for (int i = 0; i < CurrencyList.Rows.Count; i++)
                {
                    // Only the database's register currency is listed; the loop stops at the first
                    // match.
                    if (int.Parse(CurrencyList.Rows[i]["OA_CurrenciesID"].ToString()) == ActiveDatabase.RegisterCurrenciesID)
                    {
                        AddCurrencyRow(CurrencyList.Rows[i]);
                        break;
                    }
                }
                checkBoxShowEquivalent.Visible = false;
                checkBoxShowEquivalent.Checked = false;
                checkBoxShowEquivalent2.Visible = false;
                checkBoxShowEquivalent2.Checked = false;
            }


            // One description row for each shown column: Check gets the CheckBox edit type,
            // Currency a text box and Image the ImagePicker type.
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref AllCurrencyListFields);
            AllCurrencyListFields.Rows.Add("Check", "Check", "Check", "", "", "", true, false, false, false, false,
                ColumnEditTypeENUM.CheckBox);
            AllCurrencyListFields.Rows.Add("Currency", "Currency", "Currency", "", "", "", false, false, true, false,
                false,
                ColumnEditTypeENUM.TextBox);
            AllCurrencyListFields.Rows.Add("Name", "Name", "Name", "", "", "", false, false, false, false, false, 0);
            AllCurrencyListFields.Rows.Add("Image", "Image", "Image", "", "", "", false, false, false, false, false,
                ColumnEditTypeENUM.ImagePicker);
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableQuickSearch = true;
            // The default style hides headers and the ID and Image columns. The three visible
            // widths come from ListWidth, so a saved width list changes them.
            dataTreeGridView1.DefaultGriStyle =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><ColumnHeader HeadersVisible=\"False\" Alignment=\"MiddleLeft\" Height=\"39\" BorderStyle=\"Raised\"/><RowHeader Visible=\"False\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" /></GridStyle><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"None\" /><Column Name=\"Check\" Visible=\"True\" DisplayIndex=\"0\" Width=\"" +
                ListWidth[0] +
                "\"></Column><Column Name=\"Currency\" Visible=\"True\" DisplayIndex=\"1\" Width=\"" + ListWidth[1] +
                "\"></Column><Column Name=\"Name\" Visible=\"True\" DisplayIndex=\"2\" Width=\"" + ListWidth[2] +
                "\"></Column><Column Name=\"OA_CurrenciesID\" Visible=\"False\" DisplayIndex=\"3\" Width=\"216\"></Column><Column Name=\"Image\" Visible=\"False\" DisplayIndex=\"4\" Width=\"216\"></Column></ColumnStyle></Style>";
            dataTreeGridView1.SetDataSourse(AllCurrencyList, AllCurrencyListFields,
                MyDORVOTRO_Interface);
            // RowPrePaint bolds the consolidate rows, and CellClick toggles marks from the Check
            // column.
            dataTreeGridView1.treeGridView1.RowPrePaint += dataTreeGridView1_RowPrePaint;
            dataTreeGridView1.treeGridView1.CellClick += dataTreeGridView1_MouseClick;
        }

        /// <summary>
        /// Appends one currency and decodes its stored image when there is one; a row without an
        /// image leaves the Image cell empty. The typed column converts the OA_CurrenciesID text to
        /// int. The code is also added to the cross-rate combo, so the combo lists the same
        /// currencies as the grid.
        /// </summary>
        private void AddCurrencyRow(DataRow CurrencyRow)
        {
            if (!Equals(CurrencyRow["Image"], DBNull.Value))
                AllCurrencyList.Rows.Add(false,
                    CurrencyRow["Currency"].ToString(),
                    CurrencyRow["Name"].ToString(),
                    CurrencyRow["OA_CurrenciesID"].ToString(),
                    MyDORVOTRO_Tools.byteArrayToImage((byte[]) CurrencyRow["Image"]));
            else
                AllCurrencyList.Rows.Add(false,
                    CurrencyRow["Currency"].ToString(),
                    CurrencyRow["Name"].ToString(),
                    CurrencyRow["OA_CurrenciesID"].ToString());
            comboBoxCrossRate.Items.Add(CurrencyRow["Currency"].ToString());
        }

        #endregion

        #region CostCentre

        /// <summary>
        /// Loads cost centres with the filter saved for this database, adds the Check column and
        /// restores marks. It then builds a default grid style and binds dataTreeGridView4 with
        /// find, quick search and filter enabled.
        /// </summary>
        private void FillCostCentre()
        {
            CostCentreStyleName = Name + "/CostCentre";
            FilterXMLCostCentre = MyVELVETRO_Tools.GetSetting("CurrentFilter", CostCentreStyleName + "/" + ActiveDatabase.DatabaseName,
                             "", MyDORVOTRO_Interface);
            // The saved filter is XML, the loaders take the WHERE text derived from it, and both
            // are kept.
            FilterCostCentre = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXMLCostCentre);

            string SortString1 = "[Level],[SequenceNumber]";
            // A failed load shows the error and continues, so the grid is still set up around
            // whatever the table holds.
            if (!MyCostCentre.ListFillData(ActiveDatabase, ref AllCostCentreList, 0, FilterCostCentre, SortString1, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }
            // The Check column is added after loading, so every row starts with DBNull, which the
            // form treats as unchecked.
            AllCostCentreList.Columns.Add("Check", typeof (bool));
            SetChecksToCostCentre();
            // Default layout: five named columns are visible, then every other column of the table
            // is added hidden, with DisplayIndex counting up from 5 in table order.
            dataTreeGridView4.DefaultGriStyle =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><ColumnHeader HeadersVisible=\"True\" Alignment=\"MiddleLeft\" Height=\"39\" BorderStyle=\"Raised\"/><RowHeader Visible=\"false\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" /><TreeColumnName TreeColumnName=\"Name\" /></GridStyle><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"None\" /><Column Name=\"Check\" Visible=\"True\" DisplayIndex=\"0\" Width=\"50\"></Column><Column Name=\"Name\" Visible=\"True\" DisplayIndex=\"1\" Width=\"250\"></Column><Column Name=\"Cost centre group\" Visible=\"True\" DisplayIndex=\"2\" Width=\"250\"></Column><Column Name=\"Comment\" Visible=\"True\" DisplayIndex=\"3\" Width=\"250\"></Column><Column Name=\"Address\" Visible=\"True\" DisplayIndex=\"4\" Width=\"250\"></Column>";
            int i = 5;
            foreach (DataColumn MyColumn in AllCostCentreList.Columns)
            {
                if ((MyColumn.ColumnName != "Check") && (MyColumn.ColumnName != "Name") &&
                    (MyColumn.ColumnName != "Cost centre group") && (MyColumn.ColumnName != "Comment") &&
                    (MyColumn.ColumnName != "Address"))
                    dataTreeGridView4.DefaultGriStyle = dataTreeGridView4.DefaultGriStyle + "<Column Name=\"" +
                                                        MyColumn.ColumnName + "\" Visible=\"false\" DisplayIndex=\"" +
                                                        i.ToString() +
                                                        "\" Width=\"50\"></Column>" + (i++);
            }
            // Closes the style document opened by the fixed prefix above.
            dataTreeGridView4.DefaultGriStyle = dataTreeGridView4.DefaultGriStyle + "</ColumnStyle></Style>";
            string SortString = "[Level],[SequenceNumber]";
            dataTreeGridView4.EnableFined = true;
            dataTreeGridView4.EnableQuickSearch = true;
            dataTreeGridView4.EnableFilter = true;
            // Tells the grid which ID column to use and which button in toolStripToolsCostCentre
            // is its filter button.
            dataTreeGridView4.AutoIncrementFieldName = "OA_CostCentreID";
            dataTreeGridView4.ToolStripButtonFilterName = "toolStripButtonFilter";
            // Passes the filter XML and the sort order so the grid's filter form starts from the
            // saved state. A new filter comes back through dataTreeGridView4_AfterConstructFilter.
            dataTreeGridView4.SetDataSourse(AllCostCentreList, ActiveDatabase, null, MyCostCentre.ViewName,
                CostCentreStyleName, MyDORVOTRO_Interface
                , FilterXMLCostCentre, SortString, toolStripToolsCostCentre, null, null, "");

            dataTreeGridView4.treeGridView1.CellClick += dataTreeGridView4_MouseClick;
        }

        #endregion

        #region CostUnit

        /// <summary>
        /// Same pattern as FillCostCentre for cost units, with no sort order, and hidden columns
        /// numbered from 3.
        /// </summary>
        private void FillCostUnit()
        {
            CostUnitStyleName = Name + "/CostUnit";
            FilterXMLCostUnit = MyVELVETRO_Tools.GetSetting("CurrentFilter", CostUnitStyleName + "/" + ActiveDatabase.DatabaseName,
                             "", MyDORVOTRO_Interface);
            FilterCostUnit = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXMLCostUnit);

            if (!MyCostUnit.ListFillData(ActiveDatabase, ref AllCostUnitList, 0, FilterCostUnit, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }
            AllCostUnitList.Columns.Add("Check", typeof (bool));
            SetChecksToCostUnit();
            dataTreeGridView5.DefaultGriStyle =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><ColumnHeader HeadersVisible=\"True\" Alignment=\"MiddleLeft\" Height=\"39\" BorderStyle=\"Raised\"/><RowHeader Visible=\"false\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" /><TreeColumnName TreeColumnName=\"Name\" /></GridStyle><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"None\" /><Column Name=\"Check\" Visible=\"True\" DisplayIndex=\"0\" Width=\"50\"></Column><Column Name=\"Name\" Visible=\"True\" DisplayIndex=\"1\" Width=\"250\"></Column><Column Name=\"Comment\" Visible=\"True\" DisplayIndex=\"2\" Width=\"250\"></Column>";
            int i = 3;
            foreach (DataColumn MyColumn in AllCostUnitList.Columns)
            {
                if ((MyColumn.ColumnName != "Check") && (MyColumn.ColumnName != "Name") &&
                    (MyColumn.ColumnName != "Comment"))
                    dataTreeGridView5.DefaultGriStyle = dataTreeGridView5.DefaultGriStyle + "<Column Name=\"" +
                                                        MyColumn.ColumnName + "\" Visible=\"false\" DisplayIndex=\"" +
                                                        i.ToString() +
                                                        "\" Width=\"50\"></Column>" + (i++);
            }
            dataTreeGridView5.DefaultGriStyle = dataTreeGridView5.DefaultGriStyle + "</ColumnStyle></Style>";
            string SortString = "";
            dataTreeGridView5.EnableFined = true;
            dataTreeGridView5.EnableQuickSearch = true;
            dataTreeGridView5.EnableFilter = true;
            dataTreeGridView5.AutoIncrementFieldName = "OA_CostUnitID";
            dataTreeGridView5.ToolStripButtonFilterName = "toolStripButtonFilterCostUnit";
            dataTreeGridView5.SetDataSourse(AllCostUnitList, ActiveDatabase, null, MyCostUnit.ViewName,
                CostUnitStyleName, MyDORVOTRO_Interface
                , FilterXMLCostUnit, SortString, toolStripToolsCostUnit, null, null, "");

            dataTreeGridView5.treeGridView1.CellClick += dataTreeGridView5_MouseClick;
        }

        #endregion

        #region Budget

        /// <summary>
        /// Same pattern for budgets, with a date format on the period columns. It also fills
        /// SplitPeiodType with the names of split codes 0 to 7.
        /// </summary>
        private void FillBudget()
        {
            // Casting a code to the enum and calling ToString gives its member name, or the number
            // as text for a code with no named member.
            for (int j = 0; j < 8; j++)
                SplitPeiodType[j] = ((SplitPeiodTypeENUM) j).ToString();

            BudgetStyleName = Name + "/Budget";
            FilterXMLBudget = MyVELVETRO_Tools.GetSetting("CurrentFilter", BudgetStyleName + "/" + ActiveDatabase.DatabaseName,
                             "", MyDORVOTRO_Interface);
            FilterBudget = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXMLBudget);

            if (!MyBudget.ListFillData(ActiveDatabase, ref AllBudgetList, 0, FilterBudget, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }
            AllBudgetList.Columns.Add("Check", typeof (bool));
            SetChecksToBudget();
            dataTreeGridView7.DefaultGriStyle =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><ColumnHeader HeadersVisible=\"True\" Alignment=\"MiddleLeft\" Height=\"39\" BorderStyle=\"Raised\"/><RowHeader Visible=\"false\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" /></GridStyle><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"None\" /><Column Name=\"Check\" Visible=\"True\" DisplayIndex=\"0\" Width=\"50\"></Column><Column Name=\"Name\" Visible=\"True\" DisplayIndex=\"1\" Width=\"250\"></Column><Column Name=\"Period start date\" Visible=\"True\" DisplayIndex=\"2\" Width=\"90\"><Grid Alignment=\"MiddleLeft\" WrapMode=\"NotSet\" Format=\"dd.MM.yyyy\" StatisticFunction=\"\" NullValue=\"\" /></Column><Column Name=\"Period end date\" Visible=\"True\" DisplayIndex=\"3\" Width=\"90\"><Grid Alignment=\"MiddleLeft\" WrapMode=\"NotSet\" Format=\"dd.MM.yyyy\" StatisticFunction=\"\" NullValue=\"\" /></Column><Column Name=\"Split criteria\" Visible=\"True\" DisplayIndex=\"4\" Width=\"90\"></Column><Column Name=\"Comment\" Visible=\"True\" DisplayIndex=\"5\" Width=\"250\"></Column>";
            // Six named columns come first, so hidden extra columns are numbered from 6.
            int i = 6;
            foreach (DataColumn MyColumn in AllBudgetList.Columns)
            {
                if ((MyColumn.ColumnName != "Check") && (MyColumn.ColumnName != "Name") &&
                    (MyColumn.ColumnName != "Period start date") && (MyColumn.ColumnName != "Period end date") &&
                    (MyColumn.ColumnName != "Split criteria") && (MyColumn.ColumnName != "Comment"))
                    dataTreeGridView7.DefaultGriStyle = dataTreeGridView7.DefaultGriStyle + "<Column Name=\"" +
                                                        MyColumn.ColumnName + "\" Visible=\"false\" DisplayIndex=\"" +
                                                        i.ToString() +
                                                        "\" Width=\"50\"></Column>" + (i++);
            }
            dataTreeGridView7.DefaultGriStyle = dataTreeGridView7.DefaultGriStyle + "</ColumnStyle></Style>";
            string SortString = "";
            dataTreeGridView7.EnableFined = true;
            dataTreeGridView7.EnableQuickSearch = true;
            dataTreeGridView7.EnableFilter = true;
            dataTreeGridView7.AutoIncrementFieldName = "OA_BudgetID";
            dataTreeGridView7.ToolStripButtonFilterName = "toolStripButtonFilterBudget";
            dataTreeGridView7.SetDataSourse(AllBudgetList, ActiveDatabase, null, MyBudget.ViewName, BudgetStyleName,
                MyDORVOTRO_Interface
                , FilterXMLBudget, SortString, toolStripToolsBudget, null, null, "");

            dataTreeGridView7.treeGridView1.CellClick += dataTreeGridView7_MouseClick;
        }

        #endregion

        #region PurchasePlan

        /// <summary>
        /// Same pattern for purchase plans. The style name, doubled word included, is part of the
        /// settings key, so changing it would stop saved filters and grid styles from being found.
        /// </summary>
        private void FillPurchasePlan()
        {
            PurchasePlanStyleName = Name + "/PurchasePlanPurchasePlan";
            FilterXMLPurchasePlan = MyVELVETRO_Tools.GetSetting("CurrentFilter",
                PurchasePlanStyleName + "/" + ActiveDatabase.DatabaseName, "", MyDORVOTRO_Interface);
            FilterPurchasePlan = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXMLPurchasePlan);

            if (!MyPurchasePlan.ListFillData(ActiveDatabase, ref AllPurchasePlanList, 0, FilterPurchasePlan, "", 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
            }
            AllPurchasePlanList.Columns.Add("Check", typeof (bool));
            SetChecksToPurchasePlan();
            dataTreeGridView8.DefaultGriStyle =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><Style><GridStyle><ColumnHeader HeadersVisible=\"True\" Alignment=\"MiddleLeft\" Height=\"39\" BorderStyle=\"Raised\"/><RowHeader Visible=\"false\" ShowRowHeadeNumber=\"False\" Width=\"41\" BorderStyle=\"Raised\" /></GridStyle><ColumnStyle><AutoSizeColumnsMode AutoSizeColumnsMode=\"None\" /><Column Name=\"Check\" Visible=\"True\" DisplayIndex=\"0\" Width=\"50\"></Column><Column Name=\"Name\" Visible=\"True\" DisplayIndex=\"1\" Width=\"250\"></Column><Column Name=\"Comment\" Visible=\"True\" DisplayIndex=\"2\" Width=\"250\"></Column>";
            int i = 3;
            foreach (DataColumn MyColumn in AllPurchasePlanList.Columns)
            {
                if ((MyColumn.ColumnName != "Check") && (MyColumn.ColumnName != "Name") &&
                    (MyColumn.ColumnName != "Comment"))
                    dataTreeGridView8.DefaultGriStyle = dataTreeGridView8.DefaultGriStyle + "<Column Name=\"" +
                                                        MyColumn.ColumnName + "\" Visible=\"false\" DisplayIndex=\"" +
                                                        i.ToString() +
                                                        "\" Width=\"50\"></Column>" + (i++);
            }
            dataTreeGridView8.DefaultGriStyle = dataTreeGridView8.DefaultGriStyle + "</ColumnStyle></Style>";
            string SortString = "";
            dataTreeGridView8.EnableFined = true;
            dataTreeGridView8.EnableQuickSearch = true;
            dataTreeGridView8.EnableFilter = true;
            dataTreeGridView8.AutoIncrementFieldName = "OA_PurchasePlanID";
            dataTreeGridView8.ToolStripButtonFilterName = "toolStripButtonFilterPurchasePlan";
            dataTreeGridView8.SetDataSourse(AllPurchasePlanList, ActiveDatabase, null, MyPurchasePlan.ViewName,
                PurchasePlanStyleName, MyDORVOTRO_Interface
                , FilterXMLPurchasePlan, SortString, toolStripToolsPurchasePlan, null, null, "");

            dataTreeGridView8.treeGridView1.CellClick += dataTreeGridView8_MouseClick;
        }

        #endregion

        #region DPCC

        #region Currency

        /// <summary>
        /// Supplies the currency icon for each Currency cell by mapping the grid row back to
        /// CurrencyList past any consolidate rows at the top. Any exception, such as an
        /// out-of-range row, is swallowed and the cell is left as it was.
        /// </summary>
        private void dataTreeGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                if (dataTreeGridView1.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Currency")
                {
                    if (MyDPCCstruct.ShowConsolidateCurrencies &&
                        ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
                    {
                        // With dual register currency the first two rows are the consolidate rows
                        // and get the consolidate flag image.
                        if (e.RowIndex == 0)
                            ((TextBoxAndImageCell) dataTreeGridView1.treeGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex])
                                .Image = pictureBoxConsolidate.Image;
                        if (e.RowIndex == 1)
                            ((TextBoxAndImageCell) dataTreeGridView1.treeGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex])
                                .Image = pictureBoxConsolidate.Image;
                        // With two consolidate rows above, grid row n maps to CurrencyList row
                        // n-2. Example: grid row 3 takes the image of CurrencyList row 1.
                        if ((e.RowIndex > 1) &&
                            (!Equals(CurrencyList.Rows[e.RowIndex - 2]["Image"], DBNull.Value)))
                            ((TextBoxAndImageCell) dataTreeGridView1.treeGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex])
                                .Image =
                                MyDORVOTRO_Tools.byteArrayToImage((byte[]) CurrencyList.Rows[e.RowIndex - 2]["Image"]);
                    }
                    else if (MyDPCCstruct.ShowConsolidateCurrencies &&
                        ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
                    {
                        if (e.RowIndex == 0)
                            ((TextBoxAndImageCell) dataTreeGridView1.treeGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex])
                                .Image = pictureBoxConsolidate.Image;
                        // With one consolidate row, grid row n maps to CurrencyList row n-1.
                        if ((e.RowIndex >= 1) &&
                            (!Equals(CurrencyList.Rows[e.RowIndex - 1]["Image"], DBNull.Value)))
                            ((TextBoxAndImageCell) dataTreeGridView1.treeGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex])
                                .Image =
                                MyDORVOTRO_Tools.byteArrayToImage((byte[]) CurrencyList.Rows[e.RowIndex - 1]["Image"]);
                    }
                    else
                    {
                        // Without consolidate rows, grid rows and CurrencyList rows line up one to
                        // one.
                        if (!Equals(CurrencyList.Rows[e.RowIndex]["Image"], DBNull.Value))
                            ((TextBoxAndImageCell) dataTreeGridView1.treeGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex])
                                .Image =
                                MyDORVOTRO_Tools.byteArrayToImage((byte[]) CurrencyList.Rows[e.RowIndex]["Image"]);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Cancels the grid's own edit so that marking goes through SetCurrency, which also applies
        /// the single-choice rule and cross-rate visibility.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            SetCurrency(e.RowIndex);
        }

        /// <summary>
        /// Toggles one row, or with ChooseOneCurrency checks that row and unchecks every other one.
        /// It then recalculates cross-rate and equivalent visibility and repaints the grid, since
        /// the table was changed directly.
        /// </summary>
        private void SetCurrency(int RowIndex)
        {
            if (!MyDPCCstruct.ChooseOneCurrency)
            {
                if (AllCurrencyList.Rows[RowIndex]["Check"].ToString() == "True")
                    AllCurrencyList.Rows[RowIndex]["Check"] = false;
                else AllCurrencyList.Rows[RowIndex]["Check"] = true;
            }
            else
            {
                for (int j = 0; j < AllCurrencyList.Rows.Count; j++)
                {
                    if (j == RowIndex)
                        AllCurrencyList.Rows[j]["Check"] = true;
                    else AllCurrencyList.Rows[j]["Check"] = false;
                }
            }
            HideCrossRate();
            dataTreeGridView1.Refresh();
        }

        private void dataTreeGridView1_MouseClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 0 is the Check column in the currency grid's style. The row is taken from the
            // grid's current row, not from the event.
            if (e.ColumnIndex == 0)
            {
                SetCurrency(dataTreeGridView1.CurrentRowIndex);
            }
        }

        /// <summary>
        /// Bold type marks the consolidate rows FillCurrency adds: rows 0 and 1 for dual register
        /// currency, row 0 for multi currency.
        /// </summary>
        private void dataTreeGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            if (MyDPCCstruct.ShowConsolidateCurrencies)
            {
                if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
                {
                    if (e.RowIndex <= 1)
                        dataTreeGridView1.treeGridView1.Rows[e.RowIndex].DefaultCellStyle.Font =
                            new Font(dataTreeGridView1.Font, FontStyle.Bold);
                }
                else if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
                {
                    if (e.RowIndex < 1)
                        dataTreeGridView1.treeGridView1.Rows[e.RowIndex].DefaultCellStyle.Font =
                            new Font(dataTreeGridView1.Font, FontStyle.Bold);
                }
            }
        }


        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region DPCC

        #region CostCentre

        /// <summary>
        /// Reacts only to clicks in the Check column, found by name.
        /// </summary>
        private void dataTreeGridView4_MouseClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataTreeGridView4.treeGridView1.Columns[e.ColumnIndex].Name == "Check")
            {
                SetCostCentre(dataTreeGridView4.CurrentRowIndex);
            }
        }

        #endregion

        #region CostUnit

        private void dataTreeGridView5_MouseClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataTreeGridView5.treeGridView1.Columns[e.ColumnIndex].Name == "Check")
            {
                SetCostUnit(dataTreeGridView5.CurrentRowIndex);
            }
        }

        #endregion

        #region Budget

        private void dataTreeGridView7_MouseClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataTreeGridView7.treeGridView1.Columns[e.ColumnIndex].Name == "Check")
            {
                SetBudget(dataTreeGridView7.CurrentRowIndex);
            }
        }

        #endregion

        #region Main

        /// <summary>
        /// Each option check box shows its indicator icon while it is checked; the other option
        /// handlers below work the same way.
        /// </summary>
        private void checkBoxShowResults_CheckedChanged(object sender, EventArgs e)
        {
            pictureBoxZeroResults.Visible = checkBoxShowZeroResults.Checked;
        }

        private void checkBoxIncludeInternalTurns_CheckedChanged(object sender, EventArgs e)
        {
            pictureBoxIncludeInternalTurns.Visible = checkBoxIncludeInternalTurns.Checked;
        }

        private void checkBoxShowableUnits_CheckedChanged(object sender, EventArgs e)
        {
            pictureBoxShowableUnits.Visible = checkBoxShowableUnits.Checked;
        }

        private void checkBoxStockAccountBalanceAveraging_CheckedChanged(object sender, EventArgs e)
        {
            pictureBoxStockAccountBalanceAveraging.Visible = checkBoxStockAccountBalanceAveraging.Checked;
        }

        #endregion

        #endregion

        #region Valute

        private void dataTreeGridView1_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles only multi and dual currency licenses. Each checked row sets the controls in
        /// turn, so the last checked row decides the result. A consolidate row (ID 0 or -1) shows
        /// the cross-rate controls when allowed and hides both equivalents; a real currency hides
        /// cross rate and shows the allowed equivalents. Example: if a consolidate row and a later
        /// currency row are both checked, cross rate ends hidden. With nothing checked, visibility
        /// stays as it was.
        /// </summary>
        private void HideCrossRate()
        {
            if ((ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency) ||
                (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency))
            {
                for (int i = 0; i < AllCurrencyList.Rows.Count; i++)
                {
                    if (AllCurrencyList.Rows[i]["Check"].ToString() == "True")
                    {
                        if ((AllCurrencyList.Rows[i]["OA_CurrenciesID"].ToString() == "0") ||
                            (AllCurrencyList.Rows[i]["OA_CurrenciesID"].ToString() == "-1"))
                        {
                            if (MyDPCCstruct.ShowCrossRateCheckBox)
                            {
                                checkBoxCrossRate.Visible = true;
                                comboBoxCrossRate.Visible = true;
                                pictureBoxCrossRate.Visible = true;
                            }
                            checkBoxShowEquivalent.Visible = false;
                            checkBoxShowEquivalent2.Visible = false;
                        }
                        else
                        {
                            checkBoxCrossRate.Visible = false;
                            comboBoxCrossRate.Visible = false;
                            pictureBoxCrossRate.Visible = false;
                            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_DualRegisterCurrency)
                            {
                                if (MyDPCCstruct.ShowEquivalentCheckBox)
                                    checkBoxShowEquivalent.Visible = true;
                                if (MyDPCCstruct.ShowEquivalentCheckBox2)
                                    checkBoxShowEquivalent2.Visible = true;
                            }
                            else if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency)
                            {
                                if (MyDPCCstruct.ShowEquivalentCheckBox)
                                    checkBoxShowEquivalent.Visible = true;
                            }
                        }
                    }
                }
            }
        }

        private void comboBoxCrossRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the chosen code in the struct at once and then shows that currency's icon.
            MyDPCCstruct.CrossRateCurrency = comboBoxCrossRate.Items[comboBoxCrossRate.SelectedIndex].ToString();
            SetCrossRateCurrency();
        }

        /// <summary>
        /// Looks the code up in CurrencyList and shows its image. For a currency without an image
        /// the byte-array cast fails, and the empty catch leaves the previous picture in place.
        /// </summary>
        private void SetCrossRateCurrency()
        {
            if (!MyDPCCstruct.ShowCrossRateCheckBox)
                return;
            int RowNo = MyDORVOTRO_Tools.FindInDataTable(CurrencyList, "Currency", MyDPCCstruct.CrossRateCurrency, 0, false
                );
            if (RowNo >= 0)
            {
                try
                {
                    pictureBoxCrossRate.Image = MyDORVOTRO_Tools.byteArrayToImage((byte[])CurrencyList.Rows[RowNo]["Image"]);
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Main

        private void checkBoxShowStockValues_CheckedChanged(object sender, EventArgs e)
        {
            pictureBoxShowStockValues.Visible = checkBoxShowStockValues.Checked;
        }

        private void checkBoxShowFinanceValues_CheckedChanged(object sender, EventArgs e)
        {
            pictureBoxShowFinanceValues.Visible = checkBoxShowFinanceValues.Checked;
        }

        #endregion

        #region CostCentre

        /// <summary>
        /// Unlike the currency handler, this one does not set e.Cancel.
        /// </summary>
        private void dataTreeGridView4_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            SetCostCentre(e.RowIndex);
        }

        /// <summary>
        /// Toggles the row, or in single-choice mode checks it and clears all others. RowIndex
        /// indexes SourceDataTable directly.
        /// </summary>
        private void SetCostCentre(int RowIndex)
        {
            if (!MyDPCCstruct.ChooseOneCostCentre)
            {
                if (dataTreeGridView4.SourceDataTable.Rows[RowIndex]["Check"].ToString() == "True")
                    dataTreeGridView4.SourceDataTable.Rows[RowIndex]["Check"] = false;
                else dataTreeGridView4.SourceDataTable.Rows[RowIndex]["Check"] = true;
            }
            else
            {
                for (int i = 0; i < dataTreeGridView4.SourceDataTable.Rows.Count; i++)
                {
                    if (i == RowIndex)
                    {
                        dataTreeGridView4.SourceDataTable.Rows[i]["Check"] = true;
                    }
                    else dataTreeGridView4.SourceDataTable.Rows[i]["Check"] = false;
                }
            }
        }

        #endregion

        #region CostUnit

        /// <summary>
        /// Routes cost unit edits to SetCostUnit with the same rules as cost centres.
        /// </summary>
        private void dataTreeGridView5_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            SetCostUnit(e.RowIndex);
        }

        /// <summary>
        /// Same toggle or single-choice rule for cost units, driven by ChooseOneCostUnit.
        /// </summary>
        private void SetCostUnit(int RowIndex)
        {
            if (!MyDPCCstruct.ChooseOneCostUnit)
            {
                if (dataTreeGridView5.SourceDataTable.Rows[RowIndex]["Check"].ToString() == "True")
                    dataTreeGridView5.SourceDataTable.Rows[RowIndex]["Check"] = false;
                else dataTreeGridView5.SourceDataTable.Rows[RowIndex]["Check"] = true;
            }
            else
            {
                for (int i = 0; i < dataTreeGridView5.SourceDataTable.Rows.Count; i++)
                {
                    if (i == RowIndex)
                        dataTreeGridView5.SourceDataTable.Rows[i]["Check"] = true;
                    else dataTreeGridView5.SourceDataTable.Rows[i]["Check"] = false;
                }
            }
        }

        #endregion

        #region Budget

        private void dataTreeGridView7_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            SetBudget(e.RowIndex);
        }

        /// <summary>
        /// Marks budgets like SetCostCentre. If the table has rows, it then derives the period and
        /// split criterion from all checked budgets and writes them into the period picker, using
        /// the same Tag and Text pairing that buttonSort_Click reads back.
        /// </summary>
        private void SetBudget(int RowIndex)
        {
            if (!MyDPCCstruct.ChooseOneBudget)
            {
                if (dataTreeGridView7.SourceDataTable.Rows[RowIndex]["Check"].ToString() == "True")
                    dataTreeGridView7.SourceDataTable.Rows[RowIndex]["Check"] = false;
                else dataTreeGridView7.SourceDataTable.Rows[RowIndex]["Check"] = true;
            }
            else
            {
                for (int i = 0; i < dataTreeGridView7.SourceDataTable.Rows.Count; i++)
                {
                    if (i == RowIndex)
                        dataTreeGridView7.SourceDataTable.Rows[i]["Check"] = true;
                    else dataTreeGridView7.SourceDataTable.Rows[i]["Check"] = false;
                }
            }
            if (dataTreeGridView7.SourceDataTable.Rows.Count != 0)
            {
                // Starts at None so that AnalisePEriodByBudget can take the criterion from the
                // checked rows.
                SplitPeiodTypeENUM SplitCriteria = SplitPeiodTypeENUM.None;
                AnalisePEriodByBudget(ref SplitCriteria);
                oucPeriodPicker1.SplitCriteria.Tag = "Do not split";
                oucPeriodPicker1.SplitCriteria.Text = "";
                // When no criterion was found, Do not split stays; otherwise the Tag gets the enum
                // name and the visible text its translation.
                if (SplitCriteria != SplitPeiodTypeENUM.None)
                    oucPeriodPicker1.SplitCriteria.Tag = SplitCriteria.ToString();
                oucPeriodPicker1.SplitCriteria.Text =
                    MyVELVETRO_Tools.TranslateString(oucPeriodPicker1.SplitCriteria.Tag.ToString(), LocRM);
                oucPeriodPicker1.buttonSplit.Text = oucPeriodPicker1.SplitCriteria.Text;
                // Repaints the picker so that the new split caption shows.
                oucPeriodPicker1.Refresh();
            }
        }

        /// <summary>
        /// Takes the earliest start and the latest end over checked budgets, ignores null dates,
        /// and uses DateTime.MinValue to mean not yet set. Example: checked budgets running from
        /// day 1 to day 90 and from day 30 to day 180 give a range from day 1 to day 180. With no
        /// checked dates, the pickers keep their values.
        /// </summary>
        private void AnalisePEriodByBudget(ref SplitPeiodTypeENUM SplitCriteria)
        {
            DateTime DiapazonStartDate = DateTime.MinValue;
            DateTime DiapazonEndDate = DateTime.MinValue;
            foreach (DataRow MyDataRow in dataTreeGridView7.SourceDataTable.Rows)
            {
                if (MyDORVOTRO_Tools.GetBooleanValue(MyDataRow["Check"].ToString()))
                {
                    if (!Equals(MyDataRow["Period start date"], DBNull.Value))
                        if ((DiapazonStartDate == DateTime.MinValue) ||
                            (DateTime.Parse(MyDataRow["Period start date"].ToString()) < DiapazonStartDate))
                            DiapazonStartDate = DateTime.Parse(MyDataRow["Period start date"].ToString());
                    if (!Equals(MyDataRow["Period end date"], DBNull.Value))
                        if ((DiapazonEndDate == DateTime.MinValue) ||
                            (DateTime.Parse(MyDataRow["Period end date"].ToString()) > DiapazonEndDate))
                            DiapazonEndDate = DateTime.Parse(MyDataRow["Period end date"].ToString());
                    // While SplitCriteria is still None, each checked row overwrites it, so the
                    // first checked row with a code other than None sets it and later rows are
                    // ignored.
                    if (SplitCriteria == SplitPeiodTypeENUM.None)
                        SplitCriteria = (SplitPeiodTypeENUM) MyDORVOTRO_Tools.GetIntValue(MyDataRow["Split criteria"].ToString());
                }
            }
            if (DiapazonStartDate != DateTime.MinValue)
                oucPeriodPicker1.dateTimePicker1.Value = DiapazonStartDate;
            if (DiapazonEndDate != DateTime.MinValue)
                oucPeriodPicker1.dateTimePicker2.Value = DiapazonEndDate;
        }

        #endregion

        #region CostCentre

        private void buttonMarkAllCostCentre_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checks every loaded cost centre and returns focus to the grid.
        /// </summary>
        private void MarkAllCostCentre()
        {
            for (int i = 0; i < dataTreeGridView4.SourceDataTable.Rows.Count; i++)
            {
                dataTreeGridView4.SourceDataTable.Rows[i]["Check"] = true;
            }
            dataTreeGridView4.Focus();
        }

        private void UnMarkAllCostCentre()
        {
            for (int i = 0; i < dataTreeGridView4.SourceDataTable.Rows.Count; i++)
            {
                dataTreeGridView4.SourceDataTable.Rows[i]["Check"] = false;
            }
            dataTreeGridView4.Focus();
        }

        private void buttonUnMarkAllCostCentre_Click(object sender, EventArgs e)
        {
        }

        private void buttonMarkSubCostCentre_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Marks every descendant of ParentID. Each call scans the whole table for rows whose
        /// ParentID matches and recurses with that row's ID, so the work grows with tree depth
        /// times row count. The starting row itself is marked by the caller.
        /// </summary>
        private void CheckSubCostCentre(int ParentID)
        {
            for (int i = 0; i < dataTreeGridView4.SourceDataTable.Rows.Count; i++)
            {
                if (MyDORVOTRO_Tools.GetIntValue(dataTreeGridView4.SourceDataTable.Rows[i]["ParentID"].ToString()) == ParentID)
                {
                    dataTreeGridView4.SourceDataTable.Rows[i]["Check"] = true;
                    CheckSubCostCentre(MyDORVOTRO_Tools.GetIntValue(dataTreeGridView4.SourceDataTable.Rows[i]["OA_CostCentreID"].ToString()));
                }
            }
        }

        /// <summary>
        /// Mirror of CheckSubCostCentre that clears the marks of all descendants.
        /// </summary>
        private void UnCheckSubCostCentre(int ParentID)
        {
            for (int i = 0; i < dataTreeGridView4.SourceDataTable.Rows.Count; i++)
            {
                if (MyDORVOTRO_Tools.GetIntValue(dataTreeGridView4.SourceDataTable.Rows[i]["ParentID"].ToString()) == ParentID)
                {
                    dataTreeGridView4.SourceDataTable.Rows[i]["Check"] = false;
                    UnCheckSubCostCentre(
                        MyDORVOTRO_Tools.GetIntValue(dataTreeGridView4.SourceDataTable.Rows[i]["OA_CostCentreID"].ToString()));
                }
            }
        }

        private void buttonUnMarkSubCostCentre_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region CostUnit

        private void buttonMarkSubCostUnit_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same recursive descent for cost units, following OA_CostUnitID down through ParentID.
        /// </summary>
        private void CheckSubCostUnit(int ParentID)
        {
            for (int i = 0; i < dataTreeGridView5.SourceDataTable.Rows.Count; i++)
            {
                if (MyDORVOTRO_Tools.GetIntValue(dataTreeGridView5.SourceDataTable.Rows[i]["ParentID"].ToString()) == ParentID)
                {
                    dataTreeGridView5.SourceDataTable.Rows[i]["Check"] = true;
                    CheckSubCostUnit(MyDORVOTRO_Tools.GetIntValue(dataTreeGridView5.SourceDataTable.Rows[i]["OA_CostUnitID"].ToString()));
                }
            }
        }

        /// <summary>
        /// Clears the marks of all cost unit descendants in the same recursive way.
        /// </summary>
        private void UnCheckSubCostUnit(int ParentID)
        {
            for (int i = 0; i < dataTreeGridView5.SourceDataTable.Rows.Count; i++)
            {
                if (MyDORVOTRO_Tools.GetIntValue(dataTreeGridView5.SourceDataTable.Rows[i]["ParentID"].ToString()) == ParentID)
                {
                    dataTreeGridView5.SourceDataTable.Rows[i]["Check"] = false;
                    UnCheckSubCostUnit(MyDORVOTRO_Tools.GetIntValue(dataTreeGridView5.SourceDataTable.Rows[i]["OA_CostUnitID"].ToString()));
                }
            }
        }

        private void buttonUnMarkSubCostUnit_Click(object sender, EventArgs e)
        {
        }

        private void buttonMarkAllCostUnit_Click(object sender, EventArgs e)
        {
        }

        private void MarkAllCostUnit()
        {
            for (int i = 0; i < dataTreeGridView5.SourceDataTable.Rows.Count; i++)
            {
                dataTreeGridView5.SourceDataTable.Rows[i]["Check"] = true;
            }
            dataTreeGridView5.Focus();
        }

        private void UnMarkAllCostUnit()
        {
            for (int i = 0; i < dataTreeGridView5.SourceDataTable.Rows.Count; i++)
            {
                dataTreeGridView5.SourceDataTable.Rows[i]["Check"] = false;
            }
            dataTreeGridView5.Focus();
        }

        private void buttonUnMarkAllCostUnit_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region Budget

        /// <summary>
        /// Unlike the cost centre and cost unit versions, this repaints the grid after changing the
        /// table. It does not recompute the period the way SetBudget does.
        /// </summary>
        private void MarkAllBudget()
        {
            for (int i = 0; i < dataTreeGridView7.SourceDataTable.Rows.Count; i++)
            {
                dataTreeGridView7.SourceDataTable.Rows[i]["Check"] = true;
            }
            dataTreeGridView7.Refresh();
            dataTreeGridView7.Focus();
        }

        private void UnMarkAllBudget()
        {
            for (int i = 0; i < dataTreeGridView7.SourceDataTable.Rows.Count; i++)
            {
                dataTreeGridView7.SourceDataTable.Rows[i]["Check"] = false;
            }
            dataTreeGridView7.Refresh();
            dataTreeGridView7.Focus();
        }

        #endregion

        #region Currency

        private void buttonMarkAllCurrencies_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// AcceptChanges commits the new Check values in the table. Cross-rate visibility is not
        /// recalculated here.
        /// </summary>
        private void MarkAllCurrencies()
        {
            for (int i = 0; i < AllCurrencyList.Rows.Count; i++)
            {
                AllCurrencyList.Rows[i]["Check"] = true;
            }
            AllCurrencyList.AcceptChanges();
            dataTreeGridView1.Focus();
        }

        private void buttonUnMarkAllCurrencies_Click(object sender, EventArgs e)
        {
        }

        private void UnMarkAllCurrencies()
        {
            for (int i = 0; i < AllCurrencyList.Rows.Count; i++)
            {
                AllCurrencyList.Rows[i]["Check"] = false;
            }
            AllCurrencyList.AcceptChanges();
            dataTreeGridView1.Focus();
        }

        #endregion
        #region Filter

        #region CostCentre
       
        /// <summary>
        /// Runs when the grid's filter form produces new XML. The filter is kept so it is saved on
        /// close, and the list is refreshed with the derived WHERE text. The Check column is added
        /// again and marks are reapplied from the struct before the table is handed back through
        /// e.pDatatable.
        /// </summary>
        private void dataTreeGridView4_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXMLCostCentre = e.FilterXML;
            FilterCostCentre = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXMLCostCentre);
            MyCostCentre.ListRefresh(ref AllCostCentreList, FilterCostCentre, "");
            AllCostCentreList.Columns.Add("Check", typeof(bool));
            SetChecksToCostCentre();
            e.pDatatable = AllCostCentreList;
            Cursor.Current = Cursors.Default;
        }

        
        
        #endregion

        #region CostUnit

        /// <summary>
        /// Same as the cost centre filter handler for cost units.
        /// </summary>
        private void dataTreeGridView5_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXMLCostUnit = e.FilterXML;
            FilterCostUnit = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXMLCostUnit);
            MyCostUnit.ListRefresh(ref AllCostUnitList, FilterCostUnit, "");
            AllCostUnitList.Columns.Add("Check", typeof (bool));
            SetChecksToCostUnit();
            e.pDatatable = AllCostUnitList;
            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region Budget

        /// <summary>
        /// Same filter handling for budgets. The split criterion and period are not recomputed
        /// after the refresh.
        /// </summary>
        private void dataTreeGridView7_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXMLBudget = e.FilterXML;
            FilterBudget = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXMLBudget);
            MyBudget.ListRefresh(ref AllBudgetList, FilterBudget, "");
            AllBudgetList.Columns.Add("Check", typeof (bool));
            SetChecksToBudget();
            e.pDatatable = AllBudgetList;
            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region Methods
        private void toolStripButtonMarkAllCostCentre_Click(object sender, EventArgs e)
        {
            MarkAllCostCentre();
        }

        private void toolStripButtonUnMarkAllCostCentre_Click(object sender, EventArgs e)
        {
            UnMarkAllCostCentre();
        }

        private void toolStripButtonMarkSubCostCentre_Click(object sender, EventArgs e)
        {
            // Marks the current row and then all its descendants. A current row is needed, because
            // CurrentRowIndex indexes SourceDataTable directly.
            dataTreeGridView4.SourceDataTable.Rows[dataTreeGridView4.CurrentRowIndex]["Check"] = true;
            CheckSubCostCentre(MyDORVOTRO_Tools.GetIntValue(dataTreeGridView4.SourceDataTable.Rows[dataTreeGridView4.CurrentRowIndex]["OA_CostCentreID"].ToString()));
            dataTreeGridView4.Focus();
            
        }

        private void toolStripButtonUnMarkSubCostCentre_Click(object sender, EventArgs e)
        {
            // Clears the current row and all its descendants in the cost centre tree.
            dataTreeGridView4.SourceDataTable.Rows[dataTreeGridView4.CurrentRowIndex]["Check"] = false;
            UnCheckSubCostCentre(MyDORVOTRO_Tools.GetIntValue(dataTreeGridView4.SourceDataTable.Rows[dataTreeGridView4.CurrentRowIndex]["OA_CostCentreID"].ToString()));
            dataTreeGridView4.Focus();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView4.ShowFormFind();
        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView4.ShowFormFilter();
        }

        private void toolStripButtonMarkAllCostUnit_Click(object sender, EventArgs e)
        {
            MarkAllCostUnit();
        }

        private void toolStripButtonUnMarkAllCostUnit_Click(object sender, EventArgs e)
        {
            UnMarkAllCostUnit();
        }
        private void toolStripButtonMarkAllBudget_Click(object sender, EventArgs e)
        {
            MarkAllBudget();
        }

        private void toolStripButtonUnMarkAllBudget_Click(object sender, EventArgs e)
        {
            UnMarkAllBudget();
        }

        private void toolStripButtonMarkSubCostUnit_Click(object sender, EventArgs e)
        {
            // Marks the current cost unit and all its descendants.
            dataTreeGridView5.SourceDataTable.Rows[dataTreeGridView5.CurrentRowIndex]["Check"] = true;
            CheckSubCostUnit(
                MyDORVOTRO_Tools.GetIntValue(dataTreeGridView5.SourceDataTable.Rows[dataTreeGridView5.CurrentRowIndex]["OA_CostUnitID"].ToString()));
            dataTreeGridView5.Focus();   
        }

        private void toolStripButtonUnMarkSubCostUnit_Click(object sender, EventArgs e)
        {
            // Clears the current cost unit and then its descendants.
            dataTreeGridView5.SourceDataTable.Rows[dataTreeGridView5.CurrentRowIndex]["Check"] = false;
            UnCheckSubCostUnit(
                MyDORVOTRO_Tools.GetIntValue(AllCostUnitList.Rows[dataTreeGridView5.CurrentRowIndex]["OA_CostUnitID"].ToString()));
            dataTreeGridView5.Focus(); 
        }
        private void toolStripButtonFindCostUnit_Click(object sender, EventArgs e)
        {
            dataTreeGridView5.ShowFormFind();
        }

        private void toolStripSplitFilterCostUnit_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView5.ShowFormFilter();
        }
        private void toolStripButtonFindBudget_Click(object sender, EventArgs e)
        {
            dataTreeGridView7.ShowFormFind();
        }

        private void toolStripButtonFilterBudget_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView7.ShowFormFilter();
        }

        private void toolStripButtonMarkAllCurrencies_Click(object sender, EventArgs e)
        {
            MarkAllCurrencies();
        }

        private void toolStripButtonUnMarkAllCurrencies_Click(object sender, EventArgs e)
        {
            UnMarkAllCurrencies();
        }
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        #endregion
        #endregion

        /// <summary>
        /// KeyPreview is on, so the form sees keys before its controls do. Escape closes the form
        /// and Return runs the OK handler, but only while DetectFocusOnFormControll returns true.
        /// buttonSort_Click uses neither of its arguments, so null is passed.
        /// </summary>
        private void FormDPCC_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                Close();
            }
            if ((e.KeyCode == Keys.Return) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                buttonSort_Click(null, null);
            }
        }

        private void FormDPCC_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Drops the form's references to its tables once the window has closed; after that the
            // caller's results are in MyDPCCstruct.
            CurrencyList = null;
            CostCentreList = null;
            CostUnitList = null;
            BudgetList = null;

            AllCurrencyList = null;
            AllCurrencyListFields = null;
            AllCostCentreList = null;
            AllCostCentreListFields = null;
            AllCostUnitList = null;
            AllCostUnitListFields = null;
            AllBudgetList = null;
            AllBudgetListFields = null;
        }

        #endregion

        #endregion

        #region Budget

        /// <summary>
        /// Greys rows whose Close column is True and replaces the Split criteria code with its name
        /// from SplitPeiodType. GetTableIndex maps the grid row to its table row. Codes outside 0
        /// to 7 are shown unchanged.
        /// </summary>
        private void dataTreeGridView7_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                int TablesIndex = dataTreeGridView7.GetTableIndex(e.RowIndex);
                DataRow MyDataRow = dataTreeGridView7.SourceDataTable.Rows[TablesIndex];
                if (MyDataRow["Close"].ToString() == "True")
                    e.CellStyle.ForeColor = Color.Gray;
                switch (((DataGridView) dataTreeGridView7.treeGridView1).Columns[e.ColumnIndex].Name)
                {
                    case "Split criteria":
                        int Code = MyDORVOTRO_Tools.GetIntValue(MyDataRow["Split criteria"].ToString());
                        // Example: code 2 displays SplitPeiodType[2], the translated name of enum
                        // value 2.
                        if ((Code >= 0) && (Code < 8)) e.Value = SplitPeiodType[Code];
                        break;
                }
            }
            catch
            {
            } // Сделано для исключения при обновлении фильтра
        }

        #endregion

        #region PurchasePlan

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            MarkAllPurchasePlan();
        }

        /// <summary>
        /// Checks every purchase plan and repaints the grid. Unlike SetPurchasePlan, it leaves the
        /// period picker unchanged.
        /// </summary>
        private void MarkAllPurchasePlan()
        {
            for (int i = 0; i < dataTreeGridView8.SourceDataTable.Rows.Count; i++)
            {
                dataTreeGridView8.SourceDataTable.Rows[i]["Check"] = true;
            }
            dataTreeGridView8.Refresh();
            dataTreeGridView8.Focus();
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            UnMarkAllPurchasePlan();
        }

        private void UnMarkAllPurchasePlan()
        {
            for (int i = 0; i < dataTreeGridView8.SourceDataTable.Rows.Count; i++)
            {
                dataTreeGridView8.SourceDataTable.Rows[i]["Check"] = false;
            }
            dataTreeGridView8.Refresh();
            dataTreeGridView8.Focus();
        }

        /// <summary>
        /// Same filter handling for purchase plans, with marks reapplied from PurchasePlanIDs.
        /// </summary>
        private void dataTreeGridView8_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXMLPurchasePlan = e.FilterXML;
            FilterPurchasePlan = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXMLPurchasePlan);
            MyPurchasePlan.ListRefresh(ref AllPurchasePlanList, FilterPurchasePlan, "");
            AllPurchasePlanList.Columns.Add("Check", typeof (bool));
            SetChecksToPurchasePlan();
            e.pDatatable = AllPurchasePlanList;
            Cursor.Current = Cursors.Default;
        }

        private void dataTreeGridView8_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            SetPurchasePlan(e.RowIndex);
        }

        /// <summary>
        /// Marks purchase plans with the same rules as budgets, with single choice here following
        /// ChooseOneBudget. Afterwards the period picker is set from the checked plans' years.
        /// </summary>
        private void SetPurchasePlan(int RowIndex)
        {
            if (!MyDPCCstruct.ChooseOneBudget)
            {
                if (dataTreeGridView8.SourceDataTable.Rows[RowIndex]["Check"].ToString() == "True")
                    dataTreeGridView8.SourceDataTable.Rows[RowIndex]["Check"] = false;
                else dataTreeGridView8.SourceDataTable.Rows[RowIndex]["Check"] = true;
            }
            else
            {
                for (int i = 0; i < dataTreeGridView8.SourceDataTable.Rows.Count; i++)
                {
                    if (i == RowIndex)
                        dataTreeGridView8.SourceDataTable.Rows[i]["Check"] = true;
                    else dataTreeGridView8.SourceDataTable.Rows[i]["Check"] = false;
                }
            }
            AnalisePEriodByPurchasePlan();
        }

        /// <summary>
        /// Turns each checked plan's Year into a range from 1 January of that year to 1 January of
        /// the next, and keeps the widest span. Example: checked years Y and Y+2 give 1 January Y
        /// to 1 January Y+3. Rows with a null Year are skipped, and with none checked the pickers
        /// stay as they were.
        /// </summary>
        private void AnalisePEriodByPurchasePlan()
        {
            DateTime DiapazonStartDate = DateTime.MinValue;
            DateTime DiapazonEndDate = DateTime.MinValue;
            foreach (DataRow myDataRow in dataTreeGridView8.SourceDataTable.Rows)
            {
                if ((MyDORVOTRO_Tools.GetBooleanValue(myDataRow["Check"].ToString()) && !Equals(myDataRow["Year"], DBNull.Value)))
                {
                    var TempDate1 = new DateTime(MyDORVOTRO_Tools.GetIntValue(myDataRow["Year"].ToString()), 1, 1);
                    var TempDate2 = new DateTime(MyDORVOTRO_Tools.GetIntValue(myDataRow["Year"].ToString()) + 1, 1, 1);

                    
                    if ((DiapazonStartDate == DateTime.MinValue) || (TempDate1 < DiapazonStartDate))
                        DiapazonStartDate = TempDate1;
                    
                    if ((DiapazonEndDate == DateTime.MinValue) || (TempDate2 > DiapazonEndDate))
                        DiapazonEndDate = TempDate2;
                }
            }
            if (DiapazonStartDate != DateTime.MinValue)
                oucPeriodPicker1.dateTimePicker1.Value = DiapazonStartDate;
            if (DiapazonEndDate != DateTime.MinValue)
                oucPeriodPicker1.dateTimePicker2.Value = DiapazonEndDate;
        }

        /// <summary>
        /// Greys closed purchase plans the same way as budgets; this grid has no Split criteria
        /// column to format.
        /// </summary>
        private void dataTreeGridView8_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                int TablesIndex = dataTreeGridView8.GetTableIndex(e.RowIndex);
                DataRow MyDataRow = dataTreeGridView8.SourceDataTable.Rows[TablesIndex];
                if (MyDataRow["Close"].ToString() == "True")
                    e.CellStyle.ForeColor = Color.Gray;
            }
            catch
            {
            } // Сделано для исключения при обновлении фильтра
        }

        /// <summary>
        /// Check-column clicks go to SetPurchasePlan, like in the other list grids.
        /// </summary>
        private void dataTreeGridView8_MouseClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataTreeGridView8.treeGridView1.Columns[e.ColumnIndex].Name == "Check")
            {
                SetPurchasePlan(dataTreeGridView8.CurrentRowIndex);
            }
        }

        #endregion
    }
}
