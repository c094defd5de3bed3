using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    /// <summary>
    /// Bank transfer editor: the document's header, saved through BankTransfers.Update. Entries creates the document's accounting entries and opens them in FormTransactionsUpdate.
    /// </summary>
    public partial class FormBankTransfersUpdate : Form
    {
        public event GetBankTransfersUpdateIDEventHandler GetBankTransfersUpdateID;
        protected virtual void OnGetBankTransfersUpdateID(GetBankTransfersUpdateIDEventArgs e)
        {
            if (GetBankTransfersUpdateID != null)
                GetBankTransfersUpdateID(this, e);
        }

        public int ID;
        public int UpdateAction;

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private OA_BusinessObject.BankTransfers MyBankTransfers = new OA_BusinessObject.BankTransfers();
        private DataBase ActiveDatabase;
        private ClassFormDirtyTracker _dirtyTracker;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        // A document passed in belongs to the caller: it is neither loaded nor disposed here.
        private bool BOIsExternal;

        public FormBankTransfersUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, OA_BusinessObject.BankTransfers pBankTransfers = null)
        {
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            if (pBankTransfers != null)
            {
                BOIsExternal = true;
                MyBankTransfers = pBankTransfers;
            }

            InitializeComponent();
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

            using (OA_BusinessObject.Account MyList = new OA_BusinessObject.Account())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "[Leaf]=1", "[Account]");
                FillList(comboBoxBankAccountsID, Rows, "Account", "OA_AccountsID");
            }
            using (OA_BusinessObject.DebitorCreditor MyList = new OA_BusinessObject.DebitorCreditor())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "", "[Name]");
                FillList(comboBoxReceiverID, Rows, "Name", "OA_DebitorCreditorID");
            }
            using (OA_BusinessObject.Account MyList = new OA_BusinessObject.Account())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "[OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null", "[Account]");
                FillList(comboBoxReceiverParentAccountsID, Rows, "Account", "OA_AccountsID");
            }
            using (OA_BusinessObject.CostCentre MyList = new OA_BusinessObject.CostCentre())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "", "[Name]");
                FillList(comboBoxOA_CostCentreID, Rows, "Name", "OA_CostCentreID");
            }
            using (OA_BusinessObject.Status MyList = new OA_BusinessObject.Status())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "", "[Name]");
                FillList(comboBoxOA_StatusID, Rows, "Name", "OA_StatusID");
            }

            if (BOIsExternal)
            {
                UpdateAction = (int)MyBankTransfers.UpdateAction;
            }
            else
            {
                switch (UpdateAction)
                {
                    // Insert with a non-zero ID duplicates that document.
                    case (int)ActionTypeENUM.ActionType_Insert:
                        if (ID != 0)
                        {
                            if (!MyBankTransfers.Duplicate(ActiveDatabase, ID)) return false;
                        }
                        else
                        {
                            if (!MyBankTransfers.AddNew(ActiveDatabase)) return false;
                        }
                        break;
                    case (int)ActionTypeENUM.ActionType_Update:
                        if (!MyBankTransfers.Get(ID, ActiveDatabase, true)) return false;
                        break;
                }
            }

            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                Text = "New bank transfer";
            }

            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);

            if (MyBankTransfers.DocumentDate != DateTime.MinValue)
            {
                dateTimePickerDocumentDate.Value = MyBankTransfers.DocumentDate;
            }
            textBoxTransactionDocumentNumber.Text = MyBankTransfers.TransactionDocumentNumber;
            comboBoxBankAccountsID.SelectedValue = MyBankTransfers.BankAccountsID;
            comboBoxReceiverID.SelectedValue = MyBankTransfers.ReceiverID;
            textBoxReceiverBankAccount.Text = MyBankTransfers.ReceiverBankAccount;
            comboBoxReceiverParentAccountsID.SelectedValue = MyBankTransfers.ReceiverParentAccountsID;
            textBoxAmount.Text = MyBankTransfers.Amount.ToString("N2");
            textBoxTreasuryCode.Text = MyBankTransfers.TreasuryCode;
            textBoxComment.Text = MyBankTransfers.Comment;
            textBoxAdditionalInfo.Text = MyBankTransfers.AdditionalInfo;
            comboBoxOA_CostCentreID.SelectedValue = MyBankTransfers.OA_CostCentreID;
            comboBoxOA_StatusID.SelectedValue = MyBankTransfers.OA_StatusID;

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Fills a choice list from a business object's list, shown by name and valued by ID.
        /// </summary>
        private void FillList(ComboBox List, DataTable Rows, string DisplayColumn, string IDColumn)
        {
            List.DataSource = Rows;
            List.DisplayMember = DisplayColumn;
            List.ValueMember = IDColumn;
            List.SelectedIndex = -1;
        }

        private void SetDocument()
        {
            MyBankTransfers.DocumentDate = dateTimePickerDocumentDate.Value;
            MyBankTransfers.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            MyBankTransfers.BankAccountsID = MyDORVOTRO_Tools.GetIntValue(comboBoxBankAccountsID.SelectedValue);
            MyBankTransfers.ReceiverID = MyDORVOTRO_Tools.GetIntValue(comboBoxReceiverID.SelectedValue);
            MyBankTransfers.ReceiverBankAccount = textBoxReceiverBankAccount.Text;
            MyBankTransfers.ReceiverParentAccountsID = MyDORVOTRO_Tools.GetIntValue(comboBoxReceiverParentAccountsID.SelectedValue);
            MyBankTransfers.Amount = MyDORVOTRO_Tools.GetDoubleValue(textBoxAmount.Text, 8);
            MyBankTransfers.TreasuryCode = textBoxTreasuryCode.Text;
            MyBankTransfers.Comment = textBoxComment.Text;
            MyBankTransfers.AdditionalInfo = textBoxAdditionalInfo.Text;
            MyBankTransfers.OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_CostCentreID.SelectedValue);
            MyBankTransfers.OA_StatusID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_StatusID.SelectedValue);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetDocument();

            // With "always reflect information in accounting entries" set, the entries follow the document.
            if (MyBankTransfers.ReflectInformationInEntries && !MyBankTransfers.CreateTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                Cursor.Current = Cursors.Default;
                return;
            }

            // Inserts are always saved, updates only when something changed.
            if (MyBankTransfers.UpdateAction != ActionTypeENUM.ActionType_Update || _dirtyTracker.IsDirty)
            {
                if (!MyBankTransfers.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            ID = MyBankTransfers.ID;
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Cursor.Current = Cursors.Default;

            OnGetBankTransfersUpdateID(new GetBankTransfersUpdateIDEventArgs(UpdateAction, ID.ToString(), true));
            Close();
        }

        private void buttonEntries_Click(object sender, EventArgs e)
        {
            SetDocument();
            if (!MyBankTransfers.CreateTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            FormTransactionsUpdate MyFormTransactionsUpdate = new FormTransactionsUpdate(MyBankTransfers.BOTransaction, ActiveDatabase, MyDORVOTRO_Interface, 0, "");
            MyFormTransactionsUpdate.ShowDialog();
            _dirtyTracker.IsDirty = true;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormBankTransfersUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Created after Init has filled the controls. A document passed in is always saved.
            _dirtyTracker = new ClassFormDirtyTracker(this);
            if (BOIsExternal)
            {
                _dirtyTracker.IsDirty = true;
            }
        }

        private void FormBankTransfersUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, Text, false))
            {
                e.Cancel = true;
                return;
            }
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
            _dirtyTracker.IsDirty = false;
        }

        private void FormBankTransfersUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            if (!BOIsExternal)
            {
                MyBankTransfers.Dispose();
            }
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void FormBankTransfersUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                Close();
            }
        }
    }
}
