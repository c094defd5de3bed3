/*
 * Shows the business partner list in a tree grid, either as a task child window or as a selection
 * dialog that reports the chosen IDs when it closes. Init picks the layout for the mode, resolves
 * the filter and sort, loads rows into DataTable through Organization.ListFillData and binds them
 * to the grid. The grid's insert, update, delete, export, log and attachment requests are routed
 * to this form's handlers, which open the related dialogs and then resynchronize single rows by
 * ID. Import reads four related tables, matches child rows to partners by OA_DebitorCreditorID and
 * saves each partner in turn. Closing saves filter, sort, style and form options, and then raises
 * GetOrganizationsID.
 */
using System;
namespace JaldaDor
{
	/// <summary>
	/// This form lists business partners. It works either embedded as a task view or as a selection
	/// dialog that returns chosen IDs through GetOrganizationsID and SelectedIDs.
	/// </summary>
	public class FormOrganizations : System.Windows.Forms.Form, VELVETRO.TranslateMDI
	{
		/// <summary>
		/// A subscriber receives SelectedIDs and the OKClicked flag when the form closes, whatever
		/// way it was closed.
		/// </summary>
		public event GetOrganizationsIDEventHandler GetOrganizationsID;
		protected virtual void OnGetOrganizationsID(GetOrganizationsIDEventArgs e)
		{
			// With no subscriber the event is skipped, so closing does not depend on a listener
			// being attached.
			if (this.GetOrganizationsID != null)
			{
				this.GetOrganizationsID(this, e);
			}
		}
		/// <summary>
		/// Passed unchanged to SetDataSourse together with the Tools toolbars and the Tools menu.
		/// </summary>
		private string TaskMenuGUID = "21078403-d951-4a70-bfb1-ec3385e458b7";
        /// <summary>
        /// These are the four import and export tables, in order: partners, bank accounts,
        /// addresses and phones. Every table carries OA_DebitorCreditorID, which links child rows
        /// to their partner. The import check requires exactly four tables, and the same list is
        /// passed to export so that exported files can be imported again.
        /// </summary>
        private string[] ColumnNamesForImport = new string[]{
			"OA_DebitorCreditorID,Identification code,Name,IsPerson,City,Country,Address,Zip,SWIFT code,First person,Second person,Treasury code,Comment,Is foreigner,VAT type,Group,Sale price type,Register parent account",
			"OA_DebitorCreditorID,OA_DebitorCreditorBankAccountsID,Bank code,Account,Comment",
			"OA_DebitorCreditorID,OA_DebitorCreditorAddressesID,Address,City,Country,Zip,Comment",
			"OA_DebitorCreditorID,OA_DebitorCreditorPhonesID,Phone,Comment"};
		/// <summary>
		/// Empty until Init loads a saved filter or takes the caller's filter XML, and replaced
		/// each time the grid builds a new filter.
		/// </summary>
		private string FilterXML = "";
		/// <summary>
		/// Sort text handed to the grid in SetDataSourse, replaced by AfterConstructSort and passed
		/// to ListFillData when exporting; the initial list load passes an empty string in that
		/// position instead.
		/// </summary>
		private string SORT_String = "";
		/// <summary>
		/// WHERE text used for the initial load, every refresh and the default export; it is
		/// derived again from FilterXML whenever the XML changes.
		/// </summary>
		private string Filter = "";
		/// <summary>
		/// Appended to the settings keys, so each database keeps its own saved filter and sort for
		/// this form.
		/// </summary>
		private string DBName;
		/// <summary>
		/// Shared database object: it supplies the connections, collects errors through ErrorAdd,
		/// and is passed to every business object call in this form.
		/// </summary>
		private OA_BusinessObject.DataBase ActiveDatabase;
		/// <summary>
		/// Set by TranslateMDIForm and null until then; the VAT name loop and the delete error
		/// message both read it.
		/// </summary>
		private System.Resources.ResourceManager LocRM;
		/// <summary>
		/// Decides which of the two connection fields the constructors copy from the database
		/// object.
		/// </summary>
		private bool isDBCompactEdition;
		private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
		/// <summary>
		/// Both helper instances are disposed in FormClosed, so they must not be used by any
		/// handler after the form has closed.
		/// </summary>
		private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
		private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
		private System.Data.SqlClient.SqlConnection DBConnection;
		private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
		/// <summary>
		/// Backs the grid: list loading, refresh, single-row sync and deletes go through it, and
		/// its IDFieldName and ViewName name the key column and view everywhere; import and export
		/// create their own Organization instances instead.
		/// </summary>
		private OA_BusinessObject.Organization MyOrganization = new OA_BusinessObject.Organization();
		/// <summary>
		/// Passed by ref so the loaders can fill or replace it; refresh handlers hand the resulting
		/// table back to the grid.
		/// </summary>
		private System.Data.DataTable DataTable = new System.Data.DataTable();
		/// <summary>
		/// When false in selection mode, Choose and Close are hidden and the Return key no longer
		/// acts as Choose.
		/// </summary>
		private bool ShowChooseButton;
		/// <summary>
		/// MDIChildForm is the task mode; Init, FormClosing and KeyDown treat every other value as
		/// selection mode.
		/// </summary>
		private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
		/// <summary>
		/// Keeps its default of 0 unless Choose finds selected rows.
		/// </summary>
		public int SelectedID;
		/// <summary>
		/// On input, the IDs to mark when the form loads; after a successful Choose, the
		/// comma-separated IDs that were picked.
		/// </summary>
		public string SelectedIDs = "";
		/// <summary>
		/// False until Choose completes, so closing by Close, Escape or the window button reports
		/// no selection.
		/// </summary>
		private bool OKClicked;
		/// <summary>
		/// Fixed at four entries to match the -1 to 2 range that CellFormatting checks before
		/// indexing.
		/// </summary>
		private string[] VATTypes = new string[4];
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Raises the Before and After events handled below, and owns SourceDataTable, which the
		/// handlers index with the grid's row numbers.
		/// </summary>
		private VELVETRO.DataTreeGridView dataTreeGridView1;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addRecordToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addChildToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem finedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
		private System.Windows.Forms.ToolStrip toolStripAction;
		private System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
		private System.Windows.Forms.ToolStripButton toolStripButtonAddChild;
		private System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
		private System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
		private System.Windows.Forms.ToolStrip toolStripTools;
		private System.Windows.Forms.ToolStripSplitButton toolStripButtonPrint;
		private System.Windows.Forms.ToolStripButton toolStripButtonFined;
		private System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
		private System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
		private System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
		private System.Windows.Forms.ToolStripButton toolStripButtonExport;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
		private System.Windows.Forms.ToolStripButton toolStripButtonFormOptions;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripButton toolStripButtonRecordLog;
		private System.Windows.Forms.ToolStripMenuItem recordLogToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolStripButtonImport;
		private System.Windows.Forms.ToolStrip toolStripMiscellaneous;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
		private System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
		private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem AttachtoolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolStripButtonAttach;
		/// <summary>
		/// This constructor leaves SelectedIDs, Filter and SORT_String empty and ShowChooseButton
		/// false. In selection mode that hides Choose and Close.
		/// </summary>
		public FormOrganizations(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
		{
			// Mode, database and connection are stored before InitializeComponent and Init run,
			// because Init loads data through ActiveDatabase.
			this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
			this.OAFormShowMode = pOAFormShowMode;
			this.ActiveDatabase = pActiveDatabase;
			this.DBName = pActiveDatabase.DatabaseName;
			// Only the connection that matches the edition is copied; the other connection field
			// stays null.
			if (this.isDBCompactEdition)
			{
				this.DBCeConnection = pActiveDatabase.DBCeConnection;
			}
			else
			{
				this.DBConnection = pActiveDatabase.DBConnection;
			}
			this.MyDORVOTRO_Interface = pDORVOTRO_Interface;
			// The controls must exist before Init changes the grid, buttons and toolbars.
			this.InitializeComponent();
			try
			{
				this.Init();
			}
			catch (System.Exception ex)
			{
                // Init errors are only logged here. The Load handler shows them once the form
                // appears.
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
			}
		}
		/// <summary>
		/// Keeps the caller's selected IDs, filter and sort for Init and the Load handler to read;
		/// unlike the first constructor, ShowChooseButton defaults to true here.
		/// </summary>
		public FormOrganizations(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
		{
			this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
			this.OAFormShowMode = pOAFormShowMode;
			this.ActiveDatabase = pActiveDatabase;
			this.SelectedIDs = pSelectedIDs;
			this.Filter = pFilter_String;
			this.SORT_String = pSORT_String;
			this.DBName = pActiveDatabase.DatabaseName;
			this.ShowChooseButton = pShowChooseButton;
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
			// ShowInTaskbar follows whether an Owner is already set at this point in construction.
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
			catch (System.Exception ex)
			{
                this.ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
			}
		}
		/// <summary>
		/// Lays out the form for its mode, turns on the grid features, resolves filter and sort,
		/// loads and binds the rows, and then translates the form and builds the VAT names; the
		/// wait cursor set at the start is cleared the same way at the end.
		/// </summary>
		private void Init()
		{
			// Task mode hides the Choose and Close buttons and lets the grid fill the form. The
			// other modes lay the toolbars out by hand and size the grid to end above the buttons.
			if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
			{
				// Task mode uses the per-thread Cursor.Current, while selection mode sets the
				// application-wide UseWaitCursor flag.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				// Clearing the designer minimum of 500 by 452 lets a task view shrink to fit its
				// host.
				this.MinimumSize = new System.Drawing.Size(0, 0);
				this.buttonOK.Visible = false;
				this.buttonClose.Visible = false;
				this.dataTreeGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			}
			else
			{
				// DoEvents lets pending messages run so that the wait cursor shows before the slow
				// load starts.
				System.Windows.Forms.Application.UseWaitCursor = true;
				System.Windows.Forms.Application.DoEvents();
				this.MinimizeBox = false;
				// All three toolbars are shown and fixed in size here; in task mode they stay
				// hidden, as the designer left them.
				this.toolStripAction.Visible = (this.toolStripTools.Visible = (this.toolStripMiscellaneous.Visible = true));
				this.toolStripAction.AutoSize = (this.toolStripTools.AutoSize = (this.toolStripMiscellaneous.AutoSize = false));
				// The toolbars are placed side by side. With the designer sizes, Tools starts at x
				// = 0 + 156 = 156 and Miscellaneous at 156 + 322 = 478.
				this.toolStripTools.Location = new System.Drawing.Point(this.toolStripAction.Location.X + this.toolStripAction.Width, 0);
				this.toolStripMiscellaneous.Location = new System.Drawing.Point(this.toolStripTools.Location.X + this.toolStripTools.Width, 0);
				// The grid starts just below the Action bar, at y = 0 + 25 = 25 with the designer
				// height.
				this.dataTreeGridView1.Location = new System.Drawing.Point(0, this.toolStripAction.Location.Y + this.toolStripAction.Height);
				if (!this.ShowChooseButton)
				{
					this.buttonOK.Visible = false;
					this.buttonClose.Visible = false;
					// Without the Choose button, the grid also takes up the button row. With the
					// designer values this gives 389 - 0 - 25 + 24 - 2 = 386, compared with 362
					// when the buttons are shown.
					this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height + this.buttonOK.Height - 2;
				}
				else
				{
					this.dataTreeGridView1.Height = this.buttonOK.Location.Y - this.toolStripAction.Location.Y - this.toolStripAction.Height - 2;
				}
			}
			// Both modes switch on the same full set of grid features, so a selection dialog also
			// allows editing, import and export.
			this.dataTreeGridView1.EnableInsert = true;
			this.dataTreeGridView1.EnableUpdate = true;
			this.dataTreeGridView1.EnableDelete = true;
			this.dataTreeGridView1.EnableCopy = true;
			this.dataTreeGridView1.EnableQuickSearch = true;
			this.dataTreeGridView1.EnablePrint = true;
			this.dataTreeGridView1.EnableFined = true;
			this.dataTreeGridView1.EnableExport = true;
			this.dataTreeGridView1.EnableImport = true;
			this.dataTreeGridView1.EnableStyle = true;
			this.dataTreeGridView1.EnableRecordLog = true;
			this.dataTreeGridView1.EnableAttach = true;
			this.dataTreeGridView1.EnableSort = true;
			this.dataTreeGridView1.EnableFilter = true;
			this.dataTreeGridView1.EnableRefresh = true;
			this.dataTreeGridView1.EnableFormOptions = true;
			this.dataTreeGridView1.EnableDrillDown = true;
			if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
			{
				this.MinimumSize = new System.Drawing.Size(0, 0);
				// Task mode restores both filter and sort under the key Name/DBName. Selection
				// mode never loads a saved filter, and it loads a saved sort only when the caller
				// passed none. That sort is stored under "Name/Selection" + DBName, with no slash
				// before the database name.
				this.FilterXML = this.MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
				if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
				{
					this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
				}
				this.SORT_String = this.MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + this.DBName, "", this.MyDORVOTRO_Interface, true);
			}
			else
			{
				// In selection mode, pFilter_String is treated as filter XML and turned into a
				// WHERE clause.
				this.FilterXML = this.Filter;
				this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
				if (this.SORT_String == "")
				{
					this.SORT_String = this.MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, "", this.MyDORVOTRO_Interface, true);
				}
			}
			// A failed load is reported, but the grid is still bound to whatever the table holds.
			if (!this.MyOrganization.ListFillData(this.ActiveDatabase, ref this.DataTable, 0, this.Filter, "", false, 0))
			{
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
			}
			// Turns on the grid's relation-hyperlink export option before the table is bound.
			this.dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
			// The namespace name identifies the resource set for translation; the same value is
			// passed to the import back-translation and to export.
			this.dataTreeGridView1.DLL_NameForTranslate = base.GetType().Namespace;
			// Binding hands over the loaded table together with the filter XML, the sort text, the
			// Tools and Miscellaneous toolbars, the Tools menu and TaskMenuGUID.
			this.dataTreeGridView1.SetDataSourse(this.DataTable, this.ActiveDatabase, null, this.MyOrganization.ViewName, this.Name, this.MyDORVOTRO_Interface, this.FilterXML, this.SORT_String, this.toolStripTools, this.toolStripMiscellaneous, this.toolsToolStripMenuItem, this.TaskMenuGUID);
			// This must run before the VAT loop below, because it sets LocRM, which the loop
			// passes to TranslateString.
			this.TranslateMDIForm();
            int i;
            for (i = 0; i < 4; i++)
            {
                // Slot i holds the translated name of VAT type value i - 1, so the four slots
                // cover values -1, 0, 1 and 2. For example, value 2 is stored in slot 3. The cell
                // formatter and the import check both rely on this offset and range.
                this.VATTypes[i] = this.MyVELVETRO_Tools.TranslateString(((OA_BusinessObject.VATTypeENUM)(i - 1)).ToString(), this.LocRM, "", "");
            }
            if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			else
			{
				System.Windows.Forms.Application.UseWaitCursor = false;
			}
			// A final call reports any errors the database object still holds after loading and
			// translation.
			this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
		}
		private void RefreshGrid()
		{
			// The table is dropped before ListRefresh, which refills it through the ref argument.
			// The forced collection runs only when EnableLaunchGCC is "1".
			this.DataTable = null;
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            { System.GC.Collect(); }
            this.MyOrganization.ListRefresh(ref this.DataTable, this.Filter, "", false);
			this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
		}
		/// <summary>
		/// Implements VELVETRO.TranslateMDI: it translates the form's controls and keeps the
		/// returned resource manager in LocRM for later string translation.
		/// </summary>
		public void TranslateMDIForm()
		{
			this.LocRM = this.MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, this.MyDORVOTRO_Interface, null, false);
		}
		private void FormOrganizations_Load(object sender, System.EventArgs e)
		{
			// Saved form options are applied on Load, after Init has already arranged the controls
			// for the mode.
			this.MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, this.MyDORVOTRO_Interface);
			if (this.ActiveDatabase.ErrorsCount() > 0)
			{
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
			}
			// The grid gets focus first, and then the rows whose IDs the caller passed in
			// SelectedIDs are marked.
			this.dataTreeGridView1.treeGridView1.Select();
			this.MyVELVETRO_Tools.SelectMultipleCellsByID(this.MyDORVOTRO_Tools.GetStringValue(this.SelectedIDs), this.dataTreeGridView1, this.MyOrganization.IDFieldName);
		}
		private void FormOrganizations_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
			{
				// The filter is saved only in task mode, which matches how Init restores it. The
				// grid style and form options are saved in both modes.
				this.MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + this.DBName, this.FilterXML, this.MyDORVOTRO_Interface);
				this.MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + this.DBName, this.SORT_String, this.MyDORVOTRO_Interface);
			}
			else
			{
				this.MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection" + this.DBName, this.SORT_String, this.MyDORVOTRO_Interface);
			}
			this.dataTreeGridView1.SaveGridStyle();
			this.MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, this.MyDORVOTRO_Interface);
			// This event fires on every close, including Close, Escape and the window button.
			// OKClicked is true only after a successful Choose.
			this.OnGetOrganizationsID(new GetOrganizationsIDEventArgs(this.SelectedIDs, this.OKClicked));
		}
		private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			this.RefreshGrid();
			// The refreshed table is handed back through the args for the grid to bind.
			e.pDatatable = this.DataTable;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
		/// <summary>
		/// pUpdateAction 0 inserts and 1 updates. A value of 2 does nothing. The grid's current
		/// column is remembered so the cursor can return to the same column afterwards.
		/// </summary>
		private void CallFormUpdate(int pUpdateAction, bool AddChild)
		{
			if (pUpdateAction == 2)
			{
				return;
			}
			// The current column is captured before the dialog opens, so the cursor can return to
			// it after the sync.
			int colIndex = this.dataTreeGridView1.GetGridViewColIndex();
			int num = this.dataTreeGridView1.GetGridViewRowIndex();
			int num2 = 0;
            if (pUpdateAction > 0)
            {
                // Grid row indexes are used directly as indexes into SourceDataTable. Only updates
                // read an ID this way; inserts pass 0.
                num2 = System.Convert.ToInt32(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][this.MyOrganization.IDFieldName].ToString());
            }
			// The update dialog receives the action and the record ID, which is 0 for a new
			// record, and reports the saved ID through its ID property.
			FormOrganizationsUpdate formOrganizationsUpdate = new FormOrganizationsUpdate(pUpdateAction, num2, this.ActiveDatabase, this.MyDORVOTRO_Interface, 0, -1, -1, -1, null);
			// Cancelling the dialog leaves the grid and the cursor as they were.
			if (formOrganizationsUpdate.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// From here num2 is the ID the dialog reports; for an insert it is the new
				// record's key.
				num2 = formOrganizationsUpdate.ID;
				if (pUpdateAction == 0)
				{
					// A placeholder row carrying only the new ID is added first, so
					// ListSynchronizeOneRecord has a row to fill from the view.
					System.Data.DataRow dataRow = this.dataTreeGridView1.SourceDataTable.NewRow();
					dataRow[this.MyOrganization.IDFieldName] = formOrganizationsUpdate.ID;
                    this.dataTreeGridView1.SourceDataTable.Rows.Add(dataRow);
				}
				// The sync reads that one ID from the view into SourceDataTable, filling either
				// the placeholder row or the edited row.
				this.MyOrganization.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, this.MyOrganization.ViewName, this.MyOrganization.IDFieldName, num2);
				// The row is looked up again after the sync, because its position may have
				// changed.
				num = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, this.MyOrganization.IDFieldName, num2.ToString(), 0, false, false);
				this.dataTreeGridView1.SetCursor(colIndex, num);
				this.dataTreeGridView1.Focus();
			}
		}
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// SelectedIDs becomes a comma-separated list of IDs, for example "12,40,7". SelectedID
			// ends up as the ID of the last selected row.
			this.SelectedIDs = "";
			int[] selectedRowIndexes = this.dataTreeGridView1.GetSelectedRowIndexes();
			if (selectedRowIndexes != null && selectedRowIndexes.Length > 0)
			{
				for (int i = 0; i < selectedRowIndexes.Length; i++)
				{
					if (this.SelectedIDs != "")
					{
						this.SelectedIDs += ",";
					}
					// Row indexes from GetSelectedRowIndexes are used directly on SourceDataTable,
					// in the same way as the other handlers here.
					this.SelectedIDs += this.dataTreeGridView1.SourceDataTable.Rows[selectedRowIndexes[i]][this.MyOrganization.IDFieldName];
					this.SelectedID = this.MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridView1.SourceDataTable.Rows[selectedRowIndexes[i]][this.MyOrganization.IDFieldName].ToString());
				}
			}
			// With nothing selected, the user is alerted and the form stays open. SelectedIDs is
			// left empty.
			if (selectedRowIndexes == null || selectedRowIndexes.Length == 0)
			{
				this.dataTreeGridView1.AlarmIsReaqired();
				return;
			}
			// Setting DialogResult before Close makes ShowDialog return OK, and OKClicked is the
			// flag that FormClosing passes to GetOrganizationsID.
			this.OKClicked = true;
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// The filter is kept in both its XML form and its WHERE form. The XML form is what
			// gets saved on close, and the WHERE form is what loading and export use.
			this.FilterXML = e.FilterXML;
			this.Filter = this.MyVELVETRO_Tools.GetWHERE_From_FilterXML(this.FilterXML);
			this.RefreshGrid();
			e.pDatatable = this.DataTable;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
		private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
		{
			// The grid's own insert is cancelled. New records are created in the update dialog
			// instead.
			e.Cancel = true;
			this.CallFormUpdate(0, e.AddChild);
		}
		private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
		{
			// Progress is started only by the first row of a delete batch, and each row advances
			// it. On a failed delete, progress is finished and the rest is cancelled.
			// AfterEndDelete finishes it otherwise.
			if (e.IsProgressStart)
			{
				// The progress total is the number of rows in the delete batch.
				this.MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
			}
			// Each row is deleted in the database on its own, by the ID read from SourceDataTable
			// at the row the grid names.
			if (!this.MyOrganization.Delete(System.Convert.ToInt32(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][this.MyOrganization.IDFieldName].ToString()), this.ActiveDatabase, true))
			{
				this.MyDORVOTRO_Interface.ProgressFinish();
				e.Cancel = true;
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, this.LocRM.BaseName, true);
			}
			// Progress(-1) runs for every row, whether or not its delete succeeded.
			this.MyDORVOTRO_Interface.Progress(-1);
		}
		private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
		{
			// As with insert, the grid's own edit is cancelled and the update dialog opens with
			// action 1.
			e.Cancel = true;
			this.CallFormUpdate(1, false);
		}
		/// <summary>
		/// The menu items and toolbar buttons from here on come in pairs, and both items of a pair
		/// call the same grid method.
		/// </summary>
		private void addRecordToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.InsertNewRecord();
		}
		private void updateToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.StartEditing();
		}
		private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.DeleteMarkedRecords();
		}
		private void printToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowPrintPreview();
		}
		private void finedToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowFormFind();
		}
		private void sortToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowFormSort();
		}
		private void filterToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowFormFilter();
		}
		private void styleToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowFormStyle();
		}
		private void exportToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowFormExport("");
		}
		private void refreshToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.RefreshGrid();
		}
		private void toolStripButtonAddNewRecord_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.InsertNewRecord();
		}
		private void toolStripButtonUpdate_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.StartEditing();
		}
		private void toolStripButtonDeleteRecord_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.DeleteMarkedRecords();
		}
		private void toolStripButtonPrint_ButtonClick(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowPrintPreview();
		}
		private void toolStripButtonFined_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowFormFind();
		}
		private void toolStripButtonSort_ButtonClick(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowFormSort();
		}
		private void toolStripButtonFilter_ButtonClick(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowFormFilter();
		}
		private void toolStripButtonStyle_ButtonClick(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowFormStyle();
		}
		private void toolStripButtonExport_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowFormExport("");
		}
		private void toolStripButtonRefresh_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.RefreshGrid();
		}
		private void recordLogToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowRecordLog();
		}
		private void toolStripButtonRecordLog_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowRecordLog();
		}
		private void toolStripButtonImport_Click(object sender, System.EventArgs e)
		{
			// Both the toolbar button and the menu item open the grid's import dialog with the
			// same arguments; the actual import runs in ImporFormOKClick.
			this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
		}
		private void importToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.ShowFormImport("", true, true, true, true);
		}
		private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// A fresh Organization holds each imported record in turn, separate from
			// MyOrganization, which backs the grid.
			System.Data.DataSet dataSet = new System.Data.DataSet();
			VELVETRO.ImportData importData = new VELVETRO.ImportData();
			OA_BusinessObject.Organization organization = new OA_BusinessObject.Organization();
			bool importSucceeded = true;
			bool flag = true;
			// If the file cannot be read, the import error is shown and the grid is left
			// untouched. A failure in ListImportData is shown and stops there too.
			importSucceeded = importData.ImportDataSet(this.MyDORVOTRO_Interface, ref dataSet, this.dataTreeGridView1.ImportType, this.dataTreeGridView1.ImportFilePathAndName, true, false);
			if (importSucceeded)
			{
				// InsertImportedRecords chooses between creating new partners and loading existing
				// ones by their ID.
				flag = this.ListImportData(this.ActiveDatabase, dataSet, e.InsertImportedRecords, organization);
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			if (!importSucceeded)
			{
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, -1, "Import error!", importData.ErrorDescription, this.MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
				return;
			}
			if (!flag)
			{
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
				return;
			}
			// The grid is refreshed only with partners whose IDs appear in the imported table,
			// reloaded from the database by an IN list.
			System.Data.DataTable dataTable = organization.GetDataTable(this.ActiveDatabase, 0, organization.IDFieldName + " IN(" + this.MyVELVETRO_Tools.ConcatenateIDs(dataSet.Tables[0], organization.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
			// The result window opens and the cursor moves only if the grid accepted the reloaded
			// rows.
			if (this.MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(dataTable, ref this.dataTreeGridView1, organization.IDFieldName))
			{
                // The result window receives the imported set, including the status columns added
                // during import, and the same four column lists.
                new VELVETRO.FormFormImportResult(dataSet, this.MyDORVOTRO_Interface, this.dataTreeGridView1, this.MyOrganization.IDFieldName, e.InsertImportedRecords, this.ColumnNamesForImport, "")
                {
                    Owner = this.MyVELVETRO_Tools.GetParentForm(this)
                }.Show();
                // The reloaded table may have no rows. In that case Rows[0] throws, and the cursor
                // is simply not moved.
                try
                {
                    this.dataTreeGridView1.CurrentRowIndex = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, organization.IDFieldName, dataTable.Rows[0][organization.IDFieldName].ToString(), -1, true, false);
                }
                catch
                { }
			}
		}
		/// <summary>
		/// Validates the imported set, adds status columns to the partner table and saves partner
		/// rows one by one; it returns false only when the column check fails, because per-row
		/// failures are written onto the rows themselves.
		/// </summary>
		private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, System.Data.DataSet ImportedDataSet, bool InsertImportedRecords, OA_BusinessObject.Organization ImportObject)
		{
			// The column headers are translated back only when at least four tables arrived.
			// CheckImportDataSetColumns then rejects any count other than exactly four.
			if (ImportedDataSet.Tables.Count >= this.ColumnNamesForImport.Length)
			{
				// Back-translation maps each table's headers onto the names in
				// ColumnNamesForImport, which the fill step reads by name.
				MyVELVETRO_Tools.BackTranslateDatatableColumns(this.ColumnNamesForImport[0], this.MyDORVOTRO_Interface, base.GetType().Namespace, ImportedDataSet.Tables[0]);
				MyVELVETRO_Tools.BackTranslateDatatableColumns(this.ColumnNamesForImport[1], this.MyDORVOTRO_Interface, base.GetType().Namespace, ImportedDataSet.Tables[1]);
				MyVELVETRO_Tools.BackTranslateDatatableColumns(this.ColumnNamesForImport[2], this.MyDORVOTRO_Interface, base.GetType().Namespace, ImportedDataSet.Tables[2]);
				MyVELVETRO_Tools.BackTranslateDatatableColumns(this.ColumnNamesForImport[3], this.MyDORVOTRO_Interface, base.GetType().Namespace, ImportedDataSet.Tables[3]);
			}
			if (!this.CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords))
			{
				return false;
			}
			// An empty partner table succeeds without starting progress, because child rows are
			// only imported through their partner rows.
			if (ImportedDataSet.Tables[0].Rows.Count == 0)
			{
				return true;
			}
			this.MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
			bool result = true;
			int num = 0;
			// The status columns go on the partner table only; OA_ImportSucceeded is the column
			// that ConcatenateIDs reads afterwards.
			ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
			ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
			ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
			ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(string));
			foreach (System.Data.DataRow dataRow in ImportedDataSet.Tables[0].Rows)
			{
				// Each row starts as failed. It becomes true only if it is loaded or created,
				// filled, and saved. Because of short-circuiting, a failed AddNew or Get skips the
				// fill and the save.
				dataRow["OA_ImportSucceeded"] = false;
				// Progress is reported with the zero-based row number before the row is processed.
				this.MyDORVOTRO_Interface.Progress(num);
				num++;

				if (this.DetectCodeAndParent(dataRow, InsertImportedRecords, ImportObject)
					&& this.fillPropertiesFromImportRow(dataRow, ImportedDataSet, ImportObject, true, InsertImportedRecords)
					&& ImportObject.Update())
				{
					// The saved ID is written back to the row, so the reload by IN list also finds
					// newly inserted partners.
					dataRow[ImportObject.IDFieldName] = ImportObject.ID;
					dataRow["OA_ImportSucceeded"] = true;
				}
				else
				{
					// The last logged error is copied onto the row, and the error table is then
					// emptied. This way the next failing row reports its own error as the last
					// entry.
					int num2 = this.ActiveDatabase.ErrorDataTable.Rows.Count - 1;
					if (num2 > -1)
					{
						dataRow["OA_ImportErrorCode"] = this.ActiveDatabase.ErrorNumber(num2);
						dataRow["OA_ImportErrorDescriprion"] = this.ActiveDatabase.ErrorComment(num2);
						dataRow["OA_ResourceDLL_ForTranslation"] = this.ActiveDatabase.ResourceDLL_ForTranslation(num2);
						this.ActiveDatabase.ErrorDataTable.Rows.Clear();
					}
				}
			}
			this.MyDORVOTRO_Interface.ProgressFinish();
			return result;
		}
		/// <summary>
		/// In insert mode a new record is started. Otherwise the existing record is loaded by the
		/// row's OA_DebitorCreditorID. Either way ImportObject holds the record that the fill step
		/// writes into.
		/// </summary>
		private bool DetectCodeAndParent(System.Data.DataRow row, bool InsertImportedRecords, OA_BusinessObject.Organization ImportObject)
		{
			if (InsertImportedRecords)
			{
				if (!ImportObject.AddNew(this.ActiveDatabase))
				{
					return false;
				}
         }
			else
			{
				if (!ImportObject.Get(this.MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), this.ActiveDatabase, true))
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Rejects a set whose table count differs from the four column lists, then checks each
		/// table in order and stops at the first failure.
		/// </summary>
		private bool CheckImportDataSetColumns(System.Data.DataSet ImportedResultsDataSet, bool InsertImportedRecords)
		{
			if (this.ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
			{
                // The message carries both counts, for example [3] against [4] when one table is
                // missing.
                this.ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> [" + this.ColumnNamesForImport.Length + "].", this.MyDORVOTRO_Interface.GetInterfaceErrorDescription(1), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), base.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
				return false;
			}
			for (int i = 0; i < this.ColumnNamesForImport.Length; i++)
			{
				if (!this.CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, this.ColumnNamesForImport))
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Only OA_DebitorCreditorID is required in every table. All other columns are optional.
		/// </summary>
		private bool CheckImportDataTableColumns(System.Data.DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
		{
			if (!this.MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_DebitorCreditorID"))
			{
				// The error is logged once and the check stops, so the remaining tables are not
				// examined.
				this.ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_DebitorCreditorID", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), base.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Copies the partner's columns from the row onto ImportObject and imports its bank
		/// accounts, addresses and phones; it returns true only when ActiveDatabase holds no errors
		/// afterwards.
		/// </summary>
		private bool fillPropertiesFromImportRow(System.Data.DataRow row, System.Data.DataSet ImportedDataSet, OA_BusinessObject.Organization ImportObject, bool IsImport = true, bool InsertImportedRecords = true)
		{
			bool result;
			// The ID is required even when inserting, because child rows are matched to the
			// partner by this value. The reported row number is 1-based, so the first data row is
			// reported as 1.
			if (row[ImportObject.IDFieldName].ToString() == "")
			{
				this.ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), base.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
				result = false;
			}
			else
			{
				// Each partner field is set only when its column exists in the file. A missing
				// column leaves the value that AddNew or Get produced.
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Identification code"))
				{
					// Text columns are copied with ToString, so a DBNull cell becomes an empty
					// string rather than an error.
					ImportObject.Code = row["Identification code"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Name"))
				{
					ImportObject.Name = row["Name"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Group"))
				{
					ImportObject.DebitorCreditorGroup = row["Group"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Sale price type"))
				{
					ImportObject.SalePriceType = row["Sale price type"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Register parent account"))
				{
					ImportObject.RegisterParentAccount = this.MyDORVOTRO_Tools.GetStringValue(row["Register parent account"].ToString());
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "City"))
				{
					ImportObject.CityName = row["City"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Country"))
				{
					ImportObject.CountryName = row["Country"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Address"))
				{
					ImportObject.Address = row["Address"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Zip"))
				{
					ImportObject.Zip = row["Zip"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "SWIFT code"))
				{
					ImportObject.SWIFT_Code = row["SWIFT code"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "First person"))
				{
					ImportObject.FirstPerson = row["First person"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Second person"))
				{
					ImportObject.SecondPerson = row["Second person"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Treasury code"))
				{
					ImportObject.TreasuryCode = row["Treasury code"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
				{
					ImportObject.Comment = row["Comment"].ToString();
				}
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Is foreigner"))
				{
					ImportObject.IsForeigner = this.MyDORVOTRO_Tools.GetBooleanValue(row["Is foreigner"].ToString());
				}
				// VAT type is set only when its column exists, as the fields above. Only the enum
				// values listed in the message are accepted.
				if (this.MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "VAT type"))
				{
					// The cell text goes through GetIntValue before the enum check; a value such
					// as "5" is rejected with its raw text in the message, and returning here
					// skips the child tables for this partner.
					if (!System.Enum.IsDefined(typeof(OA_BusinessObject.VATTypeENUM), this.MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString())))
					{
						this.ActiveDatabase.ErrorAdd(-1, "", "<T>Invalid</T> <T>VAT type</T> [" + row["VAT type"].ToString() + "].\n<T>Available</T> <T>Value</T> [-1,0,1,2].", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), base.GetType().Name, "fillPropertiesFromImportRow", "", 0);
						result = false;
						return result;
					}
					ImportObject.VATType = (OA_BusinessObject.VATTypeENUM)this.MyDORVOTRO_Tools.GetIntValue(row["VAT type"].ToString());
				}
				System.Data.DataRow[] rows;
				// Child rows are selected by comparing the partner ID as quoted text. Rows whose
				// ID has no match in the partner table are never imported.
				rows = ImportedDataSet.Tables[1].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
				// Each child table is given its own ID column, the columns it may set, and the
				// same insert flag that the partner row uses.
				this.MyDORVOTRO_Tools.ImportDataTable(rows, ImportObject.OrganizationBankAccountsView, "OA_DebitorCreditorBankAccountsID", InsertImportedRecords, "Bank code,Account,Comment");
				rows = ImportedDataSet.Tables[2].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
				this.MyDORVOTRO_Tools.ImportDataTable(rows, ImportObject.OrganizationAddressesView, "OA_DebitorCreditorAddressesID", InsertImportedRecords, "Address,City,Country,Zip,Comment");
				rows = ImportedDataSet.Tables[3].Select("[OA_DebitorCreditorID]= '" + row["OA_DebitorCreditorID"].ToString() + "'");
				this.MyDORVOTRO_Tools.ImportDataTable(rows, ImportObject.OrganizationPhonesView, "OA_DebitorCreditorPhonesID", InsertImportedRecords, "Phone,Comment");
				// Any error logged while importing the child tables fails the whole partner row,
				// even though its own fields were valid.
				if (this.ActiveDatabase.ErrorsCount() > 0)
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
		private void dataTreeGridView1_BeforeStartExport(object sender, VELVETRO.BeforeStartExportArgs e)
		{
			// The grid's own export is cancelled. This handler exports the full dataset, with bank
			// accounts, addresses and phones, in the current sort order.
			e.Cancel = true;
			OA_BusinessObject.Organization organization = new OA_BusinessObject.Organization();
			// By default the export uses the same WHERE text that the list was loaded with.
			string filter = this.Filter;
			if (e.ExportSelectedRecords)
			{
				// Exporting only the selected records replaces the current filter with an ID list.
				// Selected rows therefore export even if a later filter would exclude them.
				filter = organization.IDFieldName + " IN (" + this.MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, organization.IDFieldName, true) + ")";
			}
			System.Data.DataTable dataTable = new System.Data.DataTable();
			// The export reads organization.ListDataSet, which must hold the partner table and its
			// three child tables at indexes 0 to 3 after this load.
			if (!organization.ListFillData(this.ActiveDatabase, ref dataTable, 0, filter, this.SORT_String, true, 0))
			{
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
				return;
			}
			VELVETRO.ExportData exportData = new VELVETRO.ExportData();
			if (e.ExportVisibleColumns)
			{
				// With only visible columns, the partner table follows the grid. Each child table
				// follows the saved style of the matching grid on the update form.
				this.MyVELVETRO_Tools.ReorderAndRemoveTableColumns(organization.ListDataSet.Tables[0], organization.IDFieldName, this.dataTreeGridView1.treeGridView1, null, null);
				// Each child table is paired with the saved style of the matching
				// FormOrganizationsUpdate grid and with its key pair, the partner ID plus the
				// child's own ID column.
				string gridStyleXML = this.dataTreeGridView1.GetGridStyleXML("FormOrganizationsUpdate/BankAccounts/MDI", this.MyDORVOTRO_Interface, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection);
				string[] columnsByDisplayIndexFromStyle = this.MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(gridStyleXML);
				string[] notVisibleColumnFromStyle = this.MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(gridStyleXML);
				this.MyVELVETRO_Tools.ReorderAndRemoveTableColumns(organization.ListDataSet.Tables[1], organization.IDFieldName + ",OA_DebitorCreditorBankAccountsID", null, columnsByDisplayIndexFromStyle, notVisibleColumnFromStyle);
				gridStyleXML = this.dataTreeGridView1.GetGridStyleXML("FormOrganizationsUpdate/Addresses/MDI", this.MyDORVOTRO_Interface, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection);
				columnsByDisplayIndexFromStyle = this.MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(gridStyleXML);
				notVisibleColumnFromStyle = this.MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(gridStyleXML);
				this.MyVELVETRO_Tools.ReorderAndRemoveTableColumns(organization.ListDataSet.Tables[2], organization.IDFieldName + ",OA_DebitorCreditorAddressesID", null, columnsByDisplayIndexFromStyle, notVisibleColumnFromStyle);
				gridStyleXML = this.dataTreeGridView1.GetGridStyleXML("FormOrganizationsUpdate/Phones/MDI", this.MyDORVOTRO_Interface, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection);
				columnsByDisplayIndexFromStyle = this.MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(gridStyleXML);
				notVisibleColumnFromStyle = this.MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(gridStyleXML);
				this.MyVELVETRO_Tools.ReorderAndRemoveTableColumns(organization.ListDataSet.Tables[3], organization.IDFieldName + ",OA_DebitorCreditorPhonesID", null, columnsByDisplayIndexFromStyle, notVisibleColumnFromStyle);
			}
			if (!exportData.ExportDataSet(this.MyDORVOTRO_Interface, organization.ListDataSet, e.ExportType, e.ExportFilePathAndName, this.ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins, organization.IDFieldName, "", base.GetType().Namespace))
			{
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
			}
		}
		private void FormOrganizations_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Task mode ignores these keys. KeyPreview lets the form see them before the focused
			// control does.
			if (this.OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
			{
				return;
			}
			if (e.KeyCode == System.Windows.Forms.Keys.Escape && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this))
			{
				this.Close();
			}
			// Return acts as Choose only when the Choose button is shown.
			if (e.KeyCode == System.Windows.Forms.Keys.Return && this.ShowChooseButton && this.MyVELVETRO_Tools.DetectFocusOnFormControll(this))
			{
				this.buttonOK_Click(null, null);
			}
		}
		private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
		{
			// The sort string is kept for saving on close and for ordering exports.
			this.SORT_String = e.SortResult;
		}
		private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
		{
			// A newly created style is saved immediately instead of waiting for the form to close.
			if (e.IsStyleNew)
			{
				this.dataTreeGridView1.SaveGridStyle();
			}
		}
		private void formOptionsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.ShowFormOptions();
		}
		private void toolStripButtonFormOptions_Click(object sender, System.EventArgs e)
		{
			this.ShowFormOptions();
		}
		private void ShowFormOptions()
		{
			this.dataTreeGridView1.ShowFormOptions();
		}
		private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
		{
			// A return value of "-1" requests a full refresh. Any other value is a comma-separated
			// ID list that is resynchronized row by row.
			if (e.ReturnValue.Trim() == "-1")
			{
				if (this.dataTreeGridView1.InvokeRequired)
				{
					this.dataTreeGridView1.Invoke(new System.Windows.Forms.MethodInvoker(delegate
					{
						this.dataTreeGridView1.RefreshGrid();
					}));
                }
				return;
			}
			OA_BusinessObject.Organization ForSyncronization = new OA_BusinessObject.Organization();
			System.Data.DataTable TMPDataTable = new System.Data.DataTable();
			// The returned IDs are placed into the IN clause as given.
			ForSyncronization.ListFillData(this.ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", false, 0);
			// A true result from ShowErrorMessage ends the handler before any row is synced.
			if (this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
			{
				return;
			}
			// For example, "12,40" yields two IDs, and each is synced from TMPDataTable into the
			// grid's table.
			string[] array = e.ReturnValue.Split(new char[]
			{
				','
			});
			if (array.Length == 0)
			{
				return;
			}
			if (this.dataTreeGridView1.InvokeRequired)
			{
				this.dataTreeGridView1.Invoke(new System.Windows.Forms.MethodInvoker(delegate
				{
					// The grid's table is copied into a local variable because the sync call takes
					// it as a ref argument.
					System.Data.DataTable sourceDataTable = this.dataTreeGridView1.SourceDataTable;
					for (int i = 0; i < array.Length; i++)
					{
						this.MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref sourceDataTable, ForSyncronization.IDFieldName, array[i]);
					}
					// One repaint follows the whole batch instead of one per ID.
					this.dataTreeGridView1.Refresh();
				}));
			}
		}
		/// <summary>
		/// Clicking the main part of the split button opens its list, just as the arrow does.
		/// </summary>
		private void toolStripButtonDrillDown_ButtonClick(object sender, System.EventArgs e)
		{
			this.toolStripButtonDrillDown.ShowDropDown();
		}
		private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
		{
		}
		private void dataTreeGridView1_AfterEndDelete(object sender, System.EventArgs e)
		{
			this.MyDORVOTRO_Interface.ProgressFinish();
		}
		private void AttachtoolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.ShowAttach();
		}
		private void toolStripButtonAttach_Click(object sender, System.EventArgs e)
		{
			this.ShowAttach();
		}
		private void ShowAttach()
		{
			int num = 0;
			// With no current row, no attachment dialog opens.
			if (this.dataTreeGridView1.CurrentRowIndex == -1)
			{
				return;
			}
			// The current row's ID is read from SourceDataTable at the grid's current index.
			num = System.Convert.ToInt32(this.dataTreeGridView1.SourceDataTable.Rows[this.dataTreeGridView1.CurrentRowIndex][this.MyOrganization.IDFieldName].ToString());
			// The attachment dialog opens modally for this partner's ID, so the sync below runs
			// only after it closes.
			FormBinaryDocuments formBinaryDocuments = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, 0, 0, num, false, 0, 0, 0, 0);
			formBinaryDocuments.ShowDialog();
			// The row is re-read after the dialog closes, so the grid reflects any changes made
			// there.
			this.MyOrganization.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, this.MyOrganization.ViewName, this.MyOrganization.IDFieldName, num);
		}
		private void dataTreeGridView1_BeforeShowAttach(object sender, VELVETRO.BeforeShowAttachArgs e)
		{
			this.ShowAttach();
		}
		private void dataTreeGridView1_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
		{
			// Any failure, such as a null VAT type cell, is swallowed and leaves the cell with its
			// default formatting.
			try
			{
				System.Windows.Forms.DataGridViewRow dataGridViewRow = this.dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
				string name = this.dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name;
				string a;
				if ((a = name) != null)
				{
					if (a == "VAT type")
					{
						int intValue = this.MyDORVOTRO_Tools.GetIntValue(dataGridViewRow.Cells["VAT type"].Value.ToString());
						// The range check keeps intValue + 1 within 0..3. A value of -1 shows slot
						// 0. Any other value keeps its raw text.
						if (intValue >= -1 && intValue <= 2)
						{
							// For example, a stored 0 shows VATTypes[1] and a stored 2 shows
							// VATTypes[3].
							e.Value = this.VATTypes[intValue + 1];
						}
					}
				}
			}
			catch
			{
			}
		}
		private void copyToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.CopyMarkedRecords();
		}
		private void toolStripButtonCopy_Click(object sender, System.EventArgs e)
		{
			this.dataTreeGridView1.CopyMarkedRecords();
		}
		private void dataTreeGridView1_BeforeShowLog(object sender, VELVETRO.BeforeShowLogArgs e)
		{
			// The grid's own log view is replaced by FormRecordLog for this partner.
			e.Cancel = true;
			int num = 0;
			// With no current row, the log opens for ID 0.
			if (e.RowIndex >= 0)
			{
				num = System.Convert.ToInt32(this.dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_DebitorCreditorID"].ToString());
			}
            // The log form opens for the OA_DebitorCreditor table with the row's ID, and a restore
            // started from it calls back into EventMaintRestoreLog.
            VELVETRO.FormRecordLog formRecordLog = new VELVETRO.FormRecordLog(this.MyDORVOTRO_Interface, this.ActiveDatabase, "MelroRo", "OA_DebitorCreditor", num, true, "Organisation");
            formRecordLog.BeforeFormRestoreLog += new VELVETRO.BeforeFormRestoreLogEventHandler(this.EventMaintRestoreLog);
            formRecordLog.Owner = this.MyVELVETRO_Tools.GetParentForm(this);
            // Show rather than ShowDialog keeps the list usable while the log is open.
            formRecordLog.Show();
		}
		/// <summary>
		/// Hands the chosen log IDs to JaldaDorTools and listens through AfterRestoreLog for
		/// records it restores.
		/// </summary>
		private void EventMaintRestoreLog(object selder, VELVETRO.BeforeFormRestoreLogArgs e)
		{
			JaldaDorTools jaldaDorTools = new JaldaDorTools();
			jaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(this.GetRestoredRecord);
			jaldaDorTools.RestoreOperationFromLog(this.ActiveDatabase, this.MyDORVOTRO_Interface, e.LogIDs, "");
		}
		private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
		{
			int colIndex = this.dataTreeGridView1.GetGridViewColIndex();
			// The restored record is added as a placeholder row holding only its ID, and then
			// filled from the view. The statistics are refreshed because the row count changed.
			System.Data.DataRow dataRow = this.dataTreeGridView1.SourceDataTable.NewRow();
			dataRow[this.MyOrganization.IDFieldName] = e.IDValue;
            this.dataTreeGridView1.SourceDataTable.Rows.Add(dataRow);
			this.MyOrganization.ListSynchronizeOneRecord(this.ActiveDatabase, this.dataTreeGridView1.SourceDataTable, this.MyOrganization.ViewName, this.MyOrganization.IDFieldName, e.IDValue);
			// The row is located after the sync, and the cursor then returns to the column that
			// was current.
			int rowIndex = this.MyVELVETRO_Tools.FindInDataGridView(this.dataTreeGridView1.treeGridView1, this.MyOrganization.IDFieldName, e.IDValue.ToString(), 0, false, false);
			this.dataTreeGridView1.RefreshStatistics();
			this.dataTreeGridView1.SetCursor(colIndex, rowIndex);
			this.dataTreeGridView1.Focus();
		}
		private void FormOrganizations_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// The helpers and the grid are disposed when the form closes. The forced collection is
			// again controlled by EnableLaunchGCC.
			this.DataTable = null;
			// After these calls the helpers and the grid are unusable, so no handler may run
			// against them once the form has closed.
			this.MyVELVETRO_Tools.Dispose();
			this.MyDORVOTRO_Tools.Dispose();
			this.MyOrganization.Dispose();
			this.dataTreeGridView1.Dispose();
            if (this.ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }
		}
		/// <summary>
		/// Releases the designer's component container; the base Form releases the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer layout: builds the hidden menu, three hidden toolbars, the grid and the two
		/// buttons, and wires the grid and form events to the handlers above; Init then changes
		/// visibility, positions and sizes to suit the mode.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOrganizations));
			this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addChildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.finedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.styleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.recordLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.AttachtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.drillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.formOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripAction = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonAddNewRecord = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonAddChild = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonDeleteRecord = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
			this.toolStripTools = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonPrint = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripButtonFined = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonFilter = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripButtonSort = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripButtonStyle = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripButtonExport = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonImport = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonRecordLog = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonAttach = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonRefresh = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonDrillDown = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
			this.menuStrip1.SuspendLayout();
			this.toolStripAction.SuspendLayout();
			this.toolStripTools.SuspendLayout();
			this.toolStripMiscellaneous.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataTreeGridView1
			// 
			this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
			this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dataTreeGridView1.CurrentColumnIndex = -1;
			this.dataTreeGridView1.CurrentRowIndex = -1;
			this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
			this.dataTreeGridView1.Location = new System.Drawing.Point(3, 2);
			this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
			this.dataTreeGridView1.Name = "dataTreeGridView1";
			this.dataTreeGridView1.OUCSetChartXML = null;
			this.dataTreeGridView1.Size = new System.Drawing.Size(478, 384);
			this.dataTreeGridView1.TabIndex = 20;
			this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
			this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
			this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
			this.dataTreeGridView1.AfterEndDelete += new System.EventHandler(this.dataTreeGridView1_AfterEndDelete);
			this.dataTreeGridView1.BeforeStartExport += new VELVETRO.BeforeStartExportEventHandler(this.dataTreeGridView1_BeforeStartExport);
			this.dataTreeGridView1.ImporFormOKClick += new VELVETRO.ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick);
			this.dataTreeGridView1.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
			this.dataTreeGridView1.BeforeShowLog += new VELVETRO.BeforeShowLogEventHandler(this.dataTreeGridView1_BeforeShowLog);
			this.dataTreeGridView1.BeforeShowAttach += new VELVETRO.BeforeShowAttachEventHandler(this.dataTreeGridView1_BeforeShowAttach);
			this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
			this.dataTreeGridView1.AfterConstructFilter += new VELVETRO.AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
			this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
			this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
			this.dataTreeGridView1.AdditionalButtonReturnsValue += new VELVETRO.AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
			this.dataTreeGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataTreeGridView1_CellFormatting);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.Location = new System.Drawing.Point(398, 389);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(83, 24);
			this.buttonClose.TabIndex = 19;
			this.buttonClose.Text = "&Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.Image = global::JaldaDor.Properties.Resources.Choose;
			this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonOK.Location = new System.Drawing.Point(296, 389);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(101, 24);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "Choose";
			this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.editToolStripMenuItem,
			this.toolsToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(484, 24);
			this.menuStrip1.TabIndex = 21;
			this.menuStrip1.Text = "menuStrip1";
			this.menuStrip1.Visible = false;
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.addRecordToolStripMenuItem,
			this.addChildToolStripMenuItem,
			this.updateToolStripMenuItem,
			this.deleteToolStripMenuItem,
			this.toolStripSeparator12,
			this.copyToolStripMenuItem,
			this.pasteToolStripMenuItem});
			this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
			this.editToolStripMenuItem.Text = "Edit";
			// 
			// addRecordToolStripMenuItem
			// 
			this.addRecordToolStripMenuItem.Enabled = false;
			this.addRecordToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.New;
			this.addRecordToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.addRecordToolStripMenuItem.Name = "addRecordToolStripMenuItem";
			this.addRecordToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.addRecordToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
			this.addRecordToolStripMenuItem.Text = "Add record";
			this.addRecordToolStripMenuItem.Click += new System.EventHandler(this.addRecordToolStripMenuItem_Click);
			// 
			// addChildToolStripMenuItem
			// 
			this.addChildToolStripMenuItem.Enabled = false;
			this.addChildToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.AddChiled;
			this.addChildToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.addChildToolStripMenuItem.Name = "addChildToolStripMenuItem";
			this.addChildToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
			this.addChildToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
			this.addChildToolStripMenuItem.Text = "Add child";
			// 
			// updateToolStripMenuItem
			// 
			this.updateToolStripMenuItem.Enabled = false;
			this.updateToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Open;
			this.updateToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
			this.updateToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
			this.updateToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
			this.updateToolStripMenuItem.Text = "Update";
			this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Enabled = false;
			this.deleteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.x_transp;
			this.deleteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
			this.deleteToolStripMenuItem.Text = "Delete record";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(219, 6);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Enabled = false;
			this.copyToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Copy;
			this.copyToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
			this.copyToolStripMenuItem.Text = "Copy (Ctrl+Shift+C)";
			this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
			// 
			// pasteToolStripMenuItem
			// 
			this.pasteToolStripMenuItem.Enabled = false;
			this.pasteToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Paste;
			this.pasteToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
			this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.pasteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
			this.pasteToolStripMenuItem.Text = "Paste";
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
			this.formOptionsToolStripMenuItem});
			this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
			this.toolsToolStripMenuItem.Text = "Tools";
			// 
			// printToolStripMenuItem
			// 
			this.printToolStripMenuItem.Enabled = false;
			this.printToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Print;
			this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.printToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
			this.printToolStripMenuItem.Text = "Print";
			this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
			// 
			// finedToolStripMenuItem
			// 
			this.finedToolStripMenuItem.Enabled = false;
			this.finedToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Fined;
			this.finedToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.finedToolStripMenuItem.Name = "finedToolStripMenuItem";
			this.finedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.finedToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
			this.finedToolStripMenuItem.Text = "Find";
			this.finedToolStripMenuItem.Click += new System.EventHandler(this.finedToolStripMenuItem_Click);
			// 
			// sortToolStripMenuItem
			// 
			this.sortToolStripMenuItem.Enabled = false;
			this.sortToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.SortAsc;
			this.sortToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
			this.sortToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
			this.sortToolStripMenuItem.Text = "Sort";
			this.sortToolStripMenuItem.Click += new System.EventHandler(this.sortToolStripMenuItem_Click);
			// 
			// filterToolStripMenuItem
			// 
			this.filterToolStripMenuItem.Enabled = false;
			this.filterToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Filter;
			this.filterToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
			this.filterToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
			this.filterToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
			this.filterToolStripMenuItem.Text = "Filter";
			this.filterToolStripMenuItem.Click += new System.EventHandler(this.filterToolStripMenuItem_Click);
			// 
			// styleToolStripMenuItem
			// 
			this.styleToolStripMenuItem.Enabled = false;
			this.styleToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Style;
			this.styleToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
			this.styleToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
			this.styleToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
			this.styleToolStripMenuItem.Text = "Style";
			this.styleToolStripMenuItem.Click += new System.EventHandler(this.styleToolStripMenuItem_Click);
			// 
			// exportToolStripMenuItem
			// 
			this.exportToolStripMenuItem.Enabled = false;
			this.exportToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Export;
			this.exportToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
			this.exportToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
			this.exportToolStripMenuItem.Text = "Export";
			this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
			// 
			// importToolStripMenuItem
			// 
			this.importToolStripMenuItem.Enabled = false;
			this.importToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Import;
			this.importToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.importToolStripMenuItem.Name = "importToolStripMenuItem";
			this.importToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
			this.importToolStripMenuItem.Text = "Import";
			this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
			// 
			// recordLogToolStripMenuItem
			// 
			this.recordLogToolStripMenuItem.Enabled = false;
			this.recordLogToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Log;
			this.recordLogToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.recordLogToolStripMenuItem.Name = "recordLogToolStripMenuItem";
			this.recordLogToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
			this.recordLogToolStripMenuItem.Text = "Record log";
			this.recordLogToolStripMenuItem.Click += new System.EventHandler(this.recordLogToolStripMenuItem_Click);
			// 
			// AttachtoolStripMenuItem
			// 
			this.AttachtoolStripMenuItem.Enabled = false;
			this.AttachtoolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Attach;
			this.AttachtoolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.AttachtoolStripMenuItem.Name = "AttachtoolStripMenuItem";
			this.AttachtoolStripMenuItem.Size = new System.Drawing.Size(249, 22);
			this.AttachtoolStripMenuItem.Text = "Record related binary documents";
			this.AttachtoolStripMenuItem.Click += new System.EventHandler(this.AttachtoolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(246, 6);
			// 
			// refreshToolStripMenuItem
			// 
			this.refreshToolStripMenuItem.Enabled = false;
			this.refreshToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Refresh;
			this.refreshToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
			this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.refreshToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
			this.refreshToolStripMenuItem.Text = "Refresh";
			this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(246, 6);
			// 
			// drillDownToolStripMenuItem
			// 
			this.drillDownToolStripMenuItem.Enabled = false;
			this.drillDownToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.DrillDown;
			this.drillDownToolStripMenuItem.Name = "drillDownToolStripMenuItem";
			this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
			this.drillDownToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
			this.drillDownToolStripMenuItem.Text = "Drill down";
			// 
			// formOptionsToolStripMenuItem
			// 
			this.formOptionsToolStripMenuItem.Enabled = false;
			this.formOptionsToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.FormOptions;
			this.formOptionsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.formOptionsToolStripMenuItem.Name = "formOptionsToolStripMenuItem";
			this.formOptionsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
			this.formOptionsToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
			this.formOptionsToolStripMenuItem.Text = "Form options";
			this.formOptionsToolStripMenuItem.Click += new System.EventHandler(this.formOptionsToolStripMenuItem_Click);
			// 
			// toolStripAction
			// 
			this.toolStripAction.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButtonAddNewRecord,
			this.toolStripButtonAddChild,
			this.toolStripButtonUpdate,
			this.toolStripButtonDeleteRecord,
			this.toolStripSeparator11,
			this.toolStripButtonCopy,
			this.toolStripButtonPaste});
			this.toolStripAction.Location = new System.Drawing.Point(0, 0);
			this.toolStripAction.Name = "toolStripAction";
			this.toolStripAction.Size = new System.Drawing.Size(156, 25);
			this.toolStripAction.TabIndex = 22;
			this.toolStripAction.Text = "Action";
			this.toolStripAction.Visible = false;
			// 
			// toolStripButtonAddNewRecord
			// 
			this.toolStripButtonAddNewRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAddNewRecord.Enabled = false;
			this.toolStripButtonAddNewRecord.Image = global::JaldaDor.Properties.Resources.New;
			this.toolStripButtonAddNewRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonAddNewRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonAddNewRecord.Name = "toolStripButtonAddNewRecord";
			this.toolStripButtonAddNewRecord.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonAddNewRecord.Text = "Add record - Ins";
			this.toolStripButtonAddNewRecord.Click += new System.EventHandler(this.toolStripButtonAddNewRecord_Click);
			// 
			// toolStripButtonAddChild
			// 
			this.toolStripButtonAddChild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAddChild.Enabled = false;
			this.toolStripButtonAddChild.Image = global::JaldaDor.Properties.Resources.AddChiled;
			this.toolStripButtonAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonAddChild.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonAddChild.Name = "toolStripButtonAddChild";
			this.toolStripButtonAddChild.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonAddChild.Text = "Add child - Ctrl+Ins";
			// 
			// toolStripButtonUpdate
			// 
			this.toolStripButtonUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonUpdate.Enabled = false;
			this.toolStripButtonUpdate.Image = global::JaldaDor.Properties.Resources.Open;
			this.toolStripButtonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonUpdate.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
			this.toolStripButtonUpdate.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonUpdate.Text = "Update - F2";
			this.toolStripButtonUpdate.Click += new System.EventHandler(this.toolStripButtonUpdate_Click);
			// 
			// toolStripButtonDeleteRecord
			// 
			this.toolStripButtonDeleteRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonDeleteRecord.Enabled = false;
			this.toolStripButtonDeleteRecord.Image = global::JaldaDor.Properties.Resources.x_transp;
			this.toolStripButtonDeleteRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonDeleteRecord.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonDeleteRecord.Name = "toolStripButtonDeleteRecord";
			this.toolStripButtonDeleteRecord.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonDeleteRecord.Text = "Delete record - Del";
			this.toolStripButtonDeleteRecord.Click += new System.EventHandler(this.toolStripButtonDeleteRecord_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonCopy
			// 
			this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCopy.Enabled = false;
			this.toolStripButtonCopy.Image = global::JaldaDor.Properties.Resources.Copy;
			this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCopy.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonCopy.Name = "toolStripButtonCopy";
			this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonCopy.Text = "Copy - (Ctrl+Shift+C) Ctrl+C";
			this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);
			// 
			// toolStripButtonPaste
			// 
			this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonPaste.Enabled = false;
			this.toolStripButtonPaste.Image = global::JaldaDor.Properties.Resources.Paste;
			this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonPaste.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonPaste.Name = "toolStripButtonPaste";
			this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonPaste.Text = "Paste - Ctrl+V";
			// 
			// toolStripTools
			// 
			this.toolStripTools.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
			this.toolStripButtonDrillDown});
			this.toolStripTools.Location = new System.Drawing.Point(0, 0);
			this.toolStripTools.Name = "toolStripTools";
			this.toolStripTools.Size = new System.Drawing.Size(322, 25);
			this.toolStripTools.TabIndex = 23;
			this.toolStripTools.Text = "Tools";
			this.toolStripTools.Visible = false;
			// 
			// toolStripButtonPrint
			// 
			this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonPrint.Enabled = false;
			this.toolStripButtonPrint.Image = global::JaldaDor.Properties.Resources.Print;
			this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonPrint.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonPrint.Name = "toolStripButtonPrint";
			this.toolStripButtonPrint.Size = new System.Drawing.Size(32, 22);
			this.toolStripButtonPrint.Text = "Print - Ctrl+P";
			this.toolStripButtonPrint.ButtonClick += new System.EventHandler(this.toolStripButtonPrint_ButtonClick);
			// 
			// toolStripButtonFined
			// 
			this.toolStripButtonFined.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonFined.Enabled = false;
			this.toolStripButtonFined.Image = global::JaldaDor.Properties.Resources.Fined;
			this.toolStripButtonFined.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonFined.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonFined.Name = "toolStripButtonFined";
			this.toolStripButtonFined.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonFined.Text = "Find - Ctrl+F";
			this.toolStripButtonFined.Click += new System.EventHandler(this.toolStripButtonFined_Click);
			// 
			// toolStripButtonFilter
			// 
			this.toolStripButtonFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonFilter.Enabled = false;
			this.toolStripButtonFilter.Image = global::JaldaDor.Properties.Resources.Filter;
			this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonFilter.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonFilter.Name = "toolStripButtonFilter";
			this.toolStripButtonFilter.Size = new System.Drawing.Size(32, 22);
			this.toolStripButtonFilter.Text = "Filter - Ctrl+T";
			this.toolStripButtonFilter.ButtonClick += new System.EventHandler(this.toolStripButtonFilter_ButtonClick);
			// 
			// toolStripButtonSort
			// 
			this.toolStripButtonSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonSort.Enabled = false;
			this.toolStripButtonSort.Image = global::JaldaDor.Properties.Resources.SortAsc;
			this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonSort.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonSort.Name = "toolStripButtonSort";
			this.toolStripButtonSort.Size = new System.Drawing.Size(32, 22);
			this.toolStripButtonSort.Text = "Sort";
			this.toolStripButtonSort.ButtonClick += new System.EventHandler(this.toolStripButtonSort_ButtonClick);
			// 
			// toolStripButtonStyle
			// 
			this.toolStripButtonStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonStyle.Enabled = false;
			this.toolStripButtonStyle.Image = global::JaldaDor.Properties.Resources.Style;
			this.toolStripButtonStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonStyle.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonStyle.Name = "toolStripButtonStyle";
			this.toolStripButtonStyle.Size = new System.Drawing.Size(32, 22);
			this.toolStripButtonStyle.Text = "Style - F10";
			this.toolStripButtonStyle.ButtonClick += new System.EventHandler(this.toolStripButtonStyle_ButtonClick);
			// 
			// toolStripButtonExport
			// 
			this.toolStripButtonExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonExport.Enabled = false;
			this.toolStripButtonExport.Image = global::JaldaDor.Properties.Resources.Export;
			this.toolStripButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonExport.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonExport.Name = "toolStripButtonExport";
			this.toolStripButtonExport.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonExport.Text = "Export";
			this.toolStripButtonExport.Click += new System.EventHandler(this.toolStripButtonExport_Click);
			// 
			// toolStripButtonImport
			// 
			this.toolStripButtonImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonImport.Enabled = false;
			this.toolStripButtonImport.Image = global::JaldaDor.Properties.Resources.Import;
			this.toolStripButtonImport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonImport.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonImport.Name = "toolStripButtonImport";
			this.toolStripButtonImport.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonImport.Text = "Import";
			this.toolStripButtonImport.Click += new System.EventHandler(this.toolStripButtonImport_Click);
			// 
			// toolStripButtonRecordLog
			// 
			this.toolStripButtonRecordLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRecordLog.Enabled = false;
			this.toolStripButtonRecordLog.Image = global::JaldaDor.Properties.Resources.Log;
			this.toolStripButtonRecordLog.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonRecordLog.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonRecordLog.Name = "toolStripButtonRecordLog";
			this.toolStripButtonRecordLog.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonRecordLog.Text = "Record log";
			this.toolStripButtonRecordLog.Click += new System.EventHandler(this.toolStripButtonRecordLog_Click);
			// 
			// toolStripButtonAttach
			// 
			this.toolStripButtonAttach.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAttach.Enabled = false;
			this.toolStripButtonAttach.Image = global::JaldaDor.Properties.Resources.Attach;
			this.toolStripButtonAttach.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonAttach.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonAttach.Name = "toolStripButtonAttach";
			this.toolStripButtonAttach.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonAttach.Text = "Record related binary documents";
			this.toolStripButtonAttach.Click += new System.EventHandler(this.toolStripButtonAttach_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonRefresh
			// 
			this.toolStripButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRefresh.Enabled = false;
			this.toolStripButtonRefresh.Image = global::JaldaDor.Properties.Resources.Refresh;
			this.toolStripButtonRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonRefresh.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonRefresh.Name = "toolStripButtonRefresh";
			this.toolStripButtonRefresh.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonRefresh.Text = "Refresh - F5";
			this.toolStripButtonRefresh.Click += new System.EventHandler(this.toolStripButtonRefresh_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonDrillDown
			// 
			this.toolStripButtonDrillDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonDrillDown.Enabled = false;
			this.toolStripButtonDrillDown.Image = global::JaldaDor.Properties.Resources.DrillDown;
			this.toolStripButtonDrillDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonDrillDown.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonDrillDown.Name = "toolStripButtonDrillDown";
			this.toolStripButtonDrillDown.Size = new System.Drawing.Size(32, 22);
			this.toolStripButtonDrillDown.Text = "Drill down";
			this.toolStripButtonDrillDown.ButtonClick += new System.EventHandler(this.toolStripButtonDrillDown_ButtonClick);
			// 
			// toolStripButtonFormOptions
			// 
			this.toolStripButtonFormOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonFormOptions.Enabled = false;
			this.toolStripButtonFormOptions.Image = global::JaldaDor.Properties.Resources.FormOptions;
			this.toolStripButtonFormOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonFormOptions.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripButtonFormOptions.Name = "toolStripButtonFormOptions";
			this.toolStripButtonFormOptions.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonFormOptions.Text = "Form options - F12";
			this.toolStripButtonFormOptions.Click += new System.EventHandler(this.toolStripButtonFormOptions_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.MergeAction = System.Windows.Forms.MergeAction.Replace;
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripMiscellaneous
			// 
			this.toolStripMiscellaneous.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.toolStripMiscellaneous.AutoSize = false;
			this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButtonFormOptions,
			this.toolStripSeparator9});
			this.toolStripMiscellaneous.Location = new System.Drawing.Point(415, 2);
			this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
			this.toolStripMiscellaneous.Size = new System.Drawing.Size(66, 25);
			this.toolStripMiscellaneous.TabIndex = 24;
			this.toolStripMiscellaneous.Text = "Miscellaneous";
			this.toolStripMiscellaneous.Visible = false;
			// 
			// FormOrganizations
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(484, 414);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.toolStripAction);
			this.Controls.Add(this.toolStripMiscellaneous);
			this.Controls.Add(this.toolStripTools);
			this.Controls.Add(this.dataTreeGridView1);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonOK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(500, 452);
			this.Name = "FormOrganizations";
			this.Text = "Organizations";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormOrganizations_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormOrganizations_FormClosed);
			this.Load += new System.EventHandler(this.FormOrganizations_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormOrganizations_KeyDown);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStripAction.ResumeLayout(false);
			this.toolStripAction.PerformLayout();
			this.toolStripTools.ResumeLayout(false);
			this.toolStripTools.PerformLayout();
			this.toolStripMiscellaneous.ResumeLayout(false);
			this.toolStripMiscellaneous.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
