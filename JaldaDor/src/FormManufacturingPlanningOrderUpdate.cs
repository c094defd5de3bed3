/*
 * Defines an event-args type that carries an ID string and an OK flag, and a dialog that creates
 * or edits one manufacturing planning order. The constructor keeps the database, the action and
 * the ID, builds the controls and calls Init, which loads or starts the order through
 * ManufacturingPlanningOrder and copies its fields into the controls. Save checks that the
 * document number is unique, checks whether a date change touches planning rows that have BOM
 * lines, copies the controls back and writes the order. The two combo-button handlers fill
 * suggestion lists and open picker dialogs. The dirty tracker is created only in Load, and the
 * Save and closing handlers depend on it.
 */
#region GetPlanningOrderIDEventArgs
using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using VELVETRO;
using GalmeBex;
using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{
    /// <summary>
    /// Signature for handlers that receive a GetPlanningOrderIDEventArgs.
    /// </summary>
    public delegate void GetPlanningOrderIDEventHandler(object sender, GetPlanningOrderIDEventArgs e);
    /// <summary>
    /// Both values are set once in the constructor and exposed read-only, so an instance cannot
    /// change after it is raised.
    /// </summary>
    public class GetPlanningOrderIDEventArgs : EventArgs
    {
        private string _ID;
        private bool _OKClicked;
        public GetPlanningOrderIDEventArgs(string ID, bool OKClicked)
        {
            _ID = ID;
            _OKClicked = OKClicked;
        }

        /// <summary>
        /// Returns the ID exactly as it was passed in, as a string, without parsing it.
        /// </summary>
        public string IDValue
        {
            get { return _ID; }
        }

        public bool OKClicked
        {
            get { return _OKClicked; }
        }
    }
}
#endregion GetPlanningOrderIDEventArgs

#region FormManufacturingPlanningOrderUpdate
namespace JaldaDor
{
    public partial class FormManufacturingPlanningOrderUpdate : Form
    {
        #region Variables

        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        ORIS_Tools MyORIS_Tools = new ORIS_Tools();

        ManufacturingPlanningOrder MyPlanningOrder = new ManufacturingPlanningOrder();
        DebitorCreditor MyDebitorCreditor = new DebitorCreditor();
        Comments MyComments = new Comments();
        JaldaDorTools MyJaldaDorTools = new JaldaDorTools();
        /// <summary>
        /// Scratch table shared by both combo-button handlers; each list fill replaces its contents
        /// through the ref argument.
        /// </summary>
        DataTable ListForBrows = new DataTable();

        /// <summary>
        /// Public so the caller can read the saved order's ID after a dialog result of OK;
        /// buttonOK_Click overwrites it with MyPlanningOrder.ID, which gives the new ID after an
        /// insert.
        /// </summary>
        public int ID;
        /// <summary>
        /// Compared with ActionTypeENUM values cast to int; a value that is neither insert nor
        /// update skips both load branches in Init.
        /// </summary>
        public int UpdateAction;
        ResourceManager LocRM;
        private String OldValue;
        DataBase ActiveDatabase;
        /// <summary>
        /// Created in the Load handler, not in the constructor.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker;

        /// <summary>
        /// Read from settings with the default "dd.MM.yyyy" and used as the date picker's custom
        /// format.
        /// </summary>
        string TransactionDateFormat;

        /// <summary>
        /// Decides which of the two connection fields is set; the other one stays null.
        /// </summary>
        Boolean isDBCompactEdition;
        SqlConnection DBConnection;
        SqlCeConnection DBCeConnection;


        DORVOTRO_Interface MyORIS_Interface;
        #endregion Variables

        #region InitializeFunctions
        /// <summary>
        /// Init runs after InitializeComponent because it writes into the controls. Exceptions from
        /// Init are not rethrown; they are added to the database error list, and the Load handler
        /// shows them.
        /// </summary>
        public FormManufacturingPlanningOrderUpdate(int pUpdateAction, int pID,
            DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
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
            InitializeComponent();
            ShowInTaskbar = false;
            if (this.Owner == null)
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
            catch (Exception e)
            {
                // Logs the full exception text under the form's name. In
                // FormPlanningOrderUpdate_Load, ErrorsCount is then above zero and the message is
                // shown.
                ActiveDatabase.ErrorAdd(-1, "Error!", e.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name,
                    this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Returns false if AddNew or Get fails. In that case it returns before the cursor is reset
        /// and before any control is filled, so the controls keep their designer defaults.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            TransactionDateFormat = MyVELVETRO_Tools.GetSetting
                ("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface, true);
            dateTimePickerDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerDate.CustomFormat = TransactionDateFormat;

            // Only an insert replaces the designer title; an update keeps "Manufacturing planning
            // order update".
            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                this.Text = "New manufacturing planning order";
            }
            // The returned resource manager is kept in LocRM for the message texts and error
            // reports in the handlers below.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName,
                this, MyORIS_Interface, toolTip1, false);
            // An insert prepares a new record; an update loads the record whose key is ID.
            switch (UpdateAction)
            {
                case (int)ActionTypeENUM.ActionType_Insert:
                    if (!MyPlanningOrder.AddNew(ActiveDatabase))
                    {
                        return false;
                    }
                    break;
                case (int)ActionTypeENUM.ActionType_Update:
                    if (!MyPlanningOrder.Get(ID, ActiveDatabase, true))
                    {
                        return false;
                    }
                    break;
            }

            Cursor.Current = Cursors.Default;

            // The document-number box allows the whole int range, so any stored number fits when
            // it is assigned to Value.
            dateTimePickerDate.Value = MyPlanningOrder.Date;
            textBoxDocumentNumber.Value = MyPlanningOrder.DocumentNumber;
            oucOrdererCode.textBox1.Text = MyPlanningOrder.OrdererCode;
            textOrderer.Text = MyPlanningOrder.Orderer;
            oucComboButtonComment.textBox1.Text = MyPlanningOrder.Comment;
            oucOrdererCode.AlarmIsReaqired(true);
            return true;
        }
        #endregion InitializeFunctions

        #region FormEvents
        /// <summary>
        /// Also called from the KeyDown handler with null arguments; it does not use sender or e.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult YNResult;

            // If the number is taken and the user answers Yes, a new number is put in the box and
            // the method returns without saving, so the user can check it and press Save again.
            // With No, the save continues with the duplicate number.
            if (MyPlanningOrder.AlreadyExistsNumericDocumentNumber(MyPlanningOrder.ID, dateTimePickerDate.Value, Convert.ToInt32(textBoxDocumentNumber.Value)))
            {
                YNResult = MessageBox.Show(MyVELVETRO_Tools.TranslateString("This document number already exists in the current year!", LocRM)
                    + "\n" + MyVELVETRO_Tools.TranslateString("Do you want to generate new document number?", LocRM),
                    MyVELVETRO_Tools.TranslateString("Warning", LocRM),
                    MessageBoxButtons.YesNo);
                if (YNResult == DialogResult.Yes)
                {
                    textBoxDocumentNumber.Value = MyPlanningOrder.GetNewNumericDocumentNumber(dateTimePickerDate.Value);
                    return;
                }
            }

            // Stays false for an insert, for an unchanged date and when no BOM rows are found; it
            // is the second argument to Update.
            Boolean IsAnyElementInPlanning = false;
            if (MyPlanningOrder.UpdateAction == ActionTypeENUM.ActionType_Update)
            {
                DataTable MyTable = new DataTable();
                // Reads the date stored in the database rather than the in-memory order, so the
                // picker is compared with the saved value.
                MyORIS_Tools.FillDataTableFromDatabase
                    ("SELECT [Date] FROM [OA_ManufacturingPlanningOrder] WHERE [OA_ManufacturingPlanningOrderID]=" + MyPlanningOrder.ID.ToString(),
                    MyTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                     ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                if (MyTable.Rows.Count != 0 && !DBNull.Value.Equals(MyTable.Rows[0]))
                {
                    DateTime oldDate = MyORIS_Tools.GetDateTimeValue((DateTime)MyTable.Rows[0][0], true);
                    if (dateTimePickerDate.Value != oldDate)
                    {
                        //checking if there any manufacturing planning element exists
                        String MyRetValueStr = MyORIS_Tools.GetValue("SELECT " +
                            " COUNT(*) FROM [OA_ManufacturingPlanning] " +
                            " RIGHT JOIN [OA_ManufacturingPlanningBOM] " +
                            " ON [OA_ManufacturingPlanning].[OA_ManufacturingPlanningID]=" +
                            "[OA_ManufacturingPlanningBOM].[OA_ManufacturingPlanningID]" +
                            " WHERE [OA_ManufacturingPlanning].[OA_ManufacturingPlanningOrderID]=" + MyPlanningOrder.ID.ToString(),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                        // The WHERE condition is on the planning table, so only BOM rows whose
                        // planning row belongs to this order are counted. A count above zero means
                        // the date change affects existing planning.
                        if (MyORIS_Tools.GetIntValue(MyRetValueStr) != 0)
                        {
                            // With a single-currency license the flag is set without asking. Otherwise the
                            // user's answer to the date-change message decides it. The flag is
                            // passed to Update as its second argument.
                            if (ActiveDatabase.LicenseType == LicenseTypeENUM.LicenseTypeENUM_SingleCurrency)
                            {
                                IsAnyElementInPlanning = true; 

                            }
                            else
                            {
                                IsAnyElementInPlanning = MyJaldaDorTools.MessageManufacturingPlanningOrderDateChanging
                                    (true, MyORIS_Interface, ActiveDatabase, LocRM);
                            }
                        }
                    }
                }
            }
            // The orderer is not copied here because the orderer handler already writes it to
            // MyPlanningOrder as the user picks or types it.
            MyPlanningOrder.Date = dateTimePickerDate.Value;
            MyPlanningOrder.DocumentNumber = Convert.ToInt32(textBoxDocumentNumber.Value);
            MyPlanningOrder.Comment =
                oucComboButtonComment.textBox1.Text;

            // An insert is always written. An update is written only when the tracker reports a
            // change; an unchanged update still closes with DialogResult.OK.
            if (MyPlanningOrder.UpdateAction != ActionTypeENUM.ActionType_Update ||
                (MyPlanningOrder.UpdateAction == ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
            {
                // On failure the error is shown and the form stays open with the user's edits.
                if (!MyPlanningOrder.Update(false, IsAnyElementInPlanning))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            ID = MyPlanningOrder.ID;
            // Cleared before Close so that FormClosing does not ask for confirmation after a
            // successful save.
            _dirtyTracker.IsDirty = false;

            this.DialogResult = DialogResult.OK;
            this.Close();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Closing goes through FormClosing, which asks for confirmation while there are unsaved
        /// edits.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Restores the saved window options, then reports any errors logged while the constructor
        /// ran, and only then creates the dirty tracker.
        /// </summary>
        private void FormPlanningOrderUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface); //Setting form properties

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                    System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            _dirtyTracker = new ClassFormDirtyTracker(this);
        }
        #endregion FormEvents

        /// <summary>
        /// If there are edits and the user does not confirm, the close is cancelled and the window
        /// options are not saved. Otherwise the options are saved and the dirty flag is cleared.
        /// </summary>
        private void FormPlanningOrderUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ((_dirtyTracker.IsDirty) &&
                (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false)))
            {
                e.Cancel = true;
                return;
            }
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// KeyPreview is on, so the form gets keys before its controls. Escape closes the form and
        /// Enter runs the same save as the Save button, each only when DetectFocusOnFormControll
        /// approves.
        /// </summary>
        private void FormPlanningOrderUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                this.Close();
            }

            if (e.KeyCode == Keys.Enter && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }
        }

        /// <summary>
        /// Handles three cases: a request to refill the suggestion list, a click on the button that
        /// opens the picker, and a key pressed in the code box.
        /// </summary>
        private void oucOrderer_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded == true)
            {
                e.ComboList.Clear();
                // The typed text is upper-cased and escaped for LIKE, then matched as a code
                // prefix or anywhere in the name. For example, "ab" matches code "AB12" or name
                // "Slab Co". At most ComboButtonListItemsCount rows are returned, sorted by Code.
                if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows,
                    ActiveDatabase.ComboButtonListItemsCount, " UPPER([ViewOA_DebitorCreditors].[Code]) LIKE N'" +
                    MyORIS_Tools.CorrectForTSQLLike(oucOrdererCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR " +
                    "UPPER([ViewOA_DebitorCreditors].[Name]) LIKE N'%" +
                    MyORIS_Tools.CorrectForTSQLLike(oucOrdererCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Code]", false))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                        System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                {
                    // Each list row holds the display text "Code - Name", the code and the
                    // debitor/creditor ID.
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), 
                                ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString() });
                }
            } 
            else if (e.ButtonClicked == true)
            {
                // Opens the picker with the order's current debitor/creditor ID.
                FormDebitorCreditors MyFormDebitorCreditors =
                    new FormDebitorCreditors(OAFormShowModeENUM.ShowDialog, ActiveDatabase,
                        MyORIS_Interface, MyPlanningOrder.OA_DebitorCreditorID.ToString(), "", "", true);
                if (MyFormDebitorCreditors.ShowDialog() == DialogResult.OK)
                {
                    // Only the first selected ID is checked with GetByID; the order's ID is then
                    // taken from the picker's SelectedID.
                    string[] strArr = MyFormDebitorCreditors.SelectedIDs.Split(',');
                    if ((strArr.Length >= 0) && (MyDebitorCreditor.GetByID
                        (Int32.Parse(strArr[0]), ActiveDatabase, true)))
                    {
                        MyPlanningOrder.OA_DebitorCreditorID = MyFormDebitorCreditors.SelectedID;
                        oucOrdererCode.textBox1.Text = MyPlanningOrder.OrdererCode;
                        textOrderer.Text = MyPlanningOrder.Orderer;
                    }
                }
            }
            else
            {
                // Enter or Tab assigns the typed code to the order's OrdererCode and shows the
                // resulting Orderer. Escape puts the order's stored code back into the box,
                // discarding what was typed.
                if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
                {
                    MyPlanningOrder.OrdererCode = oucOrdererCode.textBox1.Text;
                    textOrderer.Text = MyPlanningOrder.Orderer;
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    oucOrdererCode.textBox1.Text = MyPlanningOrder.OrdererCode;
                }
            }
        }

        /// <summary>
        /// Works like the orderer handler, but matches the text anywhere in the comment and stores
        /// the comment text in both list columns.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded == true)//Filling combo "ComboList" after "Data" changed
            {
                e.ComboList.Clear();
                if (!MyComments.ListFillData(ActiveDatabase ,ref ListForBrows,
                    ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" +
                    MyORIS_Tools.CorrectForTSQLLike( oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                        System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i <= ListForBrows.Rows.Count - 1; i++)
                {
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Comment"].ToString(),  
                                ListForBrows.Rows[i]["Comment"].ToString()}); 
                }
            }
            else if (e.ButtonClicked == true)
            {
                FormComments MyFormComments = new FormComments
                    (OAFormShowModeENUM.ShowDialog, ActiveDatabase,
                    MyORIS_Interface, "", "", "", true);
                if (MyFormComments.ShowDialog() == DialogResult.OK)
                {
                    string[] MySelectedNames = MyFormComments.SelectedIDs.Split(',');
                    // Looks up the text of each selected comment ID and appends it, with a single
                    // space before it unless the box is empty. For example, picking two comments
                    // "A" and "B" into an empty box gives "A B".
                    for (int i = 0; i < MySelectedNames.Length; i++)
                    {
                        if (oucComboButtonComment.textBox1.Text == "")
                        {
                            oucComboButtonComment.textBox1.Text = MyORIS_Tools.GetValue
                                ("Comment", "OA_Comments", "OA_CommentsID=" + MySelectedNames[i],
                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            oucComboButtonComment.textBox1.Text =
                                oucComboButtonComment.textBox1.Text + " "
                                + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" +
                                MySelectedNames[i], ActiveDatabase.DBCeConnection,
                                ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                    // Moves the caret to the end of the combined text.
                    oucComboButtonComment.textBox1.SelectionStart =
                        oucComboButtonComment.textBox1.Text.Length;
                }
            }
        }

        /// <summary>
        /// Releases the helper objects once the form has closed; a forced garbage collection runs
        /// only when EnableLaunchGCC is "1".
        /// </summary>
        private void FormManufacturingPlanningOrderUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyPlanningOrder.Dispose();
            MyDebitorCreditor.Dispose();
            MyComments = new Comments();
            MyJaldaDorTools.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            GC.Collect();
        }
    }
}
#endregion FormManufacturingPlanningOrderUpdate
