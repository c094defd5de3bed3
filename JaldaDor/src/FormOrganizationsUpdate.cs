/*
 * A dialog that edits one organization record. It loads the record (new, duplicated or existing by
 * ID, or an object handed in by the caller), shows its fields, and lists its bank accounts,
 * addresses and phones in three grids. The constructor stores the database and IDs and calls Init
 * to fill the controls. The Load handler then binds the grids, translates the form and fills the
 * VAT and sale-price lists. Only after that does it create the dirty tracker and set
 * FormAlreadyActivated, so change handlers ignore events raised during setup. The combo-button
 * handlers share the ListForBrows table and the CityID, CountryID and DebitorCreditorGroupID
 * fields, which Save copies into the organization. Save also leaves the chosen code, name and the
 * selected grid row in public fields before closing with OK.
 */
#region Using
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using GalmeBex;
using VELVETRO;
using OA_BusinessObject;
#endregion

namespace JaldaDor
{
    public partial class FormOrganizationsUpdate : Form
    {
        #region Variables
        VELVETRO_Tools MyVELVETRO_Tools = new VELVETRO_Tools();
        GalmeBex.DORVOTRO_Tools MyDORVOTRO_Tools = new GalmeBex.DORVOTRO_Tools();
        /// <summary>
        /// Replaced by the constructor's pOrganization argument when one is passed. In that case
        /// FormClosed does not dispose it, because the caller still owns it.
        /// </summary>
        OA_BusinessObject.Organization MyOrganization = new OA_BusinessObject.Organization();
        OA_BusinessObject.Banks MyBanks = new OA_BusinessObject.Banks();
        OA_BusinessObject.DebitorCreditorGroup MyDebitorCreditorGroup = new OA_BusinessObject.DebitorCreditorGroup();
        OA_BusinessObject.City MyCity = new OA_BusinessObject.City();
        OA_BusinessObject.Country MyCountry = new OA_BusinessObject.Country();
        OA_BusinessObject.Comments MyComments = new OA_BusinessObject.Comments();
        OA_BusinessObject.SalePriceTypes MySalePriceTypes = new OA_BusinessObject.SalePriceTypes();
        /// <summary>
        /// Used only by the register-parent-account handler on Return/Tab, to resolve the typed
        /// account text to an ID.
        /// </summary>
        OA_BusinessObject.Account MyAccount = new OA_BusinessObject.Account();

        /// <summary>
        /// Set in Load by TranslateForm. buttonOK_Click and the account handler read
        /// LocRM.BaseName, so those paths depend on Load having run first.
        /// </summary>
        System.Resources.ResourceManager LocRM;

        /// <summary>
        /// On entry, the organization to update or to duplicate (0 or less means a blank new
        /// record). Save overwrites it with MyOrganization.ID, so after an insert it carries the
        /// new key.
        /// </summary>
        public int ID;
        /// <summary>
        /// Group, city and country keys chosen on the form. Init seeds them from the organization,
        /// the combo-button handlers change them, and Save copies them back. 0 means none chosen.
        /// </summary>
        public int DebitorCreditorGroupID;
        public int CityID;
        public int CountryID;

        /// <summary>
        /// Holds an ActionTypeENUM value as an int. It comes from the constructor, or from the
        /// organization object itself when that object is supplied by the caller.
        /// </summary>
        public int UpdateAction;
        /// <summary>
        /// Filled by Save from the code and name boxes for the code that opened the dialog.
        /// </summary>
        public string DebitorCreditorCode;

        /// <summary>
        /// Set by Save: the phone row ID and text when the Phones tab is active with a current row,
        /// or -1 when another tab is active.
        /// </summary>
        public int OA_DebitorCreditorPhonesID;

        public string OrganizationPhone;

        public string DebitorCreditorName;

        /// <summary>
        /// Set by Save from the current bank-account row when the first tab is active. It becomes
        /// -1 on any other tab. With the first tab active but no current row, it keeps its earlier
        /// value.
        /// </summary>
        public int OA_DebitorCreditorBankAccountsID;
        public int OA_BanksID;
        public string DebitorCreditorBankCode;
        public string DebitorCreditorBankName;
        public string DebitorCreditorBankAccount;

        /// <summary>
        /// Save resets this to 0 and the address, city and country strings to the main fields. It
        /// then replaces them from the current address row when the Addresses tab is active, or
        /// sets the ID to -1 on other tabs.
        /// </summary>
        public int OA_DebitorCreditorAddressesID;
        public string DebitorCreditorAddress;
        public string SelectedDebitorCreditorAddress;
        public string SelectedCountry;
        public string SelectedCity;

        /// <summary>
        /// Rows to focus when the grids are first bound; -1 means focus none. Bank and phone IDs
        /// are searched in OA_BanksID and OA_DebitorCreditorPhonesID; the address ID is searched
        /// only when the Addresses tab is requested.
        /// </summary>
        public int ChildID_Bank;
        public int ChildID_Phone;
        public int ChildID_Address;

        /// <summary>
        /// Holds both connection kinds, the command timeout, settings and the error list that every
        /// ShowErrorMessage call reports from.
        /// </summary>
        OA_BusinessObject.DataBase ActiveDatabase;
        /// <summary>
        /// Created at the end of Load. FormClosing and Save read IsDirty, so both need Load to have
        /// completed.
        /// </summary>
        VELVETRO.ClassFormDirtyTracker _dirtyTracker;

        /// <summary>
        /// Tab requested by the caller. The constructor ignores it when out of range, and
        /// SetAddresses uses it to decide whether to position the address grid.
        /// </summary>
        int lActiveTabIndex;

        /// <summary>
        /// Chooses which of the two connections below the constructor copies from the database
        /// object. Queries in this form pass both connections and let the tools pick.
        /// </summary>
        bool isDBCompactEdition;
        System.Data.SqlClient.SqlConnection DBConnection;
        System.Data.SqlServerCe.SqlCeConnection DBCeConnection;

        OA_InterfaceOptions.DORVOTRO_Interface MyDORVOTRO_Interface;
        /// <summary>
        /// True when the caller passed an organization. Init then skips loading, Load marks the
        /// form dirty so Save always writes, and FormClosed leaves the object undisposed.
        /// </summary>
        bool BOOrganizationIsExternal = false;
        /// <summary>
        /// Set at the end of Load and cleared in FormClosing. The checkbox and sale-price handlers
        /// return early while it is false, so initial values set in code are not written back.
        /// </summary>
        bool FormAlreadyActivated;

        /// <summary>
        /// Scratch table refilled by each combo list query. It is overwritten on every
        /// keystroke-driven lookup, so its contents are valid only within one handler call.
        /// </summary>
        DataTable ListForBrows = new DataTable();

        #endregion

        #region Functions
        /// <summary>
        /// Optional arguments pick the starting tab and the bank, address and phone rows to focus.
        /// -1 means none. pOrganization lets the caller edit an object it already holds instead of
        /// loading one by ID.
        /// </summary>
        public FormOrganizationsUpdate(int pUpdateAction, int pID, OA_BusinessObject.DataBase pActiveDatabase, OA_InterfaceOptions.DORVOTRO_Interface pDORVOTRO_Interface, int ActiveTabIndex = 0, int pChildID_Bank = -1, int pChildID_Address = -1, int pChildID_Phone = -1, OA_BusinessObject.Organization pOrganization = null)
        {
            isDBCompactEdition = pActiveDatabase.isDBCompactEdition;
            ActiveDatabase = pActiveDatabase;

            UpdateAction = pUpdateAction;
            lActiveTabIndex = ActiveTabIndex;
            ChildID_Bank = pChildID_Bank;
            ChildID_Address = pChildID_Address;
            ChildID_Phone = pChildID_Phone;
            ID = pID;

            if (isDBCompactEdition)
            {
                DBCeConnection = pActiveDatabase.DBCeConnection;
            }
            else
            {
                DBConnection = pActiveDatabase.DBConnection;
            }
            MyDORVOTRO_Interface = pDORVOTRO_Interface;

            // A supplied organization takes the place of the field's default instance; Init then
            // reads UpdateAction from it instead of loading from the database.
            if (pOrganization != null)
            {
                BOOrganizationIsExternal = true;
                MyOrganization = pOrganization;
            }

            // Controls must exist before the tab is selected and before Init writes into them.
            InitializeComponent();
            this.ShowInTaskbar = false;
            // Example: ActiveTabIndex 5 with four tabs is ignored, and the designer's first tab
            // (Bank accounts) stays selected.
            if (lActiveTabIndex >= 0 && lActiveTabIndex < tabControl1.TabPages.Count)
            {
                tabControl1.SelectedIndex = lActiveTabIndex;
            }

            // Shows the dialog in the taskbar unless an owner has been assigned by this point.
            if (this.Owner == null)
            {
                this.ShowInTaskbar = true;
            }
            else
            {
                this.ShowInTaskbar = false;
            }
            // Exceptions from Init are recorded in the database error list rather than thrown.
            // Load shows them because it checks ErrorsCount when the form opens.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                ActiveDatabase.ErrorAdd(-1, "Error!", ex.ToString(), "", ErrorTypeENUM.ErrorType_Error, this.Name, this.Name, "", "", 0);
            }
        }

        /// <summary>
        /// Fills the controls from MyOrganization, loading it first unless it was supplied. A false
        /// return comes from a failed load and leaves the controls unfilled. The constructor does
        /// not inspect it, so any error the call added to ActiveDatabase is what reaches the user,
        /// through Load.
        /// </summary>
        bool Init()
        {
            Cursor.Current = Cursors.WaitCursor;

            textBoxCode.ForeColor = Color.Green;

            if (!BOOrganizationIsExternal)
            {
                // Insert with ID > 0 duplicates that record into a new one. Insert with ID 0 or
                // less starts a blank record. Update loads record ID. Any other action loads
                // nothing and shows the default object's fields.
                switch (UpdateAction)
                {
                    case (int)ActionTypeENUM.ActionType_Insert:
                        if (ID > 0)
                        {
                            if (!MyOrganization.Duplicate(ActiveDatabase, ID)) return false;
                        }
                        else
                        {
                            if (!MyOrganization.AddNew(ActiveDatabase)) return false;
                        }
                        break;
                    case (int)ActionTypeENUM.ActionType_Update:
                        if (!MyOrganization.Get(ID, ActiveDatabase, true)) return false;
                        break;
                }

            }
            else
            {
                // GetHashCode is used here as the numeric value of the organization's action enum,
                // so later comparisons with the int casts work.
                UpdateAction = MyOrganization.UpdateAction.GetHashCode();
            }


            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert)
            {
                this.Text = "New organization";
            }

            // VAT type and sale price type are not set here; Load fills those combos after
            // translation.
            textBoxCode.Text = MyOrganization.Code;
            textBoxName.Text = MyOrganization.Name;
            textBoxAddress.Text = MyOrganization.Address;
            oucComboGroup.textBox1.Text = MyOrganization.DebitorCreditorGroup;
            DebitorCreditorGroupID = MyOrganization.OA_DebitorCreditorGroupID;
            oucComboButtonCity.textBox1.Text = MyOrganization.CityName;
            CityID = MyOrganization.OA_CityID;
            oucComboButtonCountry.textBox1.Text = MyOrganization.CountryName;
            CountryID = MyOrganization.OA_CountryID;
            textBoxZip.Text = MyOrganization.Zip;
            checkBoxIsForeigner.Checked = MyOrganization.IsForeigner;
            textBoxSWIFT_Code.Text = MyOrganization.SWIFT_Code;
            textBoxFirstPerson.Text = MyOrganization.FirstPerson;
            textBoxSecondPerson.Text = MyOrganization.SecondPerson;
            textBoxTreasuryCode.Text = MyOrganization.TreasuryCode;
            oucComboButtonComment.textBox1.Text = MyOrganization.Comment;
            oucComboButtonRegisterParentAccount.textBox1.Text = MyOrganization.RegisterParentAccount;

            // Handlers are attached after the text is filled. Focusing any main address, city or
            // country field clears the grid selections used by Save.
            textBoxAddress.GotFocus += AddressCityCountry_GotFocus;
            oucComboButtonCity.textBox1.GotFocus += AddressCityCountry_GotFocus;
            oucComboButtonCountry.textBox1.GotFocus += AddressCityCountry_GotFocus;

            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Clearing the current cells matters for Save. The address branch there requires a
        /// non-null CurrentCell, so after the user focuses a main address field, Save reports the
        /// main address, city and country instead of a grid row.
        /// </summary>
        void AddressCityCountry_GotFocus(object sender, EventArgs e)
        {
            dataTreeGridViewAddresses.treeGridView1.CurrentCell = null;
            dataTreeGridViewBankAccounts.treeGridView1.CurrentCell = null;
            dataTreeGridViewPhones.treeGridView1.CurrentCell = null;
        }

        /// <summary>
        /// Validates the code, writes the form into the organization and saves it if needed. It
        /// then records the active tab's current grid row in the public fields and closes with OK.
        /// It is also called from KeyDown with null arguments, which it does not use.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // An empty code marks the box as required and stops; nothing is written to the
            // organization.
            if (textBoxCode.Text == "")
            {
                MyVELVETRO_Tools.AlarmIsReaqired(textBoxCode, true);
                return;
            }

            // For new records a duplicate code aborts the save even when the user accepts a
            // generated code. The new code is then in the box, and the next Save checks it again.
            if (MyOrganization.UpdateAction == ActionTypeENUM.ActionType_Insert)
            {
                if (CheckCodeExistance()) return;
            }

            Cursor.Current = Cursors.WaitCursor;

            MyOrganization.Code = textBoxCode.Text;
            MyOrganization.Name = textBoxName.Text;
            MyOrganization.Address = textBoxAddress.Text;
            MyOrganization.Zip = textBoxZip.Text;
            MyOrganization.IsForeigner = checkBoxIsForeigner.Checked;
            MyOrganization.SWIFT_Code = textBoxSWIFT_Code.Text;
            MyOrganization.FirstPerson = textBoxFirstPerson.Text;
            MyOrganization.SecondPerson = textBoxSecondPerson.Text;
            MyOrganization.TreasuryCode = textBoxTreasuryCode.Text;
            MyOrganization.Comment = oucComboButtonComment.textBox1.Text;
            // The VAT combo holds the enum values -1 to 2 at indexes 0 to 3, so the index is
            // shifted down by one. Example: index 2 gives VATType 1, index 0 gives -1, and no
            // selection (-1) gives -2.
            MyOrganization.VATType = (VATTypeENUM)(comboBoxVATType.SelectedIndex - 1);

            MyOrganization.OA_DebitorCreditorGroupID = DebitorCreditorGroupID;
            MyOrganization.OA_CityID = CityID;
            MyOrganization.OA_CountryID = CountryID;

            // This equals "save unless this is an unchanged update". Inserts are always written.
            // An external organization counts as dirty because Load marked it so.
            if (MyOrganization.UpdateAction != ActionTypeENUM.ActionType_Update || (MyOrganization.UpdateAction == ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty == true))
            {
                // On failure the errors are shown and the dialog stays open with the user's input
                // intact.
                if (!MyOrganization.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            DebitorCreditorCode = textBoxCode.Text;
            DebitorCreditorName = textBoxName.Text;

            // Cleared so a previous selection does not leak into the result when no bank row is
            // current.
            DebitorCreditorBankCode = "";
            DebitorCreditorBankName = "";
            DebitorCreditorBankAccount = "";

            // Tab 0 is Bank accounts, 1 Addresses, 2 Phones and 3 Miscellaneous, following the
            // order the tabs are added.
            if (tabControl1.SelectedIndex == 0)
            {
                if (dataTreeGridViewBankAccounts.CurrentRowIndex >= 0)
                {
                    // Cells are read by column name from the current grid row. The names come from
                    // ViewOA_DebitorCreditorBankAccounts, bound in SetBankAccounts.
                    OA_DebitorCreditorBankAccountsID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["OA_DebitorCreditorBankAccountsID"].Value.ToString());
                    OA_BanksID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["OA_BanksID"].Value.ToString());
                    DebitorCreditorBankCode = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Bank code"].Value.ToString();
                    DebitorCreditorBankName = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Bank name"].Value.ToString();
                    DebitorCreditorBankAccount = dataTreeGridViewBankAccounts.treeGridView1.Rows[dataTreeGridViewBankAccounts.treeGridView1.CurrentRow.Index].Cells["Account"].Value.ToString();
                }
            }
            else
            {
                OA_DebitorCreditorBankAccountsID = -1;
            }

            // Defaults come from the main fields. The CityID and CountryID fields still hold the
            // main-field values already copied into the organization above.
            OA_DebitorCreditorAddressesID = 0;

            DebitorCreditorAddress = textBoxAddress.Text;
            SelectedDebitorCreditorAddress = textBoxAddress.Text;
            SelectedCountry = oucComboButtonCountry.textBox1.Text;
            SelectedCity = oucComboButtonCity.textBox1.Text;

            if (tabControl1.SelectedIndex == 1)
            {
                // The CurrentCell check lets a focused main address field win over a grid row that
                // is still marked current.
                if (dataTreeGridViewAddresses.CurrentRowIndex >= 0 && dataTreeGridViewAddresses.treeGridView1.CurrentCell != null)
                {
                    OA_DebitorCreditorAddressesID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["OA_DebitorCreditorAddressesID"].Value.ToString());
                    CityID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["OA_CityID"].Value.ToString());
                    CountryID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["OA_CountryID"].Value.ToString());
                    DebitorCreditorAddress = dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["Address"].Value.ToString();
                    SelectedDebitorCreditorAddress = dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["Address"].Value.ToString();

                    // Empty country or city cells keep the main-field text. Example: a row with
                    // Address "Main St 5", City "" and Country "Spain" reports the main city box
                    // text with "Spain".
                    if (MyDORVOTRO_Tools.GetStringValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["Country"].Value.ToString()) != "")
                    {
                        SelectedCountry = dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["Country"].Value.ToString();
                    }
                    if (MyDORVOTRO_Tools.GetStringValue(dataTreeGridViewAddresses.treeGridView1.Rows[dataTreeGridViewAddresses.treeGridView1.CurrentRow.Index].Cells["City"].Value.ToString()) != "")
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
                // With no current phone row, OA_DebitorCreditorPhonesID and OrganizationPhone keep
                // whatever values they held before.
                if (dataTreeGridViewPhones.CurrentRowIndex >= 0)
                {
                    OA_DebitorCreditorPhonesID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridViewPhones.treeGridView1.Rows[dataTreeGridViewPhones.treeGridView1.CurrentRow.Index].Cells["OA_DebitorCreditorPhonesID"].Value.ToString());
                    OrganizationPhone = dataTreeGridViewPhones.treeGridView1.Rows[dataTreeGridViewPhones.treeGridView1.CurrentRow.Index].Cells["Phone"].Value.ToString();
                }
            }
            else
            {
                OA_DebitorCreditorPhonesID = -1;
            }

            ID = MyOrganization.ID;
            // Cleared so the Close below does not trigger the unsaved-changes prompt in
            // FormClosing.
            _dirtyTracker.IsDirty = false;

            // DialogResult is set before Close so the closing handlers and the caller see OK.
            DialogResult = DialogResult.OK;
            Close();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns true when a row with the typed code already exists in the organization table,
        /// after offering to replace the code. It returns false when there is none. Single quotes
        /// are doubled before the code is put in the query. Either answer to the prompt returns
        /// true, so the save is stopped both ways.
        /// </summary>
        bool CheckCodeExistance()
        {
            DataTable ListForCheck = new DataTable();
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM " + MyOrganization.TableName + "  WHERE [Code]=N'" + textBoxCode.Text.Replace("'", "''") + "'", ListForCheck, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            if (ListForCheck.Rows.Count == 0) return false;

            DialogResult dlResult = MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", "<T>Debitor/Creditor with mentioned code already exists!</T>" + "\n" + "<T>Code</T> [" + textBoxCode.Text + "]" + "\n" + "[" + ListForCheck.Rows[0][0].ToString() + "]" + "\n" + "\n" + "<T>Do you want to generate new code?</T>", "JaldaDor", "", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
            if (dlResult == DialogResult.Yes)
            {
                // The generated code is the largest ID in the table plus one. Example: MAX of 57
                // puts "58" in the code box. It is not itself checked here; the next Save checks
                // it.
                int MaxID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("SELECT MAX(" + MyOrganization.IDFieldName + ") FROM " + MyOrganization.TableName, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout).ToString()) + 1;
                textBoxCode.Text = MaxID.ToString();
            }
            return true;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormOrganizationsUpdate_Load(object sender, EventArgs e)
        {
            // Restores saved form options, then shows any errors collected during construction and
            // Init.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            if (ActiveDatabase.ErrorsCount() > 0) MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            // Grids are bound before TranslateForm, so their setup runs before the form text is
            // translated.
            SetBankAccounts();
            SetAddresses();
            SetPhones();

            // LocRM must exist before the VAT loop below, because TranslateString uses it.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);

            FillItemsSalePticeTypes();

            comboBoxVATType.Items.Clear();
            // Adds the four VAT enum values -1, 0, 1 and 2, so an item's index is its value plus
            // one. Save and the foreigner checkbox handler rely on this offset.
            for (int i = -1; i < 3; i++)
            {
                comboBoxVATType.Items.Add(MyVELVETRO_Tools.TranslateString(((VATTypeENUM)i).ToString(), LocRM));
            }
            comboBoxVATType.SelectedIndex = (int)MyOrganization.VATType + 1;

            this.ActiveControl = textBoxCode;

            // The flag is set only after every control has its initial value, so earlier
            // SelectedIndexChanged and CheckedChanged events were ignored.
            FormAlreadyActivated = true;
            // The tracker is created after all values are loaded. Save and FormClosing read it, so
            // neither may run before this line.
            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this);

            // An object supplied by the caller is treated as changed, so Save always calls Update
            // and closing without saving prompts.
            if (BOOrganizationIsExternal) _dirtyTracker.IsDirty = true;
        }

        /// <summary>
        /// Shows the sale-price combo and its label only when the type list loads and has rows;
        /// otherwise both stay hidden. It binds a table with a leading blank entry of value 0
        /// followed by every type, then selects the organization's current type. So an organization
        /// whose OA_SalePriceTypesID is 0 shows the blank entry.
        /// </summary>
        void FillItemsSalePticeTypes()
        {
            comboBoxSalePriceType.Visible = false;
            label15.Visible = false;
            DataTable PriceTypes = new DataTable();
            if (!MySalePriceTypes.ListFillData(ActiveDatabase, ref PriceTypes)) return;
            if (PriceTypes.Rows.Count == 0) return;

            comboBoxSalePriceType.Visible = true;
            label15.Visible = true;

            comboBoxSalePriceType.Items.Clear();

            DataTable Data = new DataTable();

            Data.Columns.Add("Description", typeof(string));
            Data.Columns.Add("OA_SalePriceTypesID", typeof(int));

            Data.Rows.Add("", 0);
            foreach (DataRow row in PriceTypes.Rows)
            {
                Data.Rows.Add(row["Description"].ToString(), MyDORVOTRO_Tools.GetIntValue(row["OA_SalePriceTypesID"].ToString()));
            }

            comboBoxSalePriceType.DataSource = Data;
            comboBoxSalePriceType.DisplayMember = "Description";
            comboBoxSalePriceType.ValueMember = "OA_SalePriceTypesID";

            // Runs while FormAlreadyActivated is still false, so the resulting
            // SelectedIndexChanged does not write back.
            comboBoxSalePriceType.SelectedValue = MyOrganization.OA_SalePriceTypesID;
        }

        /// <summary>
        /// A dirty form asks for confirmation, and declining cancels the close. Otherwise the grid
        /// layouts and window options are saved, and the flags are cleared so no handler writes to
        /// the organization while the form is torn down.
        /// </summary>
        private void FormOrganizationsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty == true)
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text, false))
                {
                    e.Cancel = true;
                    return;
                }
            }
            dataTreeGridViewBankAccounts.SaveGridStyle();
            dataTreeGridViewAddresses.SaveGridStyle();
            dataTreeGridViewPhones.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            FormAlreadyActivated = false;
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// The designer sets KeyPreview, so these keys reach the form before the focused control.
        /// Escape closes and Return saves, each only when DetectFocusOnFormControll returns true
        /// for this form.
        /// </summary>
        private void FormOrganizationsUpdate_KeyDown(object sender, KeyEventArgs e)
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
        /// Enables every grid action and binds the organization's bank-account view. It then
        /// focuses the row whose OA_BanksID equals ChildID_Bank, so the match is on the bank's key,
        /// not on the bank-account row's key. With ChildID_Bank of -1 the current cell is cleared,
        /// so Save reports no bank row.
        /// </summary>
        void SetBankAccounts()
        {
            dataTreeGridViewBankAccounts.EnableInsert = true;
            dataTreeGridViewBankAccounts.EnableUpdate = true;
            dataTreeGridViewBankAccounts.EnableDelete = true;
            dataTreeGridViewBankAccounts.EnableFined = true;
            dataTreeGridViewBankAccounts.EnableStyle = true;
            dataTreeGridViewBankAccounts.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridViewBankAccounts.SetDataSourse(MyOrganization.OrganizationBankAccountsView, ActiveDatabase, null, "ViewOA_DebitorCreditorBankAccounts", this.Name + "/BankAccounts", MyDORVOTRO_Interface, "", "");
            int RowIndexFocused = 0;
            RowIndexFocused = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewBankAccounts.treeGridView1, "OA_BanksID", ChildID_Bank.ToString());

            dataTreeGridViewBankAccounts.SetCursor(dataTreeGridViewBankAccounts.CurrentColumnIndex, RowIndexFocused);

            if (ChildID_Bank == -1)
            {
                dataTreeGridViewBankAccounts.treeGridView1.CurrentCell = null;
            }
        }

        /// <summary>
        /// Binds the address view and, only when the caller asked for the Addresses tab, focuses
        /// the row with ID ChildID_Address. If no row matches, the grid gets no current cell and
        /// the main address box takes focus, so Save reports the main address.
        /// </summary>
        void SetAddresses()
        {
            dataTreeGridViewAddresses.EnableInsert = true;
            dataTreeGridViewAddresses.EnableUpdate = true;
            dataTreeGridViewAddresses.EnableDelete = true;
            dataTreeGridViewAddresses.EnableFined = true;
            dataTreeGridViewAddresses.EnableStyle = true;
            dataTreeGridViewAddresses.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridViewAddresses.SetDataSourse(MyOrganization.OrganizationAddressesView, ActiveDatabase, null, "ViewOA_DebitorCreditorAddresses", this.Name + "/Addresses", MyDORVOTRO_Interface, "", "");

            if (lActiveTabIndex == 1)
            {
                int RowIndexFocused = 0;
                int ColumnIndexFocused = 0;
                RowIndexFocused = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewAddresses.treeGridView1, "OA_DebitorCreditorAddressesID", ChildID_Address.ToString());
                if (RowIndexFocused == -1)
                {
                    dataTreeGridViewAddresses.treeGridView1.CurrentCell = null;
                    this.ActiveControl = textBoxAddress;
                    return;
                }

                // The first displayed cell supplies the column, so the focused cell is one the
                // user can see.
                ColumnIndexFocused = dataTreeGridViewAddresses.treeGridView1.FirstDisplayedCell.ColumnIndex;

                dataTreeGridViewAddresses.SetCursor(ColumnIndexFocused, RowIndexFocused); //set focused cell in the table
            }
        }

        /// <summary>
        /// Same setup as SetBankAccounts for the phone view, matching ChildID_Phone against
        /// OA_DebitorCreditorPhonesID. -1 leaves no current cell.
        /// </summary>
        void SetPhones()
        {
            dataTreeGridViewPhones.EnableInsert = true;
            dataTreeGridViewPhones.EnableUpdate = true;
            dataTreeGridViewPhones.EnableDelete = true;
            dataTreeGridViewPhones.EnableFined = true;
            dataTreeGridViewPhones.EnableStyle = true;
            dataTreeGridViewPhones.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridViewPhones.SetDataSourse(MyOrganization.OrganizationPhonesView, ActiveDatabase, null, "ViewOA_DebitorCreditorPhones", this.Name + "/Phones", MyDORVOTRO_Interface, "", "");

            int RowIndexFocused = 0;
            RowIndexFocused = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridViewPhones.treeGridView1, "OA_DebitorCreditorPhonesID", ChildID_Phone.ToString());

            dataTreeGridViewPhones.SetCursor(dataTreeGridViewPhones.CurrentColumnIndex, RowIndexFocused);

            if (ChildID_Phone == -1)
            {
                dataTreeGridViewPhones.treeGridView1.CurrentCell = null;
            }
        }
        #endregion

        #region Bank accounts

        /// <summary>
        /// The three toolbar buttons of each tab pass straight to the grid's own insert, edit and
        /// delete-marked operations.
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
        /// Opens a newly inserted row for editing at once, so the user can type into it without a
        /// second click.
        /// </summary>
        private void dataTreeGridViewBankAccounts_AfterInsert(object sender, AfterInsertArgs e)
        {
            dataTreeGridViewBankAccounts.StartEditing();
        }

        /// <summary>
        /// For the Bank code column, opens the bank list preselected with the row's current bank.
        /// It writes the first chosen bank's Code into the cell editor. The row is read from
        /// OrganizationBankAccountsView at e.RowIndex, so grid and view row positions are treated
        /// as the same.
        /// </summary>
        private void dataTreeGridViewBankAccounts_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            int OA_BanksID = 0;
            switch (e.ColumnName)
            {
                case "Bank code":
                    OA_BanksID = MyDORVOTRO_Tools.GetIntValue(MyOrganization.OrganizationBankAccountsView.Rows[e.RowIndex]["OA_BanksID"].ToString());
                    FormBanks frm = new FormBanks(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, OA_BanksID.ToString());
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // SelectedIDs is a comma-separated list; only the first entry is used.
                        string[] FormIDs = frm.SelectedIDs.Split(new Char[] { ',' });
                        if (FormIDs.Length >= 0)
                        {
                            e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Code", "OA_Banks", "OA_BanksID=" + FormIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Moves the current cell to the first bank row whose Account text equals BankAccount
        /// exactly, keeping the current column. It returns false when the grid is missing or empty,
        /// when no row matches, or when setting the cell throws, for example when there is no
        /// current cell to take the column from.
        /// </summary>
        public bool SelectRowByBankAccount(string BankAccount)
        {
            if (dataTreeGridViewBankAccounts.treeGridView1 == null) return false;
            if (dataTreeGridViewBankAccounts.treeGridView1.Rows.Count == 0) return false;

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

        #endregion

        #region Addresses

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

        #endregion

        #region Phones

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

        #endregion

        #region Data info events

        /// <summary>
        /// Handles the group combo button in four ways. It fills the drop-down with a name-prefix
        /// search, or opens the group list on a button click. On Return/Tab it resolves the entry
        /// to an ID, and on Escape it reloads a name.
        /// </summary>
        private void oucComboGroup_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Case-insensitive prefix match on Name, limited to ComboButtonListItemsCount
                // rows. Each item carries the name twice plus the group ID.
                if (!MyDebitorCreditorGroup.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboGroup.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int r = 0; r < ListForBrows.Rows.Count; r++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[r]["Name"].ToString(), ListForBrows.Rows[r]["Name"].ToString(), ListForBrows.Rows[r]["OA_DebitorCreditorGroupID"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                FormDebitorCreditorGroup frm = new FormDebitorCreditorGroup(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, DebitorCreditorGroupID.ToString());
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    string[] FormIDs = frm.SelectedIDs.Split(new Char[] { ',' });
                    if (FormIDs.Length >= 0)
                    {
                        DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(FormIDs[0]);
                        oucComboGroup.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID=" + FormIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }
                }
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // The ID is parsed from the combo control's Tag. When it is positive, the name is
                // looked up and getGroupInfo refreshes the text box. The ID is then read from the
                // control's Tag again, and 0 reports error 51220 and clears the text.
                DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(oucComboGroup.Tag.ToString());
                if (DebitorCreditorGroupID > 0)
                {
                    oucComboGroup.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID=" + DebitorCreditorGroupID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    getGroupInfo(DebitorCreditorGroupID, oucComboGroup.textBox1.Text);
                    DebitorCreditorGroupID = MyDORVOTRO_Tools.GetIntValue(oucComboGroup.Tag.ToString());
                    if (DebitorCreditorGroupID == 0)
                    {
                        ActiveDatabase.ErrorAdd(51220, "", "[" + oucComboGroup.textBox1.Text + "] <T>Record is not in table.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "oucComboGroup_OUCComboButtonChanged", "JaldaDor");
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        oucComboGroup.textBox1.Text = "";
                        return;
                    }

                }
                else
                {
                    // With no ID, non-empty text is handed to the organization's
                    // DebitorCreditorGroup property. An error recorded by that assignment clears
                    // the text and is shown. The local ID becomes 0 either way.
                    if (oucComboGroup.textBox1.Text.Trim() != "")
                    {
                        MyOrganization.DebitorCreditorGroup = oucComboGroup.textBox1.Text.Trim();
                        if (ActiveDatabase.ErrorsCount() != 0)
                        {
                            oucComboGroup.textBox1.Text = "";
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        }
                    }
                    DebitorCreditorGroupID = 0;
                    return;
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape restores the name of the group last loaded into MyDebitorCreditorGroup.
                oucComboGroup.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID=" + MyDebitorCreditorGroup.ID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }
        }

        /// <summary>
        /// Works like the group handler for cities, with one addition: choosing a city also sets
        /// CountryID and the country box from that city's OA_CountryID, so city and country stay
        /// consistent.
        /// </summary>
        private void oucComboButtonCity_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyCity.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCity.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int r = 0; r < ListForBrows.Rows.Count; r++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[r]["Name"].ToString(), ListForBrows.Rows[r]["Name"].ToString(), ListForBrows.Rows[r]["OA_CityID"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                FormCity frm = new FormCity(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, CityID.ToString());
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    string[] FormIDs = frm.SelectedIDs.Split(new Char[] { ',' });
                    if (FormIDs.Length >= 0)
                    {
                        CityID = MyDORVOTRO_Tools.GetIntValue(FormIDs[0]);
                        oucComboButtonCity.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_City", "OA_CityID=" + FormIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        CountryID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CountryID", "OA_City", "OA_CityID=" + FormIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                        oucComboButtonCountry.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }

                }
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // Example: a control Tag of "12" resolves city 12 through getCityInfo, then loads
                // the country stored on city 12. A Tag that parses to 0 takes the name-only branch
                // below.
                CityID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonCity.Tag.ToString());

                if (CityID > 0)
                {
                    getCityInfo(CityID, oucComboButtonCity.textBox1.Text);
                    CityID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonCity.Tag.ToString());
                    CountryID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("OA_CountryID", "OA_City", "OA_CityID=" + CityID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    oucComboButtonCountry.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    if (CityID == 0)
                    {
                        ActiveDatabase.ErrorAdd(51147, "", "[" + oucComboButtonCity.textBox1.Text + "] <T>Record is not in table.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "oucComboButtonCity_OUCComboButtonChanged", "JaldaDor");
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        oucComboButtonCity.textBox1.Text = "";
                        return;
                    }
                }
                else
                {
                    // Typed text with no city ID is passed to the organization's CityName
                    // property. An error it records clears the box, and CityID is reset to 0 in
                    // both cases.
                    if (oucComboButtonCity.textBox1.Text.Trim() != "")
                    {
                        MyOrganization.CityName = oucComboButtonCity.textBox1.Text.Trim();
                        if (ActiveDatabase.ErrorsCount() != 0)
                        {
                            oucComboButtonCity.textBox1.Text = "";
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        }
                    }
                    CityID = 0;
                    return;
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape discards the edit and restores the organization's saved city and country,
                // both names and IDs.
                oucComboButtonCity.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_City", "OA_CityID=" + MyOrganization.OA_CityID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                CityID = MyOrganization.OA_CityID;
                oucComboButtonCity.textBox1.Tag = MyOrganization.OA_CityID;
                CountryID = MyOrganization.OA_CountryID;
                oucComboButtonCountry.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + MyOrganization.OA_CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }
        }

        /// <summary>
        /// Loads a city by ID when IDvalue is positive, else by name. With neither it clears the
        /// box and sets its Tag to 0. On error the name and ID are re-read from OA_City by IDvalue;
        /// otherwise they come from the loaded object.
        /// </summary>
        void getCityInfo(int IDvalue, string CityName)
        {
            if (IDvalue > 0)
            {
                MyCity.Get(IDvalue, ActiveDatabase, true);
            }
            else if (CityName != "")
            {
                MyCity.Get(CityName, ActiveDatabase, true);
            }
            else
            {
                oucComboButtonCity.textBox1.Text = "";
                oucComboButtonCity.textBox1.Tag = 0;
                return;
            }

            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                oucComboButtonCity.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_City", "OA_CityID=" + IDvalue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                oucComboButtonCity.textBox1.Tag = MyDORVOTRO_Tools.GetValue("OA_CityID", "OA_City", "OA_CityID=" + IDvalue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }
            else
            {
                oucComboButtonCity.textBox1.Text = MyCity.Name;
                oucComboButtonCity.textBox1.Tag = MyCity.ID;
            }
        }

        /// <summary>
        /// Same lookup pattern as getCityInfo, for debitor/creditor groups and the group combo's
        /// text box.
        /// </summary>
        void getGroupInfo(int IDvalue, string GroupName)
        {
            if (IDvalue > 0)
            {
                MyDebitorCreditorGroup.Get(IDvalue, ActiveDatabase, true);
            }
            else if (GroupName != "")
            {
                MyDebitorCreditorGroup.Get(GroupName, ActiveDatabase, true);
            }
            else
            {
                oucComboGroup.textBox1.Text = "";
                oucComboGroup.textBox1.Tag = 0;
                return;
            }

            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                oucComboGroup.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID=" + IDvalue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                oucComboGroup.textBox1.Tag = MyDORVOTRO_Tools.GetValue("OA_DebitorCreditorGroupID", "OA_DebitorCreditorGroup", "OA_DebitorCreditorGroupID=" + IDvalue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }
            else
            {
                oucComboGroup.textBox1.Text = MyDebitorCreditorGroup.Name;
                oucComboGroup.textBox1.Tag = MyDebitorCreditorGroup.ID;
            }
        }

        /// <summary>
        /// Same lookup pattern as getCityInfo, for countries and the country combo's text box.
        /// </summary>
        void getCountryInfo(int IDvalue, string CountryName)
        {
            if (IDvalue > 0)
            {
                MyCountry.Get(IDvalue, ActiveDatabase, true);
            }
            else if (CountryName != "")
            {
                MyCountry.Get(CountryName, ActiveDatabase, true);
            }
            else
            {
                oucComboButtonCountry.textBox1.Text = "";
                oucComboButtonCountry.textBox1.Tag = 0;
                return;
            }

            if (ActiveDatabase.IsError())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                oucComboButtonCountry.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + IDvalue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                oucComboButtonCountry.textBox1.Tag = MyDORVOTRO_Tools.GetValue("OA_CountryID", "OA_Country", "OA_CountryID=" + IDvalue, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }
            else
            {
                oucComboButtonCountry.textBox1.Text = MyCountry.Name;
                oucComboButtonCountry.textBox1.Tag = MyCountry.ID;
            }
        }

        /// <summary>
        /// The comment combo offers stored comments matching the text anywhere, ordered by comment.
        /// The button opens the comment list and appends every chosen comment, separated by spaces,
        /// to the existing text. Example: text "Paid" plus chosen "late" and "partial" gives "Paid
        /// late partial".
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + oucComboButtonComment.textBox1.Text.ToUpper().Replace("'", "''") + "%'", "[Comment]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int r = 0; r < ListForBrows.Rows.Count; r++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[r]["Comment"].ToString(), ListForBrows.Rows[r]["Comment"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                FormComments frm = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    string[] FormIDs = frm.SelectedIDs.Split(new Char[] { ',' });
                    for (int i = 0; i < FormIDs.Length; i++)
                    {
                        if (oucComboButtonComment.textBox1.Text == "")
                        {
                            oucComboButtonComment.textBox1.Text = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + FormIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + FormIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                    // Puts the caret after the appended text so typing continues at the end.
                    oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
                }
            }
        }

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
        /// For the address grid's City and Country columns, opens the matching list preselected
        /// with the row's current ID. It writes the first chosen name into the cell editor. Rows
        /// are read from OrganizationAddressesView at e.RowIndex.
        /// </summary>
        private void dataTreeGridViewAddresses_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            int OA_CityID = 0;
            int OA_CountryID = 0;
            switch (e.ColumnName)
            {
                case "City":
                    {
                        OA_CityID = MyDORVOTRO_Tools.GetIntValue(MyOrganization.OrganizationAddressesView.Rows[e.RowIndex]["OA_CityID"].ToString());
                        FormCity frm = new FormCity(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, OA_CityID.ToString());
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            string[] FormIDs = frm.SelectedIDs.Split(new Char[] { ',' });
                            if (FormIDs.Length >= 0)
                            {
                                e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_City", "OA_CityID=" + FormIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }

                        }
                        break;
                    }
                case "Country":
                    {
                        OA_CountryID = MyDORVOTRO_Tools.GetIntValue(MyOrganization.OrganizationAddressesView.Rows[e.RowIndex]["OA_CountryID"].ToString());
                        FormCountry frm = new FormCountry(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, OA_CountryID.ToString());
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            string[] FormIDs = frm.SelectedIDs.Split(new Char[] { ',' });
                            if (FormIDs.Length >= 0)
                            {
                                e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + FormIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            }

                        }
                        break;
                    }
            }

        }

        /// <summary>
        /// Supplies drop-down entries for the address grid's City and Country cells by
        /// case-insensitive name prefix. Each entry has the name as both text and value, so the
        /// cell receives the name rather than an ID.
        /// </summary>
        private void dataTreeGridViewAddresses_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {

            switch (e.ColumnName)
            {
                case "City":
                    {
                        e.ComboList.Clear();
                        if (!MyCity.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"))
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }

                        for (int r = 0; r < ListForBrows.Rows.Count; r++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[r]["Name"].ToString(), ListForBrows.Rows[r]["Name"].ToString());
                        }
                        break;
                    }
                case "Country":
                    {
                        e.ComboList.Clear();
                        if (!MyCountry.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"))
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }

                        for (int r = 0; r < ListForBrows.Rows.Count; r++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[r]["Name"].ToString(), ListForBrows.Rows[r]["Name"].ToString());
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Shows any errors recorded while the grid saved an edited bank-account row.
        /// </summary>
        private void dataTreeGridViewBankAccounts_AfterUpdate(object sender, AfterUpdateArgs e)
        {
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
        }

        /// <summary>
        /// Bank code entries match a code prefix or any part of the name. They display as "code -
        /// name" with the code as value, so "B01" and "North" shows "B01 - North" and fills the
        /// cell with "B01".
        /// </summary>
        private void dataTreeGridViewBankAccounts_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Bank code":
                    {
                        e.ComboList.Clear();
                        if (!MyBanks.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Code]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"))
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                            return;
                        }

                        for (int r = 0; r < ListForBrows.Rows.Count; r++)
                        {
                            e.ComboList.Rows.Add(ListForBrows.Rows[r]["Code"].ToString() + " - " + ListForBrows.Rows[r]["Name"].ToString(), ListForBrows.Rows[r]["Code"].ToString());
                        }
                        break;
                    }
            }
        }
        #endregion

        /// <summary>
        /// Works like the group handler for countries: prefix search, list dialog, Tag-based ID
        /// resolution through getCountryInfo with error 51212 for an unknown ID. Typed text with no
        /// ID goes to the organization's CountryName property. Escape restores the organization's
        /// saved country name but leaves CountryID unchanged.
        /// </summary>
        private void oucComboButtonCountry_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (!MyCountry.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCountry.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int r = 0; r < ListForBrows.Rows.Count; r++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[r]["Name"].ToString(), ListForBrows.Rows[r]["Name"].ToString(), ListForBrows.Rows[r]["OA_CountryID"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                FormCountry frm = new FormCountry(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, CountryID.ToString());
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    string[] FormIDs = frm.SelectedIDs.Split(new Char[] { ',' });
                    if (FormIDs.Length >= 0)
                    {
                        CountryID = MyDORVOTRO_Tools.GetIntValue(FormIDs[0]);
                        oucComboButtonCountry.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + FormIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }

                }
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                CountryID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonCountry.Tag.ToString());
                if (CountryID > 0)
                {
                    getCountryInfo(CountryID, oucComboButtonCountry.textBox1.Text);
                    CountryID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonCountry.Tag.ToString());
                    if (CountryID == 0)
                    {
                        ActiveDatabase.ErrorAdd(51212, "", "[" + oucComboButtonCountry.textBox1.Text + "] <T>Record is not in table.</T>", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(Assembly.GetExecutingAssembly().Location), this.GetType().Name, "oucComboButtonCountry_OUCComboButtonChanged", "JaldaDor");
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        oucComboButtonCountry.textBox1.Text = "";
                        return;
                    }
                }
                else
                {
                    if (oucComboButtonCountry.textBox1.Text.Trim() != "")
                    {
                        MyOrganization.CountryName = oucComboButtonCountry.textBox1.Text.Trim();
                        if (ActiveDatabase.ErrorsCount() != 0)
                        {
                            oucComboButtonCountry.textBox1.Text = "";
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        }
                    }
                    CountryID = 0;
                    return;
                }

            }
            else if (e.PressedKey == Keys.Escape)
            {
                oucComboButtonCountry.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_Country", "OA_CountryID=" + MyOrganization.OA_CountryID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
            }
        }

        /// <summary>
        /// After Load finishes, a new selection is written to the organization at once, not at
        /// Save. Any error this records is shown. The blank first entry sets the ID to 0.
        /// </summary>
        private void comboBoxSalePriceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;
            MyOrganization.OA_SalePriceTypesID = MyDORVOTRO_Tools.GetIntValue(comboBoxSalePriceType.SelectedValue.ToString());

            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
        }

        /// <summary>
        /// Releases the helpers, lookup objects and grids. The organization is disposed only when
        /// this form created it. A full garbage collection runs when the EnableLaunchGCC setting is
        /// "1".
        /// </summary>
        private void FormOrganizationsUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();

            if (!BOOrganizationIsExternal)
            {
                MyOrganization.Dispose();
            }

            MyBanks.Dispose();
            MyDebitorCreditorGroup.Dispose();
            MyCity.Dispose();
            MyCountry.Dispose();
            MyComments.Dispose();
            MySalePriceTypes.Dispose();
            MyAccount.Dispose();

            dataTreeGridViewBankAccounts.Dispose();
            dataTreeGridViewAddresses.Dispose();
            dataTreeGridViewPhones.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1")
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// After Load, writes IsForeigner to the organization immediately and resets the VAT combo.
        /// Unchecked selects index 1 (VAT value 0). Checked restores the organization's stored VAT
        /// type. Example: stored value 2 selects index 3. The stored VAT value is updated only at
        /// Save, so the combo returns to it here.
        /// </summary>
        private void checkBoxIsForeigner_CheckedChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            MyOrganization.IsForeigner = checkBoxIsForeigner.Checked;

            int INDEX = MyOrganization.VATType.GetHashCode();

            if (!checkBoxIsForeigner.Checked) INDEX = 0;

            comboBoxVATType.SelectedIndex = INDEX + 1;
            MyVELVETRO_Tools.AlarmIsReaqired(comboBoxVATType, false);
        }

        /// <summary>
        /// Picks the account the organization's register account is placed under. Only accounts
        /// with no item and no debitor/creditor link are offered, and the result goes into
        /// MyOrganization.OA_AccountsID rather than into a form field. Escape is not handled here.
        /// </summary>
        private void oucComboButtonRegisterParentAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                OA_BusinessObject.Account Account = new OA_BusinessObject.Account();
                // Matches the account number by prefix or the name anywhere, ordered by account.
                // Entries display as "account - name" with the account number as value.
                if (!Account.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND (UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonRegisterParentAccount.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonRegisterParentAccount.textBox1.Text.ToUpper()) + "%' ESCAPE '╚')", "[Account]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int r = 0; r < ListForBrows.Rows.Count; r++)
                {
                    e.ComboList.Rows.Add(ListForBrows.Rows[r]["Account"].ToString() + " - " + ListForBrows.Rows[r]["Name"].ToString(), ListForBrows.Rows[r]["Account"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                // The filter XML passed to the list repeats the same WHERE clause, plus per-field
                // criteria for Account, Name and the two null checks, built from the current box
                // text.
                FormAccounts frm = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, "",
"<MainInfo SQL_WHERESring=\"[OA_ItemsID] is null AND [OA_DebitorCreditorID] is null AND ([Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonRegisterParentAccount.textBox1.Text) + "%' ESCAPE '╚' OR [Name] LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonRegisterParentAccount.textBox1.Text) + "%' ESCAPE '╚') \" SQL_WHEREManual=\"False\">" +
"  <Fields>" +
"    <Field FieldName=\"Account\">" +
"      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + oucComboButtonRegisterParentAccount.textBox1.Text + "\" FieldTag=\"\" OrAnd=\"\" />" +
"    </Field>" +
"    <Field FieldName=\"Name\">" +
"      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + oucComboButtonRegisterParentAccount.textBox1.Text + "\" FieldTag=\"\" OrAnd=\"\" />" +
"    </Field>" +
"    <Field FieldName=\"OA_ItemsID\">" +
"      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
"    </Field>" +
"    <Field FieldName=\"OA_DebitorCreditorID\">" +
"      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
"    </Field>" +
"  </Fields>" +
"</MainInfo>");
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    string[] FormIDs = frm.SelectedIDs.Split(new Char[] { ',' });
                    if (FormIDs.Length >= 0)
                    {
                        MyOrganization.OA_AccountsID = MyDORVOTRO_Tools.GetIntValue(FormIDs[0]);
                        oucComboButtonRegisterParentAccount.textBox1.Text = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + FormIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }

                }
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // Typed text is looked up as an account number. A lookup error is shown and the
                // previous OA_AccountsID is kept. An empty box clears the link to 0.
                if (oucComboButtonRegisterParentAccount.textBox1.Text != "")
                {
                    MyAccount.Get(oucComboButtonRegisterParentAccount.textBox1.Text, ActiveDatabase, true);
                    if (ActiveDatabase.IsError())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                        return;
                    }
                    MyOrganization.OA_AccountsID = MyAccount.ID;
                    return;
                }
                else
                {
                    MyOrganization.OA_AccountsID = 0;
                }
            }
        }
    }
}
