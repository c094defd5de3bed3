/*
 * Edits one account record in a dialog. The constructor stores the database handles, then either
 * adopts an Account supplied by the caller or has Init load an existing account or create a new
 * one, and Init fills the translated combo lists and copies the account's fields into the
 * controls. Choosing a category opens an item or debitor/creditor list without blocking this form;
 * its callback links one record or creates several sibling accounts in bulk and closes.
 * buttonOK_Click copies the controls back and saves. Closing asks for confirmation while the dirty
 * tracker reports changes, saves the form layout and disposes the helpers.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Resources;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormAccountsUpdate : Form
    {
        /// <summary>
        /// Id of the account being edited; after a save it is replaced by MyAccount.ID so the
        /// caller can read the stored id.
        /// </summary>
        public int ID = new int();
        /// <summary>
        /// Comma-separated ids of accounts created in bulk by the pick-list callbacks, for example
        /// "101,102,103"; the single-account paths leave it empty.
        /// </summary>
        public string IDs = "";
        /// <summary>
        /// Holds an ActionTypeENUM value as int; every comparison casts the enum to int.
        /// </summary>
        public int UpdateAction = new int();
        /// <summary>
        /// For updates Init overwrites this with the stored parent id; for inserts it is the parent
        /// passed to AddNew.
        /// </summary>
        public int ParentID = -1;

        /// <summary>
        /// Links of the edited account, copied from MyAccount in Init and written back only on
        /// save. 0 means no link; both are reset before either is set, so at most one is nonzero,
        /// which RestoreAccounType relies on.
        /// </summary>
        private int OA_ItemID = new int();
        private int OA_DebitorCreditorID = new int();
        /// <summary>
        /// Set by TranslateForm in Init and used as the base name when error messages are shown.
        /// </summary>
        ResourceManager LocRM;
        OA_BusinessObject.DataBase ActiveDatabase = new OA_BusinessObject.DataBase();
        /// <summary>
        /// Created in the Load handler, not the constructor, so the save, closing and bulk-create
        /// paths depend on Load having run.
        /// </summary>
        VELVETRO.ClassFormDirtyTracker _dirtyTracker;

        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        OA_BusinessObject.Account MyAccount = new OA_BusinessObject.Account();
        Comments MyComments = new Comments();
        Account MyParentAccount = new Account();
        /// <summary>
        /// Only one of the two connections below is copied from the database object, chosen by this
        /// flag.
        /// </summary>
        bool isDBCompactEdition = new bool();
        SqlConnection DBConnection = new SqlConnection();
        SqlCeConnection DBCeConnection = new SqlCeConnection();

        OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// The non-modal item list opened by OpenItemForm; the Activated handler keeps it in front
        /// once it exists.
        /// </summary>
        FormItems MyFormItems;
        /// <summary>
        /// Set only at the end of a successful Init; the category handler ignores commits before
        /// that.
        /// </summary>
        bool ForAlreadyActivated = false;
        /// <summary>
        /// Set when AddNew fails in Init; the Activated handler then closes the form.
        /// </summary>
        bool ErrorInAddNewAccount = false;
        /// <summary>
        /// True when the caller passed its own Account: Init does not load or create one, Load
        /// marks the form dirty, and FormClosed leaves the account undisposed for the caller.
        /// </summary>
        bool BOAccountsIsExternal = false;

        /// <summary>
        /// One buffer shared by the parent-account and comment lookups; each ListFillData call
        /// refills it.
        /// </summary>
        System.Data.DataTable ListForBrows = new System.Data.DataTable();
        /// <summary>
        /// Parent number that CalcAccountNumberAfterChangeParent expects at the start of the
        /// account number and replaces.
        /// </summary>
        string PreviousParentAccount = "";

        /// <summary>
        /// Set at the end of Load so that text changes in the colour box before then do not repaint
        /// the account box.
        /// </summary>
        bool FormAlreadyActivated = false;

        /// <summary>
        /// Fields are assigned before InitializeComponent and Init because Init reads UpdateAction,
        /// ID, ParentID and the adopted account. pActiveDatabase is dereferenced at once, so it
        /// must not be null.
        /// </summary>
        public FormAccountsUpdate(int pUpdateAction, int pID, int pParentID, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface, OA_BusinessObject.Account pAccount = null)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ParentID = pParentID;
            ID = pID;
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyORIS_Interface = pORIS_Interface;
            if (pAccount != null)
            {
                BOAccountsIsExternal = true;
                MyAccount = pAccount;
            }
            
            InitializeComponent();
            
            // No code has assigned Owner before this point, so the taskbar branch is decided
            // before any caller can set it.
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;                
            }

            // Exceptions from Init are recorded in the database error list instead of propagating;
            // the Load handler shows them when ErrorsCount is above zero.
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
       /// Returns false only when an existing account cannot be read; the controls then keep their
       /// designer defaults and ForAlreadyActivated stays false, so category commits are ignored.
       /// </summary>
       private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (!BOAccountsIsExternal)
            {
                switch (UpdateAction)
                {
                    // An insert creates the account under ParentID with no previous parent, so the
                    // first parent change prepends the new parent number.
                    case (int)ActionTypeENUM.ActionType_Insert:
                        PreviousParentAccount = "";
                        if(!MyAccount.AddNew(ParentID, ActiveDatabase))
                        {
                            ErrorInAddNewAccount = true;
                        }
                            break;
                    case (int)ActionTypeENUM.ActionType_Update:
                            if (!MyAccount.Get(ID, ActiveDatabase))
                            {
                                return false;
                            }
                            // An update takes its parent and the prefix for later renumbering from
                            // the stored record.
                            ParentID = MyAccount.AccountParentID;
                            PreviousParentAccount = MyAccount.ParentAccountNumber;
                            break;
                }
            }
            else
            {
               // For an adopted account the mode comes from the account itself; GetHashCode turns
               // the enum into an int so it compares with the int casts below.
               UpdateAction = MyAccount.UpdateAction.GetHashCode();
            }

            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert) { this.Text = "New account"; }

            // The form is translated first because the combo items below are translated through
            // the ResourceManager it returns.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1);
            
            // Each combo's item order must follow the enum's integer order, because SelectedIndex
            // is set from the account's Int fields here and written back unchanged on save.
            comboBoxType.Items.Clear();
            comboBoxType.Items.Add(MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Active.ToString(), LocRM));
            comboBoxType.Items.Add(MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Passive.ToString(), LocRM));

            comboBoxCategory.Items.Clear();
            comboBoxCategory.Items.Add(MyVELVETRO_Tools.TranslateString(AccountCategoryENUM.Financial.ToString(), LocRM));
            comboBoxCategory.Items.Add(MyVELVETRO_Tools.TranslateString(AccountCategoryENUM.Item.ToString(), LocRM));
            comboBoxCategory.Items.Add(MyVELVETRO_Tools.TranslateString(AccountCategoryENUM.DebitorCreditor.ToString(), LocRM));

            comboBoxWriteOffMethod.Items.Clear();
            comboBoxWriteOffMethod.Items.Add(MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.None.ToString(), LocRM));
            comboBoxWriteOffMethod.Items.Add(MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.FIFO.ToString(), LocRM));
            comboBoxWriteOffMethod.Items.Add(MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.LIFO.ToString(), LocRM));
            comboBoxWriteOffMethod.Items.Add(MyVELVETRO_Tools.TranslateString(AccountWriteOffMethodENUM.Avarage.ToString(), LocRM));

            {
                oucComboButton1.textBox1.Text = MyAccount.ParentAccountNumber;
                textBoxAccount.Text = MyAccount.AccountNumber;
                textBoxName.Text = MyAccount.AccountName;
                oucComboButtonComment.textBox1.Text = MyAccount.AccountComment;
                checkBoxClose.Checked = MyAccount.AccountIsClosed;
                checkBoxEnableMinusStockBalance.Checked = MyAccount.AccountEnableMinusStockBalance;
                checkBoxNonbalance.Checked = MyAccount.AccountNonbalance;
                // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so
                // filling the form opens no pick list.
                comboBoxType.SelectedIndex = MyAccount.AccountTypeInt;
                comboBoxCategory.SelectedIndex = MyAccount.AccountCategoryInt;
                // Linked accounts take their name from the linked item or organisation, so the
                // name cannot be typed.
                if (MyAccount.AccountCategoryInt != (int)AccountCategoryENUM.Financial)
                {
                    textBoxName.ReadOnly = true;
                }
                comboBoxWriteOffMethod.SelectedIndex = MyAccount.AccountWriteOffMethodInt;
                // A stored colour of 0 is shown as an empty box; parsing that empty text throws
                // and the empty catch leaves the default back colour. A stored -65536 is shown as
                // "-65536" and paints the box opaque red.
                textBoxAccountBackColor.Text = MyAccount.AccountBackColor == 0 ? "" : MyAccount.AccountBackColor.ToString();
                try
                {
                    int nColor = Int32.Parse(textBoxAccountBackColor.Text);
                    textBoxAccount.BackColor = Color.FromArgb(nColor);
                }
                catch { }
            }
            IDs = "";

            // Local copies let the category handlers change the links without touching MyAccount
            // until Save.
            OA_ItemID = MyAccount.OA_ItemsID;
            OA_DebitorCreditorID = MyAccount.OA_DebitorCreditorID;

            Cursor.Current = Cursors.Default;
            ForAlreadyActivated = true;
            return true;
        }

        /// <summary>
        /// Copies every control into MyAccount, then saves. Inserts and other non-update modes
        /// always call Update; an update calls it only when the dirty tracker reports changes. On
        /// failure the error is shown and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            MyAccount.ParentAccountNumber = oucComboButton1.textBox1.Text;
            MyAccount.OA_ItemsID = OA_ItemID;
            MyAccount.OA_DebitorCreditorID = OA_DebitorCreditorID;
            MyAccount.AccountNumber = textBoxAccount.Text;
            MyAccount.AccountName = textBoxName.Text;
            MyAccount.AccountComment = oucComboButtonComment.textBox1.Text;
            MyAccount.AccountIsClosed = checkBoxClose.Checked;
            MyAccount.AccountEnableMinusStockBalance = checkBoxEnableMinusStockBalance.Checked;
            MyAccount.AccountNonbalance = checkBoxNonbalance.Checked;
            MyAccount.AccountTypeInt = comboBoxType.SelectedIndex;
            MyAccount.AccountCategoryInt = comboBoxCategory.SelectedIndex;
            MyAccount.AccountWriteOffMethodInt = comboBoxWriteOffMethod.SelectedIndex;
            int ColorInt = MyORIS_Tools.GetIntValue(textBoxAccountBackColor.Text);
            MyAccount.AccountBackColor = ColorInt;

            if (MyAccount.UpdateAction != ActionTypeENUM.ActionType_Update || ((MyAccount.UpdateAction == ActionTypeENUM.ActionType_Update) && _dirtyTracker.IsDirty))
            {
                if (!MyAccount.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            // ID is exposed for the caller; the dirty flag is cleared before Close so FormClosing
            // does not ask for confirmation.
            ID = MyAccount.ID;
            IDs = "";
            _dirtyTracker.IsDirty = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Goes through FormClosing, which asks for confirmation while there are unsaved changes.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

       /// <summary>
       /// Restores the saved layout, then shows any errors the constructor or Init recorded.
       /// </summary>
       private void FormAccountsUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // For a new account whose parent already has an item descendant, the item list opens
            // at once so the new account can be linked to an item.
            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                if(MyAccount.AccountHasAtLeastOneProgenyItem(MyAccount.AccountParentID, ActiveDatabase))
                {
                    OpenItemForm();
                    MyFormItems.Activate();
                }
            }
            // The tracker is created only after Init and the steps above have filled the controls.
            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this);
            // An adopted account is treated as changed, so Save always calls Update and closing
            // without saving asks for confirmation.
            if (BOAccountsIsExternal) { _dirtyTracker.IsDirty = true; }

            FormAlreadyActivated = true;
        }

        /// <summary>
        /// Cancels the close when changes exist and the user does not confirm; otherwise saves the
        /// layout and clears the flag so a repeated close does not ask again.
        /// </summary>
        private void FormAccountsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text))
            {
                e.Cancel = true; return;
            }
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before its controls. Return calls the save
        /// handler with null arguments, which it never reads.
        /// </summary>
        private void FormAccountsUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Runs only for the user's own choice. Financial drops both links, makes the name editable
        /// and restores the stored account number; Item opens the item list; DebitorCreditor opens
        /// the organisation list without blocking, with the current link preselected, and its
        /// answer arrives in MyGetDebitorCreditorsID.
        /// </summary>
        private void comboBoxCategory_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!ForAlreadyActivated){return;}
            switch (comboBoxCategory.SelectedIndex)
            {
                case (int)AccountCategoryENUM.Financial:
                    OA_ItemID = 0;
                    OA_DebitorCreditorID = 0;
                    textBoxName.ReadOnly = false;
                    textBoxAccount.Text = MyAccount.AccountNumber;
                    break;
                case (int)AccountCategoryENUM.Item:
                    OpenItemForm();
                    break;
                case (int)AccountCategoryENUM.DebitorCreditor:
                    FormDebitorCreditors MyFormDebitorCreditors = new FormDebitorCreditors(OA_InterfaceOptions.OAFormShowModeENUM.Show, ActiveDatabase, MyORIS_Interface, OA_DebitorCreditorID.ToString(), "", "", true);
                    // Handle the event 
                    MyFormDebitorCreditors.GetDebitorCreditorsID += new GetDebitorCreditorsIDEventHandler(this.MyGetDebitorCreditorsID);
                    MyFormDebitorCreditors.Owner = this;
                    MyFormDebitorCreditors.Show();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens the item list without blocking, preselecting the current item and filtered by the
        /// XML criteria to items whose close date is null; the selection arrives in MyGetItemsID.
        /// </summary>
        private void OpenItemForm()
        {
            MyFormItems = new FormItems(
                    OA_InterfaceOptions.OAFormShowModeENUM.Show
                    , ActiveDatabase
                    , MyORIS_Interface
                    , OA_ItemID.ToString()
                    , "<MainInfo SQL_WHERESring=\"[ViewOA_Items].[Close date] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"Close date\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>"
                    , ""
                    , true
            );
            MyFormItems.Owner = this;
            // Handle the event 
            MyFormItems.GetItemID += new GetItemIDEventHandler(this.MyGetItemsID);
            MyFormItems.Show();
        }

        /// <summary>
        /// e.IDValue is a comma-separated id list. One id, or any list while updating, links the
        /// account to the first item and renames it. Several ids while inserting create one item
        /// account per id under the same parent. Cancel restores the category that matches the
        /// current link.
        /// </summary>
        private void MyGetItemsID(object sender, GetItemIDEventArgs e)
        {
            if (e.OKClicked)
            {
                OA_ItemID = 0;
                OA_DebitorCreditorID = 0;

                string IDValues = e.IDValue;
                string[] IDValuesArray = IDValues.Split(',');
                if (IDValuesArray.Length == 1 || UpdateAction == (int)ActionTypeENUM.ActionType_Update)
                {
                    // With parent "41" and item 12, the name becomes that item's name and the
                    // account number "41 12".
                    OA_ItemID = Int32.Parse(IDValuesArray[0]);
                    textBoxName.Text = MyAccount.GetItemName(ActiveDatabase, OA_ItemID);
                    // Setting the index in code does not raise SelectionChangeCommitted, so the
                    // item list does not reopen.
                    comboBoxCategory.SelectedIndex = (int)AccountCategoryENUM.Item;
                    textBoxName.ReadOnly = true;
                    textBoxAccount.Text = MyAccount.ParentAccountNumber.Trim() + " " + OA_ItemID.ToString();
                }
                else if (IDValuesArray.Length > 1)
                {
                    if (MyVELVETRO_Tools.ShowMessageBox(
                        MyORIS_Interface,
                        "Attention!",
                        "<T>Detected several choosed recort in items list!</T>\n<T>Several accounts will be created under parent</T> [" + MyAccount.ParentAccountNumber.Trim() + "].\n\n <T>Are you sure?</T>",
                        "JaldaDor",
                        "Several item accounts will be created.",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        // Answering No leaves the category as chosen and the links cleared.
                        return;
                    }
                    Cursor.Current = Cursors.WaitCursor;
                    // One Account object is reused: each pass calls AddNew with the next id, saves
                    // it with Update and appends the new ID to IDs.
                    OA_BusinessObject.Account NewAccount = new OA_BusinessObject.Account();
                    MyORIS_Interface.ProgressStart(IDValuesArray.Length);
                    
                    for (int i = 0; i < IDValuesArray.Length; i++)
                    {
                        MyORIS_Interface.Progress(i);
                        NewAccount.AddNew(MyAccount.ParentAccountNumber.Trim(), ActiveDatabase, AccountCategoryENUM.Item, MyORIS_Tools.GetIntValue(IDValuesArray[i]));
                        NewAccount.Update();
                        IDs += (IDs == "" ? "" : ",") + NewAccount.ID;
                    }
                    // The edited account itself is not saved on this path; clearing the flag lets
                    // the form close with OK without a prompt.
                    _dirtyTracker.IsDirty = false;
                    MyORIS_Interface.ProgressFinish();
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            else
            {
                RestoreAccounType();
            }
            Activate();
        }

        /// <summary>
        /// Same flow as MyGetItemsID for debitors/creditors: the id is read with GetIntValue, and
        /// the name comes from GetOrganizationName. The category combo is not set here because the
        /// user's choice already shows DebitorCreditor.
        /// </summary>
        private void MyGetDebitorCreditorsID(object sender, GetDebitorCreditorsIDEventArgs e)
        {
            if (e.OKClicked)
            {
                OA_ItemID = 0;
                OA_DebitorCreditorID = 0;

                string IDValues = e.IDValue;
                string[] IDValuesArray = IDValues.Split(',');
                if (IDValuesArray.Length == 1 || UpdateAction == (int)ActionTypeENUM.ActionType_Update)
                {
                    OA_DebitorCreditorID = MyORIS_Tools.GetIntValue(IDValuesArray[0]);
                    textBoxName.Text = MyAccount.GetOrganizationName(ActiveDatabase, OA_DebitorCreditorID);
                    textBoxName.ReadOnly = true;
                    textBoxAccount.Text = MyAccount.ParentAccountNumber.Trim() + " " + OA_DebitorCreditorID.ToString();
                }
                else if (IDValuesArray.Length > 1)
                {
                    if (MyVELVETRO_Tools.ShowMessageBox(
                        MyORIS_Interface,
                        "Attention!",
                        "<T>Detected several choosed recort in Debitor/Creditor list!</T>\n<T>Several accounts will be created under parent</T> [" + MyAccount.ParentAccountNumber.Trim() + "].\n\n <T>Are you sure?</T>",
                        "JaldaDor",
                        "Several Debitor/Creditor accounts will be created.",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return;
                    }
                    Cursor.Current = Cursors.WaitCursor;
                    OA_BusinessObject.Account NewAccount = new OA_BusinessObject.Account();
                    MyORIS_Interface.ProgressStart(IDValuesArray.Length);

                    for (int i = 0; i < IDValuesArray.Length; i++)
                    {
                        MyORIS_Interface.Progress(i);
                        NewAccount.AddNew(MyAccount.ParentAccountNumber.Trim(), ActiveDatabase, AccountCategoryENUM.DebitorCreditor, MyORIS_Tools.GetIntValue(IDValuesArray[i]));
                        NewAccount.Update();
                        IDs += (IDs == "" ? "" : ",") + NewAccount.ID;
                    }
                    _dirtyTracker.IsDirty = false;
                    MyORIS_Interface.ProgressFinish();
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            else
            {
                RestoreAccounType();
            }
            Activate();
        }

        /// <summary>
        /// Sets both the account and the combo to the category implied by the links that were in
        /// place before the cancelled list opened: item first, then debitor/creditor, else
        /// Financial.
        /// </summary>
        private void RestoreAccounType()
        {
            if (OA_ItemID != 0)
            {
                MyAccount.AccountCategoryInt = (int)AccountCategoryENUM.Item;
                comboBoxCategory.SelectedIndex = MyAccount.AccountCategoryInt;
            }
            else if (OA_DebitorCreditorID != 0)
            {
                MyAccount.AccountCategoryInt = (int)AccountCategoryENUM.DebitorCreditor;
                comboBoxCategory.SelectedIndex = MyAccount.AccountCategoryInt;
            }
            else
            {
                MyAccount.AccountCategoryInt = (int)AccountCategoryENUM.Financial;
                comboBoxCategory.SelectedIndex = MyAccount.AccountCategoryInt;
            }
        }

        /// <summary>
        /// Drives the parent-account box. A list request fills suggestions, excluding this account
        /// and item-linked accounts and matching the typed text case-insensitively as a number
        /// prefix or anywhere in the name; each row shows "number - name" and carries the number.
        /// The button opens a modal account list, Return or Tab resolve the typed number, and
        /// Escape renumbers from MyParentAccount.
        /// </summary>
        private void oucComboButton1_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // The LIKE clauses name an escape character so that the wildcard characters in the
                // typed text can be matched literally.
                if (!MyParentAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " " + MyAccount.IDFieldName + "<>" + MyAccount.ID + "  AND [OA_ItemsID] IS NULL AND (UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')", "[Account]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {

                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                // The list starts filtered to accounts whose number begins with the typed text.
                // The shallowest such account is looked up, and when none is found or it is a
                // leaf, the filter is widened to every account without an item link.
                string whereString = "[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text) + "%' ESCAPE '╚' AND [OA_ItemsID] IS NULL";
                string leaf = MyORIS_Tools.GetValue("SELECT TOP(1) [Leaf] FROM [OA_Accounts] WHERE " + whereString + " ORDER BY [Level]", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                if (leaf == "" || leaf == "True")
                {
                    whereString = "[OA_ItemsID] IS NULL";
                }
                FormAccounts MyFormAccounts = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyAccount.AccountParentID.ToString(), whereString, "", true, true);
                
                if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                {
                    string[] IDArrayString = MyFormAccounts.SelectedIDs.Split(',');
                    if (IDArrayString.Length >= 0)
                    {
                        // Only the first selected id is used as the new parent.
                        if (GetAccountByParent("", Int32.Parse(IDArrayString[0])))
                        {
                            comboBoxCategory.Focus();
                        }
                    }
                }
            }

            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                if (GetAccountByParent(oucComboButton1.textBox1.Text, 0))
                {
                    comboBoxCategory.Focus();
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {
                CalcAccountNumberAfterChangeParent(MyParentAccount.AccountNumber);
            }            
        }

        /// <summary>
        /// Assigns the new parent to MyAccount by id when ByID is above 0, otherwise by number,
        /// then reads the parent number, account number, nonbalance flag, type and write-off method
        /// back from MyAccount. Returns false, with the parent box reset, when the database reports
        /// an error.
        /// </summary>
        private bool GetAccountByParent(string Bystring, int ByID = 0)
        {
            if (ByID > 0)
            {
                MyAccount.AccountParentID = ByID;
            }
            else
            {
                MyAccount.ParentAccountNumber = Bystring;
            }

            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                oucComboButton1.textBox1.Text = MyAccount.ParentAccountNumber;
                return false;
            }
            oucComboButton1.textBox1.Text = MyAccount.ParentAccountNumber;
            textBoxAccount.Text = MyAccount.AccountNumber;
            checkBoxNonbalance.Checked = MyAccount.AccountNonbalance;

            comboBoxType.SelectedIndex = MyAccount.AccountTypeInt;
            
            comboBoxWriteOffMethod.SelectedIndex = MyAccount.AccountWriteOffMethodInt;
            return true;
        }

        /// <summary>
        /// Replaces the old parent prefix of the account number. With previous "41", number "41 12"
        /// and new "42", the number becomes "42 12". With an empty previous parent the new parent
        /// is prepended. If the number is shorter than the prefix, Substring throws and nothing
        /// changes, not even PreviousParentAccount.
        /// </summary>
        private void CalcAccountNumberAfterChangeParent(string NewParent)
        {
            try
            {
                string Suffix = textBoxAccount.Text.Substring(0, PreviousParentAccount.Trim().Length);
                if (textBoxAccount.Text.Substring(0, PreviousParentAccount.Trim().Length) == PreviousParentAccount.Trim())
                {
                    textBoxAccount.Text = NewParent.Trim() + textBoxAccount.Text.Substring(PreviousParentAccount.Trim().Length);
                }
                PreviousParentAccount = NewParent;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closes a form whose new account could not be created. Once the item list has been
        /// opened, every activation of this form brings that list forward.
        /// </summary>
        private void FormAccountsUpdate_Activated(object sender, EventArgs e)
        {
            if (ErrorInAddNewAccount)
            {
                Close();
            }
            if (MyFormItems != null) { MyFormItems.Activate(); }
        }

        private void textBoxName_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void textBoxName_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Drives the comment box. A list request suggests stored comments containing the typed
        /// text, each row carrying the comment as its value. The button opens a modal comment list,
        /// and every selected comment is looked up by id and appended with a single space, or fills
        /// the box if it is empty.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "[Comment] LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text) + "%' ESCAPE '╚'", "[Comment]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                FormComments MyFormComments = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "", "", "", true);
                if (MyFormComments.ShowDialog() == DialogResult.OK)
                {
                    string[] IDArrayString = MyFormComments.SelectedIDs.Split(',');
                    for (int i = 0; i < IDArrayString.Length; i++)
                    {
                        if (oucComboButtonComment.textBox1.Text == "")
                        {
                            oucComboButtonComment.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + IDArrayString[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            oucComboButtonComment.textBox1.Text += " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + IDArrayString[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }

                    }
                    // Puts the caret after the appended text.
                    oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
                }
            }
            else if (e.PressedKey == Keys.Return)
            {
            }
            else if (e.PressedKey == Keys.Tab)
            {
            }
        }

        /// <summary>
        /// Disposes the helpers this form created. An adopted account belongs to the caller and is
        /// left undisposed. A forced collection runs only when the database setting is "1".
        /// </summary>
        private void FormAccountsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            if(!BOAccountsIsExternal){MyAccount.Dispose();}
            MyComments.Dispose();
            MyParentAccount.Dispose();
            ListForBrows = null;

            //GC Collect Block
            if (ActiveDatabase.EnableLaunchGCC == "1") { GC.Collect(); }
            //GC Collect Block END
        }

        /// <summary>
        /// Opens a colour picker preset from the colour box. "0" and non-numeric text leave the
        /// picker's default colour. On OK the colour is stored as its signed ARGB integer, for
        /// example opaque red as "-65536", and painted on the account box.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            ColorDialog ColorDialogObject = new ColorDialog();

            ColorDialogObject.AllowFullOpen = true;
            ColorDialogObject.AnyColor = true;
            ColorDialogObject.SolidColorOnly = false;

            int ColorInt;
            string StringColor = textBoxAccountBackColor.Text == "0" ? "" : textBoxAccountBackColor.Text;
            if (Int32.TryParse(StringColor, out ColorInt))
            {
                ColorInt = MyORIS_Tools.GetIntValue(textBoxAccountBackColor.Text);
                ColorDialogObject.Color = Color.FromArgb(ColorInt);
            }

            if (ColorDialogObject.ShowDialog() == DialogResult.OK)
            {
                textBoxAccountBackColor.Text = ColorDialogObject.Color.ToArgb().ToString();
                textBoxAccount.BackColor = ColorDialogObject.Color;
            }            
        }

        /// <summary>
        /// Repaints the account box after Load when the text parses to a nonzero integer; empty,
        /// non-numeric or "0" text leaves the current back colour unchanged.
        /// </summary>
        private void textBoxAccountBackColor_TextChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) { return; }
            int Color;

            if (Int32.TryParse(textBoxAccountBackColor.Text, out Color) )
            {
                if (Color != 0)
                {
                    try
                    {
                        Color = Int32.Parse(textBoxAccountBackColor.Text);
                        textBoxAccount.BackColor = System.Drawing.Color.FromArgb(Color);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
} 
