/*
 * Lists manufacturing planning orders in a DataTreeGridView and works in two modes: an MDI child
 * that only displays them, or a chooser that hands back the IDs the user selected. Both
 * constructors store the database, the connection and the interface, run InitializeComponent, then
 * run Init. Init reads the filter and sort, loads DataTable through the ManufacturingPlanningOrder
 * object and binds the grid. Grid events route insert and update to
 * FormManufacturingPlanningOrderUpdate, delete to the business object, and filter, sort and
 * refresh back to RefreshGrid. Import and paste share one row pipeline. Closing saves settings and
 * raises GetPlanningOrderID, and FormClosed then disposes the helpers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Printing;
using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;


namespace JaldaDor
{
	/// <summary>
	/// Summary description for FormPlanningOrder.
	/// </summary>
	public class FormManufacturingPlanningOrder :Form, TranslateMDI
	{
		/// <summary>
		/// Passed as the last argument of SetDataSourse in Init. No other member of the form reads
		/// it.
		/// </summary>
		private string TaskMenuGUID = "B7B41190-43E6-47B2-9FAF-ECBCEABB987E";
        /// <summary>
        /// Comma-separated import column names. fillPropertiesFromImportRow reads "Date", "Document
        /// number", "Comment" and "Orderer code" by exactly these names, so renaming one here means
        /// renaming it there too.
        /// </summary>
        private string ColumnNamesForImport = "OA_ManufacturingPlanningOrderID,Date,Document number,Comment,Orderer code";

        /// <summary>
        /// The filter as the grid builds it. This is the form that is saved under "CurrentFilter"
        /// and handed back to the grid, while Filter holds the WHERE clause produced from it by
        /// GetWHERE_From_FilterXML.
        /// </summary>
        private string FilterXML   = "";
        /// <summary>
        /// Sort text passed to ListFillData in Init and to ListRefresh in RefreshGrid. It comes
        /// from the constructor, a saved setting or AfterConstructSort, and is saved on close.
        /// </summary>
        private string SORT_String = "";
        /// <summary>
        /// WHERE clause used for loading. In selection mode the second constructor briefly stores
        /// filter XML here, and Init then converts it in place.
        /// </summary>
        private string Filter      = "";

        /// <summary>
        /// These three helpers are created with the form and disposed in
        /// FormManufacturingPlanningOrder_FormClosed, so nothing may use them after the form has
        /// closed.
        /// </summary>
        private VELVETRO_Tools           MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools       MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Loads the list, and supplies ViewName and IDFieldName, which the whole form uses to find
        /// rows and build IN clauses.
        /// </summary>
        private ManufacturingPlanningOrder  MyPlanningOrder = new ManufacturingPlanningOrder();
        /// <summary>
        /// Holds the loaded list. RefreshGrid replaces it, and the grid handlers pass the new table
        /// back through e.pDatatable. It is cleared in FormClosed.
        /// </summary>
        private DataTable DataTable = new DataTable();

        /// <summary>
        /// Comma-separated order IDs: input for preselection on load, output after Choose.
        /// </summary>
        public string SelectedIDs = "";

        /// <summary>
        /// GetPlanningOrderID Event
        /// </summary>
        /// <summary>
        ///  Event delegate
        /// </summary>
        private GetPlanningOrderIDEventHandler fn;
        /// <summary>
        /// Handlers are kept in fn through Delegate.Combine and Delegate.Remove.
        /// OnGetPlanningOrderID invokes them only when at least one is attached.
        /// </summary>
        public event JaldaDor.GetPlanningOrderIDEventHandler GetPlanningOrderID {add{fn = (GetPlanningOrderIDEventHandler)System.Delegate.Combine(fn, value);} remove{fn = (GetPlanningOrderIDEventHandler)System.Delegate.Remove(fn, value);}}
        /// <summary>
        /// Calls Event
        /// </summary>
        protected virtual void OnGetPlanningOrderID(GetPlanningOrderIDEventArgs e)
        {
            // fn is null when no handler is attached, so the event is then skipped.
            if(fn != null) fn(this, e);
        }


		/// <summary>
		/// Forms part of every settings key, so each database keeps its own filter and sort for
		/// this form.
		/// </summary>
		private string DBName;
		/// <summary>
		/// Besides the connections, it carries the shared error list. Most methods here add to it,
		/// count it, show it or clear it.
		/// </summary>
		private DataBase ActiveDatabase;
		/// <summary>
		/// Set by TranslateMDIForm. BeforeStartDelete reads LocRM.BaseName, so it relies on Init
		/// having reached TranslateMDIForm.
		/// </summary>
		private System.Resources.ResourceManager LocRM;
		/// <summary>
		/// Chooses which of the two connection fields the constructors fill. The other one stays
		/// null.
		/// </summary>
		private bool isDBCompactEdition;
		private DORVOTRO_Interface MyDORVOTRO_Interface;
		private SqlConnection DBConnection;
		private SqlCeConnection DBCeConnection;
		/// <summary>
		/// Only the second constructor sets it. With the first constructor it stays false, so
		/// choose buttons are hidden and Enter does not choose.
		/// </summary>
		private bool ShowChooseButton;
		/// <summary>
		/// MDIChildForm means display mode. Every other value gets the selection layout, the choose
		/// buttons and the "/Selection" sort key.
		/// </summary>
		private OAFormShowModeENUM OAFormShowMode;
		/// <summary>
		/// ID of the last selected row after Choose.
		/// </summary>
		public int SelectedID; // Choose form
		/// <summary>
		/// Set only by Choose, and passed to GetPlanningOrderID subscribers on close.
		/// </summary>
		private bool OKClicked;
		/// <summary>
		/// Designer container. Dispose disposes it only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// The menu strip is hidden by the designer, but its items keep their click handlers and
        /// shortcut keys. toolsToolStripMenuItem is passed to the grid in SetDataSourse.
        /// </summary>
        System.Windows.Forms.MenuStrip menuStrip1;
        System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem addRecordToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem addChildToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem finedToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem sortToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem styleToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem recordLogToolStripMenuItem;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        System.Windows.Forms.ToolStripMenuItem drillDownToolStripMenuItem;
        System.Windows.Forms.ToolStripMenuItem formOptionsToolStripMenuItem;
        /// <summary>
        /// The three tool strips are hidden by the designer and are made visible only by Init in
        /// selection mode. toolStripTools and toolStripMiscellaneous are also handed to the grid.
        /// </summary>
        System.Windows.Forms.ToolStrip toolStripAction;
        System.Windows.Forms.ToolStripButton toolStripButtonAddNewRecord;
        System.Windows.Forms.ToolStripButton toolStripButtonAddChild;
        System.Windows.Forms.ToolStripButton toolStripButtonUpdate;
        System.Windows.Forms.ToolStripButton toolStripButtonDeleteRecord;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        System.Windows.Forms.ToolStrip toolStripTools;
        System.Windows.Forms.ToolStripSplitButton toolStripButtonPrint;
        System.Windows.Forms.ToolStripButton toolStripButtonFined;
        System.Windows.Forms.ToolStripSplitButton toolStripButtonFilter;
        System.Windows.Forms.ToolStripSplitButton toolStripButtonSort;
        System.Windows.Forms.ToolStripSplitButton toolStripButtonStyle;
        System.Windows.Forms.ToolStripButton toolStripButtonExport;
        System.Windows.Forms.ToolStripButton toolStripButtonImport;
        System.Windows.Forms.ToolStripButton toolStripButtonRecordLog;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        System.Windows.Forms.ToolStripButton toolStripButtonRefresh;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        System.Windows.Forms.ToolStripSplitButton toolStripButtonDrillDown;
        System.Windows.Forms.ToolStrip toolStripMiscellaneous;
        System.Windows.Forms.ToolStripButton toolStripButtonFormOptions;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		/// <summary>
		/// Every data operation goes through this control. Its event handlers are attached in
		/// InitializeComponent.
		/// </summary>
		private VELVETRO.DataTreeGridView dataTreeGridView1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonOK;
        private ToolStripMenuItem AttachtoolStripMenuItem;
        private ToolStripButton toolStripButtonAttach;

		/// <summary>
		/// 
		/// </summary>
        /// <param name="pOAFormShowMode"></param>
		/// <param name="pActiveDatabase"></param>
		/// <param name="pDORVOTRO_Interface"></param>
        public FormManufacturingPlanningOrder(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface)
		{
            // This constructor leaves SelectedIDs, Filter and SORT_String empty and
            // ShowChooseButton false. A call with exactly three arguments binds here rather than
            // to the overload whose extra parameters are optional.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;

			// Set before Init, because the catch below logs through ActiveDatabase.
			ActiveDatabase = pActiveDatabase;
			DBName = pActiveDatabase.DatabaseName;

			// Only one of DBCeConnection and DBConnection is filled, depending on the database
			// edition.
			if(isDBCompactEdition)
				DBCeConnection = pActiveDatabase.DBCeConnection;
			else
                DBConnection = pActiveDatabase.DBConnection;

			// Used for settings, translation, progress and error display throughout the form.
			MyDORVOTRO_Interface = pDORVOTRO_Interface; 
			// InitializeComponent must run before Init, which positions and configures the
			// designer's controls.
			InitializeComponent();

            // Failures in Init are logged on ActiveDatabase instead of thrown, so the form still
            // opens. FormPlanningOrder_Load shows them when the error count is above zero.
            try 
            {
                Init();
            }
            catch (Exception ex)
            {
                // Error code -1, with the full exception text, including the stack trace, as the
                // message.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
		}
		

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pOAFormShowMode"></param>
        /// <param name="pActiveDatabase"></param>
        /// <param name="pDORVOTRO_Interface"></param>
        /// <param name="pSelectedIDs"></param>
        /// <param name="pFilter_String"></param>
        /// <param name="pSORT_String"></param>
        /// <param name="pShowChooseButton"></param>
		public FormManufacturingPlanningOrder(OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
		{
            // Fuller constructor for selection use: preselected IDs, a filter given as filter XML,
            // a sort, and whether the choose buttons are shown.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;

			ActiveDatabase = pActiveDatabase;
            // Read in FormPlanningOrder_Load to preselect rows, and overwritten by Choose.
            SelectedIDs = pSelectedIDs;
            // Filter XML at this point. Init turns it into a WHERE clause in selection mode.
            Filter = pFilter_String;
            SORT_String = pSORT_String;

			DBName = pActiveDatabase.DatabaseName;
			// Also decides in FormPlanningOrder_KeyDown whether Enter acts as Choose.
			ShowChooseButton = pShowChooseButton;

			if(isDBCompactEdition)
				DBCeConnection = pActiveDatabase.DBCeConnection;
			else
                DBConnection = pActiveDatabase.DBConnection;

			// Must be set before Init, which passes it to nearly every helper call.
			MyDORVOTRO_Interface = pDORVOTRO_Interface; 

			InitializeComponent();

			// Owner is read before the caller can assign one to the new form, so at this point it
			// is null and ShowInTaskbar is set to true.
			if(Owner == null)
				ShowInTaskbar = true;
			else
				ShowInTaskbar = false;

            try
            {
                // Same error handling as the first constructor: failures are logged and the form
                // still opens.
                Init();
            }
            catch (Exception ex)
            {
                // Logged with the form name as both source fields, like the first constructor.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
		}


		/// <summary>
		/// Lays out the controls for the mode, enables grid features, reads filter and sort, loads
		/// data, binds the grid and translates the form. It must run after InitializeComponent.
		/// </summary>
		private void Init()
		{
		// Display mode hides the choose buttons and lets the grid fill the form. Selection mode
		// shows the tool strips and leaves room for the buttons.
		if(OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
		{
			// Reset to the default cursor at the end of Init. In selection mode only
			// Application.UseWaitCursor is cleared instead.
			Cursor.Current = Cursors.WaitCursor;

			// Drops the designer minimum of 500 x 452, so the MDI child can be made smaller.
			this.MinimumSize = new System.Drawing.Size(0,0);
			buttonOK.Visible = false;
			buttonClose.Visible = false;
			dataTreeGridView1.Dock = DockStyle.Fill;
		}
		else
		{
			// A selection window cannot be minimized.
			MinimizeBox = false;

            // Shown here because the designer hides them, and Init does not show them in display
            // mode.
            toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;

            //Tweaking STRIPS...
            toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
            // Tool strips sit side by side: Tools starts where Action ends, Miscellaneous where
            // Tools ends. The grid starts under the Action strip, at Y 1 + 25 = 26 with designer
            // sizes.
            toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
            toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
            toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);
            //Exacting grid dimensions in relation to TOOL strips
            dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);

			// Both heights are taken from the designer positions, so moving buttonOK or
			// toolStripAction in the designer changes the grid height.
			if(!ShowChooseButton)
			{
				buttonOK.Visible = false;
				buttonClose.Visible = false;
				// Without the choose buttons the grid also takes their row. With the designer
				// sizes (buttonOK at Y 389, height 24; toolStripAction at Y 1, height 25) the grid
				// is 389 - 1 - 25 - 2 = 361 high with buttons, and 361 + 24 = 385 without.
				dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y  - toolStripAction.Height + buttonOK.Height - 2;
            }
			else
				dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y  - toolStripAction.Height - 2;
		}


        // These flags are set before SetDataSourse binds the grid.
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
        dataTreeGridView1.EnableCopy = true;
        dataTreeGridView1.EnablePaste = true;
        // Reloads the grid after a sort. The AfterConstructSort handler only stores the sort
        // string.
        dataTreeGridView1.ForceRefrerGridAfterSort = true;

        if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
        {
            // The MDI branch at the top of Init already cleared MinimumSize; this repeats it.
            this.MinimumSize = new System.Drawing.Size(0, 0);
            // Settings keys are per form and database: "Name/" + DBName in display mode,
            // "Name/Selection" + DBName in selection mode. The two modes therefore keep separate
            // sorts.
            FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            
            // Display mode always uses the saved sort. Any sort passed to the second constructor
            // is replaced.
            SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/" + DBName, "", MyDORVOTRO_Interface, true);
        }
        else
        {
            // In selection mode the constructor's filter is filter XML and is turned into a WHERE
            // clause here. The saved sort is used only when the caller passed none.
            FilterXML = Filter;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            if (SORT_String == "") SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name + "/Selection" + DBName, "", MyDORVOTRO_Interface, true);
        }

        // On a failed load the errors are shown, but the grid is still bound to whatever DataTable
        // holds.
        if (!MyPlanningOrder.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, 0))
        {
            // ListFillData reports failure through its return value, and the details are in the
            // ActiveDatabase error list.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        // The grid needs these names for import. The namespace also drives column back-translation
        // in ListImportData.
        dataTreeGridView1.ColumnNamesForImport = ColumnNamesForImport;
        // The namespace selects the translation resources the grid uses.
        dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
        // The grid receives the current filter XML and sort, so it starts in the same state as the
        // loaded data.
        dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyPlanningOrder.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
        // Sets LocRM, which delete error messages need later.
        TranslateMDIForm();

        if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
        {
            // Pairs with the wait cursor set at the top of Init in display mode.
            Cursor.Current = Cursors.Default;
        }
        else
        {
            // Selection mode never set Cursor.Current, so it clears the application-wide wait
            // cursor instead.
            Application.UseWaitCursor = false;
        }

        // Reports errors collected on ActiveDatabase during loading.
        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
		}


        /// <summary>
        /// Reloads with the current Filter and SORT_String. Callers must update those fields first,
        /// as AfterConstructFilter does.
        /// </summary>
        private void RefreshGrid()
        {
            // Dropping the old table before the optional collection lets it be reclaimed before
            // ListRefresh builds the new one. Callers hand the new table to the grid through
            // e.pDatatable.
            DataTable = null;
            // Compared as a string, so only the exact value "1" forces a collection.
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();

            MyPlanningOrder.ListRefresh(ref DataTable, Filter, SORT_String);
            // Shows any errors ListRefresh left on ActiveDatabase.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }
        

		/// <summary>
		/// Translates the form's texts and keeps the returned resource manager in LocRM. Init calls
		/// it after the grid is bound.
		/// </summary>
		public void TranslateMDIForm()
		{
            // Passes null and false as the last two arguments, the same values used on every call
            // in this file.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName,
                this,
                MyDORVOTRO_Interface,
                null,
                false
                );
		}


        #region Form events
		/// <summary>
		/// Runs after the constructor. Errors Init logged without throwing are shown here.
		/// </summary>
		private void FormPlanningOrder_Load(object sender, System.EventArgs e)
		{
            // Restores saved form options such as size and position. FormClosing saves them with
            // SaveFormOptionsInToUI.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            // Checked before the call, so the error dialog opens only when something was logged.
            if (ActiveDatabase.ErrorsCount() > 0) MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);

			// Focuses the inner tree grid, so keyboard navigation works at once.
			dataTreeGridView1.treeGridView1.Select();
            // Rows whose ID is in SelectedIDs are preselected, so the form opens with the IDs the
            // caller passed marked.
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(   SelectedIDs), dataTreeGridView1, MyPlanningOrder.IDFieldName);
		}


		/// <summary>
		/// Saves filter and sort, grid style and form options, then notifies subscribers. It runs
		/// before FormClosed disposes the helpers these calls use.
		/// </summary>
		private void FormPlanningOrder_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Keys match the ones Init reads, so the next opening in the same mode and database
			// restores the same state.
			if(OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
			{
				// Only display mode persists its filter; in selection mode the filter comes from
				// the caller on each opening.
				MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
				// Display mode stores its sort under the same key it loads from in Init.
				MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            else
            {
				// Selection mode saves only its sort, under the "/Selection" key that Init reads
				// when no sort is passed.
				MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name + "/Selection"+DBName, SORT_String, MyDORVOTRO_Interface);
            }

            // Saves the grid's current style.
            dataTreeGridView1.SaveGridStyle();
			// Saves the form options that Load restores.
			MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

			// Raised on every close. When Choose was not used, OKClicked is false and SelectedIDs
			// still holds what the constructor received, so subscribers must check the flag before
			// using the IDs.
			OnGetPlanningOrderID(new GetPlanningOrderIDEventArgs(SelectedIDs, OKClicked));
        }


        #endregion Form events


        //Apply FILTER
		private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
		{
            // Wait cursor while the reload runs. It is reset at the end of the handler.
            Cursor.Current = Cursors.WaitCursor;

            // The grid sends the filter as XML. It is kept for saving at close and converted to a
            // WHERE clause for the reload.
            FilterXML = e.FilterXML;
            // Converted before RefreshGrid, which reads Filter.
            Filter    = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            // Reloads DataTable with the new filter and the current sort.
            RefreshGrid();

            // The grid binds to the table passed back in e.pDatatable.
            e.pDatatable = DataTable;

            // Restores the cursor after the table has been handed back.
            Cursor.Current = Cursors.Default;
		}


        #region Start Events

        /// <summary>
        /// Raised when the grid starts an insert, including one from the menu or toolbar.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            // The grid's own insert is cancelled; the record is created in
            // FormManufacturingPlanningOrderUpdate instead.
            e.Cancel = true;
            // Action 0 opens the update form for a new record.
            CallFormUpdate(0, e.AddChild);
        }


        /// <summary>
        /// The grid asks for fresh data before redrawing, and this handler supplies it through
        /// e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Uses the stored Filter and SORT_String, so a refresh keeps the current filter and
            // sort.
            RefreshGrid();
            // Without this the grid would keep showing the old table.
            e.pDatatable = DataTable;
            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Each call deletes one record from the database, by the ID in the grid's source row at
        /// e.RowIndex.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            // Called once per marked row, and only the first call starts the progress. The
            // progress is finished here on failure, or in dataTreeGridView1_AfterEndDelete.
            if (e.IsProgressStart) MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");

            // The row's ID must be an integer string; Int32.Parse throws otherwise.
            if (!MyPlanningOrder.Delete(Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyPlanningOrder.IDFieldName].ToString()), ActiveDatabase, true))
            {
                // Closes the progress early, because cancelling stops the delete run.
                MyDORVOTRO_Interface.ProgressFinish();
                // Cancelling tells the grid to stop; rows already deleted stay deleted.
                e.Cancel = true;
                // Uses LocRM.BaseName rather than the assembly name that other error calls pass.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            // Advances the progress after the row, whether or not the delete succeeded.
            MyDORVOTRO_Interface.Progress(-1);
        }


		/// <summary>
		/// Raised for F2, the Update menu item and the Update button.
		/// </summary>
		private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
		{
            // As with insert, editing is routed to the update form instead of the grid.
            e.Cancel = true;
			// Action 1 edits the record in the current row.
			CallFormUpdate(1, false);
		}

        #endregion Start events


        #region CHOOSE OK Cancel
        /// <summary>
        /// Builds SelectedIDs and SelectedID from the selected rows, then closes with OK. With no
        /// selection the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Cleared first, so IDs passed to the constructor do not carry into the result.
            SelectedIDs = "";
            // The result may be null or empty; both cases are handled below.
            int[] RowsCount = dataTreeGridView1.GetSelectedRowIndexes();
            if (RowsCount != null && RowsCount.Length > 0)
            {
                for (int i = 0; i < RowsCount.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs += ",";
                    // IDs are joined in selection order, e.g. rows with IDs 5 and 9 give "5,9".
                    // SelectedID ends up holding the last one.
                    SelectedIDs += dataTreeGridView1.SourceDataTable.Rows[RowsCount[i]][MyPlanningOrder.IDFieldName];
                    // Overwritten on each pass, so after the loop it holds the ID of the last
                    // selected row.
                    SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[RowsCount[i]][MyPlanningOrder.IDFieldName].ToString());
                }
            }

            // An empty selection keeps the form open and only raises the grid's alarm.
            if (RowsCount == null || RowsCount.Length == 0) dataTreeGridView1.AlarmIsReaqired();
            else
            {
                // Set before Close, so the FormClosing event passes true to subscribers.
                OKClicked = true;
                // Gives ShowDialog callers an OK result.
                DialogResult = DialogResult.OK;
                // Triggers FormClosing, which saves settings and raises GetPlanningOrderID.
                Close();
            }
        }


        /// <summary>
        /// Closes without setting OKClicked, so subscribers receive false.
        /// </summary>
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // FormClosing still runs and saves settings.
            Close();
        }
        #endregion CHOOSE OK Cancel


        #region Private methods
        /// <summary>
        /// Opens FormManufacturingPlanningOrderUpdate modally and, on OK, brings the grid row in
        /// line with the saved record.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild)
		{
            // Action 0 opens the update form with ID 0 and appends a grid row on OK. Action 1
            // edits the current row's record. Action 2 returns at once.
            if (pUpdateAction == 2) return;

            // The column index is kept so the cursor returns to the same column after the dialog.
            int ColNum = dataTreeGridView1.GetGridViewColIndex();
            // This value is overwritten after the dialog by a lookup by ID.
            int RowNum = dataTreeGridView1.GetGridViewRowIndex();

            int ID = 0;
            // Takes the ID from the grid's current row. Int32.Parse throws if the value is not an
            // integer string.
            if (pUpdateAction > 0) ID = Int32.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyPlanningOrder.IDFieldName].ToString());

            // The update form receives the action and the ID, which is 0 for a new record.
            FormManufacturingPlanningOrderUpdate FormUpdate = new FormManufacturingPlanningOrderUpdate(pUpdateAction, ID, ActiveDatabase, MyDORVOTRO_Interface);
            // Makes this form the owner of the dialog.
            FormUpdate.Owner = this;

            // Nothing in the grid changes unless the dialog returns OK.
            if (FormUpdate.ShowDialog() == DialogResult.OK) 
            {
                // For an insert, the update form reports the ID of the newly saved record.
                ID = FormUpdate.ID;

                if (pUpdateAction == 0)
                {
                    // A new record first gets a row holding only its ID, so
                    // ListSynchronizeOneRecord finds a row with that ID to synchronize.
                    DataRow row = dataTreeGridView1.SourceDataTable.NewRow();
                    row[MyPlanningOrder.IDFieldName] = FormUpdate.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(row);
                }
                // Reloads the record from ViewName into the source row that has this ID.
                MyPlanningOrder.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyPlanningOrder.ViewName, MyPlanningOrder.IDFieldName, ID);

                // The row is looked up again by ID because its position can differ from the RowNum
                // read before the dialog; the column is kept.
                RowNum = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyPlanningOrder.IDFieldName, ID.ToString(), 0, false, false);
                // Puts the cursor on the same column, in the row where the record now is.
                dataTreeGridView1.SetCursor(ColNum, RowNum);
                dataTreeGridView1.Focus();
            }
		}

        /// <summary>
        /// These menu and toolbar handlers only call into the grid, which raises the events this
        /// form handles.
        /// </summary>
        private void addRecordToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }


        private void updateToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Starts editing through the grid, which leads to dataTreeGridView1_BeforeUpdate.
            dataTreeGridView1.StartEditing();
        }


        private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Acts on every marked row, not just the current one.
            dataTreeGridView1.DeleteMarkedRecords();
        }

        
        private void printToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Opens the grid's print preview.
            dataTreeGridView1.ShowPrintPreview();
        }


        private void finedToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Opens the grid's find form.
            dataTreeGridView1.ShowFormFind();
        }


        private void sortToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // A confirmed sort comes back through dataTreeGridView1_AfterConstructSort.
            dataTreeGridView1.ShowFormSort();
        }


        private void filterToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // A confirmed filter comes back through dataTreeGridView1_AfterConstructFilter.
            dataTreeGridView1.ShowFormFilter();
        }


        private void styleToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // A style change comes back through dataTreeGridView1_AfterSetStyle.
            dataTreeGridView1.ShowFormStyle();
        }


        private void exportToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Same call as exportToolStripMenuItem_Click.
            dataTreeGridView1.ShowFormExport("");
        }


        private void refreshToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Calls the grid's own refresh, which is not this form's RefreshGrid. New data still
            // arrives through dataTreeGridView1_BeforeRefreshGrid.
            dataTreeGridView1.RefreshGrid();
        }


        /// <summary>
        /// Toolbar twin of addRecordToolStripMenuItem_Click.
        /// </summary>
        private void toolStripButtonAddNewRecord_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.InsertNewRecord();
        }


        /// <summary>
        /// Toolbar twin of updateToolStripMenuItem_Click.
        /// </summary>
        private void toolStripButtonUpdate_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.StartEditing();
        }


        /// <summary>
        /// Toolbar twin of deleteToolStripMenuItem_Click.
        /// </summary>
        private void toolStripButtonDeleteRecord_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.DeleteMarkedRecords();
        }


        /// <summary>
        /// Only the main part of the split button is handled; its drop-down has no handler here.
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }


        /// <summary>
        /// Toolbar twin of finedToolStripMenuItem_Click.
        /// </summary>
        private void toolStripButtonFined_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();
        }


        /// <summary>
        /// Toolbar twin of sortToolStripMenuItem_Click.
        /// </summary>
        private void toolStripButtonSort_ButtonClick(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }


        /// <summary>
        /// Toolbar twin of filterToolStripMenuItem_Click.
        /// </summary>
        private void toolStripButtonFilter_ButtonClick(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }


        /// <summary>
        /// Toolbar twin of styleToolStripMenuItem_Click.
        /// </summary>
        private void toolStripButtonStyle_ButtonClick(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }


        /// <summary>
        /// Toolbar twin of exportToolStripMenuItem_Click.
        /// </summary>
        private void toolStripButtonExport_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }


        /// <summary>
        /// Toolbar twin of refreshToolStripMenuItem_Click.
        /// </summary>
        private void toolStripButtonRefresh_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        /// <summary>
        /// Opens the grid's record log.
        /// </summary>
        private void recordLogToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// Toolbar twin of recordLogToolStripMenuItem_Click.
        /// </summary>
        private void toolStripButtonRecordLog_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        /// <summary>
        /// Confirming the import form raises ImporFormOKClick, which does the actual import.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Menu twin of toolStripButtonImport_Click, with the same arguments.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Reads the chosen file into a table, saves its rows through ListImportData, then loads
        /// the saved records, puts them into the grid and shows the result form.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            System.Data.DataTable ImportedDataTable = new System.Data.DataTable();
            ImportData MyImportData = new ImportData();
            // A separate object from MyPlanningOrder, so the import does not change the object
            // that loads the list.
            ManufacturingPlanningOrder MyImportedPlanningOrder = new ManufacturingPlanningOrder();
            // Both flags start true, so a skipped import step does not look like a failure.
            bool FileExists = true;
            bool ListImportDataReturns = true;

            // Reads the file the user picked in the grid's import form, in the chosen format, into
            // ImportedDataTable.
            FileExists = MyImportData.ImportDataTable(MyDORVOTRO_Interface, ref ImportedDataTable, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, "", true);
            // Rows are saved only when the file was read. e.InsertImportedRecords chooses insert
            // or update mode.
            if (FileExists) ListImportDataReturns = ListImportData(ActiveDatabase, ImportedDataTable, e.InsertImportedRecords, MyImportedPlanningOrder);

            // Reset before any message box is shown.
            Cursor.Current = Cursors.Default; 
            
            if (!FileExists)
            {
                // A read failure shows MyImportData.ErrorDescription rather than the
                // ActiveDatabase error list.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,
                    -1,
                    "Import error!",
                    MyImportData.ErrorDescription,
                    MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                // Stops here; nothing is saved and the grid is left as it was.
                return;
            }
            
            // A failed column check shows its errors and stops here.
            if (!ListImportDataReturns)
            {
                // Shows the column check errors that ListImportData logged.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // Loads fresh copies of the imported records, using an IN list built by ConcatenateIDs
            // over the result table.
            DataTable TMPDataTable = MyImportedPlanningOrder.GetDataTable(ActiveDatabase, 0, MyImportedPlanningOrder.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedDataTable, MyImportedPlanningOrder.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            // The result form is shown only when synchronizing the grid with these records returns
            // true.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TMPDataTable, ref dataTreeGridView1, MyImportedPlanningOrder.IDFieldName))
            {
                // The result form receives the result table, which holds the OA_Import status
                // columns ListImportData added.
                VELVETRO.FormFormImportResult FormImportResult = new VELVETRO.FormFormImportResult(ImportedDataTable,
                        MyDORVOTRO_Interface,
                        dataTreeGridView1,
                        MyPlanningOrder.IDFieldName,
                        e.InsertImportedRecords,
                        ColumnNamesForImport,
                        "");
                // Owned by the parent form rather than this one, and shown non-modally.
                FormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                FormImportResult.Show();

                try
                {
                    // With no imported rows Rows[0] throws, and the empty catch leaves the cursor
                    // where it was.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyImportedPlanningOrder.IDFieldName, TMPDataTable.Rows[0][MyImportedPlanningOrder.IDFieldName].ToString(), -1, true, false);
                }
                catch { }
            }
        }


        /// <summary>
        /// Checks the columns, then saves each row and records its outcome in added result columns.
        /// Rows are processed in file order, each under a shared progress display.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataTable ImportedDataTable, bool InsertImportedRecords, ManufacturingPlanningOrder ImportObject)
        {
            // Column captions are mapped back to the names in ColumnNamesForImport before the
            // column check. The check and fillPropertiesFromImportRow look columns up by those
            // untranslated names.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport,
                   MyDORVOTRO_Interface, this.GetType().Namespace, ImportedDataTable);

            // A missing ID column stops the import before any row is touched.
            if (!CheckImportDataTableColumns(ImportedDataTable, InsertImportedRecords, ImportObject)) return false;

            // An empty table returns true without adding result columns or starting a progress.
            int ImportedDataSetCount = ImportedDataTable.Rows.Count;
            if (ImportedDataSetCount == 0)
                return true;

            // The progress total is the row count, so a file of 50 rows counts from 0 to 49.
            MyDORVOTRO_Interface.ProgressStart(ImportedDataTable.Rows.Count, "Import: " + this.Text);

            bool Success = true;
            // Reported before the increment, so the first row shows as 0.
            int LoopCounter = 0;
            // Result columns for the import result form. Every row starts as failed and is marked
            // true only after Update succeeds. The saved ID is written back, so inserted rows
            // carry their new ID.
            ImportedDataTable.Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            ImportedDataTable.Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataTable.Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));
            // Index of the error entry that the current failure added last.
            int ErrorAddedRowNumber;
            foreach (DataRow row in ImportedDataTable.Rows)
            {
                // Marked false before any step runs, so a row that fails at any step stays false.
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(LoopCounter);
                LoopCounter++;

                // The && chain stops at the first failing step, so a row that cannot be loaded is
                // neither filled nor saved.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && 
                    fillPropertiesFromImportRow(ImportedDataTable, row, ImportObject) &&
                    ImportObject.Update(false, false))
                {
                    // In insert mode this replaces the file's ID with the one assigned on save.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Count - 1 is the most recent error. With no error logged it is -1, and the
                    // row keeps only its false flag.
                    ErrorAddedRowNumber = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (ErrorAddedRowNumber > -1)
                    {
                        // Only the last logged error is copied, so a row with several errors
                        // reports just one.
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorAddedRowNumber);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorAddedRowNumber);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(ErrorAddedRowNumber);
                        // Clearing the error list after copying its last entry into the row is
                        // what lets the next row import. fillPropertiesFromImportRow fails
                        // whenever ActiveDatabase.ErrorsCount() is above zero, so a leftover error
                        // would fail every later row.
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }

            // Closes the progress opened before the loop.
            MyDORVOTRO_Interface.ProgressFinish();

            return Success;
        }


        /// <summary>
        /// In insert mode a new object is prepared with AddNew. Otherwise the existing record is
        /// loaded by the row's ID, and a failed load fails the row.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, ManufacturingPlanningOrder ImportObject)
        {
            // Chooses between a new record and an existing one, using the same flag as the import
            // form.
            if (InsertImportedRecords)
            {
                // AddNew failing leaves the row unsaved.
                if (!ImportObject.AddNew(ActiveDatabase))
                {
                    return false;
                }
            }
            else
            {
                // The row's ID text goes through GetIntValue and the record is loaded by that
                // value. A failed load fails the row.
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                {
                    return false;
                }
            }

            // The object is ready for fillPropertiesFromImportRow.
            return true;
        }


        /// <summary>
        /// Only the ID column is required. The other columns are optional and read only when
        /// present.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, ManufacturingPlanningOrder ImportObject)
        {
                for (int i = 0; i < ColumnNamesForImport.Length; i++)
                {
                    // Only the ID column is checked.
                    if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, ImportObject.IDFieldName))
                    {
                        // Error 51003 names the required column in the message.
                        ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName,
                            "",
                            ErrorTypeENUM.ErrorType_Error,
                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                            this.GetType().Name,
                            "CheckImportDataTableColumns",
                            "JaldaDor", 0);
                        return false;
                    }
                }

            return true;
        }


		/// <summary>
		/// Lets Escape and Enter act on the form in selection mode, as long as the focus is on one
		/// of its controls.
		/// </summary>
		private void FormPlanningOrder_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            // In display mode neither key has any effect.
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm) return;
			// KeyPreview is set in the designer, so these keys reach the form before the grid.
			// Display mode ignores them, and Enter acts as Choose only when the choose button is
			// shown.
			if(e.KeyCode == System.Windows.Forms.Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
				this.Close();

			// Calls the Choose handler directly, with null sender and arguments.
			if(e.KeyCode == System.Windows.Forms.Keys.Return && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
				buttonOK_Click(null, null);
		}


        #endregion Private methods

        //Store SORT STRING
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            // Kept for later refreshes, and saved as a setting at close.
            SORT_String = e.SortResult;
        }


        //Save Grid Style
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            // The style is saved right away only when it is new.
            if (e.IsStyleNew)
            {
                // Writes the new style at once instead of waiting for FormClosing.
                dataTreeGridView1.SaveGridStyle();
            }
        }

        /// <summary>
        /// Opens the grid's form options dialog.
        /// </summary>
        private void formOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same call as toolStripButtonFormOptions_Click.
            dataTreeGridView1.ShowFormOptions();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            // Same call as formOptionsToolStripMenuItem_Click.
            dataTreeGridView1.ShowFormOptions();
        }

        /// <summary>
        /// Receives a value from one of the grid's extra buttons. It is either "-1" or a
        /// comma-separated list of IDs whose rows must be refreshed.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // "-1" requests a full grid refresh instead of syncing single records.
            if (e.ReturnValue.Trim() == "-1")
            {
                // The refresh runs through Invoke only when the grid reports InvokeRequired.
                if (dataTreeGridView1.InvokeRequired) dataTreeGridView1.Invoke(new MethodInvoker(delegate { dataTreeGridView1.RefreshGrid(); }));
                return;
            }

            foreach (string ReturnID in e.ReturnValue.Split(','))
            {
                int ParsedID;
                // Every comma-separated part must parse as an int before the value goes into the
                // IN clause below. One bad part, or an empty value, drops the whole event: "12,
                // 15" passes, "12;15" is ignored.
                if (!int.TryParse(ReturnID.Trim(), out ParsedID)) return;
            }

            // A separate object and table, so the list's DataTable is left untouched while the
            // records are read.
            DataTable TMPDataTable = new DataTable();
            ManufacturingPlanningOrder ForSyncronization = new ManufacturingPlanningOrder();

            // The checked ID list becomes the WHERE clause, e.g. "ID IN (12,15)" with the real ID
            // field name.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", 0);
            // A true result from ShowErrorMessage ends the handler before any grid row changes.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true)) return;

            // Each part is passed as it is to SynchronizeDataTableOneRecord.
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0) return;

            // Grid rows change only inside Invoke, on the grid's thread.
            if (dataTreeGridView1.InvokeRequired)
            {
                // Invoke blocks until the delegate has run on the grid's thread.
                dataTreeGridView1.Invoke(new MethodInvoker(delegate
                {
                    // The property is copied to a local because a property cannot be passed by
                    // ref.
                    DataTable SourceDataTable = dataTreeGridView1.SourceDataTable;
                    // Each ID is synced separately from the temporary table into the grid's source
                    // table.
                    for (int i = 0; i < ReturnValues.Length; i++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                    // Redraws the grid after all IDs are synced.
                    dataTreeGridView1.Refresh();
                }));
            }
        }

        /// <summary>
        /// Copy menu item; the shortcut is Ctrl+C even though the text shows Ctrl+Shift+C.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }


        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }


        /// <summary>
        /// Toolbar twin of pasteToolStripMenuItem_Click.
        /// </summary>
        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }


        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }


        /// <summary>
        /// Puts the selected records on the clipboard as a DataSet with one table.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable SelectedDataTable = new DataTable();
            SelectedDataTable = dataTreeGridView1.GetDataTableBySelectedRows();

            ManufacturingPlanningOrder TMPObject = new ManufacturingPlanningOrder();
            string TMPFilter = Filter;
            // Selected rows are re-read from the database by ID, so the clipboard holds rows as
            // ListFillData returns them, ordered by SORT_String.
            TMPFilter = TMPObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(SelectedDataTable, TMPObject.IDFieldName, true) + ")";

            DataTable ClipboardDataTable = new DataTable();
            // The current Filter is not applied here; only the selected IDs and SORT_String are.
            if (!TMPObject.ListFillData(ActiveDatabase, ref ClipboardDataTable, 0, TMPFilter, SORT_String, 0))
            {
                // Nothing is placed on the clipboard when the load fails.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            DataSet MyDataSet = new DataSet();
            // The DataSet receives a copy of ClipboardDataTable, not the table itself.
            MyDataSet.Tables.Add(ClipboardDataTable.Copy());
            // A DataSet is placed on the clipboard under its type name "System.Data.DataSet", the
            // format PasteFromClipboard checks for.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", MyDataSet));
        }


        /// <summary>
        /// Reads a DataSet from the clipboard and inserts its first table's rows as new records.
        /// </summary>
        private void PasteFromClipboard()
        {
            // When the clipboard has no data object, an empty one is used, so the format check
            // below fails and the method returns.
            IDataObject MyDataObject = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();
            DataSet MyDataSet;

            // Anything else on the clipboard is ignored, and only the first table of the DataSet
            // is pasted.
            if (MyDataObject.GetDataPresent("System.Data.DataSet"))
            {
                // Cast back to DataSet, the type CopyToClipboard stored.
                MyDataSet = (DataSet)MyDataObject.GetData("System.Data.DataSet");
            }
            else
                return;

            DataTable ClipboardDataTable = MyDataSet.Tables[0];

            // Rows are saved one by one by ListPasteData.
            ListPasteData(ActiveDatabase, ClipboardDataTable);
        }


        /// <summary>
        /// Inserts each pasted row as a new record and appends it to the grid. Errors from all rows
        /// are gathered and shown once at the end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataTable PastedDataTable)
        {
            // An empty table shows nothing and starts no progress.
            int PastedDataSetCount = PastedDataTable.Rows.Count;
            if (PastedDataSetCount == 0)
                return;

            MyDORVOTRO_Interface.ProgressStart(PastedDataTable.Rows.Count, "Import: " + this.Text);
            int LoopCounter = 0;

            // One object is shared by all rows; each row starts with AddNew on it.
            ManufacturingPlanningOrder ImportObject = new ManufacturingPlanningOrder();
            // Kept so the cursor stays in the same column after pasting.
            int currCol = dataTreeGridView1.CurrentColumnIndex;
            // Taken before rows are appended, this is the index the first pasted row gets. With 10
            // rows already present, the cursor moves to index 10.
            int currRow = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Clone copies only the schema, so PasteErrors starts empty with the same columns as
            // the error list.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataTable.Rows)
            {
                MyDORVOTRO_Interface.Progress(LoopCounter);
                LoopCounter++;
                // Moves the errors logged so far, including any present before the paste, into
                // PasteErrors and then clears the live list. fillPropertiesFromImportRow's error
                // count therefore sees only the current row's errors.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Pasted rows are always inserted as new records. Their ID column must still be
                // non-empty to pass fillPropertiesFromImportRow, which rows copied by
                // CopyToClipboard satisfy.
                if (DetectCodeAndParent(row, true, ImportObject) &&
                    fillPropertiesFromImportRow(PastedDataTable, row, ImportObject) &&
                    ImportObject.Update(false, false))
                {
                    // As in CallFormUpdate: a row holding only the new ID is added, then filled
                    // from the view by ListSynchronizeOneRecord.
                    DataRow newRow = dataTreeGridView1.SourceDataTable.NewRow();
                    newRow[ImportObject.IDFieldName] = ImportObject.ID;
                    dataTreeGridView1.SourceDataTable.Rows.Add(newRow);
                    ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
                }
            }
            // Moves the cursor to the first pasted row. If no row was saved, the index equals the
            // row count.
            dataTreeGridView1.SetCurrentCell(currCol, currRow);

            // Closes the progress opened before the loop.
            MyDORVOTRO_Interface.ProgressFinish();
            // Collects the last row's errors, then puts the whole collection back on
            // ActiveDatabase, so ShowErrorMessage reports every pasted row at once.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            // Errors from all pasted rows are shown once at the end.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }


        /// <summary>
        /// Copies the optional columns of one import or paste row onto ImportObject. It fails when
        /// the ID is empty or when any error is pending on ActiveDatabase.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataTable PastedDataTable, DataRow row, ManufacturingPlanningOrder ImportObject)
        {
            // The ID column must be non-empty even when inserting. Row numbers in messages are
            // 1-based, so the third row is reported as [3].
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                // Logged under the name "CheckImportDataSetColumns"; the row number is IndexOf +
                // 1.
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

// Filled by TryParse only when the parse succeeds.
DateTime date;
if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Date"))
{
// DateTime.TryParse uses the current culture, and an empty cell fails the parse, so a present but
// blank Date logs an error and fails the row.
if (DateTime.TryParse(row["Date"].ToString(), out date))
{
// Date is set only when the parse succeeds; otherwise the object keeps its previous value.
ImportObject.Date = date;
}
else
{
// The message is "Date" followed directly by the row marker, with no space between them.
ActiveDatabase.ErrorAdd(0, "", "Date" + "<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
}
}
// Optional columns overwrite a property only when present. An update import therefore keeps the
// stored values for columns absent from the file.
if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Document number"))
{
// Converted with GetIntValue.
ImportObject.DocumentNumber = MyDORVOTRO_Tools.GetIntValue(row["Document number"].ToString());
}
if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Comment"))
{
// Trimmed before it is stored.
ImportObject.Comment = row["Comment"].ToString().Trim();
}
if (MyVELVETRO_Tools.IsColumnExists(PastedDataTable, "Orderer code"))
{
// Trimmed like Comment.
ImportObject.OrdererCode = row["Orderer code"].ToString().Trim();
}


            // Any error still held by ActiveDatabase fails the row. This includes the Date error
            // above, which is logged without an early return so the remaining columns are still
            // read.
            if (ActiveDatabase.ErrorsCount() > 0)
                return false;


            // Reached only when the ID is present and no error is pending.
            return true;
        }

        /// <summary>
        /// Subscribed in InitializeComponent but takes no action. Per-row deletion is done in
        /// BeforeStartDelete.
        /// </summary>
        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Finishes the progress started by the first BeforeStartDelete call.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress opened in BeforeStartDelete.
            MyDORVOTRO_Interface.ProgressFinish();
        }



        #region Dispose
        /// <summary>
        /// Helpers and grid are disposed here, after FormClosing has used them to save settings,
        /// grid style and form options.
        /// </summary>
        private void FormManufacturingPlanningOrder_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Drops the list table once the form has closed.
            DataTable = null;

            // The helpers are disposed here rather than in Dispose, after FormClosing has used
            // them.
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyPlanningOrder.Dispose();
            // The grid is disposed here as well as with the form's controls.
            dataTreeGridView1.Dispose();
            // Uses the same "1" switch as RefreshGrid.
            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }
        #endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed resources are released, and only when called with disposing true.
			if( disposing )
			{
				// components may be null, so it is checked first.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base Form disposes its controls and its window handle.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormManufacturingPlanningOrder));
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
            this.toolStripMiscellaneous = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFormOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.dataTreeGridView1 = new VELVETRO.DataTreeGridView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.toolStripAction.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.toolStripMiscellaneous.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(484, 24);
            this.menuStrip1.TabIndex = 25;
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
            this.addChildToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.LButton;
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
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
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
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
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
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::JaldaDor.Properties.Resources.Print;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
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
            this.finedToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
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
            this.filterToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control)));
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
            this.drillDownToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Alt)));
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
            this.toolStripAction.Location = new System.Drawing.Point(6, 1);
            this.toolStripAction.Name = "toolStripAction";
            this.toolStripAction.Size = new System.Drawing.Size(156, 25);
            this.toolStripAction.TabIndex = 26;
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
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButtonPaste_Click);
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
            this.toolStripTools.Location = new System.Drawing.Point(6, 1);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(322, 25);
            this.toolStripTools.TabIndex = 27;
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
            // 
            // toolStripMiscellaneous
            // 
            this.toolStripMiscellaneous.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.toolStripMiscellaneous.AutoSize = false;
            this.toolStripMiscellaneous.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMiscellaneous.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFormOptions,
            this.toolStripSeparator9});
            this.toolStripMiscellaneous.Location = new System.Drawing.Point(6, 1);
            this.toolStripMiscellaneous.Name = "toolStripMiscellaneous";
            this.toolStripMiscellaneous.Size = new System.Drawing.Size(66, 25);
            this.toolStripMiscellaneous.TabIndex = 28;
            this.toolStripMiscellaneous.Text = "Miscellaneous";
            this.toolStripMiscellaneous.Visible = false;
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
            // dataTreeGridView1
            // 
            this.dataTreeGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTreeGridView1.BackColor = System.Drawing.Color.Transparent;
            this.dataTreeGridView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dataTreeGridView1.CurrentColumnIndex = -1;
            this.dataTreeGridView1.CurrentRowIndex = -1;
            this.dataTreeGridView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.dataTreeGridView1.Location = new System.Drawing.Point(3, 1);
            this.dataTreeGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.dataTreeGridView1.Name = "dataTreeGridView1";
            this.dataTreeGridView1.OUCSetChartXML = null;
            this.dataTreeGridView1.Size = new System.Drawing.Size(478, 385);
            this.dataTreeGridView1.TabIndex = 31;
            this.dataTreeGridView1.BeforeInsert += new VELVETRO.BeforeInsertEventHandler(this.dataTreeGridView1_BeforeInsert);
            this.dataTreeGridView1.BeforeUpdate += new VELVETRO.BeforeUpdateEventHandler(this.dataTreeGridView1_BeforeUpdate);
            this.dataTreeGridView1.BeforeStartDelete += new VELVETRO.BeforeStartDeleteEventHandler(this.dataTreeGridView1_BeforeStartDelete);
            this.dataTreeGridView1.AfterEndDelete += new System.EventHandler(this.dataTreeGridView1_AfterEndDelete);
            this.dataTreeGridView1.ImporFormOKClick += new VELVETRO.ImporFormOKClickEventHandler(this.dataTreeGridView1_ImporFormOKClick);
            this.dataTreeGridView1.BeforeDelete += new VELVETRO.BeforeDeleteEventHandler(this.dataTreeGridView1_BeforeDelete);
            this.dataTreeGridView1.AfterSetStyle += new VELVETRO.AfterSetStyleEventHandler(this.dataTreeGridView1_AfterSetStyle);
            this.dataTreeGridView1.AfterConstructFilter += new VELVETRO.AfterConstructFilterEventHandler(this.dataTreeGridView1_AfterConstructFilter);
            this.dataTreeGridView1.AfterConstructSort += new VELVETRO.AfterConstructSortEventHandler(this.dataTreeGridView1_AfterConstructSort);
            this.dataTreeGridView1.BeforeRefreshGrid += new VELVETRO.BeforeRefreshGridEventHandler(this.dataTreeGridView1_BeforeRefreshGrid);
            this.dataTreeGridView1.AdditionalButtonReturnsValue += new VELVETRO.AdditionalButtonReturnsValueEventHandler(this.dataTreeGridView1_AdditionalButtonReturnsValue);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(388, 389);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(93, 24);
            this.buttonClose.TabIndex = 30;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Image = global::JaldaDor.Properties.Resources.Choose;
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.Location = new System.Drawing.Point(286, 389);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(101, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Choose";
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // FormManufacturingPlanningOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 414);
            this.Controls.Add(this.toolStripTools);
            this.Controls.Add(this.toolStripAction);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.dataTreeGridView1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.toolStripMiscellaneous);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 452);
            this.Name = "FormManufacturingPlanningOrder";
            this.Text = "Manufacturing planning orders";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPlanningOrder_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormManufacturingPlanningOrder_FormClosed);
            this.Load += new System.EventHandler(this.FormPlanningOrder_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPlanningOrder_KeyDown);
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
		#endregion
		
    }
}
