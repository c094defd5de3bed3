/*
 * Edits a single purchase plan record. The constructor stores the action, the ID and the database
 * connection. Init then creates or loads the PurchasePlan and copies its fields into the controls,
 * and Load builds the dirty tracker. The three combo-button handlers suggest values from the
 * database, open picker dialogs, or resolve typed names into the type and means IDs kept on
 * MyPurchasePlan. Save copies the remaining controls back and writes through PurchasePlan.Update.
 * Save and closing both read _dirtyTracker, so they depend on Load having run first.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{
    #region FormPurchasePlanUpdate's event args
    /// <summary>
    /// Handler signature for subscribers that receive the event args class below.
    /// </summary>
    public delegate void GetPurchasePlanTransactionUpdateIDEventHandler(object sender, GetPurchasePlanTransactionUpdateIDEventArgs e);
    /// <summary>
    /// Read-only carrier: every value is fixed in the constructor and exposed only through get-only
    /// properties.
    /// </summary>
    public class GetPurchasePlanTransactionUpdateIDEventArgs : EventArgs
    {
        // Class for returning value of ID of updated purchase plan and IsOK from purchase plan update window to main window

        // Private variables
        private string _ID;
        private bool _OKClicked;
        private int _UpdateAction;  /* contain an action number 0 = NEW, 1 = EDIT, 2 = DELETE */
        #region Constructor
        /// <summary>
        /// Arguments come in the order action, ID, OK flag, which differs from the field
        /// declaration order.
        /// </summary>
        public GetPurchasePlanTransactionUpdateIDEventArgs(int UpdateAction, string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
            _UpdateAction = UpdateAction;
        }
        #endregion
        #region Properties for edit and browse
        /// <summary>
        /// Returns the ID as a string, although the form itself keeps ID as an int.
        /// </summary>
        public string IDValue
        {
            get { return (_ID); }
        }

        public bool OKClicked
        {
            get { return (_OKClicked); }
        }

        public int UpdateAction
        {
            get { return (_UpdateAction); }
        }
        #endregion
    }
        #endregion

    public partial class FormPurchasePlanUpdate : Form
    {
        /* Form for update purchase plan */

        #region Declaration
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        private ResourceManager LocRM;
        private DataBase ActiveDatabase;
        /// <summary>
        /// ID is public and is overwritten with the saved record's ID in buttonOK_Click, so the
        /// caller can read it after the dialog closes; UpdateAction decides between insert and load
        /// in Init.
        /// </summary>
        public int ID, UpdateAction;
        /// <summary>
        /// The business object the whole form reads and writes: the combo handlers set the type and
        /// means IDs, and Save copies name, year, close flag and comment.
        /// </summary>
        private PurchasePlan MyPurchasePlan = new PurchasePlan();
        private PurchaseTypes MyPurchaseTypes = new PurchaseTypes();
        private PurchaseMeans MyPurchaseMeans = new PurchaseMeans();
        /// <summary>
        /// A scratch table shared by all three combo handlers; each refills it through ref before
        /// reading its rows.
        /// </summary>
        private DataTable ListForBrows = new DataTable();
        /// <summary>
        /// Created in Load rather than in the constructor, yet buttonOK_Click and FormClosing
        /// dereference it.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;
        /// <summary>
        /// Chooses which of the two connection fields the constructor assigns; only one of them is
        /// set.
        /// </summary>
        private bool isDBCompactEdition;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// Stays false until Load finishes, so the year ValueChanged fired by Init's assignment is
        /// ignored.
        /// </summary>
        private bool FormAlreadyActivated;
        #endregion
        #region Constructors and destructor
        public FormPurchasePlanUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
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

            // Must run before Init, because Init writes into the controls it creates.
            InitializeComponent();
            ShowInTaskbar = false;
            // Owner is checked during construction; the taskbar button is shown only if no owner
            // is set at that point.
            if (this.Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }
            // Exceptions from Init are recorded in the database error list instead of propagating;
            // Load shows them when ErrorsCount is above zero.
            try
            {
                Init();
            }
            catch (System.Exception e)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            // The new-record caption is set before TranslateForm is called.
            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                this.Text = "New purchase plan";
            }
            LocRM = MyVELVETRO_Tools.TranslateForm((Assembly.GetExecutingAssembly()).FullName, this, MyORIS_Interface, toolTip1, false);
            // Insert creates a fresh record through AddNew, and Update loads the record by ID. Any
            // other action value loads nothing, so the controls show the fields of the new
            // PurchasePlan object.
            switch (UpdateAction)
            {
                case (int)GalmeBex.ActionTypeENUM.ActionType_Insert:
                    {
                        if (!MyPurchasePlan.AddNew(ActiveDatabase))
                        {
                            return false;
                        }
                        break;
                    }
                case (int)GalmeBex.ActionTypeENUM.ActionType_Update:
                    {
                        if (!MyPurchasePlan.Get(ID, ActiveDatabase, true))
                        {
                            return false;
                        }
                        break;
                    }
            }
            textBoxName.Text = MyPurchasePlan.Name;
            checkBoxClose.Checked = MyPurchasePlan.Close;
            // The combo boxes only display names; the matching IDs stay on MyPurchasePlan.
            oucComboButtonPurchaseTypes.textBox1.Text = MyPurchasePlan.PurchaseTypes;
            oucComboButtonPurchaseMeans.textBox1.Text = MyPurchasePlan.PurchaseMeans;
            // NumericUpDown rejects values outside 1800..3000 with ArgumentOutOfRangeException,
            // which the constructor's catch records. The ValueChanged event this raises returns
            // early because FormAlreadyActivated is still false.
            numericUpDownYear.Value = MyPurchasePlan.Year;
            oucComboButtonComment.textBox1.Text = MyPurchasePlan.Comment;
            Cursor.Current = Cursors.Default;
            return true;
        }
        #endregion

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            MyPurchasePlan.Name = textBoxName.Text;
            MyPurchasePlan.Year = (int)numericUpDownYear.Value;
            MyPurchasePlan.Close = checkBoxClose.Checked;
            MyPurchasePlan.Comment = oucComboButtonComment.textBox1.Text;
            // Non-update actions always write. An update writes only when the tracker reports
            // changes. For example, opening an existing plan and pressing Save without edits skips
            // the database but still returns OK.
            if (MyPurchasePlan.UpdateAction!= GalmeBex.ActionTypeENUM.ActionType_Update || (MyPurchasePlan.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
            {
                // If the update fails, the error is shown and the form stays open, so the user can
                // correct the input and retry.
                if (!MyPurchasePlan.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            ID = MyPurchasePlan.ID;
            // The dirty flag is cleared before Close so FormClosing does not ask for confirmation
            // after a successful save.
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Close();
            Cursor.Current = Cursors.Default;
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormPurchasePlanUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            // Created after Init has already filled the controls.
            _dirtyTracker = new ClassFormDirtyTracker(this);
            FormAlreadyActivated = true;
        }
        /// <summary>
        /// When there are unsaved changes, the user is asked to confirm. Declining cancels the
        /// close, and window options are saved only when closing goes ahead.
        /// </summary>
        private void FormPurchasePlanUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty)
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false))
                {
                    e.Cancel = true;
                    return;
                }
            }
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            _dirtyTracker.IsDirty = false;
        }
        /// <summary>
        /// KeyPreview is on, so the form sees keys first. Escape closes and Return saves, but only
        /// when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormPurchasePlanUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Called with null arguments; buttonOK_Click does not use its parameters.
                buttonOK_Click(null, null);
            }
        }
        /// <summary>
        /// Disposes the helper and business objects this form created. A garbage collection is
        /// forced only when EnableLaunchGCC equals "1".
        /// </summary>
        private void FormPurchasePlanUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyPurchasePlan.Dispose();
            MyPurchaseTypes.Dispose();
            MyPurchaseMeans.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Takes one of three paths: fill the suggestion list, handle the button by opening the
        /// picker, or resolve the typed name on Return or Tab.
        /// </summary>
        private void oucComboButtonPurchaseTypes_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Prefix match on the upper-cased Name, limited to ComboButtonListItemsCount rows
                // and ordered by Name. For example, typing "of" yields UPPER([Name]) LIKE N'OF%',
                // with the text first passed through CorrectForTSQLLike.
                if (!MyPurchaseTypes.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike((oucComboButtonPurchaseTypes.textBox1.Text).ToUpper()) + "%' ESCAPE '╚'", "[Name]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each suggestion row holds the Name twice, followed by the record ID, all as
                    // strings.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(),
                                                               ListForBrows.Rows[i]["Name"].ToString(),
                                                               ListForBrows.Rows[i]["OA_PurchaseTypesID"].ToString()
                    });
                }
            }
            else
            {
                //Was triggered other event 
                if (e.ButtonClicked)
                {
                    //Button was clicked
                    FormPurchaseTypes o = new FormPurchaseTypes(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyPurchasePlan.OA_PurchaseTypesID.ToString());
                    // The picker receives the current type ID, and only the first selected ID is
                    // used.
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        // For example, a selection of "5,7" splits into "5" and "7", so the type
                        // ID becomes 5.
                        string[] s = o.SelectedIDs.Split(',');
                        if (s.Length >= 0)
                        {
                            MyPurchasePlan.OA_PurchaseTypesID = Convert.ToInt32(s[0]);
                            ((OUCComboButton)sender).textBox1.Text = MyPurchasePlan.PurchaseTypes;
                        }
                    }
                }
                else
                {
                    //Other key was pressed
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        // Return or Tab resolves the typed name through Get. A lookup error shows
                        // a message, refocuses the box and resets the ID to 0, and empty text also
                        // resets it to 0.
                        if (oucComboButtonPurchaseTypes.textBox1.Text != "")
                        {
                            MyPurchaseTypes.Get(oucComboButtonPurchaseTypes.textBox1.Text, ActiveDatabase, true);
                            if (ActiveDatabase.IsError())
                            {
                                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", MyVELVETRO_Tools.TranslateString("Wrong purchase type is specified!", LocRM, "", ""), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                oucComboButtonPurchaseTypes.Focus();
                                MyPurchasePlan.OA_PurchaseTypesID = 0;
                            }
                            else
                            {
                                MyPurchasePlan.OA_PurchaseTypesID = MyPurchaseTypes.ID;
                            }
                        }
                        else
                        {
                            MyPurchasePlan.OA_PurchaseTypesID = 0;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors the purchase type handler, but works on the purchase means table, its ID column
        /// and OA_PurchaseMeansID.
        /// </summary>
        private void oucComboButtonPurchaseMeans_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Same prefix filter as for types: upper-cased Name, limited row count, ordered by
                // Name.
                if (!MyPurchaseMeans.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike((oucComboButtonPurchaseMeans.textBox1.Text).ToUpper()) + "%' ESCAPE '╚'", "[Name]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(),
                                                               ListForBrows.Rows[i]["Name"].ToString(),
                                                               ListForBrows.Rows[i]["OA_PurchaseMeansID"].ToString()
                    });
                }
            }
            else
            {
                //Was triggered other event 
                if (e.ButtonClicked)
                {
                    //Button was clicked
                    FormPurchaseMeans o = new FormPurchaseMeans(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyPurchasePlan.OA_PurchaseMeansID.ToString());
                    // Only the first ID returned by the picker is applied to the plan.
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        string[] s = o.SelectedIDs.Split(',');
                        if (s.Length >= 0)
                        {
                            MyPurchasePlan.OA_PurchaseMeansID = Convert.ToInt32(s[0]);
                            ((OUCComboButton)sender).textBox1.Text = MyPurchasePlan.PurchaseMeans;
                        }
                    }
                }
                else
                {
                    //Other key was pressed
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        // Return or Tab resolves the typed name. A failed lookup or empty text
                        // leaves the means ID at 0.
                        if (oucComboButtonPurchaseMeans.textBox1.Text != "")
                        {
                            MyPurchaseMeans.Get(oucComboButtonPurchaseMeans.textBox1.Text, ActiveDatabase, true);
                            if (ActiveDatabase.IsError())
                            {
                                MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", MyVELVETRO_Tools.TranslateString("Wrong purchase type is specified!", LocRM, "", ""), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                oucComboButtonPurchaseMeans.Focus();
                                MyPurchasePlan.OA_PurchaseMeansID = 0;
                            }
                            else
                            {
                                MyPurchasePlan.OA_PurchaseMeansID = MyPurchaseMeans.ID;
                            }
                        }
                        else
                        {
                            MyPurchasePlan.OA_PurchaseMeansID = 0;
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// Ignored until Load has run; after that, the year is copied to the plan immediately.
        /// </summary>
        private void numericUpDownYear_ValueChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated)
            {
                return;
            }
            MyPurchasePlan.Year = (int)numericUpDownYear.Value;
        }

        /// <summary>
        /// Builds the name from year, trimmed type text and means text. For example, year Y, type "
        /// Office " and means "Cash" give "Y [Office] Cash"; only the type text is trimmed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            textBoxName.Text = (int)numericUpDownYear.Value + " [" + oucComboButtonPurchaseTypes.textBox1.Text.Trim() + "] " + oucComboButtonPurchaseMeans.textBox1.Text;
        }

        /// <summary>
        /// Suggests earlier plan comments, then on the button appends comments chosen in
        /// FormComments.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Unlike the other two handlers, this is a contains match (% on both sides) and
                // the text is not upper-cased.
                if (!MyPurchasePlan.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "[Comment] LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike((oucComboButtonComment.textBox1.Text)) + "%' ESCAPE '╚'", "[Comment]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Comment rows have two columns, the comment twice, and no ID.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(),
                                                               ListForBrows.Rows[i]["Comment"].ToString()
                    });
                }
            }
            else
            {
                //Was triggered other event
                if (e.ButtonClicked)
                {

                    //Button was clicked
                    FormComments o = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface);
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        string[] s = o.SelectedIDs.Split(',');
                        // Each selected comment ID is looked up in OA_Comments and appended with
                        // one space. For example, IDs "3,8" with an empty box give the text of 3,
                        // a space, then the text of 8.
                        foreach (string tString in s)
                        {
                            if (oucComboButtonComment.textBox1.Text == "")
                            {
                                oucComboButtonComment.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments",
                                                                                             "OA_CommentsID=" + tString, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }


                            else
                            {
                                oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " +
                                                                      MyORIS_Tools.GetValue("Comment", "OA_Comments",
                                                                                            "OA_CommentsID=" + tString, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }

                        }
                        // Moves the caret to the end of the combined comment.
                        oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
                    }

                }
            }
        }
    }
}
