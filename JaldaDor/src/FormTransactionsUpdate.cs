using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    /// <summary>
    /// The accounting transaction editor: the transaction's header and its entries. Opened from the
    /// lists with an action and an ID (saved here through Transaction.Update), or by a document with
    /// the document's own transaction, whose entries it edits for the document to save.
    /// </summary>
    public partial class FormTransactionsUpdate : Form
    {
        public event GetTransactionUpdateIDEventHandler GetTransactionUpdateID;
        protected virtual void OnGetTransactionUpdateID(GetTransactionUpdateIDEventArgs e)
        {
            if (GetTransactionUpdateID != null)
                GetTransactionUpdateID(this, e);
        }

        public int ID;
        public int UpdateAction;
        public ClassFormDirtyTracker DirtyTracker;

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        OA_BusinessObject.Transaction MyTransaction = new OA_BusinessObject.Transaction();
        OA_BusinessObject.Account MyAccount = new OA_BusinessObject.Account();
        OA_BusinessObject.Currency MyCurrency = new OA_BusinessObject.Currency();
        OA_BusinessObject.CostCentre MyCostCentre = new OA_BusinessObject.CostCentre();
        DataTable ListForBrows = new DataTable();

        ResourceManager LocRM;
        DataBase ActiveDatabase;
        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        // An external transaction belongs to the caller: it is neither loaded nor disposed here.
        // A document's transaction (DocumentEntries) is not saved here either: the document saves it.
        bool BOTransactionIsExternal = false;
        bool DocumentEntries = false;
        bool SetNullValues = true;
        bool OKClicked = false;
        int OA_EntriesIDForSetCursor;
        string ColumnNameForSetCursor;

        /// <summary>
        /// From the lists: action 0 adds (a non-zero ID duplicates that transaction, SetNullValues
        /// as Transaction.Duplicate takes it), 1 edits. With a transaction passed in (the macros'
        /// -1 and -2) that transaction is shown and saved; -1 shows it without the save button.
        /// </summary>
        public FormTransactionsUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,
            int pOA_EntriesIDForSetCursor = 0, string pColumnNameForSetCursor = "", OA_BusinessObject.Transaction pTransaction = null, bool pSetNullValues = true)
        {
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            OA_EntriesIDForSetCursor = pOA_EntriesIDForSetCursor;
            ColumnNameForSetCursor = pColumnNameForSetCursor;
            SetNullValues = pSetNullValues;
            if (pTransaction != null)
            {
                BOTransactionIsExternal = true;
                MyTransaction = pTransaction;
            }

            InitializeComponent();
            buttonOK.Visible = pUpdateAction != -1;
            Start();
        }

        /// <summary>
        /// From a document's update screen: edits the entries of the document's transaction.
        /// </summary>
        public FormTransactionsUpdate(OA_BusinessObject.Transaction pBOTransaction, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface,
            int pOA_EntriesIDForSetCursor, string pColumnNameForSetCursor)
        {
            ActiveDatabase = pActiveDatabase;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            OA_EntriesIDForSetCursor = pOA_EntriesIDForSetCursor;
            ColumnNameForSetCursor = pColumnNameForSetCursor;
            BOTransactionIsExternal = true;
            DocumentEntries = true;
            MyTransaction = pBOTransaction;

            InitializeComponent();
            Start();
        }

        private void Start()
        {
            ShowInTaskbar = Owner == null;

            // Errors from Init are recorded in ActiveDatabase; Load shows them.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name, "", "", 0);
            }
        }

        private Boolean Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            dateTimePickerTransactionDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerTransactionDate.CustomFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyDORVOTRO_Interface, true);

            if (!BOTransactionIsExternal)
            {
                switch (UpdateAction)
                {
                    // Insert with a non-zero ID duplicates that transaction.
                    case (int)ActionTypeENUM.ActionType_Insert:
                        if (ID != 0)
                        {
                            if (!MyTransaction.Duplicate(ActiveDatabase, ID, SetNullValues)) return false;
                        }
                        else
                        {
                            if (!MyTransaction.AddNew(ActiveDatabase)) return false;
                        }
                        break;
                    case (int)ActionTypeENUM.ActionType_Update:
                        if (!MyTransaction.Get(ID, ActiveDatabase, true)) return false;
                        break;
                }
            }
            else
            {
                UpdateAction = (int)MyTransaction.UpdateAction;
            }

            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                Text = "New transaction";
            }

            dateTimePickerTransactionDate.Value = MyTransaction.TransactionDate;
            textBoxTransactionDocumentNumber.Text = MyTransaction.TransactionDocumentNumber;
            textBoxComment.Text = MyTransaction.TransactionComment;
            checkBoxDelay.Checked = MyTransaction.TransactionDelay;
            checkBoxDocumentalConfirm.Checked = MyTransaction.TransactionDocumentalConfirm;
            labelTransactionType.Text = MyTransaction.TransactionType;

            // A document's header belongs to the document: only its entries are edited here.
            dateTimePickerTransactionDate.Enabled = !DocumentEntries;
            textBoxTransactionDocumentNumber.Enabled = !DocumentEntries;
            textBoxComment.Enabled = !DocumentEntries;
            checkBoxDelay.Enabled = !DocumentEntries;
            checkBoxDocumentalConfirm.Enabled = !DocumentEntries;

            dataTreeGridViewEntries.EnableInsert = true;
            dataTreeGridViewEntries.EnableUpdate = true;
            dataTreeGridViewEntries.EnableDelete = true;
            dataTreeGridViewEntries.EnableFined = true;
            dataTreeGridViewEntries.EnableStyle = true;
            dataTreeGridViewEntries.DLL_NameForTranslate = GetType().Namespace;
            dataTreeGridViewEntries.SetDataSourse(MyTransaction.EntriesListView, ActiveDatabase, null, "ViewOA_TransactionEntries", Name + "/Entries", MyDORVOTRO_Interface, "", "", null, null, null);

            Cursor.Current = Cursors.Default;
            return true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            dataTreeGridViewEntries.Refresh();

            if (!DocumentEntries)
            {
                MyTransaction.TransactionDate = dateTimePickerTransactionDate.Value;
                MyTransaction.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
                MyTransaction.TransactionComment = textBoxComment.Text;
                MyTransaction.TransactionDelay = checkBoxDelay.Checked;
                MyTransaction.TransactionDocumentalConfirm = checkBoxDocumentalConfirm.Checked;

                // Inserts are always saved, updates only when the dirty tracker saw a change.
                if (MyTransaction.UpdateAction != ActionTypeENUM.ActionType_Update || DirtyTracker.IsDirty)
                {
                    if (!MyTransaction.Update())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, false);
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                }

                ID = MyTransaction.ID;
                DirtyTracker.IsDirty = false;
            }

            // A document reads DirtyTracker.IsDirty after the editor closes, so it is kept there.
            OKClicked = true;
            DialogResult = DialogResult.OK;
            Cursor.Current = Cursors.Default;

            OnGetTransactionUpdateID(new GetTransactionUpdateIDEventArgs(UpdateAction, ID.ToString(), true));

            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormTransactionsUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);

            // The entry given by the caller gets the cursor, in the column it named when the grid has it.
            int RowIndex = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridViewEntries.SourceDataTable, "OA_EntriesID", OA_EntriesIDForSetCursor.ToString(), 0);
            if (OA_EntriesIDForSetCursor != 0 && RowIndex != -1)
            {
                int ColumnIndex = dataTreeGridViewEntries.treeGridView1.Columns.Contains(ColumnNameForSetCursor) ? dataTreeGridViewEntries.treeGridView1.Columns[ColumnNameForSetCursor].Index : -1;
                dataTreeGridViewEntries.SetCurrentCell(ColumnIndex, RowIndex);
            }

            // Created after Init has filled the controls. An external list transaction is always saved.
            DirtyTracker = new ClassFormDirtyTracker(this);
            if (BOTransactionIsExternal && !DocumentEntries)
            {
                DirtyTracker.IsDirty = true;
            }
        }

        private void FormTransactionsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!OKClicked && DirtyTracker.IsDirty)
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, Text, false))
                {
                    e.Cancel = true;
                    return;
                }
                DirtyTracker.IsDirty = false;
            }

            dataTreeGridViewEntries.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
        }

        private void FormTransactionsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            if (!BOTransactionIsExternal)
            {
                MyTransaction.Dispose();
            }
            MyAccount.Dispose();
            MyCurrency.Dispose();
            MyCostCentre.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void FormTransactionsUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                Close();
            }
            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true && buttonOK.Visible)
            {
                buttonOK_Click(null, null);
            }
        }

        private void toolStripButtonAddNewItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewEntries.InsertNewRecord();
        }

        private void toolStripButtonUpdateItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewEntries.StartEditing();
        }

        private void toolStripButtonDeleteItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewEntries.DeleteMarkedRecords();
        }

        /// <summary>
        /// Suggestions for the account, currency and cost centre cells: the rows whose code starts
        /// with, or whose name holds, the typed text. The transaction object turns the chosen text
        /// into its ID (Transaction's column handlers).
        /// </summary>
        private void dataTreeGridViewEntries_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            string CodeColumn, IDColumn;
            bool Ok;
            switch (e.ColumnName)
            {
                case "Account":
                    CodeColumn = "Account"; IDColumn = "OA_AccountsID";
                    Ok = MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, 0, "[Leaf]=1", "[Account]");
                    break;
                case "Currency":
                    CodeColumn = "Currency"; IDColumn = "OA_CurrenciesID";
                    Ok = MyCurrency.ListFillData(ActiveDatabase, ref ListForBrows, 0, "", "[Currency]");
                    break;
                case "Cost centre":
                    CodeColumn = "Name"; IDColumn = "OA_CostCentreID";
                    Ok = MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, 0, "", "[Name]");
                    break;
                default:
                    return;
            }
            if (!Ok)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            e.ComboList.Clear();
            e.ForceToChooseFromComboList = true;
            string Typed = e.ComboTextboxValue.ToUpper();
            for (int i = 0; i < ListForBrows.Rows.Count && e.ComboList.Rows.Count < ActiveDatabase.ComboButtonListItemsCount; i++)
            {
                string Code = ListForBrows.Rows[i][CodeColumn].ToString();
                string RowName = ListForBrows.Rows[i]["Name"].ToString();
                if (Code.ToUpper().StartsWith(Typed) || RowName.ToUpper().Contains(Typed))
                {
                    e.ComboList.Rows.Add(CodeColumn == "Name" ? Code : Code + " - " + RowName, Code, ListForBrows.Rows[i][IDColumn].ToString());
                }
            }
        }
    }
}
