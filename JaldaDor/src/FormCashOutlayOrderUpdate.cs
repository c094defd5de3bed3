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
    /// Cash outlay order editor: the document's header, saved through CashOutLayOrder.Update. Entries creates the document's accounting entries and opens them in FormTransactionsUpdate.
    /// </summary>
    public partial class FormCashOutlayOrderUpdate : Form
    {
        public event GetCashOutlayOrderUpdateIDEventHandler GetCashOutlayOrderUpdateID;
        protected virtual void OnGetCashOutlayOrderUpdateID(GetCashOutlayOrderUpdateIDEventArgs e)
        {
            if (GetCashOutlayOrderUpdateID != null)
                GetCashOutlayOrderUpdateID(this, e);
        }

        public int ID;
        public int UpdateAction;

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private OA_BusinessObject.CashOutLayOrder MyCashOutLayOrder = new OA_BusinessObject.CashOutLayOrder();
        private DataBase ActiveDatabase;
        private ClassFormDirtyTracker _dirtyTracker;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        // A document passed in belongs to the caller: it is neither loaded nor disposed here.
        private bool BOIsExternal;

        public FormCashOutlayOrderUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, OA_BusinessObject.CashOutLayOrder pCashOutLayOrder = null)
        {
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            if (pCashOutLayOrder != null)
            {
                BOIsExternal = true;
                MyCashOutLayOrder = pCashOutLayOrder;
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

            using (OA_BusinessObject.DebitorCreditor MyList = new OA_BusinessObject.DebitorCreditor())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "", "[Name]");
                FillList(comboBoxReceiverID, Rows, "Name", "OA_DebitorCreditorID");
            }
            using (OA_BusinessObject.Currency MyList = new OA_BusinessObject.Currency())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "", "[Currency]");
                FillList(comboBoxOA_CurrenciesID, Rows, "Currency", "OA_CurrenciesID");
            }
            using (OA_BusinessObject.Account MyList = new OA_BusinessObject.Account())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "[Leaf]=1", "[Account]");
                FillList(comboBoxCashAccountInRegisterCurrencyID, Rows, "Account", "OA_AccountsID");
            }
            using (OA_BusinessObject.Account MyList = new OA_BusinessObject.Account())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "[Leaf]=1", "[Account]");
                FillList(comboBoxCashAccountInOtherCurrencyID, Rows, "Account", "OA_AccountsID");
            }
            using (OA_BusinessObject.Account MyList = new OA_BusinessObject.Account())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "[Leaf]=1", "[Account]");
                FillList(comboBoxOA_AccountsID, Rows, "Account", "OA_AccountsID");
            }
            using (OA_BusinessObject.CashflowCategories MyList = new OA_BusinessObject.CashflowCategories())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "[Leaf]=1", "[Comment]");
                FillList(comboBoxOA_CashflowCategoriesID, Rows, "Comment", "OA_CashflowCategoriesID");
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
                UpdateAction = (int)MyCashOutLayOrder.UpdateAction;
            }
            else
            {
                switch (UpdateAction)
                {
                    // Insert with a non-zero ID duplicates that document.
                    case (int)ActionTypeENUM.ActionType_Insert:
                        if (ID != 0)
                        {
                            if (!MyCashOutLayOrder.Duplicate(ActiveDatabase, ID)) return false;
                        }
                        else
                        {
                            if (!MyCashOutLayOrder.AddNew(ActiveDatabase)) return false;
                        }
                        break;
                    case (int)ActionTypeENUM.ActionType_Update:
                        if (!MyCashOutLayOrder.Get(ID, ActiveDatabase, true)) return false;
                        break;
                }
            }

            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                Text = "New cash outlay order";
            }

            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);

            if (MyCashOutLayOrder.DocumentDate != DateTime.MinValue)
            {
                dateTimePickerDocumentDate.Value = MyCashOutLayOrder.DocumentDate;
            }
            textBoxTransactionDocumentNumber.Text = MyCashOutLayOrder.TransactionDocumentNumber;
            comboBoxReceiverID.SelectedValue = MyCashOutLayOrder.ReceiverID;
            comboBoxOA_CurrenciesID.SelectedValue = MyCashOutLayOrder.OA_CurrenciesID;
            textBoxAmount.Text = MyCashOutLayOrder.Amount.ToString("N2");
            comboBoxCashAccountInRegisterCurrencyID.SelectedValue = MyCashOutLayOrder.CashAccountInRegisterCurrencyID;
            comboBoxCashAccountInOtherCurrencyID.SelectedValue = MyCashOutLayOrder.CashAccountInOtherCurrencyID;
            comboBoxOA_AccountsID.SelectedValue = MyCashOutLayOrder.OA_AccountsID;
            comboBoxOA_CashflowCategoriesID.SelectedValue = MyCashOutLayOrder.OA_CashflowCategoriesID;
            comboBoxOA_CostCentreID.SelectedValue = MyCashOutLayOrder.OA_CostCentreID;
            comboBoxOA_StatusID.SelectedValue = MyCashOutLayOrder.OA_StatusID;
            textBoxBase.Text = MyCashOutLayOrder.Base;
            textBoxDocument.Text = MyCashOutLayOrder.Document;
            textBoxAppendix.Text = MyCashOutLayOrder.Appendix;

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
            MyCashOutLayOrder.DocumentDate = dateTimePickerDocumentDate.Value;
            MyCashOutLayOrder.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            MyCashOutLayOrder.ReceiverID = MyDORVOTRO_Tools.GetIntValue(comboBoxReceiverID.SelectedValue);
            MyCashOutLayOrder.OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_CurrenciesID.SelectedValue);
            MyCashOutLayOrder.Amount = MyDORVOTRO_Tools.GetDoubleValue(textBoxAmount.Text, 8);
            MyCashOutLayOrder.CashAccountInRegisterCurrencyID = MyDORVOTRO_Tools.GetIntValue(comboBoxCashAccountInRegisterCurrencyID.SelectedValue);
            MyCashOutLayOrder.CashAccountInOtherCurrencyID = MyDORVOTRO_Tools.GetIntValue(comboBoxCashAccountInOtherCurrencyID.SelectedValue);
            MyCashOutLayOrder.OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_AccountsID.SelectedValue);
            MyCashOutLayOrder.OA_CashflowCategoriesID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_CashflowCategoriesID.SelectedValue);
            MyCashOutLayOrder.OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_CostCentreID.SelectedValue);
            MyCashOutLayOrder.OA_StatusID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_StatusID.SelectedValue);
            MyCashOutLayOrder.Base = textBoxBase.Text;
            MyCashOutLayOrder.Document = textBoxDocument.Text;
            MyCashOutLayOrder.Appendix = textBoxAppendix.Text;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetDocument();

            // With "always reflect information in accounting entries" set, the entries follow the document.
            if (MyCashOutLayOrder.ReflectInformationInEntries && !MyCashOutLayOrder.CreateTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                Cursor.Current = Cursors.Default;
                return;
            }

            // Inserts are always saved, updates only when something changed.
            if (MyCashOutLayOrder.UpdateAction != ActionTypeENUM.ActionType_Update || _dirtyTracker.IsDirty)
            {
                if (!MyCashOutLayOrder.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            ID = MyCashOutLayOrder.ID;
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Cursor.Current = Cursors.Default;

            OnGetCashOutlayOrderUpdateID(new GetCashOutlayOrderUpdateIDEventArgs(UpdateAction, ID.ToString(), true));
            Close();
        }

        private void buttonEntries_Click(object sender, EventArgs e)
        {
            SetDocument();
            if (!MyCashOutLayOrder.CreateTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            FormTransactionsUpdate MyFormTransactionsUpdate = new FormTransactionsUpdate(MyCashOutLayOrder.BOTransaction, ActiveDatabase, MyDORVOTRO_Interface, 0, "");
            MyFormTransactionsUpdate.ShowDialog();
            _dirtyTracker.IsDirty = true;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormCashOutlayOrderUpdate_Load(object sender, EventArgs e)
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

        private void FormCashOutlayOrderUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, Text, false))
            {
                e.Cancel = true;
                return;
            }
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
            _dirtyTracker.IsDirty = false;
        }

        private void FormCashOutlayOrderUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            if (!BOIsExternal)
            {
                MyCashOutLayOrder.Dispose();
            }
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void FormCashOutlayOrderUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                Close();
            }
        }
    }
}
