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
    /// Class - Building UI for state of function Update: Add or Edit;
    /// </summary>
    public partial class FormTrialBalanceCategoriesUpdate : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private OA_BusinessObject.TrialBalanceCategories MyTrialBalanceCategories = new OA_BusinessObject.TrialBalanceCategories();

        public int ID;                  // ID
        public int UpdateAction;        // Action: Add, Edit

        private System.Resources.ResourceManager LocRM;
        private DataBase ActiveDatabase;
        private ClassFormDirtyTracker _dirtyTracker;
        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;

        public FormTrialBalanceCategoriesUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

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

        /// <summary>
        /// Function - Forms initializations
        /// </summary>
        private Boolean Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1, false);

            using (OA_BusinessObject.Account MyList = new OA_BusinessObject.Account())
            {
                comboBoxAccountsID1.DataSource = MyList.GetDataTable(ActiveDatabase);
            }
            comboBoxAccountsID1.DisplayMember = "Account";
            comboBoxAccountsID1.ValueMember = "OA_AccountsID";
            using (OA_BusinessObject.Account MyList = new OA_BusinessObject.Account())
            {
                comboBoxAccountsID2.DataSource = MyList.GetDataTable(ActiveDatabase);
            }
            comboBoxAccountsID2.DisplayMember = "Account";
            comboBoxAccountsID2.ValueMember = "OA_AccountsID";

            switch (UpdateAction)
            {
                case ((int)GalmeBex.ActionTypeENUM.ActionType_Insert):
                    if (!MyTrialBalanceCategories.AddNew(ActiveDatabase)) { return false; }
                    break;
                case ((int)GalmeBex.ActionTypeENUM.ActionType_Update):
                    if (!MyTrialBalanceCategories.Get(ID, ActiveDatabase, true)) { return false; }
                    break;
            }

            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                Text = "New trial balance category";
            }

            comboBoxAccountsID1.SelectedValue = MyTrialBalanceCategories.AccountsID1;
            comboBoxAccountsID2.SelectedValue = MyTrialBalanceCategories.AccountsID2;
            textBoxNote.Text = MyTrialBalanceCategories.Note;

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Event - Save, Update user`s values in DB
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            MyTrialBalanceCategories.AccountsID1 = MyDORVOTRO_Tools.GetIntValue(comboBoxAccountsID1.SelectedValue);
            MyTrialBalanceCategories.AccountsID2 = MyDORVOTRO_Tools.GetIntValue(comboBoxAccountsID2.SelectedValue);
            MyTrialBalanceCategories.Note = textBoxNote.Text;

            // Add always saves, while Edit calls Update only when the dirty tracker has recorded a change.
            if (MyTrialBalanceCategories.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Update || _dirtyTracker.IsDirty)
            {
                if (!MyTrialBalanceCategories.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            // The caller reads ID after DialogResult.OK, which matters after an Add.
            ID = MyTrialBalanceCategories.ID;

            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Close();

            Cursor.Current = Cursors.Default;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormTrialBalanceCategoriesUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Created after Init has filled the controls, so the loaded values do not count as changes.
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
        }

        private void FormTrialBalanceCategoriesUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            /* Check If User Wants To Quit */
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, Text, false))
            {
                e.Cancel = true;
                return;
            }

            /* Save form position */
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);

            _dirtyTracker.IsDirty = false;
        }

        private void FormTrialBalanceCategoriesUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            /* Escape-Close form */
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                Close();
            }

            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this) == true)
            {
                buttonOK_Click(null, null);
            }
        }

        private void FormTrialBalanceCategoriesUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            /* Global Dispose */
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyTrialBalanceCategories.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                /* Collect garbage */
                GC.Collect();
            }
        }
    }
}
