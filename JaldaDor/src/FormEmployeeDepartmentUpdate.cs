/*
 * Edits one employee department record in a dialog, along with the position titles listed under
 * it. The constructor stores the database and picks its connection, and Init loads or creates the
 * business object and fills the controls. The Load handler then creates the dirty tracker that
 * both Save and FormClosing read, so those handlers rely on Load having run first. Save writes the
 * text fields back into the object and stores it, then copies the selected grid row's
 * position-title ID and wage into public fields for the caller to read after DialogResult.OK. The
 * two combo-button handlers fill suggestion lists through LIKE filters or open a picker dialog.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

namespace JaldaDor
{
    public partial class FormEmployeeDepartmentUpdate : Form
    {
        /// <summary>
        /// Parent department ID: Save writes it into the object, and the parent combo handler
        /// replaces it when the user picks or types another parent.
        /// </summary>
        public int ParentID = -1;
        public int ID = 0;
        /// <summary>
        /// Position-title ID whose grid row SetEmployeePositionTitle moves the cursor to.
        /// </summary>
        public int ChildID = -1;
        /// <summary>
        /// Held as an int so Init can compare it with the enum cases. For a passed-in object, Init
        /// overwrites it with that object's own action.
        /// </summary>
        public int UpdateAction = (int)GalmeBex.ActionTypeENUM.ActionType_Insert;

        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        private GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        private System.Resources.ResourceManager LocRM;

        public string EmployeeDepartmentName = "";
        /// <summary>
        /// Results for the caller, set by Save from the grid's current row. They stay 0 when that
        /// row cannot be read.
        /// </summary>
        public int OA_EmployeePositionTitleID = 0;
        public double EmployeePositionNominalWage = 0;

        /// <summary>
        /// Replaced by the caller's object when one is passed to the constructor.
        /// </summary>
        private OA_BusinessObject.EmployeeDepartment MyEmployeeDepartment = new OA_BusinessObject.EmployeeDepartment();
        private OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Created in the Load handler and null before it. Save, FormClosing and FormClosed-time
        /// logic all read it.
        /// </summary>
        private VELVETRO.ClassFormDirtyTracker _dirtyTracker = null;

        private bool isDBCompactEdition;
        private System.Data.SqlClient.SqlConnection DBConnection = null;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection = null;

        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface = null;

        /// <summary>
        /// Scratch table shared by both combo handlers. Each fill overwrites the rows of the
        /// previous one.
        /// </summary>
        private DataTable ListForBrows = new DataTable();

        /// <summary>
        /// True when the caller supplied the object. Init then skips loading it, Load marks the
        /// form dirty, and FormClosed leaves its disposal to the caller.
        /// </summary>
        private bool BOEmployeeDepartmentIsExternal = false;

        public FormEmployeeDepartmentUpdate(int pUpdateAction, int pID, int pParentID,
            OA_BusinessObject.DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
            int pChildID = -1,
            OA_BusinessObject.EmployeeDepartment pEmployeeDepartment = null)
        {
            // Only the connection that matches the database edition is kept, and the other field
            // stays null.
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            ParentID = pParentID;
            ChildID = pChildID;
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }

            MyORIS_Interface = pORIS_Interface;
            if (pEmployeeDepartment != null)
            {
                BOEmployeeDepartmentIsExternal = true;
                MyEmployeeDepartment = pEmployeeDepartment;
            }

            // Must run before Init, because Init writes into the controls created here.
            InitializeComponent();
            ShowInTaskbar = false;
            if (this.Owner == null) { ShowInTaskbar = true; }
            else { ShowInTaskbar = false; }

            // Errors from Init are recorded in the database's error list rather than thrown. The
            // Load handler later shows them when ErrorsCount is above zero.
            try { Init(); }
            catch (Exception FormException) { ActiveDatabase.ErrorAdd(-1, "Error!", FormException.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name); }
        }

        /// <summary>
        /// Returns false when AddNew or Get fails, and in that case leaves the controls unfilled.
        /// Action values other than Insert and Update leave the object as it is.
        /// </summary>
        private bool Init()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            if (!BOEmployeeDepartmentIsExternal)
            {
                switch (UpdateAction)
                {
                    // Insert starts a new record under ParentID, while Update loads record ID.
                    case (int)GalmeBex.ActionTypeENUM.ActionType_Insert:
                        if (!MyEmployeeDepartment.AddNew(ParentID, ActiveDatabase))
                        { return false; }
                        break;
                    case (int)GalmeBex.ActionTypeENUM.ActionType_Update:
                        if (!MyEmployeeDepartment.Get((int)ID, ActiveDatabase, true))
                        { return false; }
                        break;
                }
            }
            else
                UpdateAction = MyEmployeeDepartment.UpdateAction.GetHashCode();

            // Only inserts change the caption; updates keep the designer's title.
            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                this.Text = "New employee department";
            }

            oucComboButtonParent.textBox1.Text = MyEmployeeDepartment.ParentName;
            // The Tag keeps the parent ID next to the shown name.
            oucComboButtonParent.textBox1.Tag = MyEmployeeDepartment.ParentID;

            textBoxName.Text = MyEmployeeDepartment.Name;

            oucComboButtonComment.textBox1.Text = MyEmployeeDepartment.Comment;


            SetEmployeePositionTitle();

            // LocRM is what buttonOK_Click later uses, through its BaseName, when it reports a
            // failed Update.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            this.ActiveControl = textBoxName;
            return true;
        }


        /// <summary>
        /// Also called with null arguments from the Enter key in the KeyDown handler.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            MyEmployeeDepartment.Name = textBoxName.Text;
            MyEmployeeDepartment.Comment = oucComboButtonComment.textBox1.Text;
            // The form's ParentID overrides the object's, so a parent chosen through the combo
            // handler takes effect here.
            MyEmployeeDepartment.ParentID = ParentID;

            // New records are always stored, but an existing record is stored only if the tracker
            // saw a change. For example, opening an existing department and pressing Save with no
            // edits skips Update, yet still closes with OK.
            if (MyEmployeeDepartment.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Update || (MyEmployeeDepartment.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
            {
                if (!MyEmployeeDepartment.Update())
                {
                    // On failure the form stays open, so the user can correct the data and retry.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                    return;
                }
            }

            // Any exception here, such as no current row or a missing cell, is swallowed, and the
            // two results keep the zeros set just below.
            try
            {
                OA_EmployeePositionTitleID = 0;
                EmployeePositionNominalWage = 0;
                OA_EmployeePositionTitleID = MyORIS_Tools.GetIntValue(dataTreeGridViewEmployeePositionTitle.treeGridView1.Rows[dataTreeGridViewEmployeePositionTitle.treeGridView1.CurrentRow.Index].Cells["OA_EmployeePositionTitleID"].Value.ToString());
                EmployeePositionNominalWage = MyORIS_Tools.GetDoubleValue(dataTreeGridViewEmployeePositionTitle.treeGridView1.Rows[dataTreeGridViewEmployeePositionTitle.treeGridView1.CurrentRow.Index].Cells["Nominal wage"].Value.ToString(), 8);
            }
            catch
            { }

            ID = MyEmployeeDepartment.ID;
            // Cleared before Close so the FormClosing handler does not ask for confirmation after
            // a successful save.
            _dirtyTracker.IsDirty = false;

            this.DialogResult = DialogResult.OK;
            this.Close();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Restores the form's stored options, then shows any errors collected while the
        /// constructor ran Init.
        /// </summary>
        private void FormEmployeeDepartmentUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            // Created only after Init has filled the controls.
            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this);
            if (BOEmployeeDepartmentIsExternal)
            {
                // A passed-in object counts as changed. This makes Save call Update even for an
                // existing record, and makes closing ask for confirmation.
                _dirtyTracker.IsDirty = true;
            }
        }

        /// <summary>
        /// If there are unsaved changes and MessageAreYouSure returns false, the close is cancelled
        /// before anything is saved. Otherwise the grid style and form options are stored.
        /// </summary>
        private void FormEmployeeDepartmentUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty)
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text))
                {
                    e.Cancel = true;
                    return;
                }
            }
            dataTreeGridViewEmployeePositionTitle.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// KeyPreview is set in the designer, so the form sees these keys before its controls do.
        /// Escape closes and Enter saves, but only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormEmployeeDepartmentUpdate_KeyDown(object sender, KeyEventArgs e)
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
        /// Enables all grid actions, binds the grid to the object's position-title view under a
        /// layout key built from the form name, then puts the cursor on the row whose
        /// OA_EmployeePositionTitleID matches ChildID.
        /// </summary>
        private void SetEmployeePositionTitle()
        {
            dataTreeGridViewEmployeePositionTitle.EnableInsert = true;
            dataTreeGridViewEmployeePositionTitle.EnableUpdate = true;
            dataTreeGridViewEmployeePositionTitle.EnableDelete = true;
            dataTreeGridViewEmployeePositionTitle.EnableFined = true;
            dataTreeGridViewEmployeePositionTitle.EnableStyle = true;
            dataTreeGridViewEmployeePositionTitle.AfterUpdateMoveCursorOnNextRow = false;
            dataTreeGridViewEmployeePositionTitle.DLL_NameForTranslate = GetType().Namespace;
            dataTreeGridViewEmployeePositionTitle.SetDataSourse(MyEmployeeDepartment.EmployeePositionTitleView, ActiveDatabase, null, "ViewOA_EmployeePositionTitle", this.Name + "/EmployeeDepartment", MyORIS_Interface, "", "", null, null, null, "");
            int iRecord = 0;

            iRecord = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewEmployeePositionTitle.treeGridView1, "OA_EmployeePositionTitleID", this.ChildID.ToString(), 0, false, false);
            dataTreeGridViewEmployeePositionTitle.SetCursor(dataTreeGridViewEmployeePositionTitle.CurrentColumnIndex, iRecord);
        }

        /// <summary>
        /// The three toolbar buttons pass straight through to the grid's own insert, edit and
        /// delete actions.
        /// </summary>
        private void toolStripButtonAddNewEmployeePositionTitle_Click(object sender, EventArgs e)
        {
            dataTreeGridViewEmployeePositionTitle.InsertNewRecord();
        }

        private void toolStripButtonUpdateEmployeePositionTitle_Click(object sender, EventArgs e)
        {
            dataTreeGridViewEmployeePositionTitle.StartEditing();
        }

        private void toolStripButtonDeleteEmployeePositionTitle_Click(object sender, EventArgs e)
        {
            dataTreeGridViewEmployeePositionTitle.DeleteMarkedRecords();
        }

        /// <summary>
        /// Opens the newly inserted row for editing at once.
        /// </summary>
        private void dataTreeGridViewEmployeePositionTitle_AfterInsert(object sender, VELVETRO.AfterInsertArgs e)
        {
            dataTreeGridViewEmployeePositionTitle.StartEditing();
        }

        /// <summary>
        /// Handles three cases: filling the suggestion list, the browse button, and Return or Tab
        /// after the user types a name.
        /// </summary>
        private void oucComboButtonParent_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // The typed text is upper-cased, passed through CorrectForTSQLLike and wrapped in
                // % on both sides, so names containing it anywhere match. For example, typing
                // "sales" filters on names containing SALES. At most ComboButtonListItemsCount
                // rows are returned.
                if (!MyEmployeeDepartment.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonParent.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]", false, 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // The name fills the first two columns and the department ID the third.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_EmployeeDepartmentID"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                // The picker dialog is given the current parent ID as its starting value.
                FormEmployeeDepartment MyFormEmployeeDepartment = new FormEmployeeDepartment(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface,
                    MyEmployeeDepartment.ParentID.ToString(), "", "", true);
                if (MyFormEmployeeDepartment.ShowDialog() == DialogResult.OK)
                {
                    // SelectedIDs is comma-separated, and only the first ID becomes the new
                    // parent.
                    string[] SelectedIDsArray = MyFormEmployeeDepartment.SelectedIDs.Split(',');
                    if (SelectedIDsArray.Length >= 0)
                    {
                        // The name is looked up by that ID, with both connections passed so
                        // whichever one is set gets used.
                        oucComboButtonParent.textBox1.Text = (string)MyORIS_Tools.GetValue("Name", "OA_EmployeeDepartment", "OA_EmployeeDepartmentID=" + MyORIS_Tools.GetIntValue(SelectedIDsArray[0]),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        ParentID = MyORIS_Tools.GetIntValue(SelectedIDsArray[0]);
                    }
                }
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // A separate local object is used for the lookup by typed name, so the form's own
                // record is untouched. ParentID changes only when Get finds a match.
                int BOID = MyORIS_Tools.GetIntValue(oucComboButtonParent.textBox1.Tag.ToString());
                OA_BusinessObject.EmployeeDepartment MyEmployeeDepartment = new OA_BusinessObject.EmployeeDepartment();
                if (MyEmployeeDepartment.Get(oucComboButtonParent.textBox1.Text, ActiveDatabase, true))
                {
                    ParentID = MyEmployeeDepartment.ID;
                }
            }
        }

        private void dataTreeGridViewEmployeePositionTitle_BeforeStartDelete(object sender, VELVETRO.BeforeStartDeleteArgs e)
        {

        }

        private void dataTreeGridViewEmployeePositionTitle_BeforeDelete(object sender, VELVETRO.BeforeDeleteArgs e)
        {
        }

        private void dataTreeGridViewEmployeePositionTitle_AfterEndDelete(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Follows the same pattern as the parent handler, but draws on the comments list, and the
        /// picker adds to the text instead of replacing it.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            OA_BusinessObject.Comments MyComments = new OA_BusinessObject.Comments();
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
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
                FormComments MyFormComments = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                    ActiveDatabase, MyORIS_Interface, "", "", "", true);
                if (MyFormComments.ShowDialog() == DialogResult.OK)
                {
                    string[] SelectedIDsArray = MyFormComments.SelectedIDs.Split(',');
                    // Each chosen comment is appended, with a space when the box already has text.
                    // For example, an empty box and picks "3,7" give comment 3, a space, then
                    // comment 7.
                    for (int i = 0; i < SelectedIDsArray.Length; i++)
                    {
                        if (oucComboButtonComment.textBox1.Text == "")
                        {
                            oucComboButtonComment.textBox1.Text = (string)MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + MyORIS_Tools.GetIntValue(SelectedIDsArray[i]),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + (string)MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + MyORIS_Tools.GetIntValue(SelectedIDsArray[i]),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                    // Puts the caret after the appended text.
                    oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
                }
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
            }
        }

        /// <summary>
        /// Releases the helpers and the scratch table. The business object is disposed only when
        /// the form created it. Garbage collection is forced only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormEmployeeDepartmentUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            if (!BOEmployeeDepartmentIsExternal)
            {
                MyEmployeeDepartment.Dispose();
            }

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }
        }
    }
}
