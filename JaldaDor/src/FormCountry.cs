/*
 * Shows country records in a grid that runs either as an MDI child inside the host or as a
 * separate chooser window. The constructors take the active database and its connection, build the
 * designer controls, and then Init restores the filter and sort, loads the list through the
 * Country object and binds it to the grid. The grid raises events that this form handles. Insert
 * and edit open an update dialog, delete removes rows one at a time, and a new filter or a refresh
 * reloads the table. Import, copy and paste write records through a Country object and merge them
 * into the grid's source table. On closing, the form saves filter, sort and layout, then raises
 * GetCountryID with the chosen IDs and whether Choose was pressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
	/// <summary>
	/// List window for countries. It either runs embedded (NODLL_DM) with a saved filter and sort,
	/// or as a chooser that reports selected IDs through GetCountryID when it closes.
	/// </summary>
	public class FormCountry : Form, TranslateMDI
	{
		/// <summary>
		/// Backing delegate for GetCountryID. OnGetCountryID reads it, and only the event's add and
		/// remove accessors change it.
		/// </summary>
		private GetCountryIDEventHandler gr;

		/// <summary>
		/// Database name from the active database. It is part of the setting keys used for the
		/// saved filter and sort.
		/// </summary>
		private string DBName;

		/// <summary>
		/// Shared database object for loads, deletes, imports and pastes. Its error table collects
		/// the errors that ShowErrorMessage displays.
		/// </summary>
		private DataBase ActiveDatabase;

		/// <summary>
		/// Stays null until TranslateMDIForm runs. The delete error path passes its BaseName.
		/// </summary>
		private ResourceManager LocRM;

		/// <summary>
		/// Decides which connection field is filled in the constructor: the compact edition
		/// connection when true, the SQL Server one otherwise.
		/// </summary>
		private bool isDBCompactEdition;

		/// <summary>
		/// Host interface passed to settings, translation, progress and error display calls.
		/// </summary>
		private DORVOTRO_Interface MyORIS_Interface;

		private SqlConnection DBConnection;

		private SqlCeConnection DBCeConnection;

		/// <summary>
		/// When false, the Choose and Close buttons are hidden, the grid grows into their space and
		/// Enter no longer chooses. Only the second constructor sets it, so with the first
		/// constructor it stays false.
		/// </summary>
		private bool ShowChooseButton;

		/// <summary>
		/// MDIChildForm selects the embedded layout and the saved filter. Any other value gives the
		/// chooser layout with tool strips.
		/// </summary>
		private OAFormShowModeENUM OAFormShowMode;

		/// <summary>
		/// Raised once, from FormClosing, with the selected IDs and whether Choose was pressed.
		/// </summary>
		public event GetCountryIDEventHandler GetCountryID
		{
			add
			{
				// Reads the current delegate once. The loop compares against this value to detect
				// a change made meanwhile by another thread.
				GetCountryIDEventHandler getCountryIDEventHandler = this.gr;
				GetCountryIDEventHandler getCountryIDEventHandler2;
				do
				{
					getCountryIDEventHandler2 = getCountryIDEventHandler;
					// Lock-free subscribe: the combined delegate is stored only if the field still
					// holds the value read. Otherwise the loop rereads the field and retries.
					getCountryIDEventHandler = Interlocked.CompareExchange<GetCountryIDEventHandler>(ref this.gr, (GetCountryIDEventHandler)Delegate.Combine(getCountryIDEventHandler2, value), getCountryIDEventHandler);
				}
				while (getCountryIDEventHandler != getCountryIDEventHandler2);
			}
			remove
			{
				GetCountryIDEventHandler getCountryIDEventHandler = this.gr;
				GetCountryIDEventHandler getCountryIDEventHandler2;
				do
				{
					getCountryIDEventHandler2 = getCountryIDEventHandler;
					// Same compare-and-swap loop as add, so a concurrent subscribe is not lost.
					getCountryIDEventHandler = Interlocked.CompareExchange<GetCountryIDEventHandler>(ref this.gr, (GetCountryIDEventHandler)Delegate.Remove(getCountryIDEventHandler2, value), getCountryIDEventHandler);
				}
				while (getCountryIDEventHandler != getCountryIDEventHandler2);
			}
		}

		/// <summary>
		/// Calls the subscribers only when at least one is attached. With none, the closing result
		/// is not delivered anywhere.
		/// </summary>
		protected virtual void OnGetCountryID(GetCountryIDEventArgs e)
		{
			bool flag = this.gr != null;
			if (flag)
			{
				this.gr(this, e);
			}
		}

		/// <summary>
		/// Constructor without selection arguments. SelectedIDs, filter and sort keep their empty
		/// field defaults, and ShowChooseButton stays false, so in chooser mode the Choose and
		/// Close buttons are hidden.
		/// </summary>
		public FormCountry(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
		{
			this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
			this.OAFormShowMode = pOAFormShowMode;
			this.ActiveDatabase = pActiveDatabase;
			this.DBName = pActiveDatabase.DatabaseName;
			// Only one connection field is filled, matching the kind of database.
			bool flag = this.isDBCompactEdition;
			if (flag)
			{
				this.DBCeConnection = pActiveDatabase.DBCeConnection;
			}
			else
			{
				this.DBConnection = pActiveDatabase.DBConnection;
			}
			this.MyORIS_Interface = pORIS_Interface;
			// The controls must exist before Init, which moves, resizes and binds them.
			this.InitializeComponent();
			// Init failures are logged as a warning and do not stop the form being created.
			try
			{
				this.Init();
			}
			catch (Exception ex)
			{
				this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Warning, this.Name, this.Name, "", "", 0);
			}
		}

		/// <summary>
		/// Chooser constructor. pSelectedIDs gives the rows to preselect, pFilter_String is filter
		/// XML that Init converts outside embedded mode, and a non-empty pSORT_String replaces the
		/// saved sort.
		/// </summary>
		public FormCountry(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
		{
			this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
			this.OAFormShowMode = pOAFormShowMode;
			this.ActiveDatabase = pActiveDatabase;
			this.SelectedIDs = pSelectedIDs;
			this.Filter = pFilter_String;
			this.SORT_String = pSORT_String;
			this.DBName = pActiveDatabase.DatabaseName;
			this.ShowChooseButton = pShowChooseButton;
			bool flag = this.isDBCompactEdition;
			if (flag)
			{
				this.DBCeConnection = pActiveDatabase.DBCeConnection;
			}
			else
			{
				this.DBConnection = pActiveDatabase.DBConnection;
			}
			this.MyORIS_Interface = pORIS_Interface;
			this.InitializeComponent();
			// A newly created form has no owner until one is assigned, so at this point the first
			// branch runs and the form shows in the taskbar.
			bool flag2 = this.Owner == null;
			if (flag2)
			{
				base.ShowInTaskbar = true;
			}
			else
			{
				base.ShowInTaskbar = false;
			}
			try
			{
				this.Init();
			}
			catch (Exception ex)
			{
				this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Warning, this.Name, this.Name, "", "", 0);
			}
		}

		/// <summary>
		/// Lays out the form for the show mode, switches on every grid feature, works out filter
		/// and sort, loads the country list and binds it to the grid. The wait cursor is set at the
		/// start and reset near the end. An exception in between goes to the constructor's catch,
		/// and the reset after it does not run.
		/// </summary>
		private void Init()
		{
			// Embedded mode hides the buttons and docks the grid to fill the form, so none of the
			// manual layout below is needed there.
			bool flag = this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm;
			if (flag)
			{
				Cursor.Current = Cursors.WaitCursor;
				this.MinimumSize = new Size(0, 0);
				this.buttonOK.Visible = false;
				this.buttonClose.Visible = false;
				this.dataTreeGridView1.Dock = DockStyle.Fill;
			}
			else
			{
				// UseWaitCursor covers every open form of the application. DoEvents lets the
				// cursor change show before the load starts.
				Application.UseWaitCursor = true;
				Application.DoEvents();
				this.MinimizeBox = false;
				// The designer leaves all three strips hidden. Chooser mode shows them.
				this.toolStripAction.Visible = (this.toolStripTools.Visible = (this.toolStripMiscellaneous.Visible = true));
				this.toolStripAction.AutoSize = (this.toolStripTools.AutoSize = (this.toolStripMiscellaneous.AutoSize = false));
				// The three strips are laid out side by side with AutoSize off, so their designer
				// widths hold. Tools starts at 0 + 156 = 156, and Miscellaneous at 156 + 322 =
				// 478.
				this.toolStripTools.Location = new Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
				this.toolStripMiscellaneous.Location = new Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
				// The grid starts right under the action strip. With the designer values that is Y
				// 0 + 25 = 25.
				this.dataTreeGridView1.Location = new Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
				bool flag2 = !this.ShowChooseButton;
				if (flag2)
				{
					this.buttonOK.Visible = false;
					this.buttonClose.Visible = false;
					// With the Choose and Close buttons hidden, the grid also takes their strip.
					// Using the designer values (buttonOK at Y 389, height 24, toolStripAction at
					// Y 0, height 25): 389 - 0 - 25 - 2 = 362 with buttons, and 362 + 24 = 386
					// without.
					this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height + this.buttonOK.Height - 2;
				}
				else
				{
					this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height - 2;
				}
			}
			// Every grid feature is switched on in both modes.
			this.dataTreeGridView1.EnableInsert = true;
			this.dataTreeGridView1.EnableUpdate = true;
			this.dataTreeGridView1.EnableDelete = true;
			this.dataTreeGridView1.EnableQuickSearch = true;
			this.dataTreeGridView1.EnablePrint = true;
			this.dataTreeGridView1.EnableFined = true;
			this.dataTreeGridView1.EnableExport = true;
			this.dataTreeGridView1.EnableImport = true;
			this.dataTreeGridView1.EnableStyle = true;
			this.dataTreeGridView1.EnableRecordLog = true;
			this.dataTreeGridView1.EnableSort = true;
			this.dataTreeGridView1.EnableFilter = true;
			this.dataTreeGridView1.EnableRefresh = true;
			this.dataTreeGridView1.EnableFormOptions = true;
			this.dataTreeGridView1.EnableDrillDown = true;
			this.dataTreeGridView1.EnableCopy = true;
			this.dataTreeGridView1.EnablePaste = true;
			// A second mode check picks where filter and sort come from.
			bool flag3 = this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm;
			if (flag3)
			{
				this.MinimumSize = new Size(0, 0);
				// Embedded mode restores the last filter and sort saved for this form and
				// database. Init and FormClosing must use the same setting keys.
				this.FilterXML = this.MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + this.DBName, "", this.MyORIS_Interface, true);
				bool flag4 = this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm;
				if (flag4)
				{
					// Filter holds the WHERE text derived from the XML. FilterXML is kept for the
					// grid and for saving on close.
					this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
				}
				// An empty setting leaves no sort.
				this.SORT_String = this.MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + this.DBName, "", this.MyORIS_Interface, true);
			}
			else
			{
				// In selection mode the caller's filter argument is filter XML. It is kept as
				// FilterXML and turned into a WHERE clause here.
				this.FilterXML = this.Filter;
				this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
				// A sort passed by the caller wins. Only an empty one falls back to the saved
				// selection sort.
				bool flag5 = this.SORT_String == "";
				if (flag5)
				{
					this.SORT_String = this.MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, "", this.MyORIS_Interface, true);
				}
			}
			// A failed load shows its error, but the grid is still bound to whatever table is
			// there.
			bool flag6 = !this.MyCountry.ListFillData(this.ActiveDatabase, ref this.DataTable, 0, this.Filter, "", 0);
			if (flag6)
			{
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
			}
			// Passes the grid the import column list and the form's namespace for its translation
			// lookups.
			this.dataTreeGridView1.ColumnNamesForImport = this.ColumnNamesForImport;
			this.dataTreeGridView1.DLL_NameForTranslate = base.GetType().Namespace;
			// Binds the loaded table along with the view name, filter XML, sort, the tool strips,
			// the Tools menu and TaskMenuGUID.
			this.dataTreeGridView1.SetDataSourse(this.DataTable, this.ActiveDatabase, null, this.MyCountry.ViewName, this.Name, this.MyORIS_Interface, this.FilterXML, this.SORT_String, this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, this.TaskMenuGUID);
			// Translation runs after binding. It also sets LocRM.
			this.TranslateMDIForm();
			bool flag7 = this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm;
			if (flag7)
			{
				Cursor.Current = Cursors.Default;
			}
			else
			{
				Application.UseWaitCursor = false;
			}
			// Shows any errors still pending from the setup above.
			this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
		}

		/// <summary>
		/// Reloads DataTable with the current Filter through ListRefresh and shows any pending
		/// errors. The callers hand the new table back to the grid through their event argument.
		/// </summary>
		private void RefreshGrid()
		{
			// The reference is dropped before the optional collection so the old table can be
			// reclaimed. EnableLaunchGCC "1" turns the collection on.
			this.DataTable = null;
			bool flag = this.ActiveDatabase.EnableLaunchGCC == "1";
			if (flag)
			{
				GC.Collect();
			}
			// ListRefresh fills the table by reference. No sort string is passed here.
			this.MyCountry.ListRefresh(ref this.DataTable, this.Filter, "");
			this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
		}

		/// <summary>
		/// Member of the TranslateMDI contract. It translates the form's controls and keeps the
		/// returned resource manager in LocRM.
		/// </summary>
		public void TranslateMDIForm()
		{
			this.LocRM = this.MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, this.MyORIS_Interface, null, false);
		}

		/// <summary>
		/// Runs after the constructor. It restores the saved form options, shows errors still
		/// queued, focuses the inner grid and preselects rows.
		/// </summary>
		private void FormCountry_Load(object sender, EventArgs e)
		{
			this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyORIS_Interface);
			// Errors can still be queued here, for example when Init threw before its own display
			// call.
			bool flag = this.ActiveDatabase.ErrorsCount() > 0;
			if (flag)
			{
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
			}
			this.dataTreeGridView1.treeGridView1.Select();
			// Rows whose IDs are in SelectedIDs are preselected when the form opens.
			this.MyVELVETRO_Tools.SelectMultipleCellsByID(this.MyORIS_Tools.GetStringValue(this.SelectedIDs), this.dataTreeGridView1, this.MyCountry.IDFieldName);
		}

		/// <summary>
		/// Saves filter, sort, grid style and form options, then reports the selection. The setting
		/// keys must match the ones Init reads, or the next opening starts without the saved
		/// values.
		/// </summary>
		private void FormCountry_FormClosing(object sender, FormClosingEventArgs e)
		{
			bool flag = this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm;
			if (flag)
			{
				// Embedded mode keeps filter and sort under "Name/DBName". Selection mode keeps
				// only the sort, under "Name/Selection" + DBName with no separator. For example,
				// DBName "Acc" gives "FormCountry/SelectionAcc".
				this.MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + this.DBName, this.FilterXML, this.MyORIS_Interface);
				this.MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + this.DBName, this.SORT_String, this.MyORIS_Interface);
			}
			else
			{
				this.MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, this.SORT_String, this.MyORIS_Interface);
			}
			// Grid style and form layout are saved in both modes.
			this.dataTreeGridView1.SaveGridStyle();
			this.MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyORIS_Interface);
			// The chooser is raised last, after settings are saved. On Close or Esc, OKClicked
			// stays false and SelectedIDs keeps the value passed in.
			this.OnGetCountryID(new GetCountryIDEventArgs(this.SelectedIDs, this.OKClicked));
		}

		/// <summary>
		/// Runs when the user builds a filter in the grid. FilterXML and the WHERE text are both
		/// replaced, the table is reloaded, and the new table goes back to the grid through
		/// e.pDatatable. FormClosing later saves this FilterXML in embedded mode.
		/// </summary>
		private void dataTreeGridView1_AfterConstructFilter(object sender, AfterConstructFilterArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			this.FilterXML = e.FilterXML;
			this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
			this.RefreshGrid();
			e.pDatatable = this.DataTable;
			Cursor.Current = Cursors.Default;
		}

		private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
		{
			// The grid's own insert is cancelled, and the record is added through the update
			// dialog instead.
			e.Cancel = true;
			this.CallFormUpdate(0, e.AddChild);
		}

		/// <summary>
		/// A grid refresh asks the form for a fresh table. The reload uses the current Filter.
		/// </summary>
		private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			this.RefreshGrid();
			e.pDatatable = this.DataTable;
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// The grid calls this once for each marked row, passing that row's index. The ID is read
		/// from the grid's source table at that index.
		/// </summary>
		private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
		{
			// Only the first row of a batch starts progress, sized to the number of marked rows.
			// AfterEndDelete finishes it.
			bool isProgressStart = e.IsProgressStart;
			if (isProgressStart)
			{
				// The progress range equals the number of marked rows. For example, 5 marked rows
				// give a range of 5.
				this.MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
			}
			// This runs once per marked row and deletes from the database at once. A failure
			// cancels the remaining rows and closes the progress that was opened for the first
			// row.
			bool flag = !this.MyCountry.Delete(int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][this.MyCountry.IDFieldName].ToString()), this.ActiveDatabase, true);
			if (flag)
			{
				this.MyORIS_Interface.ProgressFinish();
				e.Cancel = true;
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, this.LocRM.BaseName, true);
			}
			// Progress is called with -1 after each row, whether or not the delete succeeded.
			this.MyORIS_Interface.Progress(-1);
		}

		private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
		{
			// The grid's own edit is cancelled, and the record is edited through the update dialog
			// instead.
			e.Cancel = true;
			this.CallFormUpdate(1, false);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Builds a comma list of the chosen IDs, for example "3,7,12". SelectedID keeps the
			// last one, 12.
			this.SelectedIDs = "";
			// These indexes point into the rows of SourceDataTable.
			int[] selectedRowIndexes = this.dataTreeGridView1.GetSelectedRowIndexes();
			bool flag = selectedRowIndexes != null && selectedRowIndexes.Length != 0;
			if (flag)
			{
				for (int i = 0; i < selectedRowIndexes.Length; i++)
				{
					bool flag2 = this.SelectedIDs != "";
					if (flag2)
					{
						this.SelectedIDs += ",";
					}
					// Each ID value is appended as text after a comma, except for the first.
					this.SelectedIDs = this.SelectedIDs + this.dataTreeGridView1.SourceDataTable.Rows[selectedRowIndexes[i]][this.MyCountry.IDFieldName];
					this.SelectedID = this.MyORIS_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[selectedRowIndexes[i]][this.MyCountry.IDFieldName].ToString());
				}
			}
			// With nothing selected the grid signals the required choice and the form stays open.
			bool flag3 = selectedRowIndexes == null || selectedRowIndexes.Length == 0;
			if (flag3)
			{
				this.dataTreeGridView1.AlarmIsReaqired();
			}
			else
			{
				// OKClicked is set before Close, so FormClosing reports the choice as confirmed.
				this.OKClicked = true;
				base.DialogResult = DialogResult.OK;
				base.Close();
			}
		}

		/// <summary>
		/// Closes without setting OKClicked. FormClosing still saves the settings and raises
		/// GetCountryID with false.
		/// </summary>
		private void buttonClose_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void CallFormUpdate(int pUpdateAction, bool AddChild)
		{
			// Action 0 adds a record and 1 edits the current row. Action 2 returns without doing
			// anything.
			bool flag = pUpdateAction == 2;
			if (!flag)
			{
				// Column and row are captured before the dialog opens, so the cursor can be
				// restored if the dialog is cancelled.
				int gridViewColIndex = this.dataTreeGridView1.GetGridViewColIndex();
				int gridViewRowIndex = this.dataTreeGridView1.GetGridViewRowIndex();
				int num = 0;
				// Only an edit needs the current row's ID. An add passes 0.
				bool flag2 = pUpdateAction > 0;
				if (flag2)
				{
					num = int.Parse(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][this.MyCountry.IDFieldName].ToString());
				}
				// The dialog gets the action, ID, database and interface. It is owned by this
				// form, so it stays in front of it.
				FormCountryUpdate formCountryUpdate = new FormCountryUpdate(pUpdateAction, num, this.ActiveDatabase, this.MyORIS_Interface);
				formCountryUpdate.Owner = this;
				// On Cancel nothing changes, and the grid cursor stays where it was.
				bool flag3 = formCountryUpdate.ShowDialog() == DialogResult.OK;
				if (flag3)
				{
					// num takes the dialog's ID. For an add, this is the new record's ID, which
					// the next lines also use.
					num = formCountryUpdate.ID;
					bool flag4 = pUpdateAction == 0;
					if (flag4)
					{
						// A new record first gets a row holding only its ID.
						// ListSynchronizeOneRecord then fills the other columns from the view, and
						// it needs that row to find by ID.
						DataRow dataRow = this.dataTreeGridView1.SourceDataTable.NewRow();
						dataRow[this.MyCountry.IDFieldName] = formCountryUpdate.ID;
						this.dataTreeGridView1.SourceDataTable.Rows.Add(dataRow);
					}
					this.MyCountry.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, this.MyCountry.ViewName, this.MyCountry.IDFieldName, num);
					// The row is found again by ID because its position can change after sorting
					// or inserting.
					gridViewRowIndex = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, this.MyCountry.IDFieldName, num.ToString(), 0, false, false);
					// The cursor returns to the captured column, on the row found by ID.
					this.dataTreeGridView1.SetCursor(gridViewColIndex, gridViewRowIndex);
					this.dataTreeGridView1.Focus();
				}
			}
		}

		/// <summary>
		/// The menu items and tool strip buttons below only forward to grid commands. The grid then
		/// raises the events this form handles, such as BeforeInsert, BeforeUpdate and
		/// BeforeStartDelete.
		/// </summary>
		private void addRecordToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.InsertNewRecord();
		}

		private void updateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.StartEditing();
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.DeleteMarkedRecords();
		}

		private void printToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowPrintPreview();
		}

		private void finedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormFind();
		}

		private void sortToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormSort();
		}

		private void filterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormFilter();
		}

		private void styleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormStyle();
		}

		private void exportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormExport("");
		}

		private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.RefreshGrid();
		}

		/// <summary>
		/// The tool strip buttons repeat the menu items above, with the same grid calls.
		/// </summary>
		private void toolStripButtonAddNewRecord_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.InsertNewRecord();
		}

		private void toolStripButtonUpdate_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.StartEditing();
		}

		private void toolStripButtonDeleteRecord_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.DeleteMarkedRecords();
		}

		private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowPrintPreview();
		}

		private void toolStripButtonFined_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormFind();
		}

		private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormSort();
		}

		private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormFilter();
		}

		private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormStyle();
		}

		private void toolStripButtonExport_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormExport("");
		}

		private void toolStripButtonRefresh_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.RefreshGrid();
		}

		private void recordLogToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowRecordLog();
		}

		private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowRecordLog();
		}

		private void toolStripButtonImport_Click(object sender, EventArgs e)
		{
			// Import starts in the grid. The rows are written later, in
			// dataTreeGridView1_ImporFormOKClick.
			this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
		}

		private void importToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
		}

		/// <summary>
		/// Reads the chosen file into a table and writes each row through a new Country object. It
		/// then reloads the stored records into the grid and opens a form that lists the outcome of
		/// each row.
		/// </summary>
		private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// This Country instance is separate from MyCountry, which serves the list.
			DataTable dataTable = new DataTable();
			ImportData importData = new ImportData();
			Country country = new Country();
			bool flag = true;
			bool flag2 = true;
			// Errors from reading the file come back in importData.ErrorDescription, not in the
			// database error table, so they are shown through a different ShowErrorMessage
			// overload.
			flag = importData.ImportDataTable(this.MyORIS_Interface, ref dataTable, this.dataTreeGridView1.ImportType, this.dataTreeGridView1.ImportFilePathAndName, "", true);
			bool flag3 = flag;
			if (flag3)
			{
				flag2 = this.ListImportData(this.ActiveDatabase, dataTable, e.InsertImportedRecords, country);
			}
			Cursor.Current = Cursors.Default;
			bool flag4 = !flag;
			if (flag4)
			{
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, -1, "Import error!", importData.ErrorDescription, this.MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
			}
			else
			{
				// ListImportData returns false only when a required column is missing. Row
				// failures still give true and are recorded on the rows.
				bool flag5 = !flag2;
				if (flag5)
				{
					this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
					// On this path the grid is left unchanged.
					return;
				}
				// Re-reads the imported records from the database by the IDs that ConcatenateIDs
				// collects from the result table. The grid then shows stored values rather than
				// file values.
				DataTable dataTable2 = country.GetDataTable(this.ActiveDatabase, 0, country.IDFieldName + " IN(" + this.MyVELVETRO_Tools.ConcatenateIDs(dataTable, country.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
				// The result form opens only when the merge into the grid reports success.
				bool flag6 = this.MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(dataTable2, ref this.dataTreeGridView1, country.IDFieldName);
				if (flag6)
				{
					FormFormImportResult formFormImportResult = new FormFormImportResult(dataTable, this.MyORIS_Interface, this.dataTreeGridView1, this.MyCountry.IDFieldName, e.InsertImportedRecords, this.ColumnNamesForImport, "");
					// The result form is owned by the form GetParentForm returns, and it opens
					// without blocking.
					formFormImportResult.Owner = this.MyVELVETRO_Tools.GetParentForm(this);
					formFormImportResult.Show();
					try
					{
						// If no record came back, Rows[0] throws. The cursor then stays where it
						// was.
						this.dataTreeGridView1.CurrentRowIndex = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, country.IDFieldName, dataTable2.Rows[0][country.IDFieldName].ToString(), -1, true, false);
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Returns false only when the required columns are missing. Otherwise it returns true,
		/// even when rows fail, because each failure is written onto its own row.
		/// </summary>
		private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, Country ImportObject)
		{
			// Headers in the file may be translated. They are mapped back to the internal names
			// before the required columns are checked.
			this.MyVELVETRO_Tools.BackTranslateDatatableColumns(this.ColumnNamesForImport, this.MyORIS_Interface, base.GetType().Namespace, ImportedDataTable);
			bool flag = !this.CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject);
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				// An empty file succeeds with nothing written and no result columns added.
				int count = ImportedDataTable.Rows.Count;
				bool flag2 = count == 0;
				if (flag2)
				{
					result = true;
				}
				else
				{
					// The progress range is the row count. For example, 12 rows pass the values 0
					// to 11 to Progress.
					this.MyORIS_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);
					bool flag3 = true;
					int num = 0;
					// Result columns are added only after the checks pass and there is at least
					// one row. The import result form reads them per row.
					ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(bool));
					ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(string));
					ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(string));
					ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
					foreach (DataRow dataRow in ImportedDataTable.Rows)
					{
						// Each row starts as failed and is set to true only after Update succeeds.
						dataRow["OA_ImportSucceeded"] = false;
						this.MyORIS_Interface.Progress(num);
						num++;
						// The steps run in short-circuit order: create or load the record, copy
						// the row's values, then save. A failure at any step skips the steps after
						// it.
						bool flag4 = this.DetectCodeAndParent(dataRow, InsertImportedRecords, ImportObject) && this.fillPropertiesFromImportRow(ImportedDataTable, dataRow, ImportObject) && ImportObject.Update();
						if (flag4)
						{
							// On insert, the new ID is written back into the row, so the reload
							// above and the result form can find the record.
							dataRow[ImportObject.IDFieldName] = ImportObject.ID;
							dataRow["OA_ImportSucceeded"] = true;
						}
						else
						{
							// Only the newest entry of the error table is copied onto the row. The
							// table is then cleared, because fillPropertiesFromImportRow fails
							// whenever any error is pending, so a leftover entry would fail every
							// later row.
							int num2 = this.ActiveDatabase.ErrorDataTable.Rows.Count - 1;
							bool flag5 = num2 > -1;
							if (flag5)
							{
								dataRow["OA_ImportErrorCode"] = this.ActiveDatabase.ErrorNumber(num2);
								dataRow["OA_ImportErrorDescriprion"] = this.ActiveDatabase.ErrorComment(num2);
								dataRow["OA_ResourceDLL_ForTranslation"] = this.ActiveDatabase.ResourceDLL_ForTranslation(num2);
								this.ActiveDatabase.ErrorDataTable.Rows.Clear();
							}
						}
					}
					this.MyORIS_Interface.ProgressFinish();
					result = flag3;
				}
			}
			return result;
		}

		private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, Country ImportObject)
		{
			// Insert mode starts a new record. Update mode loads the existing record whose ID is
			// in the row, and fails if it cannot be found.
			bool flag = InsertImportedRecords;
			if (flag)
			{
				bool flag2 = !ImportObject.AddNew(this.ActiveDatabase);
				if (flag2)
				{
					return false;
				}
			}
			else
			{
				// The row's ID text goes through GetIntValue before the record is looked up.
				bool flag3 = !ImportObject.Get(this.MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), this.ActiveDatabase, true);
				if (flag3)
				{
					return false;
				}
			}
			return true;
		}

		private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, Country ImportObject)
		{
			// The ID column and Name are required. Both failures use error 51003 and stop the
			// import before any row is touched.
			bool flag = !this.MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName);
			bool result;
			if (flag)
			{
				// The ID column is checked first. If both columns are missing, only this error is
				// added.
				this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [" + ImportObject.IDFieldName + "]", "", ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(Assembly.GetExecutingAssembly().Location), base.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
				result = false;
			}
			else
			{
				bool flag2 = !this.MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "Name");
				if (flag2)
				{
					this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> [<T>Name</T>]", "", ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(Assembly.GetExecutingAssembly().Location), base.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
					result = false;
				}
				else
				{
					result = true;
				}
			}
			return result;
		}

		private void FormCountry_KeyDown(object sender, KeyEventArgs e)
		{
			bool flag = this.OAFormShowMode == OAFormShowModeENUM.MDIChildForm;
			if (!flag)
			{
				// Keys reach the form first because KeyPreview is on. Embedded mode ignores Esc
				// and Enter.
				bool flag2 = e.KeyCode == Keys.Escape && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this);
				// Esc closes only when DetectFocusOnFormControll returns true for this form.
				if (flag2)
				{
					base.Close();
				}
				// Enter chooses only when the Choose button is offered.
				bool flag3 = e.KeyCode == Keys.Return && this.ShowChooseButton && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this);
				if (flag3)
				{
					// Enter takes the same path as clicking Choose, including the check for an
					// empty selection.
					this.buttonOK_Click(null, null);
				}
			}
		}

		/// <summary>
		/// Only the sort text is stored, and nothing is reloaded here. FormClosing saves this text,
		/// and CopyToClipboard sorts with it.
		/// </summary>
		private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
		{
			this.SORT_String = e.SortResult;
		}

		private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
		{
			// Only a newly created style is saved at once. FormClosing saves the current one
			// anyway.
			bool isStyleNew = e.IsStyleNew;
			if (isStyleNew)
			{
				this.dataTreeGridView1.SaveGridStyle();
			}
		}

		private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ShowFormOptions();
		}

		private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
		{
			this.ShowFormOptions();
		}

		private void ShowFormOptions()
		{
			this.dataTreeGridView1.ShowFormOptions();
		}

		private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
		{
			// A return value of "-1" asks for a full grid reload. Any other value is a
			// comma-separated list of IDs to re-read and merge into the current rows.
			bool flag = e.ReturnValue.Trim() == "-1";
			if (flag)
			{
				bool invokeRequired = this.dataTreeGridView1.InvokeRequired;
				if (invokeRequired)
				{
					this.dataTreeGridView1.Invoke(new MethodInvoker(delegate()
					{
						this.dataTreeGridView1.RefreshGrid();
					}));
				}
			}
			else
			{
				// A fresh Country object and table hold only the returned records.
				Country country = new Country();
				DataTable dataTable = new DataTable();
				// Each returned ID goes through GetIntValue before it is put in the IN clause, so
				// only integer text reaches the query. For example, " 4, 9" becomes "4,9".
				string idList = string.Join(",", Array.ConvertAll(e.ReturnValue.Split(new char[] { ',' }), v => this.MyORIS_Tools.GetIntValue(v.Trim()).ToString()));
				// The IN list loads only the returned records into the separate table.
				country.ListFillData(this.ActiveDatabase, ref dataTable, 0, country.IDFieldName + " IN (" + idList + ")", "", 0);
				// The merge below runs only when ShowErrorMessage returns false.
				bool flag2 = this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
				if (!flag2)
				{
					// The raw, untrimmed values are the keys for the merge of each record.
					string[] ReturnValues = e.ReturnValue.Split(new char[]
					{
						','
					});
					bool flag3 = ReturnValues.Length == 0;
					if (!flag3)
					{
						bool invokeRequired2 = this.dataTreeGridView1.InvokeRequired;
						if (invokeRequired2)
						{
							this.dataTreeGridView1.Invoke(new MethodInvoker(delegate()
							{
								DataTable dataTable2 = this.dataTreeGridView1.SourceDataTable;
								for (int i = 0; i < ReturnValues.Length; i++)
								{
									// Merges each ID's row from the loaded table into the grid's
									// source table.
									this.MyVELVETRO_Tools.SynchronizeDataTableOneRecord(dataTable, ref dataTable2, country.IDFieldName, ReturnValues[i]);
								}
								this.dataTreeGridView1.Refresh();
							}));
						}
					}
				}
			}
		}

		private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
		{
			this.toolStripButtonDrillDown.ShowDropDown();
		}

		private void toolStripButtonCopy_Click(object sender, EventArgs e)
		{
			this.CopyToClipboard();
		}

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.CopyToClipboard();
		}

		private void toolStripButtonPaste_Click(object sender, EventArgs e)
		{
			this.PasteFromClipboard();
		}

		private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.PasteFromClipboard();
		}

		private void CopyToClipboard()
		{
			// Selected rows are reloaded from the database with the current sort. The clipboard
			// then holds full records, not just the visible grid cells.
			DataTable dataTableBySelectedRows = new DataTable();
			dataTableBySelectedRows = this.dataTreeGridView1.GetDataTableBySelectedRows();
			Country country = new Country();
			string text = this.Filter;
			// GetIDsFromDatatable joins the IDs of the selected rows into the IN list.
			text = country.IDFieldName + " IN (" + this.MyORIS_Tools.GetIDsFromDatatable(dataTableBySelectedRows, country.IDFieldName, true) + ")";
			DataTable dataTable = new DataTable();
			// The current SORT_String sets the order of the copied rows.
			bool flag = !country.ListFillData(this.ActiveDatabase, ref dataTable, 0, text, this.SORT_String, 0);
			if (flag)
			{
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
			}
			else
			{
				// A copy of the table goes into a new DataSet under the format name
				// System.Data.DataSet. This is the full type name that PasteFromClipboard checks
				// for.
				Clipboard.SetDataObject(new DataObject("System.Data.DataSet", new DataSet
				{
					Tables = 
					{
						dataTable.Copy()
					}
				}));
			}
		}

		private void PasteFromClipboard()
		{
			// With nothing on the clipboard, an empty DataObject is used and the DataSet check
			// below fails.
			IDataObject dataObject = Clipboard.GetDataObject() ?? new DataObject();
			// Only a DataSet on the clipboard is accepted. Its first table holds the rows to
			// paste.
			bool flag = !dataObject.GetDataPresent(typeof(DataSet));
			if (!flag)
			{
				DataSet dataSet = (DataSet)dataObject.GetData(typeof(DataSet));
				DataTable dataTable = dataSet.Tables[0];
				this.ListPasteData(this.ActiveDatabase, dataTable);
			}
		}

		/// <summary>
		/// Inserts each pasted row as a new Country record, adds a row for it to the grid's source
		/// table, and fills that row's columns from the view.
		/// </summary>
		private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
		{
			int count = PastedDataTable.Rows.Count;
			bool flag = count == 0;
			if (!flag)
			{
				this.MyORIS_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);
				int num = 0;
				// One Country object serves every row. DetectCodeAndParent calls AddNew on it for
				// each row.
				Country country = new Country();
				// Row count before the paste, used to put the cursor on the first pasted row. For
				// example, with 40 rows the cursor goes to row 40.
				int currentColumnIndex = this.dataTreeGridView1.CurrentColumnIndex;
				int count2 = this.dataTreeGridView1.SourceDataTable.Rows.Count;
				IEnumerator enumerator = PastedDataTable.Rows.GetEnumerator();
				// PasteErrors has the same columns as the error table. The live table is cleared
				// before each row so that one row's error does not fail the next row in
				// fillPropertiesFromImportRow, so PasteErrors holds all the errors.
				DataTable PasteErrors = this.ActiveDatabase.ErrorDataTable.Clone();
				while (enumerator.MoveNext())
				{
					DataRow row = (DataRow)enumerator.Current;
					this.MyORIS_Interface.Progress(num);
					num++;
					// Errors from before the paste, or from the previous row, are kept here before
					// the table is cleared.
					PasteErrors.Merge(this.ActiveDatabase.ErrorDataTable);
					this.ActiveDatabase.ErrorDataTable.Rows.Clear();
					// Pasted rows are always inserted as new records. Rows that fail are skipped,
					// and errors are shown once at the end.
					bool flag2 = this.DetectCodeAndParent(row, true, country) && this.fillPropertiesFromImportRow(PastedDataTable, row, country) && country.Update();
					if (flag2)
					{
						// Uses the same sequence as an add in CallFormUpdate: a row with only the
						// ID, then a sync from the view.
						DataRow dataRow = this.dataTreeGridView1.SourceDataTable.NewRow();
						dataRow[country.IDFieldName] = country.ID;
						this.dataTreeGridView1.SourceDataTable.Rows.Add(dataRow);
						country.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, country.ViewName, country.IDFieldName, country.ID);
					}
				}
				this.dataTreeGridView1.SetCurrentCell(currentColumnIndex, count2);
				this.MyORIS_Interface.ProgressFinish();
				// The last row's errors are collected, and then the whole set is put back into the
				// live table, so ShowErrorMessage shows every row's errors in one message.
				PasteErrors.Merge(this.ActiveDatabase.ErrorDataTable);
				this.ActiveDatabase.ErrorDataTable.Rows.Clear();
				this.ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyORIS_Interface, this.ActiveDatabase, "", true);
			}
		}

		private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, Country ImportObject)
		{
			bool result;
			// An empty ID is rejected even when inserting, where the ID comes from AddNew. The row
			// number is 1-based: the third row reports "[3]".
			bool flag = row[ImportObject.IDFieldName].ToString() == "";
			if (flag)
			{
				this.ActiveDatabase.ErrorAdd(0, "", string.Concat(new object[]
				{
					"[",
					ImportObject.IDFieldName,
					"] <T>Field value required!</T> <T>Row number</T> [",
					(row.Table.Rows.IndexOf(row) + 1).ToString(),
					"]"
				}), "", ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(Assembly.GetExecutingAssembly().Location), base.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
				result = false;
			}
            else
            {
                // Optional columns are applied only when the file has them. Otherwise the object
                // keeps what AddNew or Get loaded.
                bool flag2 = this.MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Name");
                if (flag2)
                {
                    // The name is trimmed before it is set.
                    ImportObject.Name = row["Name"].ToString().Trim();
                }
                bool flag3 = this.MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Country code");
                if (flag3)
                {
                    ImportObject.CountryCode = this.MyORIS_Tools.GetStringValue(row["Country code"].ToString().Trim());
                }
                bool flag4 = this.MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Numeric code");
                if (flag4)
                {
                    ImportObject.NumericCode = this.MyORIS_Tools.GetStringValue(row["Numeric code"].ToString().Trim());
                }
                // This checks every error pending on the database, not only ones raised for this
                // row. Callers that loop over rows have to clear the error table between rows.
                bool flag5 = this.ActiveDatabase.ErrorsCount() > 0;
                if (flag5)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
			return result;
		}

		/// <summary>
		/// The grid's paste event takes the same path as the Paste button and menu item.
		/// </summary>
		private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
		{
			this.PasteFromClipboard();
		}

		/// <summary>
		/// The grid's copy event takes the same path as the Copy button and menu item.
		/// </summary>
		private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
		{
			this.CopyToClipboard();
		}

		/// <summary>
		/// Intentionally empty. Records are deleted one row at a time in BeforeStartDelete.
		/// </summary>
		private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
		{
		}

		private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
		{
			this.MyORIS_Interface.ProgressFinish();
		}

		private void FormCountry_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Helpers and the grid are disposed here. The collection is forced only when
			// EnableLaunchGCC is "1".
			this.DataTable = null;
			// Runs after FormClosing, which still needs these helpers to save its settings.
			this.MyVELVETRO_Tools.Dispose();
			this.MyORIS_Tools.Dispose();
			this.MyCountry.Dispose();
			this.dataTreeGridView1.Dispose();
			bool flag = this.ActiveDatabase.EnableLaunchGCC == "1";
			if (flag)
			{
				GC.Collect();
			}
		}

		/// <summary>
		/// Disposes the designer components when disposing is true. The grid and helper objects are
		/// disposed in FormClosed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			bool flag = disposing && this.components != null;
			if (flag)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls. The menu strip and the three tool strips start
		/// hidden, and every menu item and tool button starts disabled. Init shows the strips in
		/// chooser mode and resets MinimumSize in embedded mode. The grid, button, menu and form
		/// events are wired here to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormCountry));
			this.dataTreeGridView1 = new DataTreeGridView();
			this.buttonClose = new Button();
			this.buttonOK = new Button();
			this.menuStrip1 = new MenuStrip();
			this.editToolStripMenuItem = new ToolStripMenuItem();
			this.addRecordToolStripMenuItem = new ToolStripMenuItem();
			this.addChildToolStripMenuItem = new ToolStripMenuItem();
			this.updateToolStripMenuItem = new ToolStripMenuItem();
			this.deleteToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator12 = new ToolStripSeparator();
			this.copyToolStripMenuItem = new ToolStripMenuItem();
			this.pasteToolStripMenuItem = new ToolStripMenuItem();
			this.toolsToolStripMenuItem = new ToolStripMenuItem();
			this.printToolStripMenuItem = new ToolStripMenuItem();
			this.finedToolStripMenuItem = new ToolStripMenuItem();
			this.sortToolStripMenuItem = new ToolStripMenuItem();
			this.filterToolStripMenuItem = new ToolStripMenuItem();
			this.styleToolStripMenuItem = new ToolStripMenuItem();
			this.exportToolStripMenuItem = new ToolStripMenuItem();
			this.importToolStripMenuItem = new ToolStripMenuItem();
			this.recordLogToolStripMenuItem = new ToolStripMenuItem();
			this.AttachtoolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.refreshToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.drillDownToolStripMenuItem = new ToolStripMenuItem();
			this.formOptionsToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripAction = new ToolStrip();
			this.toolStripButtonAddNewRecord = new ToolStripButton();
			this.toolStripButtonAddChild = new ToolStripButton();
			this.toolStripButtonUpdate = new ToolStripButton();
			this.toolStripButtonDeleteRecord = new ToolStripButton();
			this.toolStripSeparator11 = new ToolStripSeparator();
			this.toolStripButtonCopy = new ToolStripButton();
			this.toolStripButtonPaste = new ToolStripButton();
			this.toolStripTools = new ToolStrip();
			this.toolStripButtonPrint = new ToolStripSplitButton();
			this.toolStripButtonFined = new ToolStripButton();
			this.toolStripButtonFilter = new ToolStripSplitButton();
			this.toolStripButtonSort = new ToolStripSplitButton();
			this.toolStripButtonStyle = new ToolStripSplitButton();
			this.toolStripButtonExport = new ToolStripButton();
			this.toolStripButtonImport = new ToolStripButton();
			this.toolStripButtonRecordLog = new ToolStripButton();
			this.toolStripButtonAttach = new ToolStripButton();
			this.toolStripSeparator5 = new ToolStripSeparator();
			this.toolStripButtonRefresh = new ToolStripButton();
			this.toolStripSeparator6 = new ToolStripSeparator();
			this.toolStripButtonDrillDown = new ToolStripSplitButton();
			this.toolStripButtonFormOptions = new ToolStripButton();
			this.toolStripSeparator9 = new ToolStripSeparator();
			this.toolStripMiscellaneous = new ToolStrip();
			this.menuStrip1.SuspendLayout();
			this.toolStripAction.SuspendLayout();
			this.toolStripTools.SuspendLayout();
			this.toolStripMiscellaneous.SuspendLayout();
			base.SuspendLayout();
			this.dataTreeGridView1.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
			this.dataTreeGridView1.BackColor = Color.Transparent;
			this.dataTreeGridView1.BorderStyle = BorderStyle.FixedSingle;
			this.dataTreeGridView1.CurrentColumnIndex = -1;
			this.dataTreeGridView1.CurrentRowIndex = -1;
			this.dataTreeGridView1.Cursor = Cursors.Default;
			this.dataTreeGridView1.Location = new Point(3, 2);
			this.dataTreeGridView1.Margin = new Padding(0);
			this.dataTreeGridView1.Name = "dataTreeGridView1";
			this.dataTreeGridView1.OUCSetChartXML = null;
			this.dataTreeGridView1.Size = new Size(478, 384);
			this.dataTreeGridView1.TabIndex = 20;
			this.dataTreeGridView1.BeforeInsert += this.dataTreeGridView1_BeforeInsert;
			this.dataTreeGridView1.BeforeUpdate += this.dataTreeGridView1_BeforeUpdate;
			this.dataTreeGridView1.BeforeStartDelete += this.dataTreeGridView1_BeforeStartDelete;
			this.dataTreeGridView1.AfterEndDelete += this.dataTreeGridView1_AfterEndDelete;
			this.dataTreeGridView1.ImporFormOKClick += this.dataTreeGridView1_ImporFormOKClick;
			this.dataTreeGridView1.BeforeDelete += this.dataTreeGridView1_BeforeDelete;
			this.dataTreeGridView1.BeforeCopy += this.dataTreeGridView1_BeforeCopy;
			this.dataTreeGridView1.BeforePaste += this.dataTreeGridView1_BeforePaste;
			this.dataTreeGridView1.AfterSetStyle += this.dataTreeGridView1_AfterSetStyle;
			this.dataTreeGridView1.AfterConstructFilter += this.dataTreeGridView1_AfterConstructFilter;
			this.dataTreeGridView1.AfterConstructSort += this.dataTreeGridView1_AfterConstructSort;
			this.dataTreeGridView1.BeforeRefreshGrid += this.dataTreeGridView1_BeforeRefreshGrid;
			this.dataTreeGridView1.AdditionalButtonReturnsValue += this.dataTreeGridView1_AdditionalButtonReturnsValue;
			this.buttonClose.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.buttonClose.Location = new Point(390, 389);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new Size(93, 24);
			this.buttonClose.TabIndex = 19;
			this.buttonClose.Text = "&Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += this.buttonClose_Click;
			this.buttonOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.buttonOK.Image = JaldaDor.Properties.Resources.Choose;
			this.buttonOK.ImageAlign = ContentAlignment.MiddleLeft;
			this.buttonOK.Location = new Point(288, 389);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(101, 24);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "Choose";
			this.buttonOK.TextAlign = ContentAlignment.MiddleLeft;
			this.buttonOK.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += this.buttonOK_Click;
			this.menuStrip1.Items.AddRange(new ToolStripItem[]
			{
				this.editToolStripMenuItem,
				this.toolsToolStripMenuItem
			});
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new Size(484, 24);
			this.menuStrip1.TabIndex = 21;
			this.menuStrip1.Text = "menuStrip1";
			this.menuStrip1.Visible = false;
			this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.addRecordToolStripMenuItem,
				this.addChildToolStripMenuItem,
				this.updateToolStripMenuItem,
				this.deleteToolStripMenuItem,
				this.toolStripSeparator12,
				this.copyToolStripMenuItem,
				this.pasteToolStripMenuItem
			});
			this.editToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new Size(39, 20);
			this.editToolStripMenuItem.Text = "Edit";
			this.addRecordToolStripMenuItem.Enabled = false;
			this.addRecordToolStripMenuItem.Image = JaldaDor.Properties.Resources.New;
			this.addRecordToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
			this.addRecordToolStripMenuItem.ShortcutKeys = Keys.Insert;
			this.addRecordToolStripMenuItem.Size = new Size(222, 22);
			this.addRecordToolStripMenuItem.Text = "Add record";
			this.addRecordToolStripMenuItem.Click += new EventHandler(this.addRecordToolStripMenuItem_Click);
			this.addChildToolStripMenuItem.Enabled = false;
			this.addChildToolStripMenuItem.Image = JaldaDor.Properties.Resources.AddChiled;
			this.addChildToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
			this.addChildToolStripMenuItem.ShortcutKeys = (((((Keys.LButton | Keys.MButton) | Keys.Back) | Keys.Space) | Keys.Control) | Keys.Insert);
			this.addChildToolStripMenuItem.Size = new Size(222, 22);
			this.addChildToolStripMenuItem.Text = "Add child";
			this.updateToolStripMenuItem.Enabled = false;
			this.updateToolStripMenuItem.Image = JaldaDor.Properties.Resources.Open;
			this.updateToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
			this.updateToolStripMenuItem.ShortcutKeys = Keys.F2;
			this.updateToolStripMenuItem.Size = new Size(222, 22);
			this.updateToolStripMenuItem.Text = "Update";
			this.updateToolStripMenuItem.Click += new EventHandler(this.updateToolStripMenuItem_Click);
			this.deleteToolStripMenuItem.Enabled = false;
			this.deleteToolStripMenuItem.Image = JaldaDor.Properties.Resources.x_transp;
			this.deleteToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new Size(222, 22);
			this.deleteToolStripMenuItem.Text = "Delete record";
			this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
			this.toolStripSeparator12.MergeAction = MergeAction.Replace;
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new Size(219, 6);
			this.copyToolStripMenuItem.Enabled = false;
			this.copyToolStripMenuItem.Image = JaldaDor.Properties.Resources.Copy;
			this.copyToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.C);
			this.copyToolStripMenuItem.Size = new Size(222, 22);
			this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
			this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
			this.pasteToolStripMenuItem.Enabled = false;
			this.pasteToolStripMenuItem.Image = JaldaDor.Properties.Resources.Paste;
			this.pasteToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
			this.pasteToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.V);
			this.pasteToolStripMenuItem.Size = new Size(222, 22);
			this.pasteToolStripMenuItem.Text = "Paste";
			this.pasteToolStripMenuItem.Click += new EventHandler(this.pasteToolStripMenuItem_Click);
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.printToolStripMenuItem,
				this.finedToolStripMenuItem,
				this.sortToolStripMenuItem,
				this.filterToolStripMenuItem,
				this.styleToolStripMenuItem,
				this.exportToolStripMenuItem,
				this.importToolStripMenuItem,
				this.recordLogToolStripMenuItem,
				this.AttachtoolStripMenuItem,
				this.toolStripSeparator1,
				this.refreshToolStripMenuItem,
				this.toolStripSeparator4,
				this.drillDownToolStripMenuItem,
				this.formOptionsToolStripMenuItem
			});
			this.toolsToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new Size(46, 20);
			this.toolsToolStripMenuItem.Text = "Tools";
			this.printToolStripMenuItem.Enabled = false;
			this.printToolStripMenuItem.Image = JaldaDor.Properties.Resources.Print;
			this.printToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.printToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.P);
			this.printToolStripMenuItem.Size = new Size(249, 22);
			this.printToolStripMenuItem.Text = "Print";
			this.printToolStripMenuItem.Click += new EventHandler(this.printToolStripMenuItem_Click);
			this.finedToolStripMenuItem.Enabled = false;
			this.finedToolStripMenuItem.Image = JaldaDor.Properties.Resources.Fined;
			this.finedToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
			this.finedToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.F);
			this.finedToolStripMenuItem.Size = new Size(249, 22);
			this.finedToolStripMenuItem.Text = "Find";
			this.finedToolStripMenuItem.Click += new EventHandler(this.finedToolStripMenuItem_Click);
			this.sortToolStripMenuItem.Enabled = false;
			this.sortToolStripMenuItem.Image = JaldaDor.Properties.Resources.SortAsc;
			this.sortToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
			this.sortToolStripMenuItem.Size = new Size(249, 22);
			this.sortToolStripMenuItem.Text = "Sort";
			this.sortToolStripMenuItem.Click += new EventHandler(this.sortToolStripMenuItem_Click);
			this.filterToolStripMenuItem.Enabled = false;
			this.filterToolStripMenuItem.Image = JaldaDor.Properties.Resources.Filter;
			this.filterToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
			this.filterToolStripMenuItem.ShortcutKeys = (Keys.Control | Keys.T);
			this.filterToolStripMenuItem.Size = new Size(249, 22);
			this.filterToolStripMenuItem.Text = "Filter";
			this.filterToolStripMenuItem.Click += new EventHandler(this.filterToolStripMenuItem_Click);
			this.styleToolStripMenuItem.Enabled = false;
			this.styleToolStripMenuItem.Image = JaldaDor.Properties.Resources.Style;
			this.styleToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
			this.styleToolStripMenuItem.ShortcutKeys = Keys.F10;
			this.styleToolStripMenuItem.Size = new Size(249, 22);
			this.styleToolStripMenuItem.Text = "Style";
			this.styleToolStripMenuItem.Click += new EventHandler(this.styleToolStripMenuItem_Click);
			this.exportToolStripMenuItem.Enabled = false;
			this.exportToolStripMenuItem.Image = JaldaDor.Properties.Resources.Export;
			this.exportToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
			this.exportToolStripMenuItem.Size = new Size(249, 22);
			this.exportToolStripMenuItem.Text = "Export";
			this.exportToolStripMenuItem.Click += new EventHandler(this.exportToolStripMenuItem_Click);
			this.importToolStripMenuItem.Enabled = false;
			this.importToolStripMenuItem.Image = JaldaDor.Properties.Resources.Import;
			this.importToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.importToolStripMenuItem.Name = "importToolStripMenuItem";
			this.importToolStripMenuItem.Size = new Size(249, 22);
			this.importToolStripMenuItem.Text = "Import";
			this.importToolStripMenuItem.Click += new EventHandler(this.importToolStripMenuItem_Click);
			this.recordLogToolStripMenuItem.Enabled = false;
			this.recordLogToolStripMenuItem.Image = JaldaDor.Properties.Resources.Log;
			this.recordLogToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
			this.recordLogToolStripMenuItem.Size = new Size(249, 22);
			this.recordLogToolStripMenuItem.Text = "Record log";
			this.recordLogToolStripMenuItem.Click += new EventHandler(this.recordLogToolStripMenuItem_Click);
			this.AttachtoolStripMenuItem.Enabled = false;
			this.AttachtoolStripMenuItem.Image = JaldaDor.Properties.Resources.Attach;
			this.AttachtoolStripMenuItem.MergeAction = MergeAction.Replace;
			this.AttachtoolStripMenuItem.Name = "AttachtoolStripMenuItem";
			this.AttachtoolStripMenuItem.Size = new Size(249, 22);
			this.AttachtoolStripMenuItem.Text = "Record related binary documents";
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(246, 6);
			this.refreshToolStripMenuItem.Enabled = false;
			this.refreshToolStripMenuItem.Image = JaldaDor.Properties.Resources.Refresh;
			this.refreshToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
			this.refreshToolStripMenuItem.ShortcutKeys = Keys.F5;
			this.refreshToolStripMenuItem.Size = new Size(249, 22);
			this.refreshToolStripMenuItem.Text = "Refresh";
			this.refreshToolStripMenuItem.Click += new EventHandler(this.refreshToolStripMenuItem_Click);
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new Size(246, 6);
			this.drillDownToolStripMenuItem.Enabled = false;
			this.drillDownToolStripMenuItem.Image = JaldaDor.Properties.Resources.DrillDown;
			this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
			this.drillDownToolStripMenuItem.ShortcutKeys = (Keys.Alt | Keys.X);
			this.drillDownToolStripMenuItem.Size = new Size(249, 22);
			this.drillDownToolStripMenuItem.Text = "Drill down";
			this.formOptionsToolStripMenuItem.Enabled = false;
			this.formOptionsToolStripMenuItem.Image = JaldaDor.Properties.Resources.FormOptions;
			this.formOptionsToolStripMenuItem.MergeAction = MergeAction.Replace;
			this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
			this.formOptionsToolStripMenuItem.ShortcutKeys = Keys.F12;
			this.formOptionsToolStripMenuItem.Size = new Size(249, 22);
			this.formOptionsToolStripMenuItem.Text = "Form options";
			this.formOptionsToolStripMenuItem.Click += new EventHandler(this.formOptionsToolStripMenuItem_Click);
			this.toolStripAction.Dock = DockStyle.None;
			this.toolStripAction.Items.AddRange(new ToolStripItem[]
			{
				this.toolStripButtonAddNewRecord,
				this.toolStripButtonAddChild,
				this.toolStripButtonUpdate,
				this.toolStripButtonDeleteRecord,
				this.toolStripSeparator11,
				this.toolStripButtonCopy,
				this.toolStripButtonPaste
			});
			this.toolStripAction.Location = new Point(0, 0);
			this.toolStripAction.Name = "toolStripAction";
			this.toolStripAction.Size = new Size(156, 25);
			this.toolStripAction.TabIndex = 22;
			this.toolStripAction.Text = "Action";
			this.toolStripAction.Visible = false;
			this.toolStripButtonAddNewRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAddNewRecord.Enabled = false;
			this.toolStripButtonAddNewRecord.Image = JaldaDor.Properties.Resources.New;
			this.toolStripButtonAddNewRecord.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonAddNewRecord.MergeAction = MergeAction.Replace;
			this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
			this.toolStripButtonAddNewRecord.Size = new Size(23, 22);
			this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
			this.toolStripButtonAddNewRecord.Click += new EventHandler(this.toolStripButtonAddNewRecord_Click);
			this.toolStripButtonAddChild.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAddChild.Enabled = false;
			this.toolStripButtonAddChild.Image = JaldaDor.Properties.Resources.AddChiled;
			this.toolStripButtonAddChild.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonAddChild.MergeAction = MergeAction.Replace;
			this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
			this.toolStripButtonAddChild.Size = new Size(23, 22);
			this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
			this.toolStripButtonUpdate.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonUpdate.Enabled = false;
			this.toolStripButtonUpdate.Image = JaldaDor.Properties.Resources.Open;
			this.toolStripButtonUpdate.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonUpdate.MergeAction = MergeAction.Replace;
			this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
			this.toolStripButtonUpdate.Size = new Size(23, 22);
			this.toolStripButtonUpdate.Text = "Update - F2";
			this.toolStripButtonUpdate.Click += new EventHandler(this.toolStripButtonUpdate_Click);
			this.toolStripButtonDeleteRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonDeleteRecord.Enabled = false;
			this.toolStripButtonDeleteRecord.Image = JaldaDor.Properties.Resources.x_transp;
			this.toolStripButtonDeleteRecord.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonDeleteRecord.MergeAction = MergeAction.Replace;
			this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
			this.toolStripButtonDeleteRecord.Size = new Size(23, 22);
			this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
			this.toolStripButtonDeleteRecord.Click += new EventHandler(this.toolStripButtonDeleteRecord_Click);
			this.toolStripSeparator11.MergeAction = MergeAction.Replace;
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new Size(6, 25);
			this.toolStripButtonCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCopy.Enabled = false;
			this.toolStripButtonCopy.Image = JaldaDor.Properties.Resources.Copy;
			this.toolStripButtonCopy.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonCopy.MergeAction = MergeAction.Replace;
			this.toolStripButtonCopy.Name = "toolStripButtonCopy";
			this.toolStripButtonCopy.Size = new Size(23, 22);
			this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
			this.toolStripButtonCopy.Click += new EventHandler(this.toolStripButtonCopy_Click);
			this.toolStripButtonPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonPaste.Enabled = false;
			this.toolStripButtonPaste.Image = JaldaDor.Properties.Resources.Paste;
			this.toolStripButtonPaste.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonPaste.MergeAction = MergeAction.Replace;
			this.toolStripButtonPaste.Name = "toolStripButtonPaste";
			this.toolStripButtonPaste.Size = new Size(23, 22);
			this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
			this.toolStripButtonPaste.Click += new EventHandler(this.toolStripButtonPaste_Click);
			this.toolStripTools.Dock = DockStyle.None;
			this.toolStripTools.Items.AddRange(new ToolStripItem[]
			{
				this.toolStripButtonPrint,
				this.toolStripButtonFined,
				this.toolStripButtonFilter,
				this.toolStripButtonSort,
				this.toolStripButtonStyle,
				this.toolStripButtonExport,
				this.toolStripButtonImport,
				this.toolStripButtonRecordLog,
				this.toolStripButtonAttach,
				this.toolStripSeparator5,
				this.toolStripButtonRefresh,
				this.toolStripSeparator6,
				this.toolStripButtonDrillDown
			});
			this.toolStripTools.Location = new Point(0, 0);
			this.toolStripTools.Name = "toolStripTools";
			this.toolStripTools.Size = new Size(322, 25);
			this.toolStripTools.TabIndex = 23;
			this.toolStripTools.Text = "Tools";
			this.toolStripTools.Visible = false;
			this.toolStripButtonPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonPrint.Enabled = false;
			this.toolStripButtonPrint.Image = JaldaDor.Properties.Resources.Print;
			this.toolStripButtonPrint.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonPrint.MergeAction = MergeAction.Replace;
			this.toolStripButtonPrint.Name = "toolStripButtonPrint";
			this.toolStripButtonPrint.Size = new Size(32, 22);
			this.toolStripButtonPrint.Text = "Print - Ctrl+P";
			this.toolStripButtonPrint.ButtonClick += new EventHandler(this.toolStripButtonPrint_ButtonClick);
			this.toolStripButtonFined.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonFined.Enabled = false;
			this.toolStripButtonFined.Image = JaldaDor.Properties.Resources.Fined;
			this.toolStripButtonFined.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonFined.MergeAction = MergeAction.Replace;
			this.toolStripButtonFined.Name = "toolStripButtonFined";
			this.toolStripButtonFined.Size = new Size(23, 22);
			this.toolStripButtonFined.Text = "Find - Ctrl+F";
			this.toolStripButtonFined.Click += new EventHandler(this.toolStripButtonFined_Click);
			this.toolStripButtonFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonFilter.Enabled = false;
			this.toolStripButtonFilter.Image = JaldaDor.Properties.Resources.Filter;
			this.toolStripButtonFilter.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonFilter.MergeAction = MergeAction.Replace;
			this.toolStripButtonFilter.Name = "toolStripButtonFilter";
			this.toolStripButtonFilter.Size = new Size(32, 22);
			this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
			this.toolStripButtonFilter.ButtonClick += new EventHandler(this.toolStripButtonFilter_ButtonClick);
			this.toolStripButtonSort.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonSort.Enabled = false;
			this.toolStripButtonSort.Image = JaldaDor.Properties.Resources.SortAsc;
			this.toolStripButtonSort.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonSort.MergeAction = MergeAction.Replace;
			this.toolStripButtonSort.Name = "toolStripButtonSort";
			this.toolStripButtonSort.Size = new Size(32, 22);
			this.toolStripButtonSort.Text = "Sort";
			this.toolStripButtonSort.ButtonClick += new EventHandler(this.toolStripButtonSort_ButtonClick);
			this.toolStripButtonStyle.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonStyle.Enabled = false;
			this.toolStripButtonStyle.Image = JaldaDor.Properties.Resources.Style;
			this.toolStripButtonStyle.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonStyle.MergeAction = MergeAction.Replace;
			this.toolStripButtonStyle.Name = "toolStripButtonStyle";
			this.toolStripButtonStyle.Size = new Size(32, 22);
			this.toolStripButtonStyle.Text = "Style - F10";
			this.toolStripButtonStyle.ButtonClick += new EventHandler(this.toolStripButtonStyle_ButtonClick);
			this.toolStripButtonExport.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonExport.Enabled = false;
			this.toolStripButtonExport.Image = JaldaDor.Properties.Resources.Export;
			this.toolStripButtonExport.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonExport.MergeAction = MergeAction.Replace;
			this.toolStripButtonExport.Name = "toolStripButtonExport";
			this.toolStripButtonExport.Size = new Size(23, 22);
			this.toolStripButtonExport.Text = "Export";
			this.toolStripButtonExport.Click += new EventHandler(this.toolStripButtonExport_Click);
			this.toolStripButtonImport.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonImport.Enabled = false;
			this.toolStripButtonImport.Image = JaldaDor.Properties.Resources.Import;
			this.toolStripButtonImport.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonImport.MergeAction = MergeAction.Replace;
			this.toolStripButtonImport.Name = "toolStripButtonImport";
			this.toolStripButtonImport.Size = new Size(23, 22);
			this.toolStripButtonImport.Text = "Import";
			this.toolStripButtonImport.Click += new EventHandler(this.toolStripButtonImport_Click);
			this.toolStripButtonRecordLog.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRecordLog.Enabled = false;
			this.toolStripButtonRecordLog.Image = JaldaDor.Properties.Resources.Log;
			this.toolStripButtonRecordLog.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonRecordLog.MergeAction = MergeAction.Replace;
			this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
			this.toolStripButtonRecordLog.Size = new Size(23, 22);
			this.toolStripButtonRecordLog.Text = "Record log";
			this.toolStripButtonRecordLog.Click += new EventHandler(this.toolStripButtonRecordLog_Click);
			this.toolStripButtonAttach.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAttach.Enabled = false;
			this.toolStripButtonAttach.Image = JaldaDor.Properties.Resources.Attach;
			this.toolStripButtonAttach.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonAttach.MergeAction = MergeAction.Replace;
			this.toolStripButtonAttach.Name = "toolStripButtonAttach";
			this.toolStripButtonAttach.Size = new Size(23, 22);
			this.toolStripButtonAttach.Text = "Record related binary documents";
			this.toolStripSeparator5.MergeAction = MergeAction.Replace;
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new Size(6, 25);
			this.toolStripButtonRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRefresh.Enabled = false;
			this.toolStripButtonRefresh.Image = JaldaDor.Properties.Resources.Refresh;
			this.toolStripButtonRefresh.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonRefresh.MergeAction = MergeAction.Replace;
			this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
			this.toolStripButtonRefresh.Size = new Size(23, 22);
			this.toolStripButtonRefresh.Text = "Refresh - F5";
			this.toolStripButtonRefresh.Click += new EventHandler(this.toolStripButtonRefresh_Click);
			this.toolStripSeparator6.MergeAction = MergeAction.Replace;
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new Size(6, 25);
			this.toolStripButtonDrillDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonDrillDown.Enabled = false;
			this.toolStripButtonDrillDown.Image = JaldaDor.Properties.Resources.DrillDown;
			this.toolStripButtonDrillDown.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonDrillDown.MergeAction = MergeAction.Replace;
			this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
			this.toolStripButtonDrillDown.Size = new Size(32, 22);
			this.toolStripButtonDrillDown.Text = "Drill down";
			this.toolStripButtonDrillDown.ButtonClick += new EventHandler(this.toolStripButtonDrillDown_ButtonClick);
			this.toolStripButtonFormOptions.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.toolStripButtonFormOptions.Enabled = false;
			this.toolStripButtonFormOptions.Image = JaldaDor.Properties.Resources.FormOptions;
			this.toolStripButtonFormOptions.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonFormOptions.MergeAction = MergeAction.Replace;
			this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
			this.toolStripButtonFormOptions.Size = new Size(23, 22);
			this.toolStripButtonFormOptions.Text = "Form options - F12";
			this.toolStripButtonFormOptions.Click += new EventHandler(this.toolStripButtonFormOptions_Click);
			this.toolStripSeparator9.MergeAction = MergeAction.Replace;
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new Size(6, 25);
			this.toolStripMiscellaneous.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
			this.toolStripMiscellaneous.AutoSize = false;
			this.toolStripMiscellaneous.Dock = DockStyle.None;
			this.toolStripMiscellaneous.Items.AddRange(new ToolStripItem[]
			{
				this.toolStripButtonFormOptions,
				this.toolStripSeparator9
			});
			this.toolStripMiscellaneous.Location = new Point(415, 2);
			this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
			this.toolStripMiscellaneous.Size = new Size(66, 25);
			this.toolStripMiscellaneous.TabIndex = 24;
			this.toolStripMiscellaneous.Text = "Miscellaneous";
			this.toolStripMiscellaneous.Visible = false;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(484, 414);
			base.Controls.Add(this.toolStripMiscellaneous);
			base.Controls.Add(this.menuStrip1);
			base.Controls.Add(this.toolStripTools);
			base.Controls.Add(this.toolStripAction);
			base.Controls.Add(this.dataTreeGridView1);
			base.Controls.Add(this.buttonClose);
			base.Controls.Add(this.buttonOK);
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.KeyPreview = true;
			this.MinimumSize = new Size(500, 452);
			base.Name = "FormCountry";
			this.Text = "Country";
			base.FormClosing += this.FormCountry_FormClosing;
			base.FormClosed += this.FormCountry_FormClosed;
			base.Load += this.FormCountry_Load;
			base.KeyDown += this.FormCountry_KeyDown;
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStripAction.ResumeLayout(false);
			this.toolStripAction.PerformLayout();
			this.toolStripTools.ResumeLayout(false);
			this.toolStripTools.PerformLayout();
			this.toolStripMiscellaneous.ResumeLayout(false);
			this.toolStripMiscellaneous.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Fixed identifier passed to SetDataSourse.
		/// </summary>
		private string TaskMenuGUID = "D5BE9FC2-9395-40ED-B2B8-04C0EF28B43E";

		/// <summary>
		/// Import column names. "Name", "Country code" and "Numeric code" must match the names read
		/// in fillPropertiesFromImportRow.
		/// </summary>
		private string ColumnNamesForImport = "OA_CountryID,Name,Country code,Numeric code";

		/// <summary>
		/// Filter as XML, from the saved settings, the caller or the grid's filter dialog. It is
		/// kept together with Filter, the WHERE text derived from it.
		/// </summary>
		private string FilterXML = "";

		/// <summary>
		/// Sort text from the settings, the caller or the grid's sort dialog. It is saved on
		/// closing and used when copying.
		/// </summary>
		private string SORT_String = "";

		/// <summary>
		/// WHERE text used by the list load in Init and by every RefreshGrid.
		/// </summary>
		private string Filter = "";

		/// <summary>
		/// Helper for settings, translation, errors and grid utilities. It is disposed in
		/// FormClosed.
		/// </summary>
		private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();

		/// <summary>
		/// Helper for value conversion, such as GetIntValue and GetStringValue. It is disposed in
		/// FormClosed.
		/// </summary>
		private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

		/// <summary>
		/// Country object for the list. It supplies the ID field name and view name, and it loads,
		/// refreshes and deletes records.
		/// </summary>
		private Country MyCountry = new Country();

		/// <summary>
		/// Table bound to the grid in Init. RefreshGrid replaces it.
		/// </summary>
		private DataTable DataTable = new DataTable();

		/// <summary>
		/// Comma-separated IDs. On input they are the rows to preselect; after OK they are the rows
		/// chosen.
		/// </summary>
		public string SelectedIDs = "";

		/// <summary>
		/// Last ID of the selection after Choose. It stays 0 when nothing was chosen.
		/// </summary>
		public int SelectedID;

		/// <summary>
		/// True only after Choose succeeds with at least one row. It is passed to GetCountryID.
		/// </summary>
		private bool OKClicked;

		private IContainer components;

		private DataTreeGridView dataTreeGridView1;

		private Button buttonClose;

		private Button buttonOK;

		private MenuStrip menuStrip1;

		private ToolStripMenuItem editToolStripMenuItem;

		private ToolStripMenuItem addRecordToolStripMenuItem;

		private ToolStripMenuItem addChildToolStripMenuItem;

		private ToolStripMenuItem updateToolStripMenuItem;

		private ToolStripMenuItem deleteToolStripMenuItem;

		private ToolStripMenuItem toolsToolStripMenuItem;

		private ToolStripMenuItem printToolStripMenuItem;

		private ToolStripMenuItem finedToolStripMenuItem;

		private ToolStripMenuItem sortToolStripMenuItem;

		private ToolStripMenuItem filterToolStripMenuItem;

		private ToolStripMenuItem styleToolStripMenuItem;

		private ToolStripMenuItem exportToolStripMenuItem;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripMenuItem refreshToolStripMenuItem;

		private ToolStripMenuItem formOptionsToolStripMenuItem;

		private ToolStrip toolStripAction;

		private ToolStripButton toolStripButtonAddNewRecord;

		private ToolStripButton toolStripButtonAddChild;

		private ToolStripButton toolStripButtonUpdate;

		private ToolStripButton toolStripButtonDeleteRecord;

		private ToolStrip toolStripTools;

		private ToolStripSplitButton toolStripButtonPrint;

		private ToolStripButton toolStripButtonFined;

		private ToolStripSplitButton toolStripButtonSort;

		private ToolStripSplitButton toolStripButtonFilter;

		private ToolStripSplitButton toolStripButtonStyle;

		private ToolStripButton toolStripButtonExport;

		private ToolStripSeparator toolStripSeparator5;

		private ToolStripButton toolStripButtonRefresh;

		private ToolStripButton toolStripButtonFormOptions;

		private ToolStripSeparator toolStripSeparator9;

		private ToolStripButton toolStripButtonRecordLog;

		private ToolStripMenuItem recordLogToolStripMenuItem;

		private ToolStripMenuItem importToolStripMenuItem;

		private ToolStripButton toolStripButtonImport;

		private ToolStrip toolStripMiscellaneous;

		private ToolStripSeparator toolStripSeparator6;

		private ToolStripSeparator toolStripSeparator4;

		private ToolStripSplitButton toolStripButtonDrillDown;

		private ToolStripMenuItem drillDownToolStripMenuItem;

		private ToolStripSeparator toolStripSeparator11;

		private ToolStripButton toolStripButtonCopy;

		private ToolStripButton toolStripButtonPaste;

		private ToolStripSeparator toolStripSeparator12;

		private ToolStripMenuItem copyToolStripMenuItem;

		private ToolStripMenuItem pasteToolStripMenuItem;

		private ToolStripMenuItem AttachtoolStripMenuItem;

		private ToolStripButton toolStripButtonAttach;
	}
}
