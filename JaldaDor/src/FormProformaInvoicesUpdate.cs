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
    /// Proforma invoice editor: the document's header and items, saved through ProformaInvoices.Update.
    /// </summary>
    public partial class FormProformaInvoicesUpdate : Form
    {
        public event GetProformaInvoicesUpdateIDEventHandler GetProformaInvoicesUpdateID;
        protected virtual void OnGetProformaInvoicesUpdateID(GetProformaInvoicesUpdateIDEventArgs e)
        {
            if (GetProformaInvoicesUpdateID != null)
                GetProformaInvoicesUpdateID(this, e);
        }

        public int ID;
        public int UpdateAction;

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private OA_BusinessObject.ProformaInvoices MyProformaInvoices = new OA_BusinessObject.ProformaInvoices();
        private DataTable ListForBrows = new DataTable();
        private DataBase ActiveDatabase;
        private ClassFormDirtyTracker _dirtyTracker;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        // A document passed in belongs to the caller: it is neither loaded nor disposed here.
        private bool BOIsExternal;

        public FormProformaInvoicesUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, OA_BusinessObject.ProformaInvoices pProformaInvoices = null, int pOA_ManagerialEntriesIDForSetCursor = 0)
        {
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;
            if (pProformaInvoices != null)
            {
                BOIsExternal = true;
                MyProformaInvoices = pProformaInvoices;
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
            using (OA_BusinessObject.CostCentre MyList = new OA_BusinessObject.CostCentre())
            {
                DataTable Rows = new DataTable();
                MyList.ListFillData(ActiveDatabase, ref Rows, 0, "", "[Name]");
                FillList(comboBoxOA_CostCentreID, Rows, "Name", "OA_CostCentreID");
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
                UpdateAction = (int)MyProformaInvoices.UpdateAction;
            }
            else
            {
                switch (UpdateAction)
                {
                    // Insert with a non-zero ID duplicates that document.
                    case (int)ActionTypeENUM.ActionType_Insert:
                        if (ID != 0)
                        {
                            if (!MyProformaInvoices.Duplicate(ActiveDatabase, ID)) return false;
                        }
                        else
                        {
                            if (!MyProformaInvoices.AddNew(ActiveDatabase)) return false;
                        }
                        break;
                    case (int)ActionTypeENUM.ActionType_Update:
                        if (!MyProformaInvoices.Get(ID, ActiveDatabase, true)) return false;
                        break;
                }
            }

            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                Text = "New proforma invoice";
            }

            MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);

            if (MyProformaInvoices.DocumentDate != DateTime.MinValue)
            {
                dateTimePickerDocumentDate.Value = MyProformaInvoices.DocumentDate;
            }
            textBoxTransactionDocumentNumber.Text = MyProformaInvoices.TransactionDocumentNumber;
            comboBoxReceiverID.SelectedValue = MyProformaInvoices.ReceiverID;
            comboBoxOA_CurrenciesID.SelectedValue = MyProformaInvoices.OA_CurrenciesID;
            comboBoxOA_CostCentreID.SelectedValue = MyProformaInvoices.OA_CostCentreID;
            comboBoxOA_SalePriceTypesID.SelectedValue = MyProformaInvoices.OA_SalePriceTypesID;
            textBoxDocumentComment.Text = MyProformaInvoices.DocumentComment;
            comboBoxOA_StatusID.SelectedValue = MyProformaInvoices.OA_StatusID;

            dataTreeGridViewItems.EnableInsert = true;
            dataTreeGridViewItems.EnableUpdate = true;
            dataTreeGridViewItems.EnableDelete = true;
            dataTreeGridViewItems.EnableStyle = true;
            dataTreeGridViewItems.DLL_NameForTranslate = GetType().Namespace;
            dataTreeGridViewItems.SetDataSourse(MyProformaInvoices.ItemsView, ActiveDatabase, null, "ViewOA_ProformaInvoicesItems", Name + "/Items", MyDORVOTRO_Interface, "", "", null, null, null);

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
            MyProformaInvoices.DocumentDate = dateTimePickerDocumentDate.Value;
            MyProformaInvoices.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            SetChoices(null, null);
            MyProformaInvoices.DocumentComment = textBoxDocumentComment.Text;
            MyProformaInvoices.OA_StatusID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_StatusID.SelectedValue);
        }

        /// <summary>
        /// The receiver, currency, cost centre and price type reach the document when chosen in their lists (and again at OK),
        /// each only when it differs from the document's: their setters reprice every line, so OK saves the lines as they
        /// stand. The price type goes first, and the list then shows the one that the receiver or cost centre brought.
        /// </summary>
        private void SetChoices(object sender, EventArgs e)
        {
            if (_dirtyTracker == null) return; // the lists are filled and set before the document is loaded
            if (MyProformaInvoices.OA_SalePriceTypesID != MyDORVOTRO_Tools.GetIntValue(comboBoxOA_SalePriceTypesID.SelectedValue))
                MyProformaInvoices.OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_SalePriceTypesID.SelectedValue);
            if (MyProformaInvoices.ReceiverID != MyDORVOTRO_Tools.GetIntValue(comboBoxReceiverID.SelectedValue))
                MyProformaInvoices.ReceiverID = MyDORVOTRO_Tools.GetIntValue(comboBoxReceiverID.SelectedValue);
            if (MyProformaInvoices.OA_CurrenciesID != MyDORVOTRO_Tools.GetIntValue(comboBoxOA_CurrenciesID.SelectedValue))
                MyProformaInvoices.OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_CurrenciesID.SelectedValue);
            if (MyProformaInvoices.OA_CostCentreID != MyDORVOTRO_Tools.GetIntValue(comboBoxOA_CostCentreID.SelectedValue))
                MyProformaInvoices.OA_CostCentreID = MyDORVOTRO_Tools.GetIntValue(comboBoxOA_CostCentreID.SelectedValue);
            comboBoxOA_SalePriceTypesID.SelectedValue = MyProformaInvoices.OA_SalePriceTypesID;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetDocument();

            // Inserts are always saved, updates only when something changed.
            if (MyProformaInvoices.UpdateAction != ActionTypeENUM.ActionType_Update || _dirtyTracker.IsDirty)
            {
                if (!MyProformaInvoices.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            ID = MyProformaInvoices.ID;
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Cursor.Current = Cursors.Default;

            OnGetProformaInvoicesUpdateID(new GetProformaInvoicesUpdateIDEventArgs(UpdateAction, ID.ToString(), true));
            Close();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormProformaInvoicesUpdate_Load(object sender, EventArgs e)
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

        private void FormProformaInvoicesUpdate_FormClosing(object sender, FormClosingEventArgs e)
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

        private void FormProformaInvoicesUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            if (!BOIsExternal)
            {
                MyProformaInvoices.Dispose();
            }
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        private void FormProformaInvoicesUpdate_KeyDown(object sender, KeyEventArgs e)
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
