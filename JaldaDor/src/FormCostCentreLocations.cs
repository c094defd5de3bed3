/*
 * Lists cost centre locations in a tree grid, either as an MDI child or as a chooser dialog that
 * reports the picked IDs through the GetCostCentreLocationsID event as it closes. The constructor
 * stores the database, connection and options, then Init lays out the form for its mode, loads
 * rows through CostCentreLocations.ListFillData with the current filter and hands the table to the
 * grid. Later grid events call back into this form: filter and refresh reload the shared DataTable
 * field, insert and update are sent to a separate update dialog, and delete, copy, paste and
 * import work one record at a time through CostCentreLocations objects. Errors collect in the
 * ActiveDatabase error table and are shown through ShowErrorMessage, and the filter and sort are
 * saved to settings when the form closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;
using GalmeBex;
using System.Data.SqlServerCe;
using System.Data.SqlClient;

namespace JaldaDor
{
	public partial class FormCostCentreLocations : Form, TranslateMDI
	{
		#region Events

        /// <summary>
        /// Raised once from FormClosing with the chosen IDs and whether Choose was pressed, so a
        /// caller gets a result even when the form closes by the Close button or Escape.
        /// </summary>
        public event GetCostCentreLocationsIDEventHandler GetCostCentreLocationsID;

	    protected virtual void OnGetCostCentreLocationsID(GetCostCentreLocationsIDEventArgs e)
        {
            if (GetCostCentreLocationsID != null)
                GetCostCentreLocationsID(this, e);
        }

		#endregion

		#region Constructor

        /// <summary>
        /// Used when no pre-selection, filter or sort is given, so Filter and SORT_String keep
        /// their empty defaults and ShowChooseButton stays false.
        /// </summary>
        public FormCostCentreLocations(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
		{
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
			ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;

            // Only one of the two connections is stored, picked by the database edition.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;

            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
			MyDORVOTRO_Interface = pDORVOTRO_Interface;
			// InitializeComponent must run before Init, which resizes and configures the designer
			// controls.
			InitializeComponent();
			#region Try
			try
			{
				Init();
			}
			#endregion
			#region Catch
			catch (Exception ex)
			{
                // An exception from Init is logged into the database error table rather than
                // thrown, so the form still opens; FormCostCentreLocations_Load shows the logged
                // error.
                ActiveDatabase.ErrorAdd(-1, "Error!",
                                        ex.ToString(),
                                        "",
                                        ErrorTypeENUM.ErrorType_Error,
                                        Name,
                                        Name,
                                        "",
                                        "", 0);
			}
			#endregion
		}

        /// <summary>
        /// Dialog-style constructor: pSelectedIDs is a comma-separated list of rows to pre-select,
        /// pFilter_String is taken as filter XML (Init turns it into a WHERE clause) and
        /// pSORT_String, when empty, is replaced by the sort saved for selection mode.
        /// </summary>
        public FormCostCentreLocations(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface,
									   string pSelectedIDs = "", string pFilter_String = "", String pSORT_String = "", bool pShowChooseButton = true)
		{
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            OAFormShowMode = pOAFormShowMode;
			ActiveDatabase = pActiveDatabase;
			SelectedIDs = pSelectedIDs;			Filter = pFilter_String;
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

            // Sets ShowInTaskbar from whether an Owner is already assigned while the constructor
            // runs.
            if(Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

			#region Try
			try
			{
				Init();
			}
			#endregion
			#region Catch
			catch (Exception ex)
			{
                ActiveDatabase.ErrorAdd(-1, "Error!",
                                        ex.ToString(),
                                        "",
                                        ErrorTypeENUM.ErrorType_Error,
                                        Name,
                                        Name,
                                        "",
                                        "", 0);
			}
			#endregion
		}

		#endregion

        #region Private variables
		#region System

        /// <summary>
        /// Passed to the grid in SetDataSourse together with the toolbars and the Tools menu.
        /// </summary>
        private string TaskMenuGUID = "1b49e9cb-0616-4077-b368-1b40910d2c09";
        private string DBName;
        private DataBase ActiveDatabase;
	    /// <summary>
	    /// Set by TranslateMDIForm during Init; dataTreeGridView1_BeforeStartDelete reads
	    /// LocRM.BaseName, so Init must have reached TranslateMDIForm before any delete.
	    /// </summary>
	    private ResourceManager LocRM;
        private bool isDBCompactEdition;
        private DORVOTRO_Interface MyDORVOTRO_Interface;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private bool ShowChooseButton;

        /// <summary>
        /// The column headers an import file is expected to use; the same list is given to the
        /// grid, to BackTranslateDatatableColumns and to the import result form, and
        /// fillPropertiesFromImportRow reads the last three by these names.
        /// </summary>
        private string ColumnNamesForImport = "OA_CostCentreLocationsID,Location,Comment,Cost centre";

		#region Objects
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private CostCentreLocations MyCostCentreLocations = new CostCentreLocations();
		#endregion

        private OAFormShowModeENUM OAFormShowMode;

		#endregion

		#region Variables

        /// <summary>
        /// Shared between Init, RefreshGrid and the grid events: RefreshGrid replaces it and the
        /// filter and refresh handlers pass the new table back to the grid through e.pDatatable.
        /// </summary>
        private DataTable DataTable = new DataTable();

        /// <summary>
        /// Filter holds the WHERE text built from FilterXML; in MDI mode FilterXML is what gets
        /// saved on closing, so the two must be changed together.
        /// </summary>
        private string FilterXML = "";
	    private string SORT_String = "";
	    private string Filter = "";
		
		#endregion

        #endregion

        #region Properties

	    /// <summary>
	    /// After Choose this holds the ID of the last selected row, while SelectedIDs holds all of
	    /// them, for example "4,9" and 9.
	    /// </summary>
	    public int SelectedID;
        /// <summary>
        /// Input and output at once: Load pre-selects the rows whose IDs it lists, and
        /// buttonOK_Click overwrites it with the rows chosen.
        /// </summary>
        public string SelectedIDs = "";
        private bool OKClicked;

	    #endregion

		#region Methods

        #region Init

        /// <summary>
        /// Lays out the form for its show mode, switches on every grid feature, restores filter and
        /// sort, loads the data and binds it to the grid.
        /// </summary>
        private void Init()
        {
            // As an MDI child the grid fills the whole client area and the Choose and Close
            // buttons are hidden, since the MDI parent hosts the commands.
            if(OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                MinimumSize = new Size(0,0);

                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // DoEvents lets the wait cursor appear before the slow load below starts.
                Application.UseWaitCursor = true;
                Application.DoEvents();

                MinimizeBox = false;

                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                // The three toolbars are placed side by side from the left: Tools starts where
                // Action ends and Miscellaneous where Tools ends.
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);

                if (ShowChooseButton == false)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;

                    // Without the Choose button the grid also takes the button row; with the
                    // designer values (buttonOK at Y 389, height 24, toolbar height 25) this gives
                    // 389 - 0 - 25 + 24 - 2 = 386, against 362 in the branch below.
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
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;

			if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
			{
                MinimumSize = new Size(0, 0);

				// In MDI mode the last filter XML and sort are read from settings keyed by form
				// name and database name, the same keys FormClosing writes.
				FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
                
                if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
				    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

				SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
			}
			else
			{
				// In dialog mode the filter passed to the constructor is the XML, so it is copied
				// to FilterXML before being turned into a WHERE clause; only the sort is read from
				// the separate selection key, and only when none was passed in.
				FilterXML = Filter;
				Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

				if (SORT_String == "")
					SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
			}

			// A failed load shows the errors and carries on, so the grid is still bound, to
			// whatever the table holds.
			if (!MyCostCentreLocations.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, "", 0))
			{
				MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
			}
            
			dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
            dataTreeGridView1.DLL_NameForTranslate = GetType().Namespace;

            dataTreeGridView1.SetDataSourse(DataTable,
                                            ActiveDatabase,
                                            null,
                                            MyCostCentreLocations.ViewName,
                                            Name,
                                            MyDORVOTRO_Interface,
                                            FilterXML,
                                            SORT_String,
                                            toolStripTools,
                                            toolStripMiscellaneous,
                                            toolsToolStripMenuItem,
                                            TaskMenuGUID);

			// Translation runs after binding and sets LocRM, which the delete handler needs.
			TranslateMDIForm();

            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Shows any errors still queued in ActiveDatabase by the steps above.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
		}

        #endregion

        #region RefreshGrid

        /// <summary>
        /// Reloads the list with the current Filter; callers must copy the new DataTable into the
        /// grid's event arguments, since this method does not touch the grid.
        /// </summary>
        private void RefreshGrid()
		{
            DataTable = null;

            // A full garbage collection is forced only when the database setting EnableLaunchGCC
            // is the string "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MyCostCentreLocations.ListRefresh(ref DataTable, Filter, "");

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
		}
		
		#endregion

        #region TranslateMDIForm

        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);
        }

        #endregion

		#endregion

        #region Events

        #region FormCostCentreLocations_Load

        /// <summary>
        /// Restores saved form options, shows errors logged during construction, focuses the inner
        /// tree grid and pre-selects the rows listed in SelectedIDs.
        /// </summary>
        private void FormCostCentreLocations_Load(object sender, EventArgs e)
        {
			MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.treeGridView1.Select();

            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyCostCentreLocations.IDFieldName);
		}

		#endregion

		#region FormCostCentreLocations_FormClosing
		
		/// <summary>
		/// MDI mode saves both filter XML and sort under the form and database key; dialog mode
		/// saves only the sort, under Name + "/Selection" + DBName, which is where Init reads it
		/// back.
		/// </summary>
		private void FormCostCentreLocations_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
			{
				MyVELVETRO_Tools.SetSetting("CurrentFilter", Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
				MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
			}
			else
			{
				MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/Selection" + DBName, SORT_String, MyDORVOTRO_Interface);
			}

			dataTreeGridView1.SaveGridStyle();

			MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);

            // OKClicked is true only if buttonOK_Click ran to the end; any other way of closing
            // reports false with the SelectedIDs as they were.
            OnGetCostCentreLocationsID(new GetCostCentreLocationsIDEventArgs(SelectedIDs, OKClicked));
        }
		
		#endregion

        #region dataTreeGridView1_AfterConstructFilter

        /// <summary>
        /// Keeps the new filter XML so it can be saved on closing, rebuilds the WHERE clause from
        /// it and reloads the data before handing the table back to the grid.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            FilterXML = e.FilterXML;

            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);

            RefreshGrid();

            e.pDatatable = DataTable;

            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        #endregion

        #region dataTreeGridView1_BeforeInsert

        /// <summary>
        /// The grid's own insert is cancelled and the update dialog opens in action 0 (new record)
        /// instead, passing on whether a child was requested.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild);
        }
      
        #endregion

        #region dataTreeGridView1_BeforeRefreshGrid
 
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            RefreshGrid();

            e.pDatatable = DataTable;

            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        #endregion

        #region dataTreeGridView1_BeforeStartDelete

        /// <summary>
        /// Runs once per row being deleted; the progress bar is opened only for the event marked as
        /// the start, sized to the number of rows to delete.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
		{
            if (e.IsProgressStart == true)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }

            // Deletes by the ID read from the source table row at e.RowIndex; on failure the
            // progress bar is closed and the grid's delete cancelled, and AfterEndDelete finishes
            // the progress when the run ends.
            if (MyCostCentreLocations.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyCostCentreLocations.IDFieldName].ToString()), ActiveDatabase, true) == false)
            {
                MyDORVOTRO_Interface.ProgressFinish();
				e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }

            MyDORVOTRO_Interface.Progress(-1);
		}

		#endregion

        #region dataTreeGridView1_BeforeUpdate

        /// <summary>
        /// Editing in place is cancelled and the update dialog opens in action 1 for the current
        /// row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false);
        }
           
        #endregion

        #region buttonOK_Click

        /// <summary>
        /// Builds a comma-separated ID list from the selected rows in selection order, for example
        /// rows with IDs 4 and 9 give "4,9" and SelectedID ends as 9.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";

            int[] SelectedRows = dataTreeGridView1.GetSelectedRowIndexes();
            if (SelectedRows != null && SelectedRows.Length > 0)
            {
                for (int i = 0; i <= SelectedRows.Length - 1; i++)
                {
                    if (SelectedIDs != "")
                        SelectedIDs = SelectedIDs + ",";

                    SelectedIDs = SelectedIDs +
                                  dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][MyCostCentreLocations.IDFieldName];

                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[SelectedRows[i]][MyCostCentreLocations.IDFieldName].ToString());
                }
            }

            // With no selection the grid shows its alarm and the form stays open, leaving
            // SelectedIDs empty because it was cleared above.
            if (SelectedRows == null || SelectedRows.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }

            OKClicked = true;

            DialogResult = DialogResult.OK;
            Close();
        }
          
        #endregion

        #region buttonClose_Click
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region CallFormUpdate

        /// <summary>
        /// Opens FormCostCentreLocationsUpdate modally and, on OK, brings the affected grid row up
        /// to date from the database; action 0 inserts, action 1 updates the current row and action
        /// 2 returns at once.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
        {
			if (pUpdateAction == 2)
				return;

            // The column and row are taken before the dialog so the cursor can be put back in the
            // same column afterwards.
            int ColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            int RowIndex = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;

            // Only an update needs the ID of the current row; an insert passes 0 and gets the new
            // ID from the dialog.
            if (pUpdateAction > 0)
                ID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyCostCentreLocations.IDFieldName].ToString());

            FormCostCentreLocationsUpdate MyFormCostCentreLocationsUpdate = new FormCostCentreLocationsUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);

            MyFormCostCentreLocationsUpdate.Owner = this;

            if (MyFormCostCentreLocationsUpdate.ShowDialog() == DialogResult.OK)
            {
                ID = MyFormCostCentreLocationsUpdate.ID;

                // A new record is added to the source table as a row holding just its ID, which
                // ListSynchronizeOneRecord then fills from the view.
                if (pUpdateAction == 0)
                {
                    DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
                    row[MyCostCentreLocations.IDFieldName] = MyFormCostCentreLocationsUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);
                }

                MyCostCentreLocations.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyCostCentreLocations.ViewName, MyCostCentreLocations.IDFieldName, ID);
                // The row index is looked up again by ID because sorting or the insert may have
                // moved the record.
                RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyCostCentreLocations.IDFieldName, ID.ToString(), 0, false, false);

                dataTreeGridView1.SetCursor(ColumnIndex, RowIndex);

                dataTreeGridView1.Focus();
            }
        }

        #endregion

		#region addRecordToolStripMenuItem_Click

		/// <summary>
		/// The menu items and toolbar buttons below forward to the same grid methods, so each menu
		/// command and its button act the same.
		/// </summary>
		private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.InsertNewRecord();
		}

		#endregion

		#region updateToolStripMenuItem_Click

		private void updateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.StartEditing();
		}

		#endregion

		#region deleteToolStripMenuItem_Click

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.DeleteMarkedRecords();
		}

		#endregion

		#region printToolStripMenuItem_Click

		private void printToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowPrintPreview();
		}

		#endregion

		#region finedToolStripMenuItem_Click

		private void finedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormFind();
		}

		#endregion

		#region sortToolStripMenuItem_Click

		private void sortToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormSort();
		}

		#endregion

		#region filterToolStripMenuItem_Click

		private void filterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormFilter();
		}

		#endregion

		#region styleToolStripMenuItem_Click

		private void styleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormStyle();
		}

		#endregion

		#region exportToolStripMenuItem_Click

		private void exportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormExport("");
		}

		#endregion

		#region refreshToolStripMenuItem_Click

		private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.RefreshGrid();
		}

		#endregion

        #region toolStripButtonAddNewRecord_Click

        private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.InsertNewRecord();
		}

		#endregion

		#region toolStripButtonUpdate_Click
		
		private void toolStripButtonUpdate_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.StartEditing();
		}

		#endregion

		#region toolStripButtonDeleteRecord_Click
		
		private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.DeleteMarkedRecords();
		}

		#endregion

		#region toolStripButtonPrint_ButtonClick
		
		private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowPrintPreview();
		}

		#endregion

		#region toolStripButtonFined_Click
		
		private void toolStripButtonFined_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormFind();
		}

		#endregion

		#region toolStripButtonSort_ButtonClick
		
		private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormSort();
		}

		#endregion

		#region toolStripButtonFilter_ButtonClick
		
		private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormFilter();
		}

		#endregion

		#region toolStripButtonStyle_ButtonClick
		
		private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormStyle();
		}

		#endregion

		#region toolStripButtonExport_Click
		
		private void toolStripButtonExport_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormExport("");
		}

		#endregion

		#region toolStripButtonRefresh_Click
		
		private void toolStripButtonRefresh_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.RefreshGrid();
		}

		#endregion

		#region recordLogToolStripMenuItem_Click

		private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowRecordLog();
		}

		#endregion

		#region toolStripButtonRecordLog_Click

		private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowRecordLog();
		}

		#endregion

        #region toolStripButtonImport_Click

        private void toolStripButtonImport_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormImport("", true, true, true, true);
		}

		#endregion

		#region importToolStripMenuItem_Click

		private void importToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dataTreeGridView1.ShowFormImport("", true, true, true, true);
		}

		#endregion

        #region dataTreeGridView1_ImporFormOKClick

        /// <summary>
        /// Reads the chosen file into a table, saves each row as a cost centre location, then
        /// refreshes the grid with the saved records and shows the per-row results.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            var ImportedResultsDataTable = new DataTable();
            var RM = new ImportData();
			CostCentreLocations ImportObject = new CostCentreLocations();

            bool OKResult = true;
            bool ListImportResult = true;

            // ImportDataTable reads the file at the grid's import path and type; a false result
            // leaves ListImportData unrun.
            OKResult = RM.ImportDataTable(MyDORVOTRO_Interface, ref ImportedResultsDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);

            if (OKResult)
                ListImportResult = ListImportData(ActiveDatabase, ImportedResultsDataTable, e.InsertImportedRecords, ImportObject);

            Cursor.Current = System.Windows.Forms.Cursors.Default;

            // A failure to read the file, or a missing column, is reported and stops the handler.
            // Otherwise the grid is synchronised with whatever did get saved.
            if (OKResult == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", RM.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }


            if (ListImportResult == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Reloads the imported records from the database by an IN list of IDs built by
            // ConcatenateIDs from the result table and its OA_ImportSucceeded column.
            DataTable ForSyncronization = ImportObject.GetDataTable(ActiveDatabase, 0,
                                                                    ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataTable, ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);

            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(ForSyncronization, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                // The result window is modeless and owned by the parent form, so it stays open
                // after this handler returns.
                FormFormImportResult MyFormImportResult = new FormFormImportResult(ImportedResultsDataTable, MyDORVOTRO_Interface, dataTreeGridView1, MyCostCentreLocations.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
				MyFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyFormImportResult.Show();

                // Moves the current row to the first synchronised record; any exception here is
                // ignored, including the one Rows[0] throws when the reload returned no rows.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, ForSyncronization.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {
                }
            }
        }

        #endregion

        #region ListImportData

        /// <summary>
        /// Saves each row of an import table through ImportObject and records the outcome in four
        /// added status columns; it returns false only for a missing ID column and otherwise true,
        /// with failures recorded per row.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, CostCentreLocations ImportObject)
		{
            // Headers are translated back to the names in ColumnNamesForImport before the column
            // check and the property mapping rely on them.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport, MyDORVOTRO_Interface, GetType().Namespace, ImportedDataTable);

            if (CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject) == false)
                return false;

            int ItemsCount = ImportedDataTable.Rows.Count;
            // An empty file counts as success and gets no status columns.
            if (ItemsCount == 0)
                return true;

            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + Text);

            bool result = true;
            int i = 0;

            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));

            // The rows share one ImportObject, which DetectCodeAndParent re-initialises by AddNew
            // or Get before each row is filled.
            foreach (DataRow item in ImportedDataTable.Rows)
            {
                item["OA_ImportSucceeded"] = false;

                MyDORVOTRO_Interface.Progress(i);
                i += 1;

                // The three steps short-circuit: a failed AddNew or Get skips the property copy,
                // and a failed copy skips Update.
                if (DetectCodeAndParent(item, InsertImportedRecords, ImportObject)
                    && fillPropertiesFromImportRow(ImportedDataTable, item, ImportObject)
                    && ImportObject.Update())
                {
                    // Writing the saved ID back into the row lets the caller reload exactly the
                    // rows that were stored, including newly inserted ones.
                    item[ImportObject.IDFieldName] = ImportObject.ID;
                    item["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the last logged error is copied into the row, and the error table is
                    // then cleared so the next row's error check starts empty.
                    int tmpLastEroorIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;

                    if (tmpLastEroorIndex > -1)
                    {
                        item["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(tmpLastEroorIndex);
                        item["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(tmpLastEroorIndex);
                        item["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(tmpLastEroorIndex);

                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            MyDORVOTRO_Interface.ProgressFinish();

            return result;
        }

        #endregion
 
        #region DetectCodeAndParent

        /// <summary>
        /// Prepares ImportObject for one row: a new record when inserting, or the existing record
        /// whose ID the row holds; returns false if either call fails.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, CostCentreLocations ImportObject)
        {
            if (InsertImportedRecords)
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

        #endregion

        #region CheckImportDataTableColumns
        /// <summary>
        /// Logs error 51003 and returns false when the import table has no column named after the
        /// ID field; otherwise returns true.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, CostCentreLocations ImportObject)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "",
                                               ErrorTypeENUM.ErrorType_Error,
                                               Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                               GetType().Name, "CheckImportDataTableColumns",
                                               "JaldaDor",
                                               0);
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region FormCostCentreLocations_KeyDown
        
        /// <summary>
        /// KeyPreview is on in the designer, so these keys reach the form first; in MDI mode they
        /// are left to the grid.
        /// </summary>
        private void FormCostCentreLocations_KeyDown(object sender, KeyEventArgs e)
		{
			if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
				return;

			if (e.KeyCode == Keys.Escape)
			{
				// Escape and Enter act only when DetectFocusOnFormControll allows it, and Enter is
				// handled only when the Choose button is shown.
				if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
					Close();
				return;
			}

			if (e.KeyCode == Keys.Return)
			{
                if (ShowChooseButton == true)
                {
                    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                        buttonOK_Click(null, null);

                    return;
                }
			}
		}
		#endregion

        #region dataTreeGridView1_AfterConstructSort

        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Keeps the grid's new sort so FormClosing can save it and CopyToClipboard can order
            // by it.
            SORT_String = e.SortResult;
        }
		#endregion

        #region dataTreeGridView1_AfterSetStyle

        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
        {
            // Only a newly created style is saved here; FormClosing saves the style in every case.
            if (e.IsStyleNew == true)
            {
                dataTreeGridView1.SaveGridStyle();
            }
        }

        #endregion

        #region FormOptions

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

        #region ShowFormOptions

        private void ShowFormOptions()
        {
            dataTreeGridView1.ShowFormOptions();
        }

        #endregion

        #endregion

        #region AdditionalButtons

        #region dataTreeGridView1_AdditionalButtonReturnsValue

        /// <summary>
        /// e.ReturnValue is either "-1", which asks for a full reload, or a comma-separated list of
        /// IDs whose rows are reloaded from the database and merged into the grid.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                // The grid is touched through Invoke when this event comes from another thread.
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(delegate
                    {
                        dataTreeGridView1.RefreshGrid();
                    }));
                }

                return;
            }

            CostCentreLocations ForSyncronization = new CostCentreLocations();
            DataTable TMPDataTable = new DataTable();
            // Loads all returned records in one query with an IN filter, for example "3,7" gives
            // an IN (3,7) condition on the ID field.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0,
                                        ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0);

            // ShowErrorMessage returns true when it had errors to show, and the grid is then left
            // unchanged.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
                return;

            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
                return;

            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    DataTable TargetDataTable = dataTreeGridView1.SourceDataTable;

                    for (int i = 0; i < ReturnValues.Length; i++)
                    {
                        // Each returned ID is copied from the loaded table into the grid's source
                        // table one record at a time.
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TargetDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    }

                    dataTreeGridView1.Refresh();
                }));
            }
        }

        #endregion

        #endregion

        #region Copy/Paste

        #region toolStripButtonDrillDown_ButtonClick

        /// <summary>
        /// Clicking the main part of the split button opens its drop-down, the same as clicking the
        /// arrow.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        #endregion

        #region toolStripButtonCopy_Click

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        #endregion

        #region copyToolStripMenuItem_Click

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        #endregion

        #region toolStripButtonPaste_Click

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        #endregion

        #region pasteToolStripMenuItem_Click

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        #endregion

        #region CopyToClipboard

        /// <summary>
        /// Reloads the selected rows' full records from the database, ordered by the current sort,
        /// and puts them on the clipboard as a DataSet.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable GridDataTable = new DataTable();
            GridDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            CostCentreLocations ForClipboard = new CostCentreLocations();
            string Filter = this.Filter;
            // The WHERE clause is built only from the IDs of the selected rows, so the form's
            // current filter does not limit what is copied.
            Filter = ForClipboard.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(GridDataTable, ForClipboard.IDFieldName, true) + ")";

            DataTable TMPDataTable = new DataTable();
            if (!ForClipboard.ListFillData(ActiveDatabase, ref TMPDataTable, 0, Filter, SORT_String, 0))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataSet ds = new DataSet();
            ds.Tables.Add(TMPDataTable.Copy());
            // The format name is the full type name of DataSet, which is what PasteFromClipboard
            // asks for with typeof(DataSet).
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ds));
        }

        #endregion

        #region PasteFromClipboard

        /// <summary>
        /// Pastes only a DataSet placed on the clipboard in the copy format above; any other
        /// clipboard content is ignored, and only the first table is used.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject iData = Clipboard.GetDataObject() ?? new DataObject();
            DataSet ds;

            if (iData.GetDataPresent(typeof(DataSet)))
            {
                ds = (DataSet)iData.GetData(typeof(DataSet));
            }
            else
            {
                return;
            }

            DataTable DTToPaste = ds.Tables[0];
            ListPasteData(ActiveDatabase, DTToPaste);
        }

        #endregion

        #region ListPasteData

        /// <summary>
        /// Inserts every pasted row as a new record, always through AddNew whatever ID the row
        /// carries, appends each saved record to the grid and reports all errors together at the
        /// end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            int ItemsCount = PastedDataTable.Rows.Count;
            if (ItemsCount == 0)
                return;

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + Text);

            int CurrentProgress = 0;
            CostCentreLocations ImportObject = new CostCentreLocations();
            int CurrentColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            // The grid's row count before pasting is where the first pasted record lands, for
            // example 10 existing rows put the cursor on row 10.
            int NextNewRowIndex = dataTreeGridView1.SourceDataTable.Rows.Count;

            DataRow newRow;

            // An empty copy of the error table with the same columns, used to gather errors across
            // all rows.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow item in PastedDataTable.Rows)
            {
                MyDORVOTRO_Interface.Progress(CurrentProgress);
                CurrentProgress += 1;
                // Moving earlier errors aside before each row keeps the ErrorsCount check in
                // fillPropertiesFromImportRow to this row's errors only.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                if (DetectCodeAndParent(item, true, ImportObject))
                {
                    if (fillPropertiesFromImportRow(PastedDataTable, item, ImportObject))
                    {
                        if (ImportObject.Update())
                        {
                            newRow = dataTreeGridView1.SourceDataTable.NewRow();
                            newRow[ImportObject.IDFieldName] = ImportObject.ID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(newRow);

                            // The new grid row holds only the ID until ListSynchronizeOneRecord
                            // fills it from the view.
                            ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);

                        }
                    }
                }
            }

            dataTreeGridView1.SetCurrentCell(CurrentColumnIndex, NextNewRowIndex);

            MyDORVOTRO_Interface.ProgressFinish();

            // The gathered errors are put back into the database error table so one
            // ShowErrorMessage call shows the whole paste's failures.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        #endregion

        #region fillPropertiesFromImportRow

        /// <summary>
        /// Copies Location, Comment and Cost centre, trimmed, from the row into ImportObject,
        /// skipping any column the table lacks; shared by import and paste.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, CostCentreLocations ImportObject)
        {
            // The ID cell must not be empty even when records are inserted; the reported row
            // number is 1-based, so the third row is logged as [3].
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "",
                                           ErrorTypeENUM.ErrorType_Error,
                                           Path.GetFileName(Assembly.GetExecutingAssembly().Location),
                                           GetType().Name, "CheckImportDataSetColumns",
                                           "JaldaDor",
                                           0);
                return false;
            }

            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Location"))
            {
                ImportObject.Location = row["Location"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment"))
            {
                ImportObject.Comment = row["Comment"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Cost centre")) 
            {
                ImportObject.CostCentre = row["Cost centre"].ToString().Trim();
            }

            // Fails if any error is logged in ActiveDatabase, including errors from the AddNew or
            // Get call just before.
            if (ActiveDatabase.ErrorsCount() > 0)
                return false;
            else
                return true;
        }

        #endregion

        #region dataTreeGridView1_BeforeCopy

        /// <summary>
        /// Grid copy and paste are routed through the same clipboard methods as the toolbar and
        /// menu.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        #endregion

        #region dataTreeGridView1_BeforePaste

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }
        #endregion

        #endregion

        #region dialog For DataTreeGridView

        #region dataTreeGridView1_BeforeDelete

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        #endregion

        #region dataTreeGridView1_AfterEndDelete

        /// <summary>
        /// Closes the progress bar opened by the first BeforeStartDelete call of a delete run.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        #endregion

        #endregion

        #region FormCostCentreLocations_FormClosed
        /// <summary>
        /// Releases the helper objects and the grid once the form is closed; FormClosing has
        /// already used them to save settings and style.
        /// </summary>
        private void FormCostCentreLocations_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyCostCentreLocations.Dispose();
            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
        #endregion

		#endregion
	}
}
