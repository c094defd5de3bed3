/*
 * Drives a list window over bank transfer treasury codes, used either as an MDI child or as a
 * selection dialog that reports the chosen IDs back. The constructor stores the database and mode,
 * then Init loads the saved or supplied filter and sort, fills DataTable through the business
 * object and binds it to the tree grid. Grid events route edits to a separate update form, deletes
 * to the business object and imports through a row-by-row pipeline. On closing, the filter, sort,
 * grid style and form options are saved, and GetBankTransfersTreasuryCodesID is raised with the
 * selected IDs and whether Choose was pressed.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace JaldaDor
{
  public partial class FormBankTransfersTreasuryCodes : Form
  {
    /// <summary>
    /// Backing delegate for the GetBankTransfersTreasuryCodesID event; it is null while nobody is
    /// subscribed and is changed only through the lock-free accessors below.
    /// </summary>
    private GetBankTransfersTreasuryCodesIDEventHandler hp; // Alarming event.
    public event GetBankTransfersTreasuryCodesIDEventHandler GetBankTransfersTreasuryCodesID // Properties the Event
    {
      add
      {
        // Retry loop: read the current delegate, build the combined one, and install it only if
        // the field still holds what was read. If another thread changed hp in between,
        // CompareExchange returns that newer value, it differs from eLoc, and the loop repeats
        // with it, so no subscription is lost.
        GetBankTransfersTreasuryCodesIDEventHandler eLoc;
        GetBankTransfersTreasuryCodesIDEventHandler eLoc2 = hp;
        do
        {
          eLoc = eLoc2;
          GetBankTransfersTreasuryCodesIDEventHandler eLoc3 = (GetBankTransfersTreasuryCodesIDEventHandler)Delegate.Combine(eLoc, value);
          eLoc2 = Interlocked.CompareExchange(ref hp, eLoc3, eLoc);
        } while (eLoc2 != eLoc);
      }
      remove
      {
        // Same compare-and-swap retry as add, but building the new delegate with Delegate.Remove;
        // removing a handler that was never added leaves the list as it was.
        GetBankTransfersTreasuryCodesIDEventHandler eLoc;
        GetBankTransfersTreasuryCodesIDEventHandler eLoc2 = hp;
        do
        {
          eLoc = eLoc2;
          GetBankTransfersTreasuryCodesIDEventHandler eLoc3 = (GetBankTransfersTreasuryCodesIDEventHandler)Delegate.Remove(eLoc, value);
          eLoc2 = Interlocked.CompareExchange(ref hp, eLoc3, eLoc);
        } while (eLoc2 != eLoc);
      }
    }
    /// <summary>
    /// Raises the event to every subscriber with the form as sender; when nobody has subscribed, it
    /// does nothing. It is called once, at the end of FormClosing.
    /// </summary>
    protected virtual void OnGetBankTransfersTreasuryCodesID(GetBankTransfersTreasuryCodesIDEventArgs e) // Method to fire event delegate
    {
        if (hp != null) // If there has been registered a method with the event, then launch it
        {
            hp(this, e);
        }
    }

    /// <summary>
    /// Passed to the grid in SetDataSourse as its task menu key.
    /// </summary>
    private string TaskMenuGUID = "838048cc-eadb-4158-9f55-de7489e4b576";

    /// <summary>
    /// Display column names for import and the import result form. ListImportData maps them back to
    /// internal names, and CheckImportDataTableColumns requires the ID column plus Code, Name and
    /// Back taxation.
    /// </summary>
    private string ColumnNamesForImport = "OA_BankTransfersTreasuryCodesID,Code,Name,Back taxation";

    /// <summary>
    /// Filter definition as produced by the grid's filter form or read from settings; Filter below
    /// is the WHERE clause derived from it, and SORT_String is the current sort text. These three
    /// fields are what FormClosing saves.
    /// </summary>
    private string FilterXML = "";
    private string SORT_String = "";
    private string Filter = "";

    private OA_BusinessObject.DataBase ActiveDatabase;
    private string DBName;
    private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
    private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
    private System.Resources.ResourceManager LocRM;

    private bool isDBCompactEdition;

	  private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

    private OA_BusinessObject.BankTransferTreasuryCodes MyBankTransfersTreasuryCodes = new OA_BusinessObject.BankTransferTreasuryCodes();
    private System.Data.SqlClient.SqlConnection DBConnection;
    private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

    private System.Data.DataTable DataTable = new System.Data.DataTable();

    private bool ShowChooseButton;

    private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;

    /// <summary>
    /// Comma-separated IDs: on entry the rows to preselect, after Choose the rows picked.
    /// SelectedID holds the ID of the last selected row only.
    /// </summary>
    public string SelectedIDs = "";
    public int SelectedID;
    /// <summary>
    /// Becomes true only when Choose closes the form with a selection; FormClosing passes it with
    /// the event so subscribers can tell a choice from a plain close.
    /// </summary>
    private bool OKClicked = false;

    /// <summary>
    /// MDI-child constructor: no preselection, filter or sort is taken from the caller, so Init
    /// reads them from settings. Init failures are logged to ActiveDatabase rather than thrown, and
    /// Load later displays them.
    /// </summary>
    public FormBankTransfersTreasuryCodes(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
    {
      isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
      OAFormShowMode = pOAFormShowMode;
      ActiveDatabase = pActiveDatabase;
      DBName = pActiveDatabase.DatabaseName;

      // Only the connection matching the database edition is stored; the other one stays null.
      if (isDBCompactEdition)
        DBCeConnection = pActiveDatabase.DBCeConnection;
      else
        DBConnection = pActiveDatabase.DBConnection;

	    MyORIS_Interface = pORIS_Interface;

      InitializeComponent();

      try
      {
        Init();
      }
      catch (Exception ex)
      {
        ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
      }
    }
    /// <summary>
    /// Dialog constructor: the caller may preselect IDs (for example "4,9"), pass a filter
    /// definition and a sort, and hide the Choose and Close buttons.
    /// </summary>
    public FormBankTransfersTreasuryCodes(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
        string pSelectedIDs="", //(ID numbers comma separated)
        string pFilter_String = "", //We get filter from caller
        string pSORT_String = "", //We get sort order from caller
        bool pShowChooseButton = true
        )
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
        DBCeConnection = pActiveDatabase.DBCeConnection;
      else
        DBConnection = pActiveDatabase.DBConnection;

      MyORIS_Interface = pORIS_Interface;

      InitializeComponent();

      // Shows the form in the taskbar when no owner form is set at this point.
      if (Owner == null)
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
        ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
      }
    }

    /// <summary>
    /// Applies the layout for the show mode, enables every grid feature, picks the filter and sort,
    /// loads the data and binds it to the grid. The wait cursor is turned on at the start and off
    /// at the end.
    /// </summary>
    private void Init()
    {
      // MDI mode embeds the grid: the Choose and Close buttons are hidden and the grid fills the
      // whole client area.
      if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
      {
        Cursor.Current = Cursors.WaitCursor;
        this.MinimumSize = new System.Drawing.Size(0, 0);
        this.buttonOK.Visible = false;
        this.buttonClose.Visible = false;
        this.dataTreeGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
      }
      else
      {
        Application.UseWaitCursor = true;
        Application.DoEvents();
        this.MinimizeBox = false;
        // Dialog mode shows the three tool strips side by side. AutoSize is turned off first so
        // their widths stay fixed; at the designer sizes, Tools starts at x 156 and Miscellaneous
        // at 478.
        this.toolStripAction.Visible = this.toolStripTools.Visible = this.toolStripMiscellaneous.Visible = true;
        this.toolStripAction.AutoSize = this.toolStripTools.AutoSize = this.toolStripMiscellaneous.AutoSize = false;
        this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
        this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
        this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
        if (!ShowChooseButton)
        {
          this.buttonOK.Visible = false;
          this.buttonClose.Visible = false;
          // Without buttons, the grid also takes the button row: at the designer layout its height
          // is 385 - 0 - 25 + 24 - 2 = 382, against 358 when the buttons are shown.
          this.dataTreeGridView1.Height = (int)(this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height + this.buttonOK.Height - 2);
        }
        else
          this.dataTreeGridView1.Height = (int)(this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height - 2);
      }
      //dataTreeGridView1 options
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

      // The MDI child restores filter and sort saved under the key Name + "/" + DBName. The dialog
      // keeps sort under Name + "/Selection" + DBName, for example
      // "FormBankTransfersTreasuryCodes/SelectionMain" for a database named Main, so the two modes
      // keep separate sorts.
      if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
      {
        this.MinimumSize = new System.Drawing.Size(0, 0);
        FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyORIS_Interface, true);
        if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
          Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
        SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyORIS_Interface, true);
      }
      else
      {
        //Don't call MyVELVETRO_Tools.GetSetting because Filter is already set in constructor
        FilterXML = Filter;
        // The caller's filter is treated as filter XML and turned into a WHERE clause; a saved
        // sort is used only when the caller passed none.
        Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
        if (SORT_String == "")
          SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyORIS_Interface, true);
      }

      //Fill Data Table
  		if (MyBankTransfersTreasuryCodes.ListFillData(ActiveDatabase, 
								      ref DataTable
								      , 0
								      , Filter
								      , ""
								      , 0
								      ) == false)
	  		MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

      // The grid uses these to map import columns and to find the resources for translating them.
      dataTreeGridView1.ColumnNamesForImport = this.ColumnNamesForImport;
      dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

      // Hands the grid the loaded table together with the saved filter and sort, the tool strips,
      // the Tools menu and the task menu key.
      dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null,
      		MyBankTransfersTreasuryCodes.ViewName, this.Name, MyORIS_Interface, FilterXML, SORT_String,
      		toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem,
      		TaskMenuGUID);

      TranslateMDIForm();

      if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
        Cursor.Current = Cursors.Default;
      else
        Application.UseWaitCursor = false;

      // Shows any errors gathered while Init ran.
      MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
    }

    /// <summary>
    /// Reloads DataTable with the current Filter. Callers read the field afterwards and hand it to
    /// the grid through the event arguments. When the database setting EnableLaunchGCC is "1", a
    /// garbage collection runs after the old table reference has been dropped.
    /// </summary>
    private void RefreshGrid()
    {
      DataTable = null;

      if (ActiveDatabase.EnableLaunchGCC == "1")
        GC.Collect();

			MyBankTransfersTreasuryCodes.ListRefresh(ref DataTable
						      , Filter
						      , ""
						      );

      MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
    }

    /// <summary>
    /// Keeps the resource manager returned by the translation; the delete error path uses its
    /// BaseName.
    /// </summary>
    public void TranslateMDIForm()
    {
      LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, null, false);
    }
    
    private void FormBankTransfersTreasuryCodes_Load(object sender, EventArgs e)
    {
      //Set Form Options
      MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

      // Shows errors left over from construction, such as an Init exception that the constructor
      // logged instead of throwing.
      if (ActiveDatabase.ErrorsCount() > 0)
        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface,
                                ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
      //If we open form for no dat entering we have to allow to edit grid.
      dataTreeGridView1.treeGridView1.Select();

      //Select sepcified ID records in grid
		  MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyBankTransfersTreasuryCodes.IDFieldName);

    }

    /// <summary>
    /// The sort is saved under the same mode-specific key Init read it from; the filter is saved
    /// only in MDI mode. The event is raised last, after everything has been saved.
    /// </summary>
    private void FormBankTransfersTreasuryCodes_FormClosing(object sender, FormClosingEventArgs e)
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

			OnGetBankTransfersTreasuryCodesID(new GetBankTransfersTreasuryCodesIDEventArgs(SelectedIDs, OKClicked));

    }

    /// <summary>
    /// Called when the user builds a new filter: stores the XML, derives the WHERE clause, reloads
    /// the data and returns the new table to the grid.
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
    /// Cancels the grid's own insert and opens the update form in its place, with action 0.
    /// </summary>
    private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
		{
      e.Cancel = true;
      CallFormUpdate(0, e.AddChild);
		}

    /// <summary>
    /// Reloads from the database and gives the fresh table back to the grid.
    /// </summary>
    private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;

      RefreshGrid();
      e.pDatatable = DataTable;
      Cursor.Current = Cursors.Default;
    }

	  /// <summary>
	  /// Called for each row the grid deletes. Progress starts on the row flagged as the first,
	  /// with the total row count. A failed delete finishes the progress, cancels the deletion and
	  /// shows the error; progress is reported after each row either way, and AfterEndDelete
	  /// finishes it.
	  /// </summary>
	  private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
	  {
      if (e.IsProgressStart)
        MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");

      if (!MyBankTransfersTreasuryCodes.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyBankTransfersTreasuryCodes.IDFieldName].ToString()), ActiveDatabase, true))
      {
        MyORIS_Interface.ProgressFinish();
        e.Cancel = true;
        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
      }
      MyORIS_Interface.Progress(-1);
    }

		/// <summary>
		/// Cancels in-grid editing and opens the update form with action 1 for the current row.
		/// </summary>
		private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
    {
      e.Cancel = true;
      CallFormUpdate(1, false);
    }


    //ButtonOK
    private void buttonOK_Click(object sender, EventArgs e)
    {
      // Builds the comma list from the selected rows: rows with IDs 4 and 9 give "4,9" and
      // SelectedID 9. SelectedIDs is cleared first, so an empty selection leaves it empty.
      SelectedIDs = "";
      int[] selectedrows = dataTreeGridView1.GetSelectedRowIndexes();
      if (selectedrows != null && selectedrows.Length > 0)
        for (int i = 0; i < selectedrows.Length; i++)
        {
          if (SelectedIDs != "")
            SelectedIDs = SelectedIDs + ",";
          SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[selectedrows[i]][MyBankTransfersTreasuryCodes.IDFieldName];
          SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[selectedrows[i]][MyBankTransfersTreasuryCodes.IDFieldName].ToString());
        }

      // With nothing selected, the grid signals it and the form stays open.
      if (selectedrows == null || selectedrows.Length == 0)
      {
        dataTreeGridView1.AlarmIsReaqired();
        return;
      }

      OKClicked = true;

      this.DialogResult = DialogResult.OK;

      this.Close();
    }

    //ButtonClose
    private void buttonClose_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Opens the modal update form for a new record (action 0) or the current row (action 1), then
    /// merges the result into the grid without a full reload. The AddChild flag is accepted but not
    /// passed on.
    /// </summary>
    private void CallFormUpdate(int pUpdateAction, bool AddChild)
    {
      if (pUpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Delete)
        return;

     	// The column is remembered so the cursor can return to it once the edited row has been
     	// found again.
     	int col = dataTreeGridView1.GetGridViewColIndex();
			int row = dataTreeGridView1.GetGridViewRowIndex();

			int id = 0;
			// Only an update reads an ID from the grid's current row; an insert starts from 0 and
			// takes its ID from the form after saving.
			if (pUpdateAction > 0)//Update
				id = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyBankTransfersTreasuryCodes.IDFieldName].ToString());

      FormBankTransfersTreasuryCodesUpdate frm = new FormBankTransfersTreasuryCodesUpdate(pUpdateAction, id
                                                                       , ActiveDatabase, MyORIS_Interface
	    																																 );
      if (frm.ShowDialog() == DialogResult.OK)
      {
				id = frm.ID;
	      // A new record gets a placeholder row holding only its ID; ListSynchronizeOneRecord then
	      // fills its other columns from the view.
	      if (pUpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
	      {
	        System.Data.DataRow ds = dataTreeGridView1.SourceDataTable.NewRow();
	        ds[MyBankTransfersTreasuryCodes.IDFieldName] = frm.ID;
	        dataTreeGridView1.SourceDataTable.Rows.Add(ds);
	      }

        MyBankTransfersTreasuryCodes.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable,
	    							      MyBankTransfersTreasuryCodes.ViewName,
												  MyBankTransfersTreasuryCodes.IDFieldName,
                          id);

	      // The row is looked up again by ID, because after the synchronization it may sit at a
	      // different position.
	      row = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyBankTransfersTreasuryCodes.IDFieldName, id.ToString(), 0, false, false);
	      dataTreeGridView1.SetCursor(col, row);
	      dataTreeGridView1.Focus();
      }
    }

    /// <summary>
    /// The menu items and toolbar buttons from here on forward to the same grid commands, so each
    /// action behaves the same from either place.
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
      dataTreeGridView1.ShowFormImport("", true, true, true, true);
    }

    private void importToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.ShowFormImport("", true, true, true, true);
    }

    /// <summary>
    /// Runs after the import dialog is confirmed: reads the file into a table using the grid's
    /// import type and path, then writes each row through ListImportData. A file read error and a
    /// write error are reported in different ways.
    /// </summary>
    private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;

      System.Data.DataTable ImportedDataTable = new System.Data.DataTable();

      VELVETRO.ImportData MyImport = new VELVETRO.ImportData();
      OA_BusinessObject.BankTransferTreasuryCodes MyImportBankTransfersTreasuryCodes = new OA_BusinessObject.BankTransferTreasuryCodes();

      bool ImportDataTable = true;
      bool ListImportDataB = true;
      ImportDataTable = MyImport.ImportDataTable(MyORIS_Interface, ref ImportedDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);
      if (ImportDataTable)
      {
        ListImportDataB = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords, MyImportBankTransfersTreasuryCodes);
      }

      Cursor.Current = Cursors.Default;

      if (!ImportDataTable)
      {
        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImport.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
        return;
      }

      if (!ListImportDataB)
      {
        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        return;
      }

      // Loads the records whose IDs ConcatenateIDs builds from the imported rows' ID and
      // OA_ImportSucceeded columns, then merges them into the grid.
      System.Data.DataTable ImportResultTable = MyImportBankTransfersTreasuryCodes.GetDataTable(ActiveDatabase, 0,
        MyImportBankTransfersTreasuryCodes.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, MyImportBankTransfersTreasuryCodes.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")"
        , "", 0);
      if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ImportResultTable, ref dataTreeGridView1, MyImportBankTransfersTreasuryCodes.IDFieldName))
      {
        // The result window is modeless and owned by the parent form, so it stays open alongside
        // the grid.
        VELVETRO.FormFormImportResult frmImportResult = new VELVETRO.FormFormImportResult(ImportedDataTable, MyORIS_Interface, dataTreeGridView1, MyBankTransfersTreasuryCodes.IDFieldName,
                        e.InsertImportedRecords, ColumnNamesForImport, "");
        frmImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
        frmImportResult.Show();
        try
        {
          // Moves to the first imported record; the empty catch also covers a result table with no
          // rows, where Rows[0] throws.
          dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyImportBankTransfersTreasuryCodes.IDFieldName, ImportResultTable.Rows[0][MyImportBankTransfersTreasuryCodes.IDFieldName].ToString(), -1, true, false);
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Returns false only when a required column is missing; a row that fails is marked in its own
    /// result columns and the loop goes on. An empty table returns true before any progress starts
    /// or any result columns are added.
    /// </summary>
    private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, System.Data.DataTable ImportedDataTable, bool InsertImportedRecords, OA_BusinessObject.BankTransferTreasuryCodes ImportObject)
    {
    	//Replace Column Names
      MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyORIS_Interface, this.GetType().Namespace, ImportedDataTable);

      //Check Columns Validity
      if (!this.CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject))
        return false;

      //Start Progres
      int RecordsCount = ImportedDataTable.Rows.Count;
      if (RecordsCount == 0)
        return true;

	  	MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text); 

      bool ListImportDataB = true;
      int rowIndex = 0;

      // Result columns read later by ConcatenateIDs and by the import result form.
      ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
      ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
      ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
      ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

      foreach (System.Data.DataRow ImportedRow in ImportedDataTable.Rows)
      {
        // Each row starts out as failed and is switched to true only after a successful Update.
        ImportedRow["OA_ImportSucceeded"] = false;

        MyORIS_Interface.Progress(rowIndex);
        rowIndex++;

        // The short-circuit chain stops at the first step that fails: load or create the record,
        // copy the fields, then save.
        if (this.DetectCodeAndParent(ImportedRow, InsertImportedRecords, ImportObject)
            && this.fillPropertiesFromImportRow(ImportedRow, ImportObject)
            && ImportObject.Update() == true)
        {
          // Writes the saved ID back, so rows inserted from the file carry their new database ID.
          ImportedRow[ImportObject.IDFieldName] = ImportObject.ID;
          ImportedRow["OA_ImportSucceeded"] = true;
        }
        else
        {
          // Copies the most recent error into the row and then clears the error table. Without the
          // clear, fillPropertiesFromImportRow would see errors left by this row and fail every
          // row after it.
          int ErrorsCount = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
          if (ErrorsCount > -1)
          {
            ImportedRow["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorsCount);
            ImportedRow["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorsCount);
            ImportedRow["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorsCount);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
          }
        }
      }

	  	MyORIS_Interface.ProgressFinish();

      return ListImportDataB;
    }

    /// <summary>
    /// Insert mode creates a new empty record; update mode loads the existing record by the row's
    /// ID. Either failure leaves its error in ActiveDatabase.
    /// </summary>
    private bool DetectCodeAndParent(System.Data.DataRow row, bool InsertImportedRecords, OA_BusinessObject.BankTransferTreasuryCodes ImportObject)
    {
      if (InsertImportedRecords)//Insert
      {
        if (ImportObject.AddNew(ActiveDatabase) == false)
          return false;
      }
      else //Update
        if (ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true) == false)
            return false;

      return true;
    }

    /// <summary>
    /// The ID column is required even for inserts, because fillPropertiesFromImportRow rejects rows
    /// without an ID.
    /// </summary>
    private bool CheckImportDataTableColumns(System.Data.DataTable ImportedResultsDataTable, bool InsertImportedRecords, OA_BusinessObject.BankTransferTreasuryCodes ImportObject)
    {
      if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
      {
        ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, ""
                                 , OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
        return false;
      }

      if ((!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Code"))
          || (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name"))
          || (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Back taxation"))
          )
      {
        ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Code</T>], [<T>Name</T>], [<T>Back taxation</T>]", ""
                                 , OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
         return false;
      }

      return true;
    }

    private bool fillPropertiesFromImportRow(System.Data.DataRow row, OA_BusinessObject.BankTransferTreasuryCodes ImportObject)
    {
      // The error gives a 1-based row number: the third data row reports "[3]".
      if (row[ImportObject.IDFieldName].ToString() == "")
      {
        ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] " + "<T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error,
          System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
        return false;
      }

			// Code and Name are trimmed; Back taxation text is converted to a boolean with
			// GetBooleanValue.
			ImportObject.Code = row["Code"].ToString().Trim();
			ImportObject.Name = row["Name"].ToString().Trim();
			ImportObject.BackTaxation = MyORIS_Tools.GetBooleanValue(row["Back taxation"].ToString());

      // Fails if any error is pending in ActiveDatabase, including one left by an earlier step for
      // this row.
      if (ActiveDatabase.ErrorsCount() > 0)
        return false;

      return true;
    }

    private void FormBankTransfersTreasuryCodes_KeyDown(object sender, KeyEventArgs e)
    {
			//For embedded mode we have to disable UC key handling
      if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
        return;

      // KeyPreview is set in the designer, so the form sees keys before its controls. Escape
      // closes the form, and Enter acts as Choose when that button is shown, but only while
      // DetectFocusOnFormControll returns true.
      if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
        this.Close();

      if (e.KeyCode == Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
        buttonOK_Click(null, null);

    }

    /// <summary>
    /// Keeps the latest sort so FormClosing can save it.
    /// </summary>
    private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
    {
      SORT_String = e.SortResult;
    }

    /// <summary>
    /// Saves the grid style only when the style is new.
    /// </summary>
    private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
    {
      if (e.IsStyleNew)
        dataTreeGridView1.SaveGridStyle();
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
	  /// A return value of "-1" asks for a full grid refresh; when called off the grid's thread,
	  /// the refresh is marshalled through Invoke and the method returns.
	  /// </summary>
	  private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
    {
	    if (e.ReturnValue.Trim() == "-1")
	    {
	      if (dataTreeGridView1.InvokeRequired)
        {dataTreeGridView1.Invoke((System.Windows.Forms.MethodInvoker)delegate { dataTreeGridView1.RefreshGrid();});}
	      return;
	    }

	    OA_BusinessObject.BankTransferTreasuryCodes ForSyncronization = new OA_BusinessObject.BankTransferTreasuryCodes();

      System.Data.DataTable TMPDataTable = new System.Data.DataTable();

      // Keeps only the items that parse as integers, so " 5, x,7" becomes "5,7" before it goes
      // into the IN clause.
      string SafeIDs = "";
      foreach (string IDValue in e.ReturnValue.Split(','))
      {
        int ParsedID;
        if (int.TryParse(IDValue.Trim(), out ParsedID))
          SafeIDs = SafeIDs == "" ? ParsedID.ToString() : SafeIDs + "," + ParsedID.ToString();
      }

	    ForSyncronization.ListFillData(ActiveDatabase, 
			    						      ref TMPDataTable
					    					      , 0
								      , ForSyncronization.IDFieldName + " IN (" + SafeIDs + ")"
								      , ""
								      , 0
								      );
	    // Stops here when the error display call returns true after the load.
	    if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
        return;

	    string[] ReturnValues = e.ReturnValue.Split(',');
	    if (ReturnValues.Length == 0)
        return;

      if (dataTreeGridView1.InvokeRequired)
      {
        // Each returned ID is merged from the freshly loaded rows into the grid's source table on
        // the grid's thread, and the grid is repainted once at the end.
        dataTreeGridView1.Invoke((System.Windows.Forms.MethodInvoker)delegate {
		      System.Data.DataTable SourceDataTable = dataTreeGridView1.SourceDataTable;

		      for (int i = 0; i < ReturnValues.Length; i++)
            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDataTable, 
									    ForSyncronization.IDFieldName, ReturnValues[i]);

		      dataTreeGridView1.Refresh();
        });
      }
    }

		private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
		{
		}

    /// <summary>
    /// Closes the progress started in BeforeStartDelete once the grid has finished deleting.
    /// </summary>
    private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
    {
      MyORIS_Interface.ProgressFinish();
    }

    private void copyToolStripMenuItem_Click(object sender, EventArgs e)
    {
      dataTreeGridView1.CopyMarkedRecords();
    }

    /// <summary>
    /// The Copy toolbar button has no Click handler of its own and is handled here through the
    /// strip's ItemClicked event.
    /// </summary>
    private void toolStripAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      if (e.ClickedItem == toolStripButtonCopy) dataTreeGridView1.CopyMarkedRecords();
    }

    /// <summary>
    /// Releases the table, the helper objects, the business object and the grid after the form has
    /// closed; a garbage collection follows when EnableLaunchGCC is "1".
    /// </summary>
    private void FormBankTransfersTreasuryCodes_FormClosed(object sender, FormClosedEventArgs e)
		{
			DataTable = null;

			MyVELVETRO_Tools.Dispose();
			MyORIS_Tools.Dispose();
			MyBankTransfersTreasuryCodes.Dispose();

			dataTreeGridView1.Dispose();

      if (ActiveDatabase.EnableLaunchGCC == "1")
        GC.Collect();
    }
  }
}
