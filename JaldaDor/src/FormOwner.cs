/*
 * Edits the single owner record held by an Owner business object and, on save, hands the chosen
 * owner data back to the caller through public fields. A constructor stores the database and its
 * connection, then Init fills the header fields. Load restores form options, binds three grids
 * (bank accounts, addresses, phones) to the owner's views, translates the form and fills the VAT
 * list. Only after all that does it create the dirty tracker, which both save and closing consult.
 * City and country come from combo-buttons that query lookup tables by prefix or open picker
 * dialogs, keeping CityID and CountryID in step with the text. Saving writes the owner first, then
 * copies the header and the current grid row of the active tab into the public fields before
 * closing with OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Data.SqlServerCe;
using System.IO;
using System.Data.SqlClient;

using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;



namespace JaldaDor
{
    public partial class FormOwner : Form
    {
        /// <summary>
        /// Owner ID handed back to the caller; set to 1 in both constructors and overwritten from
        /// the owner object at the end of a successful save.
        /// </summary>
        public int ID;
        /// <summary>
        /// Row IDs to preselect in the bank, phone and address grids when the form opens; -1 means
        /// no row is preselected.
        /// </summary>
        public int ChildID_Bank;
        public int ChildID_Phone;
        public int ChildID_Address;

        public int UpdateAction; 

        /// <summary>
        /// Output fields filled from the header controls by buttonOK_Click just before the form
        /// closes with OK; callers read them after the dialog returns.
        /// </summary>
        public string OwnerCode;
        public string OwnerName;
        public string OwnerAddress;
        public string OwnerCity;
        public string OwnerCountry;
        public string OwnerZip;
        public string OwnerFirstPerson;
        public string OwnerSecondPerson;
        /// <summary>
        /// Stored as the VAT combo index minus one, the same offset used to map the list back onto
        /// VATTypeENUM.
        /// </summary>
        public int OwnerVATType;

        /// <summary>
        /// Set on save: -1 when the bank tab is not active, 0 when it is active with no current
        /// row, otherwise taken from the current bank row.
        /// </summary>
        public int OA_OwnerBankAccountsID; 
        /// <summary>
        /// City and country IDs for the header. They are loaded from the owner and changed by the
        /// city and country combo-buttons. On a save with the address tab active, the chosen
        /// address row's IDs replace them, but only after the owner has already been written.
        /// </summary>
        public int CityID;
        public int CountryID;
        public int OA_BanksID;
        public string OwnerBankCode;
        public string OwnerBankName;
        public string OwnerBankAccount;
        public string OwnerBankCurrency;
        public int OwnerBankOA_CurrenciesID;
        public string OwnerRelatedAccountingAccount;
        public string OwnerRelatedAccountingAccountName; 

        /// <summary>
        /// Set on save: -1 when the address tab is not active, 0 when it is active but no address
        /// cell is current, otherwise the ID from the current address row.
        /// </summary>
        public int OA_OwnerAddressesID; 

        /// <summary>
        /// Set to -1 on save when the phones tab is not active; with the phones tab active and a
        /// row current it takes that row's ID.
        /// </summary>
        public int OA_OwnerPhonesID = 0; 
        public string OwnerPhone;

        /// <summary>
        /// Address text returned to the caller: the header address, city and country, replaced by
        /// the current address row's values on the address tab; blank city or country cells keep
        /// the header text.
        /// </summary>
        public string OwnerSelectedAddress;
        public string OwnerSelectedCity; 
        public string OwnerSelectedCountry; 


        /// <summary>
        /// Helper and business objects created per form and disposed in FormOwner_FormClosed;
        /// MyOwner holds the record and the three child views the grids are bound to.
        /// </summary>
        private VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private Owner MyOwner = new Owner();
        private Banks MyBanks = new Banks();
        private Account MyAccount = new Account();
        private City MyCity = new City();
        private Country MyCountry = new Country();
        private Currency MyCurrency = new Currency();

        /// <summary>
        /// Set by TranslateForm in Load; buttonOK_Click reads its BaseName when reporting a failed
        /// save, so save relies on Load having run.
        /// </summary>
        private ResourceManager LocRM;

        private DataBase ActiveDatabase;

        /// <summary>
        /// Created at the end of Load; buttonOK_Click and FormOwner_FormClosing both read it, so
        /// both rely on Load having completed.
        /// </summary>
        private ClassFormDirtyTracker _dirtyTracker = null;

        /// <summary>
        /// Shared buffer refilled by every ListFillData call in the combo handlers; each handler
        /// copies its rows out straight after the query.
        /// </summary>
        private DataTable ListForBrows = new DataTable();

        /// <summary>
        /// Decides which of the two connections is copied from the database object; only the
        /// matching one is set.
        /// </summary>
        private bool isDBCompactEdition;
        private SqlConnection DBConnection;
        private SqlCeConnection DBCeConnection;

        private OA_InterfaceOptions.DORVOTRO_Interface MyORIS_Interface;

        /// <summary>
        /// Simple constructor: no child row is preselected and the form always shows in the
        /// taskbar. A call with exactly three arguments binds here rather than to the longer
        /// overload, because C# prefers the candidate that needs no default values.
        /// </summary>
        public FormOwner(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = 1; 

            ID = 1;

            if (isDBCompactEdition)
            { DBCeConnection = pActiveDatabase.DBCeConnection; }
            else
            { DBConnection = pActiveDatabase.DBConnection; }

            MyORIS_Interface = pORIS_Interface;

            ChildID_Bank = -1;
            ChildID_Phone = -1;
            ChildID_Address = -1; 

            InitializeComponent();

            ShowInTaskbar = true;

            // Init failures are queued on the database error list instead of being thrown;
            // FormOwner_Load shows queued errors once the form loads.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }

        }

        /// <summary>
        /// Opens on a given tab and preselects child rows by ID. Tab indexes follow the order in
        /// which the pages were added to the tab control: bank accounts 0, addresses 1, phones 2.
        /// </summary>
        public FormOwner(OAFormShowModeENUM pOAFormShowMode, DataBase pActiveDatabase, DORVOTRO_Interface pORIS_Interface, int ActiveTabPageIndex = 0, int pChildID_Bank = -1, int pChildID_Address = -1, int pChildID_Phone = -1)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;
            UpdateAction = 1;

            ID = 1;

            if (isDBCompactEdition)
            { DBCeConnection = pActiveDatabase.DBCeConnection; }
            else
            { DBConnection = pActiveDatabase.DBConnection; }

            MyORIS_Interface = pORIS_Interface;

            InitializeComponent();

            ShowInTaskbar = false;

            // An index outside the range is ignored; for example 5 leaves the first tab selected.
            if (ActiveTabPageIndex >= 0 && ActiveTabPageIndex < tabControl1.TabPages.Count)
            { tabControl1.SelectedIndex = ActiveTabPageIndex; }

            ChildID_Bank = pChildID_Bank;
            ChildID_Phone = pChildID_Phone;
            ChildID_Address = pChildID_Address;

            // Owner here is the form's owner form, not the Owner business type; the taskbar button
            // shows only when no owner form is set at this point.
            if (Owner == null)
            { ShowInTaskbar = true; }
            else
            { ShowInTaskbar = false; }

            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name);
            }
        }
   
        /// <summary>
        /// Loads the owner from the database and copies its fields into the header controls and the
        /// CityID and CountryID fields. The VAT combo is not set here because its items are only
        /// added in Load. Returns true when it completes; any exception is left to the
        /// constructor's catch.
        /// </summary>
        private bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            MyOwner.Get(ActiveDatabase, true);

            textBoxCode.Text = MyOwner.Code;
            textBoxName.Text = MyOwner.Name;
            textBoxAddress.Text = MyOwner.Address; 

            oucComboButtonCity.textBox1.Text = MyOwner.CityName;
            oucComboButtonCountry.textBox1.Text = MyOwner.CountryName; 
            CityID = MyOwner.OA_CityID;
            CountryID = MyOwner.OA_CountryID; 

            textBoxZip.Text = MyOwner.Zip;

            textBoxFirstPerson.Text = MyOwner.FirstPerson;
            textBoxSecondPerson.Text = MyOwner.SecondPerson;

            // Each constructor calls Init once, so these focus handlers are attached once to the
            // header address, city and country boxes.
            textBoxAddress.GotFocus += new EventHandler(AddressCityCountry_GotFocus); 
            oucComboButtonCity.textBox1.GotFocus += new EventHandler(AddressCityCountry_GotFocus);
            oucComboButtonCountry.textBox1.GotFocus += new EventHandler(AddressCityCountry_GotFocus);

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Clearing the current cell of every grid is what lets save fall back to the header
        /// address, because the address branch of buttonOK_Click only reads a row when an address
        /// cell is current.
        /// </summary>
        private void AddressCityCountry_GotFocus(object sender, EventArgs e)
        {
            dataTreeGridViewAddresses.treeGridView1.CurrentCell = null;
            dataTreeGridViewBankAccounts.treeGridView1.CurrentCell = null;
            dataTreeGridViewPhones.treeGridView1.CurrentCell = null;
        }

        /// <summary>
        /// Binds the bank grid to the owner's bank-account view with insert, update, delete, find
        /// and style enabled. It then moves the cursor to the row whose OA_OwnerBankAccountsID
        /// equals ChildID_Bank. With ChildID_Bank at -1 the current cell is cleared afterwards, so
        /// no bank row counts as chosen on save.
        /// </summary>
        private void SetBankAccounts()
        {
            dataTreeGridViewBankAccounts.EnableInsert = true;
            dataTreeGridViewBankAccounts.EnableUpdate = true;
            dataTreeGridViewBankAccounts.EnableDelete = true;
            dataTreeGridViewBankAccounts.EnableFined = true;
            dataTreeGridViewBankAccounts.EnableStyle = true;

            dataTreeGridViewBankAccounts.DLL_NameForTranslate = this.GetType().Namespace; 

            dataTreeGridViewBankAccounts.SetDataSourse(MyOwner.OwnerBankAccountsView, ActiveDatabase, null, "ViewOA_OwnerBankAccounts", this.Name + "/BankAccounts", MyORIS_Interface, "", "");

            int rowIndex = 0;
            // Searches the OA_OwnerBankAccountsID column for ChildID_Bank as text; the resulting
            // row index goes straight to SetCursor, which keeps the grid's current column.
            rowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewBankAccounts.treeGridView1, "OA_OwnerBankAccountsID", ChildID_Bank.ToString(), -1, false, false);
            dataTreeGridViewBankAccounts.SetCursor(dataTreeGridViewBankAccounts.CurrentColumnIndex, rowIndex);

            if (ChildID_Bank == -1)
            {
                dataTreeGridViewBankAccounts.treeGridView1.CurrentCell = null;
            }
        }

        /// <summary>
        /// Same setup as SetBankAccounts for the phones view, keyed by OA_OwnerPhonesID and
        /// ChildID_Phone; -1 clears the current cell after positioning.
        /// </summary>
        private void SetPhones()
        {
            dataTreeGridViewPhones.EnableInsert = true;
            dataTreeGridViewPhones.EnableUpdate = true;
            dataTreeGridViewPhones.EnableDelete = true;
            dataTreeGridViewPhones.EnableFined = true;
            dataTreeGridViewPhones.EnableStyle = true;

            dataTreeGridViewPhones.DLL_NameForTranslate = this.GetType().Namespace; 

            dataTreeGridViewPhones.SetDataSourse(MyOwner.OwnerPhonesView, ActiveDatabase, null, "ViewOA_OwnerPhones", this.Name + "/Phones", MyORIS_Interface, "", "");

            int rowIndex = 0;
            rowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewPhones.treeGridView1, "OA_OwnerPhonesID", ChildID_Phone.ToString(), -1, false, false);
            dataTreeGridViewPhones.SetCursor(dataTreeGridViewPhones.CurrentColumnIndex, rowIndex);

            if (ChildID_Phone == -1)
            {
                dataTreeGridViewPhones.treeGridView1.CurrentCell = null;
            }
          
        }

        /// <summary>
        /// Binds the address grid like the other two, but moves the cursor only when the ID is
        /// found. If ChildID_Address names a row that is not in the grid, the selection is cleared
        /// and focus goes to the header address box, so save returns the header address. With
        /// ChildID_Address at -1 and no match, nothing is changed.
        /// </summary>
        private void SetAddresses()
        {
            dataTreeGridViewAddresses.EnableInsert = true;
            dataTreeGridViewAddresses.EnableUpdate = true;
            dataTreeGridViewAddresses.EnableDelete = true;
            dataTreeGridViewAddresses.EnableFined = true;
            dataTreeGridViewAddresses.EnableStyle = true;

            dataTreeGridViewAddresses.DLL_NameForTranslate = this.GetType().Namespace; 

            dataTreeGridViewAddresses.SetDataSourse(MyOwner.OwnerAddressesView, ActiveDatabase, null, "ViewOA_OwnerAddresses", this.Name + "/Addresses", MyORIS_Interface, "", "");

            int rowIndex = 0;
            rowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewAddresses.treeGridView1, "OA_OwnerAddressesID", ChildID_Address.ToString(), -1, false, false);
            if (rowIndex == -1)
            {
                if (ChildID_Address != -1)
                {
                    dataTreeGridViewAddresses.treeGridView1.CurrentCell = null;
                    this.ActiveControl = textBoxAddress;
                }
                
            }
            else
            {
                int selectedColumnIndex = dataTreeGridViewAddresses.treeGridView1.FirstDisplayedCell.ColumnIndex;
                dataTreeGridViewAddresses.SetCursor(dataTreeGridViewAddresses.CurrentColumnIndex, rowIndex); 
            }
           
        }

        /// <summary>
        /// Saves and returns. A blank code stops everything; otherwise the header is copied into
        /// MyOwner and written if needed. The public output fields are then rebuilt from the header
        /// and from the current row of the active tab. IsDirty is cleared and the form closes with
        /// OK. If the write fails, an error is shown and the form stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Code is the only required field; text made only of spaces counts as empty.
            if (textBoxCode.Text.Trim() == "")
            {
                MyVELVETRO_Tools.AlarmIsReaqired(textBoxCode);
                  return;
            }

            Cursor.Current = Cursors.WaitCursor;

            //Insert or Edit Owner --------->
            MyOwner.Code = textBoxCode.Text;
            MyOwner.Name = textBoxName.Text;
            MyOwner.Address = textBoxAddress.Text;
            MyOwner.OA_CityID = CityID;
            MyOwner.OA_CountryID = CountryID;
            MyOwner.Zip = textBoxZip.Text;
            MyOwner.FirstPerson = textBoxFirstPerson.Text;
            MyOwner.SecondPerson = textBoxSecondPerson.Text;
            // Combo index minus one gives the enum value: index 0 maps to -1 and index 3 to 2,
            // matching how Load filled the list.
            MyOwner.VATType = (VATTypeENUM)(comboBoxVATType.SelectedIndex - 1);

            // A record whose UpdateAction is not an update is always written, and an existing one
            // only when the tracker reports a change. So pressing Save on an untouched form skips
            // the database write but still returns OK.
            if (MyOwner.UpdateAction != ActionTypeENUM.ActionType_Update || (MyOwner.UpdateAction == ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
            {
                if (MyOwner.Update() == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            //Insert or Edit Owner <---------

            OA_OwnerBankAccountsID = 0;
            // These zero defaults are what the caller gets when the matching tab is active but has
            // no current row.
            OA_BanksID = 0;
            OA_OwnerAddressesID = 0;

            OwnerCode = textBoxCode.Text;
            OwnerName = textBoxName.Text;
            OwnerAddress = textBoxAddress.Text;
            OwnerCity = oucComboButtonCity.textBox1.Text;
            OwnerCountry = oucComboButtonCountry.textBox1.Text;
            OwnerZip = textBoxZip.Text;
            OwnerFirstPerson = textBoxFirstPerson.Text;
            OwnerSecondPerson = textBoxSecondPerson.Text;
            OwnerVATType = comboBoxVATType.SelectedIndex - 1;

            // Text outputs start empty, so when no bank row is chosen the caller receives blank
            // strings rather than null.
            OwnerBankCode = "";
            OwnerBankName = "";
            OwnerBankAccount = "";
            OwnerRelatedAccountingAccount = "";
            OwnerRelatedAccountingAccountName = "";
            OwnerSelectedAddress = "";

            OwnerBankCurrency = "";
            OwnerBankOA_CurrenciesID = 0;
            
            // Each tab block has its own try with an empty catch. A missing column or null cell
            // stops only that block, keeping the values it had already set, and the save still
            // completes.
            try
            {
                // Bank ----------------->
                if (tabControl1.SelectedIndex == 0)
                {
                    // Bank accounts are tab index 0; CurrentRowIndex only checks that a row
                    // exists, while the values are read through CurrentRow.
                    if (dataTreeGridViewBankAccounts.CurrentRowIndex >= 0)
                    {
                        // IDs are parsed with GetIntValue from the cell text; display columns are
                        // read by their captions, such as "Bank code" and "Related accounting
                        // name".
                        OA_OwnerBankAccountsID = MyORIS_Tools.GetIntValue(dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["OA_OwnerBankAccountsID"].Value.ToString());
                        OA_BanksID = MyORIS_Tools.GetIntValue(dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["OA_BanksID"].Value.ToString());
                        OwnerBankCode = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Bank code"].Value.ToString(); 
                        OwnerBankName = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Bank name"].Value.ToString();
                        OwnerBankAccount = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Account"].Value.ToString();
                        OwnerRelatedAccountingAccount = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Related accounting account"].Value.ToString();
                        OwnerRelatedAccountingAccountName = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Related accounting name"].Value.ToString();
                        OwnerBankAccount = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Account"].Value.ToString();

                        OwnerBankCurrency = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Currency"].Value.ToString();
                        OwnerBankOA_CurrenciesID = MyORIS_Tools.GetIntValue(dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["OA_CurrenciesID"].Value.ToString());
                        
                       
                    }
                }
                else
                { OA_OwnerBankAccountsID = -1; }
            }
            catch
            { }
            // <-----------------

            try
            {
                //Address -------------------->
                OA_OwnerAddressesID = 0;
                // Header address, city and country are the defaults, kept when the address tab is
                // not active or no address cell is current.
                OwnerSelectedAddress = textBoxAddress.Text;
                OwnerSelectedCity = oucComboButtonCity.textBox1.Text; 
                OwnerSelectedCountry = oucComboButtonCountry.textBox1.Text;

                // Addresses are tab index 1 because that page was added second to the tab control.
                if (tabControl1.SelectedIndex == 1)
                {
                    // CurrentCell must also be set; SetAddresses and the header-box focus handler
                    // clear it to mean that no address row is chosen.
                    if (dataTreeGridViewAddresses.CurrentRowIndex >= 0 && dataTreeGridViewAddresses.treeGridView1.CurrentCell != null)
                    {
                        OA_OwnerAddressesID = MyORIS_Tools.GetIntValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["OA_OwnerAddressesID"].Value.ToString());
                        // CityID and CountryID are overwritten only here, after MyOwner.Update, so
                        // the saved owner keeps the header city and country while the caller
                        // receives the address row's IDs.
                        CityID = MyORIS_Tools.GetIntValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["OA_CityID"].Value.ToString());
                        CountryID = MyORIS_Tools.GetIntValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["OA_CountryID"].Value.ToString());
                      
                        OwnerSelectedAddress = dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["Address"].Value.ToString();

                        // Blank Country or City cells leave the header text in place; a row with a
                        // blank City and a filled Country returns the header city with the row's
                        // country.
                        if (MyORIS_Tools.GetStringValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["Country"].Value.ToString()) != "")
                        { OwnerSelectedCountry = dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["Country"].Value.ToString(); }

                        if (MyORIS_Tools.GetStringValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["City"].Value.ToString()) != "")
                        { OwnerSelectedCity = dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["City"].Value.ToString(); }
                    }
                }
                else
                { OA_OwnerAddressesID = -1; }
            }
            catch
            { }
            //<----------------------

            try
            {
                //Phone -------------------->
                if (tabControl1.SelectedIndex == 2)
                {
                    // Phones are tab index 2, the third page added to the tab control.
                    if (dataTreeGridViewPhones.CurrentRowIndex >= 0)
                    {
                        OA_OwnerPhonesID = MyORIS_Tools.GetIntValue(dataTreeGridViewPhones.treeGridView1.Rows[dataTreeGridViewPhones.treeGridView1.CurrentRow.Index].Cells["OA_OwnerPhonesID"].Value.ToString());
                        OwnerPhone = dataTreeGridViewPhones.treeGridView1.Rows[dataTreeGridViewPhones.treeGridView1.CurrentRow.Index].Cells["Phone"].Value.ToString();
                    }
                }
                else
                { OA_OwnerPhonesID = -1; }
              
            }
            catch
            { }
            //<----------------------

            ID = MyOwner.ID;
            // Cleared before Close so FormOwner_FormClosing does not ask to discard changes that
            // were just saved.
            _dirtyTracker.IsDirty = false;

            DialogResult = DialogResult.OK;
            Close();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Plain close; FormOwner_FormClosing still asks for confirmation when the tracker reports
        /// changes.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }


    

        /// <summary>
        /// Steps run in this order: form options are restored, errors queued by the constructor are
        /// shown, the three grids are bound and the form is translated. Then the VAT list is
        /// filled, and the dirty tracker is created last, after every control holds its loaded
        /// value.
        /// </summary>
        private void FormOwner_Load(object sender, EventArgs e)
        {
            // Form options -------->
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Shows errors that Init put on the list through the constructor's catch.
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true); 

            SetBankAccounts(); 
            SetAddresses();
            SetPhones();
            // <---------

            // Translate --------------->
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyORIS_Interface, toolTip1, false);

            // Four items for enum values -1 to 2, each translated from the enum name, so an item's
            // position is its value plus one.
            comboBoxVATType.Items.Clear(); 
            for (int i = -1; i < 3; i++)
            {
                comboBoxVATType.Items.Add(MyVELVETRO_Tools.TranslateString(((VATTypeENUM)i).ToString(), LocRM, "", ""));
            }
            // For example, an owner with VATType 0 selects index 1.
            comboBoxVATType.SelectedIndex = (int)MyOwner.VATType + 1;
            // <-----------------

            _dirtyTracker = new ClassFormDirtyTracker(this);
        }

        /// <summary>
        /// Cancels the close when there are unsaved changes and the user does not confirm.
        /// Otherwise it saves the three grid layouts and the form options, then clears the dirty
        /// flag.
        /// </summary>
        private void FormOwner_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty && MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text) == false)
            {
                e.Cancel = true;
                return;
            }

            dataTreeGridViewBankAccounts.SaveGridStyle();
            dataTreeGridViewAddresses.SaveGridStyle(); 
            dataTreeGridViewPhones.SaveGridStyle(); 

            // Save form options <-------
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);
            // Save form options <-------

            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// KeyPreview is on in the designer code, so the form sees keys before the focused control.
        /// Escape closes the form and Enter runs the full save, each only when
        /// DetectFocusOnFormControll returns true for this form.
        /// </summary>
        private void FormOwner_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Enter && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Called with null sender and arguments; buttonOK_Click does not use either.
                buttonOK_Click(null, null);
            }

        }

        /// <summary>
        /// Toolbar buttons forward to the grid; a newly inserted row goes straight into editing
        /// through the AfterInsert handler.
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
        /// Puts a freshly inserted bank row into edit mode at once.
        /// </summary>
        private void dataTreeGridViewBankAccounts_AfterInsert(object sender, AfterInsertArgs e)
        {
            dataTreeGridViewBankAccounts.StartEditing(); 
        }

        /// <summary>
        /// Supplies the drop-down for a bank grid cell as the user types. The typed text is
        /// upper-cased, passed through CorrectForTSQLLike and used as a case-insensitive prefix
        /// filter with '╚' as the LIKE escape character. At most ComboButtonListItemsCount rows
        /// come back. Each list row holds the shown text and the value for the cell; code B1 named
        /// Main shows as "B1 - Main" and stores "B1".
        /// </summary>
        private void dataTreeGridViewBankAccounts_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Bank code":
                    {
                        e.ComboList.Clear();
                        // On a query failure the list stays empty and the error is shown.
                        if (MyBanks.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Code]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'") == false)
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }

                        for (int i = 0; i < ListForBrows.Rows.Count; i++)
                        {
                            e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString() });
                        }
                        break;
                    }
                // Same pattern against accounts: shown as the account and its name, storing the
                // account number.
                case "Related accounting account":
                    {
                        e.ComboList.Clear();
                        if (MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'") == false)
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }

                        for (int i = 0; i < ListForBrows.Rows.Count; i++)
                        {
                            e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString() });
                        }
                        break;
                    }
                // Currency codes are matched, shown and stored the same way.
                case "Currency":
                    {
                        e.ComboList.Clear();
                        if (MyCurrency.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Currency]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'") == false)
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (int i = 0; i < ListForBrows.Rows.Count; i++)
                        {
                            e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Currency"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Currency"].ToString() }); 
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Opens a picker dialog for the clicked bank grid cell, preselecting the ID held in the
        /// same row of OwnerBankAccountsView; this relies on grid row indexes lining up with view
        /// rows. The local ID hides the form's ID field, so the owner ID is untouched.
        /// </summary>
        private void dataTreeGridViewBankAccounts_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            int ID = 0;
            switch (e.ColumnName)
            {
                case "Bank code":
                    {
                        ID = MyORIS_Tools.GetIntValue(MyOwner.OwnerBankAccountsView.Rows[e.RowIndex]["OA_BanksID"].ToString());
                        FormBanks FBa = new FormBanks(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ID.ToString());
                        if (FBa.ShowDialog() == DialogResult.OK)
                        {
                            // SelectedIDs is comma-separated; only the first ID is used, and its
                            // code is looked up and typed into the cell editor.
                            string[] SelectedValues = FBa.SelectedIDs.Split(',');
                            if (SelectedValues.Length >= 0)
                            {
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Code", "OA_Banks", "OA_BanksID=" + SelectedValues[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }

                        break;
                    }
                case "Related accounting account":
                    {
                        ID = MyORIS_Tools.GetIntValue(MyOwner.OwnerBankAccountsView.Rows[e.RowIndex]["OA_AccountsID"].ToString());
                        FormAccounts FAc = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ID.ToString(), "", "", true, true);

                        if (FAc.ShowDialog() == DialogResult.OK)
                        {
                            string[] SelectedValues = FAc.SelectedIDs.Split(',');
                            if (SelectedValues.Length >= 0)
                            {
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + SelectedValues[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }

                        break;
                    }
                // Currency works differently: the chosen ID is written into OA_CurrenciesID of
                // every selected row in the view, the grid is refreshed, and e.Finish ends the
                // edit instead of filling the cell text.
                case "Currency":
                    {
                        ID = MyORIS_Tools.GetIntValue(MyOwner.OwnerBankAccountsView.Rows[e.RowIndex]["OA_CurrenciesID"].ToString());
                        // The currency form receives today's date along with the row's current
                        // currency ID.
                        GalmeBex.DPCCstruct SDate = new GalmeBex.DPCCstruct();
                        SDate.Date = DateTime.Now;
                        FormCurrencies FCu = new FormCurrencies(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, SDate, ID.ToString());
                   

                        if (FCu.ShowDialog() == DialogResult.OK)
                        {
                            int[] SelectedValues = dataTreeGridViewBankAccounts.GetSelectedRowIndexes();

                            for (int i = 0; i < SelectedValues.Length; i++)
                            {
                                MyOwner.OwnerBankAccountsView.Rows[SelectedValues[i]]["OA_CurrenciesID"] = FCu.SelectedID;
                            }
                            
                            dataTreeGridViewBankAccounts.Refresh(); 
                            e.Finish = true; 

                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Public helper that moves the bank grid's current cell to the first row whose Account
        /// cell text equals BankAccount exactly, keeping the current column. Returns false when the
        /// grid is missing or empty or no row matches. If no cell is current, reading its column
        /// throws and the method also returns false.
        /// </summary>
        public bool SelectRowByBankAccount(string BankAccount)
        {
            if (dataTreeGridViewBankAccounts.treeGridView1 == null)
            { return false; }

            if (dataTreeGridViewBankAccounts.treeGridView1.Rows.Count == 0)
            { return false; }

            for (int i = 0; i < dataTreeGridViewBankAccounts.treeGridView1.Rows.Count; i++)
            {
                if (dataTreeGridViewBankAccounts.treeGridView1.Rows[i].Cells["Account"].Value.ToString() == BankAccount)
                {
                    try
                    {
                        dataTreeGridViewBankAccounts.treeGridView1.CurrentCell = dataTreeGridViewBankAccounts.treeGridView1.Rows[i].Cells[dataTreeGridViewBankAccounts.treeGridView1.CurrentCell.ColumnIndex];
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

        /// <summary>
        /// Phone and address toolbars mirror the bank toolbar: add inserts a row, update starts
        /// editing, delete removes the marked rows.
        /// </summary>
        private void toolStripButtonAddNewPhones_Click(object sender, EventArgs e)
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

        /// <summary>
        /// New phone and address rows, like bank rows, enter edit mode right after insertion.
        /// </summary>
        private void dataTreeGridViewPhones_AfterInsert(object sender, AfterInsertArgs e)
        {
            dataTreeGridViewPhones.StartEditing(); 
        }

        private void dataTreeGridViewAddresses_AfterInsert(object sender, AfterInsertArgs e)
        {
            dataTreeGridViewAddresses.StartEditing(); 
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

        /// <summary>
        /// The bank grid's delete events are wired in the designer code; these three handlers take
        /// no action.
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
        /// Drives the header city combo-button in four modes: filling the suggestion list, the
        /// browse button, Enter or Tab to confirm, and Escape to revert. Each path keeps CityID,
        /// CountryID and the country box in step with the chosen city, since a city row carries its
        /// own OA_CountryID.
        /// </summary>
        private void oucComboButtonCity_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (MyCity.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCity.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'") == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Three columns here, the third being the city ID; the confirm branch reads
                    // the chosen ID from the control's Tag.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CityID"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                // Browse opens the city picker on the current CityID. The first selected ID sets
                // CityID and the city name, then the city's country ID and country name.
                FormCity FCi = new FormCity(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, CityID.ToString());
                if (FCi.ShowDialog() == DialogResult.OK)
                {
                    string[] SelectedValues = FCi.SelectedIDs.Split(',');
                    if (SelectedValues.Length >= 0)
                    {
                        CityID = MyORIS_Tools.GetIntValue(SelectedValues[0]);
                        oucComboButtonCity.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + SelectedValues[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        CountryID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_CountryID", "OA_City", "OA_CityID=" + SelectedValues[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));

                        oucComboButtonCountry.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }
                }
            }
            else if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
            {
                // The Tag text is parsed into the city ID, and the country is derived from that
                // city. A Tag that parses to 0 means the typed name matched no city: error 51147
                // is recorded and shown, and the city text is cleared.
                int OA_CityID = 0;

                // Both values come from the same Tag text; the local only serves the zero check
                // below.
                OA_CityID = MyORIS_Tools.GetIntValue(oucComboButtonCity.Tag.ToString());
                CityID = MyORIS_Tools.GetIntValue(oucComboButtonCity.Tag.ToString());
                CountryID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_CountryID", "OA_City", "OA_CityID=" + CityID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));

                oucComboButtonCountry.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

                if (OA_CityID == 0)
                {
                    ActiveDatabase.ErrorAdd(51147, "", "[" + oucComboButtonCity.textBox1.Text + "] <T>Record is not in table.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "oucComboButtonCity_OUCComboButtonChanged", "JaldaDor");
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    oucComboButtonCity.textBox1.Text = ""; 
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape restores the saved owner's city and country, names and IDs.
                oucComboButtonCity.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + MyOwner.OA_CityID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                CityID = MyOwner.OA_CityID;
                oucComboButtonCity.textBox1.Tag = MyOwner.OA_CityID;
                CountryID = MyOwner.OA_CountryID;
                oucComboButtonCountry.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + MyOwner.OA_CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }

        }

        /// <summary>
        /// Browse buttons inside the address grid. The City and Country columns open their picker
        /// on the row's current ID, read from OwnerAddressesView at e.RowIndex, and write the name
        /// for the first selected ID into the cell editor.
        /// </summary>
        private void dataTreeGridViewAddresses_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            int ID = 0;
            switch (e.ColumnName)
            {
                case "City":
                    {
                        ID = MyORIS_Tools.GetIntValue(MyOwner.OwnerAddressesView.Rows[e.RowIndex]["OA_CityID"].ToString());
                        FormCity FC = new FormCity(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ID.ToString());
                        if (FC.ShowDialog() == DialogResult.OK)
                        {
                            string[] SelectedValues = FC.SelectedIDs.Split(',');
                            if (SelectedValues.Length >= 0)
                            {
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + SelectedValues[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }
                        break;
                    }
                case "Country":
                    {
                        ID = MyORIS_Tools.GetIntValue(MyOwner.OwnerAddressesView.Rows[e.RowIndex]["OA_CountryID"].ToString());
                        FormCountry FCo = new FormCountry(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ID.ToString());
                       
                        if (FCo.ShowDialog() == DialogResult.OK)
                        {
                            string[] SelectedValues = FCo.SelectedIDs.Split(',');
                            if (SelectedValues.Length >= 0)
                            {
                                e.CellTextBox.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + SelectedValues[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Suggestion lists for the address grid filter city or country names by prefix like the
        /// other lists. Both columns hold the name, so the cell receives the name.
        /// </summary>
        private void dataTreeGridViewAddresses_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "City":
                    {
                        e.ComboList.Clear();
                        if (MyCity.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'") == false)
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (int i = 0; i < ListForBrows.Rows.Count; i++)
                        {
                            e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString() });
                        }

                        break;
                    }
                case "Country":
                    {
                        e.ComboList.Clear();
                        if (MyCountry.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'") == false)
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }
                        for (int i = 0; i < ListForBrows.Rows.Count; i++)
                        {
                            e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString() });
                        }
                        break;
                    }

            }
        }

        /// <summary>
        /// Header country combo-button with the same four modes as the city one, but narrower.
        /// Enter or Tab takes CountryID from Tag without looking it up in the table. Escape
        /// restores only the saved country's name and leaves CountryID as it was.
        /// </summary>
        private void oucComboButtonCountry_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (MyCountry.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCountry.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'") == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_CountryID"].ToString() });
                }
                
            }
            else if (e.ButtonClicked)
            {
                // Browse opens the country picker on CountryID and takes the first selected ID and
                // its name.
                FormCountry FCo = new FormCountry(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, CountryID.ToString());
                if (FCo.ShowDialog() == DialogResult.OK)
                {
                    string[] SelectedValues = FCo.SelectedIDs.Split(',');
                    if (SelectedValues.Length >= 0)
                    {
                        CountryID = MyORIS_Tools.GetIntValue(SelectedValues[0]);

                        oucComboButtonCountry.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + SelectedValues[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }
                }
            }
            else if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
            {
                int OA_CountryID = 0; 
                OA_CountryID = MyORIS_Tools.GetIntValue(oucComboButtonCountry.Tag.ToString());
                CountryID = MyORIS_Tools.GetIntValue(oucComboButtonCountry.Tag.ToString());
            }
            else if (e.PressedKey == Keys.Escape)
            {
                oucComboButtonCountry.textBox1.Text = MyORIS_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + MyOwner.OA_CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }
          

        }

        /// <summary>
        /// Releases the helpers, business objects and grids once the form has closed, dropping
        /// ListForBrows first. A full garbage collection runs only when the database setting
        /// EnableLaunchGCC is the string "1".
        /// </summary>
        private void FormOwner_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;

            MyVELVETRO_Tools.Dispose(); 
            MyORIS_Tools.Dispose(); 
            MyOwner.Dispose();
            MyBanks.Dispose();
            MyAccount.Dispose();
            MyCity.Dispose();
            MyCountry.Dispose();
            MyCurrency.Dispose();
            
            dataTreeGridViewBankAccounts.Dispose();
            dataTreeGridViewAddresses.Dispose();
            dataTreeGridViewPhones.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            { GC.Collect(); }
        }

        /// <summary>
        /// Intercepts an update of the bank grid's Currency column and applies the new value to
        /// every selected row in OwnerBankAccountsView, storing DBNull when the value is null.
        /// e.Cancel then stops the grid from applying its own update. With rows 0 and 2 selected
        /// and EUR entered, both rows get EUR and row 1 is untouched.
        /// </summary>
        private void dataTreeGridViewBankAccounts_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "Currency":
                    {
                        int[] SelectedValues = dataTreeGridViewBankAccounts.GetSelectedRowIndexes();

                        for (int i = 0; i < SelectedValues.Length; i++)
                        {
                            if (e.NewValue == null)
                            { MyOwner.OwnerBankAccountsView.Rows[SelectedValues[i]][e.ColumnName] = DBNull.Value; }
                            else
                            { MyOwner.OwnerBankAccountsView.Rows[SelectedValues[i]][e.ColumnName] = e.NewValue; }
                        }

                        dataTreeGridViewBankAccounts.treeGridView1.Refresh();
                        e.Cancel = true;

                        break;
                    }
            }

        }

        /// <summary>
        /// Brings the form to the foreground when it first appears.
        /// </summary>
        private void FormOwner_Shown(object sender, EventArgs e)
        {
            this.Activate();
        }
    }
}
