using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using System.IO;

namespace JaldaDor
{
    public partial class FormOrdersToSupplyers : Form, TranslateMDI
    {
        #region "Delegates"
        /// <summary>
        /// Raised from FormClosing with the chosen IDs and whether Choose was pressed, so the code
        /// that opened this window can read the outcome.
        /// </summary>
        public event GetOrdersToSupplyersIDEventHandler GetOrdersToSupplyersID;
        /// <summary>
        /// Raises the event only when a handler is attached; with none, closing the form passes the
        /// result nowhere.
        /// </summary>
        protected virtual void OnGetOrdersToSupplyersID(GetOrdersToSupplyersIDEventArgs e)
        {
            if (GetOrdersToSupplyersID != null)
                GetOrdersToSupplyersID(this, e);
        }
        #endregion

        #region "Variables"
        /// <summary>
        /// True only while the import dialog opened from the toolbar or menu is showing; the import
        /// itself runs inside that call through ImporFormOKClick.
        /// </summary>
        private bool IsExportImport;
        private string DBName;
        /// <summary>
        /// Menu identifier handed to the grid in SetDataSourse together with the toolstrips and the
        /// Tools menu.
        /// </summary>
        private string TaskMenuGUID = "BCF7EFDB-4A3A-44AC-8387-738F9C3A86F9";
        /// <summary>
        /// Two comma-separated column lists, the first for the order header table and the second
        /// for the item table. An imported file must bring exactly this many tables, and the same
        /// lists label the exported columns and the import result form.
        /// </summary>
        private string[] ColumnNamesForImport = new string[] { "OA_TransactionsID,Document date,Due date,Seller code,Supplier code,Supplier address,Receiver address,Cost centre,Comment,Document number,Currency,Rate,Is rate fixed,Status", "OA_TransactionsID,OA_ManagerialEntriesID,OA_TransactionsID,OA_ItemsID,Supplier item code,Supplier item name,Supplier item unit,VATRate,ExciseRate,Quantity,Unit,Price,VAT,Excise,Amount,Item type,Register parent account,Quantity in register unit,Cost centre,Comment" };
        /// <summary>
        /// Translated names for VATTypeENUM values -1 to 2, stored at index value plus one; Init
        /// fills them and CellFormatting reads them.
        /// </summary>
        private string[] VATTypes = new string[4];
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private OrdersToSupplyers MyOrdersToSupplyers = new OrdersToSupplyers();
        private DataBase ActiveDatabase;
        /// <summary>
        /// Rows as loaded by ListFillData in Init and reloaded by RefreshGrid; the grid receives it
        /// through SetDataSourse and through e.pDatatable in the refresh and filter events.
        /// </summary>
        private DataTable DataTable = new DataTable();
        /// <summary>
        /// Filter kept as XML for the settings and the grid; Filter holds the WHERE text derived
        /// from it with GetWHERE_From_FilterXML, and SORT_String the sort text used by every
        /// reload.
        /// </summary>
        private string FilterXML = "";
        private string SORT_String = "";
        private string Filter = "";
        /// <summary>
        /// Set by TranslateMDIForm; the VAT name translation in Init and the delete error message
        /// both need it to be set first.
        /// </summary>
        private System.Resources.ResourceManager LocRM;
        private bool isDBCompactEdition;

        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        /// <summary>
        /// Decides whether Choose and Close are shown outside MDI mode and whether Enter acts as
        /// Choose; the first constructor leaves it false.
        /// </summary>
        private bool ShowChooseButton;
        private OA_InterfaceOptions.OAFormShowModeENUM OAFormShowMode;
        /// <summary>
        /// Comma-separated IDs: on entry the rows Load marks as selected, after Choose the rows
        /// picked. SelectedID keeps the last of the picked IDs as an integer.
        /// </summary>
        public string SelectedIDs = "";
        public Int32 SelectedID = 0;
        /// <summary>
        /// Set only by Choose and passed on by FormClosing, so closing by Close, Escape or the
        /// window frame reports false.
        /// </summary>
        private bool OKClicked;
        private bool FistrQuesTionInPaste;
        private bool CreateEntriesInCasePaste;
        #endregion

        #region "Initialization"
        /// <summary>
        /// Opens with no preset filter, sort or selection; ShowChooseButton stays false, so outside
        /// MDI mode Init hides the Choose and Close buttons.
        /// </summary>
        public FormOrdersToSupplyers(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
                                  DataBase pActiveDatabase,
                                  OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
        {
            // The database kind decides which of the two connection fields gets assigned; the
            // other stays null.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            OAFormShowMode = pOAFormShowMode;

            ActiveDatabase = pActiveDatabase;
            DBName = pActiveDatabase.DatabaseName;
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;

            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyORIS_Interface = pORIS_Interface;

            // The controls must exist before Init, since Init moves, sizes and configures them.
            InitializeComponent();
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // A failure inside Init is logged into the database error list instead of being
                // thrown, so the form still opens and Load shows the logged errors.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Information, Name, Name, "", "", 0);
            }

        }

        /// <summary>
        /// Opens with an optional preselection, a filter given as filter XML (Init turns it into
        /// WHERE text), a sort text and a flag for showing the Choose button.
        /// </summary>
        public FormOrdersToSupplyers(OA_InterfaceOptions.OAFormShowModeENUM pOAFormShowMode,
                                 DataBase pActiveDatabase,
                                 OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
                                  string pSelectedIDs = "",
                                  string pFilter_String = "",
                                  string pSORT_String = "",
                                  bool pShowChooseButton = true)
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
            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();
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
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Information, Name, Name, "", "", 0);
            }

        }

        /// <summary>
        /// Lays out the controls for the show mode, switches on the grid features, loads the list
        /// with the current filter and sort, binds it to the grid and prepares translations; both
        /// constructors call it right after InitializeComponent.
        /// </summary>
        private void Init()
        {
            // As an MDI child the local Choose and Close buttons are hidden and the grid is docked
            // to fill the whole window.
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MinimumSize = new Size(0, 0);
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                dataTreeGridView1.Dock = DockStyle.Fill;
            }
            else
            {
                // The three toolstrips are shown side by side, each starting where the previous
                // one ends, with the grid placed right under the first.
                toolStripAction.Visible = toolStripTools.Visible = toolStripMiscellaneous.Visible = true;
                toolStripAction.AutoSize = toolStripTools.AutoSize = toolStripMiscellaneous.AutoSize = false;

                toolStripTools.Location = new System.Drawing.Point(toolStripAction.Location.X + toolStripAction.Width, 0);
                toolStripMiscellaneous.Location = new System.Drawing.Point(toolStripTools.Location.X + toolStripTools.Width, 0);

                dataTreeGridView1.Location = new System.Drawing.Point(0, toolStripAction.Location.Y + toolStripAction.Height);
                // The grid ends 2 pixels above the buttons, or also covers their row when they are
                // hidden. With the designer's sizes (buttons at 389, 24 high, toolstrip 25 high at
                // 0) that is 389 - 0 - 25 - 2 = 362 pixels with buttons, or 362 + 24 = 386
                // without.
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

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                // Only the current cursor changes in MDI mode, leaving the rest of the application
                // usable during the load.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                MinimumSize = new System.Drawing.Size(0, 0);
                // MDI mode restores the last filter and sort saved by FormClosing under the key
                // form name + "/" + database name, so each database keeps its own.
                FilterXML = MyVELVETRO_Tools.GetSetting("CurrentFilter", Name + "/" + DBName, "", MyORIS_Interface, true);
                if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
                {
                    Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
                }
                SORT_String = MyVELVETRO_Tools.GetSetting("CurrentSort", Name + "/" + DBName, "", MyORIS_Interface, true);
            }
            else
            {
                MinimizeBox = false;
                // Outside MDI mode a wait cursor is set application-wide, and DoEvents lets it
                // show before the blocking load.
                System.Windows.Forms.Application.UseWaitCursor = true;
                System.Windows.Forms.Application.DoEvents();
                // Here the constructor's filter argument is filter XML; it is kept as FilterXML
                // and converted into the WHERE text.
                FilterXML = Filter;
                Filter = MyVELVETRO_Tools.GetWHERE_From_FilterXML(FilterXML);
            }

            // A false result shows the logged errors, but Init still goes on and binds whatever
            // the table holds.
            if (!MyOrdersToSupplyers.ListFillData(ActiveDatabase, ref DataTable, 0, Filter, SORT_String, false))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Export and translation settings are set before SetDataSourse so they are in place
            // when the grid is bound.
            dataTreeGridView1.exportCheckBoxAddRelationHyperlinks = true;
            dataTreeGridView1.DLL_NameForTranslate = this.GetType().Namespace;

            // The toolstrips and the Tools menu are passed along so the grid manages those items
            // together with the data.
            dataTreeGridView1.SetDataSourse(DataTable, ActiveDatabase, null, MyOrdersToSupplyers.ViewName, Name, MyORIS_Interface, FilterXML, SORT_String, toolStripTools, toolStripMiscellaneous, toolsToolStripMenuItem, TaskMenuGUID);
            // Translation has to come before the VAT loop below, because it sets LocRM, which that
            // loop uses.
            TranslateMDIForm(); //Need to translate following columns headers
            // i runs 0 to 3 and the cast uses i - 1, so VATTypes[0] holds the name for value -1
            // and VATTypes[3] the name for value 2.
            for (int i = 0; i < 4; i++)
            {
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(((VATTypeENUM)(i - 1)).ToString(), LocRM);
            }

            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            else
            {
                System.Windows.Forms.Application.UseWaitCursor = false;
            }
            // Shows any errors still queued from this setup.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Reloads the list with the current Filter and SORT_String; the callers then give
        /// DataTable back to the grid.
        /// </summary>
        private void RefreshGrid()
        {
            // The old table is dropped first so the optional collection, run when EnableLaunchGCC
            // is "1", can reclaim it before the reload.
            DataTable = null;
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
            MyOrdersToSupplyers.ListRefresh(ref DataTable, Filter, SORT_String, false);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        public void TranslateMDIForm()
        {
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface);
        }

        /// <summary>
        /// Restores saved form options, shows queued errors such as those logged by Init, focuses
        /// the inner grid and marks the rows whose IDs came in SelectedIDs.
        /// </summary>
        private void FormOrdersToSupplyers_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            // The inner grid gets focus before the selection is set, so keyboard use starts on the
            // marked rows.
            dataTreeGridView1.treeGridView1.Select();
            MyVELVETRO_Tools.SelectMultipleCellsByID(MyORIS_Tools.GetStringValue(SelectedIDs), dataTreeGridView1, MyOrdersToSupplyers.IDFieldName);
        }

        #endregion

        #region "Service"
        /// <summary>
        /// In MDI mode the filter and sort are saved under the same key that Init reads; style and
        /// form options are saved in every mode, and the opener is then told what was chosen.
        /// </summary>
        private void FormOrdersToSupplyers_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm)
            {
                MyVELVETRO_Tools.SetSetting("CurrentFilter", Name + "/" + DBName, FilterXML, MyORIS_Interface);
                MyVELVETRO_Tools.SetSetting("CurrentSort", Name + "/" + DBName, SORT_String, MyORIS_Interface);
            }
            dataTreeGridView1.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyORIS_Interface);
            OnGetOrdersToSupplyersID(new GetOrdersToSupplyersIDEventArgs(SelectedIDs, OKClicked)); //Delegate Call
        }

        /// <summary>
        /// The grid built a new filter: its XML is kept, the WHERE text derived, the list reloaded
        /// and the new table handed back to the grid.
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
        /// The grid's own insert is cancelled and the update form opens instead; a duplicate comes
        /// the same way and carries the current row's ID.
        /// </summary>
        private void dataTreeGridView1_BeforeInsert(object sender, BeforeInsertArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(0, e.AddChild, e.Duplicate);
        }

        /// <summary>
        /// Refresh requests from the grid reload from the database with the stored filter and sort,
        /// and the fresh table goes back through e.pDatatable.
        /// </summary>
        private void dataTreeGridView1_BeforeRefreshGrid(object sender, BeforeRefreshGridArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            RefreshGrid();
            e.pDatatable = DataTable;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Deletes the record at e.RowIndex through the business object. Progress is started when
        /// IsProgressStart is set, sized to RowsForDelete, moved on with each call and finished in
        /// AfterEndDelete.
        /// </summary>
        private void dataTreeGridView1_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {
            if (e.IsProgressStart)
            {
                MyORIS_Interface.ProgressStart(e.RowsForDelete.Length, "");
            }
            if (!MyOrdersToSupplyers.Delete(int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex][MyOrdersToSupplyers.IDFieldName].ToString()), ActiveDatabase, true))
            {
                MyORIS_Interface.ProgressFinish();
                // A failed delete closes the progress, cancels the grid's deletion and shows the
                // reason, using the resource name from LocRM.
                e.Cancel = true;
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
            }
            MyORIS_Interface.Progress(-1);
        }

        /// <summary>
        /// Editing also goes to the update form, as action 1 on the current row.
        /// </summary>
        private void dataTreeGridView1_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            e.Cancel = true;
            CallFormUpdate(1, false, false);
        }

        /// <summary>
        /// Collects the IDs of all selected rows: for rows with IDs 5 and 9, SelectedIDs becomes
        /// "5,9" and SelectedID 9. With nothing selected, the grid raises its alert and the form
        /// stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SelectedIDs = "";
            int[] ChoosenIndexes = dataTreeGridView1.GetSelectedRowIndexes();
            if (ChoosenIndexes != null && ChoosenIndexes.Length > 0)
            {
                for (int i = 0; i < ChoosenIndexes.Length; i++)
                {
                    if (SelectedIDs != "") SelectedIDs = SelectedIDs + ",";
                    SelectedIDs = SelectedIDs + dataTreeGridView1.SourceDataTable.Rows[ChoosenIndexes[i]][MyOrdersToSupplyers.IDFieldName].ToString();
                    SelectedID = MyORIS_Tools.GetIntValue(dataTreeGridView1.SourceDataTable.Rows[ChoosenIndexes[i]][MyOrdersToSupplyers.IDFieldName].ToString());
                }
            }
            if (ChoosenIndexes == null || ChoosenIndexes.Length == 0)
            {
                dataTreeGridView1.AlarmIsReaqired();
                return;
            }
            // Set before Close so that FormClosing reports a confirmed choice through the event.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the update form without blocking; action 0 inserts, 1 updates and 2 returns at
        /// once. Update and duplicate need a current row and read its ID; a plain insert passes ID
        /// 0. The saved result comes back through GetUpdateID.
        /// </summary>
        private void CallFormUpdate(int pUpdateAction, bool AddChild, bool Duplicate)
        {
            if (pUpdateAction == 2) return;

            var MyColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            var MyRowIndex = dataTreeGridView1.GetGridViewRowIndex();

            var TransactionID = 0;
            if (pUpdateAction > 0 || Duplicate)
            {
                if (dataTreeGridView1.CurrentRowIndex == -1)
                {
                    return;
                }
                else
                {
                    // The ID comes from the grid's source table at CurrentRowIndex, read from the
                    // business object's ID column.
                    TransactionID = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyOrdersToSupplyers.IDFieldName].ToString());
                }
            }

            var Frm = new FormOrdersToSupplyersUpdate(pUpdateAction, TransactionID, ActiveDatabase, MyORIS_Interface, null, 0);
            // Subscribed before Show, so the update form's result reaches GetUpdateID; setting
            // Owner keeps the update form tied to this window.
            Frm.GetOrdersToSupplyersUpdateID += new GetOrdersToSupplyersUpdateIDEventHandler(GetUpdateID);
            Frm.Owner = this;
            Frm.Show();

        }

        //Delegate Target
        private void GetUpdateID(object selder, GetOrdersToSupplyersUpdateIDEventArgs e)
        {
            // Only a confirmed save changes the grid. An insert first gets a placeholder row
            // holding just the new ID; ListSynchronizeOneRecord then fills that row, or refreshes
            // the existing one after an update, from the view, and the cursor moves onto it while
            // keeping the column.
            if (e.OKClicked == true)
            {
                int MyColumnIndex = dataTreeGridView1.GetGridViewColIndex();
                if (e.UpdateAction == 0)
                {
                    DataRow Row = dataTreeGridView1.SourceDataTable.NewRow();
                    Row[MyOrdersToSupplyers.IDFieldName] = MyORIS_Tools.GetIntValue(e.IDValue);
                    dataTreeGridView1.SourceDataTable.Rows.Add(Row);
                }
                MyOrdersToSupplyers.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyOrdersToSupplyers.ViewName, MyOrdersToSupplyers.IDFieldName, MyORIS_Tools.GetIntValue(e.IDValue));
                var SelectedRow = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyOrdersToSupplyers.IDFieldName, e.IDValue, 0, false, false);
                dataTreeGridView1.RefreshStatistics();
                dataTreeGridView1.SetCursor(MyColumnIndex, SelectedRow);
                dataTreeGridView1.Focus();
            }
        }

        #endregion

        #region "Menus Actions"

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
            // IsExportImport brackets the dialog call; ImporFormOKClick runs during it once the
            // user confirms.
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
        /// Reads the chosen file into a DataSet, imports it record by record, then loads the saved
        /// records back, merges them into the grid, opens the result form and moves to the first
        /// imported record.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            var ImportedResultsDataSet = new DataSet();
            var MyImportData = new ImportData();
            var ImportObject = new OrdersToSupplyers();
            bool ToReturn = true;
            bool Succeeded = true;

            // ToReturn tells whether the file could be read; Succeeded whether the import got past
            // the table and column checks. Failures of single records are only written into the
            // result columns.
            ToReturn = MyImportData.ImportDataSet(MyORIS_Interface, ref ImportedResultsDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);

            if (ToReturn)
            {
                Succeeded = ListImportData(ActiveDatabase, ImportedResultsDataSet, e.InsertImportedRecords, ImportObject);
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;
            // An unreadable file is shown with the reader's own error text, while a failed import
            // shows the errors logged in the database.
            if (!ToReturn)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", "VELVETRO");
                return;
            }
            else if (!Succeeded)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            //Show Import Result Form and set positon in Main grid
            var TmpDataTable = ImportObject.GetDataTable(ActiveDatabase, 0, ImportObject.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(ImportedResultsDataSet.Tables[0], ImportObject.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "", 0);
            // TmpDataTable holds the records picked out through the import result's
            // OA_ImportSucceeded column; they are merged into the grid before the result form
            // opens.
            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(TmpDataTable, ref dataTreeGridView1, ImportObject.IDFieldName))
            {
                var FormFormImportResult = new FormFormImportResult(ImportedResultsDataSet, MyORIS_Interface, dataTreeGridView1, MyOrdersToSupplyers.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                FormFormImportResult.Owner = MyVELVETRO_Tools.GetParentForm(this);
                FormFormImportResult.Show();
                // When no record was loaded, Rows[0] throws and the empty catch leaves the cursor
                // where it was.
                try
                {
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, ImportObject.IDFieldName, TmpDataTable.Rows[0][ImportObject.IDFieldName].ToString(), -1, true, false);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Imports each header row of Tables[0] with its items from Tables[1]. Returns false only
        /// when the table count or columns fail the checks, and true for an empty header table;
        /// failures of single records go into that row's OA_Import* columns for the result form.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords, OrdersToSupplyers ImportObject)
        {
            // With the wrong table count, CheckImportDataSetColumns logs the count error and
            // returns false before Tables[1] is touched.
            if (ColumnNamesForImport.Length != ImportedDataSet.Tables.Count) return CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords);
            // Column headers translated in the file are mapped back to the internal names listed
            // in ColumnNamesForImport.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);

            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords)) return false;
            if (ImportedDataSet.Tables[0].Rows.Count == 0) return true;

            // Progress counts header rows only; the items of each order are processed inside its
            // row.
            MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");

            bool ToReturn = true;
            var ImportCounter = 0;

            // Result columns added to the header table; ImporFormOKClick and the result form read
            // them afterwards.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(System.Boolean));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(System.String));
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(System.String));
            ImportedDataSet.Tables[0].Columns.Add("OA_ResourceDLL_ForTranslation", typeof(System.String));

            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                row["OA_ImportSucceeded"] = false;
                MyORIS_Interface.Progress(ImportCounter);
                ImportCounter = ImportCounter + 1;

                // The order of the && terms matters: the object is created or loaded first, then
                // filled, and Update runs only when both succeed.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, InsertImportedRecords) && ImportObject.Update())
                {
                    {
                        // The saved ID is written back into the row, so the grid sync and the
                        // result form can find a newly inserted record.
                        row[ImportObject.IDFieldName] = ImportObject.ID;
                        row["OA_ImportSucceeded"] = true;
                    }
                }
                else
                {
                    // The last logged error is copied into the row, and the error list is cleared
                    // so the next row's checks start empty.
                    var errorRow = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (errorRow > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(errorRow);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(errorRow);
                        row["OA_ResourceDLL_ForTranslation"] = ActiveDatabase.ResourceDLL_ForTranslation(errorRow);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }

                }
            }
            MyORIS_Interface.ProgressFinish();

            return ToReturn;
        }

        /// <summary>
        /// Prepares ImportObject for one row: a new record when inserting, otherwise the existing
        /// record with the row's ID. Returns false if that fails, leaving the reason in the
        /// database error list.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, OrdersToSupplyers ImportObject)
        {
            if (InsertImportedRecords)
            {
                if (!ImportObject.AddNew(ActiveDatabase)) return false;
            }
            else
            {
                if (!ImportObject.Get(MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString()), ActiveDatabase, true)) return false;
            }
            return true;
        }

        /// <summary>
        /// Requires exactly ColumnNamesForImport.Length tables, two here, and then checks the
        /// columns of each table.
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                // The message carries both counts, for example [3] against [2] for a file with one
                // table too many.
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> [" + ColumnNamesForImport.Length + "].", MyORIS_Interface.GetInterfaceErrorDescription(1), "", ErrorTypeENUM.ErrorType_Information, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport)) return false;
            }
            return true;
        }

        /// <summary>
        /// Each table must hold an OA_TransactionsID column, which links item rows to their header
        /// row.
        /// </summary>
        private bool CheckImportDataTableColumns(DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {

            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_TransactionsID"))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_TransactionsID", "", ErrorTypeENUM.ErrorType_Information, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The form sees keys before the grid because KeyPreview is set. Nothing happens in MDI
        /// mode; otherwise Escape closes and Enter acts as Choose when the buttons are in use, both
        /// only when DetectFocusOnFormControll allows it.
        /// </summary>
        private void FormOrdersToSupplyers_KeyDown(object sender, KeyEventArgs e)
        {
            if (OAFormShowMode == OA_InterfaceOptions.OAFormShowModeENUM.MDIChildForm) return;
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Only stores the sort; it takes effect on the next reload, since RefreshGrid passes
        /// SORT_String to ListRefresh.
        /// </summary>
        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            SORT_String = e.SortResult;
        }

        /// <summary>
        /// Only a newly created style is saved at once; the current style is saved again when the
        /// form closes.
        /// </summary>
        private void dataTreeGridView1_AfterSetStyle(object sender, AfterSetStyleArgs e)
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

        #endregion

        #region "Drill down"
        /// <summary>
        /// Handles values returned from drill-down forms: "-1" asks for a full refresh, any other
        /// value is a comma-separated ID list whose records are reloaded and merged into the grid.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            if (e.ReturnValue.Trim() == "-1")//Refresh
            {
                // The grid is refreshed through Invoke, so the work runs on the grid's thread when
                // the event comes from another one.
                if (dataTreeGridView1.InvokeRequired)
                {
                    dataTreeGridView1.Invoke(new MethodInvoker(() => { dataTreeGridView1.RefreshGrid(); }));
                }
                return;
            }

            OrdersToSupplyers ForSyncronization = new OrdersToSupplyers();
            DataTable TMPDataTable = new DataTable();
            // Loads only the returned IDs; if ShowErrorMessage returns true after that load,
            // nothing is merged.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "", false);
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true))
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
                dataTreeGridView1.Invoke(new MethodInvoker(
                    () =>
                    {
                        DataTable MyDataTable = dataTreeGridView1.SourceDataTable;
                        for (int i = 0; i < ReturnValues.Length; i++)
                        {
                            // Each returned ID's row is updated or added in the grid's source
                            // table from TMPDataTable, then the grid repaints and the current cell
                            // moves to the first returned ID.
                            MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref MyDataTable, ForSyncronization.IDFieldName, ReturnValues[i]);
                        }
                        dataTreeGridView1.Refresh();
                        dataTreeGridView1.SetCurrentCellByID(MyORIS_Tools.GetIntValue(ReturnValues[0]), ForSyncronization.IDFieldName);
                    }));
            }
        }

        private void toolStripButtonDrillDown_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the drill-down split button opens its list too, not only
            // the arrow.
            toolStripButtonDrillDown.ShowDropDown();
        }

        #endregion

        #region "Export"

        /// <summary>
        /// Replaces the grid's export: orders and their items are reloaded from the database, for
        /// the current filter or only for the selected rows, and the header and item tables are
        /// written with ExportData.
        /// </summary>
        private void dataTreeGridView1_BeforeStartExport(object sender, BeforeStartExportArgs e)
        {
            e.Cancel = true;
            var FilterExport = new OrdersToSupplyers();
            string FilterString = Filter;
            if (e.ExportSelectedRecords)
            {
                // For selected records the stored filter is replaced by an ID IN (...) list taken
                // from the grid's export table.
                FilterString = FilterExport.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(e.DataTableForExport, FilterExport.IDFieldName, true) + ")";
            }

            DataTable TmpDataTable = new DataTable();
            // After this load the export reads FilterExport.ListDataSet, whose first table holds
            // headers and second table items.
            if (!FilterExport.ListFillData(ActiveDatabase, ref TmpDataTable, 0, FilterString, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            ExportData MyExportData = new ExportData();

            // With visible columns only, the header table follows the grid's column order and
            // visibility, and the item table follows the saved style of the update form's item
            // grid, keeping the ID and the two link columns.
            if (e.ExportVisibleColumns)
            {
                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(FilterExport.ListDataSet.Tables[0], FilterExport.IDFieldName, dataTreeGridView1.treeGridView1);

                string FormStyle = dataTreeGridView1.GetGridStyleXML("FormOrdersToSupplyersUpdate/OrdersToSupplyersItems/MDI", MyORIS_Interface, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection);

                var ColumnsDisplayIndexFromStyle = MyVELVETRO_Tools.GetColumnsByDisplayIndexFromStyle(FormStyle);
                var NotVisibleColumns = MyVELVETRO_Tools.GetNotVisibleColumnFromStyle(FormStyle);

                MyVELVETRO_Tools.ReorderAndRemoveTableColumns(FilterExport.ListDataSet.Tables[1], FilterExport.IDFieldName + ",OA_ManagerialEntriesID,OA_ItemsID", null, ColumnsDisplayIndexFromStyle, NotVisibleColumns);
            }
            //Export DataSet
            if (!MyExportData.ExportDataSet(MyORIS_Interface, FilterExport.ListDataSet, e.ExportType, e.ExportFilePathAndName, ColumnNamesForImport, true, false, true, e.AdddRelationHyperlins, FilterExport.IDFieldName, "", this.GetType().Namespace))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
        }
        #endregion

        #region "Copy-Paste"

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
        /// Reloads the selected orders by ID, with their items, into ListDataSet and puts that
        /// DataSet on the clipboard under the format name "System.Data.DataSet".
        /// </summary>
        private void CopyToClipboard()
        {
            DataTable TMPDataTable = new DataTable();

            TMPDataTable = dataTreeGridView1.GetDataTableBySelectedRows();
            var BO = new OrdersToSupplyers();
            string FilterString = Filter;
            FilterString = BO.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(TMPDataTable, BO.IDFieldName, true) + ")";
            DataTable ListDataTable = new DataTable();
            if (!BO.ListFillData(ActiveDatabase, ref ListDataTable, 0, FilterString, SORT_String, true))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            DataSet MyDataSet = BO.ListDataSet;
            // The format name is the DataSet type's full name, which is what PasteFromClipboard
            // checks for.
            Clipboard.SetDataObject(new DataObject("System.Data.DataSet", MyDataSet));

        }

        /// <summary>
        /// Pastes only when the clipboard holds a DataSet; an empty clipboard falls back to a blank
        /// DataObject, which fails the check and returns.
        /// </summary>
        private void PasteFromClipboard()
        {
            var dataObject = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();
            DataSet ClipBoardDataSet;
            if (dataObject.GetDataPresent(typeof(System.Data.DataSet)) == true)
            {
                ClipBoardDataSet = (System.Data.DataSet)dataObject.GetData(typeof(System.Data.DataSet));
            }
            else
            {
                return;
            }
            ListPasteData(ActiveDatabase, ClipBoardDataSet);
        }

        /// <summary>
        /// Creates a new order from each header row of the pasted DataSet, with items from its
        /// second table, and appends every saved order to the grid.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            if (PastedDataSet.Tables.Count == 0)
            {
                return;
            }

            var TotalRows = PastedDataSet.Tables[0].Rows.Count;
            if (TotalRows == 0)
            {
                return;
            }

            MyORIS_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int ProgressViewCounter = 0;

            OrdersToSupplyers ImportObject = new OrdersToSupplyers();
            // Errors are moved into PasteErrors before each record, so the IsError check in
            // fillPropertiesFromImportRow sees only that record's errors; all of them are put back
            // at the end and shown together.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            var CurrentColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            var DataTableCountBeforeUpdate = dataTreeGridView1.SourceDataTable.Rows.Count;
            FistrQuesTionInPaste = true;
            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyORIS_Interface.Progress(ProgressViewCounter);
                ProgressViewCounter = ProgressViewCounter + 1;
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                // Paste always inserts, since DetectCodeAndParent is called with true and so calls
                // AddNew. A failed AddNew skips the row; its error is collected on the next pass
                // or at the end.
                if (!DetectCodeAndParent(row, true, ImportObject))
                {
                    continue;
                }

                // IsImport false: items are matched by the pasted row's OA_TransactionsID, Status
                // is not copied, and a missing item set logs nothing, because pasted rows have no
                // OA_Import* columns.
                if (fillPropertiesFromImportRow(row, PastedDataSet, ImportObject, true, false) && ImportObject.Update())
                {
                    // Placeholder row with the new ID and document number;
                    // ListSynchronizeOneRecord fills the remaining columns from the view.
                    DataRow TmpRow = dataTreeGridView1.SourceDataTable.NewRow();
                    TmpRow[ImportObject.IDFieldName] = ImportObject.ID;
                    TmpRow["Document number"] = ImportObject.DocumentNumber;
                    dataTreeGridView1.SourceDataTable.Rows.Add(TmpRow);

                    ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);
                }
            }

            dataTreeGridView1.RefreshStatistics();
            // The cursor goes to the first pasted row, whose index equals the row count taken
            // before pasting.
            dataTreeGridView1.SetCurrentCell(CurrentColumnIndex, DataTableCountBeforeUpdate);
            CreateEntriesInCasePaste = false;
            MyORIS_Interface.ProgressFinish();
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            // An empty resource name is passed because errors from several records are shown at
            // once.
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Fills ImportObject's header fields and item table from one header row and its item rows;
        /// header columns are applied only when present. Inserting adds every item as new; updating
        /// overwrites the item with the same OA_ManagerialEntriesID or appends one, and existing
        /// items missing from the data are removed. Returns false when the row has no ID or any
        /// error was logged.
        /// </summary>
        private bool fillPropertiesFromImportRow(DataRow row, DataSet ImportedDataSet, OrdersToSupplyers ImportObject, bool InsertImportedRecords, bool IsImport = true)
        {

            // The ID value is required even when inserting, because item rows are matched to their
            // header through it.
            if (row[ImportObject.IDFieldName].ToString() == "")
            {
                ActiveDatabase.ErrorAdd(0, "", "[" + ImportObject.IDFieldName + "] <T>Field value required!</T> <T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1) + "]", "", ErrorTypeENUM.ErrorType_Information, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }

            ImportObject.SellerID = 0;
            ImportObject.SupplierID = 0;

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document date"))
            {
                DateTime DocumentDate;
                if (DateTime.TryParse(row["Document date"].ToString(), out DocumentDate))
                {
                    ImportObject.DocumentDate = DocumentDate;
                }
                else
                {
                    // An unreadable date logs an error but filling goes on; that error makes the
                    // final IsError check return false.
                    ActiveDatabase.ErrorAdd(0, "", "Document date<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1) + "]", "", ErrorTypeENUM.ErrorType_Information, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                }
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Document number"))
            {
                ImportObject.TransactionDocumentNumber = row["Document number"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Due date"))
            {
                try
                {
                    // IsDueDateNULL is set before parsing and DueDate is assigned only for a
                    // readable date; the catch ignores any failure.
                    ImportObject.IsDueDateNULL = true;
                    DateTime DueDate;
                    if (DateTime.TryParse(row["Due date"].ToString(), out DueDate))
                    {
                        ImportObject.DueDate = DueDate;
                    }
                }
                catch
                {
                }
            }


            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Seller code"))
            {
                ImportObject.SellerCode = row["Seller code"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier code"))
            {
                ImportObject.SupplierCode = row["Supplier code"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Supplier address"))
            {
                ImportObject.SupplierAddress = row["Supplier address"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver"))
            {
                ImportObject.Receiver = row["Receiver"].ToString().Trim();
            }
            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Receiver address"))
            {
                ImportObject.ReceiverAddress = row["Receiver address"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Cost centre"))
            {
                // Unlike the other text fields, the cost centre name is taken without trimming.
                ImportObject.CostCentreName = row["Cost centre"].ToString();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Currency"))
            {
                ImportObject.Currency = row["Currency"].ToString().Trim();
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Rate"))
            {
                // Rate is read with GetDoubleValue and a second argument of 8; Is rate fixed goes
                // through GetBooleanValue.
                ImportObject.Rate = MyORIS_Tools.GetDoubleValue(row["Rate"].ToString(), 8);
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Is rate fixed"))
            {
                ImportObject.IsRateFixed = MyORIS_Tools.GetBooleanValue(row["Is rate fixed"].ToString());
            }

            if (MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Comment"))
            {
                ImportObject.DocumentComment = row["Comment"].ToString();
            }

            // A Checked column marks which item rows survive at the end; it is added once and
            // every existing item starts unchecked.
            if (!MyORIS_Tools.CheckColumnExistanceInDataTable(ImportObject.ItemsView, "Checked"))
            {
                ImportObject.ItemsView.Columns.Add("Checked", typeof(bool));
            }

            // Status is taken only when importing, never when pasting.
            if (IsImport && MyVELVETRO_Tools.IsColumnExists(ImportedDataSet.Tables[0], "Status"))
            {
                ImportObject.Status = MyORIS_Tools.GetStringValue(row["Status"].ToString());
            }

            for (int i = 0; i < ImportObject.ItemsView.Rows.Count; i++)
            {
                ImportObject.ItemsView.Rows[i]["Checked"] = false;
            }

            if (InsertImportedRecords)
            {
                // Insert mode finds item rows by the header row's OA_TransactionsID, compared as
                // text. A header with no items logs error 51195 into the row's result columns and
                // clears it, so the order can still be saved without items.
                var ExistingRow = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + row["OA_TransactionsID"].ToString() + "'");
                if (ExistingRow.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        var ErrorRow = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorRow);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorRow);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

                for (int i = 0; i < ExistingRow.Length; i++)
                {
                    // Every matched item row becomes a new, checked row in the object's item
                    // table.
                    ImportObject.ItemsView.Rows.Add();
                    var RowIndex = ImportObject.ItemsView.Rows.Count - 1;
                    ImportObject.ItemsView.Rows[RowIndex]["Checked"] = true;
                    // Each column is copied in its own try, so a column missing from the file or
                    // from the item table is skipped without stopping the others.
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["OA_ItemsID"] = ExistingRow[i]["OA_ItemsID"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["Supplier item code"] = ExistingRow[i]["Supplier item code"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["Supplier item name"] = ExistingRow[i]["Supplier item name"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["Supplier item unit"] = ExistingRow[i]["Supplier item unit"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["VATRate"] = ExistingRow[i]["VATRate"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["ExciseRate"] = ExistingRow[i]["ExciseRate"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["Quantity"] = ExistingRow[i]["Quantity"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["Unit"] = ExistingRow[i]["Unit"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["Price"] = ExistingRow[i]["Price"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["VAT"] = ExistingRow[i]["VAT"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["Excise"] = ExistingRow[i]["Excise"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["Amount"] = ExistingRow[i]["Amount"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Quantity in register unit is copied only when it is not zero, otherwise
                        // the item row keeps its own value.
                        if (MyORIS_Tools.GetDoubleValue(ExistingRow[i]["Quantity in register unit"].ToString(), 8) != 0)
                            ImportObject.ItemsView.Rows[RowIndex]["Quantity in register unit"] = ExistingRow[i]["Quantity in register unit"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        bool booleanValue;
                        // "true" and "false" are taken as they are, blank text becomes false, and
                        // any other text becomes false plus a logged error, which makes this
                        // record fail at the end.
                        if (bool.TryParse(ExistingRow[i]["Is invoice expense"].ToString(), out booleanValue))
                        {
                            ImportObject.ItemsView.Rows[RowIndex]["Is invoice expense"] = booleanValue;
                        }
                        else if (string.IsNullOrWhiteSpace(ExistingRow[i]["Is invoice expense"].ToString()))
                        {
                            ImportObject.ItemsView.Rows[RowIndex]["Is invoice expense"] = false;
                        }
                        else
                        {
                            ImportObject.ItemsView.Rows[RowIndex]["Is invoice expense"] = false;
                            ActiveDatabase.ErrorAdd(0, "", "Is invoice expense<T>Row number</T> [" + (row.Table.Rows.IndexOf(row) + 1) + "]", "", ErrorTypeENUM.ErrorType_Information, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["Item type"] = ExistingRow[i]["Item type"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["Register parent account"] = ExistingRow[i]["Register parent account"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["Cost centre"] = ExistingRow[i]["Cost centre"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[RowIndex]["Comment"] = ExistingRow[i]["Comment"];
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // Update mode matches items by the loaded record's ID rather than by the text in
                // the header row.
                var OrdersToSupplyersITems = ImportedDataSet.Tables[1].Select("[OA_TransactionsID]= '" + ImportObject.ID.ToString() + "'");

                if (OrdersToSupplyersITems.Length == 0)
                {
                    if (IsImport)
                    {
                        ActiveDatabase.ErrorAdd(51195, "", "[OA_TransactionsID]= " + row["OA_TransactionsID"].ToString() + " <T>cann't found in table</T> Table1.", MyORIS_Tools.ErrorCommand, ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), GetType().Name, "fillPropertiesFromImportRow", "JaldaDor", 0);
                        var ErrorRow = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(ErrorRow);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(ErrorRow);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

                for (int i = 0; i < OrdersToSupplyersITems.Length; i++)
                {
                    var OA_ManagerialEntriesID = MyORIS_Tools.GetIntValue(OrdersToSupplyersITems[i]["OA_ManagerialEntriesID"].ToString());
                    // An existing item with the same OA_ManagerialEntriesID is overwritten;
                    // otherwise a new item row is appended.
                    var ExistingIndex = MyORIS_Tools.FindInDataTable(ImportObject.ItemsView, "OA_ManagerialEntriesID", OA_ManagerialEntriesID.ToString(), 0, false);
                    if (ExistingIndex == -1)
                    {
                        ImportObject.ItemsView.Rows.Add();
                        ExistingIndex = ImportObject.ItemsView.Rows.Count - 1;
                    }
                    try
                    {
                        // Marking the item checked keeps it through the cleanup below, while
                        // existing items not found in the data stay unchecked.
                        ImportObject.ItemsView.Rows[ExistingIndex]["Checked"] = true;
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["OA_TransactionsID"] = OrdersToSupplyersITems[i]["OA_TransactionsID"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["OA_ItemsID"] = OrdersToSupplyersITems[i]["OA_ItemsID"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["OA_StockUnitsID"] = OrdersToSupplyersITems[i]["OA_StockUnitsID"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Supplier item code"] = OrdersToSupplyersITems[i]["Supplier item code"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Supplier item name"] = OrdersToSupplyersITems[i]["Supplier item name"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Supplier item unit"] = OrdersToSupplyersITems[i]["Supplier item unit"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["VATRate"] = OrdersToSupplyersITems[i]["VATRate"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["ExciseRate"] = OrdersToSupplyersITems[i]["ExciseRate"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Quantity"] = OrdersToSupplyersITems[i]["Quantity"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Unit"] = OrdersToSupplyersITems[i]["Unit"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Price"] = OrdersToSupplyersITems[i]["Price"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["VAT"] = OrdersToSupplyersITems[i]["VAT"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Excise"] = OrdersToSupplyersITems[i]["Excise"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Amount"] = OrdersToSupplyersITems[i]["Amount"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Is invoice expense"] = OrdersToSupplyersITems[i]["Is invoice expense"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Item type"] = OrdersToSupplyersITems[i]["Item type"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Register parent account"] = OrdersToSupplyersITems[i]["Register parent account"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (MyORIS_Tools.GetDoubleValue(OrdersToSupplyersITems[i]["Quantity in register unit"].ToString(), 8) != 0)
                            ImportObject.ItemsView.Rows[ExistingIndex]["Quantity in register unit"] = OrdersToSupplyersITems[i]["Quantity in register unit"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Cost centre"] = OrdersToSupplyersITems[i]["Cost centre"];
                    }
                    catch
                    {
                    }
                    try
                    {
                        ImportObject.ItemsView.Rows[ExistingIndex]["Comment"] = OrdersToSupplyersITems[i]["Comment"];
                    }
                    catch
                    {
                    }
                }
            }

            // Unchecked rows are deleted and checked ones numbered from 1 in order: rows checked,
            // unchecked, checked get SequenceNumber 1 and 2, and the middle one goes.
            // AcceptChanges then removes the rows marked deleted and commits the rest.
            var SequenceNumber = 0;
            for (int i = 0; i < ImportObject.ItemsView.Rows.Count; i++)
            {
                if (!MyORIS_Tools.GetBooleanValue(ImportObject.ItemsView.Rows[i]["Checked"].ToString()))
                {
                    ImportObject.ItemsView.Rows[i].Delete();
                }
                else
                {
                    SequenceNumber = SequenceNumber + 1;
                    ImportObject.ItemsView.Rows[i]["SequenceNumber"] = SequenceNumber;
                }
            }
            ImportObject.ItemsView.AcceptChanges();

            // Any error logged while filling, such as an unreadable date or invoice expense flag,
            // makes the record fail here.
            if (ActiveDatabase.IsError())
            {
                return false;
            }

            if (ActiveDatabase.IsError())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The grid's own copy and paste run the same clipboard code as the toolbar and menu.
        /// </summary>
        private void dataTreeGridView1_BeforeCopy(object sender, BeforeCopyArgs e)
        {
            CopyToClipboard();
        }

        private void dataTreeGridView1_BeforePaste(object sender, BeforePasteArgs e)
        {
            PasteFromClipboard();
        }

        #endregion

        #region "Duplicate"

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Duplication starts in the grid, which then raises BeforeInsert with Duplicate set.
            dataTreeGridView1.DuplicateRecord();
        }

        private void toolStripButtonDuplicate_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.DuplicateRecord();
        }

        #endregion

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridView1_AfterEndDelete(object sender, EventArgs e)
        {
            // Closes the progress opened in BeforeStartDelete once the grid has finished deleting.
            MyORIS_Interface.ProgressFinish();
        }

        #region "Attach"

        private void toolStripButtonAttach_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        /// <summary>
        /// Opens the documents form modally for the current row's record, then re-synchronizes that
        /// row so changes show; with no current row nothing happens. RowIndex holds the ID read
        /// from the ID column, not a grid index.
        /// </summary>
        private void ShowAttach()
        {
            if (dataTreeGridView1.CurrentRowIndex == -1)
            {
                return;
            }
            var RowIndex = int.Parse(dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex][MyOrdersToSupplyers.IDFieldName].ToString());
            var Frm = new FormBinaryDocuments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, RowIndex, 0, 0, false, 0, 0, 0, 0);
            Frm.ShowDialog();
            MyOrdersToSupplyers.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyOrdersToSupplyers.ViewName, MyOrdersToSupplyers.IDFieldName, RowIndex);
        }

        private void AttachtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAttach();
        }

        private void dataTreeGridView1_BeforeShowAttach(object sender, BeforeShowAttachArgs e)
        {
            ShowAttach();
        }
        #endregion

        #region "CellFormatting"
        /// <summary>
        /// Colours each row by whether its Linked operations cell has text, and shows the two VAT
        /// type columns as translated names; value 0, for example, is shown as VATTypes[1].
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int VTypeZnm = 0;
            try
            {
                var Row = dataTreeGridView1.treeGridView1.Rows[e.RowIndex];
                if (Row.Cells["Linked operations"].Value != null && Row.Cells["Linked operations"].Value.ToString() != "")
                {
                    e.CellStyle.BackColor = MyVELVETRO_Tools.BackColorAlreadyUsed;
                }
                else
                {
                    e.CellStyle.BackColor = Color.White;
                }

                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Owner VAT type":
                        VTypeZnm = MyORIS_Tools.GetIntValue(Row.Cells["Owner VAT type"].Value.ToString());
                        // Values outside -1 to 2 keep their raw display; any failure, such as a
                        // missing column, leaves the default formatting.
                        if (VTypeZnm >= -1 && VTypeZnm <= 2)
                            e.Value = VATTypes[VTypeZnm + 1];
                        break;
                    case "DebitorCreditor VAT type":
                        VTypeZnm = MyORIS_Tools.GetIntValue(Row.Cells["DebitorCreditor VAT type"].Value.ToString());
                        if (VTypeZnm >= -1 && VTypeZnm <= 2)
                            e.Value = VATTypes[VTypeZnm + 1];
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region "Group"

        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }

        private void toolStripButtonGroup_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormGroup();
        }
        #endregion

        #region "Log"

        /// <summary>
        /// Replaces the grid's log view with FormRecordLog for the current record's
        /// OA_TransactionsID, or 0 when no row is current; a restore chosen there runs through
        /// EventMaintRestoreLog.
        /// </summary>
        private void dataTreeGridView1_BeforeShowLog(object sender, BeforeShowLogArgs e)
        {
            e.Cancel = true;
            var CurrentIDValue = 0;
            if (e.RowIndex >= 0)
            {
                CurrentIDValue = int.Parse(dataTreeGridView1.SourceDataTable.Rows[e.RowIndex]["OA_TransactionsID"].ToString());
            }
            var FormRecordLog = new VELVETRO.FormRecordLog(MyORIS_Interface, ActiveDatabase, "MelroRo", "OA_Transactions", CurrentIDValue, true, "");

            FormRecordLog.BeforeFormRestoreLog += new BeforeFormRestoreLogEventHandler(EventMaintRestoreLog);
            FormRecordLog.Owner = MyVELVETRO_Tools.GetParentForm(this);
            FormRecordLog.Show();
        }

        /// <summary>
        /// Restores the logged operations by their log IDs; each restored record comes back through
        /// GetRestoredRecord.
        /// </summary>
        private void EventMaintRestoreLog(object selder, BeforeFormRestoreLogArgs e)
        {
            JaldaDorTools BO_Tools = new JaldaDorTools();
            BO_Tools.AfterRestoreLog += new AfterRestoreLogEventHandler(GetRestoredRecord);
            BO_Tools.RestoreOperationFromLog(ActiveDatabase, MyORIS_Interface, e.LogIDs, "OrdersToSupplyers");
        }

        /// <summary>
        /// A restored record is always added as a new grid row holding only its ID, filled from the
        /// view, and the cursor is moved onto it.
        /// </summary>
        private void GetRestoredRecord(object selder, AfterRestoreLogArgs e)
        {
            var MyColumnIndex = dataTreeGridView1.GetGridViewColIndex();
            DataRow Row = dataTreeGridView1.SourceDataTable.NewRow();
            Row[MyOrdersToSupplyers.IDFieldName] = e.IDValue;
            dataTreeGridView1.SourceDataTable.Rows.Add(Row);
            MyOrdersToSupplyers.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, MyOrdersToSupplyers.ViewName, MyOrdersToSupplyers.IDFieldName, e.IDValue);
            var SelectedRow = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, MyOrdersToSupplyers.IDFieldName, e.IDValue.ToString(), 0, false, false);
            dataTreeGridView1.RefreshStatistics();
            dataTreeGridView1.SetCursor(MyColumnIndex, SelectedRow);
            dataTreeGridView1.Focus();
        }

        #endregion

        #region "Dispose"

        /// <summary>
        /// After closing, the table, the helper objects, the business object and the grid are
        /// released, with an optional garbage collection as in RefreshGrid.
        /// </summary>
        private void FormOrdersToSupplyers_FormClosed(object sender, FormClosedEventArgs e)
        {
            DataTable = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyOrdersToSupplyers.Dispose();

            dataTreeGridView1.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        #endregion
    }
}
