/*
 * Edits one record of a different chart of accounts in a dialog. The constructor either creates or
 * loads the record itself or takes one supplied by the caller, and Init copies its fields into the
 * controls. buttonOK_Click copies the controls back and calls Update. The parent is chosen through
 * oucComboButton1 and GetAccountByParent, which keep ParentID, the record's parent fields and the
 * combo's Tag and Text in step. The related-accounts grid edits the record's RelatedAccountsView
 * directly, and a dirty tracker created in Load decides whether an update is written and whether
 * closing asks for confirmation. ListForBrows is a shared buffer that every combo lookup refills.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using System.Data.SqlClient;
using System.Data.SqlServerCe;

using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;
using JaldaDor.Properties;

namespace JaldaDor
{
    public partial class FormDifferentChartOfAccountsUpdate : Form
    {
        /// <summary>
        /// Record ID passed in for loading; after a successful save it is set to the saved record's
        /// ID so the caller can read it.
        /// </summary>
        public int ID = 0;
        /// <summary>
        /// Init treats 0 as new and 1 as update. When the caller supplies the record, this value is
        /// replaced by the record's own UpdateAction.
        /// </summary>
        public int UpdateAction;
        /// <summary>
        /// Load searches the grid for a related-account row with this ID whenever the value is not
        /// 0.
        /// </summary>
        public int ChildID = 0;
        /// <summary>
        /// Parent record ID. It is passed to AddNew for a new record, kept current by
        /// GetAccountByParent, and written to the record on save, replacing whatever parent ID the
        /// record held.
        /// </summary>
        public int ParentID = -1;
        /// <summary>
        /// Set by TranslateForm in Init. Its BaseName is used for error messages in buttonOK_Click
        /// and GetAccountByParent.
        /// </summary>
        private System.Resources.ResourceManager LocRM;

        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();

        private DataBase ActiveDatabase = null;
        private ClassFormDirtyTracker _dirtyTracker;
        /// <summary>
        /// Decides which of the two connection fields below the constructor fills; the other stays
        /// null.
        /// </summary>
        private bool isDBCompactEdition = false;
        private SqlConnection DBConnection = null;
        private SqlCeConnection DBCeConnection = null;
        private DORVOTRO_Interface MyDORVOTRO_Interface;

        /// <summary>
        /// The record being edited. It is replaced by the caller's object when one is passed to the
        /// constructor.
        /// </summary>
        private DifferentChartOfAccounts MyDifferentChartOfAccounts = new DifferentChartOfAccounts();
        private Comments MyComments = new Comments();
        /// <summary>
        /// Scratch object for parent lookups and for filling the parent combo list. It is separate
        /// from the edited record, so lookups do not overwrite the edited fields.
        /// </summary>
        private DifferentChartOfAccounts MyParentDifferentChartOfAccounts = new DifferentChartOfAccounts();
        private Account MyAccount = new Account();
        /// <summary>
        /// Shared by the parent, comment and related-account lookups. Each call passes it by ref to
        /// ListFillData and then reads its rows immediately.
        /// </summary>
        private DataTable ListForBrows = new DataTable();

        /// <summary>
        /// True when the caller supplied the record. In that case Init skips loading, Load marks
        /// the form dirty, and FormClosed leaves the object undisposed because the caller still
        /// holds it.
        /// </summary>
        private bool BODifferentChartOfAccountsIsExternal = false;

        /// <summary>
        /// Only the Active and Passive slots are filled, in Init. CellFormatting reads only indexes
        /// in that range.
        /// </summary>
        private string[] AccountTypes = new string[4];
        private string DifferentChartOfAccountsTypeName = "";

        /// <summary>
        /// The fields are stored before InitializeComponent, and Init runs after it because Init
        /// writes into the designer's controls. Exceptions from Init are added to the database's
        /// error list instead of being thrown, and Load then shows them.
        /// </summary>
        public FormDifferentChartOfAccountsUpdate(int pUpdateAction, int pID, int pParentID, DataBase pActiveDatabase, DORVOTRO_Interface pDORVOTRO_Interface, string pDifferentChartOfAccountsTypeName, DifferentChartOfAccounts pDifferentChartOfAccounts = null, int pChildID = -1)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            ParentID = pParentID;
            UpdateAction = pUpdateAction;
            DifferentChartOfAccountsTypeName = pDifferentChartOfAccountsTypeName;
            ID = pID;
            ChildID = pChildID;
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            if (pDifferentChartOfAccounts != null)
            {
                BODifferentChartOfAccountsIsExternal = true;
                MyDifferentChartOfAccounts = pDifferentChartOfAccounts;
            }

            InitializeComponent();

            ShowInTaskbar = false;
            if (Owner == null)
            {
                ShowInTaskbar = true;
            }
            else 
            {
                ShowInTaskbar = false;
            }

            try
            {
                Init();
            }
            catch (Exception er)
            {
                // Logged rather than rethrown so the form still opens.
                // FormDifferentChartOfAccountsUpdate_Load reports the error through ErrorsCount.
                ActiveDatabase.ErrorAdd(-1, "Error!", er.ToString(), "", ErrorTypeENUM.ErrorType_Error, Name, Name);
            }
        }

        /// <summary>
        /// Returns false when AddNew or Get fails, which leaves the controls unfilled. The
        /// constructor does not read the return value.
        /// </summary>
        bool Init()
        {

            Cursor.Current = Cursors.WaitCursor;

            if (!BODifferentChartOfAccountsIsExternal)
            {
                switch (UpdateAction)
                {
                    // Any value other than 0 or 1 leaves the record as it was constructed.
                    case 0://new
                        if (!MyDifferentChartOfAccounts.AddNew(ParentID, ActiveDatabase, DifferentChartOfAccountsTypeName))
                        {
                            return false;
                        }
                        break;
                    case 1://update
                        if (!MyDifferentChartOfAccounts.Get(ID, ActiveDatabase, true))
                        {
                            return false;
                        }
                        break;
                }
            }
            else
            {
                // With an external record, the form follows the record's own action, so the title
                // switch below and the save rule in buttonOK_Click use the caller's setting.
                UpdateAction = ((int)MyDifferentChartOfAccounts.UpdateAction);
            }

            // Only a new record changes the title; every other case keeps the designer's text.
            switch (UpdateAction)
            {
                case 0:
                    Text = "New different chart of account";
                    break;
            }


            SetRelatedAccounts();

            // LocRM must be set before the type names below are translated.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);

            oucComboButton1.textBox1.Text = MyDifferentChartOfAccounts.ParentDifferentChartOfAccount;
            oucComboButton1.textBox1.Tag = MyDifferentChartOfAccounts.DifferentChartOfAccountsParentID;


            // The item position is stored as AccountTypeInt on save and restored from it here, so
            // the order of these two Add calls defines the mapping. For example, AccountTypeInt 1
            // selects the second item, Passive.
            comboBoxType.Items.Clear();
            comboBoxType.Items.Add(MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Active.ToString(), LocRM));
            comboBoxType.Items.Add(MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Passive.ToString(), LocRM));
            comboBoxType.SelectedIndex = MyDifferentChartOfAccounts.AccountTypeInt;

            checkBoxNonbalance.Checked = MyDifferentChartOfAccounts.AccountNonbalance;

            textBoxAccount.Text = MyDifferentChartOfAccounts.DifferentChartOfAccount;
            textBoxName.Text = MyDifferentChartOfAccounts.DifferentChartOfAccountName;

            oucComboButtonComment.textBox1.Text = MyDifferentChartOfAccounts.DifferentChartOfAccountsComment;

            // Lookup table for CellFormatting, indexed by the enum's integer value and holding the
            // same translated texts as the combo.
            AccountTypes[(int)AccountTypeENUM.Active] = MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Active.ToString(), LocRM);
            AccountTypes[(int)AccountTypeENUM.Passive] = MyVELVETRO_Tools.TranslateString(AccountTypeENUM.Passive.ToString(), LocRM);

            // The type name from the constructor overrides the record's own type. It is shown
            // read-only in the disabled oucComboButtonType.
            MyDifferentChartOfAccounts.DifferentChartOfAccountsType = DifferentChartOfAccountsTypeName;
            oucComboButtonType.textBox1.Text = MyDifferentChartOfAccounts.DifferentChartOfAccountsType;

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Turns on insert, update, delete, find, style and sort in the grid, and binds it to the
        /// record's RelatedAccountsView. The rows seen in the grid are the same rows the
        /// combo-button handler writes to.
        /// </summary>
        private void  SetRelatedAccounts()
        {

            dataTreeGridViewRelatedAccounts.EnableInsert = true;
            dataTreeGridViewRelatedAccounts.EnableUpdate = true;
            dataTreeGridViewRelatedAccounts.EnableDelete = true;

            dataTreeGridViewRelatedAccounts.EnableFined = true;
            dataTreeGridViewRelatedAccounts.EnableStyle = true;
            dataTreeGridViewRelatedAccounts.EnableSort = true;

            dataTreeGridViewRelatedAccounts.AfterUpdateMoveCursorOnNextRow = false;

            dataTreeGridViewRelatedAccounts.DLL_NameForTranslate = GetType().Namespace;

            dataTreeGridViewRelatedAccounts.SetDataSourse(MyDifferentChartOfAccounts.RelatedAccountsView,
                                                                    ActiveDatabase,
                                                                    null,
                                                                    "ViewOA_DifferentChartOfAccountsRelatedAccounts",
                                                                    Name + "/RelatedAccounts",
                                                                    MyDORVOTRO_Interface,
                                                                    "",
                                                                    "");
        }

        /// <summary>
        /// Copies every editable control into the record, saves it when needed, and closes with
        /// DialogResult.OK. When Update fails, the error is shown and the form stays open with its
        /// state unchanged.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            MyDifferentChartOfAccounts.DifferentChartOfAccount = textBoxAccount.Text;
            MyDifferentChartOfAccounts.DifferentChartOfAccountName = textBoxName.Text;
            MyDifferentChartOfAccounts.DifferentChartOfAccountsComment = oucComboButtonComment.textBox1.Text;

            // The parent comes from the ParentID field, not from the combo text. A parent code
            // typed but never confirmed with Return, Tab or the browse button is therefore not
            // saved.
            MyDifferentChartOfAccounts.DifferentChartOfAccountsParentID = ParentID;

            // SelectedIndex is -1 when no item is selected, and that value is stored as is.
            MyDifferentChartOfAccounts.AccountTypeInt = comboBoxType.SelectedIndex;

            MyDifferentChartOfAccounts.AccountNonbalance = checkBoxNonbalance.Checked;

            // An update that the tracker reports as unchanged skips the database write. New
            // records, and any other action, are always written.
            if ((MyDifferentChartOfAccounts.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Update) || ((MyDifferentChartOfAccounts.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update) && (_dirtyTracker.IsDirty)))
            {
                if (!MyDifferentChartOfAccounts.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            ID = MyDifferentChartOfAccounts.ID;

            // Cleared before Close so FormClosing does not ask for confirmation after a save.
            _dirtyTracker.IsDirty = false;
            this.DialogResult = DialogResult.OK;

            Close();

            Cursor.Current = Cursors.Default;
        }


        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Restores saved form options and shows any errors already collected, including those from
        /// Init. It then creates the dirty tracker, after Init has filled the controls.
        /// </summary>
        private void FormDifferentChartOfAccountsUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            _dirtyTracker = new ClassFormDirtyTracker(this);

            if (this.BODifferentChartOfAccountsIsExternal) 
            {
                // An external record counts as changed from the start, so Save always writes it
                // and closing asks first.
                _dirtyTracker.IsDirty = true;
            }

            // Finds the row whose OA_DifferentChartOfAccountsRelatedAccountsID equals ChildID and
            // moves the cursor there. The first displayed column is kept so the grid does not
            // scroll sideways.
            if (ChildID != 0)
            {
                int RowIndex = 0;
                int TempColumnIndex = dataTreeGridViewRelatedAccounts.treeGridView1.FirstDisplayedScrollingColumnIndex;
                RowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewRelatedAccounts.treeGridView1, "OA_DifferentChartOfAccountsRelatedAccountsID", ChildID.ToString(), 0, false, false);
                dataTreeGridViewRelatedAccounts.SetCursor(TempColumnIndex, RowIndex);
            }
        }

        /// <summary>
        /// When the form is dirty and the user declines, closing is cancelled before anything is
        /// saved. Otherwise the grid style and form options are stored and the dirty flag is
        /// cleared.
        /// </summary>
        private void FormDifferentChartOfAccountsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ((_dirtyTracker.IsDirty) && (!MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, Text, false)))
            {
                e.Cancel = true;
                return;
            }

            dataTreeGridViewRelatedAccounts.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name, MyDORVOTRO_Interface);
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// Handles the parent combo: it fills the suggestion list, opens a browse dialog, resolves
        /// the parent on Return or Tab, and restores the text on Escape.
        /// </summary>
        private void oucComboButton1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // The list excludes the record itself, matches the typed text as a prefix of
                // Account or anywhere in Name, ignores case through UPPER, and stays within the
                // record's type. The row count is limited by ComboButtonListItemsCount, and '╚' is
                // the LIKE escape character. For example, typing "10" matches Account "1010" and
                // any name containing "10".
                if (!(MyParentDifferentChartOfAccounts.ListFillData(ActiveDatabase,
                                                        ref ListForBrows,
                                                        ActiveDatabase.ComboButtonListItemsCount,
                                                        " " + MyDifferentChartOfAccounts.IDFieldName + " <>" + MyDifferentChartOfAccounts.ID.ToString() + " AND (UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')",
                                                        "[Account]",
                                                        0,
                                                        MyDifferentChartOfAccounts.OA_DifferentChartOfAccountsTypeID)))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each row holds the display text "Account - Name", the Account code and the
                    // record ID.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_DifferentChartOfAccountsID"]);
                }
            }
            else if (e.ButtonClicked)
            {
                // Browses records of the same type. Only the first selected ID is used, and it is
                // resolved by ID with an empty code.
                FormDifferentChartOfAccounts f = new FormDifferentChartOfAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyDifferentChartOfAccounts.DifferentChartOfAccountsType.ToString(), "", "", "", true);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    string[] IDs = f.SelectedIDs.Split(',');
                    if (IDs.Length >= 0)
                    {
                        if (GetAccountByParent("", int.Parse(IDs[0])))
                        {
                            textBoxAccount.Focus();
                            return;
                        }
                    }
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
            {
                // The Tag holds the current parent ID. Return or Tab resolves by that ID while the
                // text still shows the parent's code, and otherwise by the typed text.
                int tempid=MyDORVOTRO_Tools.GetIntValue(oucComboButton1.textBox1.Tag.ToString());
                // An empty text with the ID dropped reaches the clearing branch of
                // GetAccountByParent and removes the parent.
                if (oucComboButton1.textBox1.Text != MyDifferentChartOfAccounts.ParentDifferentChartOfAccount) tempid = 0;
                if (GetAccountByParent(oucComboButton1.textBox1.Text, tempid))
                {
                    textBoxAccount.Focus();
                    return;
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape restores only the text. Tag, ParentID and the record keep their values.
                oucComboButton1.textBox1.Text = MyDifferentChartOfAccounts.ParentDifferentChartOfAccount;
            }
        }

        /// <summary>
        /// Resolves a parent by ID when ByID is above 0, otherwise by code within
        /// DifferentChartOfAccountsTypeName. An empty code with no ID clears the parent and returns
        /// true. After a lookup, a database error shows a message and returns false. Otherwise the
        /// parent's ID, name and code go into the record, ParentID, the combo Tag and the Text, and
        /// its Nonbalance flag is copied to the checkbox.
        /// </summary>
        private bool GetAccountByParent(string ByString,int ByID)
        {
            if (ByID > 0)
            {
                MyParentDifferentChartOfAccounts.Get(ByID, ActiveDatabase, true);
            }
            else
            {

                if (ByString == "")
                {
                    // Clearing resets ID, code, field and combo together so that save writes
                    // parent 0, and it sets Nonbalance to false.
                    MyDifferentChartOfAccounts.DifferentChartOfAccountsParentID = 0;
                    MyDifferentChartOfAccounts.ParentDifferentChartOfAccount = "";
                    ParentID = 0;
                    oucComboButton1.textBox1.Tag = 0;
                    oucComboButton1.textBox1.Text = "";
                    MyDifferentChartOfAccounts.DifferentChartOfAccountName = textBoxName.Text;
                    checkBoxNonbalance.Checked = false;
                    textBoxName.Focus();
                    return true;
                }

                MyParentDifferentChartOfAccounts.Get(ByString, DifferentChartOfAccountsTypeName, ActiveDatabase, true);
                
            }

            // Success is judged by the database's error list, not by the return value of Get.
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                return false;
            }

            MyDifferentChartOfAccounts.DifferentChartOfAccountsParentID = MyParentDifferentChartOfAccounts.ID;
            MyDifferentChartOfAccounts.ParentDifferentChartOfAccountName = MyParentDifferentChartOfAccounts.DifferentChartOfAccountName;
            ParentID = MyParentDifferentChartOfAccounts.ID;
            MyDifferentChartOfAccounts.ParentDifferentChartOfAccount = MyParentDifferentChartOfAccounts.DifferentChartOfAccount;
            oucComboButton1.textBox1.Tag = ParentID;
            oucComboButton1.textBox1.Text = MyParentDifferentChartOfAccounts.DifferentChartOfAccount;
            // A child takes its Nonbalance setting from its parent.
            checkBoxNonbalance.Checked = MyParentDifferentChartOfAccounts.AccountNonbalance; 

            textBoxAccount.Focus();

            return true;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys first. Escape closes and Return saves, but only
        /// when DetectFocusOnFormControll returns true. buttonOK_Click does not read its arguments,
        /// so nulls are passed.
        /// </summary>
        private void FormDifferentChartOfAccountsUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                Close();
            }

            if ((e.KeyCode == Keys.Return) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                buttonOK_Click(null, null);
            }

        }

        /// <summary>
        /// The list shows stored comments whose text contains the typed text, ignoring case. The
        /// button appends each comment chosen in FormComments, separated by a space. For example,
        /// with an empty box and comments "A" and "B" selected, the text becomes "A B". Return, Tab
        /// and Escape do nothing here.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!(MyComments.ListFillData(ActiveDatabase,
                                         ref ListForBrows,
                                         ActiveDatabase.ComboButtonListItemsCount,
                                         "UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                                         "[Comment]",
                                         0)))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                FormComments f = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, "", "", "", true);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    string[] IDs = f.SelectedIDs.Split(',');
                    for (int i = 0; i < IDs.Length; i++)
                    {
                        if (oucComboButtonComment.textBox1.Text == "")
                        {
                            // Each selected ID is converted with GetIntValue before it goes into
                            // the WHERE clause, and the comment text is read by that ID.
                            oucComboButtonComment.textBox1.Text = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + MyDORVOTRO_Tools.GetIntValue(IDs[i]).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + MyDORVOTRO_Tools.GetIntValue(IDs[i]).ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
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
            else if (e.PressedKey == Keys.Escape)
            {
            }
        }

        /// <summary>
        /// Disposes the helpers and business objects, except an external record, which the caller
        /// owns. A full garbage collection is forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormDifferentChartOfAccountsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            if (!BODifferentChartOfAccountsIsExternal) MyDifferentChartOfAccounts.Dispose();
            MyComments.Dispose();
            MyAccount.Dispose();
            MyParentDifferentChartOfAccounts.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }

        /// <summary>
        /// The three toolbar buttons call the grid's insert, edit and delete-marked actions
        /// directly.
        /// </summary>
        private void toolStriputtonAddNewEmployeePositionTitle_Click(object sender, EventArgs e)
        {
            dataTreeGridViewRelatedAccounts.InsertNewRecord();
        }

        private void toolStripButtonUpdateEmployeePositionTitle_Click(object sender, EventArgs e)
        {
            dataTreeGridViewRelatedAccounts.StartEditing();
        }

        private void toolStripButtonDeleteEmployeePositionTitle_Click(object sender, EventArgs e)
        {
            dataTreeGridViewRelatedAccounts.DeleteMarkedRecords();
        }

        /// <summary>
        /// A newly inserted row is opened for editing right away.
        /// </summary>
        private void dataTreeGridViewRelatedAccounts_AfterInsert(object sender, AfterInsertArgs e)
        {
            dataTreeGridViewRelatedAccounts.StartEditing();
        }

        /// <summary>
        /// GetTableIndex maps the grid row to its row in SourceDataTable, since sorting or tree
        /// display can change the order. Account cells of nonbalance rows are shaded gray. A Type
        /// value in range is replaced by its translated name, for example "1" shows
        /// AccountTypes[1]. Any exception is caught and the cell keeps its default formatting.
        /// </summary>
        private void dataTreeGridViewRelatedAccounts_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                int TableIndex = dataTreeGridViewRelatedAccounts.GetTableIndex(e.RowIndex);
                DataRow Row = (DataRow)dataTreeGridViewRelatedAccounts.SourceDataTable.Rows[TableIndex];

                switch (dataTreeGridViewRelatedAccounts.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Account":
                        if (Row["Nonbalance"].ToString() == "True")
                        {
                            e.CellStyle.BackColor = Color.FromArgb(230, 230, 230);
                        }
                        break;
                    case "Type":
                        // int.Parse throws on an empty or non-numeric Type; the catch below
                        // absorbs it.
                        int i = int.Parse(Row["Type"].ToString());
                        if ((i >= (int)AccountTypeENUM.Active) && (i <= (int)AccountTypeENUM.Passive))
                        {
                            e.Value = AccountTypes[i];
                        }
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// For the Account column it lists up to 10 accounts whose code starts with, or whose name
        /// contains, the typed text. Accounts tied to an item or to a debtor or creditor are
        /// excluded. The third value is OA_AccountsID as a string.
        /// </summary>
        private void dataTreeGridViewRelatedAccounts_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Account":

                    e.ComboList.Clear();
                    if (!(MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, 10, "(UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚') AND [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null", "[Account]", 0)))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    
                    
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString());
                    }

                    break;
            }
        }

        /// <summary>
        /// Opens FormAccounts with the row's current account and the same restriction as the combo
        /// list. The first selected ID goes into every selected grid row, and each further ID
        /// becomes a new row. For example, picking "5,7,9" with two rows selected sets both to 5
        /// and adds rows for 7 and 9.
        /// </summary>
        private void dataTreeGridViewRelatedAccounts_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Account":
                    int ID = MyDORVOTRO_Tools.GetIntValue(MyDifferentChartOfAccounts.RelatedAccountsView.Rows[e.RowIndex]["OA_AccountsID"].ToString());
                    // Filter XML for FormAccounts: both OA_ItemsID and OA_DebitorCreditorID must
                    // be null.
                    var filter = "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\" AdditionalFilter=\"\">  <Fields>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>";

                    FormAccounts f = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, ID.ToString(), filter, "", true, true );
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        string[] IDs = f.SelectedIDs.Split(',');
                        if (IDs.Length >= 0)
                        {

                            string[] IDs2 = f.SelectedIDs.Split(',');
                            for (int i = 1; i < IDs2.Length; i++)
                            {
                                // The row is added first, then its account is set through the last
                                // index of the table.
                                DataRow NewRow = MyDifferentChartOfAccounts.RelatedAccountsView.NewRow();
                                MyDifferentChartOfAccounts.RelatedAccountsView.Rows.Add(NewRow);
                                MyDifferentChartOfAccounts.RelatedAccountsView.Rows[MyDifferentChartOfAccounts.RelatedAccountsView.Rows.Count - 1]["OA_AccountsID"] = IDs2[i];
                            }

                            int[] SelectedRowIDexes;
                            SelectedRowIDexes = dataTreeGridViewRelatedAccounts.GetSelectedRowIndexes();

                            for (int i = 0; i < SelectedRowIDexes.Length; i++)
                            {
                                MyDifferentChartOfAccounts.RelatedAccountsView.Rows[SelectedRowIDexes[i]]["OA_AccountsID"] = IDs[0];
                            }

                            // Both the control and its inner treeGridView1 are refreshed so the
                            // changed account values are shown.
                            dataTreeGridViewRelatedAccounts.Refresh();
                            dataTreeGridViewRelatedAccounts.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }
                    break;
            }
        }


    }
}
