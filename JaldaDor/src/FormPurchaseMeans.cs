/*
 * Shows purchase-means records in a tree grid, either as an MDI child that fills its window or as
 * a selection dialog with toolbars and Choose and Close buttons. The constructor stores the
 * database and mode, then Init reads the saved or passed-in filter and sort, fills DataTable
 * through PurchaseMeans.ListFillData and hands it to the grid. The grid's Before/After events call
 * back into this form: inserts and updates open FormPurchaseMeansUpdate, deletes, copy, paste and
 * import write through PurchaseMeans objects, and refreshes reload DataTable with the current
 * Filter and SORT_String. On closing, the filter and sort are saved under keys built from the form
 * name and database name, and GetPurchaseMeansID reports the chosen IDs and whether Choose was
 * pressed. Errors pile up on the shared database object and are shown through ShowErrorMessage.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VELVETRO;
using OA_InterfaceOptions;
using GalmeBex;
using OA_BusinessObject;

namespace JaldaDor
{
  public partial class FormPurchaseMeans : Form, TranslateMDI
  {
    #region Form variables

    /// <summary>
    /// Passed unchanged to the grid in SetDataSourse.
    /// </summary>
    string TaskMenuGUID = "3BABBDD7-CCCB-4698-A1B2-52A4D0FBAA5D";
    /// <summary>
    /// Comma-separated column names used by the grid's import and by BackTranslateDatatableColumns
    /// in ListImportData; CheckImportDataTableColumns separately requires the ID field and Name.
    /// </summary>
    string ColumnNamesForImport = "OA_PurchaseMeansID,Name";
    /// <summary>
    /// Comma-separated record IDs: set by the second constructor, used in Load to preselect rows,
    /// rebuilt by buttonOK_Click and reported by GetPurchaseMeansID on close.
    /// </summary>
    public string SelectedIDs = "";

    /// <summary>
    /// Filter in the XML form the grid builds and the settings store; saved on close in MDI mode.
    /// </summary>
    string FilterXML = "";
    /// <summary>
    /// Sort passed to the grid and to ListRefresh; replaced by each AfterConstructSort and saved on
    /// close.
    /// </summary>
    string SORT_String = "";
    /// <summary>
    /// WHERE text derived from FilterXML by GetWHERE_From_FilterXML; the second constructor's
    /// pFilter_String is first placed here and Init then treats it as filter XML.
    /// </summary>
    string Filter = "";

    VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
    GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
    OA_BusinessObject.PurchaseMeans MyPurchaseMeans = new OA_BusinessObject.PurchaseMeans();

    /// <summary>
    /// Named after its type; RefreshGrid sets it to null and ListRefresh refills it by ref, so
    /// handlers must read it after RefreshGrid returns.
    /// </summary>
    DataTable DataTable = new DataTable();

    #endregion

    private string DBName;
    private OA_BusinessObject.DataBase ActiveDatabase;
    private ResourceManager LocRM;
    private bool isDBCompactEdition = false;
    private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
    private System.Data.SqlClient.SqlConnection DBConnection;
    private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
    /// <summary>
    /// Stays false when the first constructor is used, so in dialog mode that form hides both
    /// Choose and Close and Return does not choose.
    /// </summary>
    private bool ShowChooseButton;
    private OAFormShowModeENUM OAFormShowMode;

    public int SelectedID = 0;
    /// <summary>
    /// Set only by buttonOK_Click just before closing, so GetPurchaseMeansID can tell a choice from
    /// any other close.
    /// </summary>
    private bool OKClicked = false;

    #region GetPurchaseMeansID for service call
    
    /// <summary>
    /// Raised once from FormClosing with SelectedIDs and OKClicked.
    /// </summary>
    public event GetPurchaseMeansIDEventHandler GetPurchaseMeansID;
    /// <summary>
    /// Only raised when a handler is attached.
    /// </summary>
    protected virtual void OnGetPurchaseMeansID(GetPurchaseMeansIDEventArgs e)
  {
    if (GetPurchaseMeansID != null)
    {
      GetPurchaseMeansID(this, e);
    }
  }

    #endregion

    #region Constructors

    /// <summary>
    /// Leaves SelectedIDs, Filter and SORT_String empty. A call with just three arguments binds
    /// here and not to the next constructor, because C# prefers the overload that needs no default
    /// arguments.
    /// </summary>
    public FormPurchaseMeans(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
    {
      isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
      OAFormShowMode = pOAFormShowMode;
      ActiveDatabase = pActiveDatabase;
      DBName = pActiveDatabase.DatabaseName;

      // Only the connection matching the database kind is kept; the other stays null.
      if (isDBCompactEdition)
      {
        DBCeConnection = pActiveDatabase.DBCeConnection;
      }
      else
      {
        DBConnection = pActiveDatabase.DBConnection;
      }

      MyDORVOTRO_Interface = pDORVOTRO_Interface;

      // Controls must exist before Init lays them out and binds the grid.
      InitializeComponent();

      // A failure in Init is recorded on the database's error list instead of thrown, so the form
      // is still created and Load later shows the error.
      try
      {
        Init();
      }
      catch (Exception ex)
      {
        this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
      }
    }
    /// <summary>
    /// Used for selection: callers pass preselected IDs, a filter in XML form, a sort and whether
    /// Choose is shown.
    /// </summary>
    public FormPurchaseMeans(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
    {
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
      // Without an owner the dialog gets its own taskbar entry.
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
        Init();
      }
      catch (Exception ex)
      {
        this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
      }
    }

    #endregion

    #region void Init()
    /// <summary>
    /// Must run after InitializeComponent. It lays out controls by mode, turns on the grid
    /// features, works out Filter and SORT_String, loads the data and binds the grid.
    /// </summary>
    private void Init()
    {
      // MDI child: buttons hidden and the grid fills the window, so the designer minimum size is
      // dropped.
      if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
      {
        Cursor.Current = Cursors.WaitCursor;

        this.MinimumSize = new Size(0, 0);

        buttonOK.Visible = false;
        buttonClose.Visible = false;

        dataTreeGridView1.Dock = DockStyle.Fill;
      }
      else
      {
        // DoEvents lets the wait cursor show before the load starts.
        Application.UseWaitCursor = true;
        Application.DoEvents();

        this.MinimizeBox = false;

        // The three toolbars are hidden in the designer and shown only in dialog mode.
        toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
        toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

        // Toolbars are placed edge to edge from the left; AutoSize was turned off above so their
        // widths stay fixed while the next position is computed.
        toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
        toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);

        dataTreeGridView1.Location = new System.Drawing.Point(0, (toolStripAction.Location.Y + toolStripAction.Height));

        // At designer size, with toolStripAction at Y 0, height 25 and buttonOK at Y 389 and
        // height 24, the grid height is 389-0-25+24-2 = 386 when the buttons are hidden, or
        // 389-0-25-2 = 362 when they stay visible.
        if (!ShowChooseButton)
        {
          buttonOK.Visible = false;
          buttonClose.Visible = false;
          dataTreeGridView1.Height = ((buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height) + buttonOK.Height - 2);
        }
        else
        {
          dataTreeGridView1.Height = (buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2);
        }
      }

      dataTreeGridView1.EnableInsert = true;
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
      dataTreeGridView1.EnableCopy = true;
      dataTreeGridView1.EnablePaste = true;

      // MDI mode restores the last filter and sort saved for this database. The key is the form
      // name and database name, e.g. "FormPurchaseMeans/Main" for a database named Main.
      if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
      {
        this.MinimumSize = new Size(0, 0);

        FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);

        if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
        {
          Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
        }
        SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface);
      }
      else
      {
        // Dialog mode uses the filter passed by the caller and the sort saved under a separate
        // key, e.g. "FormPurchaseMeans/SelectionMain" with no slash before the database name. The
        // saved sort is used only when the caller gave none.
        FilterXML = Filter;
        Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
        if (SORT_String == "")
        {
          SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface);
        }
      }

      // On a failed load the error is shown but the grid is still bound to whatever DataTable
      // holds.
      if (!(MyPurchaseMeans.ListFillData(this.ActiveDatabase, ref DataTable, 0, Filter)))
      {
        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
      }

      dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
      dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
      // The grid gets the table, the view name, filter XML, sort, the toolbars and the Tools menu
      // item.
      dataTreeGridView1.SetDataSourse(DataTable, this.ActiveDatabase, null, MyPurchaseMeans.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);

      // Sets LocRM, which BeforeStartDelete later uses when reporting a failed delete.
      TranslateMDIForm();

      if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
      {
        Cursor.Current = Cursors.Default;
      }
      else
      {
        Application.UseWaitCursor = false;
      }
      // Shows any errors recorded during Init.
      MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
    }
    #endregion

    #region void RefreshGrid()

    /// <summary>
    /// Reloads DataTable with the current Filter and SORT_String; callers pass the new table back
    /// to the grid through e.pDatatable.
    /// </summary>
    private void RefreshGrid()
    {
      DataTable = null;

      // A forced collection runs only when the database setting EnableLaunchGCC is the string "1".
      if (this.ActiveDatabase.EnableLaunchGCC == "1")
      {
        GC.Collect();
      }

      MyPurchaseMeans.ListRefresh(ref DataTable, Filter, SORT_String);

      MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
    }


    #endregion

    #region void TranslateMDIForm()
    public void TranslateMDIForm()
    {
      LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null);
    }
    #endregion

    #region Form events

    #region void FormPurchaseMeans_Load
    /// <summary>
    /// Runs after the constructor, so errors recorded by Init or its caught exception appear here.
    /// </summary>
    private void FormPurchaseMeans_Load(object sender, EventArgs e)
    {
      MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

      if (ActiveDatabase.ErrorsCount() > 0)
      {
        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
      }

      // Focus goes to the inner grid so keys reach it at once.
      dataTreeGridView1.treeGridView1.Select();

      // Rows whose ID appears in SelectedIDs are selected, e.g. "4,9" marks the rows with IDs 4
      // and 9.
      MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyPurchaseMeans.IDFieldName);
    }
    #endregion

    #region void FormPurchaseMeans_FormClosing
    /// <summary>
    /// Runs on every close, including Close, Escape and the window's close box.
    /// </summary>
    private void FormPurchaseMeans_FormClosing(object sender, FormClosingEventArgs e)
    {

      // Save keys match those read in Init. In dialog mode only the sort is saved, since that
      // filter came from the caller.
      if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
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

      // When Choose was not pressed, OKClicked is false and SelectedIDs still holds the value
      // passed to the constructor.
      OnGetPurchaseMeansID(new GetPurchaseMeansIDEventArgs(SelectedIDs, OKClicked));
    }
    #endregion

    #region void dataTreeGridView1_AfterConstructFilter
    /// <summary>
    /// The grid calls this after the user builds a filter. The XML is kept for saving, turned into
    /// WHERE text, the data is reloaded and the new table goes back to the grid.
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
    #endregion

    #region void dataTreeGridView1_BeforeInsert
    /// <summary>
    /// Cancels the grid's own row insert and opens the edit form in insert mode instead.
    /// </summary>
    void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
    {
      e.Cancel = true;
      CallFormUpdate(0, e.AddChild);
    }
    #endregion

    #region void dataTreeGridView1_BeforeRefreshGrid
    /// <summary>
    /// The grid asks for fresh data; the reloaded table is returned through e.pDatatable.
    /// </summary>
    void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      RefreshGrid();
      e.pDatatable = DataTable;
      Cursor.Current = Cursors.Default;
    }
    #endregion

    #region void dataTreeGridView1_BeforeStartDelete
    /// <summary>
    /// Called once per row being deleted. When IsProgressStart is set, a progress bar sized to
    /// RowsForDelete is started; dataTreeGridView1_AfterEndDelete closes it.
    /// </summary>
    void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
    {
      if (e.IsProgressStart)
      {
        MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
      }

      // The ID is read from the source table row at e.RowIndex; Int32.Parse throws if that cell is
      // not numeric.
      if (!(MyPurchaseMeans.Delete(Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyPurchaseMeans.IDFieldName].ToString()), ActiveDatabase)))
      {
        // On failure the progress is closed and Cancel is set for the grid before the error is
        // shown.
        MyDORVOTRO_Interface.ProgressFinish();
        e.Cancel = true;
        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
      }

      // Called after each row, including a failed one.
      MyDORVOTRO_Interface.Progress(-1);
    }
    #endregion

    #region void dataTreeGridView1_BeforeUpdate
    /// <summary>
    /// Cancels in-grid editing and opens the edit form for the current row.
    /// </summary>
    void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
    {
      e.Cancel = true;
      CallFormUpdate(1, false);
    }
    #endregion

    #region void buttonOK_Click
    /// <summary>
    /// Collects the IDs of all selected rows, e.g. rows with IDs 4 and 9 give SelectedIDs "4,9" and
    /// SelectedID 9, the last one visited.
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e)
    {
      // Cleared first, so a click with no selection leaves SelectedIDs empty.
      this.SelectedIDs = "";
      int[] intRowsForDelete = dataTreeGridView1.GetSelectedRowIndexes();

      if (intRowsForDelete != null && intRowsForDelete.Length > 0)
      {
        for (int i = 0; i < intRowsForDelete.Length; i++)
        {
          if (this.SelectedIDs != "")
          {
            this.SelectedIDs += ",";
          }
          this.SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[intRowsForDelete[i]][MyPurchaseMeans.IDFieldName];
          SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[intRowsForDelete[i]][MyPurchaseMeans.IDFieldName].ToString());
        }
      }

      // With nothing selected the grid signals and the form stays open.
      if (intRowsForDelete == null || intRowsForDelete.Length == 0)
      {
        dataTreeGridView1.AlarmIsReaqired();
        return;
      }
      else
      {
        OKClicked = true;
        // Close raises FormClosing, which reports the IDs with OKClicked true.
        this.DialogResult = DialogResult.OK;
        Close();
      }
    }
    #endregion

    #region void buttonClose_Click
    private void buttonClose_Click(object sender, EventArgs e)
    {
      Close();
    }
    #endregion

    #region void CallFormUpdate()
    /// <summary>
    /// pUpdateAction 0 inserts, 1 updates the current row, 2 returns at once.
    /// </summary>
    private void CallFormUpdate(int pUpdateAction, bool AddChild)
    {
      if (pUpdateAction == 2)
      {
        return;
      }

      int CurrentColIndex = dataTreeGridView1.GetGridViewColIndex();
      int CurrentRowIndex = dataTreeGridView1.GetGridViewRowIndex();
      int RecordID = 0;

      // Only an update needs the ID of the current row; an insert passes 0.
      if (pUpdateAction > 0)
      {
        RecordID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyPurchaseMeans.IDFieldName].ToString());
      }

      // The edit form does the database write; this method only syncs the grid afterwards.
      FormPurchaseMeansUpdate MyFormPurchaseMeansUpdate = new FormPurchaseMeansUpdate(pUpdateAction, RecordID, ActiveDatabase, MyDORVOTRO_Interface);
      MyFormPurchaseMeansUpdate.Owner = this;

      if (MyFormPurchaseMeansUpdate.ShowDialog() == DialogResult.OK)
      {
        // For an insert this is the new record's ID from the edit form.
        RecordID = MyFormPurchaseMeansUpdate.ID;

        if (pUpdateAction == 0)
        {
          // A row holding only the new ID is added so that ListSynchronizeOneRecord below has a
          // row to fill from the view.
          DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
          NewRow[MyPurchaseMeans.IDFieldName] = MyFormPurchaseMeansUpdate.ID;
          dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
        }

        MyPurchaseMeans.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPurchaseMeans.ViewName, MyPurchaseMeans.IDFieldName, RecordID);

        // The row is found again by ID, since syncing can move it, and the cursor returns to the
        // column used before the edit.
        CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyPurchaseMeans.IDFieldName, RecordID.ToString(), 0, false, false);

        dataTreeGridView1.SetCursor(CurrentColIndex, CurrentRowIndex);

        dataTreeGridView1.Focus();
      }
    }
    #endregion

    #region Action, Print section event handlers

    #region void addRecordToolStripMenuItem_Click
    private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.InsertNewRecord();
    }
    #endregion

    #region void updateToolStripMenuItem_Click
    private void updateToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.StartEditing();
    }
    #endregion

    #region void deleteToolStripMenuItem_Click
    private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.DeleteMarkedRecords();
    }
    #endregion

    #region void printToolStripMenuItem_Click
    private void printToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowPrintPreview();
    }
    #endregion

    #region void finedToolStripMenuItem_Click
    private void finedToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowFormFind();
    }
    #endregion

    #region void sortToolStripMenuItem_Click
    private void sortToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowFormSort();
    }
    #endregion

    #region void filterToolStripMenuItem_Click
    private void filterToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowFormFilter();
    }
    #endregion

    #region void styleToolStripMenuItem_Click
    private void styleToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowFormStyle();
    }
    #endregion

    #region void exportToolStripMenuItem_Click
    void exportToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowFormExport("");
    }
    #endregion

    #region void refreshToolStripMenuItem_Click
    void refreshToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.RefreshGrid();
    }
    #endregion

    #region void toolStripButtonAddNewRecord_Click
    private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.InsertNewRecord();
    }
    #endregion

    #region void toolStripButtonUpdate_Click
    void toolStripButtonUpdate_Click(object sender, System.EventArgs e)
    {
      dataTreeGridView1.StartEditing();
    }
    #endregion

    #region void toolStripButtonDeleteRecord_Click
    void toolStripButtonDeleteRecord_Click(object sender, System.EventArgs e)
    {
      dataTreeGridView1.DeleteMarkedRecords();
    }
    #endregion

    #region void toolStripButtonPrint_ButtonClick
    void toolStripButtonPrint_ButtonClick(object sender, System.EventArgs e)
    {
      dataTreeGridView1.ShowPrintPreview();
    }
    #endregion

    #region void toolStripButtonFined_Click
    void toolStripButtonFined_Click(object sender, System.EventArgs e)
    {
      dataTreeGridView1.ShowFormFind();
    }
    #endregion

    #region void toolStripButtonSort_ButtonClick
    void toolStripButtonSort_ButtonClick(object sender, System.EventArgs e)
    {
      dataTreeGridView1.ShowFormSort();
    }
    #endregion

    #region void toolStripButtonFilter_ButtonClick
    void toolStripButtonFilter_ButtonClick(object sender, System.EventArgs e)
    {
      dataTreeGridView1.ShowFormFilter();
    }
    #endregion

    #region void toolStripButtonStyle_ButtonClick
    void toolStripButtonStyle_ButtonClick(object sender, System.EventArgs e)
    {
      dataTreeGridView1.ShowFormStyle();
    }
    #endregion

    #region void toolStripButtonExport_Click
    void toolStripButtonExport_Click(object sender, System.EventArgs e)
    {
      dataTreeGridView1.ShowFormExport("");
    }
    #endregion

    #region void toolStripButtonRefresh_Click
    void toolStripButtonRefresh_Click(object sender, System.EventArgs e)
    {
      dataTreeGridView1.RefreshGrid();
    }
    #endregion

    #region void toolStripButtonRecordLog_Click
    void toolStripButtonRecordLog_Click(object sender, System.EventArgs e)
    {
      dataTreeGridView1.ShowRecordLog();
    }
    #endregion

    #region void recordLogToolStripMenuItem_Click
    void recordLogToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      dataTreeGridView1.ShowRecordLog();
    }
    #endregion

    #region void toolStripButtonImport_Click
    void toolStripButtonImport_Click(object sender, System.EventArgs e)
    {
      dataTreeGridView1.ShowFormImport("", true, true, true, true);
    }
    #endregion

    #region void importToolStripMenuItem_Click
    void importToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
      dataTreeGridView1.ShowFormImport("", true, true, true, true);
    }
    #endregion

    #endregion

    #region void FormPurchaseMeans_KeyDown
    /// <summary>
    /// KeyPreview is on, so the form sees keys before its controls. MDI children get no Escape or
    /// Return handling.
    /// </summary>
    private void FormPurchaseMeans_KeyDown(object sender, KeyEventArgs e)
    {
      if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
        return;

      // DetectFocusOnFormControll must agree before a key acts.
      if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
      {
        Close();
      }
      // Return acts like Choose, and only when that button is enabled for this form.
      if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
      {
        buttonOK_Click(null, null);
      }
    }
    #endregion

    #region void dataTreeGridView1_AfterConstructSort
    /// <summary>
    /// Only stored here; it is saved on close and used by later refreshes.
    /// </summary>
    void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
    {
      SORT_String = e.SortResult;
    }
    #endregion

    #region void dataTreeGridView1_AfterSetStyle
    void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
    {
      // Only a new style is saved at once; FormClosing saves the style in every case.
      if (e.IsStyleNew)
      {
        dataTreeGridView1.SaveGridStyle();
      }
    }
    #endregion

    #region formOptionsToolStripMenuItem_Click
    private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ShowFormOptions();
    }
    #endregion

    #region toolStripButtonFormOptions_Click
    private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
    {
      ShowFormOptions();
    }
    #endregion

    #region void ShowFormOptions()
    private void ShowFormOptions()
    {
      dataTreeGridView1.ShowFormOptions();
    }
    #endregion

    #region void dataTreeGridView1_AdditionalButtonReturnsValue
    /// <summary>
    /// A return value of "-1" asks for a full grid refresh. Any other value is a comma-separated ID
    /// list whose records are reloaded and merged into the grid's source table.
    /// </summary>
    void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
    {
      if (e.ReturnValue.Trim() == "-1")
      {
        // The refresh is passed to the UI thread through Invoke.
        if (dataTreeGridView1.InvokeRequired)
        {
          dataTreeGridView1.Invoke(new MethodInvoker(() =>
          {
            dataTreeGridView1.RefreshGrid();
          }));
        }
        return;
      }

      PurchaseMeans ForSyncronization = new PurchaseMeans();

      // Each part must parse as an integer or becomes "0" before going into the query, e.g. " 12,
      // x,7" gives "12,0,7" and the filter "ID IN (12,0,7)" using the real ID field name.
      string[] IDParts = e.ReturnValue.Split(',');
      for (int k = 0; k < IDParts.Length; k++)
      {
        int PartID;
        IDParts[k] = int.TryParse(IDParts[k].Trim(), out PartID) ? PartID.ToString() : "0";
      }
      string SafeIDs = string.Join(",", IDParts);

      DataTable TMPDataTable = new DataTable();
      ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")");

      // A true result is treated as errors shown, and the grid is left as it was.
      if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
      {
        return;
      }

      // The raw values, not the cleaned ones, pick which records to sync from TMPDataTable.
      string[] ReturnValues = e.ReturnValue.Split(',');
      if (ReturnValues.Length == 0)
      {
        return;
      }

      if (dataTreeGridView1.InvokeRequired)
      {
        // The source table is changed on the UI thread, then the grid is repainted.
        dataTreeGridView1.Invoke(new MethodInvoker(() =>
        {
          DataTable SourceDatatable = dataTreeGridView1.SourceDataTable;
          for (int i = 0; i < ReturnValues.Length; i++)
          {
            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDatatable, ForSyncronization.IDFieldName, ReturnValues[i]);
          }
          dataTreeGridView1.Refresh();
        }));
      }
    }
    #endregion

    #region void dataTreeGridView1_ImporFormOKClick
    /// <summary>
    /// The grid raises this after the user confirms the import form. The file is read into a table,
    /// each row is written through a PurchaseMeans object, then the changed records are reloaded
    /// into the grid and a result window is shown.
    /// </summary>
    void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;

      DataTable ImportedResultsDataTable = new DataTable();
      VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
      PurchaseMeans ImportObject = new PurchaseMeans();
      bool ImportOK = true;
      bool ListImportDataOK = true;

      // File-level failures are reported with ImportData's own ErrorDescription; row-level
      // failures go through the database error list.
      ImportOK = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedResultsDataTable, e.ImportType, e.ImportFilePathAndName, "", true);

      if (ImportOK)
      {
        ListImportDataOK = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);
      }

      Cursor.Current = Cursors.Default;

      if (!ImportOK)
      {
        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
        return;
      }

      if (!ListImportDataOK)
      {
        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        return;
      }

      // Reloads, by ID, the records picked by ConcatenateIDs from the result table's
      // OA_ImportSucceeded column.
      DataTable ModifiedRecordsTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0") + ")");
      if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ModifiedRecordsTable, ref dataTreeGridView1, ImportObject.IDFieldName))
      {
        
        // Shown non-modal, owned by the parent form, so the grid stays usable while results are
        // read.
        FormFormImportResult MyFormImportResult = new FormFormImportResult(ImportedResultsDataTable, MyDORVOTRO_Interface, dataTreeGridView1, MyPurchaseMeans.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
        MyFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
        MyFormImportResult.Show();

        // The empty catch leaves the cursor where it was, for example when ModifiedRecordsTable
        // has no rows.
        try
        {
          dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, ModifiedRecordsTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);          
        }
        catch { }
      }
    }
    #endregion

    #region bool ListImportData()
    /// <summary>
    /// Writes each imported row as an insert or an update and records per-row status in added OA_
    /// columns. Row failures do not change the return value; only a missing required column returns
    /// false.
    /// </summary>
    private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, OA_BusinessObject.PurchaseMeans ImportObject)
    {
      // Runs before the column check, which looks for the ID field and Name.
      MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);

      if (!(CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject)))
      {
        return false;
      }

      // An empty file succeeds without status columns or a progress bar.
      int RowCount = ImportedDataTable.Rows.Count;
      if (RowCount == 0)
      {
        return true;
      }

      MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

      bool ImportOK = true;
      int i = 0;

      // Status columns added for the result window: success flag, error code, description and the
      // resource DLL the error text came from.
      ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
      ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
      ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
      ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

      foreach (DataRow ImportedRow in ImportedDataTable.Rows)
      {
        ImportedRow["OA_ImportSucceeded"] = false;
        MyDORVOTRO_Interface.Progress(i++);

        // Short-circuit order: load or create the object, copy Name, then write. Update runs only
        // if both earlier steps succeed.
        if (DetectCodeAndParent(ImportedRow, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, ImportedRow, ImportObject) && ImportObject.Update())
        {
          // The ID written back lets the caller find the stored record; for inserts this is the
          // new ID.
          ImportedRow[ImportObject.IDFieldName] = ImportObject.ID;
          ImportedRow["OA_ImportSucceeded"] = true;
        }
        else
        {
          // Only the newest error is kept for this row. The list is then cleared, because
          // fillPropertiesFromImportRow fails whenever any error is recorded, which would fail
          // every later row.
          int ErrorCount = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
          if (ErrorCount > -1)
          {
            ImportedRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorCount);
            ImportedRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorCount);
            ImportedRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorCount);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
          }
        }
      }
      MyDORVOTRO_Interface.ProgressFinish();

      return ImportOK;
    }
    #endregion

    #region bool DetectCodeAndParent()
    /// <summary>
    /// For inserts a fresh record is started with AddNew; otherwise the existing record is loaded
    /// by the row's ID, and a missing or failed load rejects the row.
    /// </summary>
    private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.PurchaseMeans ImportObject)
    {
      if (InsertImportedRecords)
      {
        if (!(ImportObject.AddNew(ActiveDatabase)))
        {
          return false;
        }
      }
      else
      {
        if (!(ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true)))
        {
          return false;
        }
      }
      return true;
    }
    #endregion

    #region bool CheckImportDataTableColumns()
    /// <summary>
    /// Both the ID column and Name must exist, even for inserts; each missing column records error
    /// 51003, and the &lt;T&gt; tags wrap the fixed text parts of the message.
    /// </summary>
    private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.PurchaseMeans ImportObject)
    {
      if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
      {
        ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T>" + " [" + ImportObject.IDFieldName + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", this.GetType().Namespace);
        return false;
      }

      if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name"))
      {
        ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T>" + " [<T>Name</T>]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", this.GetType().Namespace);
        return false;
      }

      return true;
    }
    #endregion

    #region void toolStripButtonDrillDown_ButtonClick
    /// <summary>
    /// Clicking the button part of the split button opens its drop-down as well.
    /// </summary>
    void toolStripButtonDrillDown_ButtonClick(object sender, System.EventArgs e)
    {
      toolStripButtonDrillDown.ShowDropDown();
    }
    #endregion

    #region void toolStripButtonCopy_Click
    private void toolStripButtonCopy_Click(object sender, EventArgs e)
    {
      CopyToClipboard();
    }
    #endregion

    #region void copyToolStripMenuItem_Click
    private void copyToolStripMenuItem_Click(object sender, EventArgs e)
    {
      CopyToClipboard();
    }
    #endregion

    #region void toolStripButtonPaste_Click
    private void toolStripButtonPaste_Click(object sender, EventArgs e)
    {
      PasteFromClipboard();
    }
    #endregion

    #region void pasteToolStripMenuItem_Click
    private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      PasteFromClipboard();
    }
    #endregion

    #region void CopyToClipboard()
    /// <summary>
    /// Rows are read again from the database by ID, in the current sort, rather than copied from
    /// the grid, and placed on the clipboard as a DataSet.
    /// </summary>
    private void CopyToClipboard()
    {
      DataTable SelRows = new DataTable();
      SelRows = dataTreeGridView1.GetDataTableBySelectedRows();

      PurchaseMeans MyPurchaseMeans = new PurchaseMeans();

      string Fil = Filter;
      // The selected IDs become an IN filter, e.g. "ID IN (4,9)" with the real ID field name; this
      // replaces the form's filter.
      Fil = MyPurchaseMeans.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(SelRows, MyPurchaseMeans.IDFieldName) + ")";

      DataTable SelRowsFromDB = new DataTable();
      if (!(MyPurchaseMeans.ListFillData(ActiveDatabase, ref SelRowsFromDB, 0, Fil, SORT_String)))
      {
        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        return;
      }

      DataSet CopyData = new DataSet();
      DataTable newCopyOfTable = SelRowsFromDB.Copy();
      CopyData.Tables.Add(newCopyOfTable);

      // The format name "System.Data.DataSet" must match the one PasteFromClipboard looks for.
      Clipboard.SetDataObject(new DataObject("System.Data.DataSet", CopyData));
    }
    #endregion

    #region void PasteFromClipboard()
    private void PasteFromClipboard()
    {
      // An empty clipboard gives an empty DataObject, so the format check below fails and nothing
      // is pasted.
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
      // Only the first table of the pasted DataSet is used.
      DataTable PastedDataTable = PastedDataSet.Tables[0];

      ListPasteData(ActiveDatabase, PastedDataTable);
    }
    #endregion

    #region void ListPasteData()
    /// <summary>
    /// Inserts each pasted row as a new record and adds it to the grid. The errors from all rows
    /// are gathered and shown once at the end.
    /// </summary>
    private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataTable PastedDataTable)
    {
      int RowCount = PastedDataTable.Rows.Count;
      if (RowCount == 0)
      {
        return;
      }

      MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);
      int i = 0;

      PurchaseMeans PasteObject = new PurchaseMeans();
      // Same columns as the error list, no rows; it collects errors across rows.
      DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

      int CurrentRowIndex = dataTreeGridView1.CurrentColumnIndex;
      int CurrentColumnIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

      foreach (DataRow row in PastedDataTable.Rows)
      {
        MyDORVOTRO_Interface.Progress(i++);
        // Errors from the previous row are moved into PasteErrors and cleared, so the ErrorsCount
        // check in fillPropertiesFromImportRow only sees this row's errors.
        PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
        ActiveDatabase.ErrorDataTable.Rows.Clear();

        // true forces AddNew, so every pasted row becomes a new record with its own ID, whatever
        // ID it carried.
        if (DetectCodeAndParent(row, true, PasteObject) && fillPropertiesFromImportRow(PastedDataTable, row, PasteObject) && PasteObject.Update())
        {
          // A placeholder row holding the new ID is added and then filled from the view by
          // ListSynchronizeOneRecord.
          DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
          NewRow[PasteObject.IDFieldName] = PasteObject.ID;
          dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);

          PasteObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, PasteObject.ViewName, PasteObject.IDFieldName, PasteObject.ID);
        }
      }

      dataTreeGridView1.SetCurrentCell(CurrentRowIndex, CurrentColumnIndex);

      MyDORVOTRO_Interface.ProgressFinish();

      // The last row's errors are gathered, then the whole set is put back on the database so
      // ShowErrorMessage lists them together.
      PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
      ActiveDatabase.ErrorDataTable.Rows.Clear();
      ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
      MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
    }
    #endregion

    #region bool fillPropertiesFromImportRow()
    /// <summary>
    /// Shared by import and paste. It needs a non-empty ID cell and copies Name, trimmed, only when
    /// that column exists.
    /// </summary>
    private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, OA_BusinessObject.PurchaseMeans PasteObject)
    {
      if (row[PasteObject.IDFieldName].ToString() == "")
      {
        // The row number is 1-based, e.g. the third row reports "Row number [3]".
        ActiveDatabase.ErrorAdd(0, "", "[" + PasteObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", this.GetType().Namespace);
        return false;
      }

      if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name"))
      {
        PasteObject.Name = row["Name"].ToString().Trim();
      }

      // Counts every error on the database object, not only ones added here, which is why callers
      // clear the list between rows.
      if (ActiveDatabase.ErrorsCount() > 0)
      {
        return false;
      }

      return true;
    }

    #endregion

    #region void dataTreeGridView1_BeforePaste
    /// <summary>
    /// The grid's own paste and copy use the same clipboard methods as the buttons.
    /// </summary>
    private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
    {
      PasteFromClipboard();
    }
    #endregion

    #region void dataTreeGridView1_BeforeCopy
    private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
    {
      CopyToClipboard();
    }
    #endregion

    #region void dataTreeGridView1_BeforeDelete
    /// <summary>
    /// Left empty; each record is removed in dataTreeGridView1_BeforeStartDelete.
    /// </summary>
    private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
    {

    }
    #endregion

    #region void dataTreeGridView1_AfterEndDelete
    /// <summary>
    /// Closes the progress bar opened by the first BeforeStartDelete call.
    /// </summary>
    private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
    {
      MyDORVOTRO_Interface.ProgressFinish();
    }
    #endregion

    #region void FormPurchaseMeans_FormClosed
    /// <summary>
    /// Runs after FormClosing has saved settings and raised GetPurchaseMeansID, so the grid and
    /// helpers are no longer needed.
    /// </summary>
    private void FormPurchaseMeans_FormClosed(object sender, FormClosedEventArgs e)
    {
      DataTable = null;

      MyVELVETRO_Tools.Dispose();
      MyDORVOTRO_Tools.Dispose();

      MyPurchaseMeans.Dispose();
      dataTreeGridView1.Dispose();

      // Same EnableLaunchGCC switch as RefreshGrid.
      if (this.ActiveDatabase.EnableLaunchGCC == "1")
      {
        GC.Collect();
      }
    }
    #endregion

    #endregion
  }
}
