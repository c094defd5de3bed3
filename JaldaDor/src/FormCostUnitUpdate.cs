/*
 * Creates or edits one cost unit record (code, name, comment and parent) in a dialog, and defines
 * event args that carry an ID string and an OK flag. The constructor stores the database and
 * action, may adopt a CostUnit supplied by the caller, then Init creates or loads the record and
 * fills the controls. Two combo buttons query the database for suggestion lists as the user types.
 * The parent choice goes through GetAccountByParent, which sets the ParentID field that Save
 * writes back. Load creates the dirty tracker that Save, closing and the key handler all use, so
 * Load must run before any of them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Data.SqlClient;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public delegate void GetCostUnitIDEventHandler(object sender, GetCostUnitIDEventArgs e);
    /// <summary>
    /// Read-only carrier for a cost unit ID and whether the dialog was confirmed; both values are
    /// fixed at construction.
    /// </summary>
    public class GetCostUnitIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;

        public GetCostUnitIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        public string IDValue
        {
            get
            {
                return _ID;
            }
        }
        public bool OKClicked
        {
            get
            {
                return _OKClicked;
            }
        }
    }

    public partial class FormCostUnitUpdate : Form
    {
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        private System.Resources.ResourceManager LocRM;

        public Int32 ID;
        public Int32 UpdateAction;
        /// <summary>
        /// Parent ID written into the record on Save; changed only by the constructor and
        /// GetAccountByParent.
        /// </summary>
        public Int32 ParentID = -1;

        private DataBase ActiveDatabase;
        private CostUnit MyCostUnit = new CostUnit();
        private Comments MyComments = new Comments();
        private CostUnit MyParentCostUnit = new CostUnit();

        private DataTable ListForBrows = new DataTable();
        private ClassFormDirtyTracker _dirtyTracker;

        private bool isDBCompactEdition;
        private SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        private DORVOTRO_Interface MyORIS_Interface;

        /// <summary>
        /// True when the caller supplied the CostUnit, so Init skips loading, Load marks the form
        /// dirty and FormClosed leaves the object undisposed.
        /// </summary>
        private bool BOCostUnitIsExternal;

        public FormCostUnitUpdate(Int32 pUpdateAction,
                                  Int32 pID,
                                  Int32 pParentID,
                                  DataBase pActiveDatabase,
                                  DORVOTRO_Interface pORIS_Interface,
                                  CostUnit pCostUnit = null)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            ParentID = pParentID;
            UpdateAction = pUpdateAction;
            ID = pID;
            // Only the connection matching the database edition is stored; the other field stays
            // null.
            if (isDBCompactEdition) DBCeConnection = pActiveDatabase.DBCeConnection;
            else DBConnection = pActiveDatabase.DBConnection;
            MyORIS_Interface = pORIS_Interface;

            // A supplied record replaces the one created by the field initializer, and the form
            // then works on the caller's object directly.
            if (pCostUnit != null)
            {
                BOCostUnitIsExternal = true;
                MyCostUnit = pCostUnit;
            }

            InitializeComponent();

            this.ShowInTaskbar = false;

            // The taskbar flag follows whether an owner form is set at this point.
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }

            try
            {
                Init();
            }
            catch (Exception Error)
            {
                // Init failures are recorded in the database's error list rather than thrown; Load
                // then shows them because ErrorsCount is above zero.
                ActiveDatabase.ErrorAdd(-1, "Error!", Error.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }

        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            // A supplied record is used as given; otherwise insert creates a new record under
            // ParentID and update loads the record by ID.
            if (!BOCostUnitIsExternal)
            {
                switch (UpdateAction)
                {
                    case (Int32)ActionTypeENUM.ActionType_Insert:
                        {
                            if (!MyCostUnit.AddNew(ParentID, ActiveDatabase)) return false;
                            break;
                        }
                    case (Int32)ActionTypeENUM.ActionType_Update:
                        {
                            if (!MyCostUnit.Get(ID, ActiveDatabase, true)) return false;
                            break;
                        }
                    default:
                        break;
                }
            }
            // The action is re-read from the record, so a supplied CostUnit's own action overrides
            // the constructor argument.
            UpdateAction = MyCostUnit.UpdateAction.GetHashCode();

            if (UpdateAction == ActionTypeENUM.ActionType_Insert.GetHashCode()) this.Text = "New Cost Unit";

            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1);

            oucComboButton1.textBox1.Text = MyCostUnit.ParentCostUnit;
            // The Tag holds the parent ID; Enter or Tab in the parent box reads it back to look
            // the parent up by ID.
            oucComboButton1.textBox1.Tag = MyCostUnit.CostUnitParentID;
            textBoxCode.Text = MyCostUnit.CostUnitCode;
            textBoxCostUnit.Text = MyCostUnit.CostUnitName;
            oucComboButtonComment.textBox1.Text = MyCostUnit.CostUnitComment;

            Cursor.Current = Cursors.Default;
            return true;
        }
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            MyCostUnit.CostUnitCode = textBoxCode.Text;
            MyCostUnit.CostUnitName = textBoxCostUnit.Text;
            MyCostUnit.CostUnitComment = oucComboButtonComment.textBox1.Text;
            // The parent comes from the ParentID field, not from the combo text, so typed text
            // that was never resolved does not change the parent.
            MyCostUnit.CostUnitParentID = ParentID;
            // Inserts are always written; updates are written only when the tracker reports edits,
            // so an unchanged edit still closes with OK without touching the database.
            if ((MyCostUnit.UpdateAction != ActionTypeENUM.ActionType_Update) || (MyCostUnit.UpdateAction == ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
            {
                if (!MyCostUnit.Update())
                {
                    // On failure the cursor is restored and the form stays open with the user's
                    // input intact.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            ID = MyCostUnit.ID;
            // Clearing the flag before Close stops FormClosing from asking for confirmation after
            // a successful save.
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Close();
            Cursor.Current = Cursors.Default;
        }

        #region Form events
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormCostUnitUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
            }
            // The tracker exists only from here on.
            _dirtyTracker = new ClassFormDirtyTracker(this,"");
            if (BOCostUnitIsExternal)
            {
                // A supplied record counts as changed from the start, so Save writes it even with
                // no edits and closing asks before discarding it.
                _dirtyTracker.IsDirty = true;
            }
        }
        private void FormCostUnitUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty)
            {
                // Declining the prompt cancels the close and skips saving the form options.
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false))
                {
                    e.Cancel = true;
                    return;
                }
            }
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            _dirtyTracker.IsDirty = false;
        }

        #endregion

        #region OUC Controlls events

        private void oucComboButton1_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // The filter excludes the record's own ID, so a cost unit is never offered as its
                // own parent. It matches names that start with the typed text or comments that
                // contain it; both sides are upper-cased, so the match ignores case. For example,
                // typing "adm" while editing ID 7 yields "<IDFieldName> <>7 AND (UPPER([Name])
                // LIKE N'ADM%' … OR UPPER([Comment]) LIKE N'%ADM%' …)".
                if (!MyParentCostUnit.ListFillData(ActiveDatabase,
                           ref ListForBrows,
                           ActiveDatabase.ComboButtonListItemsCount,
                           " " + MyCostUnit.IDFieldName + " <>" + MyCostUnit.ID +
                           " AND (UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" +
                           " OR UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButton1.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')",
                            "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }
                for (int C = 0; C < ListForBrows.Rows.Count; C++)
                {
                    // Each row adds a "Name - Comment" display text, the bare name, and the cost
                    // unit ID as a third column.
                    e.ComboList.Rows.Add(ListForBrows.Rows[C]["Name"].ToString() + " - " + ListForBrows.Rows[C]["Comment"].ToString(), ListForBrows.Rows[C]["Name"].ToString(), ListForBrows.Rows[C]["OA_CostUnitID"]);
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // The browser opens with the current parent ID and returns its selection as a
                    // comma-separated ID list.
                    FormCostUnit o = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyCostUnit.CostUnitParentID.ToString(), "", "", true);
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        String[] s = o.SelectedIDs.Split(',');
                        if (s.Length >= 0)
                        {
                            // Only the first selected ID is used; an ID is passed, so the lookup
                            // goes by ID and the name argument is ignored.
                            if (GetAccountByParent("", Int32.Parse(s[0]))) textBoxCode.Focus();
                        }
                    }
                }
                else if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
                {
                    // A positive Tag ID is looked up by ID; otherwise the typed text is looked up
                    // by name.
                    if (GetAccountByParent(oucComboButton1.textBox1.Text, MyORIS_Tools.GetIntValue(oucComboButton1.textBox1.Tag.ToString())))
                    {
                        textBoxCode.Focus();
                    }
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    // Escape restores the last resolved parent name and leaves the record and
                    // ParentID unchanged.
                    oucComboButton1.textBox1.Text = MyCostUnit.ParentCostUnit;
                }
            }
        }
        /// <summary>
        /// Resolves a parent by ID when ByID is positive, otherwise by name; an empty name with no
        /// ID clears the parent to 0. On success the parent's ID and name are copied into the
        /// record, the ParentID field and the combo text. It returns false only when the database
        /// reports an error.
        /// </summary>
        private bool GetAccountByParent(String ByString, Int32 ByID)
        {
            // The Get results are not checked here; failure is detected through
            // ActiveDatabase.IsError below.
            if (ByID > 0) MyParentCostUnit.Get(ByID, ActiveDatabase, true);
            else
            {
                if (ByString == "")
                {
                    MyCostUnit.CostUnitParentID = 0;
                    MyCostUnit.ParentCostUnit = "";
                    ParentID = 0;
                    oucComboButton1.textBox1.Text = "";
                    // The current code and name are copied into the record on this path as well;
                    // Save copies them again.
                    MyCostUnit.CostUnitCode = textBoxCode.Text;
                    MyCostUnit.CostUnitName = textBoxCostUnit.Text;
                    textBoxCostUnit.Focus();
                    return true;
                }
                MyParentCostUnit.Get(ByString, ActiveDatabase, true, "");
            }
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName);
                return false;
            }
            else
            {
                MyCostUnit.CostUnitParentID = MyParentCostUnit.ID;
                MyCostUnit.ParentCostUnit = MyParentCostUnit.CostUnitName;
                ParentID = MyParentCostUnit.ID;
                oucComboButton1.textBox1.Text = MyParentCostUnit.CostUnitName;
                textBoxCode.Focus();
            }
            return true;
        }

        #endregion

        /// <summary>
        /// KeyPreview is set on the form, so these keys reach it before the focused control.
        /// </summary>
        private void FormCostUnitUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this)) Close();
            }
            if (e.KeyCode == Keys.Enter)
            {
                // Enter runs the same save path as the Save button; buttonOK_Click does not use
                // its arguments, so passing nulls is harmless.
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this)) buttonOK_Click(null, null);
            }
        }

        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Lists stored comments that contain the typed text anywhere, ignoring case; each
                // row uses the comment text as both display and value.
                if (!MyComments.ListFillData(ActiveDatabase,
                           ref ListForBrows,
                           ActiveDatabase.ComboButtonListItemsCount,
                           "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                            "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int C = 0; C < ListForBrows.Rows.Count; C++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[C]["Comment"].ToString(), ListForBrows.Rows[C]["Comment"].ToString());
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    FormComments o = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "", "", "", true);
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        String[] s = o.SelectedIDs.Split(',');
                        // Each selected comment is looked up by ID and appended, separated by
                        // single spaces. For example, with an empty box and selection "3,5", the
                        // text becomes comment 3, then a space, then comment 5.
                        for (int i = 0; i + 1 <= s.Length; i++)
                        {
                            if (oucComboButtonComment.textBox1.Text == "")
                            {
                                // Both connections are passed, one of which is null depending on
                                // the edition.
                                oucComboButtonComment.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + s[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                            else
                            {
                                oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + s[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }
                        // Moves the caret to the end of the combined text.
                        oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
                    }
                }
            }
        }

        private void FormCostUnitUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            // A caller-supplied record is left undisposed because the caller still holds it.
            if (!BOCostUnitIsExternal) MyCostUnit.Dispose();
            MyComments.Dispose();
            MyParentCostUnit.Dispose();

            // force garbage collection collecting
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                // A full collection runs only when the database setting is exactly "1".
                System.GC.Collect();
            }
        }
    }
}
