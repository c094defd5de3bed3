/*
 * Edits a single cashflow category in a dialog. The constructor stores the action, IDs and
 * database, then Init loads either a fresh record under ParentID (insert) or an existing one by ID
 * (update) into the controls. The parent and comment pickers fill their drop-down lists from
 * database queries or open browse dialogs, and push the choices back into MyCashflowCategories.
 * Save copies the controls into the record and writes it unless it is an unchanged update, as
 * reported by the dirty tracker created in Load. GetCashflowCategoriesIDEventArgs carries an ID
 * string and whether OK was clicked.
 */
using System;
using System.Windows.Forms;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;
using VELVETRO;
using System.Reflection;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Data;
using SolteLix;


namespace JaldaDor
    {
    //Custom EventArgs
    public class GetCashflowCategoriesIDEventArgs : EventArgs
        {
        /// <summary>
        /// Read-only; the value is fixed by the constructor because there is no setter.
        /// </summary>
        public string IDValue
            {
            //This is used to read the property and return it
            get
                {
                return _ID;
                }
            }

        /// <summary>
        /// Both values are set only here, so an instance cannot change after it is created.
        /// </summary>
        public GetCashflowCategoriesIDEventArgs(string ID, bool OKClicked)
            {
            _ID = ID;
            _OKClicked = OKClicked;
            }

        public bool OKClicked
            {
            get
                {
                return _OKClicked;
                }
            }

        private string _ID;
        private bool _OKClicked;
        }
    public partial class FormCashflowCategoriesUpdate : Form
        {
        /// <summary>
        /// After a successful save this holds MyCashflowCategories.ID, so the caller can read the
        /// key of a newly inserted record here.
        /// </summary>
        public int ID;
        /// <summary>
        /// The constructor replaces the -1 default. GetAccountByParent later sets it to 0 when the
        /// parent is cleared, or to the chosen parent's ID, and buttonOK_Click copies it into
        /// CashflowParentID.
        /// </summary>
        public int ParentID = -1;
        /// <summary>
        /// Compared with ActionTypeENUM values; Init loads data only for Insert and Update.
        /// </summary>
        public int UpdateAction;
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        /// <summary>
        /// Set by TranslateForm in Init; its BaseName is passed to the error messages in
        /// buttonOK_Click and GetAccountByParent.
        /// </summary>
        private System.Resources.ResourceManager LocRM;//Lokalizim GS
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private DataBase ActiveDatabase;
        /// <summary>
        /// Created in the Load handler, which runs after the constructor's Init has already filled
        /// the controls; buttonOK_Click and FormClosing read it, so both rely on Load having run.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;
        /// <summary>
        /// The record being edited; every control is loaded from it and saved back into it.
        /// </summary>
        private CashflowCategories MyCashflowCategories = new CashflowCategories();
        private Comments MyComments = new Comments();
        /// <summary>
        /// A separate object for parent lookups and for the parent list query, so that looking up a
        /// parent does not overwrite the edited record.
        /// </summary>
        private CashflowCategories MyParentCashflowCategory = new CashflowCategories();
        private bool isDBCompactEdition;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// One buffer shared by all three list queries; each ListFillData call refills it by ref
        /// before its rows are copied.
        /// </summary>
        private DataTable ListForBrows = new DataTable();
        /// <summary>
        /// Becomes true only when Init reaches its end and false again in FormClosing; the Name
        /// picker copies its text into the record only while it is true.
        /// </summary>
        private bool FormAlreadyActivated;


        /// <summary>
        /// The fields are assigned before InitializeComponent and Init because Init reads
        /// UpdateAction, ID and ParentID.
        /// </summary>
        public FormCashflowCategoriesUpdate(int pUpdateAction, int pID, int pParentID, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
            {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            ParentID = pParentID;
            UpdateAction = pUpdateAction;
            ID = pID;
            // Only one connection is kept, chosen by the database's compact-edition flag.
            if (isDBCompactEdition)
                DBCeConnection = pActiveDatabase.DBCeConnection;
            else
                DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            this.ShowInTaskbar = false;
            if (this.Owner == null)
                this.ShowInTaskbar = true;
            else
                this.ShowInTaskbar = false;

            try
                {
                Init();
                }
            catch (Exception ex)
                {
                // An exception is recorded in the database's error list instead of propagating, so
                // the form still opens; the Load handler shows it because ErrorsCount is then
                // above zero.
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
                }
            }

        /// <summary>
        /// Returns false as soon as AddNew or Get fails; the controls then stay empty and
        /// FormAlreadyActivated stays false.
        /// </summary>
        private bool Init()
            {
            Cursor.Current = Cursors.WaitCursor;

            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
                this.Text = "New cashflow category";
            // The resource manager returned here is kept in LocRM for later error messages.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);

            switch (UpdateAction)
                {
                // Insert creates a new record under ParentID, so the parent is known before
                // anything is typed.
                case (int)ActionTypeENUM.ActionType_Insert:
                    if (!MyCashflowCategories.AddNew(ParentID, ActiveDatabase))
                        return false;
                    break;
                // Update reads the stored record by ID.
                case (int)ActionTypeENUM.ActionType_Update:
                    if (!MyCashflowCategories.Get(ID, ActiveDatabase, true))
                        return false;
                    break;
                }
            //Do not refresh data for other types

            oucComboButton1.textBox1.Text = MyCashflowCategories.ParentAbridgment;
            // The loaded record's parent abridgment, abridgment, comment and alternative comment
            // are copied into the four input controls.
            textBoxCode.Text = MyCashflowCategories.CashflowAbridgment;
            oucComboButtonName.textBox1.Text = MyCashflowCategories.CashflowComment;
            oucComboButtonAlternativeName.textBox1.Text = MyCashflowCategories.CashflowAlternativeComment;

            FormAlreadyActivated = true;
            Cursor.Current = Cursors.Default;

            return true;
            }

        /// <summary>
        /// Also called from the KeyDown handler with null arguments, so it must not use sender or
        /// e.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
            {
            Cursor.Current = Cursors.WaitCursor;

            //Update presented data
            MyCashflowCategories.CashflowComment = oucComboButtonName.textBox1.Text;
            MyCashflowCategories.CashflowAlternativeComment = oucComboButtonAlternativeName.textBox1.Text;
            MyCashflowCategories.CashflowAbridgment = textBoxCode.Text;
            MyCashflowCategories.CashflowParentID = ParentID;

            // Writes unless the record is an update with no changes. For example, opening an
            // existing category and pressing Save without editing skips Update but still closes
            // with OK.
            if (MyCashflowCategories.UpdateAction != ActionTypeENUM.ActionType_Update || (MyCashflowCategories.UpdateAction == ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty == true))
                {
                if (!MyCashflowCategories.Update())
                    {//Error
                    // On failure the form stays open and the dirty flag is kept, so the user can
                    // correct the input and retry.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                    }
                }

            ID = MyCashflowCategories.ID;

            // Clearing the flag before Close stops FormClosing from asking for confirmation after
            // a successful save.
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            this.Close();
            Cursor.Current = Cursors.Default;
            }

        private void buttonClose_Click(object sender, EventArgs e)
            {
            // Closing goes through FormClosing, which asks for confirmation if there are unsaved
            // edits.
            this.Close();
            }

        /// <summary>
        /// Restores the saved UI options, shows any errors logged by the constructor, and only then
        /// starts dirty tracking.
        /// </summary>
        private void FormCashflowCategoriesUpdate_Load(object sender, EventArgs e)
            {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
            }

        private void FormCashflowCategoriesUpdate_FormClosing(object sender, FormClosingEventArgs e)
            {
            // Closing is cancelled only when there are unsaved changes and the user declines the
            // confirmation.
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false))
                {
                e.Cancel = true;
                return;
                }

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            FormAlreadyActivated = false;
            _dirtyTracker.IsDirty = false;
            }
        /// <summary>
        /// Handles four cases of the parent picker: filling the list, the browse button, Return or
        /// Tab to accept typed text, and Escape to restore the current parent.
        /// </summary>
        private void oucComboButton1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
            {
            if (e.FillComboListValueNeeded)
                {
                e.ComboList.Clear();
                // The query excludes the edited record itself (for ID 12 it adds "<>12"), matches
                // the typed text as a prefix of Abridgment or anywhere in Comment after
                // uppercasing, sorts by Abridgment and caps the rows at ComboButtonListItemsCount.
                // ESCAPE declares '╚' as the LIKE escape character, so any escaping in the value
                // must use that same character.
                if (!MyParentCashflowCategory.ListFillData(ActiveDatabase, ref ListForBrows, (int)ActiveDatabase.ComboButtonListItemsCount,
                    " " + MyCashflowCategories.IDFieldName + " " + "<>" + MyCashflowCategories.ID + " " +
                    "AND (UPPER([Abridgment]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" +
                    " OR UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')", "[Abridgment]", 0))
                    {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                    }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                    // Each row gets two values: the text "Abridgment - Comment" and the bare
                    // abridgment.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Abridgment"].ToString() + " - " + ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Abridgment"].ToString());
                    }
                }
            else if (e.ButtonClicked)
                {
                // Opens the category browser with the current parent ID; after OK only the first
                // comma-separated selected ID is parsed and looked up.
                FormCashflowCategories FormCC1 = new FormCashflowCategories(OAFormShowModeENUM.ShowDialog, ActiveDatabase, this.MyORIS_Interface, MyCashflowCategories.CashflowParentID.ToString(), "", "", true, true);
                if (FormCC1.ShowDialog() == DialogResult.OK)
                    {
                    string[] SelectedArray = FormCC1.SelectedIDs.Split(new char[] { ',' });
                    if (SelectedArray.Length > 0 && GetAccountByParent("", int.Parse(SelectedArray[0])))
                        oucComboButtonName.textBox1.Focus();
                    }
                }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                // Looks up the parent by the typed abridgment; empty text clears the parent.
                if (GetAccountByParent(oucComboButton1.textBox1.Text, 0))
                    oucComboButtonName.textBox1.Focus();
                }
            else if (e.PressedKey == Keys.Escape)
                {
                // Escape discards the typed text and shows the current parent's abridgment again.
                oucComboButton1.textBox1.Text = MyCashflowCategories.ParentAbridgment;
                }
            }
        /// <summary>
        /// A ByID above zero takes precedence over ByString. An empty ByString with no ID clears
        /// the parent (ParentID 0) and returns true without querying. Failures are detected through
        /// ActiveDatabase.IsError, not through the Get return values.
        /// </summary>
        private bool GetAccountByParent(string ByString, int ByID)
            {
            if (ByID > 0)
                MyParentCashflowCategory.Get(ByID, ActiveDatabase, true);
            else
                {
                if (ByString == "")
                    {
                    MyCashflowCategories.CashflowParentID = 0;
                    MyCashflowCategories.ParentAbridgment = "";
                    ParentID = 0;
                    oucComboButton1.textBox1.Text = "";
                    MyCashflowCategories.CashflowComment = oucComboButtonName.textBox1.Text;
                    textBoxCode.Text = MyCashflowCategories.CashflowAbridgment;
                    oucComboButtonName.textBox1.Focus();
                    return true;
                    }
                MyParentCashflowCategory.Get(ByString, ActiveDatabase, true);
                }
            if (ActiveDatabase.IsError() == true)
                {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                return false;
                }
            // Copies the parent into the record and into ParentID, because buttonOK_Click saves
            // ParentID rather than the record's own field.
            MyCashflowCategories.CashflowParentID = MyParentCashflowCategory.ID;
            MyCashflowCategories.ParentAbridgment = MyParentCashflowCategory.CashflowAbridgment;
            ParentID = MyParentCashflowCategory.ID;
            oucComboButton1.textBox1.Text = MyParentCashflowCategory.CashflowAbridgment;
            // Syncs the comment from the Name box, then rereads CashflowAbridgment from the
            // record, so textBoxCode shows whatever the record holds after that assignment.
            MyCashflowCategories.CashflowComment = oucComboButtonName.textBox1.Text;
            textBoxCode.Text = MyCashflowCategories.CashflowAbridgment;
            oucComboButtonName.textBox1.Focus();
            return true;
            }


        /// <summary>
        /// KeyPreview is set in the designer, so the form sees these keys first. Escape closes and
        /// Return saves only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormCashflowCategoriesUpdate_KeyDown(object sender, KeyEventArgs e)
            {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                this.Close();
            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
            }

        private void oucComboButton1_Load(object sender, EventArgs e)
            {

            }

        /// <summary>
        /// Lists comments from the Comments table that contain the typed text anywhere, sorted by
        /// Comment; both values of each row are the comment text.
        /// </summary>
        private void oucComboButtonName_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
            {
            if (e.FillComboListValueNeeded)
                {
                e.ComboList.Clear();
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, (int)ActiveDatabase.ComboButtonListItemsCount,
                                     "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonName.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                                     "[Comment]", 0))
                    {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                    }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString());
                    }
                }
            else if (e.ButtonClicked)
                {
                // Each selected comment ID is read with GetValue from OA_Comments and appended
                // with a space separator. For example, an empty box plus selected IDs "3,7" whose
                // comments are "Rent" and "Office" gives "Rent Office".
                FormComments FormC1 = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, this.MyORIS_Interface, "", "", "", true);
                if (FormC1.ShowDialog() == DialogResult.OK)
                    {
                    string[] SelectedArray = FormC1.SelectedIDs.Split(new char[] { ',' });
                    for (int c = 0; c < SelectedArray.Length; c++)
                        {
                        if (oucComboButtonName.textBox1.Text == "")
                            oucComboButtonName.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedArray[c], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                        else
                            oucComboButtonName.textBox1.Text = oucComboButtonName.textBox1.Text + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedArray[c], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                        }
                    // Puts the caret after the appended text.
                    oucComboButtonName.textBox1.SelectionStart = oucComboButtonName.textBox1.Text.Length;
                    // The text is copied into the record only after Init has finished loading, the
                    // same rule the Return/Tab branch below follows.
                    if (FormAlreadyActivated)
                        {
                        MyCashflowCategories.CashflowComment = oucComboButtonName.textBox1.Text;
                        textBoxCode.Text = MyCashflowCategories.CashflowAbridgment;
                        }
                    }
                }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                if (FormAlreadyActivated)
                    {
                    MyCashflowCategories.CashflowComment = oucComboButtonName.textBox1.Text;
                    textBoxCode.Text = MyCashflowCategories.CashflowAbridgment;
                    }
                }
            }

        /// <summary>
        /// Same list and browse logic as the Name picker, but this text is never copied into the
        /// record here; buttonOK_Click copies it on save.
        /// </summary>
        private void oucComboButtonAlternativeName_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
            {
            if (e.FillComboListValueNeeded)
                {
                e.ComboList.Clear();
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, (int)ActiveDatabase.ComboButtonListItemsCount,
                                     "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonAlternativeName.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                                     "[Comment]", 0))
                    {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                    }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString());
                    }
                }
            else if (e.ButtonClicked)
                {
                FormComments FormC1 = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, this.MyORIS_Interface, "", "", "", true);
                if (FormC1.ShowDialog() == DialogResult.OK)
                    {
                    string[] SelectedArray = FormC1.SelectedIDs.Split(new char[] { ',' });
                    for (int c = 0; c < SelectedArray.Length; c++)
                        {
                        if (oucComboButtonAlternativeName.textBox1.Text == "")
                            oucComboButtonAlternativeName.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedArray[c], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                        else
                            oucComboButtonAlternativeName.textBox1.Text = oucComboButtonAlternativeName.textBox1.Text + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedArray[c], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                        }
                    oucComboButtonAlternativeName.textBox1.SelectionStart = oucComboButtonAlternativeName.textBox1.Text.Length;
                    }
                }
            }

        private void FormCashflowCategoriesUpdate_FormClosed(object sender, FormClosedEventArgs e)
            {
            // Releases the list buffer and disposes every helper and record object this form
            // created.
            ListForBrows = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyCashflowCategories.Dispose();
            MyComments.Dispose();
            MyParentCashflowCategory.Dispose();
            // Forces a collection only when the database setting EnableLaunchGCC is exactly "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
                GC.Collect();
            }
        }
    }
