/*
 * Shows cost centre group records in a tree grid and lets the user add, edit, delete, copy, paste
 * and import them, either as an MDI child list or as a selection dialog. The constructor stores
 * the database and connection, then Init lays out the toolbars for the mode, reads the saved or
 * passed filter and sort, fills DataTable and binds it to dataTreeGridView1. Grid events come back
 * here: insert and update open FormCostCentreGroupUpdate, delete calls the business object once
 * per row, and filter and refresh rebuild DataTable through RefreshGrid. On closing, filter, sort,
 * grid style and form options are saved, and GetCostCentreGroupID reports the chosen IDs and
 * whether Choose was used.
 */
using System;
using System.Windows.Forms;
using OA_BusinessObject;
using GalmeBex;
using System.Reflection;
using System.Resources;
using VELVETRO;
using OA_InterfaceOptions;
using System.Data;
using System.IO;

namespace JaldaDor
{
 public partial class FormCostCentreGroup : Form, TranslateMDI
 {
  #region "FormShowModal"

  /// <summary>
  /// ID of the last row in the selection when Choose succeeds; it stays 0 otherwise.
  /// </summary>
  public int SelectedID = 0;
  /// <summary>
  /// Set only by a successful Choose, so the closing event can tell a pick from a plain close.
  /// </summary>
  bool OKClicked = false;

  #region GetCostCentreGroupIDEventArgs
  /// <summary>
  /// Payload of the closing event: the comma-separated IDs held in SelectedIDs and whether Choose
  /// closed the form.
  /// </summary>
  public class GetCostCentreGroupIDEventArgs : EventArgs
  {
   public string CostCentreGroupID;
   public bool OKClicked;

   public GetCostCentreGroupIDEventArgs(string pCostCentreGroupID, bool pOKClicked)
   {
    CostCentreGroupID = pCostCentreGroupID;
    OKClicked = pOKClicked;
   }
  }
  #endregion GetCostCentreGroupIDEventArgs

  #region GetCostCentreGroupIDEventHandler
  public delegate void GetCostCentreGroupIDEventHandler(object sender, GetCostCentreGroupIDEventArgs e);
  #endregion GetCostCentreGroupIDEventHandler

  #region GetCostCentreGroupID
  /// <summary>
  /// Raised from FormClosing, whichever way the form is closed.
  /// </summary>
  public event GetCostCentreGroupIDEventHandler GetCostCentreGroupID;
  #endregion GetCostCentreGroupID

  #region OnGetCostCentreGroupID
  /// <summary>
  /// Does nothing when no handler is attached.
  /// </summary>
  protected virtual void OnGetCostCentreGroupID(GetCostCentreGroupIDEventArgs e)
  {
   if (GetCostCentreGroupID != null)
   {
    GetCostCentreGroupID(this, e);
   }
  }
  #endregion OnGetCostCentreGroupID

  #endregion"FormShowModal"

  string TaskMenuGUID = "6ce75fd7-fba2-492b-b9e1-2babb91c8ebb";

  string DBName;
  OA_BusinessObject.DataBase ActiveDatabase;

  ResourceManager LocRM;

  bool isDBCompactEdition = false;

  OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
  System.Data.SqlClient.SqlConnection DBConnection;
  System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

  /// <summary>
  /// Official column names an import file may carry. BackTranslateDatatableColumns maps translated
  /// headers back to them, and the grid and the import result form receive the same list.
  /// </summary>
  string ColumnNamesForImport = "OA_CostCentreGroupID,Name,Comment";

  /// <summary>
  /// Only the second constructor sets this. The first leaves it false, so in dialog mode Init hides
  /// Choose and Close.
  /// </summary>
  bool ShowChooseButton;
  OAFormShowModeENUM OAFormShowMode;
  /// <summary>
  /// FilterXML is the filter definition kept for the grid and the saved settings. Filter is the
  /// WHERE text derived from it and used for every data load.
  /// </summary>
  string FilterXML = "";
  string SORT_String = "";

  /// <summary>
  /// Comma-separated IDs: on input, the rows to preselect at Load; on output, the rows chosen with
  /// Choose.
  /// </summary>
  public string SelectedIDs = "";
  string Filter = "";

  VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
  GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
  OA_BusinessObject.CostCentreGroup MyCostCentreGroup = new OA_BusinessObject.CostCentreGroup();

  /// <summary>
  /// List data shown in the grid. RefreshGrid replaces it, and the grid events hand it back through
  /// e.pDatatable.
  /// </summary>
  DataTable DataTable = new System.Data.DataTable();

  #region"Init"
  #region"Construct"
  /// <summary>
  /// Sets no selection, filter, sort or Choose button, so ShowChooseButton keeps its default.
  /// </summary>
  public FormCostCentreGroup(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
  {
   isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
   OAFormShowMode = pOAFormShowMode;
   ActiveDatabase = pActiveDatabase;
   DBName = pActiveDatabase.DatabaseName;
   // Only the connection matching the edition is stored; the other one stays null.
   if (this.isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
   else DBConnection = pActiveDatabase.DBConnection;

   MyDORVOTRO_Interface = pDORVOTRO_Interface;

   // Must run before Init, which positions and configures the designer controls.
   InitializeComponent();

   // Init failures are logged in the database error list instead of thrown.
   // FormCostCentreGroup_Load shows them, because the error count is then above zero.
   try
   {
    Init();
   }
   catch (Exception Exc)
   {
    ActiveDatabase.ErrorAdd(-1, "Error!", Exc.ToString(), "",
     ErrorTypeENUM.ErrorType_Error, this.Name , this.Name, "", "", 0);
   }

  }
  /// <summary>
  /// In dialog mode pFilter_String is treated as filter XML, which Init converts to WHERE text.
  /// When pSORT_String is empty, it is replaced by the saved selection sort.
  /// </summary>
  public FormCostCentreGroup(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, 
   string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
  {
   isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
   OAFormShowMode = pOAFormShowMode;
   ActiveDatabase = pActiveDatabase;
   SelectedIDs = pSelectedIDs;
   Filter = pFilter_String;
   SORT_String = pSORT_String;
   DBName = pActiveDatabase.DatabaseName;
   ShowChooseButton = pShowChooseButton;
   if (this.isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
   else DBConnection = pActiveDatabase.DBConnection; 

   MyDORVOTRO_Interface = pDORVOTRO_Interface;

   InitializeComponent();

   if (this.Owner == null)
    this.ShowInTaskbar = true;
   else
    this.ShowInTaskbar = false;

   try
   {
    Init();
   }
   catch (Exception Exc)
   {
    ActiveDatabase.ErrorAdd(-1, "Error!", Exc.ToString(), "",
     ErrorTypeENUM.ErrorType_Error, this.Name , this.Name, "", "", 0);
   }
  }
  #endregion Construct

  /// <summary>
  /// Steps run in this order: layout for the mode, grid capabilities, filter and sort, data load,
  /// binding, translation, then cursor restore and error display.
  /// </summary>
  private void Init()
  {
   //*** Begin - set toolbars and menu ***
   #region"Set toolbar to grid option"
   if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
   {
    // MDI mode sets the wait cursor through Cursor.Current. Dialog mode below sets
    // Application.UseWaitCursor and pumps messages so the cursor shows while loading. Each is
    // undone at the end of Init.
    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

    this.MinimumSize = new System.Drawing.Size(0, 0);

    buttonOK.Visible = false;
    buttonClose.Visible = false;

    dataTreeGridView1.Dock = DockStyle.Fill;
   }
   else
   {
    Application.UseWaitCursor = true;
    Application.DoEvents();

    MinimizeBox = false;

    // The hidden designer toolbars are shown and fixed in size, so their Width values can chain
    // them left to right.
    toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
    toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

    // With the designer sizes, the action bar at X 3 with width 156 puts Tools at X 159, and the
    // Tools width of 284 puts Miscellaneous at X 443.
    toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
    toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);

    // The grid starts just below the action bar: Y 2 plus height 25 gives 27.
    dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

    if (ShowChooseButton == false)
    {
     buttonOK.Visible = false;
     buttonClose.Visible = false;

     // Without buttons the grid also takes the button row. With Choose at Y 389 and height 24 this
     // gives 389 - 2 - 25 + 24 - 2 = 384. The else branch gives 360, which stops 2 pixels above
     // the buttons.
     dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;
    }
    else
    {
     dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;
    }

   }
   #endregion"Set toolbar to grid option"

   #region"Set action control options: enable or visible = false"
   // These flags decide which grid actions are allowed. The grid receives the toolbars and the
   // Tools menu in SetDataSourse below.
   dataTreeGridView1.EnableInsert = true;
   dataTreeGridView1.EnableUpdate = true;
   dataTreeGridView1.EnableDelete = true;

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
   dataTreeGridView1.EnableDrillDown = true;

   dataTreeGridView1.EnableCopy = true;
   dataTreeGridView1.EnablePaste = true;
   #endregion"Set action control options: enable or visible = false"
   //*** End - set toolbars and menu ***

   //*** Begin - take filter and sort settings ***
   #region"take filter and sort settings"
   if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
   {
    this.MinimumSize = new System.Drawing.Size(0, 0);
    // MDI mode restores the filter and sort that FormClosing saved under Name + "/" + DBName.
    FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
    if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
    {//Only call is selecting filter
     Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
    }
    SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
   }
   else
   {
    // Dialog mode uses the caller's filter instead of the saved one. It falls back only to the
    // saved selection sort, which is kept under its own "/Selection" key.
    FilterXML = Filter;
    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

    if (SORT_String == "")
    {
     SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
    }

   }
   #endregion"take filter and sort settings"
   //*** End - take filter and sort settings ***

   //*** Begin - Fill data ***
   #region"Fill data"
   if (MyCostCentreGroup.ListFillData(ActiveDatabase, ref DataTable, 0, Filter) == false)
   {
    // A load failure is reported, but Init continues and binds whatever the table holds.
    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
   }
   #endregion"Fill data"
   //*** End - Fill data ***

   //*** Begin - Set data source for data grid, hide columns, set titles ***
   #region"Set data source for data grid, hide columns, set titles"
   dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
   // The namespace is passed so the grid looks up column titles in this assembly's translations.
   dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

   // Binds the loaded table with the view name, form name, filter XML and sort. The sort is
   // applied here, not in ListFillData.
   dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null,
    MyCostCentreGroup.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);



   #endregion"Set data source for data grid, hide columns, set titles"
   //*** End - Set data source for data grid, hide columns, set titles ***

   TranslateMDIForm();

   // Undoes the wait cursor set by the matching branch at the start of Init.
   if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
   {
    System.Windows.Forms.Cursor.Current = Cursors.Default;
   }
   else
   {
    System.Windows.Forms.Application.UseWaitCursor = false;
   }

   //*** Begin - Show error message if exists ***
   MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
   //*** End - Show error message if exists  ***
  }

  #region"Help methods to refresh grid after filter applied, style changed, etc."
  /// <summary>
  /// Reloads the list with the current WHERE text. The old table reference is dropped first, and a
  /// full garbage collection runs only when the database option EnableLaunchGCC is "1".
  /// </summary>
  private void RefreshGrid()
  {
   DataTable = null;

   if (ActiveDatabase.EnableLaunchGCC == "1") System.GC.Collect();
   MyCostCentreGroup.ListRefresh(ref DataTable, Filter, "");
   //*** Begin - Show error message if exists ***
   MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
   //*** End - Show error message if exists  ***
  }
  #endregion"Help methods to refresh grid after filter applied, style changed, etc."

  //*** Begin - Translate ***
  #region"TranslateMDIForm"
  public void TranslateMDIForm()
  {
   // Keeps the resource manager. The delete handler uses its BaseName when reporting errors, so
   // this must run before any delete.
   LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
  }
  #endregion"TranslateMDIForm"
  //*** End - Translate ***

  #endregion"Init"

  #region"FormUpdate"
  private void FormCostCentreGroup_Load(object sender, EventArgs e)
  {
   //*** Begin - Set form options ***
   MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
   //*** End - Set form options  ***

   //*** Begin - Show error message if exists ***
   if (ActiveDatabase.ErrorsCount() > 0)
   {
    // Shows errors left over from the constructor and Init, which could not display them there.
    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
   }
   //*** End - Show error message if exists  ***

   //*** Begin - Select grid control ***
   dataTreeGridView1.treeGridView1.Select();
   //*** End - Select grid control ***

   MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyCostCentreGroup.IDFieldName);
  }

  /// <summary>
  /// Saves settings by mode. MDI keeps both the filter XML and the sort under Name + "/" + DBName.
  /// Dialog mode keeps only the sort, under Name + "/Selection" + DBName, e.g.
  /// FormCostCentreGroup/SelectionMain for a database named Main. Grid style and form options are
  /// saved in both modes.
  /// </summary>
  private void FormCostCentreGroup_FormClosing(object sender, FormClosingEventArgs e)
  {
   if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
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

   #region"Raze GetCostCentreGroupID"
   // Raised on every close. After Close or Escape, OKClicked is false and SelectedIDs still holds
   // the constructor value, or "" if Choose was pressed with nothing selected.
   OnGetCostCentreGroupID(new GetCostCentreGroupIDEventArgs(SelectedIDs, OKClicked));
   #endregion"Raze GetCostCentreGroupID"
  }
  #endregion"FormUpdate"

  #region"DataTreeGridControl events"

  #region"AfterConstructFilter"
  /// <summary>
  /// Stores the new filter XML, turns it into WHERE text, reloads, and returns the new table to the
  /// grid through e.pDatatable.
  /// </summary>
  private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
  {
   System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

   FilterXML = e.FilterXML;
   Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
   RefreshGrid();
   e.pDatatable = DataTable;
   System.Windows.Forms.Cursor.Current = Cursors.Default;
  }

  /// <summary>
  /// Same reload as a filter change, but keeps the current filter.
  /// </summary>
  private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
  {
   System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
   RefreshGrid();
   e.pDatatable = DataTable;
   System.Windows.Forms.Cursor.Current = Cursors.Default;
  }
  #endregion"AfterConstructFilter"

  #region"Insert,Update"
  /// <summary>
  /// Collects the IDs of the selected rows; e.g. rows with IDs 4 and 9 give SelectedIDs "4,9" and
  /// SelectedID 9. With no selection the grid's AlarmIsReaqired is called and the form stays open.
  /// </summary>
  private void buttonOK_Click(object sender, EventArgs e)
  {
   // Cleared first so that a failed Choose does not leave earlier IDs behind.
   SelectedIDs = "";
   int[] SelectedRowIndexes = dataTreeGridView1.GetSelectedRowIndexes();
   if (SelectedRowIndexes != null && SelectedRowIndexes.Length > 0)
   {
    for (int i = 0; i < SelectedRowIndexes.Length; i++)
    {
     if (SelectedIDs != "") SelectedIDs += ",";
     SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyCostCentreGroup.IDFieldName];
     SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRowIndexes[i]][MyCostCentreGroup.IDFieldName].ToString());
    }
   }

   if (SelectedRowIndexes == null || SelectedRowIndexes.Length == 0)
   {
    dataTreeGridView1.AlarmIsReaqired();
    return;
   }

   // Must be set before Close, because FormClosing raises the selection event with this flag.
   OKClicked = true;
   DialogResult = DialogResult.OK;
   this.Close();
  }

  private void buttonClose_Click(object sender, EventArgs e)
  {
   this.Close();
  }

  /// <summary>
  /// pUpdateAction 0 opens the edit form for a new record, 1 for the current row's record, and 2
  /// does nothing. On OK the grid row is refreshed from the database and the cursor returns to the
  /// same column on that row.
  /// </summary>
  private void CallFormUpdate(int pUpdateAction)
  {
   if (pUpdateAction == 2) return;

   int GridColIndex = dataTreeGridView1.GetGridViewColIndex();
   int GridRowIndex = dataTreeGridView1.GetGridViewRowIndex();

   int ID = 0;
   // Only updates need an existing ID. int.Parse throws if the current row's ID is empty or not
   // numeric.
   if (pUpdateAction > 0) ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCostCentreGroup.IDFieldName].ToString());

   FormCostCentreGroupUpdate CallForm = new FormCostCentreGroupUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);
   CallForm.Owner = this;
   if (CallForm.ShowDialog() == DialogResult.OK)
   {
    ID = CallForm.ID;
    if (pUpdateAction == 0)
    {
     // A new record first gets a grid row holding only its ID, so the synchronize call below can
     // find and fill that row.
     DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
     NewRow[MyCostCentreGroup.IDFieldName] = CallForm.ID;
     dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
    }
    //*** Begin - Synchronize datatable in memory with datatable of datagridview ***
    MyCostCentreGroup.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyCostCentreGroup.ViewName, MyCostCentreGroup.IDFieldName, ID);
    //*** End - Synchronize datatable in memory with datatable of datagridview ***
    GridRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyCostCentreGroup.IDFieldName, ID.ToString(), 0, false, false);
    // GridRowIndex is looked up again by ID, because the row's position can change after inserting
    // or synchronizing.
    dataTreeGridView1.SetCursor(GridColIndex, GridRowIndex);
    dataTreeGridView1.Focus();
   }
  }
  #endregion"Insert,Update"

  #region"Tools drop menu"
  /// <summary>
  /// The menu and toolbar handlers below only forward to the matching grid command.
  /// </summary>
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

  private void importToolStripMenuItem_Click(object sender, EventArgs e)
  {
   dataTreeGridView1.ShowFormImport();
  }

  private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
  {
   dataTreeGridView1.ShowRecordLog();
  }

  private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
  {
   dataTreeGridView1.RefreshGrid();
  }
  #endregion"Tools drop menu"

  #region"Tools toolbar"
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

  private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
  {
   dataTreeGridView1.ShowRecordLog();
  }

  private void toolStripButtonRefresh_Click(object sender, EventArgs e)
  {
   dataTreeGridView1.RefreshGrid();
  }

  private void toolStripButtonImport_Click(object sender, EventArgs e)
  {
   dataTreeGridView1.ShowFormImport();
  }

  #region"Import from file"
  /// <summary>
  /// Reads the chosen file into a table and inserts or updates one record per row. It then reloads
  /// the affected records, merges them into the grid, opens the result window and moves to the
  /// first affected row.
  /// </summary>
  private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
  {
   System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

   DataTable ImportedDataTable = new DataTable();
   VELVETRO.ImportData MyVELVETRO_ImportData = new VELVETRO.ImportData();
   OA_BusinessObject.CostCentreGroup ImportObject = new OA_BusinessObject.CostCentreGroup();

   bool ImportResult = true;
   bool ImportOperationResult = true;

   // ImportResult covers reading the file and ImportOperationResult covers the database work. Each
   // failure shows a different error source and stops here.
   ImportResult = MyVELVETRO_ImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedDataTable, 
    dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);

   if (ImportResult)
   {
    //*** Begin - Preparation of list of records for insert or update ***
    ImportOperationResult = ListImportData(ActiveDatabase, ImportedDataTable,
     e.InsertImportedRecords, ImportObject);
    //*** End - Preparation of list of records for insert or update ***
   }

   System.Windows.Forms.Cursor.Current = Cursors.Default;

   if (ImportResult == false)
   {
    // File read errors come from the importer object, not from the database error list.
    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", MyVELVETRO_ImportData.ErrorDescription, "", 0,
     "ImportData", "", "Import", "VELVETRO");
    return;
   }

   if (ImportOperationResult == false)
   {
    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
    return;
   }

   // Reloads the imported records by ID so the grid gets the view columns. The ID list is built
   // from the imported table, with the OA_ImportSucceeded column passed to ConcatenateIDs.
   DataTable SynchronizeDataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName +
    " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0") + ")");

   //*** Begin - Synchronize list on screen with datasource datatable ***
   bool SynchronizeGridWithImportedDatatableResult =
    MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable
    (SynchronizeDataTable, ref dataTreeGridView1, ImportObject.IDFieldName);
   //*** End - Synchronize list on screen with datasource datatable ***

   //*** Begin - Show result ***
   if (SynchronizeGridWithImportedDatatableResult)
   {
    // Shown non-modal and owned by the parent form, so it stays open after this handler returns.
    FormFormImportResult CallForm = new FormFormImportResult(ImportedDataTable, MyDORVOTRO_Interface, dataTreeGridView1, MyCostCentreGroup.IDFieldName,
     e.InsertImportedRecords, ColumnNamesForImport);
    CallForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
    CallForm.Show();

    //*** Begin - Set position in the grid on first row - inserted or updated ***
    try
    {
     // If no records came back, Rows[0] throws and the empty catch leaves the grid position
     // unchanged.
     dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName,
      SynchronizeDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
    }
    catch { }
    //*** End - Set position in the grid on first row - inserted or updated ***
   }
   //*** End - Show result ***
  }

  /// <summary>
  /// Validates the columns, then processes rows one at a time and writes each outcome into four
  /// added result columns that the result form reads. An empty table returns true before the
  /// columns are added or progress starts.
  /// </summary>
  private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataTable ImportedDataTable,
   bool InsertImportedRecords, OA_BusinessObject.CostCentreGroup ImportObject)
  {
   //*** Begin - Translate column names ***
   //To avoid translating of offical ENGLISH column names- In import file should be official names
   MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);
   //*** End - Translate column names ***

   //*** Begin - Check for mandatory columns ***
   if (CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject) == false)
   {
    // Missing mandatory columns abort the whole import; the reason is already in the error list.
    return false;
   }
   //*** End - Check for mandatory columns ***

   int sizeofTMP_DataSet = ImportedDataTable.Rows.Count;

   if (sizeofTMP_DataSet == 0)
   {
    return true;
   }

   //*** Begin - initializing Import progress step and max value ***
   MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
   //*** End - initializing Import progress step and max value ***

   bool AllOperationsSucceded = true;

   // Progress position, counted from 0, one step per row.
   int Iterator = 0;

   // Result columns: success flag, error code, error text, and the resource name used to translate
   // that text.
   ImportedDataTable.Columns.Add("OA_ImportSucceeded", System.Type.GetType("System.Boolean"));
   ImportedDataTable.Columns.Add("OA_ImportErrorCode", System.Type.GetType("System.String"));
   ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", System.Type.GetType("System.String"));
   ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", System.Type.GetType("System.String"));

   int indexOfLastError;

   foreach (DataRow row in ImportedDataTable.Rows)
   {
    // Every row starts as failed and is marked succeeded only when all three steps pass.
    row["OA_ImportSucceeded"] = false;

    //*** Begin - Show progress ***
    MyDORVOTRO_Interface.Progress(Iterator);
    Iterator++;
    //*** End - Show progress ***

    if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject) && ImportObject.Update() == true)
    {
     // Writes back the ID the record got, which for inserts is the new key.
     row[ImportObject.IDFieldName] = ImportObject.ID;
     row["OA_ImportSucceeded"] = true;
    }
    else
    {
     // Copies the newest error into the row, then empties the error list.
     // fillPropertiesFromImportRow fails on any error, so this lets it judge the next row on its
     // own.
     indexOfLastError = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
     if (indexOfLastError > -1)
     {
      row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(indexOfLastError);
      row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(indexOfLastError);
      row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(indexOfLastError);
      ActiveDatabase.ErrorDataTable.Rows.Clear();
     }
    }
   }
   MyDORVOTRO_Interface.ProgressFinish();
   return AllOperationsSucceded;
  }

  /// <summary>
  /// Loads the target record into ImportObject: a fresh one for inserts, or the existing one by the
  /// row's ID for updates.
  /// </summary>
  private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.CostCentreGroup ImportObject)
  {
   if (InsertImportedRecords == true)
   {
    if (ImportObject.AddNew(ActiveDatabase) == false)
     return false;
   }
   else
   {
    if (ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true) == false)
     return false;
   }
   return true;
  }

  /// <summary>
  /// The ID column is required even for inserts, and Name is required in both cases. Each missing
  /// column adds error 51003 and fails the check.
  /// </summary>
  private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.CostCentreGroup ImportObject)
  {
   if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName) == false)
   {
    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Error,
     Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns",
     "JaldaDor", 0);
    return false;
   }

   if (MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name") == false)
   {
    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]", "", ErrorTypeENUM.ErrorType_Error,
     Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns",
     "JaldaDor", 0);
    return false;
   }

   return true;
  }
  #endregion

  #endregion"Tools toolbar"

  #region"BeforeInsert"
  /// <summary>
  /// Cancels the grid's own insert and opens the edit form instead.
  /// </summary>
  private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
  {
   e.Cancel = true;
   CallFormUpdate(0);
  }
  #endregion"BeforeInsert"

  #region"BeforeDelete"
  /// <summary>
  /// Called for each row being deleted. Progress starts when the grid sets IsProgressStart, and
  /// AfterEndDelete finishes it.
  /// </summary>
  private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
  {
   if (e.IsProgressStart == true)
   {
    MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
   }

   //*** Begin - Delete record
   if (MyCostCentreGroup.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyCostCentreGroup.IDFieldName].ToString()), ActiveDatabase, true) == false)
   {
    // On failure, progress ends here, the grid is told to cancel, and the error is shown using the
    // translation resource from TranslateMDIForm.
    MyDORVOTRO_Interface.ProgressFinish();
    e.Cancel = true;
    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
   }
   //*** End - Delete record ***

   MyDORVOTRO_Interface.Progress(-1);
  }
  #endregion"BeforeDelete"

  #region"BeforeUpdate"
  /// <summary>
  /// As with BeforeInsert, editing goes through the edit form, using the current row's record.
  /// </summary>
  private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
  {
   e.Cancel = true;
   CallFormUpdate(1);
  }
  #endregion"BeforeUpdate"

  #endregion"DataTreeGridControl events"

  #region"Form events"
  /// <summary>
  /// KeyPreview is on, so these keys reach the form first; MDI mode ignores them. Escape closes and
  /// Return acts as Choose, both only while DetectFocusOnFormControll returns true, and Return only
  /// when the Choose button is shown.
  /// </summary>
  private void FormCostCentreGroup_KeyDown(object sender, KeyEventArgs e)
  {
   if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;

   if (e.KeyCode == Keys.Escape)
   {
    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
    {
     this.Close();
    }
   }

   if (e.KeyCode == Keys.Return)
   {
    if (ShowChooseButton == true)
    {
     if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
     {
      this.buttonOK_Click(null, null);
     }
    }
   }
  }
  #endregion"Form events"

  #region"Set grid style"
  /// <summary>
  /// Only remembered here; FormClosing saves it.
  /// </summary>
  private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
  {
   SORT_String = e.SortResult;
  }

  /// <summary>
  /// Only a new style is saved immediately; FormClosing saves the grid style again in any case.
  /// </summary>
  private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
  {
   if (e.IsStyleNew)
   {
    //*** Begin - Save grid settings ***

    dataTreeGridView1.SaveGridStyle();

    //*** End - Save grid settings ***
   }
  }

  private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
  {
   ShowFormOptions();
  }

  private void ShowFormOptions()
  {
   dataTreeGridView1.ShowFormOptions();
  }

  /// <summary>
  /// A ReturnValue of "-1" asks for a full refresh. Anything else is a comma-separated ID list
  /// whose records are reloaded and merged into the grid's source table. Grid work is marshalled
  /// through Invoke when it is needed.
  /// </summary>
  private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
  {
   //*** Begin - Raise thread error if refreshing from Modeling thread ***
   if (e.ReturnValue.Trim() == "-1")
   {
    if (dataTreeGridView1.InvokeRequired)
     dataTreeGridView1.Invoke((MethodInvoker)delegate
     {
      dataTreeGridView1.RefreshGrid();
     });

    return;
   }
   //*** End - Raise thread error if refreshing from Modeling thread ***

   OA_BusinessObject.CostCentreGroup ForSyncronization = new OA_BusinessObject.CostCentreGroup();
   DataTable TMPDataTable = new DataTable();

   // The IDs go straight into an IN clause; e.g. "3,7" gives IDFieldName IN (3,7).
   ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0,
    ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")");

   // Stops if loading added errors, so no partial merge happens.
   if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
    return;

   string[] ReturnValues = e.ReturnValue.Split(',');

   if (ReturnValues.Length == 0)
    return;

   //*** Begin - Raise thread error if refreshing from Modeling thread ***
   if (dataTreeGridView1.InvokeRequired)
    dataTreeGridView1.Invoke((MethodInvoker)delegate
    {
     DataTable GridDataTable = dataTreeGridView1.SourceDataTable;

     // Merges each returned ID separately from the single table loaded above.
     for (int i = 0; i < ReturnValues.Length; i++)
     {
      MyVELVETRO_Tools.SynchronizeDataTableOneRecord
       (TMPDataTable, ref GridDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
     }

     dataTreeGridView1.Refresh();
    });
   //*** End - Raise thread error if refreshing from Modeling thread ***
  }
  #endregion"Set grid style"

  #region"Copy and paste Events"
  private void toolStripButtonFormOptions_Click_1(object sender, EventArgs e)
  {
   ShowFormOptions();
  }

  /// <summary>
  /// Toolbar and menu copy and paste all go through CopyToClipboard and PasteFromClipboard, as do
  /// the grid's BeforeCopy and BeforePaste events.
  /// </summary>
  private void toolStripButtonCopy_Click(object sender, EventArgs e)
  {
   CopyToClipboard();
  }

  private void copyToolStripMenuItem_Click(object sender, EventArgs e)
  {
   CopyToClipboard();
  }

  private void toolStripButtonPaste_Click(object sender, EventArgs e)
  {
   PasteFromClipboard();
  }

  private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
  {
   PasteFromClipboard();
  }

  /// <summary>
  /// Re-reads the selected records from the database with the current sort. It puts them on the
  /// clipboard as a DataSet under the format name that PasteFromClipboard checks for.
  /// </summary>
  private void CopyToClipboard()
  {
   DataTable SelectedRowsDataTable = new DataTable();
   SelectedRowsDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

   OA_BusinessObject.CostCentreGroup ForSynchronization = new OA_BusinessObject.CostCentreGroup();
   string TMPFilter = Filter;
   TMPFilter = ForSynchronization.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(SelectedRowsDataTable, ForSynchronization.IDFieldName, true) + ")";

   DataTable ForCopy = new DataTable();
   if (ForSynchronization.ListFillData(ActiveDatabase, ref ForCopy, 0, TMPFilter, SORT_String) == false)
   {
    //Show error
    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
    return;
   }

   DataSet TMPDataTable = new DataSet();
   TMPDataTable.Tables.Add(ForCopy.Copy());
   Clipboard.SetDataObject(new DataObject("System.Data.DataSet", TMPDataTable));
  }

  private void PasteFromClipboard()
  {
   // A null clipboard object is replaced by an empty one, so the format check below simply fails
   // and the method returns.
   IDataObject DataFromClipboard = Clipboard.GetDataObject() ?? new DataObject();

   DataSet TMPDataSet;

   if (DataFromClipboard.GetDataPresent("System.Data.DataSet"))
   {
    TMPDataSet = (DataSet)DataFromClipboard.GetData("System.Data.DataSet");
   }
   else
   {
    return;
   }

   // Only the first table is pasted, matching the single table that CopyToClipboard stores.
   DataTable ForPasteTable = TMPDataSet.Tables[0];

   ListPasteData(ActiveDatabase, ForPasteTable);
  }

  /// <summary>
  /// Inserts every pasted row as a new record, appends a grid row for each success and fills it
  /// from the view, then moves the cursor to the first pasted row. Errors from all rows are
  /// collected and shown once at the end.
  /// </summary>
  private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataTable PastedDataTable)
  {
   int sizeofTMP_DataSet = PastedDataTable.Rows.Count;

   if (sizeofTMP_DataSet == 0)
   {
    return;
   }

   //*** Begin - initializing Import progress step and max value ***
   MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);
   //*** End - initializing Import progress step and max value ***

   int Iterator = 0;

   OA_BusinessObject.CostCentreGroup ImportObject = new OA_BusinessObject.CostCentreGroup();

   // Keeps the current column and the row count before pasting. With 12 rows, the first pasted
   // record lands at index 12 and the cursor goes there.
   int GridID = dataTreeGridView1.CurrentColumnIndex;
   int RowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;
   // Clone copies only the schema, giving an empty table with the error list's columns to gather
   // each row's errors.
   DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();

   foreach (DataRow row in PastedDataTable.Rows)
   {
    //*** Begin - Show progress ***
    MyDORVOTRO_Interface.Progress(Iterator);
    Iterator++;
    //*** End - Show progress ***
    PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
    // The error list is moved into PasteErrors and emptied before each row, because
    // fillPropertiesFromImportRow fails when any error is present.
    ActiveDatabase.ErrorDataTable.Rows.Clear();

    // The same ImportObject is reused for every row; DetectCodeAndParent with true calls AddNew
    // each time.
    if (DetectCodeAndParent(row, true, ImportObject) && fillPropertiesFromImportRow(PastedDataTable, row, ImportObject) && ImportObject.Update() == true)
    {
     DataRow RowForAdd = dataTreeGridView1.SourceDataTable.NewRow();

     RowForAdd[ImportObject.IDFieldName] = ImportObject.ID;
     dataTreeGridView1.SourceDataTable.Rows.Add(RowForAdd);

     ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
    }
   }

   dataTreeGridView1.SetCurrentCell(GridID, RowIndex);

   MyDORVOTRO_Interface.ProgressFinish();
   // Gathers the last row's errors, then puts all collected errors back into the database list so
   // the single ShowErrorMessage call reports them together.
   PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
   ActiveDatabase.ErrorDataTable.Rows.Clear();
   ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
   MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
  }

  /// <summary>
  /// Shared by import and paste. Requires a non-empty ID cell and reports the 1-based row position
  /// on failure; e.g. the third row gives [3]. Name and Comment are copied, trimmed, only when
  /// their columns exist, so an update import without Comment keeps the loaded value. Returns false
  /// if the error list holds anything, including errors left by earlier steps.
  /// </summary>
  private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, OA_BusinessObject.CostCentreGroup ImportObject)
  {
   if (row[ImportObject.IDFieldName].ToString() == "")
   {
    ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error,
     Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns",
     "JaldaDor", 0);

    return false;
   }

   if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name"))
    ImportObject.Name = row["Name"].ToString().Trim();

   if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment"))
    ImportObject.Comment = row["Comment"].ToString().Trim();

   if (ActiveDatabase.ErrorsCount() > 0) return false;

   return true;
  }

  private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
  {
   PasteFromClipboard();
  }

  private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
  {
   CopyToClipboard();
  }

  private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
  {
  }

  /// <summary>
  /// Ends the progress started in BeforeStartDelete.
  /// </summary>
  private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
  {
   MyDORVOTRO_Interface.ProgressFinish();
  }
  #endregion"Copy and paste Events"

  /// <summary>
  /// Releases the tool objects, the business object and the grid. Garbage collection follows the
  /// same EnableLaunchGCC rule as RefreshGrid.
  /// </summary>
  private void FormCostCentreGroup_FormClosed(object sender, FormClosedEventArgs e)
  {
   DataTable = null;

   MyVELVETRO_Tools.Dispose();
   MyDORVOTRO_Tools.Dispose();
   MyCostCentreGroup.Dispose();
   dataTreeGridView1.Dispose();

   if (ActiveDatabase.EnableLaunchGCC == "1") System.GC.Collect();
  }
 }
}
