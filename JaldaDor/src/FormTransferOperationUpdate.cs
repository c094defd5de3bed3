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
    /// Transfer operation editor: the document's header and items, saved through TransferOperation.Update. Entries creates the document's accounting entries and opens them in FormTransactionsUpdate.
    /// </summary>
    public partial class FormTransferOperationUpdate : Form
    {
        public event GetTransferOperationUpdateIDEventHandler GetTransferOperationUpdateID;
        protected virtual void OnGetTransferOperationUpdateID(GetTransferOperationUpdateIDEventArgs e)
        {
            if (GetTransferOperationUpdateID != null)
                GetTransferOperationUpdateID(this, e);
        }

        public int ID;
        public int UpdateAction;

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private OA_BusinessObject.TransferOperation MyTransferOperation = new OA_BusinessObject.TransferOperation();
        private DataTable ListForBrows = new DataTable();
        private DataBase ActiveDatabase;
        private ClassFormDirtyTracker _dirtyTracker;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        // A document passed in belongs to the caller: it is neither loaded nor disposed here.
        private bool BOIsExternal;

        public FormTransferOperationUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, OA_BusinessObject.TransferOperation pTransferOperation = null, int pOA_ManagerialEntriesIDForSetCursor = 0, int pOA_EntriesIDForSetCursor = 0)
        {
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            if (pTransferOperation != null)
            {
                BOIsExternal = true;
                MyTransferOperation = pTransferOperation;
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

            using (OA_BusinessObject.CostCentre MyList = new OA_BusinessObject.CostCentre())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "", "[Name]");
                FillList(comboBoxOA_CostCentreID, Rows, "Name", "OA_CostCentreID");
            }
            using (OA_BusinessObject.CostCentre MyList = new OA_BusinessObject.CostCentre())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "", "[Name]");
                FillList(comboBoxToOA_CostCentreID, Rows, "Name", "OA_CostCentreID");
            }
            using (OA_BusinessObject.SalePriceTypes MyList = new OA_BusinessObject.SalePriceTypes())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "", "[Description]");
                FillList(comboBoxOA_SalePriceTypesID, Rows, "Description", "OA_SalePriceTypesID");
            }
            using (OA_BusinessObject.Status MyList = new OA_BusinessObject.Status())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "", "[Name]");
                FillList(comboBoxOA_StatusID, Rows, "Name", "OA_StatusID");
            }

            if (BOIsExternal)
            {
                UpdateAction = (int)MyTransferOperation.UpdateAction;
            }
            else
            {
                switch (UpdateAction)
                {
                    // Insert with a non-zero ID duplicates that document.
                    case (int)ActionTypeENUM.ActionType_Insert:
                        if (ID != 0)
                        {
                            if (!MyTransferOperation.Duplicate(ActiveDatabase, ID)) return false;
                        }
                        else
                        {
                            if (!MyTransferOperation.AddNew(ActiveDatabase)) return false;
                        }
                        break;
                    case (int)ActionTypeENUM.ActionType_Update:
                        if (!MyTransferOperation.Get(ID, ActiveDatabase, true)) return false;
                        break;
                }
            }

            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                Text = "New transfer operation";
            }

            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);

            if (MyTransferOperation.DocumentDate != DateTime.MinValue)
            {
                dateTimePickerDocumentDate.Value = MyTransferOperation.DocumentDate;
            }
            textBoxTransactionDocumentNumber.Text = MyTransferOperation.TransactionDocumentNumber;
            comboBoxOA_CostCentreID.SelectedValue = MyTransferOperation.OA_CostCentreID;
            comboBoxToOA_CostCentreID.SelectedValue = MyTransferOperation.ToOA_CostCentreID;
            comboBoxOA_SalePriceTypesID.SelectedValue = MyTransferOperation.OA_SalePriceTypesID;
            textBoxDocumentComment.Text = MyTransferOperation.DocumentComment;
            comboBoxOA_StatusID.SelectedValue = MyTransferOperation.OA_StatusID;

            dataTreeGridViewItems.EnableInsert = true;
            dataTreeGridViewItems.EnableUpdate = true;
            dataTreeGridViewItems.EnableDelete = true;
            dataTreeGridViewItems.EnableStyle = true;
            dataTreeGridViewItems.DLL_NameForTranslate = GetType().Namespace;
            dataTreeGridViewItems.SetDataSourse(MyTransferOperation.ItemsView, ActiveDatabase, null, "ViewOA_TransferOperationItems", Name + "/Items", MyDORVOTRO_Interface, "", "", null, null, null);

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
            MyTransferOperation.DocumentDate = dateTimePickerDocumentDate.Value;
            MyTransferOperation.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            MyTransferOperation.OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_CostCentreID.SelectedValue);
            MyTransferOperation.ToOA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(comboBoxToOA_CostCentreID.SelectedValue);
            MyTransferOperation.OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_SalePriceTypesID.SelectedValue);
            MyTransferOperation.DocumentComment = textBoxDocumentComment.Text;
            MyTransferOperation.OA_StatusID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_StatusID.SelectedValue);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetDocument();

            // With "always reflect information in accounting entries" set, the entries follow the document.
            if (MyTransferOperation.ReflectInformationInEntries && !MyTransferOperation.CreateTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                Cursor.Current = Cursors.Default;
                return;
            }

            // Inserts are always saved, updates only when something changed.
            if (MyTransferOperation.UpdateAction != ActionTypeENUM.ActionType_Update || _dirtyTracker.IsDirty)
            {
                if (!MyTransferOperation.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            ID = MyTransferOperation.ID;
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Cursor.Current = Cursors.Default;

            OnGetTransferOperationUpdateID(new GetTransferOperationUpdateIDEventArgs(UpdateAction, ID.ToString(), true));
            Close();
        }

        private void buttonEntries_Click(object sender, EventArgs e)
        {
            SetDocument();
            if (!MyTransferOperation.CreateTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            FormTransactionsUpdate MyFormTransactionsUpdate = new FormTransactionsUpdate(MyTransferOperation.BOTransaction, ActiveDatabase, MyDORVOTRO_Interface, 0, "");
            MyFormTransactionsUpdate.ShowDialog();
            _dirtyTracker.IsDirty = true;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormTransferOperationUpdate_Load(object sender, EventArgs e)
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

        private void FormTransferOperationUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, Text, false))
            {
                e.Cancel = true;
                return;
            }
            dataTreeGridViewItems.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
            _dirtyTracker.IsDirty = false;
        }

        private void FormTransferOperationUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            if (!BOIsExternal)
            {
                MyTransferOperation.Dispose();
            }
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void FormTransferOperationUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                Close();
            }
        }

        private void toolStripButtonAddNewItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItems.InsertNewRecord();
        }

        private void toolStripButtonDeleteItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItems.DeleteMarkedRecords();
        }

        /// <summary>
        /// Suggestions for the item code and cost centre cells: the rows whose code starts with, or
        /// whose name holds, the typed text. The document object turns the chosen text into its ID.
        /// </summary>
        private void dataTreeGridViewItems_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            string CodeColumn, IDColumn;
            bool Ok;
            switch (e.ColumnName)
            {
                case "Code":
                    CodeColumn = "Code"; IDColumn = "OA_ItemsID";
                    using (Item MyItem = new Item()) { Ok = MyItem.ListFillData(ActiveDatabase, ref ListForBrows, 0, "", "[Code]"); }
                    break;
                case "Cost centre":
                    CodeColumn = "Name"; IDColumn = "OA_CostCentreID";
                    using (CostCentre MyCostCentre = new CostCentre()) { Ok = MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, 0, "", "[Name]"); }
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
