/*
 * Edits one person record in a dialog built around a Person business object. The constructor
 * stores the database, the action and the preselection IDs, then calls Init. Init loads,
 * duplicates or creates the person, or adopts one passed in, and copies its fields into the
 * controls. FormPersonUpdate_Load binds five child grids and the combos, then creates the dirty
 * tracker and sets FormAlreadyActivated, which several change handlers check first. Lookup boxes
 * query the database as the user types and open picker forms. buttonOK_Click writes the controls
 * back, saves, and fills public fields from the active tab's selected row for the caller to read.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;
using OA_InterfaceOptions;

namespace JaldaDor
{
    public partial class FormPersonUpdate : System.Windows.Forms.Form
    {
        #region public variables

        /// <summary>
        /// Key of the person being edited. In Insert mode a positive value means the new record is
        /// duplicated from that person. After a successful save, buttonOK_Click sets it to
        /// MyPerson.ID, which for a new record is its new key.
        /// </summary>
        public int ID;
        /// <summary>
        /// Row IDs to preselect in the bank account, phone, legal identifier, employment history
        /// and address grids. The constructor default is -1, which means none. The bank value is
        /// matched against the OA_BanksID column; the others are matched against each grid's own
        /// record ID column.
        /// </summary>
        public int ChildID_Bank;
        public int ChildID_Phone;
        public int ChildID_LegalIdentifiers;
        public int ChildID_EmploymentHistory;
        public int ChildID_Address;
        /// <summary>
        /// Working IDs for the group, city and country lookup boxes. They change as the user picks
        /// values and are copied into MyPerson only in buttonOK_Click.
        /// </summary>
        public int DebitorCreditorGroupID;
        public int CityID;
        public int CountryID;
        /// <summary>
        /// ActionTypeENUM value held as an int and compared through (int) casts. For a person
        /// passed in from outside, Init replaces the constructor argument with the person's own
        /// UpdateAction.
        /// </summary>
        public int UpdateAction;
        /// <summary>
        /// Translation resource manager returned by TranslateForm in FormPersonUpdate_Load. It is
        /// null before Load, and later error messages pass its BaseName.
        /// </summary>
        private ResourceManager LocRM;
        /// <summary>
        /// Results for the caller, set in buttonOK_Click just before the form closes with
        /// DialogResult.OK: the code and name taken from the text boxes.
        /// </summary>
        public string DebitorCreditorCode;
        public string DebitorCreditorName;
        /// <summary>
        /// Set from the selected bank grid row when the bank tab (index 0) is active at save. When
        /// another tab is active, the account row ID becomes -1 while OA_BanksID keeps whatever it
        /// held.
        /// </summary>
        public int OA_DebitorCreditorBankAccountsID;
        public int OA_BanksID;
        /// <summary>
        /// Address results. The address ID is 0 when the typed address is used and -1 when another
        /// tab is active at save. The Selected strings start from the text and lookup boxes and are
        /// replaced by a selected address row's values.
        /// </summary>
        public int OA_DebitorCreditorAddressesID;
        public string DebitorCreditorAddress;
        public string SelectedDebitorCreditorAddress;
        public string SelectedCountry;
        public string SelectedCity;
        /// <summary>
        /// Record IDs of the selected phone, legal identifier and employment history rows, or -1
        /// when their tab was not the one active at save.
        /// </summary>
        public int OA_DebitorCreditorPhonesID;
        public int OA_LegalIdentifiersID;
        public int OA_EmploymentHistoryID;
        /// <summary>
        /// Text values of the selected bank, phone and legal identifier rows. buttonOK_Click clears
        /// them all to empty before reading the active tab, so only that tab's row leaves values
        /// here.
        /// </summary>
        public string DebitorCreditorBankCode;
        public string DebitorCreditorBankName;
        public string DebitorCreditorBankAccount;
        public string PersonPhone;
        public string PersonIDCardNumber;
        public string PersonIDCardDate;
        public string PersonIDCardIssuedBy;
        #endregion public variables

        #region private variables

        /// <summary>
        /// Shared database object holding the connections, the command timeout, the combo list size
        /// and an error list. Business methods add errors to that list, and ShowErrorMessage
        /// reports them.
        /// </summary>
        private DataBase ActiveDatabase;
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private VELVETRO.VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO.VELVETRO_Tools();
        /// <summary>
        /// Created only in FormPersonUpdate_Load, after every control holds its loaded value.
        /// buttonOK_Click and FormPersonUpdate_FormClosing both read it, so both need Load to have
        /// run.
        /// </summary>
        private VELVETRO.ClassFormDirtyTracker _dirtyTracker;
        /// <summary>
        /// Date format read from settings in Init, with "dd.MM.yyyy" used when none is stored. The
        /// birthday picker shows it while checked and a single space while unchecked.
        /// </summary>
        private string DateFormat;
        /// <summary>
        /// Tab to open first. It also decides whether SetAddresses preselects an address row.
        /// </summary>
        private int lActiveTabIndex;
        /// <summary>
        /// Picks which of the two connections below is taken from the database; only one of them is
        /// set.
        /// </summary>
        private bool isDBCompactEdition;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;
        /// <summary>
        /// The person being edited. When the constructor receives a Person, that object replaces
        /// this instance, and FormPersonUpdate_FormClosing then leaves its disposal to the caller.
        /// </summary>
        private Person MyPerson = new Person();
        private Banks MyBanks = new Banks();
        private DebitorCreditorGroup MyDebitorCreditorGroup = new DebitorCreditorGroup();
        private City MyCity = new City();
        private Country MyCountry = new Country();
        private Comments MyComments = new Comments();
        private SalePriceTypes MySalePriceTypes = new SalePriceTypes();
        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;
        private Account MyAccount = new Account();
        /// <summary>
        /// Scratch table shared by every lookup handler. Each handler refills it through
        /// ListFillData before copying rows into its combo list, so its contents are meaningful
        /// only within one handler call.
        /// </summary>
        private DataTable ListForBrows = new DataTable();
        private Gender MyGender = new Gender();
        /// <summary>
        /// True when the caller passed its own Person. Init then skips loading, Load forces the
        /// dirty flag so Save writes the person, and closing does not dispose it.
        /// </summary>
        private bool BOPersonIsExternal;
        /// <summary>
        /// указатель, показывающий, что форма была активирована
        /// </summary>
        private bool FormAlreadyActivated;
        #endregion private variables

        /// <summary>
        /// Fields are stored before InitializeComponent because Init, run afterwards, needs both
        /// the database and the built controls. Optional arguments choose the opening tab (0 by
        /// default) and the rows to preselect, where -1 means none.
        /// </summary>
        public FormPersonUpdate(int pUpdateAction, int pID, DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pORIS_Interface,
            int ActiveTabIndex = 0, int pChildID_Bank = -1, int pChildID_Phone = -1, int pChildID_LegalIdentifiers = -1, int pChildID_Address = -1,
            Person pPerson = null, int pChildID_EmploymentHistory = -1)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = pUpdateAction;
            lActiveTabIndex = ActiveTabIndex;
            ID = pID;
            ChildID_Bank = pChildID_Bank;
            ChildID_Phone = pChildID_Phone;
            ChildID_LegalIdentifiers = pChildID_LegalIdentifiers;
            ChildID_EmploymentHistory = pChildID_EmploymentHistory;
            ChildID_Address = pChildID_Address;
            // Only the connection matching the database edition is copied; the other one stays
            // null.
            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyORIS_Interface = pORIS_Interface;
            if (pPerson != null)
            {
                BOPersonIsExternal = true;
                MyPerson = pPerson;
            }

            // Builds the controls and wires the handlers listed in the designer part of the class.
            // Everything below touches controls, so this call must come first.
            InitializeComponent();
            this.ShowInTaskbar = false;
            // An out-of-range tab index is ignored. With five tabs, an ActiveTabIndex of 7 or -1
            // leaves the first tab selected.
            if (lActiveTabIndex >= 0 && lActiveTabIndex < tabControl1.TabPages.Count)
            {
                tabControl1.SelectedIndex = lActiveTabIndex;
            }

            // Owner is read during construction; when no owner is set, the dialog keeps a taskbar
            // button.
            if (this.Owner == null)
            {
                ShowInTaskbar = true;
            }
            else
            {
                ShowInTaskbar = false;
            }

            // An exception from Init is stored as a warning in ActiveDatabase's error list instead
            // of propagating, so the form still opens. FormPersonUpdate_Load then finds
            // ErrorsCount above zero and shows the warning.
            try
            {
                Init();
            }
            catch (Exception er)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", er.ToString(), "", ErrorTypeENUM.ErrorType_Warning, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// инициализация экземпляра класса
        /// </summary>
        private bool Init()
        {
            // Loads or creates the person and copies its fields into the controls. It returns
            // false as soon as loading, duplicating or creating fails, and the controls below are
            // then left unfilled.
            Cursor.Current = Cursors.WaitCursor;

            textBoxCode.ForeColor = Color.Brown;

            // GetSetting falls back to "dd.MM.yyyy" when no date format setting is stored.
            DateFormat = MyVELVETRO_Tools.GetSetting("CurrentSettings", "DateFormat", "dd.MM.yyyy", MyORIS_Interface, true);

            dateTimePickerBirthDay.Format = DateTimePickerFormat.Custom;
            dateTimePickerBirthDay.CustomFormat = DateFormat;

            // получаем данные для формы
            if (!BOPersonIsExternal)
            {
                // Insert with a positive ID copies that existing person as a new record. Insert
                // with an ID of 0 or less starts a blank record. Update loads the person with that
                // ID. Any other action leaves MyPerson as constructed.
                switch (UpdateAction)
                {
                    case (int)ActionTypeENUM.ActionType_Insert:
                        {
                            if (ID > 0)
                            {
                                if (!MyPerson.Duplicate(ActiveDatabase, ID))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                if (!MyPerson.AddNew(ActiveDatabase))
                                {
                                    return false;
                                }
                            }
                            break;
                        }
                    case (int)ActionTypeENUM.ActionType_Update:
                        {
                            if (!MyPerson.Get(ID, ActiveDatabase, true))
                            {
                                return false;
                            }
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            else
            {
                // GetHashCode of an int-based enum yields its underlying value, so UpdateAction
                // matches the (int) ActionTypeENUM casts used elsewhere.
                UpdateAction = MyPerson.UpdateAction.GetHashCode();
            }

            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                this.Text = "New person";
            }

            textBoxCode.Text = MyPerson.Code;
            textBoxName.Text = MyPerson.Name;

            // The value is assigned even for a null birthday. An unchecked picker with a one-space
            // custom format then shows a blank field instead of that date.
            dateTimePickerBirthDay.Value = MyPerson.BirthDay;
            if (MyPerson.IsBirthDayNull)
            {
                dateTimePickerBirthDay.Checked = false;
                dateTimePickerBirthDay.CustomFormat = " ";
            }
            else
            {
                dateTimePickerBirthDay.Checked = true;
                dateTimePickerBirthDay.CustomFormat = DateFormat;
            }
            textBoxClockNumber.Text = MyPerson.ClockNumber;

            textBoxAddress.Text = MyPerson.Address;
            // Lookup boxes show names, while the matching IDs live in the separate working fields
            // set next to them.
            oucComboGroup.textBox1.Text = MyPerson.DebitorCreditorGroup;
            DebitorCreditorGroupID = MyPerson.OA_DebitorCreditorGroupID;

            oucComboButtonCity.textBox1.Text = MyPerson.CityName;
            CityID = MyPerson.OA_CityID;

            oucComboButtonCountry.textBox1.Text = MyPerson.CountryName;
            CountryID = MyPerson.OA_CountryID;

            textBoxZip.Text = MyPerson.Zip;
            // checkBoxIsForeigner_CheckedChanged returns at once here because FormAlreadyActivated
            // is still false, so loading this box does not move the VAT combo.
            checkBoxIsForeigner.Checked = MyPerson.IsForeigner;
            // The income tax and pension handlers have no FormAlreadyActivated guard, so setting
            // these boxes here already runs them. They write the same values back into MyPerson
            // and enable the pension box only while income tax is ticked.
            checkBoxIncomeTax.Checked = MyPerson.IncomeTax;
            // The rate is shown as text; buttonOK_Click parses it back with GetDoubleValue.
            oucNumericTextBoxIncomeTaxRate.numericTextBox1.Text = MyPerson.IncomeTaxRate.ToString();
            checkBoxAccumulatedPension.Checked = MyPerson.AccumulatedPension;
            oucComboButtonComment.textBox1.Text = MyPerson.Comment;

            // Only the display text is set for the parent account and gender. Their IDs stay in
            // MyPerson and are changed directly by their lookup handlers.
            oucComboButtonRegisterParentAccount.textBox1.Text = MyPerson.RegisterParentAccount;
            oucComboButtonGender.textBox1.Text = MyPerson.Gender;

            #region обработчики событий
            // Attached here rather than in the designer. Focusing the typed address, city or
            // country clears the current cell of every child grid, which makes buttonOK_Click use
            // the typed address instead of an address grid row.
            this.textBoxAddress.GotFocus += new EventHandler(AddressCityCountry_GotFocus);
            this.oucComboButtonCity.textBox1.GotFocus += new EventHandler(AddressCityCountry_GotFocus);
            this.oucComboButtonCountry.textBox1.GotFocus += new EventHandler(AddressCityCountry_GotFocus);
            #endregion обработчики событий

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// убираем курсор из таблиц банковских счетов, адресов и телефонов
        /// </summary>
        private void AddressCityCountry_GotFocus(object sender, EventArgs e)
        {
            // With CurrentCell null on the address grid, the CurrentCell check in buttonOK_Click
            // fails, so the address results come from the text boxes. The other four grids lose
            // their current cell as well.
            dataTreeGridViewAddresses.treeGridView1.CurrentCell = null;
            dataTreeGridViewBankAccounts.treeGridView1.CurrentCell = null;
            dataTreeGridViewPhones.treeGridView1.CurrentCell = null;
            dataTreeGridViewLegalIdentifiers.treeGridView1.CurrentCell = null;
            dataTreeGridViewEmploymentHistory.treeGridView1.CurrentCell = null;
        }
        /// <summary>
        /// Saves and closes, in a fixed order. The empty-code and duplicate-code checks run before
        /// any field is copied, MyPerson.Update runs before the tab results are read, and IsDirty
        /// is cleared before Close so FormPersonUpdate_FormClosing does not ask for confirmation.
        /// FormPersonUpdate_KeyDown also calls this on Return, passing null arguments that the
        /// method never reads.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // An empty code marks the box as required and keeps the form open without saving.
            if (textBoxCode.Text == "")
            {
                MyVELVETRO_Tools.AlarmIsReaqired(textBoxCode, true);
                return;
            }
            // Only records being inserted are checked for a duplicate code. When
            // CheckCodeExistance returns true the save stops whichever answer the user gives.
            // After Yes the box holds a generated code, and the user must press Save again.
            if (MyPerson.UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                if (CheckCodeExistance())
                {
                    return;
                }
            }

            Cursor.Current = Cursors.WaitCursor;

            MyPerson.Code = textBoxCode.Text;
            MyPerson.Name = textBoxName.Text;
            MyPerson.BirthDay = dateTimePickerBirthDay.Value;
            // An unticked picker sets IsBirthDayNull, marking the birthday as empty whatever date
            // the picker holds.
            if (dateTimePickerBirthDay.Checked)
            {
                MyPerson.IsBirthDayNull = false;
                MyPerson.BirthDay = dateTimePickerBirthDay.Value;
            }
            else
            {
                MyPerson.IsBirthDayNull = true;
            }
            MyPerson.ClockNumber = textBoxClockNumber.Text;

            MyPerson.Address = textBoxAddress.Text;
            MyPerson.Zip = textBoxZip.Text;

            MyPerson.IsForeigner = checkBoxIsForeigner.Checked;
            MyPerson.IncomeTax = checkBoxIncomeTax.Checked;
            // The rate text is parsed to a double. The tax check boxes were already written into
            // MyPerson by their handlers and are written again here.
            MyPerson.IncomeTaxRate = MyORIS_Tools.GetDoubleValue(oucNumericTextBoxIncomeTaxRate.numericTextBox1.Text, 8);
            MyPerson.AccumulatedPension = checkBoxAccumulatedPension.Checked;
            MyPerson.Comment = oucComboButtonComment.textBox1.Text;

            // Inverse of the +1 applied when the VAT combo is filled: item 3 saves as enum value
            // 2.
            MyPerson.VATType = (VATTypeENUM)(comboBoxVATType.SelectedIndex - 1);

            // From here the public result fields are filled for the caller. The bank, phone and
            // legal identifier texts are reset first, so only the active tab's row supplies them.
            DebitorCreditorCode = textBoxCode.Text;
            DebitorCreditorName = textBoxName.Text;

            DebitorCreditorBankCode = "";
            DebitorCreditorBankName = "";
            DebitorCreditorBankAccount = "";
            
            PersonPhone = "";
            
            PersonIDCardNumber = "";
            PersonIDCardDate = "";
            PersonIDCardIssuedBy = "";
            
            // The working lookup IDs are copied into MyPerson only here. They overwrite the
            // person's loaded IDs with whatever the lookup boxes last set, 0 included.
            MyPerson.OA_DebitorCreditorGroupID = DebitorCreditorGroupID;
            MyPerson.OA_CityID = CityID;
            MyPerson.OA_CountryID = CountryID;

            // Any action other than Update is always written. An existing record is written only
            // when the dirty tracker saw a change. A person supplied by the caller has IsDirty
            // forced in Load, so it is written too.
            if (MyPerson.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Update || (MyPerson.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
            {
                // On failure the error is shown and the form stays open. The result fields set
                // above keep their new values.
                if (!MyPerson.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            // Result fields are taken only from the tab selected at save time. On the bank tab
            // with no current row, the two IDs keep their previous values and the texts stay
            // empty.
            if (tabControl1.SelectedIndex == 0)
            {
                if (dataTreeGridViewBankAccounts.CurrentRowIndex >= 0)
                {
                    // Values come from named columns of the current grid row. These names must
                    // exist in the ViewOA_DebitorCreditorBankAccounts view bound in
                    // SetBankAccounts.
                    OA_DebitorCreditorBankAccountsID = MyORIS_Tools.GetIntValue(dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["OA_DebitorCreditorBankAccountsID"].Value.ToString());
                    OA_BanksID = MyORIS_Tools.GetIntValue(dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["OA_BanksID"].Value.ToString());
                    DebitorCreditorBankCode = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Bank code"].Value.ToString();
                    DebitorCreditorBankName = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Bank name"].Value.ToString();
                    DebitorCreditorBankAccount = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Account"].Value.ToString();
                }
            }
            else
            {
                OA_DebitorCreditorBankAccountsID = -1;
            }

            // Defaults: an address ID of 0 with the typed address, country and city. For example,
            // saving on the address tab with no row selected returns ID 0 and the text box
            // address, while saving on the phones tab returns -1 here.
            OA_DebitorCreditorAddressesID = 0;
            DebitorCreditorAddress = textBoxAddress.Text;
            SelectedDebitorCreditorAddress = textBoxAddress.Text;
            SelectedCountry = oucComboButtonCountry.textBox1.Text;
            SelectedCity = oucComboButtonCity.textBox1.Text;

            if (tabControl1.SelectedIndex == 1)
            {
                dataTreeGridViewAddresses.GetSelectedRowIndexes();
                // A current row alone is not enough. AddressCityCountry_GotFocus clears
                // CurrentCell when the user works in the typed address boxes, and then the typed
                // values are kept.
                if (dataTreeGridViewAddresses.CurrentRowIndex >= 0 && dataTreeGridViewAddresses.treeGridView1.CurrentCell != null)
                {
                    OA_DebitorCreditorAddressesID = MyORIS_Tools.GetIntValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["OA_DebitorCreditorAddressesID"].Value.ToString());
                    // These IDs are set after MyPerson.Update has run, so they change only what
                    // the caller reads, not the saved person.
                    CityID = MyORIS_Tools.GetIntValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["OA_CityID"].Value.ToString());
                    CountryID = MyORIS_Tools.GetIntValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["OA_CountryID"].Value.ToString());
                    DebitorCreditorAddress = dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["Address"].Value.ToString();
                    SelectedDebitorCreditorAddress = dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["Address"].Value.ToString();
                    // The row's country and city replace the typed ones only when they are not
                    // empty. For example, a row with a city but an empty country returns that city
                    // together with the country box text.
                    if (MyORIS_Tools.GetStringValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["Country"].Value.ToString()) != "")
                    {
                        SelectedCountry = dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["Country"].Value.ToString();
                    }
                    if (MyORIS_Tools.GetStringValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["City"].Value.ToString()) != "")
                    {
                        SelectedCity = dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["City"].Value.ToString();
                    }
                }
            }
            else
            {
                OA_DebitorCreditorAddressesID = -1;
            }

            if (tabControl1.SelectedIndex == 2)
            {
                if (dataTreeGridViewPhones.CurrentRowIndex >= 0)
                {
                    OA_DebitorCreditorPhonesID = MyORIS_Tools.GetIntValue(dataTreeGridViewPhones.treeGridView1.Rows[dataTreeGridViewPhones.treeGridView1.CurrentRow.Index].Cells["OA_DebitorCreditorPhonesID"].Value.ToString());
                    PersonPhone = dataTreeGridViewPhones.treeGridView1.Rows[dataTreeGridViewPhones.treeGridView1.CurrentRow.Index].Cells["Phone"].Value.ToString();
                }
            }
            else
            {
                OA_DebitorCreditorPhonesID = -1;
            }

            // The legal identifier row supplies the number, the date as cell text, and the issuer.
            if (tabControl1.SelectedIndex == 3)
            {
                if (dataTreeGridViewLegalIdentifiers.CurrentRowIndex >= 0)
                {
                    OA_LegalIdentifiersID = MyORIS_Tools.GetIntValue(dataTreeGridViewLegalIdentifiers.treeGridView1.Rows[dataTreeGridViewLegalIdentifiers.treeGridView1.CurrentRow.Index].Cells["OA_LegalIdentifiersID"].Value.ToString());
                    PersonIDCardNumber = dataTreeGridViewLegalIdentifiers.treeGridView1.Rows[dataTreeGridViewLegalIdentifiers.treeGridView1.CurrentRow.Index].Cells["Number"].Value.ToString();
                    PersonIDCardDate = dataTreeGridViewLegalIdentifiers.treeGridView1.Rows[dataTreeGridViewLegalIdentifiers.treeGridView1.CurrentRow.Index].Cells["Date"].Value.ToString();
                    PersonIDCardIssuedBy = dataTreeGridViewLegalIdentifiers.treeGridView1.Rows[dataTreeGridViewLegalIdentifiers.treeGridView1.CurrentRow.Index].Cells["Issued by"].Value.ToString();
                }
            }
            else
            {
                OA_LegalIdentifiersID = -1;
            }

            // The employment history tab supplies only its record ID.
            if (tabControl1.SelectedIndex == 4)
            {
                if (dataTreeGridViewEmploymentHistory.CurrentRowIndex >= 0)
                {
                    OA_EmploymentHistoryID = MyORIS_Tools.GetIntValue(dataTreeGridViewEmploymentHistory.treeGridView1.Rows[dataTreeGridViewEmploymentHistory.treeGridView1.CurrentRow.Index].Cells["OA_EmploymentHistoryID"].Value.ToString());
                }
            }
            else
            {
                OA_EmploymentHistoryID = -1;
            }

            // For an insert, this is the key MyPerson received during Update.
            ID = MyPerson.ID;
            // Cleared before Close so the dirty check in FormPersonUpdate_FormClosing does not
            // prompt after a successful save.
            _dirtyTracker.IsDirty = false;

            this.DialogResult = DialogResult.OK;
            Close();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// подгледаем в БД, есть ли в ней запись с таким же кодом
        /// </summary>
        /// <returns>false, если запись не найдена</returns>
        private bool CheckCodeExistance()
        {
            // Looks for any person row with the typed code, doubling apostrophes so the text stays
            // inside the N'...' literal. It returns true when the code is taken, after offering to
            // generate a new one.
            DataTable ListForCodeExistanceChecking = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] FROM " + MyPerson.TableName + "  WHERE [Code]=N'" + textBoxCode.Text.Replace("'", "''") + "'", ListForCodeExistanceChecking, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
            if (ListForCodeExistanceChecking.Rows.Count == 0)
            {
                return false;
            }
            // The message shows the typed code and the name of the first matching row, with No as
            // the default button.
            DialogResult TmpDialogResult = MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", "<T>Debitor/Creditor with mentioned code already exists!</T>\n" +
                                                                                                                   "<T>Code</T> [" + textBoxCode.Text + "]\n" +
                                                                                                                  "[" + ListForCodeExistanceChecking.Rows[0][0].ToString() + "]\n\n" +
                                                                                                                  "<T>Do you want to generate new code?</T>",
                                                                                                                  "JaldaDor",
                                                                                                                  "",
                                                                                                                  System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            int NewCode;
            if (TmpDialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                // The generated code is the largest value of the table's ID field plus one, not
                // the largest code. With a highest ID of 57, the box gets "58". The new code is
                // not checked again until the next Save.
                NewCode = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("SELECT MAX(" + MyPerson.IDFieldName + ") FROM " + MyPerson.TableName, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString()) + 1;
                textBoxCode.Text = NewCode.ToString();
            }
            return true;
        }

        /// <summary>
        /// Close goes through FormPersonUpdate_FormClosing, which asks for confirmation while the
        /// form is dirty.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs once after construction, in a fixed order. It restores saved form options, shows
        /// errors left by the constructor, binds the five grids, translates the form, fills the
        /// sale price and VAT combos and sets the tax block. Only then does it create the dirty
        /// tracker and set FormAlreadyActivated, so the handlers guarded by that flag ignore the
        /// programmatic fills above.
        /// </summary>
        private void FormPersonUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Reports the errors collected so far, including an exception from Init that the
            // constructor stored as a warning.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }

            SetBankAccounts();
            SetAddresses();
            SetPhones();
            SetLegalIdentifiers();
            SetEmploymentHistory();

            // LocRM becomes available here; later error messages use its BaseName.
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);

            FillItemsSalePticeTypes();

            // Adds one translated item per VATTypeENUM value from Undefined to Untaxed, in enum
            // order. The combo index is the enum value plus one; buttonOK_Click, DisableBeTaxed
            // and the VAT handler subtract the one back.
            comboBoxVATType.Items.Clear();
            for (int i = (int)VATTypeENUM.Undefined; i <= (int)VATTypeENUM.Untaxed; i++)
            {
                comboBoxVATType.Items.Add(MyVELVETRO_Tools.TranslateString(((VATTypeENUM)i).ToString(), this.LocRM, "", ""));
            }
            // FormAlreadyActivated is still false, so comboBoxVATType_SelectedIndexChanged returns
            // at once and the tax boxes loaded in Init are not cleared. For that reason
            // DisableBeTaxed is called directly next.
            comboBoxVATType.SelectedIndex = (int)MyPerson.VATType + 1;

            DisableBeTaxed();
            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this, "");

            this.FormAlreadyActivated = true;
            this.ActiveControl = textBoxCode;

            // A person supplied by the caller counts as changed. Save therefore writes it, and
            // closing asks for confirmation even when nothing was edited.
            if (BOPersonIsExternal)
            {
                _dirtyTracker.IsDirty = true;
            }
        }

        /// <summary>
        /// Builds the sale price type list. The combo and its label stay hidden when listing fails
        /// or returns no rows. Otherwise a blank first item with ID 0 allows choosing none, one
        /// item follows per type, and the person's current type is selected. The DataSource
        /// assignment raises SelectedIndexChanged while FormAlreadyActivated is false, so nothing
        /// is written to MyPerson.
        /// </summary>
        private void FillItemsSalePticeTypes()
        {
            comboBoxSalePriceType.Visible = false;
            label15.Visible = false;
            // A local table, separate from the shared ListForBrows field.
            DataTable ListForBrows = new DataTable();
            if (!MySalePriceTypes.ListFillData(ActiveDatabase, ref ListForBrows, 0, "", "", 0))
            {
                return;
            }
            if (ListForBrows.Rows.Count == 0)
            {
                return;
            }
            comboBoxSalePriceType.Visible = true;
            label15.Visible = true;
            comboBoxSalePriceType.Items.Clear();
            DataTable CBSatleTypesDataList = new DataTable();
            CBSatleTypesDataList.Columns.Add("Description", typeof(System.String));
            CBSatleTypesDataList.Columns.Add("OA_SalePriceTypesID", typeof(System.Int32));
            CBSatleTypesDataList.Rows.Add(new Object[] { "", 0 });
            foreach (DataRow TmpRow in ListForBrows.Rows)
            {
                CBSatleTypesDataList.Rows.Add(new Object[] { TmpRow["Description"].ToString(), MyORIS_Tools.GetIntValue(TmpRow["OA_SalePriceTypesID"].ToString()) });
            }
            comboBoxSalePriceType.DataSource = CBSatleTypesDataList;
            comboBoxSalePriceType.DisplayMember = "Description";
            comboBoxSalePriceType.ValueMember = "OA_SalePriceTypesID";
            comboBoxSalePriceType.SelectedValue = MyPerson.OA_SalePriceTypesID;
        }

        /// <summary>
        /// Runs for Cancel, Escape, the window's close box and a successful save. Answering no
        /// cancels the close. Otherwise grid styles and form options are saved and
        /// FormAlreadyActivated is cleared, so the guarded handlers ignore control changes during
        /// teardown; IsDirty is cleared so a repeated close does not ask again.
        /// </summary>
        private void FormPersonUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty)
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false))
                {
                    e.Cancel = true;
                    return;
                }
            }

            this.dataTreeGridViewBankAccounts.SaveGridStyle();
            this.dataTreeGridViewAddresses.SaveGridStyle();
            this.dataTreeGridViewPhones.SaveGridStyle();
            this.dataTreeGridViewLegalIdentifiers.SaveGridStyle();
            this.dataTreeGridViewEmploymentHistory.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            FormAlreadyActivated = false;
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so the form sees keys before its controls do.
        /// Escape closes and Return saves only when DetectFocusOnFormControll returns true for this
        /// form.
        /// </summary>
        private void FormPersonUpdate_KeyDown(object sender, KeyEventArgs e)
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
        /// настройка грида "Банковские счета"
        /// </summary>
        private void SetBankAccounts()
        {
            #region настройка ручек
            // Turns on insert, update, delete, find and style for the grid; translations are
            // looked up under this form's namespace.
            dataTreeGridViewBankAccounts.EnableInsert = true;
            dataTreeGridViewBankAccounts.EnableUpdate = true;
            dataTreeGridViewBankAccounts.EnableDelete = true;
            dataTreeGridViewBankAccounts.EnableFined = true;
            dataTreeGridViewBankAccounts.EnableStyle = true;
            dataTreeGridViewBankAccounts.DLL_NameForTranslate = this.GetType().Namespace;
            #endregion настройка ручек

            // Binds the grid to PersonBankAccountsView, the same table whose rows
            // dataTreeGridViewBankAccounts_ComboButtonButtonClick reads by e.RowIndex.
            dataTreeGridViewBankAccounts.SetDataSourse(MyPerson.PersonBankAccountsView, ActiveDatabase, null, "ViewOA_DebitorCreditorBankAccounts", this.Name + "/BankAccounts", MyORIS_Interface, "", "");
            
            int RowIndexForSelect = 0;
            // Finds the row whose OA_BanksID equals ChildID_Bank and moves the cursor there in the
            // grid's current column. With the default of -1, the current cell is cleared instead,
            // so no bank row counts as selected at save.
            RowIndexForSelect = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewBankAccounts.treeGridView1, "OA_BanksID", ChildID_Bank.ToString(), -1, false);
            dataTreeGridViewBankAccounts.SetCursor(dataTreeGridViewBankAccounts.CurrentColumnIndex, RowIndexForSelect);
            if (ChildID_Bank == -1)
            {
                dataTreeGridViewBankAccounts.treeGridView1.CurrentCell = null;
            }
        }

        /// <summary>
        /// настройка грида "Адреса"
        /// </summary>
        private void SetAddresses()
        {
            #region настройка ручек
            dataTreeGridViewAddresses.EnableInsert = true;
            dataTreeGridViewAddresses.EnableUpdate = true;
            dataTreeGridViewAddresses.EnableDelete = true;
            dataTreeGridViewAddresses.EnableFined = true;
            dataTreeGridViewAddresses.EnableStyle = true;
            dataTreeGridViewAddresses.DLL_NameForTranslate = this.GetType().Namespace;
            #endregion настройка ручек

            dataTreeGridViewAddresses.SetDataSourse(MyPerson.PersonAddressesView, ActiveDatabase, null, "ViewOA_DebitorCreditorAddresses", this.Name + "/Addresses", MyORIS_Interface, "", "");
            // Preselection runs only when the form opens on the address tab. If ChildID_Address is
            // not found, the grid cursor is cleared and the typed address box becomes the active
            // control. If it is found, the row is selected in the first displayed column.
            if (lActiveTabIndex == 1)
            {
                int RowIndexForSelect = 0;
                int ColumnIndexForSelect = 0;
                RowIndexForSelect = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewAddresses.treeGridView1, "OA_DebitorCreditorAddressesID", ChildID_Address.ToString(), -1, false);
                if (RowIndexForSelect == -1)
                {
                    dataTreeGridViewAddresses.treeGridView1.CurrentCell = null;
                    this.ActiveControl = textBoxAddress;
                }
                else
                {
                    ColumnIndexForSelect = dataTreeGridViewAddresses.treeGridView1.FirstDisplayedCell.ColumnIndex;
                    dataTreeGridViewAddresses.SetCursor(ColumnIndexForSelect, RowIndexForSelect);
                }
            }
        }

        /// <summary>
        /// настройка грида "Телефоны"
        /// </summary>
        private void SetPhones()
        {
            #region настройка ручек
            dataTreeGridViewPhones.EnableInsert = true;
            dataTreeGridViewPhones.EnableUpdate = true;
            dataTreeGridViewPhones.EnableDelete = true;
            dataTreeGridViewPhones.EnableFined = true;
            dataTreeGridViewPhones.EnableStyle = true;
            dataTreeGridViewPhones.DLL_NameForTranslate = this.GetType().Namespace;
            #endregion настройка ручек

            dataTreeGridViewPhones.SetDataSourse(MyPerson.PersonPhonesView, ActiveDatabase, null, "ViewOA_DebitorCreditorPhones", this.Name + "/Phones", MyORIS_Interface, "", "");
            
            int RowIndexForSelect = 0;
            

            // Same preselection as the bank grid, matched on OA_DebitorCreditorPhonesID; a value
            // of -1 clears the current cell.
            RowIndexForSelect = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewPhones.treeGridView1, "OA_DebitorCreditorPhonesID", ChildID_Phone.ToString(), -1, false);
            dataTreeGridViewPhones.SetCursor(dataTreeGridViewPhones.CurrentColumnIndex, RowIndexForSelect);
            if (ChildID_Phone == -1)
            {
                dataTreeGridViewPhones.treeGridView1.CurrentCell = null;
            }
        }

        /// <summary>
        /// настройка грида "Идентификаторы юр. лица"
        /// </summary>
        private void SetLegalIdentifiers()
        {
            #region настройка ручек
            dataTreeGridViewLegalIdentifiers.EnableInsert = true;
            dataTreeGridViewLegalIdentifiers.EnableUpdate = true;
            dataTreeGridViewLegalIdentifiers.EnableDelete = true;
            dataTreeGridViewLegalIdentifiers.EnableFined = true;
            dataTreeGridViewLegalIdentifiers.EnableStyle = true;
            dataTreeGridViewLegalIdentifiers.DLL_NameForTranslate = this.GetType().Namespace;
            #endregion настройка ручек

            dataTreeGridViewLegalIdentifiers.SetDataSourse(MyPerson.PersonLegalIdentifiersView, ActiveDatabase, null, "ViewOA_LegalIdentifiers", this.Name + "/LegalIdentifiers", MyORIS_Interface, "", "");
            
            int RowIndexForSelect = 0;
            // Matched on OA_LegalIdentifiersID. Unlike the bank and phone grids, the current cell
            // is not cleared for -1.
            RowIndexForSelect = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewLegalIdentifiers.treeGridView1, "OA_LegalIdentifiersID", ChildID_LegalIdentifiers.ToString(), -1, false);
            dataTreeGridViewLegalIdentifiers.SetCursor(dataTreeGridViewLegalIdentifiers.CurrentColumnIndex, RowIndexForSelect);
        }

        /// <summary>
        /// настройка грида "История работы"
        /// </summary>
        private void SetEmploymentHistory()
        {
            #region настройка ручек
            dataTreeGridViewEmploymentHistory.EnableInsert = true;
            dataTreeGridViewEmploymentHistory.EnableUpdate = true;
            dataTreeGridViewEmploymentHistory.EnableDelete = true;
            dataTreeGridViewEmploymentHistory.EnableFined = true;
            dataTreeGridViewEmploymentHistory.EnableStyle = true;
            dataTreeGridViewEmploymentHistory.DLL_NameForTranslate = this.GetType().Namespace;
            #endregion настройка ручек

            dataTreeGridViewEmploymentHistory.SetDataSourse(MyPerson.PersonEmploymentHistoryView, ActiveDatabase, null, "ViewOA_EmploymentHistory", this.Name + "/EmploymentHistory", MyORIS_Interface, "", "");

            int RowIndexForSelect = 0;
            // Matched on OA_EmploymentHistoryID, with no clearing for -1.
            RowIndexForSelect = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewEmploymentHistory.treeGridView1, "OA_EmploymentHistoryID", ChildID_EmploymentHistory.ToString(), -1, false);
            dataTreeGridViewEmploymentHistory.SetCursor(dataTreeGridViewEmploymentHistory.CurrentColumnIndex, RowIndexForSelect);
        }

        /// <summary>
        /// Each tab's three toolbar buttons only forward to its grid: add a row, edit the current
        /// row, delete the marked rows.
        /// </summary>
        private void toolStripButtonAddNewBankAccount_Click(object sender, EventArgs e)
        {
            dataTreeGridViewBankAccounts.InsertNewRecord();
        }

        private void toolStripButtonUpdateBankAccount_Click(object sender, EventArgs e)
        {
            dataTreeGridViewBankAccounts.StartEditing();
        }

        private void toolStripButtonDeleteBankAccount_Click(object sender, EventArgs e)
        {
            dataTreeGridViewBankAccounts.DeleteMarkedRecords();
        }

        /// <summary>
        /// A newly inserted bank account row goes straight into editing.
        /// </summary>
        private void dataTreeGridViewBankAccounts_AfterInsert(object sender, AfterInsertArgs e)
        {
            dataTreeGridViewBankAccounts.StartEditing();
        }

        /// <summary>
        /// Supplies the drop-down for the grid's "Bank code" column from the text typed in the
        /// cell. It lists banks whose code starts with that text or whose name contains it, capped
        /// at ComboButtonListItemsCount rows. Each entry shows "Code - Name" and puts the code into
        /// the cell; other columns get no list. For example, typing "ab" lists codes starting with
        /// "AB" and names containing "AB".
        /// </summary>
        private void dataTreeGridViewBankAccounts_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Bank code":
                    {
                        int cI = 0;
                        e.ComboList.Clear();
                        // The typed text passes through CorrectForTSQLLike, and the clause
                        // declares '╚' as the LIKE escape character.
                        if (!MyBanks.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Code]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR [Name] LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }

                        for (cI = 0; cI < ListForBrows.Rows.Count; cI++)
                        {
                            e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[cI]["Code"].ToString() + " - " + ListForBrows.Rows[cI]["Name"].ToString(), ListForBrows.Rows[cI]["Code"].ToString() });
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// The bank picker opens on the row's current bank ID, read from PersonBankAccountsView by
        /// e.RowIndex. After OK, the code of the first selected ID replaces the cell text.
        /// </summary>
        private void dataTreeGridViewBankAccounts_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            int ControlPersonID = 0;
            switch (e.ColumnName)
            {
                case "Bank code":
                    {
                        ControlPersonID = MyORIS_Tools.GetIntValue(MyPerson.PersonBankAccountsView.Rows[e.RowIndex]["OA_BanksID"].ToString());
                        FormBanks TmpFormBanks = new FormBanks(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ControlPersonID.ToString(), ""
                                                                         , "", true);
                        if (TmpFormBanks.ShowDialog() == DialogResult.OK)
                        {
                            String[] TmpSelectedIDs = TmpFormBanks.SelectedIDs.Split(new Char[] { ',' });
                            if (TmpSelectedIDs.Length >= 0)
                            {                                
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Code", "OA_Banks", "OA_BanksID=" + TmpSelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                            }
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// эта функция устанавливает курсор на указанный банковский счет
        /// </summary>
        /// <param name="BankAccount">банковский счет для позиционирования курсора на нем</param>
        public bool SelectRowByBankAccount(string BankAccount)
        {
            // Compares the "Account" cell of each row with the given text and selects the first
            // match, keeping the grid's current column. It returns false for an empty grid or no
            // match. It also returns false when the grid has no current cell, because reading its
            // ColumnIndex then throws and the catch returns false.
            if (dataTreeGridViewBankAccounts.treeGridView1 == null)
            {
                return false;
            }

            if (dataTreeGridViewBankAccounts.treeGridView1.Rows.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < dataTreeGridViewBankAccounts.treeGridView1.Rows.Count; i++)
            {
                if (dataTreeGridViewBankAccounts.treeGridView1.Rows[i].Cells["Account"].Value.ToString() == BankAccount)
                {
                    try
                    {
                        dataTreeGridViewBankAccounts.treeGridView1.CurrentCell = dataTreeGridViewBankAccounts.treeGridView1.Rows[i].Cells[this.dataTreeGridViewBankAccounts.treeGridView1.CurrentCell.ColumnIndex];
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        private void toolStripButtonAddNewAddresses_Click(object sender, EventArgs e)
        {
            dataTreeGridViewAddresses.InsertNewRecord();
        }

        private void toolStripButtonUpdateAddresses_Click(object sender, EventArgs e)
        {
            dataTreeGridViewAddresses.StartEditing();
        }

        private void toolStripButtonDeleteAddresses_Click(object sender, EventArgs e)
        {
            dataTreeGridViewAddresses.DeleteMarkedRecords();
        }

        private void toolStripButtonAddNewPhines_Click(object sender, EventArgs e)
        {
            dataTreeGridViewPhones.InsertNewRecord();
        }

        private void toolStripButtonUpdatePhones_Click(object sender, EventArgs e)
        {
            dataTreeGridViewPhones.StartEditing();
        }

        private void toolStripButtonDeletePhones_Click(object sender, EventArgs e)
        {
            dataTreeGridViewPhones.DeleteMarkedRecords();
        }

        private void toolStripButtonAddNewLegalIdentifiers_Click(object sender, EventArgs e)
        {
            dataTreeGridViewLegalIdentifiers.InsertNewRecord();
        }

        private void toolStripButtonUpdateLegalIdentifiers_Click(object sender, EventArgs e)
        {
            dataTreeGridViewLegalIdentifiers.StartEditing();
        }

        private void toolStripButtonDeleteLegalIdentifiers_Click(object sender, EventArgs e)
        {
            dataTreeGridViewLegalIdentifiers.DeleteMarkedRecords();
        }

        /// <summary>
        /// Ticking or clearing the picker's check box raises ValueChanged as well, so this keeps
        /// the display in step: DateFormat while checked, and a single space that shows as blank
        /// while unchecked.
        /// </summary>
        private void dateTimePickerBirthDay_ValueChanged(object sender, EventArgs e)
        {
            if (((DateTimePicker)sender).Checked)
            {
                ((DateTimePicker)sender).CustomFormat = DateFormat;
            }
            else
            {
                ((DateTimePicker)sender).CustomFormat = " ";
            }
        }

        /// <summary>
        /// One handler serves three cases raised by the lookup box: filling the drop-down as the
        /// user types, a button click, and a key press. The list matches group names starting with
        /// the uppercased text, and each entry carries the name twice and then the group ID.
        /// </summary>
        private void oucComboGroup_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyDebitorCreditorGroup.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboGroup.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorGroupID"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // The button opens the group picker on the current DebitorCreditorGroupID. The
                    // first selected ID is kept, and its name is shown in the box.
                    FormDebitorCreditorGroup TmpFormDebitorCreditorGroup = new FormDebitorCreditorGroup(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface,
                        DebitorCreditorGroupID.ToString(), "", "", true);
                    if (TmpFormDebitorCreditorGroup.ShowDialog() == DialogResult.OK)
                    {
                        String[] TmpSelectedIDs = TmpFormDebitorCreditorGroup.SelectedIDs.Split(new Char[] { ',' });
                        if (TmpSelectedIDs.Length >= 0)
                        {
                            DebitorCreditorGroupID = MyORIS_Tools.GetIntValue(TmpSelectedIDs[0]);
                            oucComboGroup.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID=" + TmpSelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                        }
                    }
                }
                else
                {
                    // Return or Tab resolves the entry. A positive ID parsed from the control's
                    // Tag loads that group's name, refreshes the box through getGroupInfo, and
                    // reads the ID again from the Tag. If the result is zero, a "Record is not in
                    // table" warning is reported and the text is cleared.
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        int TmpCurentID = MyORIS_Tools.GetIntValue(oucComboGroup.Tag.ToString());
                        if (TmpCurentID > 0)
                        {
                            oucComboGroup.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID=" + TmpCurentID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                            getGroupInfo(TmpCurentID, oucComboGroup.textBox1.Text);
                            DebitorCreditorGroupID = MyORIS_Tools.GetIntValue(oucComboGroup.Tag.ToString());
                            if (DebitorCreditorGroupID == 0)
                            {
                                ActiveDatabase.ErrorAdd(51220, "", "[" + oucComboGroup.textBox1.Text + "] <T>Record is not in table.</T>", "",
                                    ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "oucComboGroup_OUCComboButtonChanged", "JaldaDor", 0);
                                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                                oucComboGroup.textBox1.Text = "";
                            }
                        }
                        else
                        {
                            // Without an ID, non-empty typed text is handed to
                            // MyPerson.DebitorCreditorGroup, and any error it records clears the
                            // box and is shown. DebitorCreditorGroupID becomes 0, and
                            // buttonOK_Click copies that value into the person.
                            if (oucComboGroup.textBox1.Text.Trim() != "")
                            {
                                MyPerson.DebitorCreditorGroup = oucComboGroup.textBox1.Text.Trim();
                                if (ActiveDatabase.ErrorsCount() != 0)
                                {
                                    oucComboGroup.textBox1.Text = "";
                                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                                }
                            }
                            DebitorCreditorGroupID = 0;
                        }
                    }
                    else
                    {
                        if (e.PressedKey == Keys.Escape)
                        {
                            // Escape restores the name of the group whose ID is stored in
                            // MyPerson.
                            oucComboGroup.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID=" + MyPerson.OA_DebitorCreditorGroupID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads a group by a positive ID, or otherwise by name; an empty name clears the box and
        /// sets its Tag to 0. On success the box shows the loaded name, with the ID in
        /// textBox1.Tag. When ActiveDatabase records an error, the error is shown and the name and
        /// ID are read back from the table for IDvalue.
        /// </summary>
        private void getGroupInfo(int IDvalue, string GroupName)
        {
            if (IDvalue > 0)
            {
                MyDebitorCreditorGroup.Get(IDvalue, ActiveDatabase, true);
            }
            else
            {
                if (GroupName == "")
                {
                    oucComboGroup.textBox1.Text = "";
                    oucComboGroup.textBox1.Tag = 0;
                    return;
                }
                MyDebitorCreditorGroup.Get(GroupName, ActiveDatabase, true);
            }
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                oucComboGroup.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID=" + IDvalue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                oucComboGroup.textBox1.Tag = MyORIS_Tools.GetValue("OA_DebitorCreditorGroupID", "OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID=" + IDvalue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                return;
            }
            else
            {
                oucComboGroup.textBox1.Text = MyDebitorCreditorGroup.Name;
                oucComboGroup.textBox1.Tag = MyDebitorCreditorGroup.ID;
            }
        }

        /// <summary>
        /// выбор или добавление Города
        /// </summary>
        private void oucComboButtonCity_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // Lookup for the main city box, built like the group lookup. Picking a city also sets
            // the country: the city's OA_CountryID becomes CountryID, and the country's name fills
            // the country box. For example, a city stored with country ID 3 sets CountryID to 3
            // and shows that country's name.
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyCity.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCity.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CityID"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    // The picker opens on the current CityID, and the first selected ID wins.
                    FormCity TmpFormCity = new FormCity(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, CityID.ToString(), "", "", true);
                    if (TmpFormCity.ShowDialog() == DialogResult.OK)
                    {
                        String[] TmpSelectedIDs = TmpFormCity.SelectedIDs.Split(new Char[] { ',' });
                        if (TmpSelectedIDs.Length >= 0)
                        {
                            CityID = MyORIS_Tools.GetIntValue(TmpSelectedIDs[0]);
                            oucComboButtonCity.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + TmpSelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                            CountryID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_CountryID", "OA_City", "OA_CityID=" + TmpSelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString());
                            oucComboButtonCountry.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                        }
                    }
                }
                else
                {
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        // Return or Tab with a positive ID from the control's Tag refreshes the
                        // box through getCityInfo, re-reads CityID from the Tag, and derives the
                        // country from it. If CityID ends up 0, the missing record is reported and
                        // the text is cleared.
                        int TmpCurentID = MyORIS_Tools.GetIntValue(oucComboButtonCity.Tag.ToString());
                        if (TmpCurentID > 0)
                        {
                            getCityInfo(TmpCurentID, oucComboButtonCity.textBox1.Text);
                            CityID = MyORIS_Tools.GetIntValue(oucComboButtonCity.Tag.ToString());
                            CountryID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_CountryID", "OA_City", "OA_CityID=" + CityID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString());
                            oucComboButtonCountry.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                            if (CityID == 0)
                            {
                                ActiveDatabase.ErrorAdd(51147, "", "[" + oucComboButtonCity.textBox1.Text + "] <T>Record is not in table.</T>", "",
                                    ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "oucComboButtonCity_OUCComboButtonChanged", "JaldaDor", 0);
                                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                                oucComboButtonCity.textBox1.Text = "";
                            }
                        }
                        else
                        {
                            // Typed text without an ID is passed to MyPerson.CityName, and any
                            // error it records clears the box. CityID becomes 0 in both cases.
                            if (oucComboButtonCity.textBox1.Text.Trim() != "")
                            {
                                MyPerson.CityName = oucComboButtonCity.textBox1.Text.Trim();
                                if (ActiveDatabase.ErrorsCount() != 0)
                                {
                                    oucComboButtonCity.textBox1.Text = "";
                                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                                }
                            }
                            CityID = 0;
                        }
                    }
                    else
                    {
                        if (e.PressedKey == Keys.Escape)
                        {
                            // Escape restores the city and country names, CityID, CountryID and
                            // the box's Tag from the IDs stored in MyPerson, so the city and
                            // country stay consistent.
                            oucComboButtonCity.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + MyPerson.OA_CityID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                            CityID = MyPerson.OA_CityID;
                            oucComboButtonCity.textBox1.Tag = MyPerson.OA_CityID;
                            CountryID = MyPerson.OA_CountryID;
                            oucComboButtonCountry.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + MyPerson.OA_CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as getGroupInfo, for the city box: load by a positive ID or by name, clear on
        /// an empty name, and on error read the name and ID back from OA_City for IDvalue.
        /// </summary>
        private void getCityInfo(int IDvalue, string CityName)
        {
            if (IDvalue > 0)
            {
                MyCity.Get(IDvalue, ActiveDatabase, true);
            }
            else
            {
                if (CityName == "")
                {
                    oucComboButtonCity.textBox1.Text = "";
                    oucComboButtonCity.textBox1.Tag = 0;
                    return;
                }
                MyCity.Get(CityName, ActiveDatabase, true);
            }
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                oucComboButtonCity.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + IDvalue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                oucComboButtonCity.textBox1.Tag = MyORIS_Tools.GetValue("OA_CityID", "OA_City", "OA_CityID=" + IDvalue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                return;
            }
            else
            {
                oucComboButtonCity.textBox1.Text = MyCity.Name;
                oucComboButtonCity.textBox1.Tag = MyCity.ID;
            }
        }

        /// <summary>
        /// Same pattern for the country box, reading back from OA_Country on error.
        /// </summary>
        private void getCountryInfo(int IDvalue, string CountryName)
        {
            if (IDvalue > 0)
            {
                MyCountry.Get(IDvalue, ActiveDatabase, true);
            }
            else
            {
                if (CountryName == "")
                {
                    oucComboButtonCountry.textBox1.Text = "";
                    oucComboButtonCountry.textBox1.Tag = 0;
                    return;
                }
                MyCountry.Get(CountryName, ActiveDatabase, true);
            }
            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                oucComboButtonCountry.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + IDvalue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                oucComboButtonCountry.textBox1.Tag = MyORIS_Tools.GetValue("OA_CountryID", "OA_Country", "OA_CountryID=" + IDvalue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                return;
            }
            else
            {
                oucComboButtonCountry.textBox1.Text = MyCountry.Name;
                oucComboButtonCountry.textBox1.Tag = MyCountry.ID;
            }
        }

        /// <summary>
        /// The drop-down lists stored comments containing the typed text, ordered by comment, with
        /// apostrophes doubled for the literal. Display and value are both the comment text. There
        /// is no key branch, so typed text is saved unchanged from the box in buttonOK_Click.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + oucComboButtonComment.textBox1.Text.ToUpper().Replace("'", "''") + "%'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                int CBoxIndex = 0;
                for (CBoxIndex = 0; CBoxIndex < ListForBrows.Rows.Count; CBoxIndex++)
                {
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[CBoxIndex]["Comment"].ToString(), ListForBrows.Rows[CBoxIndex]["Comment"].ToString() });
                }
            }
            else
            {
                if (e.ButtonClicked)
                {
                    FormComments TmpFormComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "", "", "", true);
                    if (TmpFormComments.ShowDialog() == DialogResult.OK)
                    {
                        // Each selected comment is appended in SelectedIDs order, separated by a
                        // space. For example, a box holding "A" with selected comments "B" then
                        // "C" ends as "A B C", and the caret then moves to the end.
                        String[] TmpSelectedIDs = TmpFormComments.SelectedIDs.Split(new Char[] { ',' });
                        for (int i = 0; i < TmpSelectedIDs.Length; i++)
                        {
                            if (oucComboButtonComment.textBox1.Text == "")
                            {
                                oucComboButtonComment.textBox1.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + TmpSelectedIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                            }
                            else
                            {
                                oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + TmpSelectedIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                            }
                        }
                        oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Wired to the bank grid's delete events in InitializeComponent. The bodies are empty, so
        /// deletion uses only the grid's own behaviour.
        /// </summary>
        private void dataTreeGridViewBankAccounts_BeforeStartDelete(object sender, BeforeStartDeleteArgs e)
        {

        }

        private void dataTreeGridViewBankAccounts_BeforeDelete(object sender, BeforeDeleteArgs e)
        {

        }

        private void dataTreeGridViewBankAccounts_AfterEndDelete(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The address grid's "City" and "Country" cells open their picker on the row's current ID.
        /// After OK, the name of the first selected record goes into the cell; the row's ID columns
        /// are not set here.
        /// </summary>
        private void dataTreeGridViewAddresses_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            int ControlPersonID = 0;
            switch (e.ColumnName)
            {
                case "City":
                    {
                        ControlPersonID = MyORIS_Tools.GetIntValue(MyPerson.PersonAddressesView.Rows[e.RowIndex]["OA_CityID"].ToString());
                        FormCity TmpFormCity = new FormCity(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ControlPersonID.ToString(), ""
                                                                         , "", true);
                        if (TmpFormCity.ShowDialog() == DialogResult.OK)
                        {
                            String[] TmpSelectedIDs = TmpFormCity.SelectedIDs.Split(new Char[] { ',' });
                            if (TmpSelectedIDs.Length >= 0)
                            {
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + TmpSelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                            }
                        }
                        break;
                    }
                case "Country":
                    {
                        ControlPersonID = MyORIS_Tools.GetIntValue(MyPerson.PersonAddressesView.Rows[e.RowIndex]["OA_CountryID"].ToString());
                        FormCountry TmpFormCountry = new FormCountry(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ControlPersonID.ToString(), ""
                                                                         , "", true);
                        if (TmpFormCountry.ShowDialog() == DialogResult.OK)
                        {
                            String[] TmpSelectedIDs = TmpFormCountry.SelectedIDs.Split(new Char[] { ',' });
                            if (TmpSelectedIDs.Length >= 0)
                            {
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + TmpSelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                            }
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }            
        }

        /// <summary>
        /// Drop-down lists for the address grid's "City" and "Country" cells: names starting with
        /// the uppercased cell text, capped at ComboButtonListItemsCount rows, with the name as
        /// both display and value.
        /// </summary>
        private void dataTreeGridViewAddresses_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "City":
                    {
                        int cI = 0;
                        e.ComboList.Clear();
                        if (!MyCity.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (cI = 0; cI < ListForBrows.Rows.Count; cI++)
                        {
                            e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[cI]["Name"].ToString(), ListForBrows.Rows[cI]["Name"].ToString() });
                        }
                        break;
                    }
                case "Country":
                    {
                        int cI = 0;
                        e.ComboList.Clear();
                        if (!MyCountry.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }

                        for (cI = 0; cI < ListForBrows.Rows.Count; cI++)
                        {
                            e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[cI]["Name"].ToString(), ListForBrows.Rows[cI]["Name"].ToString() });
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }            
            }
        }

        /// <summary>
        /// Shows whatever errors the bank grid's update left in ActiveDatabase.
        /// </summary>
        private void dataTreeGridViewBankAccounts_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Country lookup, built like the city one but with no effect on the city. Return or Tab
        /// with a positive ID from the control's Tag refreshes the box through getCountryInfo and
        /// re-reads CountryID, reporting a zero result. Typed text without an ID goes to
        /// MyPerson.CountryName and resets CountryID to 0. Escape restores the name for the country
        /// ID stored in MyPerson.
        /// </summary>
        private void oucComboButtonCountry_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyCountry.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCountry.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CountryID"].ToString() });
                }
            }
            else
                if (e.ButtonClicked)
                {
                    // The picker opens on the current CountryID, and the first selected ID wins.
                    FormCountry TmpFormCountry = new FormCountry(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, CountryID.ToString(), "", "", true);
                    if (TmpFormCountry.ShowDialog() == DialogResult.OK)
                    {
                        String[] TmpSelectedIDs = TmpFormCountry.SelectedIDs.Split(new Char[] { ',' });
                        if (TmpSelectedIDs.Length >= 0)
                        {
                            CountryID = MyORIS_Tools.GetIntValue(TmpSelectedIDs[0]);
                            oucComboButtonCountry.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + TmpSelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                        }
                    }
                }
                else
                {
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        int TmpCurentID = MyORIS_Tools.GetIntValue(oucComboButtonCountry.Tag.ToString());
                        if (TmpCurentID > 0)
                        {
                            getCountryInfo(TmpCurentID, oucComboButtonCountry.textBox1.Text);
                            CountryID = MyORIS_Tools.GetIntValue(oucComboButtonCountry.Tag.ToString());
                            if (CountryID == 0)
                            {
                                ActiveDatabase.ErrorAdd(51212, "", "[" + oucComboButtonCountry.textBox1.Text + "] <T>Record is not in table.</T>", "",
                                    ErrorTypeENUM.ErrorType_Warning, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "oucComboButtonCountry_OUCComboButtonChanged", "JaldaDor", 0);
                                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                                oucComboButtonCountry.textBox1.Text = "";
                            }
                        }
                        else
                        {
                            if (oucComboButtonCountry.textBox1.Text.Trim() != "")
                            {
                                MyPerson.CountryName = oucComboButtonCountry.textBox1.Text.Trim();
                                if (ActiveDatabase.ErrorsCount() != 0)
                                {
                                    oucComboButtonCountry.textBox1.Text = "";
                                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                                }
                            }
                            CountryID = 0;
                        }
                    }
                    else
                    {
                        if (e.PressedKey == Keys.Escape)
                        {
                            oucComboButtonCountry.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + MyPerson.OA_CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                        }                        
                    }
                }
        }

        /// <summary>
        /// Writes the chosen sale price type straight into MyPerson; buttonOK_Click does not copy
        /// it. The guard skips the DataSource binding in FillItemsSalePticeTypes, and the blank
        /// first item stores 0.
        /// </summary>
        private void comboBoxSalePriceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated)
            {
                return;
            }
            MyPerson.OA_SalePriceTypesID = MyORIS_Tools.GetIntValue(comboBoxSalePriceType.SelectedValue.ToString());
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Runs after the close has been confirmed. Helpers, business objects and grids are
        /// disposed here, except a Person supplied by the caller, which the caller still owns. A
        /// forced garbage collection runs only when the database's EnableLaunchGCC setting is "1".
        /// </summary>
        private void FormPersonUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            // очистка памяти
            ListForBrows = null;
            MyVELVETRO_Tools.Dispose();
            MyORIS_Tools.Dispose();
            if (!BOPersonIsExternal)
            {
                MyPerson.Dispose();
            }
            MyBanks.Dispose();
            MyDebitorCreditorGroup.Dispose();
            MyCity.Dispose();
            MyCountry.Dispose();
            MyComments.Dispose();
            MySalePriceTypes.Dispose();
            MyAccount.Dispose();
            MyGender.Dispose();

            dataTreeGridViewBankAccounts.Dispose();
            dataTreeGridViewAddresses.Dispose();
            dataTreeGridViewPhones.Dispose();
            dataTreeGridViewLegalIdentifiers.Dispose();
            dataTreeGridViewEmploymentHistory.Dispose();
            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Writes IsForeigner into MyPerson at once and moves the VAT combo. Unticking selects item
        /// 1, which is enum value 0; ticking selects the person's stored VAT type plus one, so a
        /// stored VATType of 2 gives item 3. The new index raises
        /// comboBoxVATType_SelectedIndexChanged, which updates the tax block.
        /// </summary>
        private void checkBoxIsForeigner_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated)
            {
                return;
            }
            MyPerson.IsForeigner = checkBoxIsForeigner.Checked;
            int IndexToComboBox = 0;
            if (!checkBoxIsForeigner.Checked)
            {
                IndexToComboBox = 0;
            }
            else
            {
                // MyPerson.VATType changes only in buttonOK_Click, so this is the type loaded with
                // the person, not a selection made since then.
                IndexToComboBox = (int)MyPerson.VATType;
            }
            comboBoxVATType.SelectedIndex = IndexToComboBox + 1;
            MyVELVETRO_Tools.AlarmIsReaqired(comboBoxVATType, false);
        }

        private void comboBoxVATType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated)
            {
                return;
            }
            // Any VAT type other than Undefined clears both tax boxes. Their handlers then write
            // false into MyPerson straight away.
            if (comboBoxVATType.SelectedIndex - 1 != (int)VATTypeENUM.Undefined)
            {
                checkBoxIncomeTax.Checked = false;
                checkBoxAccumulatedPension.Checked = false;
            }
            DisableBeTaxed();
        }

        /// <summary>
        /// включение/выключение блока "Be taxed"
        /// </summary>
        private void DisableBeTaxed()
        {
            // The tax block is enabled only for VATTypeENUM.Undefined, the type Person.Update stores
            // the taxes for. This runs at load and after every VAT change.
            if (comboBoxVATType.SelectedIndex - 1 == (int)VATTypeENUM.Undefined)
            {
                checkBoxIncomeTax.Enabled = true;
                oucNumericTextBoxIncomeTaxRate.Enabled = true;
                labelIncomeTaxRate.Enabled = true;
                checkBoxAccumulatedPension.Enabled = true;
                labelBeTaxed.Enabled = true;
            }
            else
            {
                checkBoxIncomeTax.Enabled = false;
                oucNumericTextBoxIncomeTaxRate.Enabled = false;
                labelIncomeTaxRate.Enabled = false;
                checkBoxAccumulatedPension.Enabled = false;
                labelBeTaxed.Enabled = false;
            }
        }

        /// <summary>
        /// Has no FormAlreadyActivated guard, so it also runs while Init loads the boxes. It writes
        /// IncomeTax into MyPerson, enables the pension box only while income tax is ticked, and
        /// re-syncs the pension box from MyPerson. Setting Checked to its current value raises no
        /// CheckedChanged, so the two handlers do not loop. For example, unticking income tax
        /// leaves a ticked pension box ticked but disabled.
        /// </summary>
        private void checkBoxIncomeTax_CheckedChanged(object sender, EventArgs e)
        {
            MyPerson.IncomeTax = checkBoxIncomeTax.Checked;
            checkBoxAccumulatedPension.Enabled = checkBoxIncomeTax.Checked;
            checkBoxAccumulatedPension.Checked = MyPerson.AccumulatedPension;
        }

        /// <summary>
        /// Writes AccumulatedPension into MyPerson, then sets the income tax box from
        /// MyPerson.IncomeTax. Its own handler keeps that value equal to the box, so no further
        /// event follows.
        /// </summary>
        private void checkBoxAccumulatedPension_CheckedChanged(object sender, EventArgs e)
        {
            MyPerson.AccumulatedPension = checkBoxAccumulatedPension.Checked;
            checkBoxIncomeTax.Checked = MyPerson.IncomeTax;
        }

        /// <summary>
        /// The parent account lookup writes OA_AccountsID straight into MyPerson, and
        /// buttonOK_Click leaves that value alone. Both the drop-down and the picker limit accounts
        /// to those with no OA_ItemsID and no OA_DebitorCreditorID whose account number starts
        /// with, or whose name contains, the typed text. List entries are ordered by account, show
        /// "Account - Name", and carry the account number.
        /// </summary>
        private void oucComboButtonRegisterParentAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND (UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonRegisterParentAccount.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonRegisterParentAccount.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')", "[Account]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString() });
                }
            }
            else if (e.ButtonClicked)
                {
                    // The XML passes the same conditions to FormAccounts twice: once as a WHERE
                    // string and once as per-field criteria built from the typed text.
                    FormAccounts TmpFormAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "",
                        "<MainInfo SQL_WHERESring=\"[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND ([Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonRegisterParentAccount.textBox1.Text) + "%' ESCAPE '╚' OR [Name] LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonRegisterParentAccount.textBox1.Text) + "%' ESCAPE '╚') \" SQL_WHEREManual=\"False\">" + 
                        "  <Fields>" +
                        "    <Field FieldName=\"Account\">" +
                        "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + oucComboButtonRegisterParentAccount.textBox1.Text + "\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"Name\">" +
                        "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + oucComboButtonRegisterParentAccount.textBox1.Text + "\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_ItemsID\">"+
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />"+
                        "    </Field>"+
                        "    <Field FieldName=\"OA_DebitorCreditorID\">"+
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />"+
                        "    </Field>"+
                        "  </Fields>"+
                        "</MainInfo>",
                        "", true, true);
                    if (TmpFormAccounts.ShowDialog() == DialogResult.OK)
                    {
                        String[] TmpSelectedIDs = TmpFormAccounts.SelectedIDs.Split(new Char[] { ',' });
                        if (TmpSelectedIDs.Length >= 0)
                        {
                            MyPerson.OA_AccountsID = MyORIS_Tools.GetIntValue(TmpSelectedIDs[0]);
                            oucComboButtonRegisterParentAccount.textBox1.Text = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + TmpSelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();
                        }
                    }
                }
                else
                {
                    // Return or Tab looks up the typed account number. On error the message is
                    // shown and OA_AccountsID keeps its value; an empty box sets it to 0.
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        if (oucComboButtonRegisterParentAccount.textBox1.Text != "")
                        {
                            MyAccount.Get(oucComboButtonRegisterParentAccount.textBox1.Text, ActiveDatabase, true);
                            if (ActiveDatabase.IsError())
                            {
                                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.LocRM.BaseName, true);
                                return;
                            }
                            MyPerson.OA_AccountsID = MyAccount.ID;
                        }
                        else
                        {
                            MyPerson.OA_AccountsID = 0;
                        }
                    }
                }
        }

        /// <summary>
        /// The employment history tab's toolbar, wired to the same three grid actions as the other
        /// tabs.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            dataTreeGridViewEmploymentHistory.InsertNewRecord();
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            dataTreeGridViewEmploymentHistory.StartEditing();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            dataTreeGridViewEmploymentHistory.DeleteMarkedRecords();
        }

        /// <summary>
        /// Gender lookup, like the parent account one, writes OA_GenderID straight into MyPerson.
        /// The drop-down lists gender names containing the uppercased text, ordered by name, and
        /// the picker stores its first selected ID along with the name. Return or Tab looks up the
        /// typed name: an error clears the box and leaves OA_GenderID unchanged, and an empty box
        /// stores 0.
        /// </summary>
        private void oucComboButtonGender_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyGender.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "(UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonGender.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonGender.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')", "[Name]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString() });
                }
            }
            else
                if (e.ButtonClicked)
                {
                    FormGender TmpFormGender = new FormGender(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, "", "", "", true);
                    if (TmpFormGender.ShowDialog() == DialogResult.OK)
                    {
                        String[] TmpSelectedIDs = TmpFormGender.SelectedIDs.Split(new Char[] { ',' });
                        if (TmpSelectedIDs.Length >= 0)
                        {
                            MyPerson.OA_GenderID = MyORIS_Tools.GetIntValue(TmpSelectedIDs[0]);
                            oucComboButtonGender.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Gender", "OA_GenderID=" + TmpSelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString();                            
                        }
                    }
                }
                else
                {
                    if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                    {
                        if (oucComboButtonGender.textBox1.Text != "")
                        {
                            MyGender.Get(oucComboButtonGender.textBox1.Text, ActiveDatabase, false);
                            if (ActiveDatabase.IsError())
                            {
                                oucComboButtonGender.textBox1.Text = "";
                                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, this.LocRM.BaseName, true);
                                return;
                            }
                            MyPerson.OA_GenderID = MyGender.ID;
                        }
                        else
                        {
                            MyPerson.OA_GenderID = 0;
                        }
                    }
                }
        }
    }
}
