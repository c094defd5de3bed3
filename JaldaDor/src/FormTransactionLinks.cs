/*
 * Shows one transaction's header (date, document number, type and comment) above two grids: the
 * transactions it relates to and the transactions that depend on it. Each constructor picks where
 * the data comes from: the ID constructors load a TransactionLinks record from the database, and
 * the third one takes a caller-supplied object with ID forced to -1, which hides Save and Cancel.
 * Init fills the header, binds both grids to the MyTransactionLinks tables, translates the form
 * and loads transaction type images for CellFormatting. Grid inserts and edits are cancelled and
 * sent to other dialogs, and Save persists through MyTransactionLinks.Update. Load must run before
 * any handler that touches _dirtyTracker, and closing raises GetTransactionLinks with the OK and
 * dirty flags.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Resources;
using GalmeBex;
using OA_BusinessObject;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormTransactionLinks : Form
    {
        /// <summary>
        /// Helper instances used for database reads, searches and conversions; FormClosed disposes
        /// both.
        /// </summary>
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Assigned by Init from TranslateForm; buttonOK_Click reads its BaseName when reporting a
        /// failed save, so it is null if Init threw before reaching that step.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// Raised from FormClosing through OnGetTransactionLinks, and only when the close is not
        /// cancelled.
        /// </summary>
        public event GetTransactionLinksEventHandler GetTransactionLinks;
        /// <summary>
        /// Null until FormTransactionLinks_Load runs; FormClosing, Save, delete and insertRelated
        /// all dereference it.
        /// </summary>
        public VELVETRO.ClassFormDirtyTracker _dirtyTracker;
        /// <summary>
        /// -1 means nothing is loaded from the database: Init takes the header straight from
        /// MyTransactionLinks and hides Save and Cancel.
        /// </summary>
        public int ID;
        /// <summary>
        /// Business object whose RelatedTransactions and DependOnTransaction tables are the data
        /// sources of the two grids; the third constructor replaces it with the caller's object.
        /// </summary>
        TransactionLinks MyTransactionLinks = new TransactionLinks();
        private DataBase ActiveDatabase;
        private DPCC MyDPCC = new DPCC();
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// Becomes true only after a successful Update in buttonOK_Click, and is passed to
        /// GetTransactionLinks subscribers on close.
        /// </summary>
        public bool OKClicked;
        /// <summary>
        /// Holds only the Image bytes and OA_TransactionTypesID of each transaction type; the
        /// CellFormatting handlers look up type icons here.
        /// </summary>
        DataTable TransactionTypesDT = new DataTable();
        private string TransactionDateFormat;
        /// <summary>
        /// Date period and related filter values handed to the FormTransactions picker in
        /// insertRelated and written back to settings afterwards.
        /// </summary>
        private GalmeBex.DPCCstruct MyDPCCstruct;
        /// <summary>
        /// Raises GetTransactionLinks only when at least one handler is attached, so a form with no
        /// subscriber closes normally.
        /// </summary>
        protected virtual void OnGetTransactionLinks(GetTransactionLinksEventArgs e)
        {
            if (GetTransactionLinks != null)
            {
                GetTransactionLinks(this, e);
            }
        }

        /// <summary>
        /// Loads the record with ID pID. The operation period's DateFrom and DateTo are stored
        /// first, but GetDPCC then assigns MyDPCCstruct from stored settings and replaces them.
        /// </summary>
        public FormTransactionLinks(int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            ActiveDatabase = pActiveDatabase;
            ID = pID;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            OperationPeriod MyOperationPeriod = new OperationPeriod();
            MyOperationPeriod.Get(pActiveDatabase);

            MyDPCCstruct.DiapazonStartDate = MyOperationPeriod.DateFrom;
            MyDPCCstruct.DiapazonEndDate = MyOperationPeriod.DateTo;

            InitializeComponent();
            this.ShowInTaskbar = true;
            GetDPCC();
            // Any exception from Init is logged into ActiveDatabase's error list rather than
            // thrown; FormTransactionLinks_Load shows it once ErrorsCount is above zero.
            try
            {
                Init();
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Same as the first constructor, but the caller supplies the DPCC values, so no settings
        /// are read and no operation period is loaded.
        /// </summary>
        public FormTransactionLinks(int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, GalmeBex.DPCCstruct pDPCC)
        {
            ActiveDatabase = pActiveDatabase;
            ID = pID;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            MyDPCCstruct = pDPCC;

            
            InitializeComponent();
            this.ShowInTaskbar = true;
             try
            {
                Init();
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        
        /// <summary>
        /// True when the TransactionLinks object came from the caller; FormClosed then leaves it
        /// undisposed because the caller still holds it.
        /// </summary>
        Boolean BOTransactionLinksIsExternal = false;
        /// <summary>
        /// Shows a caller's TransactionLinks object in embedded mode (ID -1). If pTransactionLinks
        /// is null, the empty object from the field initializer is shown instead and is disposed on
        /// close.
        /// </summary>
        public FormTransactionLinks(TransactionLinks pTransactionLinks, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            ActiveDatabase = pActiveDatabase;
            if (pTransactionLinks != null)
            {
                BOTransactionLinksIsExternal = true;
                MyTransactionLinks = pTransactionLinks;
            }
            ID = -1;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            InitializeComponent();
            this.ShowInTaskbar = true;
            GetDPCC();

            try
            {
                Init();
            }
            catch (Exception Ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", Ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }
        /// <summary>
        /// Reads a per-form, per-database setting (key form name + "/" + database name). When it is
        /// an empty string it falls back to the global period setting, and the XML is converted
        /// into MyDPCCstruct. insertRelated writes back under the same per-form key.
        /// </summary>
        void GetDPCC()
        {
            string DPCCset = MyVELVETRO_Tools.GetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + ActiveDatabase.DatabaseName.ToString(), "", MyDORVOTRO_Interface, true);
            if (DPCCset == "")
            {
                DPCCset = MyVELVETRO_Tools.GetSetting("CurrentSettings", "GlobalPeriod/" + ActiveDatabase.DatabaseName.ToString(), "", MyDORVOTRO_Interface, true);
            }
            MyDPCCstruct = MyDPCC.SetXML_ToDPCCstruct(DPCCset);
        }

        /// <summary>
        /// Always returns true when it completes; any failure propagates as an exception to the
        /// calling constructor. Everything it assigns comes before FormTransactionLinks_Load
        /// creates the dirty tracker.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (ID == -1)
            {
                // DateTime.MinValue marks an unset date on a caller-supplied object, so the picker
                // shows the current time instead.
                if (MyTransactionLinks.TransactionDate == DateTime.MinValue)
                {
                    dateTimePickerTransactionDate.Value = DateTime.Now;
                }
                else
                {
                    dateTimePickerTransactionDate.Value = MyTransactionLinks.TransactionDate;
                }

                textBoxDocumentNumber.Text = MyTransactionLinks.TransactionDocumentNumber;


                oucComboButtonTransType.textBox1.Text = MyTransactionLinks.TransactionType;
                oucComboButtonComment.textBox1.Text = MyTransactionLinks.TransactionComment;
                // Embedded mode has no own Save or Cancel. The split container grows by the OK
                // button's height (25 pixels in the designer) to fill the freed space at the
                // bottom.
                buttonOK.Visible = false;
                buttonClose.Visible = false;
                splitContainer1.Height += buttonOK.Height;
            }
            else
            {
                // If GetByID returns false the header keeps its designer defaults; the grids are
                // still bound below to whatever tables the object holds.
                if (MyTransactionLinks.GetByID(ID, ActiveDatabase, true))
                {
                    dateTimePickerTransactionDate.Value = MyTransactionLinks.TransactionDate;
                    textBoxDocumentNumber.Text = MyTransactionLinks.TransactionDocumentNumber;
                    oucComboButtonTransType.textBox1.Text = MyTransactionLinks.TransactionType;
                    oucComboButtonComment.textBox1.Text = MyTransactionLinks.TransactionComment;
                }
            }

            dataTreeGridRelatedTransaction.EnableInsert = true;
            dataTreeGridRelatedTransaction.EnableUpdate = true;
            dataTreeGridRelatedTransaction.EnableDelete = true;
            dataTreeGridRelatedTransaction.EnableSort = true;
            dataTreeGridRelatedTransaction.EnableStyle = true;
            dataTreeGridRelatedTransaction.EnableRecordLog = true;

            // Column definitions of the ViewOA_Transactions view; both grids share this table but
            // store their layout under separate keys (form name + "/RelatedTransaction" and
            // "/DependendingTransactions").
            DataTable FieldsDataTable = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT * FROM [OA_ViewFields] WHERE OA_ViewsID in (SELECT OA_ViewsID FROM OA_Views WHERE ViewName =N'ViewOA_Transactions')",
                    FieldsDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);


            dataTreeGridRelatedTransaction.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridRelatedTransaction.SetDataSourse(MyTransactionLinks.RelatedTransactions, ActiveDatabase, FieldsDataTable, this.Name + "/RelatedTransaction",
                        "", MyDORVOTRO_Interface, "", "", null, null, null, "");


            dataTreeGridDependOnTransaction.EnableInsert = true;
            dataTreeGridDependOnTransaction.EnableUpdate = true;
            dataTreeGridDependOnTransaction.EnableDelete = true;
            dataTreeGridDependOnTransaction.EnableSort = true;
            dataTreeGridDependOnTransaction.EnableStyle = true;
            dataTreeGridDependOnTransaction.EnableRecordLog = true;
            dataTreeGridDependOnTransaction.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridDependOnTransaction.SetDataSourse(MyTransactionLinks.DependOnTransaction, ActiveDatabase, FieldsDataTable, this.Name + "/DependendingTransactions",
                "", MyDORVOTRO_Interface, "", "", null, null, null, "");

            
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, null, false);

            // Falls back to "dd.MM.yyyy HH:mm:ss" when no date format setting exists.
            TransactionDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", MyDORVOTRO_Interface, true);

            dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerTransactionDate.CustomFormat = TransactionDateFormat;

            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Image],[OA_TransactionTypesID] FROM [OA_TransactionTypes]",TransactionTypesDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Applies saved size and position, shows any errors already logged (including an Init
        /// failure caught in the constructor), and only then creates the dirty tracker, after all
        /// controls hold their loaded values.
        /// </summary>
        private void FormTransactionLinks_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this, "");
        }

        /// <summary>
        /// The unsaved-changes prompt appears only when Save is visible, so embedded mode never
        /// asks. Declining cancels the close before grid styles are saved or the event is raised.
        /// After the event, the dirty flag is cleared.
        /// </summary>
        private void FormTransactionLinks_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (buttonOK.Visible && _dirtyTracker.IsDirty == true)
            {
                if (MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text, false) == false)
                {
                    e.Cancel = true;
                    return;
                }
            }

            dataTreeGridRelatedTransaction.SaveGridStyle();
            dataTreeGridDependOnTransaction.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            OnGetTransactionLinks(new GetTransactionLinksEventArgs(OKClicked, _dirtyTracker.IsDirty));
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// On a failed Update the errors are shown and the form stays open with its changes. On
        /// success the dirty flag is cleared before Close, so FormClosing does not prompt and the
        /// event receives OKClicked true with IsDirty false.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (!MyTransactionLinks.Update())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                Cursor.Current = Cursors.Default;
                return;
            }

            OKClicked = true;
            _dirtyTracker.IsDirty = false;
            this.DialogResult = DialogResult.OK;
            Cursor.Current = Cursors.Default;
            this.Close();
        }

        /// <summary>
        /// Close still passes through FormClosing, which asks for confirmation if there are unsaved
        /// changes.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            OKClicked = false;
            this.Close();
        }

        /// <summary>
        /// The designer sets KeyPreview, so these keys reach the form before the focused control.
        /// Both keys act only when DetectFocusOnFormControll returns true, and Return saves only
        /// when Save is visible.
        /// </summary>
        private void FormTransactionLinks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this) && buttonOK.Visible)
            {
                buttonOK_Click(null, null);
            }
        }

        private void toolStripButtonAddNewLinkeTransaction_Click(object sender, EventArgs e)
        {
            dataTreeGridRelatedTransaction.InsertNewRecord();
        }
        private void toolStripButtonUpdateLinkeTransaction_Click(object sender, EventArgs e)
        {
            dataTreeGridRelatedTransaction.StartEditing(); 
        }
        /// <summary>
        /// Marks the form dirty whether or not any rows were actually marked for deletion.
        /// </summary>
        private void toolStripButtonDeleteLinkeTransaction_Click(object sender, EventArgs e)
        {
            dataTreeGridRelatedTransaction.DeleteMarkedRecords();
            _dirtyTracker.IsDirty = true;
        }

        private void toolStripButtonManagerialLinkeTransaction_Click(object sender, EventArgs e)
        {

        }
        private void toolStripButtonAddNewDependingTransaction_Click(object sender, EventArgs e)
        {
            dataTreeGridDependOnTransaction.InsertNewRecord();
        }
        private void toolStripButtonLigLinkeTransaction_Click(object sender, EventArgs e)
        {

        }

        private void toolStripButtonUpdateDependingTransaction_Click(object sender, EventArgs e)
        {
            dataTreeGridDependOnTransaction.StartEditing();
        }
        private void toolStripButtonDeleteInvoiceDependingTransaction_Click(object sender, EventArgs e)
        {
            dataTreeGridDependOnTransaction.DeleteMarkedRecords();
        }
        private void toolStripButtonManagerialDependingTransaction_Click(object sender, EventArgs e)
        {

        }

        private void toolStripButtonDependingLog_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Cancels the grid's own row insert. New related rows come only from the FormTransactions
        /// picker in insertRelated.
        /// </summary>
        private void dataTreeGridRelatedTransaction_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            e.Cancel = true;
            insertRelated();
        }

        /// <summary>
        /// Cancels every insert into the depending grid and adds nothing, so rows cannot be added
        /// to that list from here.
        /// </summary>
        private void dataTreeGridDependibgTransactions_BeforeInsert(object sender, VELVETRO.BeforeInsertArgs e)
        {
            e.Cancel = true;

        }
        /// <summary>
        /// Opens FormTransactions as a selection dialog using MyDPCCstruct. The chosen IDs arrive
        /// comma-separated and each one is added unless it is this record's own ID or already in
        /// RelatedTransactions. Example: own ID 15, existing row 7, selection "12,15,7" adds only
        /// 12.
        /// </summary>
        void insertRelated()
        {
            FormTransactions ftu = new FormTransactions(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,MyDPCCstruct, "", "", "", false, true);

            if (ftu.ShowDialog() == DialogResult.OK)
            {
                if (ftu.SelectedIDs != "")
                {
                    // For each ID, an empty row is added with only OA_TransactionsID set, and
                    // SynchronizeDataTableOneRecord then fills its remaining columns from
                    // ViewOA_Transactions.
                    string[] IDs = ftu.SelectedIDs.Split(',');
                    for (int I = 0; I < IDs.Length; I++)
                    {
                        
                        if (MyTransactionLinks.ID != MyDORVOTRO_Tools.GetIntValue(IDs[I].ToString()))
                        {
                            int RowIndex = MyDORVOTRO_Tools.FindInDataTable(MyTransactionLinks.RelatedTransactions, "OA_TransactionsID", IDs[I].ToString(), 0, false);
                            if (RowIndex == -1)
                            {
                                DataRow MyDataRow = MyTransactionLinks.RelatedTransactions.NewRow();
                                MyTransactionLinks.RelatedTransactions.Rows.Add(MyDataRow);
                                // Count - 1 is the row just added by the line above.
                                MyTransactionLinks.RelatedTransactions.Rows[MyTransactionLinks.RelatedTransactions.Rows.Count - 1]["OA_TransactionsID"] = IDs[I];
                                MyDORVOTRO_Tools.SynchronizeDataTableOneRecord(MyTransactionLinks.RelatedTransactions, "ViewOA_Transactions", "OA_TransactionsID", MyDORVOTRO_Tools.GetIntValue(IDs[I].ToString()),
                                                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, null, null, ActiveDatabase.CommandTimeout);
                            }
                        }
                    }

                    // Moves the current cell to the last grid row and marks the form dirty, but
                    // only when the picker returned a non-empty selection.
                    dataTreeGridRelatedTransaction.SetCurrentCell(0, dataTreeGridRelatedTransaction.treeGridView1.Rows.Count - 1);
                    _dirtyTracker.IsDirty = true;
                }
            }
            // Runs whatever the dialog result was, and writes MyDPCCstruct under the same per-form
            // key that GetDPCC reads.
            MyVELVETRO_Tools.SetSetting("DatePeriodCurrencyCostCentreCostUnit", this.Name + "/" + ActiveDatabase.DatabaseName.ToString(), MyDPCC.GetXML_FromDPCCstruct(MyDPCCstruct), MyDORVOTRO_Interface);
        }
         
        private void dataTreeGridRelatedTransaction_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
        {
        }
        private void dataTreeGridDependOnTransaction_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
        {
        }
        /// <summary>
        /// Cancels in-grid editing and opens FormTransactionsUpdate for the row's
        /// OA_TransactionsID; the local ID hides the form's ID field. The grid row is not refreshed
        /// after the dialog closes.
        /// </summary>
        private void dataTreeGridRelatedTransaction_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;
            string ID = dataTreeGridRelatedTransaction.treeGridView1.Rows[e.RowIndex].Cells["OA_TransactionsID"].Value.ToString();
            FormTransactionsUpdate fmu = new FormTransactionsUpdate(1, MyDORVOTRO_Tools.GetIntValue(ID), ActiveDatabase, MyDORVOTRO_Interface, 0, "", null, true);
            fmu.ShowDialog();
        }

        /// <summary>
        /// Same as the related grid's handler, for the depending grid's row.
        /// </summary>
        private void dataTreeGridDependOnTransaction_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
        {
            e.Cancel = true;
            string ID = dataTreeGridDependOnTransaction.treeGridView1.Rows[e.RowIndex].Cells["OA_TransactionsID"].Value.ToString();
            FormTransactionsUpdate fmu = new FormTransactionsUpdate(1, MyDORVOTRO_Tools.GetIntValue(ID), ActiveDatabase, MyDORVOTRO_Interface, 0, "", null, true);
            fmu.ShowDialog();
        }
         
        /// <summary>
        /// Draws the Delay and Documental confirm booleans as an icon or an empty image, and sets
        /// the Transaction type cell's image from TransactionTypesDT. A type ID of zero or less, or
        /// one missing from TransactionTypesDT, leaves the cell as it is. e.RowIndex and
        /// e.ColumnIndex index SourceDataTable directly, so grid and source positions must line up.
        /// </summary>
        private void dataTreeGridRelatedTransaction_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (dataTreeGridRelatedTransaction.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Delay")
                {
                    // A DBNull value gives an empty string, which Boolean.Parse rejects; the
                    // exception lands in the empty catch and the cell keeps its unformatted value.
                    if (Boolean.Parse(dataTreeGridRelatedTransaction.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()))
                    {
                        e.Value = JaldaDor.Properties.Resources.Delay;
                    }
                    else
                    {
                        e.Value = JaldaDor.Properties.Resources.EmptyImage;
                    }
                }
                if (dataTreeGridRelatedTransaction.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Documental confirm")
                {
                    if (Boolean.Parse(dataTreeGridRelatedTransaction.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()))
                    {
                        e.Value = JaldaDor.Properties.Resources.Documentaconfirm;
                    }
                    else
                    {
                        e.Value = JaldaDor.Properties.Resources.EmptyImage;
                    }
                }
                if (dataTreeGridRelatedTransaction.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Transaction type")
                {                   
                     int OA_TransactionTypesID=MyDORVOTRO_Tools.GetIntValue(dataTreeGridRelatedTransaction.SourceDataTable.Rows[e.RowIndex]["OA_TransactionTypesID"].ToString());
                    if (OA_TransactionTypesID>0)
                    {
                        int RowIndex = MyDORVOTRO_Tools.FindInDataTable(TransactionTypesDT, "OA_TransactionTypesID", OA_TransactionTypesID.ToString(), 0, false);
                        if (RowIndex != -1)
                        {
                            // The image is set only when the cell is a TextBoxAndImageCell; any
                            // other cell type makes the cast return null and is skipped.
                            VELVETRO.TextBoxAndImageCell MyBoxAndImageCell = dataTreeGridRelatedTransaction.treeGridView1[e.ColumnIndex, e.RowIndex] as VELVETRO.TextBoxAndImageCell;
                            if (MyBoxAndImageCell != null)
                            {
                                MyBoxAndImageCell.Image = MyDORVOTRO_Tools.byteArrayToImage((byte[])(TransactionTypesDT.Rows[RowIndex]["Image"]));
                            }
                        }
                    }
                }
                
            }
            catch
            { }
        }
        /// <summary>
        /// Mirrors the related grid's formatting for the depending grid, using the same columns,
        /// icons and transaction type lookup.
        /// </summary>
        private void dataTreeGridDependOnTransaction_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (dataTreeGridDependOnTransaction.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Delay")
                {
                    if (Boolean.Parse(dataTreeGridDependOnTransaction.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()))
                    {
                        e.Value = JaldaDor.Properties.Resources.Delay;
                    }
                    else
                    {
                        e.Value = JaldaDor.Properties.Resources.EmptyImage;
                    }
                }
                if (dataTreeGridDependOnTransaction.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Documental confirm")
                {
                    if (Boolean.Parse(dataTreeGridDependOnTransaction.SourceDataTable.Rows[e.RowIndex][e.ColumnIndex].ToString()))
                    {
                        e.Value = JaldaDor.Properties.Resources.Documentaconfirm;
                    }
                    else
                    {
                        e.Value = JaldaDor.Properties.Resources.EmptyImage;
                    }
                }
                if (dataTreeGridDependOnTransaction.SourceDataTable.Columns[e.ColumnIndex].ColumnName == "Transaction type")
                {
                    int OA_TransactionTypesID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridDependOnTransaction.SourceDataTable.Rows[e.RowIndex]["OA_TransactionTypesID"].ToString());
                    if (OA_TransactionTypesID > 0)
                    {
                        int RowIndex = MyDORVOTRO_Tools.FindInDataTable(TransactionTypesDT, "OA_TransactionTypesID", OA_TransactionTypesID.ToString(), 0, false);
                        if (RowIndex != -1)
                        {
                            VELVETRO.TextBoxAndImageCell MyBoxAndImageCell = dataTreeGridDependOnTransaction.treeGridView1[e.ColumnIndex, e.RowIndex] as VELVETRO.TextBoxAndImageCell;
                            if (MyBoxAndImageCell != null)
                            {
                                MyBoxAndImageCell.Image = MyDORVOTRO_Tools.byteArrayToImage((byte[])(TransactionTypesDT.Rows[RowIndex]["Image"]));
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Does nothing when the related grid has no current row (-1); otherwise opens the
        /// managerial operation view for that row's transaction.
        /// </summary>
        private void toolStripButtonManagerialOperation_Click(object sender, EventArgs e)
        {
            if (dataTreeGridRelatedTransaction.CurrentRowIndex == -1)
            {
                return;
            }
            string ID = dataTreeGridRelatedTransaction.treeGridView1.Rows[dataTreeGridRelatedTransaction.CurrentRowIndex].Cells["OA_TransactionsID"].Value.ToString();

            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
            MyJaldaDorTools.ShowManagerialOperation(MyDORVOTRO_Tools.GetIntValue(ID), MyDORVOTRO_Interface, ActiveDatabase);
        }

        /// <summary>
        /// Same as the handler above, for the current row of the depending grid.
        /// </summary>
        private void toolStripButtonLinkManagerialOperation_Click(object sender, EventArgs e)
        {
            if (dataTreeGridDependOnTransaction.CurrentRowIndex == -1)
            {
                return;
            }
            string ID = dataTreeGridDependOnTransaction.treeGridView1.Rows[dataTreeGridDependOnTransaction.CurrentRowIndex].Cells["OA_TransactionsID"].Value.ToString();

            JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
            MyJaldaDorTools.ShowManagerialOperation(MyDORVOTRO_Tools.GetIntValue(ID), MyDORVOTRO_Interface, ActiveDatabase);
        }
        /// <summary>
        /// Releases the helper tools and the transaction types table. MyTransactionLinks is
        /// disposed only if the form created it. A full garbage collection runs only when the
        /// database's EnableLaunchGCC setting is "1".
        /// </summary>
        private void FormTransactionLinks_FormClosed(object sender, FormClosedEventArgs e)
        {
            TransactionTypesDT = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            if (!BOTransactionLinksIsExternal)
            {
                MyTransactionLinks.Dispose();
            }

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
