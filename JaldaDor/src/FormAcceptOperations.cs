/*
 * Shows accept-operation records in a tree grid, either as an MDI child or as a standalone picker
 * whose Choose button returns the IDs of the selected rows through the GetAcceptOperationsID event
 * when the form closes. The constructors store the database, connection and mode, then Init loads
 * the list through MyAcceptOperation.ListFillData and hands the table to dataTreeGridView1, whose
 * Before/After events route back here for insert, update, delete, refresh, filter, sort, export,
 * copy and paste. Filter, FilterXML and SORT_String are shared state: the filter and sort events
 * update them, RefreshGrid and the export and copy paths read them, and in MDI mode they are saved
 * per form and database on closing. Import and paste share fillPropertiesFromImportRow, which maps
 * a header row and its matching child rows from a three-table DataSet onto an
 * OA_BusinessObject.AcceptOperation before Update saves it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Reflection;

namespace JaldaDor
{
    public partial class FormAcceptOperations : Form, VELVETRO.TranslateMDI
    {
        /// <summary>
        /// Raised from FormAcceptOperations_FormClosing with the comma-separated SelectedIDs and
        /// whether Choose closed the form, so a caller learns the choice however the form was
        /// closed.
        /// </summary>
        public event GetAcceptOperationsIDEventHandler GetAcceptOperationsID;
        /// <summary>
        /// Standard raise helper; the null check skips the call when nobody has subscribed.
        /// </summary>
        protected virtual void OnGetAcceptOperationsID(GetAcceptOperationsIDEventArgs e)
        {
            if (GetAcceptOperationsID != null)
            {
                GetAcceptOperationsID(this, e);
            }
        }

        /// <summary>
        /// Menu identifier handed unchanged to SetDataSourse together with the Tools and
        /// Miscellaneous strips and the Tools menu.
        /// </summary>
        string TaskMenuGUID = "4506723e-5b93-4272-8a0a-b9366134e29f";

        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
        /// <summary>
        /// Business object behind the main list: it fills and refreshes DataTable, supplies
        /// IDFieldName and ViewName, and re-reads single rows after edits. Import, export, copy and
        /// paste each create their own AcceptOperation instead of reusing this one.
        /// </summary>
        OA_BusinessObject.AcceptOperation MyAcceptOperation = new OA_BusinessObject.AcceptOperation();

        /// <summary>
        /// Three comma-separated column lists, one per table of the import/export DataSet: index 0
        /// for the operation header, 1 for its item lines and 2 for invoice expense lines. Import
        /// back-translates columns with them and checks each table for the ID column, and export
        /// passes them on so exported files carry the same names the import expects.
        /// </summary>
        string[] ColumnNamesForImport =
        {
            "OA_TransactionsID,Document date,Due date,Seller code,Supplier code,Supplier address,Receiver address,Cost centre,Comment,Document number,Parent account for seller,Payed VAT account,Currency,Rate,Is rate fixed,RS_Waybill_ID,RS_VAT_ID,RS_TaxDocument_ID,RS Waybill number,RS VAT number,RS Tax document number,Has entries,Status",
            "OA_ManagerialEntriesID,OA_TransactionsID,OA_ItemsID,Supplier item code,Supplier item name,Supplier item unit,VATRate,ExciseRate,Quantity,Unit,Price,VAT,Excise,Amount,Item type,Register parent account,Is invoice expense,Quantity in register unit,Cost centre,Comment,Cost unit",
            "OA_InvoiceExpensesItemsID,OA_TransactionsID,OA_AccountsID,Code,Item,Expense amount,Invoice date,Invoice number,Invoice quantity,Invoice unit,Invoice amount,Invoice currency,Invoice equivalent,Invoice equivalent2,Invoice stock,Unit"
        };



        /// <summary>
        /// Filter as XML from the grid's filter builder; Filter holds the WHERE text derived from
        /// it, and both change together in Init and dataTreeGridView1_AfterConstructFilter.
        /// </summary>
        string FilterXML = "";
        string SORT_String = "";
        string Filter = "";
        /// <summary>
        /// Four translated VAT type names filled in Init; slot n holds the name of VATTypeENUM
        /// value n - 1, so values -1 through 2 map to slots 0 through 3.
        /// </summary>
        string[] VATTypes = new string[4];
        /// <summary>
        /// Current list data; RefreshGrid replaces it and the refresh and filter events pass it
        /// back to the grid.
        /// </summary>
        DataTable DataTable = new DataTable();
        /// <summary>
        /// Comma-separated IDs: in picker mode it starts as the preselected IDs and buttonOK_Click
        /// rebuilds it from the chosen rows.
        /// </summary>
        public string SelectedIDs = "";
        /// <summary>
        /// True only while ShowFormImport runs from this form's import commands;
        /// fillPropertiesFromImportRow reads the RS_* and Status columns only then, so paste leaves
        /// those fields untouched.
        /// </summary>
        bool IsExportImport;

        string DBName;
        OA_BusinessObject.DataBase ActiveDatabase;
        FormAcceptOperationUpdate MyFormAcceptOperationsUpdate;
        VELVETRO.FormRecordLog MyFormRecordLog;
        System.Resources.ResourceManager LocRM;
        bool isDBCompactEdition;

        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        System.Data.SqlClient.SqlConnection DBConnection;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        bool ShowChooseButton;
        OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// ID of the last row in the chosen selection, set in buttonOK_Click alongside SelectedIDs.
        /// </summary>
        public int SelectedID;

        /// <summary>
        /// Set only when Choose closes the form with at least one row selected; reported to
        /// GetAcceptOperationsID on closing.
        /// </summary>
        private bool OKClicked;
        /// <summary>
        /// Paste-wide answer state: the first flag makes only the first pasted row that needs a
        /// decision ask about creating entries, and the second carries that answer to the remaining
        /// rows until ListPasteData resets it.
        /// </summary>
        private bool FistrQuesTionInPaste;
        private bool CreateEntriesInCasePaste;

        /// <summary>
        /// Shorter constructor: no preselected IDs, filter or sort are given, and ShowChooseButton
        /// keeps its default false, so outside MDI mode the Choose and Close buttons are hidden and
        /// Enter does not choose.
        /// </summary>
        public FormAcceptOperations(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;
            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
           
            // Only the connection matching the database edition is taken; the other field stays
            // null.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            // InitializeComponent must precede Init, which positions and configures the controls
            // it creates.
            InitializeComponent();
            // Init failures are logged into ActiveDatabase's error list rather than thrown, so the
            // form still opens; FormAcceptOperations_Load shows the logged errors.
            try
            {
                Init();
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Picker constructor: pFilter_String is stored in Filter, but outside MDI mode Init treats
        /// it as filter XML and derives the WHERE text from it.
        /// </summary>
        public FormAcceptOperations(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, string pSelectedIDs = "", string pFilter_String = "", string pSORT_String = "", bool pShowChooseButton = true)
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
            // The taskbar button follows whether an Owner is already set when this line runs.
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }
            try
            {
                Init();
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }           
        }  

        /// <summary>
        /// Lays out the form for its mode, enables every grid feature, loads the saved or passed
        /// filter and sort, fills the list and binds it to the grid, then translates the form and
        /// the VAT type names.
        /// </summary>
        private void Init()
        {
            // As an MDI child the grid fills the form and the dialog buttons are hidden; the tool
            // strips stay hidden, while the Tools strip, Miscellaneous strip and Tools menu are
            // handed to the grid through SetDataSourse.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                this.MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // Outside MDI mode the three strips are shown with fixed sizes and placed end to
                // end along the top, each starting at the previous one's X plus width, and the
                // grid starts just below the action strip.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible  = true;            
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;
                toolStripTools.Location = new Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new Point(toolStripTools.Location.X + toolStripTools.Width, 0);
                dataTreeGridView1.Location = new Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                // Without the Choose button the grid extends over the button row. At the designer
                // sizes (button top 389, strip height 25, button height 24) the grid height is 389
                // - 0 - 25 + 24 - 2 = 386, against 389 - 0 - 25 - 2 = 362 when the buttons stay.
                if (!ShowChooseButton)
                {
                    buttonOK.Visible = false;
                    buttonClose.Visible = false;
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height + buttonOK.Height - 2;    
                } 
                else
                {
                    dataTreeGridView1.Height = buttonOK.Location.Y - toolStripAction.Location.Y - toolStripAction.Height - 2;                      
                }                
            }
            dataTreeGridView1.EnableInsert = true;
            dataTreeGridView1.EnableDuplicate = true;
            dataTreeGridView1.EnableUpdate = true;
            dataTreeGridView1.EnableDelete = true;
            dataTreeGridView1.EnableQuickSearch = true;
            dataTreeGridView1.EnablePrint = true;
            dataTreeGridView1.EnableFined = true;
            dataTreeGridView1.EnableExport = true;
            dataTreeGridView1.EnableImport = true;
            dataTreeGridView1.EnableStyle = true;
            dataTreeGridView1.EnableRecordLog = true;
            dataTreeGridView1.EnableAttach = true;
            dataTreeGridView1.EnableSort = true;
            dataTreeGridView1.EnableGroup = true;
            dataTreeGridView1.EnableFilter = true;
            dataTreeGridView1.EnableRefresh = true;
            dataTreeGridView1.EnableFormOptions = true;
            dataTreeGridView1.EnableDrillDown = true;
            dataTreeGridView1.EnableCopy = true;
            dataTreeGridView1.EnablePaste = true;
            dataTreeGridView1.ForceRefrerGridAfterSort = true;

            // MDI mode restores the filter XML and sort saved by FormAcceptOperations_FormClosing
            // under the key form name + "/" + database name, so each database keeps its own view
            // state.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.WaitCursor;
                this.MinimumSize = new Size(0, 0);
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", this.Name  + "/" + DBName, "", MyDORVOTRO_Interface, true);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", this.Name  + "/" + DBName, "", MyDORVOTRO_Interface, true);
            }
            else
            {
                // In picker mode the caller's filter string is taken as the filter XML and
                // converted to the WHERE text used for loading.
                MinimizeBox = false;
                Application.UseWaitCursor = true;
                Application.DoEvents();
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            }

            // Loads the list with the WHERE text and sort; a failure shows the errors, but the
            // grid is still bound to whatever DataTable holds.
            if (!MyAcceptOperation.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;

            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;
            // Binds the table to the grid along with the view name, form name, filter XML and
            // sort, so the grid starts from the same filter and sort used for loading.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyAcceptOperation.ViewName, this.Name, MyDORVOTRO_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            // Must run before the loop below, which passes LocRM (set by TranslateMDIForm) to
            // TranslateString.
            TranslateMDIForm();
            // Example: i = 0 casts -1 to VATTypeENUM and stores its translated name in slot 0; i =
            // 3 stores the name of value 2 in slot 3, matching the VATType + 1 lookup in
            // dataTreeGridView1_CellFormatting.
            for (int i = 0; i < 4; i++)
            {
                VATTypes[i] = MyVELVETRO_Tools.TranslateString( ((OA_BusinessObject.VATTypeENUM)(i - 1)).ToString(), LocRM, "", "");
            }
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                Cursor.Current = Cursors.Default;
            } 
            else
            {
                Application.UseWaitCursor = false;
            }
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);           
        }

        /// <summary>
        /// Reloads DataTable with the current Filter and SORT_String; callers hand the new table to
        /// the grid through the event argument.
        /// </summary>
        private void RefreshGrid()
        {
            // Releasing the old table first lets the optional GC.Collect reclaim it before the
            // reload; the collection runs only when the database's EnableLaunchGCC setting is "1".
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MyAcceptOperation.ListRefresh(ref DataTable, Filter, SORT_String);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Translates the form's controls and keeps the returned resource manager in LocRM for
        /// later string translation and error display.
        /// </summary>
        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface);
        }

        /// <summary>
        /// Restores saved form options, shows any errors logged during construction, focuses the
        /// inner grid and preselects the rows whose IDs are listed in SelectedIDs.
        /// </summary>
        private void FormAcceptOperations_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyDORVOTRO_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyAcceptOperation.IDFieldName);
        }
        
        /// <summary>
        /// Saves view state (filter and sort only in MDI mode; grid style and form options always),
        /// reports the choice through GetAcceptOperationsID, and detaches the log-restore handlers
        /// so the record log form and tools object no longer call into this form.
        /// </summary>
        private void FormAcceptOperations_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", this.Name  + "/" + DBName, FilterXML, MyDORVOTRO_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", this.Name  + "/" + DBName, SORT_String, MyDORVOTRO_Interface);
            }
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            // When the form is closed without Choose, OKClicked is false and SelectedIDs still
            // holds the preselected IDs passed in.
            OnGetAcceptOperationsID(new GetAcceptOperationsIDEventArgs(SelectedIDs, OKClicked));
            
            if (MyFormRecordLog != null)
            {
                MyFormRecordLog.BeforeFormRestoreLog -= new VELVETRO.BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            }
            
            if (MyJaldaDorTools != null)
            {
                MyJaldaDorTools.AfterRestoreLog -= new AfterRestoreLogEventHandler(GetRestoredRecord);
            }
        }

        /// <summary>
        /// Releases the list table, the tool objects, the business object and the grid once the
        /// form is gone, with an optional forced collection.
        /// </summary>
        private void FormAcceptOperations_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyAcceptOperation.Dispose();
            dataTreeGridView1.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Receives the grid's newly built filter, stores both forms of it so closing can persist
        /// the XML, reloads the list and returns the new table to the grid in e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_AfterConstructFilter(object sender, VELVETRO.AfterConstructFilterArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            FilterXML = e.FilterXML;
            Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Cancels the grid's own insert and opens the edit form instead: action 0 for a new
        /// record, with AddChild and Duplicate passed through.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Grid refresh request: the list is reloaded here with the current filter and sort and
        /// handed back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, VELVETRO.BeforeRefreshGridArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = this.DataTable;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The handler receives one row per call through e.RowIndex. The call flagged
        /// IsProgressStart opens a progress bar sized to all rows being deleted, each call deletes
        /// one record by the ID in its source row and advances the bar, and
        /// dataTreeGridView1_AfterEndDelete closes it.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyDORVOTRO_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            // On a failed delete the progress bar is closed, e.Cancel is set for the grid, and the
            // logged errors are shown.
            if (!this.MyAcceptOperation.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyAcceptOperation.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyDORVOTRO_Interface.ProgressFinish();
                e.Cancel = true;                
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            MyDORVOTRO_Interface.Progress(-1);
        }

        /// <summary>
        /// Cancels in-grid editing and opens the edit form for the current row with action 1.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }

        /// <summary>
        /// Builds SelectedIDs from all selected rows and closes the form with DialogResult.OK.
        /// Example: selected rows with IDs 5 and 9 give "5,9" and SelectedID 9. With no selection
        /// the grid shows its required-value alarm and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] GridRows = dataTreeGridView1.GetSelectedRowIndexes();
            if (GridRows != null)
            {
                if (GridRows.Length > 0)
                {
                    for (int i = 0; i < GridRows.Length; i++)
                    {
                        // The comma goes in before every ID except the first, so the list never
                        // starts or ends with one.
                        if (SelectedIDs != "")
                        {
                            SelectedIDs = SelectedIDs + ",";
                        }
                        SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[GridRows[i]][MyAcceptOperation.IDFieldName]; 
                        SelectedID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[GridRows[i]][MyAcceptOperation.IDFieldName].ToString());
                    }               
                }
            }
            if (GridRows == null || GridRows.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Set before Close so FormAcceptOperations_FormClosing reports the choice as
            // confirmed.
            OKClicked = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens FormAcceptOperationUpdate without blocking: action 0 adds, 1 updates, and 2
        /// returns at once. Updating or duplicating needs a current row, whose ID goes to the edit
        /// form; adding a new record passes ID 0. The result comes back later through GetUpdateID.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {          
            if (pUpdateAction == 2)
            {
                return;
            }
            int Col_Index = dataTreeGridView1.GetGridViewColIndex();
            int Row_Index = dataTreeGridView1.GetGridViewRowIndex();
            int GetID = 0;
            if (pUpdateAction > 0 || Duplicate)
            {
                // With no current row (index -1) there is nothing to update or duplicate, so no
                // form opens.
                if (dataTreeGridView1.CurrentRowIndex == -1)
                {
                    return;
                }
                GetID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyAcceptOperation.IDFieldName].ToString());
            }
            MyFormAcceptOperationsUpdate = new FormAcceptOperationUpdate(pUpdateAction, GetID, ActiveDatabase, MyDORVOTRO_Interface);
            MyFormAcceptOperationsUpdate.GetAcceptOperationUpdateID += new GetAcceptOperationUpdateIDEventHandler(GetUpdateID);
            // Owned by this form, so it stays above it and closes with it.
            MyFormAcceptOperationsUpdate.Owner = this;
            MyFormAcceptOperationsUpdate.Show();
        }

        /// <summary>
        /// Applies a confirmed edit to the grid without reloading the whole list. For a new record
        /// (action 0) a row holding only the new ID is added first, so ListSynchronizeOneRecord has
        /// a row to fill from the view; then the cursor moves to that record in the current column
        /// and the grid's statistics are refreshed.
        /// </summary>
        private void GetUpdateID(System.Object selder, GetAcceptOperationUpdateIDEventArgs e)
        {
            if (e.OKClicked)
            {
                int Col_Index = dataTreeGridView1.GetGridViewColIndex();
                if (e.UpdateAction == 0)
                {
                    DataRow NewRow_ = dataTreeGridView1.SourceDataTable.NewRow();
                    NewRow_[MyAcceptOperation.IDFieldName] = MyDORVOTRO_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(NewRow_);
                }
                MyAcceptOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyAcceptOperation.ViewName, MyAcceptOperation.IDFieldName, MyDORVOTRO_Tools.GetIntValue(e.IDValue));
                int Row_Index = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyAcceptOperation.IDFieldName, e.IDValue, 0, false, false);
                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCursor(Col_Index, Row_Index);
                dataTreeGridView1.Focus();
            }
        }

        /// <summary>
        /// The menu items and tool strip buttons below each forward to the matching grid command,
        /// so both entry points behave alike.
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

        /// <summary>
        /// IsExportImport is true only for the duration of ShowFormImport, so only import handlers
        /// running within that call see it set and copy the RS_* and Status columns.
        /// </summary>
        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            IsExportImport = true;
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
            IsExportImport = false;
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IsExportImport = true;
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
            IsExportImport = false;
        }

        /// <summary>
        /// Imports a file chosen in the grid's import form. ImportDataSet reads the file into a
        /// DataSet, ListImportData saves each header row, and the saved records are reloaded and
        /// merged into the grid before a result form lists the outcome per row.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, VELVETRO.ImporFormOKClickArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataSet ImportedResultsDataSet = new DataSet();
            VELVETRO.ImportData UC_ImportData = new VELVETRO.ImportData();
            OA_BusinessObject.AcceptOperation ImportObject = new OA_BusinessObject.AcceptOperation();
            bool Res = true;
            bool ImportSucceed = true;
            // Res records whether the file could be read; ListImportData runs only then, so
            // ImportSucceed keeps its initial true when reading fails and the Res check below
            // reports the read error.
            if ((Res = UC_ImportData.ImportDataSet(MyDORVOTRO_Interface, ref ImportedResultsDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false)))
            {
                ImportSucceed = ListImportData(ActiveDatabase, ImportedResultsDataSet, e.InsertImportedRecords, ImportObject);
            }
            Cursor.Current = Cursors.Default;
            if (!Res)
            {                
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, -1, "Import error!", UC_ImportData.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");                    
                return;
            }
            if (!ImportSucceed)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);   
                return;
            }      
            // Reloads only the records chosen by ConcatenateIDs from the OA_ImportSucceeded column
            // that ListImportData wrote into table 0.
            DataTable DT = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + @" IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataSet.Tables[0], ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + @")", "", 0);
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(DT, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                // The result form receives the whole imported DataSet, including the per-row
                // success and error columns, plus the import column names.
                VELVETRO.FormFormImportResult MyImportForm = new VELVETRO.FormFormImportResult(ImportedResultsDataSet, MyDORVOTRO_Interface, dataTreeGridView1, MyAcceptOperation.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                MyImportForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyImportForm.Show();
                // Moves the cursor to the first imported record; an empty DT makes Rows[0] throw,
                // which the empty catch absorbs.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, DT.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {                    
                }
            }
            
        }

        /// <summary>
        /// Saves each row of table 0 as an AcceptOperation, inserting new records or updating
        /// existing ones by ID, and marks every row with its outcome. Tables 1 and 2 must exist,
        /// since columns of all three are back-translated first. An empty table 0 returns true
        /// without opening a progress bar.
        /// </summary>
        private bool ListImportData(OA_BusinessObject.DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords, OA_BusinessObject.AcceptOperation ImportObject)
        {
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyDORVOTRO_Interface, "JaldaDor", ImportedDataSet.Tables[0]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyDORVOTRO_Interface, "JaldaDor", ImportedDataSet.Tables[1]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[2], MyDORVOTRO_Interface, "JaldaDor", ImportedDataSet.Tables[2]);
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords, ImportObject))
            {
                return false;
            }
            int ImportPercent = ImportedDataSet.Tables[0].Rows.Count;
            if (ImportPercent == 0)
            {
                return true;
            }
            MyDORVOTRO_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            bool Res = true;
            int i = 0;
            // Outcome columns read later by the import result form and by ConcatenateIDs in
            // dataTreeGridView1_ImporFormOKClick.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", System.Type.GetType("System.Boolean"));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", System.Type.GetType("System.String"));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", System.Type.GetType("System.String"));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", System.Type.GetType("System.String"));
            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                row["OA_ImportSucceeded"] = false;
                MyDORVOTRO_Interface.Progress(i);
                i++;
                // The three steps short-circuit in order: load or create the record, copy the row
                // and its child rows into it, then save. On success the row gets the saved ID,
                // which for inserted records replaces the file's own key.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, InsertImportedRecords) && ImportObject.Update())
                {
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // On failure the newest logged error is copied into the row and the error list
                    // is cleared, so the next row starts with no errors and ActiveDatabase.IsError
                    // in fillPropertiesFromImportRow reflects only that row.
                    int lastIndex = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (lastIndex > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(lastIndex);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(lastIndex);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(lastIndex);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
            }
            MyDORVOTRO_Interface.ProgressFinish();
            return Res;
        }

        /// <summary>
        /// Prepares ImportObject for one row: AddNew for an insert, or Get by the row's ID for an
        /// update; false means the record could not be created or loaded, and the error stays in
        /// the database's error list.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OA_BusinessObject.AcceptOperation ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase))
                {
                    return false;
                }
            }
            else
            {
                if (!ImportObject.Get(MyDORVOTRO_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Requires the object's ID column in each of the three tables; the first table missing it
        /// logs error 51003 and stops the import before any row is saved.
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords, OA_BusinessObject.AcceptOperation ImportObject)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataSet.Tables[i], ImportObject.IDFieldName))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> " + ImportObject.IDFieldName, "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Keyboard handling for picker mode only (the designer sets KeyPreview, so the form sees
        /// keys before the grid): Escape closes and Enter acts as Choose when that button is shown,
        /// both only when DetectFocusOnFormControll returns true. MDI children ignore both keys.
        /// </summary>
        private void FormAcceptOperations_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    Close();
                }
            }
            if (e.KeyCode == Keys.Return)
            {
                if (ShowChooseButton)
                {
                    if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    {
                        buttonOK_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the grid's sort so RefreshGrid, export and copy use it and MDI mode can save it on
        /// closing.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, VELVETRO.AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Only a new style is saved immediately; every style is saved again when the form closes.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, VELVETRO.AfterSetStyleArgs e)
        {
            if (e.IsStyleNew)
            {
                dataTreeGridView1.SaveGridStyle();
            }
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
        /// Handles a value returned by one of the grid's additional buttons. "-1" requests a grid
        /// refresh; otherwise the value is a comma-separated ID list whose records are re-read and
        /// merged into the grid one by one, after which the first ID becomes the current cell.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, VELVETRO.AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")
            {
                // The grid updates go through Invoke when the event arrives on a thread other than
                // the grid's, since WinForms controls may only be touched from their own thread.
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(
                        (MethodInvoker)delegate()
                        {
                            dataTreeGridView1.RefreshGrid();
                        });
                }
                return;
            }
            OA_BusinessObject.AcceptOperation ForSyncronization = new OA_BusinessObject.AcceptOperation();
            DataTable TMPDataTable = new DataTable();
            // Each piece is parsed as an int before it enters the IN list, and anything unparsable
            // becomes 0. Example: "12, 7,abc" becomes "12,7,0", since int.TryParse accepts
            // surrounding spaces.
            string SafeReturnValue = string.Join(",", e.ReturnValue.Split(',').Select(ID => { int ParsedID; return int.TryParse(ID, out ParsedID) ? ParsedID.ToString() : "0"; }));
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + SafeReturnValue + ")", "");
            // A true result from ShowErrorMessage ends the handler before the grid is touched.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
            {
                return;
            }
            string[] ReturnValues = e.ReturnValue.Split(',');
            if (ReturnValues.Length == 0)
            {
                return;
            }
            if (dataTreeGridView1.InvokeRequired)
            {
                dataTreeGridView1.Invoke(
                    (MethodInvoker)delegate()
                    {
                        DataTable SourceTable = dataTreeGridView1.SourceDataTable;
                        for (int i = 0; i < ReturnValues.Length; i++)
                        {
                            // Each ID from the original string is merged from TMPDataTable into
                            // the grid's source table; ReturnValues[0] then picks the current
                            // cell.
                            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref SourceTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                        }
                        dataTreeGridView1.Refresh();
                        dataTreeGridView1.SetCurrentCellByID(MyDORVOTRO_Tools.GetIntValue(ReturnValues[0]), ForSyncronization.IDFieldName);
                    });
            }
        }

        /// <summary>
        /// A plain click on the drill-down split button opens its drop-down list, the same as
        /// clicking its arrow.
        /// </summary>
        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            toolStripButtonDrillDown.ShowDropDown();
        }

        /// <summary>
        /// Replaces the grid's export. The records are re-read through a fresh AcceptOperation as a
        /// multi-table ListDataSet (the current filter, or only the selected IDs), optionally
        /// trimmed to visible columns, then written with ColumnNamesForImport so the file can be
        /// imported back.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, VELVETRO.BeforeStartExportArgs e)
        {
            e.Cancel = true;
            OA_BusinessObject.AcceptOperation MyObject = new OA_BusinessObject.AcceptOperation();
            string delFilter = Filter;
            if (e.ExportSelectedRecords)
            {
                delFilter = MyObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(e.DataTableForExport, MyObject.IDFieldName, true) + ")";
            }
            DataTable dt = new DataTable();
            if (!MyObject.ListFillData(ActiveDatabase, ref dt, 0, delFilter, SORT_String, true)) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true); return; }
            VELVETRO.ExportData UC_ExportData = new VELVETRO.ExportData();
            // Table 0 follows the list grid's column order and visibility. Tables 1 and 2 follow
            // the saved styles of the edit form's item and expense grids, keeping the header ID
            // and their own ID columns.
            if (e.ExportVisibleColumns)
            {
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyObject.ListDataSet.Tables[0], MyObject.IDFieldName, dataTreeGridView1.treeGridView1, null, null);
                string GridStyle = dataTreeGridView1.GetGridStyleXML("FormAcceptOperationUpdate/AcceptOperationItems/MDI", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                string[] ColumnsByDisplayIndexInStyle = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(GridStyle);
                string[] NotVisibleColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(GridStyle);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyObject.ListDataSet.Tables[1], MyObject.IDFieldName + ",OA_ManagerialEntriesID,OA_ItemsID", null, ColumnsByDisplayIndexInStyle, NotVisibleColumns);
                GridStyle = dataTreeGridView1.GetGridStyleXML("FormAcceptOperationUpdate/AcceptOperationExpensesItems/MDI", MyDORVOTRO_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);
                ColumnsByDisplayIndexInStyle = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(GridStyle);
                NotVisibleColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(GridStyle);
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(MyObject.ListDataSet.Tables[2], MyObject.IDFieldName + ",OA_InvoiceExpensesItemsID", null, ColumnsByDisplayIndexInStyle, NotVisibleColumns);
            }

            if (!UC_ExportData.ExportDataSet(MyDORVOTRO_Interface, MyObject.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins, MyObject.IDFieldName,"", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }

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
        /// Copies full records of the selected rows: their IDs are re-read into a multi-table
        /// ListDataSet, which goes onto the clipboard under the "System.Data.DataSet" format that
        /// PasteFromClipboard looks for.
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable SelectedDatatable = new DataTable();
            SelectedDatatable = dataTreeGridView1.GetDataTableBySelectedRows();
            OA_BusinessObject.AcceptOperation MyObject = new OA_BusinessObject.AcceptOperation();
            string delFilter = Filter;
            // The selection decides the IDs; the current filter is not applied here.
            delFilter = MyObject.IDFieldName + " IN (" + MyDORVOTRO_Tools.GetIDsFromDatatable(SelectedDatatable, MyObject.IDFieldName, true) + ")";
            DataTable dt = new DataTable();
            if (!MyObject.ListFillData(ActiveDatabase, ref dt, 0, delFilter, SORT_String, true)) { MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true); return; }
            DataSet ClipBoardDataSet = MyObject.ListDataSet;
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", ClipBoardDataSet));
        }

        /// <summary>
        /// Pastes only when the clipboard holds data in the "System.Data.DataSet" format written by
        /// CopyToClipboard; any other content is ignored. A null clipboard object is replaced by an
        /// empty DataObject so the format check still works.
        /// </summary>
        private void PasteFromClipboard()
        {
            IDataObject data = Clipboard.GetDataObject() ?? new DataObject();
            DataSet ClipBoardDataSet;
            if (data.GetDataPresent("System.Data.DataSet"))
            {
                ClipBoardDataSet = (DataSet)data.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }
            ListPasteData(ActiveDatabase, ClipBoardDataSet);
        }

        /// <summary>
        /// Creates a new record for each header row in table 0 of the pasted DataSet, through the
        /// same path as an insert-mode import but with IsImport false, and appends each saved
        /// record to the grid. An empty DataSet or empty table 0 does nothing.
        /// </summary>
        private void ListPasteData(OA_BusinessObject.DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            if (PastedDataSet.Tables.Count == 0)
            {
                return;
            }
            int ImportPercent = PastedDataSet.Tables[0].Rows.Count;
            if (ImportPercent == 0)
            {
                return;
            }
            MyDORVOTRO_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int i = 0;
            OA_BusinessObject.AcceptOperation ImportObject = new OA_BusinessObject.AcceptOperation();
            // Row_Index is the row count before pasting, so the cursor ends up on the first pasted
            // record.
            int Col_Index = dataTreeGridView1.CurrentColumnIndex;
            int Row_Index = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Collects errors across the paste: before each row the errors so far move into
            // PasteErrors and the live list is cleared, so each row is judged by its own errors;
            // after the loop they are put back and shown once. Clone copies only the schema, so
            // PasteErrors starts empty.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            // Makes the first row that needs the entries decision ask the question;
            // fillPropertiesFromImportRow clears this after that row.
            FistrQuesTionInPaste = true;
            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyDORVOTRO_Interface.Progress(i);
                i++;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();
                if (DetectCodeAndParent(row, true, ImportObject) && fillPropertiesFromImportRow(row, PastedDataSet, ImportObject, true, false) && ImportObject.Update())
                {
                    // The new grid row gets the ID and document number straight away;
                    // ListSynchronizeOneRecord then fills the rest from the view.
                    DataRow newRow = dataTreeGridView1.SourceDataTable.NewRow();
                    newRow[ImportObject.IDFieldName] = ImportObject.ID;
                    newRow["Document number"] = ImportObject.DocumentNumber;
                    dataTreeGridView1.SourceDataTable.Rows.Add(newRow);
                    ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
                }
            }
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCurrentCell(Col_Index, Row_Index);
            // Cleared so the answer given during this paste does not carry into the next one.
            CreateEntriesInCasePaste = false;
            MyDORVOTRO_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Copies one header row and its child rows into ImportObject, which DetectCodeAndParent
        /// has already created or loaded. Header columns are copied only when present in table 0;
        /// item lines come from table 1 and invoice expense lines from table 2. On insert every
        /// matching child row is added; on update rows are matched by their own IDs and changed in
        /// place, and existing lines absent from the file are deleted. Returns false when any error
        /// is logged.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, OA_BusinessObject.AcceptOperation ImportObject, bool InsertImportedRecords, bool IsImport = true)
        {
            // Without a value in the ID column the row cannot be matched to its record or child
            // rows, so it fails with a "Field value required" error giving its 1-based row number.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            // Seller and supplier IDs are reset to 0 for every row, so neither an earlier row's
            // nor the loaded record's IDs stay on the object; the codes below are then assigned as
            // given.
            ImportObject.SellerID = 0;
            ImportObject.SupplierID = 0;
            int i;
            DateTime DT;

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date"))
            {
                // An unparsable date logs an error but copying continues; the row still fails at
                // the IsError check near the end.
                if (DateTime.TryParse(row["Document date"].ToString(), out DT))
                {
                    ImportObject.DocumentDate = DT;
                }
                else
                {
                    ActiveDatabase.ErrorAdd(0, "", "Document date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number")) { ImportObject.TransactionDocumentNumber = row["Document number"].ToString().Trim(); }
            
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Due date"))
            {
                // IsDueDateNULL is set before the parse, and DueDate is assigned only when the
                // text parses as a date.
                try
                {
                    ImportObject.IsDueDateNULL = true;
                    if (DateTime.TryParse(row["Due date"].ToString(), out DT))
                    {
                        ImportObject.DueDate = DT;
                    }
                }
                catch { }
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Seller code")) { ImportObject.SellerCode = row["Seller code"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier code")) { ImportObject.SupplierCode = row["Supplier code"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier address")) { ImportObject.SupplierAddress = row["Supplier address"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver")) { ImportObject.Receiver = row["Receiver"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver address")) { ImportObject.ReceiverAddress = row["Receiver address"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre")) { ImportObject.CostCentreName = row["Cost centre"].ToString(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Parent account for seller")) { ImportObject.ParentAccountForSeller = row["Parent account for seller"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Payed VAT account")) { ImportObject.PayedVATAccount = row["Payed VAT account"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Currency")) { ImportObject.Currency = row["Currency"].ToString().Trim(); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Rate")) { ImportObject.Rate = MyDORVOTRO_Tools.GetDoubleValue(row["Rate"].ToString(), 8); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Is rate fixed")) { ImportObject.IsRateFixed = MyDORVOTRO_Tools.GetBooleanValue(row["Is rate fixed"].ToString()); }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment")) { ImportObject.DocumentComment = row["Comment"].ToString(); }
            // These document identifiers and the status are taken only during an import started
            // from this form; paste skips them.
            if (IsExportImport)
            {
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_Waybill_ID")) { ImportObject.RS_Waybill_ID = MyDORVOTRO_Tools.GetIntValue(row["RS_Waybill_ID"].ToString()); }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_VAT_ID")) { ImportObject.RS_VAT_ID = MyDORVOTRO_Tools.GetIntValue(row["RS_VAT_ID"].ToString()); }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS Waybill number")) { ImportObject.RS_Waybill_Number = row["RS Waybill number"].ToString(); }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS VAT number")) { ImportObject.RS_VAT_Number = row["RS VAT number"].ToString(); }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS Tax document number")) { ImportObject.RS_TaxDocument_Number = row["RS Tax document number"].ToString(); }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "RS_TaxDocument_ID")) { ImportObject.RS_TaxDocument_ID = MyDORVOTRO_Tools.GetIntValue(row["RS_TaxDocument_ID"].ToString()); }
                if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Status")) { ImportObject.Status = MyDORVOTRO_Tools.GetStringValue(row["Status"].ToString()); }
            }
            
            // The Checked column marks which child lines the file still contains: it is added if
            // missing, every existing line is unchecked, each line the file supplies is checked,
            // and unchecked lines are deleted below.
            if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportObject.ItemsView, "Checked"))
            {
                ImportObject.ItemsView.Columns.Add("Checked", System.Type.GetType("System.Boolean"));
            }
            if (!MyDORVOTRO_Tools.CheckColumnExistanceInDataTable(ImportObject.InvoiceExpensesItemsView, "Checked"))
            {
                ImportObject.InvoiceExpensesItemsView.Columns.Add("Checked", System.Type.GetType("System.Boolean"));
            }
            // On import, entries follow the "Has entries" column; a file without it counts as
            // false, which clears entries.
            bool HasEntries = false;
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Has entries"))
            {
                HasEntries = MyDORVOTRO_Tools.GetBooleanValue(row["Has entries"].ToString());
            }
                        
            for (i = 0; i < ImportObject.ItemsView.Rows.Count; i++)
            {
                ImportObject.ItemsView.Rows[i]["Checked"] = false;
            }
            for (i = 0; i < ImportObject.InvoiceExpensesItemsView.Rows.Count; i++)
            {
                ImportObject.InvoiceExpensesItemsView.Rows[i]["Checked"] = false;
            }
            DataRow[] ItemsRows;
            if (InsertImportedRecords)
            {
                // On insert, child rows are linked by the OA_TransactionsID value in the file's
                // own header row, since the new record has no database ID yet.
                ItemsRows = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + row["OA_TransactionsID"].ToString() + "'");
                if (ItemsRows.Length == 0)
                {
                    // A header without item lines is only a warning on import: it is written into
                    // the row's outcome columns and then cleared from the error list so it does
                    // not fail the row. On paste those outcome columns do not exist, so this step
                    // is skipped.
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorsCount() - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorsCount() - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                for (i = 0; i < ItemsRows.Length; i++)
                {                    
                    DataRow NewRow = ImportObject.ItemsView.NewRow();
                    NewRow["Checked"] = true;
                    // Each copy sits in its own try, so a column missing from either table is
                    // skipped without stopping the rest.
                    try { NewRow["OA_ItemsID"] = ItemsRows[i]["OA_ItemsID"]; }catch{}
                    try { NewRow["Supplier item code"] = ItemsRows[i]["Supplier item code"]; }catch{}
                    try { NewRow["Supplier item name"] = ItemsRows[i]["Supplier item name"]; }catch{}
                    try { NewRow["Supplier item unit"] = ItemsRows[i]["Supplier item unit"]; }catch{}
                    try { NewRow["VATRate"] = ItemsRows[i]["VATRate"]; }catch{}
                    try { NewRow["ExciseRate"] = ItemsRows[i]["ExciseRate"]; }catch{}
                    try { NewRow["Quantity"] = ItemsRows[i]["Quantity"]; }catch{}
                    try { NewRow["Unit"] = ItemsRows[i]["Unit"]; }catch{}
                    try { NewRow["Price"] = ItemsRows[i]["Price"]; }catch{}
                    try { NewRow["VAT"] = ItemsRows[i]["VAT"]; }catch{}
                    try { NewRow["Excise"] = ItemsRows[i]["Excise"]; }catch{}
                    try { NewRow["Amount"] = ItemsRows[i]["Amount"]; }catch{}
                    try
                    {
                        // Zero or unparsable register quantities are left unset on the new line.
                        if (MyDORVOTRO_Tools.GetDoubleValue(ItemsRows[i]["Quantity in register unit"].ToString(), 8) != 0)
                        {
                            NewRow["Quantity in register unit"] = ItemsRows[i]["Quantity in register unit"];
                        }
                    }
                    catch { }
                    try
                    {
                        bool B;
                        // "True"/"False" text sets the flag, a blank counts as false, and any
                        // other text sets false and logs an error that fails the row.
                        if (Boolean.TryParse(ItemsRows[i]["Is invoice expense"].ToString(), out B))
                        {
                            NewRow["Is invoice expense"] = B;
                        }
                        else if (string.IsNullOrWhiteSpace(ItemsRows[i]["Is invoice expense"].ToString()))
                        {
                            NewRow["Is invoice expense"] = false;
                        }
                        else
                        {
                            NewRow["Is invoice expense"] = false;
                            ActiveDatabase.ErrorAdd(0, "", "Is invoice expense<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1).ToString() + "]", "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        }
                    }
                    catch { }
                    try { NewRow["Item type"] = ItemsRows[i]["Item type"]; }catch{}
                    try { NewRow["Register parent account"] = ItemsRows[i]["Register parent account"]; }catch{}
                    try { NewRow["Cost centre"] = ItemsRows[i]["Cost centre"]; }catch{}
                    try { NewRow["Comment"] = ItemsRows[i]["Comment"]; }catch{}
                    try { NewRow["Cost unit"] = ItemsRows[i]["Cost unit"]; }catch{}
                    
                    ImportObject.ItemsView.Rows.Add(NewRow);
                }
                try
                {
                    ItemsRows = ImportedDataSet.Tables[2].Select("[OA_TransactionsID]= '" + row["OA_TransactionsID"].ToString() + "'");
                }
                catch
                {
                }
                for (i = 0; i < ItemsRows.Length; i++)
                {
                    int x;
                    DataRow NewRow = ImportObject.InvoiceExpensesItemsView.NewRow();
                    x = ImportObject.InvoiceExpensesItemsView.Rows.Count - 1;
                    NewRow["Checked"] = true;
                    try { NewRow["Related_OA_TransactionsID"] = ItemsRows[i]["Related_OA_TransactionsID"]; }catch{}
                    try { NewRow["OA_EntriesID"] = ItemsRows[i]["OA_EntriesID"]; }catch{}
                    try { NewRow["ManagerialEntrySequenceNumber"] = ItemsRows[i]["ManagerialEntrySequenceNumber"]; }catch{}
                    try { NewRow["OA_InvoiceStockUnitsID"] = ItemsRows[i]["OA_InvoiceStockUnitsID"]; }catch{}
                    try { NewRow["OA_InvoiceCurrenciesID"] = ItemsRows[i]["OA_InvoiceCurrenciesID"]; }catch{}
                    try { NewRow["OA_AccountsID"] = ItemsRows[i]["OA_AccountsID"]; }catch{}
                    try { NewRow["OA_ItemsID"] = ItemsRows[i]["OA_ItemsID"]; }catch{}
                    try { NewRow["OA_StockUnitsID"] = ItemsRows[i]["OA_StockUnitsID"]; }catch{}
                    try { NewRow["Expense amount"] = ItemsRows[i]["Expense amount"]; }catch{}
                    try { NewRow["Invoice date"] = ItemsRows[i]["Invoice date"]; }catch{}
                    try { NewRow["Invoice number"] = ItemsRows[i]["Invoice number"]; }catch{}
                    try { NewRow["Invoice quantity"] = ItemsRows[i]["Invoice quantity"]; }catch{}
                    try { NewRow["Invoice amount"] = ItemsRows[i]["Invoice amount"]; }catch{}
                    try { NewRow["Invoice equivalent"] = ItemsRows[i]["Invoice equivalent"]; }catch{}
                    try { NewRow["Invoice equivalent2"] = ItemsRows[i]["Invoice equivalent2"]; }catch{}
                    try { NewRow["Invoice stock"] = ItemsRows[i]["Invoice stock"]; }catch{}
                    
                    ImportObject.InvoiceExpensesItemsView.Rows.Add(NewRow);                    
                }                
            }
            else
            {
                // On update, child rows are found by the loaded record's ID, so the file's
                // OA_TransactionsID must equal the database ID.
                ItemsRows = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + ImportObject.ID.ToString() + "'");
                if (ItemsRows.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyDORVOTRO_Tools.ErrorCommand, OA_BusinessObject.ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ActiveDatabase.ErrorsCount() - 1);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ActiveDatabase.ErrorsCount() - 1);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }
                for (i = 0; i < ItemsRows.Length; i++)
                {
                    int ManagerialEntriesID;
                    ManagerialEntriesID = MyDORVOTRO_Tools.GetIntValue(ItemsRows[i]["OA_ManagerialEntriesID"].ToString());
                    // Existing lines are matched by OA_ManagerialEntriesID: a match (RowIndex >=
                    // 0) is edited in place, otherwise a new line is created and added after it is
                    // filled.
                    int RowIndex = MyDORVOTRO_Tools.FindInDataTable(ImportObject.ItemsView, "OA_ManagerialEntriesID", ManagerialEntriesID.ToString(), 0, false);
                    DataRow NewRow;
                    if (RowIndex == -1)
                    {
                        NewRow = ImportObject.ItemsView.NewRow();
                    }
                    else
                    {
                        NewRow = ImportObject.ItemsView.Rows[RowIndex];
                    }
                    try { NewRow["Checked"] = true; }catch{}
                    try { NewRow["OA_TransactionsID"] = ItemsRows[i]["OA_TransactionsID"]; }catch{}
                    try { NewRow["OA_ItemsID"] = ItemsRows[i]["OA_ItemsID"]; }catch{}
                    try { NewRow["OA_StockUnitsID"] = ItemsRows[i]["OA_StockUnitsID"]; }catch{}
                    try { NewRow["Supplier item code"] = ItemsRows[i]["Supplier item code"]; }catch{}
                    try { NewRow["Supplier item name"] = ItemsRows[i]["Supplier item name"]; }catch{}
                    try { NewRow["Supplier item unit"] = ItemsRows[i]["Supplier item unit"]; }catch{}
                    try { NewRow["VATRate"] = ItemsRows[i]["VATRate"]; }catch{}
                    try { NewRow["ExciseRate"] = ItemsRows[i]["ExciseRate"]; }catch{}
                    try { NewRow["Quantity"] = ItemsRows[i]["Quantity"]; }catch{}
                    try { NewRow["Unit"] = ItemsRows[i]["Unit"]; }catch{}
                    try { NewRow["Price"] = ItemsRows[i]["Price"]; }catch{}
                    try { NewRow["VAT"] = ItemsRows[i]["VAT"]; }catch{}
                    try { NewRow["Excise"] = ItemsRows[i]["Excise"]; }catch{}
                    try { NewRow["Amount"] = ItemsRows[i]["Amount"]; }catch{}
                    try { NewRow["Is invoice expense"] = ItemsRows[i]["Is invoice expense"]; }catch{}
                    try { NewRow["Item type"] = ItemsRows[i]["Item type"]; }catch{}
                    try { NewRow["Register parent account"] = ItemsRows[i]["Register parent account"]; }catch{}
                    try { NewRow["Cost centre"] = ItemsRows[i]["Cost centre"]; }catch{}
                    try { NewRow["Comment"] = ItemsRows[i]["Comment"]; }catch{}
                    try { NewRow["Cost unit"] = ItemsRows[i]["Cost unit"]; }catch{}
                    
                    if (RowIndex == -1)
                    {
                        ImportObject.ItemsView.Rows.Add(NewRow);
                    }                    
                }

                ItemsRows = ImportedDataSet.Tables[2].Select("[OA_TransactionsID]= '" + ImportObject.ID.ToString() + "'");
                for (i = 0; i < ItemsRows.Length; i++)
                {
                    int InvoiceExpensesItemsID;
                    InvoiceExpensesItemsID = MyDORVOTRO_Tools.GetIntValue(ItemsRows[i]["OA_InvoiceExpensesItemsID"].ToString());
                    // Invoice expense lines are matched the same way, by
                    // OA_InvoiceExpensesItemsID.
                    int RowIndex = MyDORVOTRO_Tools.FindInDataTable(ImportObject.InvoiceExpensesItemsView, "OA_InvoiceExpensesItemsID", InvoiceExpensesItemsID.ToString(), 0, false);
                    DataRow NewRow;
                    if (RowIndex == -1)
                    {
                        NewRow = ImportObject.InvoiceExpensesItemsView.NewRow();
                    }
                    else
                    {
                        NewRow = ImportObject.InvoiceExpensesItemsView.Rows[RowIndex];
                    }
                    NewRow["Checked"] = true;
                    try { NewRow["OA_ItemsID"] = ItemsRows[i]["OA_ItemsID"]; }catch{}
                    try { NewRow["Expense amount"] = ItemsRows[i]["Expense amount"]; }catch{}
                    try { NewRow["Invoice date"] = ItemsRows[i]["Invoice date"]; }catch{}
                    try { NewRow["Invoice number"] = ItemsRows[i]["Invoice number"]; }catch{}
                    try { NewRow["Invoice quantity"] = ItemsRows[i]["Invoice quantity"]; }catch{}
                    try { NewRow["Invoice unit"] = ItemsRows[i]["Invoice unit"]; }catch{}
                    try { NewRow["Invoice amount"] = ItemsRows[i]["Invoice amount"]; }catch{}
                    try { NewRow["Invoice currency"] = ItemsRows[i]["Invoice currency"]; }catch{}
                    try { NewRow["Invoice equivalent"] = ItemsRows[i]["Invoice equivalent"]; }catch{}
                    try { NewRow["Invoice equivalent2"] = ItemsRows[i]["Invoice equivalent2"]; }catch{}
                    try { NewRow["Invoice stock"] = ItemsRows[i]["Invoice stock"]; }catch{}
                    try { NewRow["Unit"] = ItemsRows[i]["Unit"]; }catch{}
                    
                    if (RowIndex == -1)
                    {
                        ImportObject.InvoiceExpensesItemsView.Rows.Add(NewRow);
                    }
                }
            }

            // Removes every line left unchecked and renumbers the item lines from 1. Example:
            // existing item lines A, B, C where the file supplies A and C: B is deleted, A gets
            // SequenceNumber 1 and C gets 2.
            int j = 0;
            for (i = 0; i < ImportObject.ItemsView.Rows.Count; i++)
            {
                if (!MyDORVOTRO_Tools.GetBooleanValue(ImportObject.ItemsView.Rows[i]["Checked"].ToString()))
                {
                    ImportObject.ItemsView.Rows[i].Delete();
                }
                else
                {
                    j++;
                    ImportObject.ItemsView.Rows[i]["SequenceNumber"] = j;
                }
            }
            for (i = 0; i < ImportObject.InvoiceExpensesItemsView.Rows.Count; i++)
            {
                if (!MyDORVOTRO_Tools.GetBooleanValue(ImportObject.InvoiceExpensesItemsView.Rows[i]["Checked"].ToString()))
                {
                    ImportObject.InvoiceExpensesItemsView.Rows[i].Delete();
                }
            }
            // AcceptChanges commits the Delete marks, so deleted lines leave the tables and the
            // remaining lines count as unchanged rows.
            ImportObject.ItemsView.AcceptChanges();
            ImportObject.InvoiceExpensesItemsView.AcceptChanges();
            // Any error logged so far, including bad dates or invoice-expense flags, fails the row
            // before entries are created or cleared.
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            if (IsImport)
            {
                if (HasEntries)
                {
                    ImportObject.CreateTransactionEntries();
                }
                else
                {
                    ImportObject.ClearTransactionEntries();
                }
            }
            else
            {
                // On paste, a source with ReflectInformationInEntries set gets entries.
                // Otherwise the user is asked once per paste, and the answer holds for the rest of
                // the rows in that paste.
                if (!ImportObject.ReflectInformationInEntries)
                {
                    if (FistrQuesTionInPaste)
                    {
                        // With "do not show" saved, the stored answer is read from a second
                        // setting instead of asking; otherwise the question dialog's OK means
                        // create entries.
                        bool DoNotShowMessage = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormAcceptOperationUpdate-CreateEntries", "False", MyDORVOTRO_Interface, true));
                        if (!DoNotShowMessage)
                        {
                            FormManagerialEntryQuestion MyFormManagerialEntryQuestion = new FormManagerialEntryQuestion("FormAcceptOperationUpdate", ActiveDatabase, MyDORVOTRO_Interface, false);
                            if (MyFormManagerialEntryQuestion.ShowDialog() == DialogResult.OK)
                            {
                                CreateEntriesInCasePaste = true;
                            }
                        }
                        else
                        {
                            CreateEntriesInCasePaste = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", "FormAcceptOperationUpdate-CreateEntries. Always create accounting entries.", "False", MyDORVOTRO_Interface, true));
                        }
                    }
                    FistrQuesTionInPaste = false;
                }
                if (ImportObject.ReflectInformationInEntries || CreateEntriesInCasePaste)
                {
                    ImportObject.CreateTransactionEntries();
                }
            }            
            // Creating or clearing entries can log errors too, which fail the row here.
            if (ActiveDatabase.IsError())
            {
                return false;
            }
            return true;
        }

        private void dataTreeGridView1_BeforeCopy(object sender, VELVETRO.BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, VELVETRO.BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        private void dataTreeGridView1_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
        }

        /// <summary>
        /// Closes the progress bar opened by dataTreeGridView1_BeforeStartDelete once the grid
        /// finishes deleting.
        /// </summary>
        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the binary documents of the current record as a modal dialog, then re-reads that
        /// record's grid row so changes show at once. With no current row nothing happens.
        /// </summary>
        private void ShowAttach() 
        {
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            int GetID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyAcceptOperation.IDFieldName].ToString());
            FormBinaryDocuments MyFormBinaryDocuments = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, GetID);
            MyFormBinaryDocuments.ShowDialog();
            MyAcceptOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyAcceptOperation.ViewName, MyAcceptOperation.IDFieldName, GetID);
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, VELVETRO.BeforeShowAttachArgs e)
        {
            ShowAttach();
        }        

        /// <summary>
        /// Replaces the numeric "Owner VAT type" and "DebitorCreditor VAT type" values with the
        /// translated names from VATTypes. Example: a stored 2 shows VATTypes[3]; values outside -1
        /// to 2 are left as they are. Any exception while reading the cell is absorbed so
        /// formatting never fails.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int VATType = 0;
            try
            {
                DataGridViewRow Currentrow = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Owner VAT type":
                        VATType = MyDORVOTRO_Tools.GetIntValue(Currentrow.Cells["Owner VAT type"].Value.ToString());
                        if (VATType >= -1 && VATType <= 2)
                        {
                            e.Value = VATTypes[VATType + 1];
                        }
                        break;
                    case "DebitorCreditor VAT type":
                        VATType = MyDORVOTRO_Tools.GetIntValue(Currentrow.Cells["DebitorCreditor VAT type"].Value.ToString());
                        if (VATType >= -1 && VATType <= 2)
                        {
                            e.Value = VATTypes[VATType + 1];
                        }
                        break;
                }
            }
            catch
            {
            }
        }

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        /// <summary>
        /// Opens the change log for the current record instead of the grid's own log; a negative
        /// RowIndex gives ID 0. The log form's restore request goes to EventMaintRestoreLog.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, VELVETRO.BeforeShowLogArgs e)
        {
            e.Cancel = true;
            int GetID = 0;
            if (e.RowIndex >= 0)
            {
                GetID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }
            MyFormRecordLog = new VELVETRO.FormRecordLog(MyDORVOTRO_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", GetID, true, "");
            MyFormRecordLog.BeforeFormRestoreLog += new VELVETRO.BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            MyFormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            MyFormRecordLog.Show();
        }

        /// <summary>
        /// Restores logged operations through MyJaldaDorTools; removing the handler before adding
        /// it keeps exactly one subscription however often a restore runs, so GetRestoredRecord
        /// runs once per raised event.
        /// </summary>
        private void EventMaintRestoreLog(System.Object selder, VELVETRO.BeforeFormRestoreLogArgs e)
        {
            MyJaldaDorTools.AfterRestoreLog -= new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorTools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            MyJaldaDorTools.RestoreOperationFromLog(ActiveDatabase, MyDORVOTRO_Interface, e.LogIDs, "AcceptOperation");
        }

        /// <summary>
        /// Adds a row for the restored record holding only its ID, fills it from the view,
        /// refreshes the statistics and moves the cursor to it in the current column.
        /// </summary>
        private void GetRestoredRecord(System.Object selder, AfterRestoreLogArgs e)
        {
            int Col_Index = dataTreeGridView1.GetGridViewColIndex();
            DataRow NewRow_ = dataTreeGridView1.SourceDataTable.NewRow();
            NewRow_[MyAcceptOperation.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(NewRow_);
            MyAcceptOperation.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyAcceptOperation.ViewName, MyAcceptOperation.IDFieldName, e.IDValue);
            int Row_Index = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyAcceptOperation.IDFieldName, e.IDValue.ToString(), 0, false, false);
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(Col_Index, Row_Index);
            dataTreeGridView1.Focus();
        }
        
    }
}
