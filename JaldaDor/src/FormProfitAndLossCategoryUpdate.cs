/*
 * Provides the dialog that creates or edits one profit-and-loss category, which holds either a
 * category name or a link to an account. The constructor stores the action, IDs and database, then
 * Init loads or creates the record and fills the controls. Load restores saved window options,
 * reports any errors logged during construction and starts dirty tracking, and the first Activated
 * sets which input is enabled. The account picker turns its text into an account ID, which it
 * writes straight into the category record. Save checks the chosen mode, writes the record if it
 * is new or changed, and closes with OK; closing asks about unsaved edits and then disposes the
 * helper objects.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using OA_InterfaceOptions;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;

#endregion

namespace JaldaDor
{
    /// <summary>
    /// Signature for handlers that receive a category ID together with whether the dialog was
    /// confirmed.
    /// </summary>
    public delegate void GetProfitAndLossCategoryIDEventHandler(object sender, GetProfitAndLossCategoryIDEventArgs e);
    /// <summary>
    /// Immutable carrier: both values are set once in the constructor and exposed only through
    /// read-only properties.
    /// </summary>
    public class GetProfitAndLossCategoryIDEventArgs : EventArgs
    {
        /// <summary>
        /// The ID is kept as a string, so callers must parse it to compare it with the integer IDs
        /// used by the form.
        /// </summary>
        String _ID;
        bool _OKClicked;

        public GetProfitAndLossCategoryIDEventArgs(String ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public String IDValue
        {
            get { return _ID; }
        }

        public bool OKClicked
        {
            get { return _OKClicked; }
        }
    }

    public partial class FormProfitAndLossCategoryUpdate : Form
    {
        #region Variables

        /// <summary>
        /// Parent category passed to AddNew when a new category is created; -1 until the
        /// constructor sets it.
        /// </summary>
        public int ParentID = -1;

        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();

        /// <summary>
        /// Record being edited; Init fills it, the account picker writes its OA_AccountsID, and
        /// buttonOK_Click saves it.
        /// </summary>
        ProfitAndLossCategory MyProfitAndLossCategory = new ProfitAndLossCategory();
        ProfitAndLossCategory MyParentProfitAndLossCategory = new ProfitAndLossCategory();
        Account MyAccount = new Account();

        /// <summary>
        /// On entry, the record to edit; after a successful save, the ID of the saved record, so
        /// the caller can read it back.
        /// </summary>
        public int ID = 0;
        /// <summary>
        /// Selects the Init branch: 0 creates a new record under ParentID, 1 loads record ID; any
        /// other value loads nothing.
        /// </summary>
        public int UpdateAction = 0;

        /// <summary>
        /// Reused buffer that ListFillData fills for each drop-down request.
        /// </summary>
        System.Data.DataTable ListForBrows = new System.Data.DataTable();

        private ResourceManager LocRM;

        private DataBase ActiveDatabase;

        /// <summary>
        /// Created in the Load handler, so the save and closing handlers rely on Load having run
        /// first.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;

        /// <summary>
        /// Stays true while Init sets controls, so radio-button changes made by code do not run
        /// SetControls.
        /// </summary>
        bool InitializingFlag = true;

        /// <summary>
        /// Lets the Activated handler apply SetControls only the first time the form gains focus.
        /// </summary>
        private bool FormActivated = false;

        private bool isDBCompactEdition;

        /// <summary>
        /// Only one of these two connections is set, chosen by isDBCompactEdition.
        /// </summary>
        private SqlConnection DBConnection = null;
        private SqlCeConnection DBCeConnection = null;

        private OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface = null;

        #endregion

        #region FormProfitAndLossCategoryUpdate

        public FormProfitAndLossCategoryUpdate(int pUpdateAction, int pID, int pParentID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface)
        {
            //get database connection
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            ParentID = pParentID;
            UpdateAction = pUpdateAction;
            ID = pID;

            // The compact-edition flag decides which connection the form keeps.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // Controls must exist before Init, which writes to them.
            InitializeComponent();

            ShowInTaskbar = false;

            //Fix for STA on logout\login initiated from main forms
            if (this.Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            // An exception in Init is not rethrown, so the form still opens.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // The exception is logged in the database error list, which the Load handler
                // checks with ErrorsCount and shows to the user.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name,
                                            this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Самая первая и самая важная проверка
        /// </summary>
        /// <returns>да все ли попало в правила</returns>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            if (UpdateAction == 0)
            {
                this.Text = "New profit and loss category";

            }
            // Translates the form and tooltips; the returned resource manager is used later for
            // message text and error display.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);

            switch (UpdateAction)
            {
                case 0:
                    if (!MyProfitAndLossCategory.AddNew(ParentID, ActiveDatabase)) { return false; }
                    break;

                case 1:
                    if (!MyProfitAndLossCategory.Get(ID, ActiveDatabase)) { return false; }
                    break;
            }

            // The parent's name is shown read-only above the group box.
            textBoxParent.Text = MyProfitAndLossCategory.ParentProfitAndLossCategory;

            // A positive account ID means the record links to an account rather than naming a
            // category, so the account controls are filled instead of the name box.
            if (MyProfitAndLossCategory.OA_AccountsID > 0)
            {
                //Возможно надо привязать, но можно и поиметь
                MyAccount.GetByID(MyProfitAndLossCategory.OA_AccountsID, ActiveDatabase);
                oucComboButtonAccount.textBox1.Text = MyAccount.AccountNumber;
                LabelBankAccountName.Text = MyAccount.AccountName;

                // This raises radioButtonCategory's CheckedChanged, which InitializingFlag
                // ignores; the enabled state is applied later by the Activated handler.
                radioButtonAccount.Checked = true;
            }
            else
            {
                textBoxCategory.Text = MyProfitAndLossCategory.ProfitAndLossCategoryName;

                // A positive ID means an existing record, so its children are checked; otherwise
                // the check is whether any category exists at all.
                if (ID > 0)
                {
                    //Проверяем, если в категории есть дочерние, заблокируем возможность выбора Аккаунта, 
                    //потому что Аккаунт не может иметь дочерние категории
                    string Select;
                    int DestinationExistQty;

                    Select = "SELECT  [OA_ProfitAndLossCategoriesID] FROM [OA_ProfitAndLossCategories] WHERE [ParentID] = " + ID.ToString();
                    // GetValue returns the first selected ID, and GetIntValue reads it as an int;
                    // a value above 0 means at least one child row was found.
                    DestinationExistQty = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(Select, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString());
                    if (DestinationExistQty > 0)
                    {
                        radioButtonAccount.Enabled = false;
                        oucComboButtonAccount.Enabled = false;
                    }
                }

                else
                {
                    //Проверяем существуют ли вообще категории, если нет, то переключаем на тип Категория и блокируем тип Аккаунт
                    string Select;
                    int DestinationExistQty;

                    Select = "SELECT [OA_ProfitAndLossCategoriesID] FROM [OA_ProfitAndLossCategories]";
                    DestinationExistQty = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue(Select, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString());
                    // Zero means no category ID was read from the table, so the account option is
                    // disabled and only the name option stays.
                    if (DestinationExistQty == 0)
                    {
                        radioButtonAccount.Enabled = false;
                        oucComboButtonAccount.Enabled = false;
                    }
                }
            }


            Cursor.Current = Cursors.Default;
            // Cleared only on the successful path, after all programmatic control changes, so
            // later user clicks on the radio buttons reach SetControls.
            InitializingFlag = false;
            return (true);
        }

        #endregion

        #region Events

        #region Local Events

        /// <summary>
        /// Also called from the KeyDown handler with null arguments, so it must not use sender or
        /// e.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Each mode clears the field the other mode uses, so a saved record holds either a
            // name or an account ID, never both.
            if (radioButtonCategory.Checked)
            {
                if (textBoxCategory.Text.Trim() == "")
                {
                    textBoxCategory.Focus();
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", MyVELVETRO_Tools.TranslateString("Income and expenses category should be specified !", LocRM, "", ""), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                MyProfitAndLossCategory.OA_AccountsID = 0;
                MyProfitAndLossCategory.ProfitAndLossCategoryName = textBoxCategory.Text;
            }

            else
            {
                // In account mode the account ID must already have been set by the picker; the
                // typed text alone is not checked.
                if (MyProfitAndLossCategory.OA_AccountsID == 0)
                {
                    oucComboButtonAccount.Focus();
                    MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", MyVELVETRO_Tools.TranslateString("Account should be specified !", LocRM, "", ""), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                MyProfitAndLossCategory.ProfitAndLossCategoryName = "";
            }

            // New records are always written; an existing record is written only if the dirty
            // tracker saw an edit, so an unchanged edit closes without a database write.
            if ((MyProfitAndLossCategory.UpdateAction != ActionTypeENUM.ActionType_Update) || ((MyProfitAndLossCategory.UpdateAction == ActionTypeENUM.ActionType_Update) && (_dirtyTracker.IsDirty)))
            {
                if (!MyProfitAndLossCategory.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            // Copied back so the caller can read the new record's ID after the dialog returns OK.
            ID = MyProfitAndLossCategory.ID;

            // Cleared before Close so the FormClosing handler does not ask about discarding
            // changes that were just saved.
            _dirtyTracker.IsDirty = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
            Cursor.Current = Cursors.Default;
        }


        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Managed Events

        /// <summary>
        /// Runs after the constructor, so any error logged while Init ran is reported here.
        /// </summary>
        private void FormProfitAndLossCategoryUpdate_Load(object sender, EventArgs e)
        {
            //Настройки окна и его полей
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }

            // Created last, so the controls filled by Init count as the starting state and are not
            // seen as edits.
            _dirtyTracker = new ClassFormDirtyTracker(this);
        }


        /// <summary>
        /// Runs for Cancel, Escape, Save and the window's close box alike.
        /// </summary>
        private void FormProfitAndLossCategoryUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Проверяем/сейвим тему
            if ((_dirtyTracker.IsDirty) && (!MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text, false)))
            {
                // Cancelling keeps the form open with its edits when the user does not confirm the
                // prompt.
                e.Cancel = true;
                return;
            }

            //Сейвим опции формы в ui
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            // Prevents a second prompt if the close is raised again.
            _dirtyTracker.IsDirty = false;
        }

        #endregion

        #region OUCComboButton

        /// <summary>
        /// One handler serves three requests from the picker: filling the drop-down list, opening
        /// the browse dialog, and handling a pressed key.
        /// </summary>
        private void oucComboButtonAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            #region Fill ComboButton Db temp file

            // The drop-down list is rebuilt from scratch on each request, limited to
            // ComboButtonListItemsCount rows and sorted by account number.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // The filter skips the current account's ID and matches accounts whose number
                // starts with the typed text or whose upper-cased name contains it; both LIKE
                // clauses declare the same ESCAPE character that the typed text is prepared for.
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    " " + MyAccount.IDFieldName + "<>" + MyAccount.ID + " AND UPPER([Account]) LIKE N'" +
                    MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonAccount.textBox1.Text) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" +
                    MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonAccount.textBox1.Text.ToUpper()) + @"%' ESCAPE '╚'", "[Account]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int k = 0; k <= ListForBrows.Rows.Count - 1; k++)
                {
                    // Each item shows number and name, with the number as its value; for example,
                    // account 4010 named Rent appears as "4010 - Rent".
                    e.ComboList.Rows.Add(ListForBrows.Rows[k]["Account"].ToString() + " - " + ListForBrows.Rows[k]["Name"].ToString(), ListForBrows.Rows[k]["Account"].ToString());
                }
                return;
            }
            #endregion

            #region Show ComboButton Browser

            if (e.ButtonClicked)
            {
                // An empty filter opens the browser unfiltered; otherwise an XML criterion makes
                // it list accounts whose number starts with the typed text.
                string Filter = e.ComboBoxValue.Trim();
                FormAccounts MyProfitAndLossCategoryAccountSelect = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(), (Filter == "" ? "" : "<?xml version=\"1.0\"?><MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] Like N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(Filter) + "%' ESCAPE '╚'\" SQL_WHEREManual=\"False\"><Fields><Field FieldName=\"Account\"><CriteriaPart Criteria=\"Start with\" FieldValue=\"" + Filter + "\" FieldTag=\"\" OrAnd=\"\" /></Field></Fields></MainInfo>"), "", true, true);
                if (MyProfitAndLossCategoryAccountSelect.ShowDialog() == DialogResult.OK)
                {
                    // The selected ID is written straight into the record being edited, so it is
                    // saved with it on Save.
                    MyProfitAndLossCategory.OA_AccountsID = MyProfitAndLossCategoryAccountSelect.SelectedID;

                    // A selected ID of 0 clears both the number and the name shown.
                    if (MyProfitAndLossCategory.OA_AccountsID == 0)
                    {
                        oucComboButtonAccount.textBox1.Text = "";
                        LabelBankAccountName.Text = "";
                    }
                    else
                    {
                        
                        //Возможно надо привязать, но можно и поиметь
                        MyAccount.GetByID(MyProfitAndLossCategory.OA_AccountsID, ActiveDatabase);
                        if (ActiveDatabase.IsError())
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
                            return;
                        }
                        oucComboButtonAccount.textBox1.Text = MyAccount.AccountNumber;
                        LabelBankAccountName.Text = MyAccount.AccountName;
                    }

                }
            }
            #endregion

            #region Process PressedKey

            else
            {
                // Return or Tab looks up the account by the typed number; if no account is found
                // the ID becomes 0, both fields clear, and focus moves to Save.
                if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
                {
                    MyAccount.Get(oucComboButtonAccount.textBox1.Text, ActiveDatabase);

                    if (ActiveDatabase.IsError())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
                        return;
                    }

                    MyProfitAndLossCategory.OA_AccountsID = MyAccount.ID;

                    if (MyProfitAndLossCategory.OA_AccountsID == 0)
                    {
                        LabelBankAccountName.Text = "";
                        oucComboButtonAccount.textBox1.Text = "";
                    }
                    else
                    {
                        LabelBankAccountName.Text = MyAccount.AccountName;
                        oucComboButtonAccount.textBox1.Text = MyAccount.AccountNumber;
                    }
                    buttonOK.Focus();
                }

                else
                {

                    if (e.PressedKey == Keys.Escape)
                    {
                        // Escape puts back the number of the last account found, dropping the
                        // typed text.
                        oucComboButtonAccount.textBox1.Text = MyAccount.AccountNumber;
                    }
                }

            }
            #endregion

        }
        #endregion

        #region radioButton

        /// <summary>
        /// Called for both radio buttons, since they share a group and checking one unchecks the
        /// other.
        /// </summary>
        private void radioButtonCategory_CheckedChanged(object sender, EventArgs e)
        {
            //Проверка на процесс инициализации
            if (InitializingFlag)
            {
                return;
            }

            SetControls();
        }

        #endregion


        #endregion

        //========================================================= FUNCTIONS SECTION ==========================================================#

        #region Functions

        private void SetControls()
        {
            // Only the input for the chosen mode is enabled, and focus moves to it.
            if (radioButtonCategory.Checked)
            {
                oucComboButtonAccount.Enabled = false;
                textBoxCategory.Enabled = true;
                textBoxCategory.Focus();

            }
            else
            {
                oucComboButtonAccount.Enabled = true;
                textBoxCategory.Enabled = false;
                oucComboButtonAccount.Focus();
            }
        }

        #endregion

        private void FormProfitAndLossCategoryUpdate_Activated(object sender, EventArgs e)
        {
            // Runs only once, so enabled states are set after Init and any disabling it did for
            // the account option.
            if (!FormActivated)
            {
                FormActivated = true;

                SetControls();
            }
        }

        /// <summary>
        /// Escape and Return act only when DetectFocusOnFormControll returns true for the form.
        /// </summary>
        private void FormProfitAndLossCategoryUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Return acts like Save, with the same checks.
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Releases the helper objects once the form has closed; they are not used after this
        /// point.
        /// </summary>
        private void FormProfitAndLossCategoryUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            //Data table clear and dispose
            ListForBrows = null;
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            MyProfitAndLossCategory.Dispose();
            MyParentProfitAndLossCategory.Dispose();
            MyAccount.Dispose();

            // A full garbage collection is forced only when the database setting EnableLaunchGCC
            // is "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }
    }
}
