/*
 * Edits one employee record held in MyEmployee, or creates one, and links it to a person and to
 * that person's phone, ID card and bank account rows, plus a department, position title, cost
 * centre, cost unit and calendar. The constructor keeps the database and interface, builds the
 * controls and calls Init, which loads, duplicates or adds the record according to UpdateAction
 * and fills the controls from it. Each combo-button handler serves three cases: filling its
 * drop-down from a filtered query, opening a picker or editor dialog when its button is clicked,
 * and resolving or restoring the value on Return, Tab or Escape. The chosen foreign keys sit in
 * the public int fields until buttonOK_Click copies them and the editable texts into MyEmployee
 * and saves. Load creates the dirty tracker that OK, FormClosing and the bulk person path read, so
 * those paths depend on Load having run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using OA_BusinessObject;
using OA_InterfaceOptions;

namespace JaldaDor
{
    public partial class FormEmployeeUpdate : Form
    {

        /// <summary>
        /// Passes straight through to MyEmployee with no copy on the form. The cost unit handler
        /// writes MyEmployee.OA_CostUnitID directly, and the picker preselection reads this
        /// property, so both always agree with the value that is saved.
        /// </summary>
        public int OA_CostUnitID
        {
            set { MyEmployee.OA_CostUnitID = value; }
            get { return MyEmployee.OA_CostUnitID; }
        }
        /// <summary>
        /// Same pass-through as OA_CostUnitID, used by the calendar handler; unlike the other
        /// foreign keys it is never copied in buttonOK_Click, because it already lives in
        /// MyEmployee.
        /// </summary>
        public int OA_CalendarsID
        {
            set { MyEmployee.OA_CalendarsID = value; }
            get { return MyEmployee.OA_CalendarsID; }
        }

        /// <summary>
        /// Helper and business objects belong to this form instance; every one of those declared
        /// here is disposed in FormEmployeeUpdate_FormClosed, so none of them should be shared with
        /// other forms.
        /// </summary>
        VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        GalmeBex.ORIS_Tools MyORIS_Tools = new GalmeBex.ORIS_Tools();
        OA_BusinessObject.Employee MyEmployee = new OA_BusinessObject.Employee();
        OA_BusinessObject.Comments MyComments = new OA_BusinessObject.Comments();
        OA_BusinessObject.Account MyAccount = new OA_BusinessObject.Account();
        OA_BusinessObject.DebitorCreditor MyDebitorCreditor = new OA_BusinessObject.DebitorCreditor();
        OA_BusinessObject.Person MyPerson = new OA_BusinessObject.Person();
        OA_BusinessObject.EmployeeDepartment MyEmployeeDepartment = new OA_BusinessObject.EmployeeDepartment();
        OA_BusinessObject.CostCentre MyCostCentre = new OA_BusinessObject.CostCentre();
        OA_BusinessObject.CostUnit MyCostUnit = new OA_BusinessObject.CostUnit();
        /// <summary>
        /// Only assigned in Init by TranslateForm; the error paths that pass LocRM.BaseName to
        /// ShowErrorMessage rely on Init having reached that call.
        /// </summary>
        System.Resources.ResourceManager LocRM;
        OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// One DataTable shared by every fill-list handler and passed by ref to ListFillData, so
        /// each query overwrites it; its rows are only meaningful right after the call that filled
        /// them.
        /// </summary>
        DataTable ListForBrows = new DataTable();
        /// <summary>
        /// Created in Load, not in the constructor, after Init has already put the loaded values
        /// into the controls. buttonOK_Click, FormClosing and the bulk person path all read it.
        /// </summary>
        VELVETRO.ClassFormDirtyTracker _dirtyTracker;
        /// <summary>
        /// Decides which one of the two connection fields the constructor fills; the other stays
        /// null. The value lookups below pass both connections from ActiveDatabase rather than
        /// these fields.
        /// </summary>
        private bool isDBCompactEdition = false;
        private System.Data.SqlClient.SqlConnection DBConnection;
        private System.Data.SqlServerCe.SqlCeConnection DBCeConnection;
        OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        /// <summary>
        /// Read from settings in Init, with defaults "dd.MM.yyyy" and "#0.00;-#0.00;#". The nominal
        /// format has positive, negative and zero sections, so 1234.5 shows as "1234.50", -2 as
        /// "-2.00", and 0 as an empty box because the zero section "#" prints no digits for zero.
        /// </summary>
        private string DateFormat;
        private string NominalFormat;

        /// <summary>
        /// On entry the record to load, or with Insert the record to duplicate (0 means a blank new
        /// record); after a successful save it holds the saved employee's ID, and IDs holds the
        /// same value as text or a comma list after bulk creation.
        /// </summary>
        public int ID;
        public string IDs;

        /// <summary>
        /// Holds an GalmeBex.ActionTypeENUM value cast to int.
        /// </summary>
        public int UpdateAction;
        /// <summary>
        /// Foreign keys currently chosen in the UI, where 0 means none. They reach MyEmployee only
        /// in buttonOK_Click. DebitorCreditorID also gates things: while it is 0 saving is refused
        /// and the phone, department, ID card and bank handlers return at once.
        /// </summary>
        public int DebitorCreditorID;
        public int EmployeeDepartmentID;
        public int OA_CostscentreID;
        public int PositionTitleID;
        public int DebitorCreditorPhonesID;
        public int LegalIdentifiersID;
        public int DebitorCreditorBankAccountsID;
        public int BanksID;

        /// <summary>
        /// Order matters: the database, connection and interface must be stored before
        /// InitializeComponent and Init, because Init queries through them. Any exception from Init
        /// is logged on ActiveDatabase with ErrorAdd instead of propagating, and Load later shows
        /// the queued errors; Init's false return is not checked, so the form still opens.
        /// </summary>
        public FormEmployeeUpdate(int pUpdateAction, int pID, OA_BusinessObject.DataBase pActiveDatabase,
            OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface)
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
            // Inside the constructor nothing has assigned Owner yet, so the null test takes its
            // first branch and the form appears in the taskbar.
            ShowInTaskbar = false;
            if (Owner == null) { ShowInTaskbar = true; }
            else { ShowInTaskbar = false; }

            try
            {
                Init();
            }
            catch (System.Exception exc)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", exc.ToString(), "", OA_BusinessObject.ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Returns false when Duplicate, AddNew or Get fails, stopping before the controls are
        /// filled and leaving them at their designer values; otherwise fills every tab and returns
        /// true.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            // The cost unit combo stays usable only if at least one of the two license values
            // equals 1; any other combination disables it.
            if (ActiveDatabase.LicenseManagerialAccounting != 1 && ActiveDatabase.LicenseBudgetAccounting != 1)
            {
                oucComboButtonCostUnitCode.Enabled = false;
            }
            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface, true);
            NominalFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "NominalFormat", "#0.00;-#0.00;#", MyORIS_Interface, true);
            // All three pickers use a custom format so that an empty date can be shown as a blank
            // by setting CustomFormat to a single space; SetDateTimePickerFormat switches between
            // the blank and DateFormat later.
            dateTimePickerValidFrom.Format = DateTimePickerFormat.Custom;
            dateTimePickerValidFrom.CustomFormat = DateFormat;
            dateTimePickerCloseDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerCloseDate.CustomFormat = DateFormat;
            dateTimePickerFiredDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerFiredDate.CustomFormat = DateFormat;
            // Position title and bank account text cannot be typed; they change only through their
            // button dialogs or as a side effect of picking a department, bank code or person.
            oucComboButtonPositionTitle.textBox1.ReadOnly = true;
            oucComboButtonBankAccount.textBox1.ReadOnly = true;
            textBoxNominalWage.ReadOnly = true;

            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
            {
                Text = "New employee";
            }

            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);

            // Insert with a positive ID copies that employee into a new record through Duplicate;
            // Insert with any other ID starts a blank one through AddNew; Update loads the record
            // by ID. Any other UpdateAction value loads nothing and falls through to filling
            // controls from the untouched MyEmployee.
            switch (UpdateAction)
            {
                case ((int)GalmeBex.ActionTypeENUM.ActionType_Insert):
                    if (ID > 0)
                    {
                        if (!MyEmployee.Duplicate(ActiveDatabase, ID))
                        {
                            return false;
                        }
                    }
                    else if (!MyEmployee.AddNew(ActiveDatabase))
                    {
                        return false;
                    }
                    break;
                case ((int)GalmeBex.ActionTypeENUM.ActionType_Update):
                    if (!MyEmployee.Get(ID, ActiveDatabase, true))
                    {
                        return false;
                    }
                    break;
            }

            // Only a fresh insert with ID 0 takes this branch: the pickers get today's date but
            // stay unchecked and blank, all foreign-key fields reset to 0, and only cost centre,
            // cost unit and calendar are shown from whatever AddNew left in MyEmployee. A
            // duplicate (ID above 0) goes to the else branch and shows every copied field.
            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert && ID == 0)
            {
                // Value is set before unchecking so that if the user later ticks the box the
                // picker starts from the current date rather than from its previous value.
                dateTimePickerValidFrom.Value = DateTime.Now;
                dateTimePickerValidFrom.Checked = false;
                dateTimePickerValidFrom.CustomFormat = " ";
                dateTimePickerCloseDate.Value = DateTime.Now;
                dateTimePickerCloseDate.Checked = false;
                dateTimePickerCloseDate.CustomFormat = " ";
                dateTimePickerFiredDate.Value = DateTime.Now;
                dateTimePickerFiredDate.Checked = false;
                dateTimePickerFiredDate.CustomFormat = " ";
                DebitorCreditorID = 0;
                EmployeeDepartmentID = 0;
                PositionTitleID = 0;
                DebitorCreditorPhonesID = 0;
                LegalIdentifiersID = 0;
                DebitorCreditorBankAccountsID = 0;
                BanksID = 0;
                OA_CostscentreID = MyEmployee.OA_CostCentreID;
                oucComboButtonCostCentre.textBox1.Text = MyEmployee.CostCentre;
                oucComboButtonCostUnitCode.textBox1.Text = MyEmployee.CostUnitCode;
                textBoxCostUnit.Text = MyEmployee.CostUnit;
                oucComboButtonCalendar.textBox1.Text = MyEmployee.Calendar;
            }
            else
            {
                // Each nullable date follows the same rule: a NULL flag means unchecked with a
                // blank display, otherwise the stored value, checked, in DateFormat.
                if (MyEmployee.IsValidFromNULL)
                {
                    dateTimePickerValidFrom.Checked = false;
                    dateTimePickerValidFrom.CustomFormat = " ";
                }
                else
                {
                    dateTimePickerValidFrom.Value = MyEmployee.ValidFrom;
                    dateTimePickerValidFrom.Checked = true;
                    dateTimePickerValidFrom.CustomFormat = DateFormat;
                }
                if (MyEmployee.IsCloseDateNULL)
                {
                    dateTimePickerCloseDate.Checked = false;
                    dateTimePickerCloseDate.CustomFormat = " ";
                }
                else
                {
                    dateTimePickerCloseDate.Value = MyEmployee.CloseDate;
                    dateTimePickerCloseDate.Checked = true;
                    dateTimePickerCloseDate.CustomFormat = DateFormat;
                }
                if (MyEmployee.IsFiredDateNULL)
                {
                    dateTimePickerFiredDate.Checked = false;
                    dateTimePickerFiredDate.CustomFormat = " ";
                }
                else
                {
                    dateTimePickerFiredDate.Value = MyEmployee.FiredDate;
                    dateTimePickerFiredDate.Checked = true;
                    dateTimePickerFiredDate.CustomFormat = DateFormat;
                }
                oucComboButtonCommnet.textBox1.Text = MyEmployee.Comment;
                checkBoxFreelancer.Checked = MyEmployee.Freelancer;
                oucComboButtonPersonCode.textBox1.Text = MyEmployee.IdentityNumber;
                textBoxLegalName.Text = MyEmployee.LegalName;
                // BirthDay and IDCardDate arrive as strings, so they are reparsed and re-rendered
                // in DateFormat by SplitDateString.
                textBoxBirthDay.Text = SplitDateString(MyEmployee.BirthDay, DateFormat);
                textBoxClockNumber.Text = MyEmployee.ClockNumber;
                textBoxAddress.Text = MyEmployee.Address;
                textBoxCity.Text = MyEmployee.City;
                textBoxCountry.Text = MyEmployee.Country;
                oucComboButtonPhone.textBox1.Text = MyEmployee.Phone;
                oucComboButtonDepartment.textBox1.Text = MyEmployee.Department;
                oucComboButtonPositionTitle.textBox1.Text = MyEmployee.PositionTitle;
                textBoxNominalWage.Text = MyEmployee.NominalWage.ToString(NominalFormat);
                oucComboButtonIDCardNumber.textBox1.Text = MyEmployee.IDCardNumber;
                textBoxIDCardDate.Text = SplitDateString(MyEmployee.IDCardDate, DateFormat);
                textBoxIDCardIssuedBy.Text = MyEmployee.IDCardIssuedBy;
                oucComboButtonBankCode.textBox1.Text = MyEmployee.BankCode;
                textBoxBankName.Text = MyEmployee.BankName;
                oucComboButtonBankAccount.textBox1.Text = MyEmployee.BankAccount;

                // The handlers and buttonOK_Click work from these fields rather than from
                // MyEmployee, so loading must copy every key here or a later save would write
                // zeros back.
                DebitorCreditorID = MyEmployee.OA_DebitorCreditorID;
                EmployeeDepartmentID = MyEmployee.OA_EmployeeDepartmentID;
                PositionTitleID = MyEmployee.OA_EmployeePositionTitleID;
                DebitorCreditorPhonesID = MyEmployee.OA_DebitorCreditorPhonesID;
                LegalIdentifiersID = MyEmployee.OA_LegalIdentifiersID;
                DebitorCreditorBankAccountsID = MyEmployee.OA_DebitorCreditorBankAccountsID;
                BanksID = MyEmployee.OA_BanksID;
                OA_CostscentreID = MyEmployee.OA_CostCentreID;
                oucComboButtonCostCentre.textBox1.Text = MyEmployee.CostCentre;
                oucComboButtonCostUnitCode.textBox1.Text = MyEmployee.CostUnitCode;
                textBoxCostUnit.Text = MyEmployee.CostUnit;
                oucComboButtonCalendar.textBox1.Text = MyEmployee.Calendar;
            }

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Saving needs a person. Without one the Employee tab is brought forward and repainted
        /// with Refresh before the person code combo is flagged through AlarmIsReaqired, and the
        /// method returns without writing anything.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (DebitorCreditorID == 0)
            {
                tabControl1.SelectedTab = tabPage1;
                this.Refresh();
                oucComboButtonPersonCode.AlarmIsReaqired(true);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            // A ticked picker stores its value and clears the NULL flag; an unticked one sets the
            // NULL flag and leaves the stored date as it was.
            if (dateTimePickerValidFrom.Checked)
            {
                MyEmployee.IsValidFromNULL = false;
                MyEmployee.ValidFrom = dateTimePickerValidFrom.Value;
            }
            else
            {
                MyEmployee.IsValidFromNULL = true;
            }
            if (dateTimePickerCloseDate.Checked)
            {
                MyEmployee.IsCloseDateNULL = false;
                MyEmployee.CloseDate = dateTimePickerCloseDate.Value;
            }
            else
            {
                MyEmployee.IsCloseDateNULL = true;
            }
            if (dateTimePickerFiredDate.Checked)
            {
                MyEmployee.IsFiredDateNULL = false;
                MyEmployee.FiredDate = dateTimePickerFiredDate.Value;
            }
            else
            {
                MyEmployee.IsFiredDateNULL = true;
            }
            // Only the texts the user can edit are copied back; legal name, birthday, clock number
            // and address fields are read-only displays derived from the chosen person and are not
            // written to MyEmployee.
            MyEmployee.Comment = oucComboButtonCommnet.textBox1.Text;
            checkBoxFreelancer.Checked = MyEmployee.Freelancer;
            MyEmployee.IdentityNumber = oucComboButtonPersonCode.textBox1.Text;
            MyEmployee.Phone = oucComboButtonPhone.textBox1.Text;
            MyEmployee.Department = oucComboButtonDepartment.textBox1.Text;
            MyEmployee.PositionTitle = oucComboButtonPositionTitle.textBox1.Text;
            MyEmployee.IDCardNumber = oucComboButtonIDCardNumber.textBox1.Text;
            MyEmployee.BankCode = oucComboButtonBankCode.textBox1.Text;
            MyEmployee.BankAccount = oucComboButtonBankAccount.textBox1.Text;

            // Copies the keys chosen in the UI; cost unit and calendar are absent because their
            // handlers write MyEmployee directly through the pass-through properties.
            MyEmployee.OA_DebitorCreditorID = DebitorCreditorID;
            MyEmployee.OA_EmployeeDepartmentID = EmployeeDepartmentID;
            MyEmployee.OA_EmployeePositionTitleID = PositionTitleID;
            MyEmployee.OA_DebitorCreditorPhonesID = DebitorCreditorPhonesID;
            MyEmployee.OA_LegalIdentifiersID = LegalIdentifiersID;
            MyEmployee.OA_DebitorCreditorBankAccountsID = DebitorCreditorBankAccountsID;
            MyEmployee.OA_BanksID = BanksID;
            MyEmployee.OA_CostCentreID = OA_CostscentreID;

            // Any action other than Update always saves, with the flag true only for Insert. An
            // Update saves only when the tracker reports a change; an unchanged record skips the
            // database but still closes with OK. On a failed save the error is shown, the cursor
            // restored, and the form stays open.
            if ((MyEmployee.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Update) ||
                (MyEmployee.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
            {
                if (!MyEmployee.Update(MyEmployee.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Insert))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);

                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            // The dirty flag is cleared before Close so that FormClosing does not ask the user to
            // confirm discarding changes that were just saved.
            ID = MyEmployee.ID;
            IDs = MyEmployee.ID.ToString();
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;
            Close();

            Cursor.Current = Cursors.Default;
        }//private void buttonOK_Click(...)

        /// <summary>
        /// Goes through FormClosing, which asks for confirmation when the tracker says something
        /// changed.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs after the constructor, so errors that Init queued on ActiveDatabase surface here.
        /// The dirty tracker is built last, once the controls already hold the loaded values and
        /// the saved form options are applied.
        /// </summary>
        private void FormEmployeeUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                    System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }

            oucComboButtonPersonCode.Select();
            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this, "");
        }

        /// <summary>
        /// When there are unsaved changes and the user declines the confirmation, setting Cancel
        /// keeps the form open and skips saving the form options; otherwise the options are stored
        /// and the flag cleared.
        /// </summary>
        private void FormEmployeeUpdate_FormClosing(object sender, FormClosingEventArgs e)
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
        /// Releases the business objects and helpers created with the form; a forced garbage
        /// collection happens only when the database setting EnableLaunchGCC is exactly "1".
        /// </summary>
        private void FormEmployeeUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            MyEmployee.Dispose();
            MyComments.Dispose();
            MyAccount.Dispose();
            MyDebitorCreditor.Dispose();
            MyPerson.Dispose();
            MyEmployeeDepartment.Dispose();
            MyCostCentre.Dispose();
            MyCostUnit.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                System.GC.Collect();
            }
        }

        /// <summary>
        /// KeyPreview is set on the form, so it sees keys before the focused control. Escape closes
        /// and Enter saves, each only when DetectFocusOnFormControll returns true; buttonOK_Click
        /// ignores its arguments, so passing nulls is harmless.
        /// </summary>
        private void FormEmployeeUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                Close();
            if (e.KeyCode == Keys.Enter && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);
        }

        /// <summary>
        /// Clamps the length to what remains of the string. For "abcdef" with start 4 and length 5,
        /// 4+5 exceeds 6 so length becomes 2 and the result is "ef". A start past the end gives a
        /// non-positive length and "", and a negative start or null src throws inside the try and
        /// also yields "".
        /// </summary>
        private string SafeSubstring(string src, int Startindex, int Length)
        {
            string ret = "";
            try
            {
                if (Startindex + Length > src.Length) { Length = src.Length - Startindex; }
                if (Length > 0) { ret = src.Substring(Startindex, Length); }
            }
            catch { }
            return ret;
        }

        /// <summary>
        /// Serves the comment combo: its list comes from stored comments, its button appends chosen
        /// comments, and its keys do nothing.
        /// </summary>
        private void oucComboButtonCommnet_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // The filter is a contains match on the upper-cased comment: typed text is
                // upper-cased, single quotes are doubled, and it is wrapped in N'%...%'. Typing
                // o'k gives UPPER([Comment]) LIKE N'%O''K%'. Each list row uses the comment text
                // as both shown text and value.
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Comment]) LIKE N'%" + oucComboButtonCommnet.textBox1.Text.ToUpper().Replace("'", "''") + "%'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                        System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                }
                return;
            }
            if (e.ButtonClicked)
            {
                FormComments TableManagerForm = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                    ActiveDatabase, MyORIS_Interface, "", "", "", true);
                if (TableManagerForm.ShowDialog() == DialogResult.OK)
                {
                    // SelectedIDs is a comma list, and each ID's comment text is fetched and
                    // appended with a space, or placed as is when the box is empty. With "3,7" and
                    // the box holding "A", the result is "A", a space, comment 3, a space, comment
                    // 7.
                    string[] IDsArray = TableManagerForm.SelectedIDs.Split(',');
                    for (int i = 0; i < IDsArray.Length; i++)
                    {
                        if (oucComboButtonCommnet.textBox1.Text == "")
                        {
                            oucComboButtonCommnet.textBox1.Text =
                                MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + IDsArray[i],
                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            oucComboButtonCommnet.textBox1.Text += " " +
                                MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + IDsArray[i],
                                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                    // Puts the caret after the appended text so further typing continues at the
                    // end.
                    oucComboButtonCommnet.textBox1.SelectionStart = oucComboButtonCommnet.textBox1.Text.Length;
                }
            }
            else
            {
                switch (e.PressedKey)
                {
                    case Keys.Return:
                        break;
                    case Keys.Tab:
                        break;
                    case Keys.Escape:
                        break;
                }
            }
        }

        /// <summary>
        /// The sender must be a DateTimePicker. Checked shows the date in DateFormat; unchecked
        /// sets the format to a single space, which contains no date fields, so the box looks
        /// empty. The three date pickers share this through their ValueChanged handlers.
        /// </summary>
        private void SetDateTimePickerFormat(object sender)
        {
            if (((DateTimePicker)sender).Checked)
            {
                ((DateTimePicker)sender).CustomFormat = DateFormat;
            }
            else
            {
                ((DateTimePicker)sender).CustomFormat = " ";
            }

        }//private void SetDateTimePickerFormat(...)

        private void dateTimePickerValidFrom_ValueChanged(object sender, EventArgs e)
        {
            SetDateTimePickerFormat(sender);
        }

        /// <summary>
        /// Chooses the person the employee record belongs to and copies that person's details and
        /// first related rows into the other tabs; the button can also create several employees at
        /// once.
        /// </summary>
        private void oucComboButtonPersonCode_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // Identity number is a prefix match (no leading %) while name is a contains match,
                // so typing 12 finds identity numbers starting with 12 or names containing 12.
                // List rows carry shown text "code - name", the code as value, and the person ID
                // as the third column.
                if (!MyPerson.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Identity number]) LIKE N'" + oucComboButtonPersonCode.textBox1.Text.ToUpper().Replace("'", "''") + "%' " +
                    "OR UPPER([Name]) LIKE N'%" + oucComboButtonPersonCode.textBox1.Text.ToUpper().Replace("'", "''") + "%'", "[Identity number]", false, 0, false))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                        System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Identity number"].ToString() + " - " +
                        ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Identity number"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString() });
                }
                return;
            }

            if (e.ButtonClicked)
            {
                // The picker preselects the person stored on MyEmployee, not the DebitorCreditorID
                // chosen so far in this session.
                string DebitorCreditorIDs = MyEmployee.OA_DebitorCreditorID.ToString();

                FormPerson TableManagerForm = new FormPerson(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                    ActiveDatabase, MyORIS_Interface, DebitorCreditorIDs, "", "", true);

                if (TableManagerForm.ShowDialog() == DialogResult.OK)
                {
                    string[] IDsArray = TableManagerForm.SelectedIDs.Split(',');

                    if (IDsArray.Length >= 0)
                    {
                        // A single selection, or any selection while MyEmployee is in Update mode,
                        // fills the form from the first selected ID only; several selections on a
                        // new record go to the bulk branch below.
                        if ((IDsArray.Length == 1) || MyEmployee.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update)
                        {
                            MyPerson.Get(MyORIS_Tools.GetIntValue(IDsArray[0]), ActiveDatabase, true);
                            DebitorCreditorID = MyPerson.ID;
                            oucComboButtonPersonCode.textBox1.Text = MyPerson.Code;
                            oucComboButtonPersonCode.Tag = DebitorCreditorID.ToString();
                            textBoxLegalName.Text = MyPerson.Name;
                            if (!MyPerson.IsBirthDayNull)
                            {
                                textBoxBirthDay.Text = MyPerson.BirthDay.ToString(DateFormat);
                            }
                            else
                            {
                                textBoxBirthDay.Text = "";
                            }
                            textBoxClockNumber.Text = MyPerson.ClockNumber;
                            textBoxAddress.Text = MyPerson.Address;
                            textBoxCity.Text = MyPerson.CityName;
                            textBoxCountry.Text = MyPerson.CountryName;
                            // Only the first row of each related view is taken. When the person
                            // has no bank, ID card or phone rows, those fields keep whatever they
                            // held before.
                            if (MyPerson.PersonBankAccountsView.Rows.Count > 0)
                            {
                                BanksID = MyORIS_Tools.GetIntValue(MyPerson.PersonBankAccountsView.Rows[0]["OA_BanksID"].ToString());
                                oucComboButtonBankCode.textBox1.Text = MyPerson.PersonBankAccountsView.Rows[0]["Bank code"].ToString();
                                textBoxBankName.Text = MyPerson.PersonBankAccountsView.Rows[0]["Bank name"].ToString();
                                DebitorCreditorBankAccountsID = MyORIS_Tools.GetIntValue(MyPerson.PersonBankAccountsView.Rows[0]["OA_DebitorCreditorBankAccountsID"].ToString());
                                oucComboButtonBankAccount.textBox1.Text = MyPerson.PersonBankAccountsView.Rows[0]["Account"].ToString();
                            }
                            if (MyPerson.PersonLegalIdentifiersView.Rows.Count > 0)
                            {
                                LegalIdentifiersID = MyORIS_Tools.GetIntValue(MyPerson.PersonLegalIdentifiersView.Rows[0]["OA_LegalIdentifiersID"].ToString());
                                oucComboButtonIDCardNumber.textBox1.Text = MyPerson.PersonLegalIdentifiersView.Rows[0]["Number"].ToString();
                                textBoxIDCardDate.Text = SplitDateString(MyPerson.PersonLegalIdentifiersView.Rows[0]["Date"].ToString(), DateFormat);
                                textBoxIDCardIssuedBy.Text = MyPerson.PersonLegalIdentifiersView.Rows[0]["Issued by"].ToString();
                            }
                            if (MyPerson.PersonPhonesView.Rows.Count > 0)
                            {
                                DebitorCreditorPhonesID = MyORIS_Tools.GetIntValue(MyPerson.PersonPhonesView.Rows[0]["OA_DebitorCreditorPhonesID"].ToString());
                                oucComboButtonPhone.textBox1.Text = MyPerson.PersonPhonesView.Rows[0]["Phone"].ToString();
                            }
                        }
                        else
                        {
                            // The message text carries the <T> markers used by ShowMessageBox;
                            // only a Yes answer continues to the bulk creation.
                            if (MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!",
                            "<T>Detected several choosed recort in Debitor/Creditor list!</T>\n<T>Several employee records will be created</T>\n" +
                            "\n <T>Are you sure?</T>", "JaldaDor",
                            "Several employee records will be created.",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                            == DialogResult.No)
                            {
                                return;
                            }

                            // Bulk path: controls are disabled and a progress bar runs for the
                            // selection count. For each person the same NewEmployee object is
                            // reset with AddNew, given the person and the first bank, ID card and
                            // phone row IDs, and saved. Successful IDs are joined with commas, so
                            // saves returning 40 and 41 give "40,41"; failed saves are left out
                            // without a message. MyEmployee itself is not saved on this path.
                            IDs = "";
                            Cursor.Current = Cursors.WaitCursor;
                            tabControl1.Enabled = false;
                            buttonOK.Enabled = false;
                            buttonClose.Enabled = false;
                            Employee NewEmployee = new Employee();
                            MyORIS_Interface.ProgressStart(IDsArray.Length, "");

                            for (int i = 0; i < IDsArray.Length; i++)
                            {
                                MyORIS_Interface.Progress(i);
                                MyPerson.Get(MyORIS_Tools.GetIntValue(IDsArray[i]), ActiveDatabase, true);
                                if (i == 0)
                                {
                                    oucComboButtonPersonCode.textBox1.Text = MyPerson.Code;
                                }
                                NewEmployee.AddNew(ActiveDatabase);
                                NewEmployee.OA_DebitorCreditorID = MyPerson.ID;
                                if (MyPerson.PersonBankAccountsView.Rows.Count > 0)
                                {
                                    NewEmployee.OA_DebitorCreditorBankAccountsID = MyORIS_Tools.GetIntValue(MyPerson.PersonBankAccountsView.Rows[0]["OA_DebitorCreditorBankAccountsID"].ToString());
                                }
                                if (MyPerson.PersonLegalIdentifiersView.Rows.Count > 0)
                                {
                                    NewEmployee.OA_LegalIdentifiersID = MyORIS_Tools.GetIntValue(MyPerson.PersonLegalIdentifiersView.Rows[0]["OA_LegalIdentifiersID"].ToString());
                                }
                                if (MyPerson.PersonPhonesView.Rows.Count > 0)
                                {
                                    NewEmployee.OA_DebitorCreditorPhonesID = MyORIS_Tools.GetIntValue(MyPerson.PersonPhonesView.Rows[0]["OA_DebitorCreditorPhonesID"].ToString());
                                }
                                if (NewEmployee.Update(true))
                                {
                                    IDs = IDs + (IDs == "" ? "" : ",") + NewEmployee.ID.ToString();
                                }
                            }
                            // The dirty flag is cleared and the result set to OK before Close, so
                            // the form closes without a confirmation prompt.
                            _dirtyTracker.IsDirty = false;
                            MyORIS_Interface.ProgressFinish();
                            DialogResult = DialogResult.OK;
                            Close();
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                    }
                }
            }
            else
            {
                // On Return or Tab the person is looked up by the ID the control keeps in Tag. On
                // success the same fields are filled as in the button path; on failure any
                // database error is shown and the person fields are put back to MyEmployee's
                // values.
                switch (e.PressedKey)
                {
                    case Keys.Return:
                    case Keys.Tab:
                        if (MyPerson.Get(MyORIS_Tools.GetIntValue(oucComboButtonPersonCode.Tag), ActiveDatabase, true))
                        {
                            DebitorCreditorID = MyPerson.ID;
                            textBoxLegalName.Text = MyPerson.Name;
                            if (!MyPerson.IsBirthDayNull)
                            {
                                textBoxBirthDay.Text = MyPerson.BirthDay.ToString(DateFormat);
                            }
                            else
                            {
                                textBoxBirthDay.Text = "";
                            }
                            textBoxClockNumber.Text = MyPerson.ClockNumber;
                            textBoxAddress.Text = MyPerson.Address;
                            textBoxCity.Text = MyPerson.CityName;
                            textBoxCountry.Text = MyPerson.CountryName;
                            if (MyPerson.PersonBankAccountsView.Rows.Count > 0)
                            {
                                BanksID = MyORIS_Tools.GetIntValue(MyPerson.PersonBankAccountsView.Rows[0]["OA_BanksID"].ToString());
                                oucComboButtonBankCode.textBox1.Text = MyPerson.PersonBankAccountsView.Rows[0]["Bank code"].ToString();
                                textBoxBankName.Text = MyPerson.PersonBankAccountsView.Rows[0]["Bank name"].ToString();
                                DebitorCreditorBankAccountsID = MyORIS_Tools.GetIntValue(MyPerson.PersonBankAccountsView.Rows[0]["OA_DebitorCreditorBankAccountsID"].ToString());
                                oucComboButtonBankAccount.textBox1.Text = MyPerson.PersonBankAccountsView.Rows[0]["Account"].ToString();
                            }
                            if (MyPerson.PersonLegalIdentifiersView.Rows.Count > 0)
                            {
                                LegalIdentifiersID = MyORIS_Tools.GetIntValue(MyPerson.PersonLegalIdentifiersView.Rows[0]["OA_LegalIdentifiersID"].ToString());
                                oucComboButtonIDCardNumber.textBox1.Text = MyPerson.PersonLegalIdentifiersView.Rows[0]["Number"].ToString();
                                textBoxIDCardDate.Text = SplitDateString(MyPerson.PersonLegalIdentifiersView.Rows[0]["Date"].ToString(), DateFormat);
                                textBoxIDCardIssuedBy.Text = MyPerson.PersonLegalIdentifiersView.Rows[0]["Issued by"].ToString();
                            }
                            if (MyPerson.PersonPhonesView.Rows.Count > 0)
                            {
                                DebitorCreditorPhonesID = MyORIS_Tools.GetIntValue(MyPerson.PersonPhonesView.Rows[0]["OA_DebitorCreditorPhonesID"].ToString());
                                oucComboButtonPhone.textBox1.Text = MyPerson.PersonPhonesView.Rows[0]["Phone"].ToString();
                            }
                        }
                        else
                        {
                            if (ActiveDatabase.IsError())
                            {
                                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                    LocRM.BaseName, true);
                            }
                            DebitorCreditorID = MyEmployee.OA_DebitorCreditorID;
                            oucComboButtonPersonCode.textBox1.Text = MyEmployee.IdentityNumber;
                            textBoxLegalName.Text = MyEmployee.LegalName;
                            textBoxBirthDay.Text = MyEmployee.BirthDay;
                            textBoxClockNumber.Text = MyEmployee.ClockNumber;
                            textBoxAddress.Text = MyEmployee.Address;
                            textBoxCity.Text = MyEmployee.City;
                            textBoxCountry.Text = MyEmployee.Country;
                        }
                        break;
                    // Escape discards the typed person and restores the person fields and
                    // DebitorCreditorID from MyEmployee; bank, ID card and phone fields are left
                    // as they are.
                    case Keys.Escape:
                        DebitorCreditorID = MyEmployee.OA_DebitorCreditorID;
                        oucComboButtonPersonCode.textBox1.Text = MyEmployee.IdentityNumber;
                        textBoxLegalName.Text = MyEmployee.LegalName;
                        textBoxBirthDay.Text = MyEmployee.BirthDay;
                        textBoxClockNumber.Text = MyEmployee.ClockNumber;
                        textBoxAddress.Text = MyEmployee.Address;
                        textBoxCity.Text = MyEmployee.City;
                        textBoxCountry.Text = MyEmployee.Country;
                        break;
                }
            }
        }//private void oucComboButtonPersonCode_OUCComboButtonChanged(...)

        /// <summary>
        /// Phones belong to the chosen person, so without one the handler does nothing.
        /// </summary>
        private void oucComboButtonPhone_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (DebitorCreditorID == 0)
            {
                return;
            }
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // The person is reloaded on each list request so the phones view reflects the
                // current DebitorCreditorID before it is filtered.
                MyPerson.Get(DebitorCreditorID, ActiveDatabase, true);

                // DataTable Select uses its own filter syntax, so the typed text passes through
                // EscapeRowFilterLike before being wrapped in a contains pattern. The third list
                // column is the phone row ID.
                DataRow[] Rows = MyPerson.PersonPhonesView.Select("[Phone] LIKE '%" + EscapeRowFilterLike(oucComboButtonPhone.textBox1.Text) + "%'");
                if (Rows.Length > 0)
                {
                    for (int i = 0; i < Rows.Length; i++)
                    {
                        e.ComboList.Rows.Add(new object[] { Rows[i]["Phone"].ToString(), Rows[i]["Phone"].ToString(), Rows[i]["OA_DebitorCreditorPhonesID"].ToString() });
                    }
                }
                return;
            }
            if (e.ButtonClicked)
            {
                // Opens the person editor for the chosen person, passing 2 and the currently
                // selected bank account, phone and ID card IDs. After OK, the phone is taken only
                // if the editor returns an ID above 0, while address, city and country are
                // refreshed from the editor in any case, with city and country names looked up by
                // ID.
                FormPersonUpdate TableManagerForm = new FormPersonUpdate(
                    (int)GalmeBex.ActionTypeENUM.ActionType_Update, DebitorCreditorID,
                    ActiveDatabase, MyORIS_Interface, 2,
                    DebitorCreditorBankAccountsID, DebitorCreditorPhonesID, LegalIdentifiersID, -1, null, -1);
                if (TableManagerForm.ShowDialog() == DialogResult.OK)
                {
                    if (TableManagerForm.OA_DebitorCreditorPhonesID > 0)
                    {
                        DebitorCreditorPhonesID = TableManagerForm.OA_DebitorCreditorPhonesID;
                        oucComboButtonPhone.textBox1.Text = TableManagerForm.PersonPhone;
                    }
                    textBoxCity.Text = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + TableManagerForm.CityID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    textBoxCountry.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + TableManagerForm.CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    textBoxAddress.Text = TableManagerForm.DebitorCreditorAddress;
                }
            }
            else
            {
                switch (e.PressedKey)
                {
                    // A non-empty Tag gives the phone row ID; otherwise the selection is cleared
                    // to 0.
                    case Keys.Return:
                    case Keys.Tab:
                        if (oucComboButtonPhone.Tag != "")
                        {
                            DebitorCreditorPhonesID = MyORIS_Tools.GetIntValue(oucComboButtonPhone.Tag);
                        }
                        else
                        {
                            DebitorCreditorPhonesID = 0;
                        }
                        break;
                    // Escape reloads the phone text for the ID still stored, undoing the typed
                    // text.
                    case Keys.Escape:
                        oucComboButtonPhone.textBox1.Text = MyORIS_Tools.GetValue("Phone", "OA_DebitorCreditorPhones", "OA_DebitorCreditorPhonesID=" + DebitorCreditorPhonesID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        break;
                }
            }
        }//private void oucComboButtonPhone_OUCComboButtonChanged(...)

        /// <summary>
        /// Picking a department also picks its first position title and shows that title's nominal
        /// wage; a person must be chosen first.
        /// </summary>
        private void oucComboButtonDepartment_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (DebitorCreditorID == 0)
            {
                return;
            }
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // Department names are matched by prefix only; the third list column is the
                // department ID.
                if (!MyEmployeeDepartment.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Name]) LIKE N'" + oucComboButtonDepartment.textBox1.Text.ToUpper().Replace("'", "''") + "%'", "[Name]", false, 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                        System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_EmployeeDepartmentID"].ToString() });
                }
                return;
            }
            if (e.ButtonClicked)
            {
                FormEmployeeDepartment TableManagerForm = new FormEmployeeDepartment(
                    OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                    ActiveDatabase, MyORIS_Interface, EmployeeDepartmentID.ToString(), "", "", true);

                // Only the first selected ID is used. When the department has position titles the
                // first one and its wage are taken; otherwise the position title is cleared while
                // the wage box keeps its previous text.
                if (TableManagerForm.ShowDialog() == DialogResult.OK)
                {
                    string[] IDsArray = TableManagerForm.SelectedIDs.Split(',');

                    if (IDsArray.Length >= 0)
                    {
                        EmployeeDepartmentID = MyORIS_Tools.GetIntValue(IDsArray[0]);
                        oucComboButtonDepartment.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_EmployeeDepartment", "OA_EmployeeDepartmentID=" + IDsArray[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        MyEmployeeDepartment.Get(EmployeeDepartmentID, ActiveDatabase, true);
                        if (MyEmployeeDepartment.EmployeePositionTitleView.Rows.Count > 0)
                        {
                            PositionTitleID = MyORIS_Tools.GetIntValue(MyEmployeeDepartment.EmployeePositionTitleView.Rows[0]["OA_EmployeePositionTitleID"].ToString());
                            oucComboButtonPositionTitle.textBox1.Text = MyEmployeeDepartment.EmployeePositionTitleView.Rows[0]["Name"].ToString();
                            textBoxNominalWage.Text = MyEmployeeDepartment.EmployeePositionTitleView.Rows[0]["Nominal wage"].ToString();
                        }
                        else
                        {
                            PositionTitleID = 0;
                            oucComboButtonPositionTitle.textBox1.Text = "";
                        }
                    }
                }
            }
            else
            {
                switch (e.PressedKey)
                {
                    case Keys.Return:
                    case Keys.Tab:
                        // A Tag that resolves to a department is taken as chosen. Otherwise blank
                        // text clears department and position; any other text is looked up as a
                        // department name and the text is replaced by the name found.
                        if (oucComboButtonDepartment.Tag != "" &&
                            MyEmployeeDepartment.Get(MyORIS_Tools.GetIntValue(oucComboButtonDepartment.Tag), ActiveDatabase, true))
                        {
                            EmployeeDepartmentID = MyORIS_Tools.GetIntValue(oucComboButtonDepartment.Tag);
                            if (MyEmployeeDepartment.EmployeePositionTitleView.Rows.Count > 0)
                            {
                                PositionTitleID = MyORIS_Tools.GetIntValue(MyEmployeeDepartment.EmployeePositionTitleView.Rows[0]["OA_EmployeePositionTitleID"].ToString());
                                oucComboButtonPositionTitle.textBox1.Text = MyEmployeeDepartment.EmployeePositionTitleView.Rows[0]["Name"].ToString();
                                // The wage text is parsed by GetDoubleValue with the 8 argument
                                // and re-rendered with NominalFormat, so a zero wage shows as an
                                // empty box.
                                textBoxNominalWage.Text = MyORIS_Tools.GetDoubleValue(MyEmployeeDepartment.EmployeePositionTitleView.Rows[0]["Nominal wage"].ToString(), 8).ToString(NominalFormat);
                            }
                        }
                        else
                        {
                            if (oucComboButtonDepartment.textBox1.Text.Trim() == "")
                            {
                                EmployeeDepartmentID = 0;
                                PositionTitleID = 0;
                                oucComboButtonPositionTitle.textBox1.Text = "";
                            }
                            else
                            {
                                MyEmployeeDepartment.Get(oucComboButtonDepartment.textBox1.Text, ActiveDatabase, true);
                                EmployeeDepartmentID = MyEmployeeDepartment.ID;
                                oucComboButtonDepartment.textBox1.Text = MyEmployeeDepartment.Name;
                                if (MyEmployeeDepartment.EmployeePositionTitleView.Rows.Count > 0)
                                {
                                    PositionTitleID = MyORIS_Tools.GetIntValue(MyEmployeeDepartment.EmployeePositionTitleView.Rows[0]["OA_EmployeePositionTitleID"].ToString());
                                    oucComboButtonPositionTitle.textBox1.Text = MyEmployeeDepartment.EmployeePositionTitleView.Rows[0]["Name"].ToString();
                                    textBoxNominalWage.Text = MyORIS_Tools.GetDoubleValue(MyEmployeeDepartment.EmployeePositionTitleView.Rows[0]["Nominal wage"].ToString(), 8).ToString(NominalFormat);
                                }
                            }
                        }
                        break;
                    // Escape reloads the department stored in EmployeeDepartmentID and shows its
                    // name and first position title again.
                    case Keys.Escape:
                        MyEmployeeDepartment.Get(EmployeeDepartmentID, ActiveDatabase, true);
                        oucComboButtonDepartment.textBox1.Text = MyEmployeeDepartment.Name;
                        if (MyEmployeeDepartment.EmployeePositionTitleView.Rows.Count > 0)
                        {
                            PositionTitleID = MyORIS_Tools.GetIntValue(MyEmployeeDepartment.EmployeePositionTitleView.Rows[0]["OA_EmployeePositionTitleID"].ToString());
                            oucComboButtonPositionTitle.textBox1.Text = MyEmployeeDepartment.EmployeePositionTitleView.Rows[0]["Name"].ToString();
                            textBoxNominalWage.Text = MyORIS_Tools.GetDoubleValue(MyEmployeeDepartment.EmployeePositionTitleView.Rows[0]["Nominal wage"].ToString(), 8).ToString(NominalFormat);
                        }
                        break;
                }
            }
        }//private void oucComboButtonDepartment_OUCComboButtonChanged(...)

        /// <summary>
        /// Position titles exist only under a department, so without one the department combo is
        /// flagged and nothing else happens. Only the button case acts; list requests and keys fall
        /// through after the parent lookup.
        /// </summary>
        private void oucComboButtonPositionTitle_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (EmployeeDepartmentID == 0)
            {
                oucComboButtonDepartment.AlarmIsReaqired(true);
                return;
            }
            // The parent department ID is read before the event type is checked, so every event on
            // this combo costs one query.
            int EmployeeParentDepartmentID = MyORIS_Tools.GetIntValue(
                MyORIS_Tools.GetValue("ParentID", "OA_EmployeeDepartment",
                "OA_EmployeeDepartmentID=" + EmployeeDepartmentID,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));

            if (e.ButtonClicked)
            {
                // Opens the department editor on the current department, with its parent and the
                // current position title, and on OK takes the returned position ID, its looked-up
                // name and its nominal wage formatted with NominalFormat.
                FormEmployeeDepartmentUpdate TableManagerForm = new FormEmployeeDepartmentUpdate(
                    (int)GalmeBex.ActionTypeENUM.ActionType_Update, EmployeeDepartmentID, EmployeeParentDepartmentID,
                    ActiveDatabase, MyORIS_Interface, PositionTitleID, null);
                if (TableManagerForm.ShowDialog() == DialogResult.OK)
                {
                    oucComboButtonPositionTitle.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_EmployeePositionTitle",
                        "OA_EmployeePositionTitleID=" + TableManagerForm.OA_EmployeePositionTitleID,
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    PositionTitleID = TableManagerForm.OA_EmployeePositionTitleID;
                    textBoxNominalWage.Text = TableManagerForm.EmployeePositionNominalWage.ToString(NominalFormat);
                }
            }
        }

        /// <summary>
        /// ID card numbers come from the chosen person's legal identifiers; nothing happens without
        /// a person.
        /// </summary>
        private void oucComboButtonIDCardNumber_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (DebitorCreditorID == 0)
            {
                return;
            }
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                MyPerson.Get(DebitorCreditorID, ActiveDatabase, true);

                // Contains match on Number inside the person's legal identifier view; the third
                // list column is the identifier row ID.
                DataRow[] Rows = MyPerson.PersonLegalIdentifiersView.Select("Number LIKE '%" + EscapeRowFilterLike(oucComboButtonIDCardNumber.textBox1.Text) + "%'");
                if (Rows.Length > 0)
                {
                    for (int i = 0; i < Rows.Length; i++)
                    {
                        e.ComboList.Rows.Add(new object[] { Rows[i]["Number"].ToString(), Rows[i]["Number"].ToString(), Rows[i]["OA_LegalIdentifiersID"].ToString() });
                    }
                }
                return;
            }
            if (e.ButtonClicked)
            {
                // Opens the person editor with 3 and the current row IDs; after OK the identifier
                // ID, number, date and issuer are taken from the editor without checking the ID.
                FormPersonUpdate TableManagerForm = new FormPersonUpdate(
                    (int)GalmeBex.ActionTypeENUM.ActionType_Update, DebitorCreditorID,
                    ActiveDatabase, MyORIS_Interface, 3,
                    DebitorCreditorBankAccountsID, DebitorCreditorPhonesID, LegalIdentifiersID, -1, null, -1);
                if (TableManagerForm.ShowDialog() == DialogResult.OK)
                {
                    LegalIdentifiersID = TableManagerForm.OA_LegalIdentifiersID;
                    oucComboButtonIDCardNumber.textBox1.Text = TableManagerForm.PersonIDCardNumber;
                    textBoxIDCardDate.Text = SplitDateString(TableManagerForm.PersonIDCardDate, DateFormat);
                    textBoxIDCardIssuedBy.Text = TableManagerForm.PersonIDCardIssuedBy;
                }
            }
            else
            {
                switch (e.PressedKey)
                {
                    case Keys.Return:
                    case Keys.Tab:
                        // A chosen list row gives the identifier ID, and its date and issuer are
                        // read from the database; an empty Tag clears all three fields.
                        if (oucComboButtonIDCardNumber.Tag != "")
                        {
                            LegalIdentifiersID = MyORIS_Tools.GetIntValue(oucComboButtonIDCardNumber.Tag);
                            textBoxIDCardDate.Text = SplitDateString(MyORIS_Tools.GetValue("Date", "OA_LegalIdentifiers", "OA_LegalIdentifiersID=" + LegalIdentifiersID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout), DateFormat);
                            textBoxIDCardIssuedBy.Text = MyORIS_Tools.GetValue("IssuedBy", "OA_LegalIdentifiers", "OA_LegalIdentifiersID=" + LegalIdentifiersID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            LegalIdentifiersID = 0;
                            textBoxIDCardDate.Text = "";
                            textBoxIDCardIssuedBy.Text = "";
                        }
                        break;
                    // Escape reloads number, date and issuer for the ID still stored, so a typed
                    // number is discarded.
                    case Keys.Escape:
                        oucComboButtonIDCardNumber.textBox1.Text = MyORIS_Tools.GetValue("Number", "OA_LegalIdentifiers", "OA_LegalIdentifiersID=" + LegalIdentifiersID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        textBoxIDCardDate.Text = SplitDateString(MyORIS_Tools.GetValue("Date", "OA_LegalIdentifiers", "OA_LegalIdentifiersID=" + LegalIdentifiersID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout), DateFormat);
                        textBoxIDCardIssuedBy.Text = MyORIS_Tools.GetValue("IssuedBy", "OA_LegalIdentifiers", "OA_LegalIdentifiersID=" + LegalIdentifiersID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        break;
                }
            }
        }//private void oucComboButtonIDCardNumber_OUCComboButtonChanged(...)

        /// <summary>
        /// Empty input returns "". Any other text is parsed with the current culture and rendered
        /// in InputDateFormat; if parsing fails TmpDate is left at DateTime.MinValue, so that value
        /// is formatted instead of returning "".
        /// </summary>
        private string SplitDateString(string InputStr, string InputDateFormat)
        {
            if (InputStr == "") { return ""; }
            string OutPut = "";
            DateTime TmpDate;
            DateTime.TryParse(InputStr, out TmpDate);
            OutPut = TmpDate.ToString(InputDateFormat);
            return OutPut;
        }//private string SplitDateString(string , string)

        /// <summary>
        /// Makes typed text literal inside a DataTable LIKE pattern.
        /// </summary>
        private string EscapeRowFilterLike(string value)
        {
            // Each wildcard or bracket character is wrapped in brackets so it matches literally,
            // and single quotes are doubled for the quoted filter literal. "50%" becomes "50[%]",
            // "O'N" becomes "O''N", and "[a]" becomes "[[]a[]]".
            string result = "";
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']') { result += "[" + c + "]"; }
                else if (c == '\'') { result += "''"; }
                else { result += c; }
            }
            return result;
        }

        /// <summary>
        /// Bank codes come from the chosen person's bank account rows; picking one also fills bank
        /// name and account.
        /// </summary>
        private void oucComboButtonBankCode_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (DebitorCreditorID == 0)
            {
                return;
            }
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                MyPerson.Get(DebitorCreditorID, ActiveDatabase, true);

                // Contains match on the bank code; the third list column is OA_BanksID, not the
                // account row ID.
                DataRow[] Rows = MyPerson.PersonBankAccountsView.Select("[Bank code] LIKE '%" + EscapeRowFilterLike(oucComboButtonBankCode.textBox1.Text) + "%'");
                if (Rows.Length > 0)
                {
                    for (int i = 0; i < Rows.Length; i++)
                    {
                        e.ComboList.Rows.Add(new object[] { Rows[i]["Bank code"].ToString(), Rows[i]["Bank code"].ToString(), Rows[i]["OA_BanksID"].ToString() });
                    }
                }
                return;
            }
            if (e.ButtonClicked)
            {
                // Opens the person editor with 0 and the current row IDs, then takes bank ID,
                // code, name, account row ID and account text from it.
                FormPersonUpdate TableManagerForm = new FormPersonUpdate(
                    (int)GalmeBex.ActionTypeENUM.ActionType_Update, DebitorCreditorID,
                    ActiveDatabase, MyORIS_Interface, 0,
                    DebitorCreditorBankAccountsID, DebitorCreditorPhonesID, LegalIdentifiersID, -1, null, -1);
                if (TableManagerForm.ShowDialog() == DialogResult.OK)
                {
                    BanksID = TableManagerForm.OA_BanksID;
                    oucComboButtonBankCode.textBox1.Text = TableManagerForm.DebitorCreditorBankCode;
                    textBoxBankName.Text = TableManagerForm.DebitorCreditorBankName;
                    DebitorCreditorBankAccountsID = TableManagerForm.OA_DebitorCreditorBankAccountsID;
                    oucComboButtonBankAccount.textBox1.Text = TableManagerForm.DebitorCreditorBankAccount;
                }
            }
            else
            {
                switch (e.PressedKey)
                {
                    case Keys.Return:
                    case Keys.Tab:
                        // Tag gives the bank ID, and the first of the person's account rows at
                        // that bank supplies name and account. The view is the one MyPerson last
                        // loaded, which the list fill reloads for the current person. With no
                        // matching row those fields keep their old values; an empty Tag clears
                        // them.
                        if (oucComboButtonBankCode.Tag != "")
                        {
                            BanksID = MyORIS_Tools.GetIntValue(oucComboButtonBankCode.Tag);

                            DataRow[] Rows = MyPerson.PersonBankAccountsView.Select(
                                "OA_BanksID='" + BanksID + "'");

                            if (Rows.Length > 0)
                            {
                                textBoxBankName.Text = Rows[0]["Bank name"].ToString();
                                DebitorCreditorBankAccountsID = MyORIS_Tools.GetIntValue(Rows[0]["OA_DebitorCreditorBankAccountsID"].ToString());
                                oucComboButtonBankAccount.textBox1.Text = Rows[0]["Account"].ToString();
                            }
                        }
                        else
                        {
                            textBoxBankName.Text = "";
                            DebitorCreditorBankAccountsID = 0;
                            oucComboButtonBankAccount.textBox1.Text = "";
                        }
                        break;
                    // Escape restores only code and name from MyEmployee; BanksID and the account
                    // fields are not changed.
                    case Keys.Escape:
                        oucComboButtonBankCode.textBox1.Text = MyEmployee.BankCode;
                        textBoxBankName.Text = MyEmployee.BankName;
                        break;
                }
            }
        }//private void oucComboButtonBankCode_OUCComboButtonChanged(...)

        /// <summary>
        /// The account box is read-only, so only the button acts: it opens the person editor with 0
        /// and -1 for every preselection and takes bank and account from the result.
        /// </summary>
        private void oucComboButtonBankAccount_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (DebitorCreditorID == 0)
            {
                return;
            }
            if (e.ButtonClicked)
            {
                FormPersonUpdate TableManagerForm = new FormPersonUpdate(
                    (int)GalmeBex.ActionTypeENUM.ActionType_Update, DebitorCreditorID,
                    ActiveDatabase, MyORIS_Interface, 0,
                    -1, -1, -1, -1, null, -1);
                if (TableManagerForm.ShowDialog() == DialogResult.OK)
                {
                    BanksID = TableManagerForm.OA_BanksID;
                    oucComboButtonBankCode.textBox1.Text = TableManagerForm.DebitorCreditorBankCode;
                    textBoxBankName.Text = TableManagerForm.DebitorCreditorBankName;
                    DebitorCreditorBankAccountsID = TableManagerForm.OA_DebitorCreditorBankAccountsID;
                    oucComboButtonBankAccount.textBox1.Text = TableManagerForm.DebitorCreditorBankAccount;
                }
            }

        }//private void oucComboButtonBankAccount_OUCComboButtonChanged(...)

        /// <summary>
        /// Cost centres do not depend on the person, so there is no DebitorCreditorID check here.
        /// </summary>
        private void oucComboButtonCostCentre_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // Prefix match on the cost centre name; the third list column is OA_CostCentreID.
                if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Name]) LIKE N'" + oucComboButtonCostCentre.textBox1.Text.ToUpper().Replace("'", "''") + "%'", "[Name]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                        System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(),
                        ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CostCentreID"].ToString() });
                }
                return;
            }
            if (e.ButtonClicked)
            {
                FormCostCentre TableManagerForm = new FormCostCentre(
                    OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                    ActiveDatabase, MyORIS_Interface, OA_CostscentreID.ToString(), "", "", true, true);

                // Only the first selected ID is taken, and its name is looked up to show in the
                // box.
                if (TableManagerForm.ShowDialog() == DialogResult.OK)
                {
                    string[] IDsArray = TableManagerForm.SelectedIDs.Split(',');

                    if (IDsArray.Length >= 0)
                    {
                        OA_CostscentreID = MyORIS_Tools.GetIntValue(IDsArray[0]);
                        oucComboButtonCostCentre.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID=" + IDsArray[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }
                }
            }
            else
            {
                switch (e.PressedKey)
                {
                    case Keys.Return:
                    case Keys.Tab:
                        // With a Tag set, the typed text is looked up as a cost centre name and,
                        // if found, its ID and canonical name are taken. Otherwise, and on Escape,
                        // the centre stored in OA_CostscentreID is reloaded and its name shown
                        // again.
                        if (oucComboButtonCostCentre.Tag != "" &&
                            MyCostCentre.Get(oucComboButtonCostCentre.textBox1.Text, ActiveDatabase, true))
                        {
                            OA_CostscentreID = MyCostCentre.ID;
                            oucComboButtonCostCentre.textBox1.Text = MyCostCentre.CostCentreName;
                        }
                        else
                        {
                            MyCostCentre.Get(OA_CostscentreID, ActiveDatabase, true);
                            oucComboButtonCostCentre.textBox1.Text = MyCostCentre.CostCentreName;
                        }
                        break;
                    case Keys.Escape:
                        MyCostCentre.Get(OA_CostscentreID, ActiveDatabase, true);
                        oucComboButtonCostCentre.textBox1.Text = MyCostCentre.CostCentreName;
                        break;
                }
            }
        }

        private void dateTimePickerCloseDate_ValueChanged(object sender, EventArgs e)
        {
            SetDateTimePickerFormat(sender);
        }

        /// <summary>
        /// The local MyCostUnit hides the field of the same name inside this method.
        /// </summary>
        private void oucComboButtonCostUnit_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                CostUnit MyCostUnit = new CostUnit();
                // Both name and code are contains matches, ordered by code then name. The typed
                // text passes through CorrectForTSQLLike, and the ESCAPE clause names the
                // character the LIKE pattern treats as its escape. Rows show "code - name", carry
                // the code as value and the cost unit ID third.
                if (!MyCostUnit.ListFillData(ActiveDatabase, ref ListForBrows,
                    ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostUnitCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' " +
                    "OR UPPER([Code]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostUnitCode.textBox1.Text.ToUpper()) + "%' " +
                    "ESCAPE '╚'", "[Code],[Name]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                        System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Code"].ToString() + " - " +
                        ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(),
                        ListForBrows.Rows[i]["OA_CostUnitID"].ToString() });
                }
                return;
            }
            if (e.ButtonClicked)
            {
                FormCostUnit TableManagerForm = new FormCostUnit(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                    ActiveDatabase, MyORIS_Interface, OA_CostUnitID.ToString(), "", "", true);

                if (TableManagerForm.ShowDialog() == DialogResult.OK)
                {
                    string[] IDsArray = TableManagerForm.SelectedIDs.Split(',');

                    if (IDsArray.Length >= 0)
                    {
                        // The picked ID is written straight into MyEmployee and mirrored into Tag;
                        // the shown code and name are then read back from MyEmployee's
                        // CostUnitCode and CostUnit.
                        MyEmployee.OA_CostUnitID = MyORIS_Tools.GetIntValue(IDsArray[0]);
                        oucComboButtonCostUnitCode.Tag = MyEmployee.OA_CostUnitID.ToString();
                        oucComboButtonCostUnitCode.textBox1.Text = MyEmployee.CostUnitCode;
                        textBoxCostUnit.Text = MyEmployee.CostUnit;
                    }
                }
            }
            else
            {
                switch (e.PressedKey)
                {
                    case Keys.Return:
                    case Keys.Tab:
                        // A non-empty Tag is checked by loading that cost unit; on a database
                        // error the message is shown and the old ID is kept, otherwise the ID is
                        // stored. An empty Tag clears it to 0, and in every case the texts are
                        // refreshed from MyEmployee.
                        if (oucComboButtonCostUnitCode.Tag != "")
                        {
                            CostUnit MyCostUnit = new CostUnit();
                            MyCostUnit.Get(MyORIS_Tools.GetIntValue(oucComboButtonCostUnitCode.Tag), ActiveDatabase, true);
                            if (ActiveDatabase.IsError())
                            {
                                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                    LocRM.BaseName, true);
                            }
                            else
                            {
                                MyEmployee.OA_CostUnitID = MyORIS_Tools.GetIntValue(oucComboButtonCostUnitCode.Tag);
                            }
                        }
                        else
                        {
                            MyEmployee.OA_CostUnitID = 0;
                        }
                        oucComboButtonCostUnitCode.textBox1.Text = MyEmployee.CostUnitCode;
                        textBoxCostUnit.Text = MyEmployee.CostUnit;
                        break;
                    case Keys.Escape:
                        break;
                }
            }
        }

        /// <summary>
        /// Calendars are matched by contains on the name, picked through FormCalendars, and stored
        /// directly in MyEmployee.OA_CalendarsID.
        /// </summary>
        private void oucComboButtonCalendar_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                Calendars MyCalendars = new Calendars();
                if (!MyCalendars.ListFillData(ActiveDatabase, ref ListForBrows,
                ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCalendar.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]", 0, false))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                        System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(),
                        ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CalendarsID"].ToString()});
                }
                return;
            }
            if (e.ButtonClicked)
            {
                FormCalendars TableManagerForm = new FormCalendars(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                    ActiveDatabase, MyORIS_Interface, OA_CalendarsID.ToString(), "", "", true);

                if (TableManagerForm.ShowDialog() == DialogResult.OK)
                {
                    string[] IDsArray = TableManagerForm.SelectedIDs.Split(',');

                    if (IDsArray.Length >= 0)
                    {
                        MyEmployee.OA_CalendarsID = MyORIS_Tools.GetIntValue(IDsArray[0]);
                        oucComboButtonCalendar.Tag = MyEmployee.OA_CalendarsID.ToString();
                        oucComboButtonCalendar.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Calendars", "OA_CalendarsID=" + IDsArray[0],
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }
                }
            }
            else
            {
                switch (e.PressedKey)
                {
                    case Keys.Return:
                    case Keys.Tab:
                        // Unlike cost unit, the test is on the text: non-empty text loads the
                        // calendar in Tag and stores its ID unless a database error occurred,
                        // while empty text clears the ID. The shown text is not refreshed here.
                        if (oucComboButtonCalendar.textBox1.Text != "")
                        {
                            Calendars MyCalendars = new Calendars();
                            MyCalendars.Get(MyORIS_Tools.GetIntValue(oucComboButtonCalendar.Tag), ActiveDatabase, true);
                            if (ActiveDatabase.IsError())
                            {
                                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                    LocRM.BaseName, true);
                            }
                            else
                            {
                                MyEmployee.OA_CalendarsID = MyORIS_Tools.GetIntValue(oucComboButtonCalendar.Tag);
                            }
                        }
                        else
                        {
                            MyEmployee.OA_CalendarsID = 0;
                        }
                        break;
                    case Keys.Escape:
                        break;
                }
            }
        }

        private void dateTimePickerFiredDate_ValueChanged(object sender, EventArgs e)
        {
            SetDateTimePickerFormat(sender);
        }

        private void checkBoxFreelancer_CheckedChanged(object sender, EventArgs e)
        {
            // Freelancer goes straight into MyEmployee as the box changes, so buttonOK_Click needs
            // no separate copy for it.
            MyEmployee.Freelancer = checkBoxFreelancer.Checked;
        }
    }
}
