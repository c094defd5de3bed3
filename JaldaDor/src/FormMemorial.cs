/*
 * Shows a read-only grid of ledger rows for one memorial number and level, which is used either as
 * an MDI child or as a selection dialog. The constructor stores the database and connection and
 * calls Init. Init chooses the layout for the show mode, builds the period and currency structure,
 * loads the table and binds it to dataTreeGridView1. After that, the grid's events call back into
 * this form, which reloads data, opens the transaction update form, deletes whole transactions and
 * keeps filter, sort and period settings. Closing saves those settings, raises GetMemorialID with
 * the OK state and disposes the helper objects.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Data.SqlClient;
using System.Reflection;
using System.Resources;
using System.Collections.Generic;
using JaldaDor.Properties;

using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;

namespace JaldaDor
 {
  public partial class FormMemorial : Form, TranslateMDI, RefreshGridMDIForm
   {
    #region ++++++++  1. Variables  ++++++++
    /// <summary>
    /// Backing delegate for the GetMemorialID event. It is written only through the lock-free add
    /// and remove accessors below.
    /// </summary>
    private GetMemorialIDEventHandler lp;

    /// <summary>
    /// Set only by buttonOK_Click after a row is selected. FormMemorial_FormClosed passes it to
    /// GetMemorialID listeners.
    /// </summary>
    private bool OKClicked = false;
    /// <summary>
    /// Memorial number sent to the data layer. It is written into AdditionalParameters as
    /// "&lt;Memorial&gt;n&lt;/Memorial&gt;" and is changed by numericUpDownMemorial after init.
    /// </summary>
    public int Memorial = 1;
    /// <summary>
    /// Identifier passed unchanged to dataTreeGridView1.SetDataSourse together with the tool strips
    /// and the Tools menu.
    /// </summary>
    private string TaskMenuGUID = "721c953f-18ea-4a13-ada5-3b8f43c166d2";

    /// <summary>
    /// Filter in the XML form produced by the grid's filter dialog. In MDI mode it is stored under
    /// the "CurrentFilter" setting when the form closes.
    /// </summary>
    private string FilterXML = "";
    /// <summary>
    /// Sort text taken from AfterConstructSort and persisted on close under a key that depends on
    /// the show mode.
    /// </summary>
    private string SORT_String = "";

    /// <summary>
    /// WHERE clause derived from FilterXML through GetWHERE_From_FilterXML.
    /// </summary>
    private string Filter = "";

    
    VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
    GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
    OA_BusinessObject.Tools MyJaldaDorTools = new OA_BusinessObject.Tools();
    DataTable FieldDescriptionRelation = new DataTable();
    Memorial MyFormMemorial = new Memorial();
    Transaction MyTransaction = new Transaction();
    Account MyAccount = new Account();
    DataTable ListForBrows = new DataTable();
    DataTable DataTable = new DataTable();
    /// <summary>
    /// Scratch DPCC object used only to parse the global-period XML and read its start and end
    /// dates.
    /// </summary>
    DPCC TMP_DPCC = new DPCC();
    
    private string DBName;
    private DataBase ActiveDatabase;
    private System.Resources.ResourceManager LocRM;
    private bool isDBCompactEdition;

    DORVOTRO_Interface MyDORVOTRO_Interface;

    SqlConnection DBConnection;
    /// <summary>
    /// Only one of DBConnection and DBCeConnection is assigned, chosen by isDBCompactEdition in the
    /// constructors.
    /// </summary>
    System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

    private bool ShowChooseButton;
    
    OAFormShowModeENUM OAFormShowMode;
    #region * Public




    /// <summary>
    /// Level sent to the data layer next to Memorial. numericUpDownLevel updates it after init.
    /// </summary>
    public int Level = 0;    

    /// <summary>
    /// Period, currency and cost-centre parameters for the list query. It is copied into and back
    /// out of oucdpcc1, which holds the version the user edits.
    /// </summary>
    private DPCCstruct MyDPCCstruct;

    /// <summary>
    /// Stays true until the last line of Init. While it is true, the spinner ValueChanged handlers
    /// ignore the changes that happen during setup.
    /// </summary>
    private bool InitializingFlag = true;

    System.Drawing.Color NominalColor = System.Drawing.Color.FromArgb(255, 255, 192);

    /// <summary>
    /// Custom accessors that swap the delegate without locks. Each pass reads the current list,
    /// builds a combined or reduced copy and stores it with CompareExchange only if the field still
    /// holds the list that was read.
    /// </summary>
    public event GetMemorialIDEventHandler GetMemorialID
    {
        add
        {
            GetMemorialIDEventHandler lp = this.lp;
            GetMemorialIDEventHandler _tmp;
            do
            {

                _tmp = lp;
                GetMemorialIDEventHandler nlp = (GetMemorialIDEventHandler)System.Delegate.Combine(_tmp, value);
                // CompareExchange returns the value it found. If another thread changed this.lp in
                // the meantime, that value differs from _tmp and the loop retries with it, so no
                // subscription is lost.
                lp = System.Threading.Interlocked.CompareExchange<GetMemorialIDEventHandler>(ref this.lp, nlp, _tmp);

            }
            while (lp != _tmp);
        }
        remove
        {
            GetMemorialIDEventHandler lp = this.lp;
            GetMemorialIDEventHandler _tmp;
            do
            {

                _tmp = lp;
                // Delegate.Remove returns null when the last handler is removed, and
                // OnGetMemorialID then treats the event as having no listeners.
                GetMemorialIDEventHandler nlp = (GetMemorialIDEventHandler)System.Delegate.Remove(_tmp, value);
                lp = System.Threading.Interlocked.CompareExchange<GetMemorialIDEventHandler>(ref this.lp, nlp, _tmp);

            }
            while (lp != _tmp);
        }
    }

    /// <summary>
    /// Raised once, from FormMemorial_FormClosed, with an empty ID string and the OKClicked flag.
    /// </summary>
    protected virtual void OnGetMemorialID(GetMemorialIDEventArgs e)
    {
        // Reads the field twice, once to test and once to call. A handler removed on another
        // thread between the two reads can still be called or leave null.
        if (this.lp != null)
        {
            this.lp(this, e);
        }
    }



    #endregion * Public
    #endregion ++++++  Variables  ++++++

    #region ++++++++  2. Constructors  ++++++++
    /// <summary>
    /// MDI-style constructor. The period comes from saved settings inside Init, and the Choose
    /// button is hidden by the MDI branch there.
    /// </summary>
    public FormMemorial(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
    {
        isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

        OAFormShowMode = pOAFormShowMode;
        ActiveDatabase = pActiveDatabase;
        DBName = pActiveDatabase.DatabaseName;
        // Compact-edition databases get the SqlServerCe connection. Every other database gets the
        // SqlClient connection.
        if (isDBCompactEdition)
        {
            DBCeConnection = pActiveDatabase.DBCeConnection;
        }
        else
        {
            DBConnection = pActiveDatabase.DBConnection;
        }
        MyDORVOTRO_Interface = pDORVOTRO_Interface;

        // InitializeComponent has to run before Init, because Init changes the controls it
        // creates.
        this.InitializeComponent();
        this.ShowInTaskbar = true;

        try
        {
            this.Init();
        }
        catch (Exception e)
        {
            ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
        }
    }
    #endregion +++++  Constructors  ++++++

    /// <summary>
    /// Selection-dialog constructor. The caller supplies the DPCC structure, the starting memorial
    /// and level, and whether Choose and Close are shown.
    /// </summary>
    public FormMemorial(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, DPCCstruct pDPCC, int Memorial = 0, int Level = 0, bool pShowChooseButton = true)
    {
      this.isDBCompactEdition= pActiveDatabase.isDBCompactEdition;
      this.OAFormShowMode = pOAFormShowMode;
      this.ActiveDatabase= pActiveDatabase;
      MyDPCCstruct = pDPCC;
      this.Memorial= Memorial;
      this.Level= Level;
      this.DBName = pActiveDatabase.DatabaseName;
      this.ShowChooseButton= pShowChooseButton;
      if (this.isDBCompactEdition)
      {
        this.DBCeConnection = pActiveDatabase.DBCeConnection;
      }
      else
      {
        this.DBConnection = pActiveDatabase.DBConnection;
      }
      this.MyDORVOTRO_Interface = pDORVOTRO_Interface;

      this.InitializeComponent();

        this.ShowInTaskbar = true;

        if (this.Owner == null)
        {
            this.ShowInTaskbar = true;
        }
        else
        {
            this.ShowInTaskbar = false;
        }

        try
        {
            this.Init();
        }
        catch (Exception e)
        {
            ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
        }
    }


    /// <summary>
    /// Builds the form state in a fixed order: mode-specific layout and period, then a default
    /// period, filter and sort, currency rules, the DPCC control, and finally the data load and
    /// grid binding.
    /// </summary>
    private void Init()
    {
      string DFCC_XMLString;
      bool IsSetGlobalPeriod;
      string TMP_DPCC_XMLString;

      if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
      {
        Cursor.Current = Cursors.WaitCursor;

        MinimumSize = new Size(0, 0);

        this.buttonOK.Visible = false;
        this.buttonClose.Visible = false;

        // In MDI mode the hidden button row is added to the grid's height.
        dataTreeGridView1.Height += buttonOK.Height;

        // The saved DPCC XML is keyed by form name and database, for example
        // "FormMemorial/<DBName>". oucdpcc1_OUCCDPCCChanged writes it under the same key.
        DFCC_XMLString = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, "", MyDORVOTRO_Interface, true);
        oucdpcc1.SetXML_ToDPCCstruct(DFCC_XMLString);
        MyDPCCstruct = oucdpcc1.MyDPCCstruct;

        IsSetGlobalPeriod = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "SetGlobalPeriod/" + DBName, "true", MyDORVOTRO_Interface, true));
        // When the global-period setting is on (it defaults to "true"), only the start and end
        // dates of the global period replace the saved ones. The other DPCC fields stay as saved.
        if (IsSetGlobalPeriod)
        {
          TMP_DPCC_XMLString = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
          TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(TMP_DPCC_XMLString);

          MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
          MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;
        }
      }
      else
      {
        Application.UseWaitCursor = true;
        Application.DoEvents();

        MinimizeBox = false;

        // Dialog mode shows the three tool strips and sets them side by side. Each strip starts at
        // the right edge of the previous one.
        toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

        toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

        toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
        toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

        oucdpcc1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

        if (!ShowChooseButton)
        {
            buttonOK.Visible = false;
            buttonClose.Visible = false;
            // The grid fills the space between the DPCC control and the button row. With the
            // designer values, 490 - 25 - 56 - 2 = 407, plus 24 = 431 when the buttons are hidden.
            dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height + buttonOK.Height - 2;
        }
        else
        {
            dataTreeGridView1.Height = buttonOK.Location.Y - oucdpcc1.Location.Y - oucdpcc1.Height - 2;
        }



      }

        // A start date still equal to MinValue means no period was set. The period then starts at
        // FullPeriodStart and ends on 1 January of the next year, so a start in year Y gives an
        // end of 1 January of Y+1.
        if (MyDPCCstruct.DiapazonStartDate == DateTime.MinValue)
        {
            OA_BusinessObject.Tools MyJaldaDorTools = new OA_BusinessObject.Tools();
            MyDPCCstruct.DiapazonStartDate = MyJaldaDorTools.FullPeriodStart(ActiveDatabase);
            MyDPCCstruct.DiapazonEndDate = new DateTime(MyDPCCstruct.DiapazonStartDate.Year + 1, 1, 1);
        }


        // Insert, update and delete stay off in the grid. The matching Before* handlers below take
        // over those actions and cancel the grid's own handling.
        dataTreeGridView1.EnableInsert = false;
        dataTreeGridView1.EnableUpdate = false;
        dataTreeGridView1.EnableDelete = false;

        dataTreeGridView1.EnableCopy = true;

        dataTreeGridView1.EnableQuickSearch = true;
        dataTreeGridView1.EnablePrint = true;
        dataTreeGridView1.EnableFined = true;
        dataTreeGridView1.EnableExport = true;
        dataTreeGridView1.EnableImport = true;
        dataTreeGridView1.EnableStyle = true;
        dataTreeGridView1.EnableRecordLog = true;
        dataTreeGridView1.EnableSort = false;
        dataTreeGridView1.EnableFilter = true;
        dataTreeGridView1.EnableRefresh = true;
        dataTreeGridView1.EnableFormOptions = true;
        dataTreeGridView1.EnableDrillDown = true;
        dataTreeGridView1.EnableExpandAll = true;
        dataTreeGridView1.EnableCollapsAll = true;

        // Filter and sort are stored per mode. The MDI child uses "Name/DBName", and the dialog
        // reads only the sort, from "Name/Selection" + DBName. FormMemorial_FormClosed writes back
        // to the same keys.
        if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
        {
          FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
          if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
          {
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
          }

          SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
        }
        else
        {
            // In dialog mode FilterXML is taken from Filter, which at this point still holds its
            // field initializer value.
            FilterXML = Filter;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            if (SORT_String == "")
            {
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
            }
        }

        // A single-currency license always forces the register currency.
        if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
        {
            if (MyDPCCstruct.CurrenciesIDs != ActiveDatabase.RegisterCurrenciesID.ToString())
            {
                MyDPCCstruct.CurrenciesIDs = ActiveDatabase.RegisterCurrenciesID.ToString();
            }
        }
        // A multi-currency license turns "-1" into "0".
        if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_MultyCurrency && MyDPCCstruct.CurrenciesIDs == "-1")
        {
            MyDPCCstruct.CurrenciesIDs = "0";
        }

        // The currency and period fields must be final before this call, because INIT_MyDPCCstruct
        // hands the structure to oucdpcc1 and the display text is built from it.
        INIT_MyDPCCstruct();

        oucdpcc1.SetStructToRichText();

        // A failed load only shows the collected errors. Binding continues with whatever DataTable
        // holds.
        if (!MyFormMemorial.ListFillData(ActiveDatabase, ref DataTable, MyDPCCstruct, Memorial, Level, 0, 0))
        {
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
              Assembly.GetExecutingAssembly().FullName, true);
        }

        MyVELVETRO_Tools.CreateFieldDescriptionTable(ref FieldDescriptionRelation);
        // Adds the ID column to the field description table. The values follow the column layout
        // that CreateFieldDescriptionTable sets up.
        FieldDescriptionRelation.Rows.Add(new Object[] { "ID", "ID", "ID", "", "", "", false, true, false, false, ColumnEditTypeENUM.NumericBox });

        dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
        dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, FieldDescriptionRelation, MyFormMemorial.ViewName, this.Name,
           MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

        TranslateMDIForm();

        TranslateStartAndFinalRecord();

        if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
        {
          Cursor.Current = Cursors.Default;
        }
        else
        {
          Application.UseWaitCursor = false;
        }


        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
          Assembly.GetExecutingAssembly().FullName, true);

        // Cleared last, so the spinners respond only once the grid is bound.
        InitializingFlag = false;

    }

    /// <summary>
    /// Sets which tabs and check boxes the DPCC control shows, then initializes the control with
    /// the structure by reference.
    /// </summary>
    private void INIT_MyDPCCstruct()
    {
      MyDPCCstruct.ShowDiapazonTab = true;
      MyDPCCstruct.ShowCurrencyTab = true;
      MyDPCCstruct.ShowCostCentreTab = true;
      MyDPCCstruct.ShowCostUnitTab = true;

      MyDPCCstruct.ShowDiapazon = true;
      MyDPCCstruct.ShowDiapazonSplit = false;

      MyDPCCstruct.ShowConsolidateCurrencies = true;
      MyDPCCstruct.ChooseOneCurrency = true;


      MyDPCCstruct.ShowCrossRateCheckBox = false;
      MyDPCCstruct.ShowZeroResultsCheckBox = false;
      MyDPCCstruct.ShowStockValuesCheckBox = false;
      MyDPCCstruct.ShowIncludeInternalTurnsCheckBox = false;
      MyDPCCstruct.ShowShowableUnitsCheckBox = false;
      MyDPCCstruct.ShowStockAccountBalanceAveragingCheckBox = false;

      MyDPCCstruct.ShowEquivalentCheckBox = false;
      MyDPCCstruct.ShowEquivalentCheckBox2 = false;


      oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
      // This is written after InitOUCDPCC because it goes into the control's own copy of the
      // structure. For memorial 3 at level 1 it gives "<Memorial>3</Memorial><Level>1</Level>".
      oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Memorial>" + this.Memorial + "</Memorial><Level>" +this.Level+ "</Level>";
    }


    /// <summary>
    /// Reloads DataTable for the current Memorial, Level and DPCC values. The grid handlers pass
    /// the new table back through e.pDatatable.
    /// </summary>
    private void RefreshGrid()
    {
      this.DataTable = null;
      if (ActiveDatabase.EnableLaunchGCC == "1")
      {
        // A full collection is forced only when the database setting EnableLaunchGCC is "1".
        GC.Collect();
      }

      // Rebuilt on each refresh, so spinner changes to Memorial and Level reach the query.
      oucdpcc1.MyDPCCstruct.AdditionalParameters = "<Memorial>" + this.Memorial + "</Memorial><Level>" + this.Level + "</Level>";

      // The control's structure wins over the field, so edits made in oucdpcc1 are used.
      MyDPCCstruct = oucdpcc1.MyDPCCstruct;
      MyFormMemorial.ListRefresh(ref this.DataTable, this.Memorial, Level, MyDPCCstruct);
      MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
        Assembly.GetExecutingAssembly().FullName, true);

      TranslateStartAndFinalRecord();

      HideColumns();

    }



    private void TranslateStartAndFinalRecord()
    {

    }

    #region ++++++++++++  Interface functions  ++++++++++++
    public void TranslateMDIForm()
    {
      LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
    }

    /// <summary>
    /// Unlike Init, this always applies the global-period dates and does not check the
    /// SetGlobalPeriod setting. It then reinitializes the DPCC control and refreshes the grid.
    /// </summary>
    public void RefreshGridMDIForm()
    {

      string TMP_DPCC_XMLString;
      TMP_DPCC_XMLString = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + DBName, "", MyDORVOTRO_Interface, true);
      TMP_DPCC.Structure = TMP_DPCC.SetXML_ToDPCCstruct(TMP_DPCC_XMLString);

      MyDPCCstruct.DiapazonStartDate = TMP_DPCC.DiapazonStartDate;
      MyDPCCstruct.DiapazonEndDate = TMP_DPCC.DiapazonEndDate;

      this.oucdpcc1.InitOUCDPCC(ActiveDatabase, MyDORVOTRO_Interface, ref MyDPCCstruct);
      this.oucdpcc1.SetStructToRichText();

      this.dataTreeGridView1.RefreshGrid();
    }

    #endregion ----------  Interface functions  ------------

    #region ++++++++++++++  Events  ++++++++++++++
    /// <summary>
    /// Restores the saved form options, shows any errors collected during construction, and puts
    /// focus on the inner tree grid.
    /// </summary>
    private void FormMemorial_Load(object sender, EventArgs e)
    {
        MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

        if (ActiveDatabase.ErrorsCount() > 0)
        {
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        this.dataTreeGridView1.treeGridView1.Select();
    }

    /// <summary>
    /// The grid requests new data here. The table built by RefreshGrid is handed back through
    /// e.pDatatable.
    /// </summary>
    private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        this.RefreshGrid();
        e.pDatatable = this.DataTable;
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        this.dataTreeGridView1.Focus();

    }

    private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        // The WHERE text is rebuilt only in MDI mode. In both modes the data is reloaded and
        // returned to the grid.
        this.FilterXML = e.FilterXML;

        if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
        {
            this.Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
        }

        this.RefreshGrid();
        e.pDatatable = this.DataTable;

        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }

    /// <summary>
    /// Needs at least one selected row. Without one, the grid is asked to show its required-field
    /// alarm and the form stays open.
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e)
    {
        int[] SelectedRows = this.dataTreeGridView1.GetSelectedRowIndexes();
        if (SelectedRows == null || SelectedRows.Length == 0)
        {
            this.dataTreeGridView1.AlarmIsReaqired();
            return;
        }

        // Set before Close, so FormClosed reports true to GetMemorialID listeners.
        OKClicked = true;

        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    private void buttonClose_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    #region >>> MenuStrip events <<<
    //******************MenuStrip******************
    private void finedToolStripMenuItem_Click(object sender, EventArgs e)
    {
        dataTreeGridView1.ShowFormFind();
    }

    private void printToolStripMenuItem_Click(object sender, EventArgs e)
    {
        dataTreeGridView1.ShowPrintPreview();
    }

    private void filterToolStripMenuItem_Click(object sender, EventArgs e)
    {
        dataTreeGridView1.ShowFormFilter();
    }

    private void styleToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // HideColumns runs after the style dialog, as it does after AfterSetStyle and DPCC
        // changes.
        dataTreeGridView1.ShowFormStyle();
        HideColumns();
    }

    private void exportToolStripMenuItem_Click(object sender, EventArgs e)
    {
        dataTreeGridView1.ShowFormExport("");
    }

    private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
    {
        dataTreeGridView1.RefreshGrid();
    }
    #endregion >>> MenuStrip events <<<

    #region >>> Button events <<<
    //*****************Button Events******************
    private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
    {
        dataTreeGridView1.ShowPrintPreview();
    }

    private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
    {
        dataTreeGridView1.ShowFormFilter();
    }

    private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
    {
        dataTreeGridView1.ShowFormStyle();
        HideColumns();
    }

    private void toolStripButtonExport_Click(object sender, EventArgs e)
    {
        dataTreeGridView1.ShowFormExport("");
    }

    private void toolStripButtonRefresh_Click(object sender, EventArgs e)
    {
        dataTreeGridView1.RefreshGrid();
    }
    //----------------  Button 'Drill down'----------------
    private void toolStripButtonDrillDown_Click(object sender, EventArgs e)
    {
        Rectangle rect = toolStripButtonDrillDown.Bounds;

        Point newPosition = new Point(rect.Left, rect.Top + rect.Height);
    }

    private void drillDownToolStripMenuItem_Click(object sender, EventArgs e)
    {
        Rectangle rect = drillDownToolStripMenuItem.Bounds;

        Point newPosition = new Point(rect.Left, rect.Top + rect.Height);
    }
    //---------------  Button 'Drill down' end-----------------
    #endregion >>> Button events <<<

    #region >>> Sort Button events <<<
    //-----------------Sort Button events----------------
    private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
    {
        dataTreeGridView1.ShowFormSort();
    }

    private void sortToolStripMenuItem_Click(object sender, EventArgs e)
    {
        dataTreeGridView1.ShowFormSort();
    }

    /// <summary>
    /// Only stores the sort text. It is saved when the form closes.
    /// </summary>
    private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
    {
        this.SORT_String = e.SortResult;
    }
    //-------------Sort Button events end----------------
    #endregion >>> Sort Button events <<<

    private void FormMemorial_KeyDown(object sender, KeyEventArgs e)
    {
        // An MDI child ignores these keys. In dialog mode KeyPreview, set in the designer, lets
        // the form see Escape and Enter before its controls do.
        if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
        {
            return;
        }

        if (e.KeyCode == Keys.Escape)
        {
            // Escape closes the dialog only when DetectFocusOnFormControll returns true.
            if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }
        }

        if (e.KeyCode == Keys.Return)
        {
            if (this.ShowChooseButton)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    // Enter acts like Choose, but only when the Choose button is shown.
                    buttonOK_Click(null, null);
                }
            }
        }

    }

    private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
    {
        // The style is saved and columns are re-hidden only when the grid reports a new style.
        if (e.IsStyleNew)
        {
            this.dataTreeGridView1.SaveGridStyle();
            HideColumns();
        }

    }

    private void dataTreeGridView1_BeforePrint(object sender, BeforePrintArgs e)
    {
        // The print header joins the period text, the form caption and the memorial spinner value,
        // for example "<period text> Memorial N: 3".
        e.PrintHeaderComment = this.oucdpcc1.DPCCRichText.Text + " " + this.Text + " N: " + this.numericUpDownMemorial.Value;
    }

    private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
    {
        this.ShowFormOptions();
    }

    private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.ShowFormOptions();
    }

    private void ShowFormOptions()
    {
        this.dataTreeGridView1.ShowFormOptions();
        
    }

    /// <summary>
    /// Drill-down and miscellaneous actions get the DPCC structure currently held by oucdpcc1.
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
    /// Receives IDs from another form as comma-separated text. "-1" means reload everything.
    /// Otherwise each listed ID is reloaded and merged into the grid's source table.
    /// </summary>
    private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
    {
      Entries ForSyncronization;
      DataTable TMPDataTable;
      string[] ReturnValues;
      MethodInvoker MethodInvokerForRefreshGrid;
      string IDList;
      int ParsedID;

      if (e.ReturnValue.Trim() == "-1")
      {
        // This handler may run off the grid's thread, so the refresh is marshalled to that thread
        // through Invoke.
        if (this.dataTreeGridView1.InvokeRequired)
        {
          MethodInvokerForRefreshGrid = delegate()
          {
            dataTreeGridView1.RefreshGrid();
          };
          this.dataTreeGridView1.Invoke(MethodInvokerForRefreshGrid);
        }
        return;
      }

      IDList = "";
      // Only tokens that parse as integers go into the IN list. For example, "12, x, 7" becomes
      // "12,7".
      foreach (string IDValue in e.ReturnValue.Split(','))
      {
        if (Int32.TryParse(IDValue.Trim(), out ParsedID))
        {
          IDList += (IDList == "" ? "" : ",") + ParsedID.ToString();
        }
      }

      ForSyncronization = new Entries();
      TMPDataTable = new DataTable();
      // Loads the matching entry rows into TMPDataTable using the control's current DPCC
      // structure.
      ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, oucdpcc1.MyDPCCstruct, 0,
        ForSyncronization.IDFieldName + " IN (" + IDList + ")", "", false, 0);

      // Stops when ShowErrorMessage returns true after the load.
      if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
        Assembly.GetExecutingAssembly().FullName, true))
      {
        return;
      }
      ReturnValues = e.ReturnValue.Split(',');
      if(ReturnValues.Length == 0)
      {
        return;
      }
      // The merge runs on the grid's thread. Each returned ID's row is synchronized from
      // TMPDataTable into the grid's source table, and the grid is then repainted.
      if (this.dataTreeGridView1.InvokeRequired)
      {
        MethodInvokerForRefreshGrid = delegate()
        {
          DataTable OwnerDataTable = dataTreeGridView1.SourceDataTable;
          for (int i = 0; i < ReturnValues.Length; i++)
          {
            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref OwnerDataTable,
              ForSyncronization.IDFieldName, ReturnValues[i]);
          }
          this.dataTreeGridView1.Refresh();
        };
        this.dataTreeGridView1.Invoke(MethodInvokerForRefreshGrid);
      }
    }

    /// <summary>
    /// Cancels the grid's own row delete. After the user confirms, every transaction owning a
    /// selected row is deleted with all of its entries.
    /// </summary>
    private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
    {
      int[] TransactionID;
      int TMPTransactionID;

      e.Cancel = true;

      int i;

      if (System.Windows.Forms.MessageBox.Show(
        MyVELVETRO_Tools.TranslateString(
        @"<T>This action will delete transaction with all entries!</T>" + "\n" + "\n" +
        @"<T>If you want delete only selected entry, do this from transaction update form.</T>" + "\n" + "\n" +
        @"<T>Delete transaction with all entries anyway?</T>", MyDORVOTRO_Interface, "JaldaDor"),
        MyVELVETRO_Tools.TranslateString("Delete transaction", MyDORVOTRO_Interface, "JaldaDor"),
        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
      {
        // The array has one slot per selected row, and zero marks a free slot. Each row's
        // transaction ID goes into the first free slot unless it is already stored, so rows with
        // transactions 5, 5 and 8 give [5, 8, 0].
        TransactionID = new int[e.RowsForDelete.Length];

        for (i = 0; i < e.RowsForDelete.Length; i++)
        {
          TMPTransactionID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[e.RowsForDelete[i]]
            ["OA_TransactionsID"].ToString());
          for (int j = 0; j < e.RowsForDelete.Length; j++)
          {
            if (TransactionID[j] == 0)
            {
              TransactionID[j] = TMPTransactionID;
              break;
            }
            if (TransactionID[j] == TMPTransactionID)
            {
              break;
            }
          }
        }

        MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

        for (i = 0; i < e.RowsForDelete.Length; i++)
        {
          MyDORVOTRO_Interface.Progress(i);

          // The first zero slot ends the list of distinct transactions, so this relies on real
          // transaction IDs never being 0.
          if (TransactionID[i] == 0)
          {
            break;
          }
          // The first failed delete shows the errors and stops. Transactions deleted before it
          // stay deleted.
          if (!MyTransaction.Delete(TransactionID[i], ActiveDatabase, true))
          {
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            break;
          }

          // Removes that transaction's rows locally rather than reloading the grid.
          this.deleteEntriesFromList(TransactionID[i].ToString());
        }
        MyDORVOTRO_Interface.ProgressFinish();
        this.dataTreeGridView1.RefreshStatistics();
      }
    }

    /// <summary>
    /// Deletes every source row with the given OA_TransactionsID. AcceptChanges then drops them
    /// from the table for good.
    /// </summary>
    private void deleteEntriesFromList(string OA_TransactionsID)
    {
      foreach (DataRow Row in this.dataTreeGridView1.SourceDataTable.Select("OA_TransactionsID='" + OA_TransactionsID + "'"))
      {
        Row.Delete();
      }
      this.dataTreeGridView1.SourceDataTable.AcceptChanges();
    }


    /// <summary>
    /// Import is always cancelled, and the user is pointed to the menu path in the message.
    /// </summary>
    private void dataTreeGridView1_BeforeImport(object sender, BeforeImportArgs e)
    {
      e.Cancel = true;

      string TMPString;

      TMPString =
        MyVELVETRO_Tools.TranslateString(@"<T>For import transaction(s) use menu</T> [<T>Tasks</T>]-[<T>Accounting</T>]-[<T>Results</T>]-[<T>Transactions</T>].",
        MyDORVOTRO_Interface, "JaldaDor");

      System.Windows.Forms.MessageBox.Show(TMPString,
        MyVELVETRO_Tools.TranslateString("Import", MyDORVOTRO_Interface, "JaldaDor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// The grid's insert is cancelled, and the transaction update form opens in action 0 with ID 0.
    /// </summary>
    private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
    {
      e.Cancel = true;

      this.CallFormUpdate(0, e.AddChild);
    }

    /// <summary>
    /// Action 2 returns at once. Action 0 opens an empty transaction form. A higher action opens
    /// the form for the current row's transaction and entry, with the current column name as
    /// ObjectName.
    /// </summary>
    private void CallFormUpdate(int pUpdateAction, bool AddChild)
    {
      if (pUpdateAction == 2)
      {
        return;
      }

      int ColIndex = dataTreeGridView1.GetGridViewColIndex();
      int RowIndex = dataTreeGridView1.GetGridViewRowIndex();

      int ID = 0, IDEntry = 0;

      string ObjectName = "";

      if (pUpdateAction > 0)
      {
        // Int32.Parse throws if the current row has an empty or non-numeric OA_TransactionsID or
        // OA_EntriesID.
        ID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_TransactionsID"].ToString());
        IDEntry = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["OA_EntriesID"].ToString());

        ObjectName = dataTreeGridView1.treeGridView1.Columns[ColIndex].Name;
      }

      FormTransactionsUpdate TransactionUpdate = new FormTransactionsUpdate(pUpdateAction,
        ID, ActiveDatabase, MyDORVOTRO_Interface, IDEntry, ObjectName, (Transaction)null, true);

      // The update form is shown non-modally. Its result comes back later through
      // GetTransactionUpdateID.
      TransactionUpdate.GetTransactionUpdateID += new GetTransactionUpdateIDEventHandler(this.GetTransactionUpdateID);
      TransactionUpdate.Show();
    }

    private void GetTransactionUpdateID(object selder, GetTransactionUpdateIDEventArgs e)
    {
      int ColIndex;
      int RowIndex;

      DataTable TMPDataTable = new DataTable();
      Entries LocEntries = new Entries();

      // Results are acted on only when the update form was confirmed. The transaction's entries
      // are loaded first.
      if (e.OKClicked)
      {
        ColIndex = dataTreeGridView1.GetGridViewColIndex();
        RowIndex = dataTreeGridView1.GetGridViewRowIndex();
        if (LocEntries.ListFillData(ActiveDatabase, ref TMPDataTable, new DPCCstruct(), 0, "[OA_TransactionsID]=" + e.IDValue, "", false, 0))
        {
          // For actions 0 and 1 the grid is refreshed and the method returns, so the position
          // restore below is skipped.
          if (e.UpdateAction == 0)
          {
            dataTreeGridView1.RefreshGrid();
            return;
          }
          if (e.UpdateAction == 1)
          {
            dataTreeGridView1.RefreshGrid();
            return;
          }
        }
        else
        {
          MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
            Assembly.GetExecutingAssembly().FullName, true);
        }
        // Reached after a failed load or another action. It restores the cell position read before
        // the load.
        dataTreeGridView1.CurrentRowIndex = RowIndex;
        dataTreeGridView1.CurrentColumnIndex = ColIndex;
      }
    }



    /// <summary>
    /// The grid's own log is cancelled. The record log for the row's transaction is shown, with ID
    /// 0 when no row is selected.
    /// </summary>
    private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
    {
      e.Cancel = true;

      int ID = 0;
      if (e.RowIndex >= 0)
        ID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());

      FormRecordLog FormLog = new FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Transactions",
        ID, false, "");
      FormLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
      FormLog.Show();
    }

    private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
    {
      e.Cancel = true;

      // The first and last rows of the source table never open the update form.
      if (dataTreeGridView1.CurrentRowIndex == 0 ||
          dataTreeGridView1.CurrentRowIndex == dataTreeGridView1.SourceDataTable.Rows.Count - 1)
      {
        return;
      }

      this.CallFormUpdate(1, false);
    }



    #endregion ++++++++++  Events  ++++++++++


    private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
    }

    private void dataTreeGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
    {
    }


    #region All buttons
    private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.dataTreeGridView1.InsertNewRecord();
    }

    private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
    {

    }

    private void updateToolStripMenuItem_Click(object sender, EventArgs e)
    {

    }

    private void toolStripButtonUpdate_Click(object sender, EventArgs e)
    {

    }

    private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
    {

    }

    private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
    {

    }
    #endregion All buttons

    /// <summary>
    /// Saves filter, sort, grid style and form options under the same keys Init reads. It then
    /// notifies GetMemorialID listeners and disposes the helper objects and the grid.
    /// </summary>
    private void FormMemorial_FormClosed(object sender, FormClosedEventArgs e)
    {
        if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
        {
            MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, this.FilterXML, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, this.SORT_String, MyDORVOTRO_Interface);
        }
        else
        {
            MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, this.SORT_String, MyDORVOTRO_Interface);
        }

        dataTreeGridView1.SaveGridStyle();
        MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

        // Raised after the settings are saved and before the helpers are disposed.
        OnGetMemorialID(new GetMemorialIDEventArgs("", OKClicked));

        this.DataTable = null;
        this.FieldDescriptionRelation = null;
        this.ListForBrows = null;


        MyVELVETRO_Tools.Dispose();
        MyDORVOTRO_Tools.Dispose();
        MyJaldaDorTools.Dispose();

        MyFormMemorial.Dispose();
        MyTransaction.Dispose();
        MyAccount.Dispose();

        this.dataTreeGridView1.Dispose();

        if (ActiveDatabase.EnableLaunchGCC == "1")
        {
            GC.Collect();
        }

    }

    private void HideColumns()
    {
    }

    //----------------Button Bar-------------------------
    private void toolStripButtonFined_Click(object sender, EventArgs e)
    {
        dataTreeGridView1.ShowFormFind();
    }
    //----------------Button Bar end---------------------

    private bool IsNumeric(object Expression)
    {
        if (Expression == null || Expression is DateTime)
            return false;

        if (Expression is Int16 || Expression is Int32 || Expression is Int64 || Expression is Decimal || Expression is Single || Expression is Double || Expression is Boolean)
            return true;
        try
        {
            if (Expression is string)
                Double.Parse(Expression as string);
            else
                Double.Parse(Expression.ToString());
            return true;

        }
        catch { } // just dismiss errors but return false

        return false;
    }

    /// <summary>
    /// In MDI mode the edited DPCC structure is saved under the key Init reads, and the grid is
    /// refreshed in both modes.
    /// </summary>
    private void oucdpcc1_OUCCDPCCChanged(object sender, OUCCDPCCEventArgs e)
    {
        if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
        {
            MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + this.DBName, this.oucdpcc1.GetXML_FromDPCCstruct(), MyDORVOTRO_Interface);
        }
        dataTreeGridView1.RefreshGrid();

        HideColumns();
    }

    /// <summary>
    /// Ignored during init. After that, the grid refreshes only when the whole-number value differs
    /// from Memorial. The designer limits the spinner to 1 through 99.
    /// </summary>
    private void numericUpDownMemorial_ValueChanged(object sender, EventArgs e)
    {
        if (InitializingFlag)
        {
            return;
        }

        if (Convert.ToInt32(numericUpDownMemorial.Value) != Memorial)
        {
            this.Memorial = Convert.ToInt32(numericUpDownMemorial.Value);
            dataTreeGridView1.RefreshGrid();
        }
    }

    /// <summary>
    /// Same rule as the Memorial spinner, for Level, which the designer limits to 0 through 99.
    /// </summary>
    private void numericUpDownLevel_ValueChanged(object sender, EventArgs e)
    {
        if (InitializingFlag)
        {
            return;
        }

        if (Convert.ToInt32(numericUpDownLevel.Value) != Level)
        {
            this.Level = Convert.ToInt32(numericUpDownLevel.Value);
            dataTreeGridView1.RefreshGrid();
        }
    }

    private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
    {
        toolStripButtonDrillDown.ShowDropDown();
    }

    /// <summary>
    /// The progress bar is started only when the grid sets IsProgressStart. Progress(-1) is sent on
    /// every call, and AfterEndDelete finishes the bar.
    /// </summary>
    private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
    {
        if (e.IsProgressStart)
        {
            MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
        }
        MyDORVOTRO_Interface.Progress(-1);
    }

    private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
    {
        MyDORVOTRO_Interface.ProgressFinish();
    }

    private void copyToolStripMenuItem_Click(object sender, EventArgs e)
    {
        dataTreeGridView1.CopyMarkedRecords();
    }

    private void toolStripButtonCopy_Click(object sender, EventArgs e)
    {
        dataTreeGridView1.CopyMarkedRecords();
    }

    }
  }
