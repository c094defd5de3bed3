/*
 * Backs a dialog that creates or edits one record of an item's change of responsible person, held
 * in an ItemChangeOfResponsiblePerson object for the form's whole life. The constructor stores the
 * database and interface and calls Init, which loads or creates the record and copies its fields
 * into the controls. Each combo button handler then fills its drop-down list from a filtered
 * query, opens a picker dialog, or commits typed text, writing the chosen IDs straight into the
 * record. buttonOK_Click saves the record only when it is new or the dirty tracker reports edits,
 * and FormClosing asks before discarding unsaved changes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

using System.Resources;

using OA_BusinessObject;
using VELVETRO;
using GalmeBex;

using OA_InterfaceOptions;


namespace JaldaDor
{
    public partial class FormItemChangeOfResponsiblePersonUpdate : Form
    {
        /// <summary>
        /// Helper objects are created per form instance and are all disposed in FormClosed, so none
        /// of them may be used after the form closes.
        /// </summary>
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        /// <summary>
        /// Single record edited by this dialog; every handler reads its display properties and
        /// writes its ID properties.
        /// </summary>
        ItemChangeOfResponsiblePerson MyItemChangeOfResponsiblePerson = new ItemChangeOfResponsiblePerson();

        /// <summary>
        /// Lookup objects reused by the combo handlers; for example MyPerson serves both the
        /// previous and the next responsible person fields.
        /// </summary>
        Person MyPerson = new Person();
        Item MyItem = new Item();
        Comments MyComments = new Comments();
        CostCentre MyCostCentre = new CostCentre();

        /// <summary>
        /// Set by Init from TranslateForm; buttonOK_Click uses its BaseName when reporting a failed
        /// save.
        /// </summary>
        ResourceManager LocRM;

        DataBase ActiveDatabase;

        /// <summary>
        /// Created in the Load handler, not the constructor, so buttonOK_Click and FormClosing
        /// depend on Load having run before them.
        /// </summary>
        ClassFormDirtyTracker _dirtyTracker;

        /// <summary>
        /// Read from settings in Init, falling back to "dd.MM.yyyy HH:mm:ss", and applied as the
        /// date picker's custom format.
        /// </summary>
        string TransactionDateFormat = "";
        bool isDBCompactEdition;

        /// <summary>
        /// One DataTable shared by every drop-down fill; each ListFillData call receives it by ref,
        /// and its rows are copied out before the next fill.
        /// </summary>
        System.Data.DataTable ListForBrows = new System.Data.DataTable();

        /// <summary>
        /// Only one of these two connections is assigned, chosen by isDBCompactEdition in the
        /// constructor.
        /// </summary>
        System.Data.SqlClient.SqlConnection DBConnection;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        /// <summary>
        /// On input, the record to load when UpdateAction is 1; after a successful save it holds
        /// the saved record's ID for the caller to read.
        /// </summary>
        public int ID = 0;
        /// <summary>
        /// 0 creates a new record, 1 loads the record with ID; any other value skips both branches
        /// of Init's switch.
        /// </summary>
        public int UpdateAction;

        DORVOTRO_Interface MyORIS_Interface;

        public FormItemChangeOfResponsiblePersonUpdate(int pUpdateAction,
                                           int pID,
                                           DataBase pActiveDatabase,

                                           DORVOTRO_Interface pORIS_Interface)
        {
            // The connection and flags are copied before InitializeComponent and Init so that Init
            // can already query the database.
            this.isDBCompactEdition = pActiveDatabase.isDBCompactEdition;

            this.ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            ID = pID;
            if (isDBCompactEdition)
            {
                this.DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                this.DBConnection = pActiveDatabase.DBConnection;
            }

            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            ShowInTaskbar = false;
            // Owner is tested inside the constructor, before a caller can assign it, so the form
            // is shown in the taskbar here.
            if (this.Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            // Exceptions from Init are not rethrown but logged to ActiveDatabase; the Load handler
            // later displays them because ErrorsCount is then above zero.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!",
                                        ex.ToString(),
                                        "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }


        }


        /// <summary>
        /// Loads or creates the record, then copies its fields into the controls. Returns false
        /// without filling the controls when AddNew or Get fails; the constructor ignores the
        /// return value.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            // The last argument and the default format are passed to GetSetting so that a missing
            // setting still yields a usable picker format.
            TransactionDateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateTimeFormat", "dd.MM.yyyy HH:mm:ss", MyORIS_Interface, true);
            if (UpdateAction == 0)
            {
                this.Text = "New changing the person responsible for the item";
            }
            
            // The returned ResourceManager is kept in LocRM for later error messages.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);

            switch (UpdateAction)
            {
                case 0:
                    {
                        if (!MyItemChangeOfResponsiblePerson.AddNew(ActiveDatabase, true))
                        {
                            return false;
                        }

                        break;
                    }
                case 1:
                    {
                        if (!MyItemChangeOfResponsiblePerson.Get(ID, ActiveDatabase, true, true))
                        {
                            return false;
                        }
                        break;
                    }
            }

            // The custom format must be set before Value so the loaded date is shown in the
            // configured layout.
            dateTimePickerTransactionDate.CustomFormat = TransactionDateFormat;

            oucComboButtonCommnet.textBox1.Text = MyItemChangeOfResponsiblePerson.Comment;
            // Setting Value raises ValueChanged, which writes the same date back into Transmetted.
            dateTimePickerTransactionDate.Value = MyItemChangeOfResponsiblePerson.Transmetted;

            oucComboButtonItem.textBox1.Text = MyItemChangeOfResponsiblePerson.ItemCode;
            textBoxItemName.Text = MyItemChangeOfResponsiblePerson.ItemName;
            oucComboButtonPreviousResponsiblePerson.textBox1.Text = MyItemChangeOfResponsiblePerson.PreviousResponsiblePerson;
            oucComboButtonNextResponsiblePerson.textBox1.Text = MyItemChangeOfResponsiblePerson.NextResponsiblePerson;

            oucComboButtonCommnet.textBox1.Text = MyItemChangeOfResponsiblePerson.Comment;
            oucComboButtonCostCentre.textBox1.Text = MyItemChangeOfResponsiblePerson.CostCentreName;

            Cursor.Current = Cursors.Default;

            return true;
        }

        /// <summary>
        /// Requires an item: with OA_ItemsID at 0 the item field is flagged and nothing is saved.
        /// Otherwise the record is saved when it is new, or when it is an update and the tracker is
        /// dirty; an unchanged edited record closes with OK without calling Update. Also reached
        /// from KeyDown on Return with null arguments, which it does not use.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (MyItemChangeOfResponsiblePerson.OA_ItemsID == 0)
            {
                oucComboButtonItem.AlarmIsReaqired(true);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;

            // The comment handler only edits the text box, never the record, so the text is copied
            // into Comment here just before saving.
            MyItemChangeOfResponsiblePerson.Comment = oucComboButtonCommnet.textBox1.Text;

            // Example: a new record (UpdateAction not ActionType_Update) always goes to Update; an
            // existing record with IsDirty false skips straight to closing.
            if (MyItemChangeOfResponsiblePerson.UpdateAction != ActionTypeENUM.ActionType_Update || (MyItemChangeOfResponsiblePerson.UpdateAction == ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty == true))
            {
                if (!MyItemChangeOfResponsiblePerson.Update())
                {
                    // On a failed save the form stays open with the wait cursor reset so the user
                    // can correct the data.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);

                    Cursor.Current = Cursors.Default;

                    return;
                }
            }

            // Published through the public ID field so the caller can read the ID after
            // DialogResult OK.
            ID = MyItemChangeOfResponsiblePerson.ID;

            // Cleared before Close so the FormClosing handler does not ask about unsaved changes
            // for data just saved.
            _dirtyTracker.IsDirty = false;

            DialogResult = DialogResult.OK;

            Close();

            Cursor.Current = Cursors.Default;
        }



        /// <summary>
        /// Closing goes through FormClosing, which prompts when the tracker is dirty.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Restores saved form options, shows any errors logged during construction, then starts
        /// dirty tracking and sets the cost centre field's enabled state from the loaded item type.
        /// </summary>
        private void FormItemChangeOfResponsiblePersonUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            // Created after Init has already filled the controls in the constructor.
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
            DisableCostCentre();
        }

        /// <summary>
        /// When the tracker is dirty and the user does not confirm, setting Cancel keeps the form
        /// open and skips saving form options.
        /// </summary>
        private void FormItemChangeOfResponsiblePersonUpdate_FormClosing(object sender, FormClosingEventArgs e)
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
        /// KeyPreview is on in the designer, so the form sees these keys before its controls; both
        /// actions run only when DetectFocusOnFormControll returns true.
        /// </summary>
        private void FormItemChangeOfResponsiblePersonUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }

            if (e.KeyCode == Keys.Return && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Releases every helper object created in the field initialisers; the form must not be
        /// reused after this.
        /// </summary>
        private void FormItemChangeOfResponsiblePersonUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;

            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyItemChangeOfResponsiblePerson.Dispose();
            MyComments.Dispose();
            MyCostCentre.Dispose();
            MyItem.Dispose();
            MyPerson.Dispose();

            // A forced collection runs only when the database setting EnableLaunchGCC is exactly
            // "1".
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Handles three cases: filling the drop-down list, the button opening the person picker,
        /// and keys committing or reverting the typed text. Only OA_DebitorCreditorIDPrevious is
        /// written; the text box is then refreshed from PreviousResponsiblePerson on the record.
        /// </summary>
        private void oucComboButtonPreviousResponsiblePerson_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // The typed text is upper-cased, passed through CorrectForTSQLLike and wrapped in
                // % wildcards; typing "ann" gives UPPER([Name]) LIKE N'%ANN%'. At most
                // ComboButtonListItemsCount rows are requested, ordered by [Name].
                if (!MyPerson.ListFillData(ActiveDatabase, ref ListForBrows,
                                           ActiveDatabase.ComboButtonListItemsCount,
                                            "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonPreviousResponsiblePerson.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                                            "[Name]", false, 0, false))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each list row carries display text, value text and the person's ID as text.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString());
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // The current ID is passed so the picker can start on the person already
                    // chosen.
                    FormPerson MyFormPerson = new FormPerson(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface,
                                                                 MyItemChangeOfResponsiblePerson.OA_DebitorCreditorIDPrevious.ToString(),
                                                                 "", "", true);

                    if (MyFormPerson.ShowDialog() == DialogResult.OK)
                    {
                        // SelectedIDs is split on commas and only the first ID is used; for
                        // "12,15" the previous person becomes 12.
                        string[] ListIDs = MyFormPerson.SelectedIDs.Split(',');
                        if (ListIDs.Length >= 0)
                        {
                            MyPerson.Get(MyORIS_Tools.GetIntValue(ListIDs[0]), ActiveDatabase, true);
                            MyItemChangeOfResponsiblePerson.OA_DebitorCreditorIDPrevious = MyPerson.ID;
                            oucComboButtonPreviousResponsiblePerson.textBox1.Text = MyItemChangeOfResponsiblePerson.PreviousResponsiblePerson;
                        }
                    }
                }
                else
                {
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        // Return or Tab commits: a non-empty Tag whose ID Person.Get can load
                        // becomes the new ID; anything else clears both the text and the ID to 0.
                        if (oucComboButtonPreviousResponsiblePerson.Tag != "" && MyPerson.Get(MyORIS_Tools.GetIntValue(oucComboButtonPreviousResponsiblePerson.Tag), ActiveDatabase, true))
                        {
                            MyItemChangeOfResponsiblePerson.OA_DebitorCreditorIDPrevious = MyORIS_Tools.GetIntValue(oucComboButtonPreviousResponsiblePerson.Tag);
                        }
                        else
                        {
                            oucComboButtonPreviousResponsiblePerson.textBox1.Text = "";
                            MyItemChangeOfResponsiblePerson.OA_DebitorCreditorIDPrevious = 0;
                        }
                    }
                    else if (e.PressedKey == Keys.Escape)
                    {
                        // Escape discards the typed text and shows the name currently stored on
                        // the record again.
                        oucComboButtonPreviousResponsiblePerson.textBox1.Text = MyItemChangeOfResponsiblePerson.PreviousResponsiblePerson;
                    }
                }
            }
        }

        /// <summary>
        /// Same three-case pattern as the previous-person handler, but writes
        /// OA_DebitorCreditorIDNext and refreshes the text from NextResponsiblePerson.
        /// </summary>
        private void oucComboButtonNextResponsiblePerson_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // Uses the same upper-cased, escaped, %-wrapped name filter as the previous-person
                // list.
                if (!MyPerson.ListFillData(ActiveDatabase, ref ListForBrows,
                                           ActiveDatabase.ComboButtonListItemsCount,
                                            "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonNextResponsiblePerson.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                                            "[Name]", false, 0, false))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }


                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString());
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    FormPerson MyFormPerson = new FormPerson(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface,
                                                                 MyItemChangeOfResponsiblePerson.OA_DebitorCreditorIDNext.ToString(),
                                                                 "", "", true);

                    // Only the first ID of the comma-separated SelectedIDs becomes the next
                    // responsible person.
                    if (MyFormPerson.ShowDialog() == DialogResult.OK)
                    {
                        string[] ListIDs = MyFormPerson.SelectedIDs.Split(',');
                        if (ListIDs.Length >= 0)
                        {
                            MyPerson.Get(MyORIS_Tools.GetIntValue(ListIDs[0]), ActiveDatabase, true);
                            MyItemChangeOfResponsiblePerson.OA_DebitorCreditorIDNext = MyPerson.ID;
                            oucComboButtonNextResponsiblePerson.textBox1.Text = MyItemChangeOfResponsiblePerson.NextResponsiblePerson;
                        }
                    }
                }
                else
                {
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        // A Tag that is empty or that Person.Get cannot load resets the field and
                        // the ID to 0.
                        if (oucComboButtonNextResponsiblePerson.Tag != "" && MyPerson.Get(MyORIS_Tools.GetIntValue(oucComboButtonNextResponsiblePerson.Tag), ActiveDatabase, true))
                        {
                            MyItemChangeOfResponsiblePerson.OA_DebitorCreditorIDNext = MyORIS_Tools.GetIntValue(oucComboButtonNextResponsiblePerson.Tag);
                        }
                        else
                        {
                            oucComboButtonNextResponsiblePerson.textBox1.Text = "";
                            MyItemChangeOfResponsiblePerson.OA_DebitorCreditorIDNext = 0;
                        }
                    }
                    else if (e.PressedKey == Keys.Escape)
                    {
                        oucComboButtonNextResponsiblePerson.textBox1.Text = MyItemChangeOfResponsiblePerson.NextResponsiblePerson;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the item for the record; every path that can change OA_ItemsID also re-evaluates
        /// the cost centre field through DisableCostCentre.
        /// </summary>
        private void oucComboButtonItem_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();



                // Code and name are both searched, restricted to [Item type] 0 or 1. The code
                // match is a prefix match unless ComboButtonListEnableItemCodeContecstSearch is
                // set: for "ab" the code test is LIKE N'AB%' or LIKE N'%AB%', while the name test
                // is always N'%AB%'.
                if (!MyItem.ListFillData(ActiveDatabase, ref ListForBrows,
                                        ActiveDatabase.ComboButtonListItemsCount,
                                          "(UPPER([Code]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch ? "%" : "") + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonItem.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR " +
                                        "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonItem.textBox1.Text.ToUpper()) + "%' ESCAPE '╚') AND [Item type] IN (0,1)",
                    
                    
                                        "[Name]",false,0,0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }


                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // The display text joins code and name with " - ", for example "A100 - Chair";
                    // the third column is the item ID.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_ItemsID"].ToString());
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // The picker receives the same item type filter as the drop-down, so both
                    // paths offer the same kinds of items.
                    FormItems MyFormItems = new FormItems(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyItemChangeOfResponsiblePerson.OA_ItemsID.ToString(), "[Item type] IN (0,1)", "", true);

                    MyFormItems.Owner = this;

                    if (MyFormItems.ShowDialog() == DialogResult.OK)
                    {
                        // A SelectedID of 0 leaves the current item unchanged even when the picker
                        // returns OK.
                        if (MyFormItems.SelectedID != 0)
                        {
                            MyItemChangeOfResponsiblePerson.OA_ItemsID = MyFormItems.SelectedID;
                            oucComboButtonItem.textBox1.Text = MyItemChangeOfResponsiblePerson.ItemCode;
                            textBoxItemName.Text = MyItemChangeOfResponsiblePerson.ItemName;
                            DisableCostCentre();
                        }
                    }
                }
                else
                {
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        // On a successful lookup the text boxes are filled from MyItem itself; on
                        // failure the item is cleared and OA_ItemsID becomes 0, which later blocks
                        // saving in buttonOK_Click.
                        if (oucComboButtonItem.Tag != "" && MyItem.Get(MyORIS_Tools.GetIntValue(oucComboButtonItem.Tag), ActiveDatabase, true, 0))
                        {
                            MyItemChangeOfResponsiblePerson.OA_ItemsID = MyItem.ID;
                            oucComboButtonItem.textBox1.Text = MyItem.Code;
                            textBoxItemName.Text = MyItem.Name;
                        }
                        else
                        {
                            oucComboButtonItem.textBox1.Text = "";
                            textBoxItemName.Text = "";
                            MyItemChangeOfResponsiblePerson.OA_ItemsID = 0;
                        }
                    }
                    else if (e.PressedKey == Keys.Escape)
                    {
                        oucComboButtonItem.textBox1.Text = MyItemChangeOfResponsiblePerson.ItemCode;
                        textBoxItemName.Text = MyItemChangeOfResponsiblePerson.ItemName;
                    }

                    // Runs after every key event, including Escape, so the cost centre field
                    // follows the record's current ItemType.
                    DisableCostCentre();
                }
            }
        }

        /// <summary>
        /// The cost centre field is enabled only when the record's ItemType is 0; item type 1 and
        /// any other value disable it.
        /// </summary>
        private void DisableCostCentre()
        {
            if (MyItemChangeOfResponsiblePerson.ItemType == 0)
            {
                oucComboButtonCostCentre.Enabled = true;
            }
            else
            {
                oucComboButtonCostCentre.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps Transmetted in step with the picker, so buttonOK_Click needs no date copy.
        /// </summary>
        private void dateTimePickerTransactionDate_ValueChanged(object sender, EventArgs e)
        {
            MyItemChangeOfResponsiblePerson.Transmetted = dateTimePickerTransactionDate.Value;
        }

        /// <summary>
        /// Offers stored comments as suggestions; the chosen text stays only in the text box until
        /// buttonOK_Click copies it to the record.
        /// </summary>
        private void oucComboButtonCommnet_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows,
                                             ActiveDatabase.ComboButtonListItemsCount,
                                              "UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCommnet.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                                              "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Comments list rows have two columns only, both the comment text, because no
                    // ID is needed here.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString());
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    FormComments MyFormComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "", "", "", true);

                    if (MyFormComments.ShowDialog() == DialogResult.OK)
                    {
                        // Each selected comment is looked up by ID and appended with a single
                        // space; with an empty box and IDs "3,7" the box ends as the text of 3, a
                        // space, then the text of 7.
                        string[] ListIDs = MyFormComments.SelectedIDs.Split(',');
                        for (int i = 0; i < ListIDs.Length; i++)
                        {
                            if (oucComboButtonCommnet.textBox1.Text == "")
                            {
                                // Both connections are passed so GetValue can work on either
                                // database edition.
                                oucComboButtonCommnet.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + MyORIS_Tools.GetIntValue(ListIDs[i]), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                            }
                            else
                            {
                                oucComboButtonCommnet.textBox1.Text = oucComboButtonCommnet.textBox1.Text + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + MyORIS_Tools.GetIntValue(ListIDs[i]), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                            }
                        }
                        // Moves the caret to the end so the user continues typing after the
                        // inserted comments.
                        oucComboButtonCommnet.textBox1.SelectionStart = oucComboButtonCommnet.textBox1.Text.Length;

                    }
                }
            }
        }

        /// <summary>
        /// Sets OA_CostCentreID from the drop-down, the picker, or the typed name; unlike the
        /// person and item fields it looks the cost centre up by name text, not by Tag.
        /// </summary>
        private void oucComboButtonCostCentre_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows,
                                               ActiveDatabase.ComboButtonListItemsCount,
                                                "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostCentre.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                                                "[Name]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Cost centre rows carry only the name twice; the ID is resolved later from
                    // the name.
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString());
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    FormCostCentre MyFormCostCentre = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyItemChangeOfResponsiblePerson.OA_CostCentreID.ToString(), "", "", true, true);

                    if (MyFormCostCentre.ShowDialog() == DialogResult.OK)
                    {
                        // The picker's SelectedID is taken as returned, including 0.
                        MyItemChangeOfResponsiblePerson.OA_CostCentreID = MyFormCostCentre.SelectedID;
                        oucComboButtonCostCentre.textBox1.Text = MyItemChangeOfResponsiblePerson.CostCentreName;
                    }
                }
                else
                {
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        // Success is judged by ActiveDatabase.IsError after the lookup, not by a
                        // return value; on error the ID and text are cleared.
                        MyCostCentre.Get(oucComboButtonCostCentre.textBox1.Text, ActiveDatabase, true);
                        if (ActiveDatabase.IsError())
                        {
                            MyItemChangeOfResponsiblePerson.OA_CostCentreID = 0;
                            oucComboButtonCostCentre.textBox1.Text = "";
                        }
                        else
                        {
                            MyItemChangeOfResponsiblePerson.OA_CostCentreID = MyCostCentre.ID;
                        }
                    }
                    else if (e.PressedKey == Keys.Escape)
                    {
                        oucComboButtonCostCentre.textBox1.Text = MyItemChangeOfResponsiblePerson.CostCentreName;
                    }

                    // For any key event the text is finally reset to the record's CostCentreName,
                    // so the box always shows the stored cost centre afterwards.
                    oucComboButtonCostCentre.textBox1.Text = MyItemChangeOfResponsiblePerson.CostCentreName;
                }
            }
        }
    }
}
