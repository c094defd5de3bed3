/*
 * Shows salary calculation results for one salary period in a tree grid, either as an MDI child or
 * as a selection window with a Choose button. A constructor stores the database, interface and
 * mode, then Init lays out the controls for that mode, loads the filter and sort, fills
 * MySalary.SalaryReportResult through RefreshGrid, builds a field-description table and binds both
 * to the grid. Afterwards the grid calls back through BeforeRefreshGrid and AfterConstructFilter,
 * which reload the same table, and through BeforeStartDelete, which deletes the marked rows in the
 * database. The header bar and its labels open FormSalaryReportList, which changes MySalary's
 * selection. On closing, filter and sort are saved and GetSalaryResultsID reports the chosen IDs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;
using System.Linq;

namespace JaldaDor
{
    public partial class FormSalaryResults : Form, TranslateMDI
    {
        #region Properties

        #region ORIS_Events
        /// <summary>
        /// Событие - GetSalaryResultsID
        /// </summary>
        public event GetSalaryResultsIDEventHandler GetSalaryResultsID; //Для передачи ID GETSalaryResults                
        /// <summary>
        /// Raises GetSalaryResultsID only when a handler is attached; FormClosing calls it once per
        /// close with SelectedIDs and OKClicked.
        /// </summary>
        protected virtual void OnGetSalaryResultsID(GetSalaryResultsIDEventArgs e)
        {
            if (GetSalaryResultsID != null)
                GetSalaryResultsID(this, e);
        }
        #endregion ORIS_Events

        #region UserProperties
        /// <summary>
        /// Passed unchanged to the grid's SetDataSourse as the task menu identifier.
        /// </summary>
        private string TaskMenuGUID = "4F2C7595-BEDB-4595-9E6C-BF0CD1F85DE3"; //ID в OA_AppTasksMenu 

        /// <summary>
        /// Filter XML as saved in settings or produced by the grid's filter dialog; in MDI mode it
        /// is written back to settings in FormClosing.
        /// </summary>
        private string FilterXML = "";
        /// <summary>
        /// Sort text passed to FillSalaryResult and to the grid; updated by AfterConstructSort and
        /// saved on close.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE text derived from FilterXML; RefreshGrid passes it to FillSalaryResult.
        /// </summary>
        private string Filter = "";
        #endregion UserProperties

        #region internal
        /// <summary>
        /// VELVETRO_Tools
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools(); //Инзталяция инструментария
        /// <summary>
        /// Tools
        /// </summary>
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools(); //Инзталяция инструментария
        /// <summary>
        /// Holds the selected period and the SalaryReportResult table the grid shows; it is passed
        /// by ref to FormSalaryReportList so a new choice there is seen here.
        /// </summary>
        private Salary MySalary = new Salary(); //Инзталяция инструментария
        #endregion internal


        #region BindingProperty
        /// <summary>
        /// Чтобы установалить символы маркировки при вызове формы с параметром "Выбор"
        /// В этом свойстве хранится ID выбраных документов, там где они разделены запятыми document1_ID, document2_ID, document3_ID, 
        /// </summary>

        public string SelectedIDs = "";
        /// <summary>
        /// Set in buttonOK_Click to the ID of the last row in the selection loop, so with several
        /// rows it holds only the final one.
        /// </summary>
        public int SelectedID;


        #endregion
        #endregion Properties

        #region ClassConstructor
        /// <summary>
        /// ClassConstructor
        /// </summary>
        /// <param name="pOAFormShowMode">OAFormShowModeENUM - in wich mode open this form</param>
        /// <param name="pActiveDatabase">DataBase</param>
        /// <param name="pORIS_Interface">DORVOTRO_Interface</param>
        public FormSalaryResults(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            // Unlike the second constructor, this one sets no selected IDs, filter, sort, period
            // or ShowChooseButton, so those keep their field defaults and ShowChooseButton stays
            // false.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.DBName = pActiveDatabase.DatabaseName;
            this.MyORIS_Interface = pORIS_Interface;

            // Init runs after this because it moves, resizes and hides the controls created here.
            InitializeComponent();

            this.ShowInTaskbar = false;

            // Exceptions from Init are added to ActiveDatabase's error list instead of being
            // thrown, so the form still gets built; FormSalaryResults_Load shows them when
            // ErrorsCount is above zero.
            try
            {
                Init();
            }
            catch (Exception ex)
            { ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }//Critical
        }
        /// <summary>
        /// ClassConstructor
        /// </summary>
        /// <param name="pOAFormShowMode">OAFormShowModeENUM - in wich mode open this form</param>
        /// <param name="pActiveDatabase">DataBase</param>
        /// <param name="pORIS_Interface">DORVOTRO_Interface</param>
        /// <param name="pDPCC">DPCCstruct</param>
        /// <param name="pSelectedIDs">In multi select mode this parameter must contain ID as DocimenID = 1 or DocumentID = 1. and (DocimenID = 2 or DocumentID = 2)</param>
        /// <param name="pFilter_String">WITHOUT "WHERE"</param>
        /// <param name="pSORT_String">WITHOUT "ORDER BY"</param>
        /// <param name="pShowChooseButton">Прятать кнопку выбора, для закрытия формы</param>
        public FormSalaryResults(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, DPCCstruct pDPCC, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true) //Открытие формы в режиме SELECT
        {
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            this.OAFormShowMode = pOAFormShowMode;
            this.ActiveDatabase = pActiveDatabase;
            this.SelectedIDs = pSelectedIDs;
            this.Filter = pFilter_String;
            this.SORT_String = pSORT_String;
            this.MyDPCCstruct = pDPCC;
            this.DBName = pActiveDatabase.DatabaseName;
            this.ShowChooseButton = pShowChooseButton;
            this.MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            this.ShowInTaskbar = false;

            // Owner is still unset while the constructor runs, because callers can only assign it
            // to the finished object.
            if (this.Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;

            try
            {
                Init();
            }
            catch (Exception ex)
            { ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }//Critical
        }

        /// <summary>
        /// Общая инициализация класа
        /// </summary>
        private void Init()
        {
            // MDI mode hides OK and Close and gives their height to the grid; the toolstrips stay
            // hidden because SetDataSourse receives them and the MDI parent's menu takes over
            // through the merge settings.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {

                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                this.MinimumSize = new Size(0, 0);

                //Спрятать кнопку Закрыть форму
                buttonOK.Visible = false;
                buttonClose.Visible = false;

                //Растянуть грид
                dataTreeGridView1.Height = dataTreeGridView1.Height + buttonOK.Height;

                MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + DBName, "", MyORIS_Interface, true);


            }
            else
            {
                // The wait cursor is set for the whole application and DoEvents lets it appear
                // before the slow loading below; it is switched off near the end of Init.
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();

                this.MinimizeBox = false;

                //Отобразить панели инструментов
                this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
                // AutoSize is turned off so the designer widths (156 and 322) stay fixed and the
                // placement below can rely on them.
                this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
                // The strips are lined up left to right: Action at X 0 and width 156 puts Tools at
                // X 156, and Tools' width 322 puts Miscellaneous at X 478.
                this.toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
                this.toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);

                // Action keeps its designer Y of 1 and height 25, so the header bar moves to Y 26
                // and each label and text box below is put at that same Y.
                this.button1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height); ;

                this.label1.Location = new Point(this.label1.Location.X, this.button1.Location.Y);
                this.textBoxYear.Location = new Point(this.textBoxYear.Location.X, this.button1.Location.Y);

                this.label2.Location = new Point(this.label2.Location.X, this.button1.Location.Y);
                this.textBoxMonth.Location = new Point(this.textBoxMonth.Location.X, this.button1.Location.Y);

                this.label3.Location = new Point(this.label3.Location.X, this.button1.Location.Y);
                this.textBoxNumber.Location = new Point(this.textBoxNumber.Location.X, this.button1.Location.Y);

                this.label4.Location = new Point(this.label4.Location.X, this.button1.Location.Y);
                this.textBoxMacro.Location = new Point(this.textBoxMacro.Location.X, this.button1.Location.Y);


                // The grid starts right under the header bar: 26 plus the bar's height 28 gives Y
                // 54.
                this.dataTreeGridView1.Location = new Point(0, this.button1.Location.Y + this.button1.Height); ;


                if (!ShowChooseButton) //Спрятать кнопку Закрыть форму и растянуть грид
                {
                    this.buttonOK.Visible = false;
                    this.buttonClose.Visible = false;

                    // With the buttons hidden, the grid height is measured from the toolstrip
                    // instead of the header bar and also takes in the OK button's height.
                    this.dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;

                }
                else
                {
                    //Стандартная стратегия построения грида
                    this.dataTreeGridView1.Height = buttonOK.Location.Y - this.button1.Location.Y - this.button1.Height - 2;
                }
            }

            // With no start date given, the period runs from the database's full-period start to 1
            // January of the next year, so a start in year N ends on 1 January of N+1.
            if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
            {
                Tools MyTools = new Tools();
                MyDPCCstruct.DiapazonStartDate = MyTools.FullPeriodStart(ActiveDatabase);
                MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
            }

            // These switches are set before SetDataSourse so the grid can enable the matching
            // toolstrip buttons and menu items it is given there.
            this.dataTreeGridView1.EnableDelete = true;
            this.dataTreeGridView1.EnableCopy = true;
            this.dataTreeGridView1.EnableQuickSearch = true;
            this.dataTreeGridView1.EnablePrint = true;
            this.dataTreeGridView1.EnableFined = true;
            this.dataTreeGridView1.EnableExport = true;
            this.dataTreeGridView1.EnableStyle = true;
            this.dataTreeGridView1.EnableRecordLog = true;
            this.dataTreeGridView1.EnableSort = true;
            this.dataTreeGridView1.EnableFilter = true;
            this.dataTreeGridView1.EnableRefresh = true;
            this.dataTreeGridView1.EnableFormOptions = true;
            this.dataTreeGridView1.EnableDrillDown = true;

            // After a sort the grid refreshes itself, which goes through BeforeRefreshGrid and
            // reloads with the SORT_String stored by AfterConstructSort.
            this.dataTreeGridView1.ForceRefrerGridAfterSort = true;
            this.dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;

            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);

                // Filter and sort are read under the key form name plus "/" plus DBName, so each
                // database keeps its own saved state.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                //Получение парметров фильтра из переменной, передаваемой до создания формы
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

                //Если SORT_String не передан, то взять сохранённый
                if (SORT_String == "")
                    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
            }

            //Заполнить исходные данные
            RefreshGrid();
            GetPropertiesFromSettings();

            this.textBoxYear.Text = MySalary.SelectedYear;
            // SelectedMonth comes from an int in GetPropertiesFromSettings, so int.Parse gets
            // digits here.
            this.textBoxMonth.Text = MyVELVETRO_Tools.TranslateString(MyORIS_Interface.GetMonthName(int.Parse(MySalary.SelectedMonth), true, false, MyORIS_Interface.LanguageAbreviation), MyORIS_Interface, "JaldaDor");
            this.textBoxNumber.Text = MySalary.SelectedNumber;
            this.textBoxMacro.Text = MyVELVETRO_Tools.TranslateString(MySalary.SelectedMacro, MyORIS_Interface, "JaldaDor");

            this.dataTreeGridView1.RefreshGrid();

            // PreDataTable gets one row per result column, and its column layout comes from
            // CreateFieldDescriptionTable.
            DataTable PreDataTable = new DataTable();
            MyVELVETRO_Tools.CreateFieldDescriptionTable(ref PreDataTable);

            DataTable FieldDescriptionDataTable = new DataTable();
            // Field names and their descriptions for the result columns; matched below by column
            // caption.
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name], [Declaration] FROM [OA_SalaryResultFields]", FieldDescriptionDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

            DataRow[] Fined;
            foreach (DataColumn Column in MySalary.SalaryReportResult.Columns)
            {
                // A caption found in OA_SalaryResultFields gets its stored description; any other
                // caption is used as both name and description.
                Fined = FieldDescriptionDataTable.Select("Name = '" + Column.Caption + "'");
                if (Fined.Length > 0)
                    PreDataTable.Rows.Add("", Fined[0]["Name"].ToString(), Fined[0]["Declaration"].ToString(), "", "", "", false, false, false, false, 0);
                else
                {
                    // Only the OA_SalaryResultsID column is flagged as the key; buttonOK_Click and
                    // the delete handler read rows by that column.
                    bool IsPrimaryKey = (Column.Caption == "OA_SalaryResultsID");
                    PreDataTable.Rows.Add("", Column.Caption, Column.Caption, "", "", "", false, IsPrimaryKey, false, false, 0);
                }
            }

            // The grid translates its messages with this namespace name.
            this.dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace; //Для перевода MESSAGES
            // The grid receives the data table, the field descriptions, the filter and sort and
            // the toolstrips and Tools menu, so it manages those controls from here on.
            this.dataTreeGridView1.SetDataSourse(MySalary.SalaryReportResult, ActiveDatabase, PreDataTable, "ViewOA_SalaryResults", this.Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            TranslateMDIForm();

            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = false;
            }

            // Shows any errors gathered in ActiveDatabase during Init.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true); //Для отображения сообщений

        }
        /// <summary>
        /// Get settings
        /// </summary>
        private void GetPropertiesFromSettings()
        {
            // Visible macros of type 4; the first one is the fallback when no macro ID is saved.
            DataTable MacroReportList = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_MacrosID] FROM [OA_Macros] WHERE [MacroType]=4 AND ([Hide]=0 OR [Hide] IS NULL)", MacroReportList, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null);

            // Year and month are read from settings kept under the FormSalaryCalculation keys, so
            // they follow the last calculation made there.
            int CalculationYear = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("SalaryCalculation", "FormSalaryCalculation/" + ActiveDatabase.DatabaseName + "Year", "", MyORIS_Interface, true));
            int CalculationMonth = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("SalaryCalculation", "FormSalaryCalculation/" + ActiveDatabase.DatabaseName + "Month", "", MyORIS_Interface, true));

            // Saved macro and report number are used only when that calculation's year and month
            // equal MySalary's current Year and Month; otherwise MySalary keeps the OA_MacrosID
            // and ReportNumber it already has.
            if (CalculationYear == MySalary.Year && CalculationMonth == MySalary.Month)
            {
                // The macro ID key uses this form's name, while year, month and report number use
                // FormSalaryCalculation's keys.
                MySalary.OA_MacrosID = MyORIS_Tools.GetIntValue(MyVELVETRO_Tools.GetSetting("SalaryCalculation", this.Name + "/" + ActiveDatabase.DatabaseName + "OA_MacrosID", "", MyORIS_Interface, true));
                if (MySalary.OA_MacrosID == 0 && MacroReportList.Rows.Count > 0)
                    MySalary.OA_MacrosID = MyORIS_Tools.GetIntValue(MacroReportList.Rows[0]["OA_MacrosID"].ToString());

                MySalary.ReportNumber = MyVELVETRO_Tools.GetSetting("SalaryCalculation", "FormSalaryCalculation/" + ActiveDatabase.DatabaseName + "ReportNumber", "", MyORIS_Interface, true);
            }

            // These Selected values feed the four text boxes in Init; FormSalaryReportList can
            // replace them later.
            MySalary.SelectedMacroID = MySalary.OA_MacrosID.ToString();
            MySalary.SelectedNumber = MySalary.ReportNumber.ToString();
            MySalary.SelectedYear = CalculationYear.ToString();
            MySalary.SelectedMonth = CalculationMonth.ToString();
            // The macro's Comment text is read by ID and translated for the Macro text box.
            MySalary.SelectedMacro = MyVELVETRO_Tools.TranslateString(MyORIS_Tools.GetValue("SELECT Comment FROM [OA_Macros] WHERE OA_MacrosID = " + MySalary.OA_MacrosID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null), MyORIS_Interface, "JaldaDor");
        }

        /// <summary>
        /// Refresh grid
        /// </summary>
        private void RefreshGrid()
        {
            // Data is loaded only when GetSalaryPeriod returns true; otherwise the table keeps its
            // earlier contents.
            if (MySalary.GetSalaryPeriod(ActiveDatabase))
            {
                MySalary.FillSalaryResult(ActiveDatabase, Filter, SORT_String);

                string MonthName = "";
                string MacroName = "";
                foreach (DataRow Row in MySalary.SalaryReportResult.Rows)
                {
                    // Month name and macro text are looked up from the first row only and reused,
                    // so every row gets the first row's values and each lookup runs once per
                    // refresh.
                    if (MonthName == "")
                        MonthName = MyVELVETRO_Tools.TranslateString(MyORIS_Interface.GetMonthName(int.Parse(Row["Month"].ToString()), true, false, MyORIS_Interface.LanguageAbreviation), MyORIS_Interface, "JaldaDor");

                    Row["Month name"] = MonthName;

                    if (MacroName == "")
                        MacroName = MyVELVETRO_Tools.TranslateString(MyORIS_Tools.GetValue("SELECT [Comment] FROM [OA_Macros] WHERE OA_MacrosID = " + Row["OA_MacrosID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans), MyORIS_Interface, "JaldaDor");

                    Row["Macro"] = MacroName;
                }
            }
            

            // Runs whether or not the period was found, so errors from the load are shown either
            // way.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true); //Для отображения сообщений
        }


        #endregion ClassConstructor

        #region Public
        /// <summary>
        /// Keeps the ResourceManager returned by TranslateForm.
        /// </summary>
        private ResourceManager LocRM; // LocalRM хранит состояние возможной замены Культуры.
        /// <summary>
        /// Реализация обязательного метода интерфейса TranslateMDI для всех классов и методов для перевода класса по словарю с интерфейса
        /// </summary>
        public void TranslateMDIForm()
        {
            //DORVOTRO_Interface - установка перевода через DORVOTRO_Interface
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);
        }

        #endregion
        #region Private

        #region Defaults
        #region Constants
        /// <summary>
        /// Used for settings, translation, month names and progress display.
        /// </summary>
        private DORVOTRO_Interface MyORIS_Interface; //для отображения текущего языка 
        /// <summary>
        /// Chooses the layout in Init, which settings keys are used and whether KeyDown handles
        /// Escape and Return.
        /// </summary>
        private OAFormShowModeENUM OAFormShowMode;
        #endregion

        #region Variables
        /// <summary>
        /// Becomes true only in buttonOK_Click and is passed on by GetSalaryResultsID.
        /// </summary>
        private bool OKClicked;
        /// <summary>
        /// Part of every settings key, so each database keeps its own filter, sort and options.
        /// </summary>
        private string DBName; //Used for apppoint unique name for every registry/xml record
        private DataBase ActiveDatabase;
        /// <summary>
        /// Besides hiding the buttons, a false value also stops Return from choosing in KeyDown.
        /// </summary>
        private bool ShowChooseButton;
        private bool isDBCompactEdition;
        /// <summary>
        /// Holds the period start and end checked and filled in Init.
        /// </summary>
        private DPCCstruct MyDPCCstruct;
        #endregion
        #endregion
        #endregion
        /// <summary>
        /// Each label of the header bar opens the same salary report list as the bar itself.
        /// </summary>
        private void label3_Click(object sender, EventArgs e)
        {
            button1_Click(null, null);
        }

        #region Events

        /// <summary>
        /// The grid asks for fresh data here; RefreshGrid reloads MySalary.SalaryReportResult and
        /// the same table object is handed back.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            RefreshGrid();

            e.pDatatable = MySalary.SalaryReportResult;

            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Открыть список расчётов зарплаты
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // MySalary is passed by ref, so a choice made in the list changes the Selected values
            // read below.
            FormSalaryReportList MyFormSalaryReportList = new FormSalaryReportList(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ref MySalary);
            MyFormSalaryReportList.ShowDialog();

            if (MyFormSalaryReportList.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                this.textBoxYear.Text = MySalary.SelectedYear;
                this.textBoxMonth.Text = MyVELVETRO_Tools.TranslateString(MyORIS_Interface.GetMonthName(int.Parse(MySalary.SelectedMonth), true, false, MyORIS_Interface.LanguageAbreviation), MyORIS_Interface, "JaldaDor");
                this.textBoxNumber.Text = MySalary.SelectedNumber;
                this.textBoxMacro.Text = MyVELVETRO_Tools.TranslateString(MySalary.SelectedMacro, MyORIS_Interface, "JaldaDor");

                // This refresh goes through BeforeRefreshGrid, which reloads results for the new
                // choice.
                this.dataTreeGridView1.RefreshGrid();
            }
            
        }
        private void toolStripTools_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        //Print
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            // The print split button and the Print menu item both open the grid's print preview.
            dataTreeGridView1.ShowPrintPreview();
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }
        //Find
        private void finedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }
        //Filter
        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void filterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }
        //Sort
        private void sortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }
        //Style
        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void styleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }
        //Export
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }
        //RecordsLog
        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }
        //Refresh
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Refresh from the menu or the F5 button ends in BeforeRefreshGrid, which reloads from
            // the database.
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Both the split button and the menu item only open the drill-down list.
            toolStripButtonDrillDown.ShowDropDown();
        }

        private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        //Form options
        private void toolStripMiscellaneous_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }
        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }
        //Delete
        private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
        {
            // Starts the grid's delete sequence: BeforeStartDelete, then the grid's own work, then
            // AfterEndDelete.
            dataTreeGridView1.DeleteMarkedRecords();
        }

        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            // Progress is started only when the grid asks for it, with the number of rows to
            // delete as its total.
            if (e.IsProgressStart)
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // These are row indexes into MySalary.SalaryReportResult, the table bound to the grid.
            int[] SelectedRowIndexes = e.RowsForDelete;

            // The IN list is built from the rows marked for deletion. For example, IDs 12, 15 and 40
            // give "12,15,40".
            string SelectedRecords = "";

            foreach (int RowIndex in SelectedRowIndexes)
            {
                if (SelectedRecords == "")
                    SelectedRecords = MySalary.SalaryReportResult.Rows[RowIndex]["OA_SalaryResultsID"].ToString();
                else
                    SelectedRecords = SelectedRecords + "," + MySalary.SalaryReportResult.Rows[RowIndex]["OA_SalaryResultsID"].ToString();
            }


            string SQLCommand_DeleteExpenseTemplateTabel = "DELETE [OA_SalaryResults] WHERE OA_SalaryResultsID IN (" + SelectedRecords + ")";
            // With no marked rows nothing is sent, so an empty IN list never reaches the database.
            if (SelectedRecords != "")
                MyORIS_Tools.RunSQLCommand(SQLCommand_DeleteExpenseTemplateTabel, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog);

            // AfterEndDelete calls ProgressFinish once the grid's delete sequence is done.
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Применение фильтра
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // The XML form is kept so FormClosing can save it; the WHERE text is what RefreshGrid
            // uses.
            FilterXML = e.FilterXML;

            Filter = e.SQL_WHERESring;

            RefreshGrid();

            // The reloaded table is handed back so the grid shows the filtered rows.
            e.pDatatable = MySalary.SalaryReportResult;


            Cursor.Current = Cursors.Default;
        }

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // The sort is only stored here; the refresh forced after sorting reloads the data with
            // it.
            SORT_String = e.SortResult;
        }

        #endregion Events

        private void FormSalaryResults_Load(object sender, EventArgs e)
        {
            // Applies the saved size and other form options before showing anything.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Shows errors logged while the constructor and Init ran.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            this.dataTreeGridView1.treeGridView1.Select();

            // Marks the rows whose OA_SalaryResultsID appears in SelectedIDs, so a selection
            // passed in by the caller is shown again.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), this.dataTreeGridView1, "OA_SalaryResultsID");
        }


        private void FormSalaryResults_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MDI mode saves both filter and sort; selection mode saves only the sort, under its
            // "/Selection" key, since the caller supplies the filter.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            else
            {
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyORIS_Interface);
            }

            // Grid style and form options are saved on every close, whatever the mode.
            dataTreeGridView1.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            // Raised last, after settings are saved, with the IDs from buttonOK_Click or the ones
            // passed in when Choose was not used.
            OnGetSalaryResultsID(new GetSalaryResultsIDEventArgs(SelectedIDs, OKClicked));
        }

        #region IncrementNumerator
        #region Delete
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress display that BeforeStartDelete may have started.
            MyORIS_Interface.ProgressFinish();
        }

        #endregion Delete

        #endregion IncrementNumerator
        //Закрытие формы
        private void FormSalaryResults_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys first; in MDI mode Escape and Return are left to
            // the controls.
            if (this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            // Escape closes and Return chooses only when DetectFocusOnFormControll returns true
            // for this form.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                this.Close();

            if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {


            // SelectedIDs is rebuilt from scratch, so the IDs passed in at construction are
            // replaced by the current selection.
            SelectedIDs = "";

            int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();

            if (SelectedRowIndexes != null && SelectedRowIndexes.Length > 0)
            {
                for (int i = 0; i < SelectedRowIndexes.Length; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs = SelectedIDs + ",";

                    // IDs are joined with commas in selection order, so rows with IDs 7 and 9 give
                    // "7,9" and SelectedID ends as 9.
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]]["OA_SalaryResultsID"];

                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]]["OA_SalaryResultsID"].ToString());
                }
            }



            // With nothing selected the grid signals that a choice is needed and the form stays
            // open with SelectedIDs empty.
            if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            // OKClicked and DialogResult are set before Close so FormClosing reports the choice
            // through GetSalaryResultsID.
            OKClicked = true;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        //Копирование
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Copy menu item and toolbar button both copy the marked records through the grid.
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.CopyMarkedRecords();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            button1_Click(null, null);
        }

        private void label2_Click(object sender, EventArgs e)
        {
            button1_Click(null, null);
        }

        private void label4_Click(object sender, EventArgs e)
        {
            button1_Click(null, null);
        }

        /// <summary>
        /// Releases the helpers, the Salary object and the grid after the form has closed and its
        /// settings were saved in FormClosing.
        /// </summary>
        private void FormSalaryResults_FormClosed(object sender, FormClosedEventArgs e)
        {
            //Занимаемая память
            MyVELVETRO_Tools.Dispose();

            //Занимаемая память
            MyORIS_Tools.Dispose();

            //Занимаемая память
            MySalary.Dispose();

            //Занимаемая память
            this.dataTreeGridView1.Dispose();

            // A full garbage collection runs only when the database setting EnableLaunchGCC is
            // "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
        }

        /// <summary>
        /// Closing here goes through FormClosing, which saves settings and raises
        /// GetSalaryResultsID with OKClicked false unless Choose was used.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
