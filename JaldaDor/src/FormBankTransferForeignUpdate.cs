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
    /// Bank transfer in foreign currency editor: the document's header, saved through BankTransferForeign.Update. Entries creates the document's accounting entries and opens them in FormTransactionsUpdate.
    /// </summary>
    public partial class FormBankTransferForeignUpdate : Form
    {
        public event GetBankTransferForeignUpdateIDEventHandler GetBankTransferForeignUpdateID;
        protected virtual void OnGetBankTransferForeignUpdateID(GetBankTransferForeignUpdateIDEventArgs e)
        {
            if (GetBankTransferForeignUpdateID != null)
                GetBankTransferForeignUpdateID(this, e);
        }

        public int ID;
        public int UpdateAction;

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private OA_BusinessObject.BankTransferForeign MyBankTransferForeign = new OA_BusinessObject.BankTransferForeign();
        private DataBase ActiveDatabase;
        private ClassFormDirtyTracker _dirtyTracker;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        // A document passed in belongs to the caller: it is neither loaded nor disposed here.
        private bool BOIsExternal;

        public FormBankTransferForeignUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, OA_BusinessObject.BankTransferForeign pBankTransferForeign = null)
        {
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            if (pBankTransferForeign != null)
            {
                BOIsExternal = true;
                MyBankTransferForeign = pBankTransferForeign;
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
            using (OA_BusinessObject.Currency MyList = new OA_BusinessObject.Currency())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "", "[Currency]");
                FillList(comboBoxCurrencyID, Rows, "Currency", "OA_CurrenciesID");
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
                UpdateAction = (int)MyBankTransferForeign.UpdateAction;
            }
            else
            {
                switch (UpdateAction)
                {
                    // Insert with a non-zero ID duplicates that document.
                    case (int)ActionTypeENUM.ActionType_Insert:
                        if (ID != 0)
                        {
                            if (!MyBankTransferForeign.Duplicate(ActiveDatabase, ID)) return false;
                        }
                        else
                        {
                            if (!MyBankTransferForeign.AddNew(ActiveDatabase)) return false;
                        }
                        break;
                    case (int)ActionTypeENUM.ActionType_Update:
                        if (!MyBankTransferForeign.Get(ID, ActiveDatabase, true)) return false;
                        break;
                }
            }

            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                Text = "New bank transfer in foreign currency";
            }

            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);

            textBoxTransactionDocumentNumber.Text = MyBankTransferForeign.TransactionDocumentNumber;
            comboBoxBankAccountsID.SelectedValue = MyBankTransferForeign.BankAccountsID;
            comboBoxCurrencyID.SelectedValue = MyBankTransferForeign.CurrencyID;
            comboBoxReceiverID.SelectedValue = MyBankTransferForeign.ReceiverID;
            textBoxReceiverAddress.Text = MyBankTransferForeign.ReceiverAddress;
            textBoxReceiverBankAccount.Text = MyBankTransferForeign.ReceiverBankAccount;
            textBoxBeneficiaryBankSWIFT.Text = MyBankTransferForeign.BeneficiaryBankSWIFT;
            comboBoxReceiverParentAccountsID.SelectedValue = MyBankTransferForeign.ReceiverParentAccountsID;
            textBoxAmount.Text = MyBankTransferForeign.Amount.ToString("N2");
            textBoxComment.Text = MyBankTransferForeign.Comment;
            textBoxAdditionalInfo.Text = MyBankTransferForeign.AdditionalInfo;
            comboBoxOA_CostCentreID.SelectedValue = MyBankTransferForeign.OA_CostCentreID;
            comboBoxOA_StatusID.SelectedValue = MyBankTransferForeign.OA_StatusID;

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
            MyBankTransferForeign.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            MyBankTransferForeign.BankAccountsID = MyDORVOTRO_Tools.GetIntValue(comboBoxBankAccountsID.SelectedValue);
            MyBankTransferForeign.CurrencyID = MyDORVOTRO_Tools.GetIntValue(comboBoxCurrencyID.SelectedValue);
            MyBankTransferForeign.ReceiverID = MyDORVOTRO_Tools.GetIntValue(comboBoxReceiverID.SelectedValue);
            MyBankTransferForeign.ReceiverAddress = textBoxReceiverAddress.Text;
            MyBankTransferForeign.ReceiverBankAccount = textBoxReceiverBankAccount.Text;
            MyBankTransferForeign.BeneficiaryBankSWIFT = textBoxBeneficiaryBankSWIFT.Text;
            MyBankTransferForeign.ReceiverParentAccountsID = MyDORVOTRO_Tools.GetIntValue(comboBoxReceiverParentAccountsID.SelectedValue);
            MyBankTransferForeign.Amount = MyDORVOTRO_Tools.GetDoubleValue(textBoxAmount.Text, 8);
            MyBankTransferForeign.Comment = textBoxComment.Text;
            MyBankTransferForeign.AdditionalInfo = textBoxAdditionalInfo.Text;
            MyBankTransferForeign.OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_CostCentreID.SelectedValue);
            MyBankTransferForeign.OA_StatusID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_StatusID.SelectedValue);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetDocument();

            // With "always reflect information in accounting entries" set, the entries follow the document.
            if (MyBankTransferForeign.ReflectInformationInEntries && !MyBankTransferForeign.CreateTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                Cursor.Current = Cursors.Default;
                return;
            }

            // Inserts are always saved, updates only when something changed.
            if (MyBankTransferForeign.UpdateAction != ActionTypeENUM.ActionType_Update || _dirtyTracker.IsDirty)
            {
                if (!MyBankTransferForeign.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            ID = MyBankTransferForeign.ID;
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Cursor.Current = Cursors.Default;

            OnGetBankTransferForeignUpdateID(new GetBankTransferForeignUpdateIDEventArgs(UpdateAction, ID.ToString(), true));
            Close();
        }

        private void buttonEntries_Click(object sender, EventArgs e)
        {
            SetDocument();
            if (!MyBankTransferForeign.CreateTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            FormTransactionsUpdate MyFormTransactionsUpdate = new FormTransactionsUpdate(MyBankTransferForeign.BOTransaction, ActiveDatabase, MyDORVOTRO_Interface, 0, "");
            MyFormTransactionsUpdate.ShowDialog();
            _dirtyTracker.IsDirty = true;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormBankTransferForeignUpdate_Load(object sender, EventArgs e)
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

        private void FormBankTransferForeignUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, Text, false))
            {
                e.Cancel = true;
                return;
            }
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
            _dirtyTracker.IsDirty = false;
        }

        private void FormBankTransferForeignUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            if (!BOIsExternal)
            {
                MyBankTransferForeign.Dispose();
            }
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void FormBankTransferForeignUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                Close();
            }
        }
    }
}
