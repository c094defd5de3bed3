/*
 * Shows bank transfers transit code records in a DataTreeGridView, either as an MDI child or as a
 * selection dialog with a Choose button. The constructors store the mode and database connection.
 * Init then takes the filter and sort from saved settings or from its arguments, fills DataTable
 * through the business object and binds it to the grid. The grid's insert and update events are
 * cancelled and sent to CallFormUpdate, which opens the edit dialog and syncs one row back. Import
 * reads a file, saves each row through a separate business object and merges the results into the
 * grid. On closing, filter and sort are saved and the chosen IDs are raised through
 * GetBankTransfersTransitCodesID.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace JaldaDor
{
  public partial class FormBankTransfersTransitCodes : Form, VELVETRO.TranslateMDI
  {
    /// <summary>
    /// Passed to the grid as the last argument of SetDataSourse.
    /// </summary>
    private string TaskMenuGUID = "28d4866b-7436-45b9-8db8-38794f2c9bd0";
    /// <summary>
    /// Also given to the grid, to BackTranslateDatatableColumns and to the import result form;
    /// CheckImportDataTableColumns requires only the ID column and Code, so Name may be absent from
    /// a file.
    /// </summary>
    private string ColumnNamesForImport = "OA_BankTransfersTransitCodesID,Code,Name";   // Columns delimited by comma, which user can use in imported file

    /// <summary>
    /// Filter as the XML the grid builds; Filter below is always the WHERE text derived from it by
    /// GetWHERE_From_FilterXML, and RefreshGrid queries with Filter.
    /// </summary>
    private string FilterXML = "";
    private string SORT_String = "";
    private string Filter = "";
    private OA_BusinessObject.DataBase ActiveDatabase;
    private string DBName;
    /// <summary>
    /// Only one of the two connections is assigned, chosen by isDBCompactEdition.
    /// </summary>
    private System.Data.SqlClient.SqlConnection DBConnection;
    private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
    private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
    private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
    private ResourceManager LocRM;
    private bool isDBCompactEdition;
    private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
    private OA_BusinessObject.BankTransfersTransitCodes MyBankTransfersTransitCodes = new OA_BusinessObject.BankTransfersTransitCodes();
    /// <summary>
    /// The rows currently bound to the grid; RefreshGrid replaces it and the grid handlers pass the
    /// new table back through e.pDatatable.
    /// </summary>
    private System.Data.DataTable DataTable = new System.Data.DataTable();

    /// <summary>
    /// Comma-separated IDs; read by Load to preselect rows, rebuilt by the Choose button and
    /// reported when the form closes.
    /// </summary>
    public string SelectedIDs = "";
    /// <summary>
    /// After Choose, holds the ID of the last selected row.
    /// </summary>
    public int SelectedID;
    /// <summary>
    /// Set only by buttonOK_Click, so closing by Close or Escape reports false.
    /// </summary>
    private bool OKClicked;
    private bool ShowChooseButton;
    private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
                                    
    /// <summary>
    /// Without selection arguments ShowChooseButton keeps its default false, so in dialog mode Init
    /// hides both buttons. A call with only the three required arguments binds here, because C#
    /// prefers the overload that needs no optional parameters.
    /// </summary>
    public FormBankTransfersTransitCodes(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
    {
      isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
      OAFormShowMode = pOAFormShowMode;
      ActiveDatabase = pActiveDatabase;
      DBName = pActiveDatabase.DatabaseName;
      if (isDBCompactEdition) { DBCeConnection = pActiveDatabase.DBCeConnection; } else { DBConnection = pActiveDatabase.DBConnection; }
      MyDORVOTRO_Interface = pDORVOTRO_Interface;
      
      // Init sizes and moves designer controls, so InitializeComponent must run first; errors from
      // Init are added to the database error list instead of being thrown, and Load shows them.
      InitializeComponent();
      try
      {
        Init();
      }
      catch (Exception E)
      {
        ActiveDatabase.ErrorAdd(-1, "Error!", E.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
      }

    }

    /// <summary>
    /// In dialog mode pFilter_String is treated as filter XML: Init copies it to FilterXML and
    /// derives the WHERE text from it.
    /// </summary>
    public FormBankTransfersTransitCodes(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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
      { DBCeConnection = pActiveDatabase.DBCeConnection; }
      else
      {DBConnection = pActiveDatabase.DBConnection; }

      MyDORVOTRO_Interface = pDORVOTRO_Interface;
     
      InitializeComponent();

      // Если у окна есть владелец - то окно не показываем в панели задач, иначе показываем.
      if (Owner == null)
      { ShowInTaskbar = true; }
      else
      { ShowInTaskbar = false; }
      try
      {
        Init();
      }
      catch (Exception E)
      {
        ActiveDatabase.ErrorAdd(-1, "Error!", E.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
      }

    }

    /// <summary>
    /// Lays out the form for its mode, turns on every grid feature, loads filter and sort, fills
    /// and binds the data, then translates the form.
    /// </summary>
    private void Init()
    {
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
        // DoEvents lets the wait cursor appear before the query runs; it is switched off again
        // near the end of Init.
        Application.UseWaitCursor = true;
        Application.DoEvents();

        MinimizeBox = false;

        // Toolstrips are laid side by side with fixed sizes: at the designer sizes toolStripAction
        // is 156 wide, so toolStripTools starts at x 156 and, being 322 wide, puts
        // toolStripMiscellaneous at x 478, with the grid starting at y 25.
        toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible= true;
        toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
        toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
        toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
        dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
        if (!ShowChooseButton)
        {
          buttonOK.Visible = false;
          buttonClose.Visible = false;
          // Without buttons the grid also takes the button row: with buttonOK at y 389 and height
          // 24 this gives 389 - 0 - 25 + 24 - 2 = 386, against 362 in the other branch.
          dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
        }
        else
        {
          dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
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

      // Setting keys here match the ones written in FormClosing: Name + "/" + DBName for the MDI
      // child and Name + "/Selection" + DBName for the dialog sort.
      if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
      {
        this.MinimumSize = new Size(0, 0);
        FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
        if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) { Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML); }
        SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
      }
      else
      {
        FilterXML = Filter;
        Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
        // A sort passed by the caller wins; the saved one is used only when none was given.
        if (SORT_String == "") { SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true); }
      }

      // On a failed fill the error is shown but binding still goes ahead with whatever the table
      // holds.
      if (!(MyBankTransfersTransitCodes.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0)))
      { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); }

      dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
      dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

      // Besides the data, the grid receives the tool strips and the Tools menu.
      dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyBankTransfersTransitCodes.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID); ;

      // TranslateMDIForm sets LocRM, which the delete handler uses for its error message.
      TranslateMDIForm();

      if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
      {
        Cursor.Current = Cursors.Default;
      }
      else
      {
        Application.UseWaitCursor = false;
      }
      // Показываем ошибки
      MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
    }

    /// <summary>
    /// Drops the old table, optionally forces a collection when the database setting is "1", and
    /// refills DataTable with the current Filter; callers hand the new table to the grid.
    /// </summary>
    private void RefreshGrid()
    {
      DataTable = null;
      if (ActiveDatabase.EnableLaunchGCC == "1")
      { GC.Collect(); }
      MyBankTransfersTransitCodes.ListRefresh(ref DataTable, Filter, ""); ;
      // Показываем ошибки
      MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
    }

    public void TranslateMDIForm()
    {
      LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
    }
    
    private void FormBankTransfersTransitCodes_Load(object sender, EventArgs e)
    {
      // Form options are restored in Load, and errors collected in the constructor are shown here
      // once the form exists.
      MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

      if (ActiveDatabase.ErrorsCount() > 0) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName); }
      dataTreeGridView1.treeGridView1.Select();
      // Marks the rows whose IDs are in SelectedIDs, as passed to the constructor.
      MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyBankTransfersTransitCodes.IDFieldName);
    }

    /// <summary>
    /// Stores the new filter, requeries with it and returns the table for the grid to display.
    /// </summary>
    private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      FilterXML = e.FilterXML;
      Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
      RefreshGrid();
      e.pDatatable = DataTable;
      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// The grid's own insert is cancelled; adding goes through the edit dialog with action 0, and
    /// CallFormUpdate adds the row itself.
    /// </summary>
    private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
    {
      e.Cancel = true;
      CallFormUpdate(0, e.AddChild);
    }

    private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      RefreshGrid();
      e.pDatatable = DataTable;
      Cursor.Current = Cursors.Default;
    }
    
    /// <summary>
    /// Deletes the database record for one row. The first call of a batch, marked by
    /// IsProgressStart, starts the progress bar with the number of rows to delete.
    /// </summary>
    private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
    {
      // Отображение сообщения о процессе выполнения операции
      if (e.IsProgressStart) { MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length); }

      // The ID is read from the grid's source table at e.RowIndex; a failed delete stops progress,
      // cancels the grid's removal and shows the error.
      if (!(MyBankTransfersTransitCodes.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyBankTransfersTransitCodes.IDFieldName].ToString()), ActiveDatabase, true)))
      {
        MyDORVOTRO_Interface.ProgressFinish();
        e.Cancel = true;
        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
      }
      // Отображение сообщения о процессе выполнения операции
      MyDORVOTRO_Interface.Progress(-1);

    }

    /// <summary>
    /// Editing always uses the edit dialog with action 1 for the current row.
    /// </summary>
    private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
    {
      e.Cancel = true;
      CallFormUpdate(1, false);
    }

    /// <summary>
    /// Rebuilds SelectedIDs from the selected rows in selection order: rows with IDs 4 and 9 give
    /// "4,9", and SelectedID ends as 9.
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e)
    {
      SelectedIDs = "";
      int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
      if ((SelectedRowIndexes != null) && (SelectedRowIndexes.Length > 0))
      {
        for (int j = 0; j < SelectedRowIndexes.Length; j++)
        {
          if (SelectedIDs != "") { SelectedIDs += ","; }
          SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[j]][MyBankTransfersTransitCodes.IDFieldName];
          SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[j]][MyBankTransfersTransitCodes.IDFieldName].ToString());
        }

      }

      // With nothing selected the grid shows its alarm and the form stays open, while SelectedIDs
      // has already been cleared.
      if ((SelectedRowIndexes == null) || (SelectedRowIndexes.Length == 0))
      { dataTreeGridView1.AlarmIsReaqired(); return; }
      
      // The flag is set before Close because FormClosing reads it when raising the selection
      // event.
      OKClicked = true;
      DialogResult = DialogResult.OK;
      Close();
    }

    private void buttonClose_Click(object sender, EventArgs e)
    {
      Close();
    }
    // Вызов формы добавления, редактирования рекорда
    private void CallFormUpdate(int pUpdateAction, bool AddChild)
    {
      // pUpdateAction is 0 to add and 1 to edit the current row; 2 returns at once.
      if (pUpdateAction == 2) { return; }
      int CurrColIndex = dataTreeGridView1.GetGridViewColIndex();
      int CurrRowIndex = dataTreeGridView1.GetGridViewRowIndex();

      int ID = 0;
      if (pUpdateAction > 0) { ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBankTransfersTransitCodes.IDFieldName].ToString()); }

      FormBankTransfersTransitCodesUpdate FormBankTransfersTransitCodesUpdate = new FormBankTransfersTransitCodesUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);
      if (FormBankTransfersTransitCodesUpdate.ShowDialog() == DialogResult.OK)
      {
        ID = FormBankTransfersTransitCodesUpdate.ID;
        if (pUpdateAction == 0)
        {
          // A new record first gets a row with only its ID; ListSynchronizeOneRecord then fills
          // the remaining columns from the view.
          DataRow DR = dataTreeGridView1.SourceDataTable.NewRow();
          DR[MyBankTransfersTransitCodes.IDFieldName] = FormBankTransfersTransitCodesUpdate.ID;
          dataTreeGridView1.SourceDataTable.Rows.Add(DR);
        }
        // Синхронизируем Grid
        MyBankTransfersTransitCodes.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyBankTransfersTransitCodes.ViewName, MyBankTransfersTransitCodes.IDFieldName, ID);
        // The row is searched again by ID because syncing or sorting can move it; the cursor goes
        // back to the column it was on before.
        CurrRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyBankTransfersTransitCodes.IDFieldName, ID.ToString(), 0, false, false);
        dataTreeGridView1.SetCursor(CurrColIndex, CurrRowIndex);
        dataTreeGridView1.Focus();
      }
    }

    private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.InsertNewRecord();
    }

    private void updateToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.StartEditing();
    }

    private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.DeleteMarkedRecords();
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
      dataTreeGridView1.ShowFormExport();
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
      dataTreeGridView1.ShowFormExport();
    }

    private void toolStripButtonRefresh_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.RefreshGrid();
    }

    private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowRecordLog();
    }

    private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowRecordLog();

    }

    private void toolStripButtonImport_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowFormImport();
    }

    /// <summary>
    /// Runs when the import form's OK is pressed: reads the chosen file into a table, saves it row
    /// by row, then reloads the affected records into the grid.
    /// </summary>
    private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
    {
      // У кнопки OK на форме ввода импортированных данных вызываем функцию извлечения данных из предыдущей формы VELVETRO.FormImport
      Cursor.Current = Cursors.WaitCursor;
      DataTable ImportedResultsDataTable = new DataTable();
      VELVETRO.ImportData MyImportData = new VELVETRO.ImportData();
      OA_BusinessObject.BankTransfersTransitCodes MyImportObject = new OA_BusinessObject.BankTransfersTransitCodes();

      bool Res = true;
      bool ListRes = true;
      // Извлекаем данные в Excel или csv таблицу
      Res = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedResultsDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName);

      if (Res)
      {
        // Загружаем данные в базу
        ListRes = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, MyImportObject);
      }
      Cursor.Current = Cursors.Default;
      // A file read error or a failed column check returns before the grid is touched.
      if (!Res)
      { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO"); return; }
      if (!ListRes)
      { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true); return; }

      // Показываем изменения в dataTreeGridView1
      DataTable ImportedResultsUpdatedDataTable = MyImportObject.GetDataTable(ActiveDatabase, 0, MyImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, MyImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
      // The reload is limited to an IN list built from the imported table's ID column. The result
      // form and cursor move are used only when the merge into the grid reports success.
      if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportedResultsUpdatedDataTable, ref dataTreeGridView1, MyImportObject.IDFieldName))
      {
        // Показываем форму на которой видно соответсвуют ли импортированные значения вносимым
        VELVETRO.FormFormImportResult MyFormFormImportResult = new VELVETRO.FormFormImportResult(ImportedResultsDataTable, MyDORVOTRO_Interface, dataTreeGridView1, MyBankTransfersTransitCodes.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport);
        MyFormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
        MyFormFormImportResult.Show();

        // Выделяем курсор в dataTreeGridView1 на первом импортированном рекорде
        try
        {
          // Cursor placement is optional; if the reloaded table has no rows, Rows[0] throws and
          // the catch ignores it.
          dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyImportObject.IDFieldName, ImportedResultsUpdatedDataTable.Rows[0][MyImportObject.IDFieldName].ToString(), -1, true, false);
        }
        catch
        { }
      }
    }

    /// <summary>
    /// Returns false only when required columns are missing. Per-row results go into added status
    /// columns and are never folded into the return value, so a finished loop always returns true.
    /// </summary>
    private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, OA_BusinessObject.BankTransfersTransitCodes ImportObject)
    {
      // Headers are mapped back from their translated text to the names in ColumnNamesForImport
      // before the column check.
      MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace.ToString(), ImportedDataTable);
      // Проверка наличия требуемых колонок в ImportedDataTable
      if (!(CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))) { return false; }
      // An empty file returns before any status columns are added.
      int m = ImportedDataTable.Rows.Count; if (m == 0) { return true; }; // нет записей - ничего не синхронизируем

      MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

      bool AllSucceeded = true;
      int ProgressCounter = 0;
      // Создание колонки в таблице ImportedDataTable для записи: успешности импорта строки,
      // кода и описания ошибки, который могут возникать в процессе загрузки данных и,
      // который возвращает функция OA_BusinessObject.DataBase.ErrorComment(int i)
      ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
      ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
      ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
      ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
      // Each row either inserts a new record or loads the existing one, copies the fields and
      // calls Update; the three steps short-circuit, so a failed load skips the copy and the save.
      foreach (DataRow ImportedRow in ImportedDataTable.Rows)
      {
        //По умолчанию признак успешности синхронизации равен 0
        ImportedRow["OA_ImportSucceeded"] = false;
        MyDORVOTRO_Interface.Progress(ProgressCounter);
        ProgressCounter++;

        //Создаем новый или получаем существующий рекорд, заносим данные в рекорд и сохраняем
        if (DetectCodeAndParent(ImportedRow, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedRow, ImportObject) && ImportObject.Update())
        {
          // The stored ID is written back so the grid reload can find inserted records.
          ImportedRow[ImportObject.IDFieldName] = ImportObject.ID;
          ImportedRow["OA_ImportSucceeded"] = true;
        }
        else
        {
          // Формируем запись об ошибке
          int ErrorRow = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
          if (ErrorRow > -1)
          {
            ImportedRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorRow);
            ImportedRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorRow);
            ImportedRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorRow);
            // Clearing is needed because fillPropertiesFromImportRow fails whenever ErrorsCount is
            // above zero; a leftover error would fail every later row.
            ActiveDatabase.ErrorDataTable.Rows.Clear();
          }
        }
      }

      MyDORVOTRO_Interface.ProgressFinish();

      return AllSucceeded;
    }

    /// <summary>
    /// In insert mode a new record is created; otherwise the record is loaded by the row's ID,
    /// converted with GetIntValue.
    /// </summary>
    private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.BankTransfersTransitCodes ImportObject)
    {
      if (InsertImportedRecords)
      {
        if (!(ImportObject.AddNew(ActiveDatabase)))
        { return false; }
      }
      else
      {
        if (!(ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true)))
        { return false; }
      }
      return true;
    }

    private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.BankTransfersTransitCodes ImportObject)
    {
      // Only the ID column and Code are required here.
      if (!(MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))) { ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataTableColumns", "JaldaDor"); return false; }
      // Stops at the first missing column and adds error 51003 naming it.
      if (!(MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Code"))) { ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Code</T>]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataTableColumns", "JaldaDor"); return false; }
      return true;
    }

    /// <summary>
    /// Every row needs a value in the ID column, even in insert mode. The error shows a 1-based row
    /// number, so the third data row is reported as [3].
    /// </summary>
    private bool fillPropertiesFromImportRow(DataRow row, OA_BusinessObject.BankTransfersTransitCodes ImportObject)
    {
      if (row[ImportObject.IDFieldName].ToString() == "")
      { ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataSetColumns", "JaldaDor"); return false; }
      ImportObject.Code = row["Code"].ToString().Trim();
      // Name is copied only when the file has that column; otherwise the record keeps its current
      // Name.
      if (MyVELVETRO_Tools.IsColumnExists(row.Table, "Name")) ImportObject.Name = row["Name"].ToString().Trim();
      // This also catches errors left by AddNew or Get in the same pass.
      if (ActiveDatabase.ErrorsCount() > 0) { return false; }
      return true;
    }

    /// <summary>
    /// KeyPreview is on, so the form sees these keys before its controls. The MDI child ignores
    /// them; in dialog mode Escape closes, and Return chooses only when the Choose button is shown.
    /// </summary>
    private void FormBankTransfersTransitCodes_KeyDown(object sender, KeyEventArgs e)
    {
      if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) { return; }
      if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this))) { Close(); }
      if ((e.KeyCode == Keys.Return) && (ShowChooseButton) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this))) { buttonOK_Click(null, null); }
    }

    private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
    {
      // Kept so FormClosing can save it.
      SORT_String = e.SortResult;
    }

    private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
    {
      // Only a newly created style is saved here; FormClosing saves the style again anyway.
      if (e.IsStyleNew) { dataTreeGridView1.SaveGridStyle(); }
    }

    private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowFormOptions();
    }

    private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowFormOptions();
    }

    /// <summary>
    /// A return value of "-1" asks for a full refresh, sent through Invoke when the grid reports
    /// InvokeRequired.
    /// </summary>
    private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
    {
      if (e.ReturnValue.Trim() == "-1") { if (dataTreeGridView1.InvokeRequired) dataTreeGridView1.Invoke(new MethodInvoker(() => dataTreeGridView1.RefreshGrid())); return; }
      string SafeIDs = "";
      // Only entries that parse as integers go into the IN list: "12, x,7" becomes "12,7"; if none
      // parse, nothing is loaded.
      foreach (string Value in e.ReturnValue.Split(new char[] { ',' }))
      {
        int ParsedID;
        if (int.TryParse(Value.Trim(), out ParsedID))
        {
          if (SafeIDs != "") { SafeIDs += ","; }
          SafeIDs += ParsedID.ToString();
        }
      }
      if (SafeIDs == "") { return; }
      OA_BusinessObject.BankTransfersTransitCodes ForSyncronization = new OA_BusinessObject.BankTransfersTransitCodes();
      System.Data.DataTable TMPDataTable = new System.Data.DataTable();
      ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")", "", 0);
      // Returns when ShowErrorMessage returns true; otherwise the loaded rows are merged into the
      // grid.
      if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName)) { return; }
      string[] ReturnValues = e.ReturnValue.Split(new char[] { ',' });
      if (ReturnValues.Length == 0) { return; }
      // Each returned ID is merged from the freshly loaded table into the grid's source table
      // inside Invoke, followed by a repaint.
      if (dataTreeGridView1.InvokeRequired)
        dataTreeGridView1.Invoke(new MethodInvoker(() =>
        {
          System.Data.DataTable TMPSourceDataTable = dataTreeGridView1.SourceDataTable;
          for (int i = 0; i < ReturnValues.Length; i++)
          { MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPSourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]); }
          dataTreeGridView1.Refresh();
        }));
    }

    /// <summary>
    /// Saves filter and sort under the same keys Init reads, then the grid style and form options,
    /// and finally reports SelectedIDs with OKClicked; after Close or Escape that is whatever
    /// SelectedIDs held and false.
    /// </summary>
    private void FormBankTransfersTransitCodes_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (OAFormShowMode != OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
      {
        MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
      }
      else
      {
        MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
        MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
      }
      dataTreeGridView1.SaveGridStyle();
      MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);

      OnGetBankTransfersTransitCodesID(new GetBankTransfersTransitCodesIDEventArgs(SelectedIDs, OKClicked));
    }

    private void importToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowFormImport();
    }

    private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
    {
      // The split button's main part only opens its drop-down.
      toolStripButtonDrillDown.ShowDropDown();
    }

    private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
    {}

    private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
    {
      // Ends the progress bar started by the first BeforeStartDelete of the batch.
      MyDORVOTRO_Interface.ProgressFinish();
    }

    private void copyToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.CopyMarkedRecords();
    }

    private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      // The Copy button has no Click handler of its own, so the strip's ItemClicked handles it.
      if (e.ClickedItem == toolStripButtonCopy) dataTreeGridView1.CopyMarkedRecords();
    }

    /// <summary>
    /// Raised once from FormClosing with the chosen IDs and whether Choose was pressed.
    /// </summary>
    public event GetBankTransfersTransitCodesIDEventHandler GetBankTransfersTransitCodesID;
    protected virtual void OnGetBankTransfersTransitCodesID(GetBankTransfersTransitCodesIDEventArgs e)
    {
      if (GetBankTransfersTransitCodesID != null)
      {
        GetBankTransfersTransitCodesID(this, e);
      }
    }

    private void FormBankTransfersTransitCodes_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Releases the helpers and the grid after the form has closed; a forced collection follows
      // only when the database setting is "1".
      DataTable = null;
      MyVELVETRO_Tools.Dispose();
      MyDORVOTRO_Tools.Dispose();
      MyBankTransfersTransitCodes.Dispose();
      dataTreeGridView1.Dispose();
      if (ActiveDatabase.EnableLaunchGCC == "1")
      { GC.Collect(); }
    }
  }
}
