/*
 * Drives the seller, supplier, cost-centre, address and account pickers of the return-to-supplier
 * edit form, and checks and builds the accounting transaction for the document held in
 * MyReturnToSupplier. Each combo-button handler branches the same three ways on
 * OUCComboButtonEventArgs: it fills a suggestion list from the typed text, opens a modal picker
 * form when the button is clicked, or commits or reverts the value on Return/Tab or Escape.
 * CheckInputsForTransaction validates the form, and CreateTransaction copies form fields into the
 * business object before asking it to create entries, clearing them again if that fails.
 * HideEntryObjects switches the transaction buttons and account pickers on whether entries exist,
 * and ShowReflectionWarning rebuilds the warning label from three shared warning strings.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;

using OA_InterfaceOptions;
using OA_BusinessObject;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormReturnToSupplierOperationUpdate : Form
    {
        /// <summary>
        /// Copies seller, supplier and parent-account fields from MyReturnToSupplier into the form.
        /// Supplier and address IDs are stored in the controls' Tag as strings, so the key handlers
        /// below can read them back with GetIntValue. The parent account's name is not held on the
        /// document and is looked up by ID in ViewOA_Accounts.
        /// </summary>
        private void ShowSellerInfo()
        {
            oucComboButtonSellerCode.textBox1.Text = MyReturnToSupplier.SellerCode;
            textBoxSellerName.Text = MyReturnToSupplier.SellerName;
            oucComboButtonSupplierCode.textBox1.Text = MyReturnToSupplier.SupplierCode;
            textBoxSupplierName.Text = MyReturnToSupplier.SupplierName;
            oucComboButtonSupplierCode.Tag = MyReturnToSupplier.SupplierID.ToString();
            oucComboButtonSupplierAddress.textBox1.Text = MyReturnToSupplier.SupplierAddress;
            oucComboButtonSupplierAddress.Tag = MyReturnToSupplier.SupplierAddressID.ToString();
            oucComboButtonParentAccountofSupplier.textBox1.Text = MyReturnToSupplier.ParentAccountOfSupplier;
            LabelParentAccountOfSupplier.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_ParentAccountOfSupplierID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
        }

        /// <summary>
        /// Handles the cost-centre combo button. Every path that can change the value calls
        /// ShowReflectionWarning and ResetStock.
        /// </summary>
        private void oucComboButtonCostCentre_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                ShowReflectionWarning();

                e.ComboList.Clear();
                // The suggestion query matches the typed text anywhere in the name (leading and
                // trailing %). It is case-insensitive because UPPER is applied to the column and
                // ToUpper to the text. Results are capped at ComboButtonListItemsCount rows,
                // ordered by name, and the LIKE pattern declares ╚ as its escape character.
                if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCostCentre.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Both the display and value columns carry the name, because Return/Tab
                    // resolves the cost centre from its text through MyCostCentre.Get rather than
                    // from an ID.
                    e.ComboList.Rows.Add(new Object[] {ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString()});
                }

                ShowReflectionWarning();
            }
            else if (e.ButtonClicked)
            {
                // Opens the cost-centre list preselected on the current ID. On OK the new ID is
                // stored first, so that CostCentreName, which is read from the business object,
                // reflects it before it is shown and before the address is set.
                FormCostCentre MyFormCostCentre = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyReturnToSupplier.OA_CostCentreID.ToString(), "", "", true);
                if (MyFormCostCentre.ShowDialog() == DialogResult.OK)
                {
                    MyReturnToSupplier.OA_CostCentreID = MyFormCostCentre.SelectedID;
                    oucComboButtonCostCentre.textBox1.Text = MyReturnToSupplier.CostCentreName;
                    SetCostCentreAddress(MyReturnToSupplier.OA_CostCentreID);
                    ShowReflectionWarning();
                    ResetStock();
                }
            }
            else
            {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // On Return or Tab the typed text is resolved through MyCostCentre.Get. An
                    // error reported by ActiveDatabase is treated as no match, so the stored ID is
                    // reset to 0 and the text cleared. On success the ID is taken over, the
                    // address updated and focus moved to OK.
                    MyCostCentre.Get(oucComboButtonCostCentre.textBox1.Text, ActiveDatabase, true);

                    if (ActiveDatabase.IsError())
                    {
                        MyReturnToSupplier.OA_CostCentreID = 0;
                        oucComboButtonCostCentre.textBox1.Text = "";
                    }
                    else
                    {
                        MyReturnToSupplier.OA_CostCentreID = MyCostCentre.ID;
                        SetCostCentreAddress(MyReturnToSupplier.OA_CostCentreID);
                        buttonOK.Focus();
                    }
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    oucComboButtonCostCentre.textBox1.Text = MyReturnToSupplier.CostCentreName;
                }
                // After any key, the text box is rewritten from CostCentreName, so it shows
                // whatever name the business object reports for the ID now stored rather than the
                // raw typed text.
                oucComboButtonCostCentre.textBox1.Text = MyReturnToSupplier.CostCentreName;
                ShowReflectionWarning();
                ResetStock();                
            }
        }

        /// <summary>
        /// Returns false at the first missing input, in this order: item rows, seller, currency,
        /// cost centre, the four account pickers, then the VAT and excise accounts when needed.
        /// Each failure selects the tab holding the control (0 for header fields, 3 for accounts),
        /// calls Refresh so that tab is painted, then flags the control with AlarmIsReaqired.
        /// Returns true only when every check passes.
        /// </summary>
        private bool CheckInputsForTransaction()
        {
            bool FooundPayedVaterForItems = false;
            bool FooundPayedExciseForItems = false;

            // проверка на наличие строки с Товаром/услугой
            if (MyReturnToSupplier.ItemsView.Rows.Count == 0)
            {
                // An empty item grid fails first and flags the grid without switching tabs.
                dataTreeGridViewItems.AlarmIsReaqired();
                return false;
            }

            // проверка на заполнение полей
            if (oucComboButtonSellerCode.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 0;
                Refresh();
                oucComboButtonSellerCode.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonCurrency.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 0;
                Refresh();
                oucComboButtonCurrency.AlarmIsReaqired(true);
                return false;
            }
            if (oucComboButtonCostCentre.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 0;
                Refresh();
                oucComboButtonCostCentre.AlarmIsReaqired(true);
                return false;
            }

            if (oucComboButtonParentAccountofSupplier.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                Refresh();
                oucComboButtonParentAccountofSupplier.AlarmIsReaqired(true);
                return false;
            }

            if (oucComboButtonPurchasedItemReturnAccount.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                Refresh();
                oucComboButtonPurchasedItemReturnAccount.AlarmIsReaqired(true);
                return false;
            }

            if (oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                Refresh();
                oucComboButtonExpenseAccountForitemWriteOff.AlarmIsReaqired(true);
                return false;
            }

            if (oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text.Trim() == "")
            {
                tabControl1.SelectedIndex = 3;
                Refresh();
                oucComboButtonExpenseAccountForFixedAssetWriteOff.AlarmIsReaqired(true);
                return false;
            }

            // проверка найдено ли в товарах оприходование с каким-нибудь видом налога
            for (int i = 0; i < MyReturnToSupplier.ItemsView.Rows.Count; i++)
            {
                // Only rows with a non-zero OA_ItemsID are examined. For example, a row with
                // OA_ItemsID 5 and VAT 12.5 sets the VAT flag, while a row with OA_ItemsID 0 and
                // the same VAT does not. A single qualifying row with a positive value is enough
                // to set each flag.
                if (MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[i]["OA_ItemsID"].ToString()) != 0)
                {
                    if (MyORIS_Tools.GetDoubleValue(MyReturnToSupplier.ItemsView.Rows[i]["VAT"].ToString()) > 0)
                    {
                        FooundPayedVaterForItems = true;
                    }

                    if (MyORIS_Tools.GetDoubleValue(MyReturnToSupplier.ItemsView.Rows[i]["Excise"].ToString()) > 0)
                    {
                        FooundPayedExciseForItems = true;
                    }
                }
            }

            // проверка на заполнение счетов по расчетам налогов с бюджетом
            if (FooundPayedVaterForItems && oucComboButtonPayedVATAccount.textBox1.Text.Trim() == "")
            {
                // The paid-VAT account becomes required only when at least one item row examined
                // above has a positive VAT value.
                tabControl1.SelectedIndex = 3;
                Refresh();
                oucComboButtonPayedVATAccount.AlarmIsReaqired(true);
                return false;
            }

            if (FooundPayedExciseForItems && oucComboButtonPayedExciseAccount.textBox1.Text.Trim() == "")
            {
                // Likewise, the paid-excise account becomes required only when at least one such
                // row has a positive Excise value.
                tabControl1.SelectedIndex = 3;
                Refresh();
                oucComboButtonPayedExciseAccount.AlarmIsReaqired(true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the controls for one of three states. While ReflectInformationInEntries is set, all
        /// three transaction buttons are disabled and the account pickers are left as they are.
        /// With no entries, only Create is enabled and the six account pickers are editable. Once
        /// entries exist, Update and Delete are enabled and the pickers are disabled, so the
        /// accounts cannot be edited while entries exist.
        /// </summary>
        private void HideEntryObjects()
        {
            if (MyReturnToSupplier.ReflectInformationInEntries)
            {
                buttonCreateTransaction.Enabled = false;
                buttonUpdateTransaction.Enabled = false;
                buttonDeleteTransaction.Enabled = false;
            }
            else if (MyReturnToSupplier.BOTransaction.EntriesListView.Rows.Count == 0)
            {
                buttonCreateTransaction.Enabled = true;
                buttonUpdateTransaction.Enabled = false;
                buttonDeleteTransaction.Enabled = false;
                oucComboButtonParentAccountofSupplier.Enabled = true;
                oucComboButtonPurchasedItemReturnAccount.Enabled = true;
                oucComboButtonExpenseAccountForitemWriteOff.Enabled = true;
                oucComboButtonExpenseAccountForFixedAssetWriteOff.Enabled = true;
                oucComboButtonPayedVATAccount.Enabled = true;
                oucComboButtonPayedExciseAccount.Enabled = true;

            }
            else
            {
                buttonCreateTransaction.Enabled = false;
                buttonUpdateTransaction.Enabled = true;
                buttonDeleteTransaction.Enabled = true;
                oucComboButtonParentAccountofSupplier.Enabled = false;
                oucComboButtonPurchasedItemReturnAccount.Enabled = false;
                oucComboButtonExpenseAccountForitemWriteOff.Enabled = false;
                oucComboButtonExpenseAccountForFixedAssetWriteOff.Enabled = false;
                oucComboButtonPayedVATAccount.Enabled = false;
                oucComboButtonPayedExciseAccount.Enabled = false;
            }
        }

        /// <summary>
        /// Wraps the business object's ClearTransactionEntries, showing the database error message
        /// on failure and returning the same success flag.
        /// </summary>
        private bool ClearTransactionEntries()
        {
            if (!MyReturnToSupplier.ClearTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles the receiver address picker. The suggestion list holds the owner's main address
        /// (with ID 0) followed by the owner's extra addresses, keeping only non-blank addresses
        /// that contain the typed text. The match uses IndexOf, which is case-sensitive, and empty
        /// text matches every non-blank address. Display and value read "City, Address", and the
        /// comma is dropped when the city is blank; for example, City "Riga" and Address "Main 1"
        /// give "Riga, Main 1", and a blank city gives "Main 1".
        /// </summary>
        private void oucComboButtonReceiverAddress_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                OA_BusinessObject.Owner MyOwner = new OA_BusinessObject.Owner();

                e.ComboList.Clear();

                MyOwner.Get(ActiveDatabase, true);

                if ((MyOwner.Address.Trim() != "") && (MyOwner.Address.IndexOf(oucComboButtonReceiverAddress.textBox1.Text.Trim()) != -1))
                {
                    e.ComboList.Rows.Add(new Object[] { MyOwner.CityName + (String.IsNullOrWhiteSpace(MyOwner.CityName) ? "" : ", ") + MyOwner.Address, MyOwner.CityName + (String.IsNullOrWhiteSpace(MyOwner.CityName) ? "" : ", ") + MyOwner.Address, 0 });
                }
                for (int i = 0; i < MyOwner.OwnerAddressesDataTable.Rows.Count; i++)
                {
                    if ((MyOwner.OwnerAddressesDataTable.Rows[i]["Address"].ToString().Trim() != "") && (MyOwner.OwnerAddressesDataTable.Rows[i]["Address"].ToString().IndexOf(oucComboButtonReceiverAddress.textBox1.Text.Trim()) != -1))
                    {
                        // City is read from OwnerAddressesView while Address and the ID come from
                        // OwnerAddressesDataTable at the same index, so the two must list rows in
                        // the same order.
                        e.ComboList.Rows.Add(new Object[] { MyOwner.OwnerAddressesView.Rows[i]["City"].ToString() + (String.IsNullOrWhiteSpace(MyOwner.OwnerAddressesView.Rows[i]["City"].ToString()) ? "" : ", ") + MyOwner.OwnerAddressesDataTable.Rows[i]["Address"].ToString(), MyOwner.OwnerAddressesView.Rows[i]["City"].ToString() + (String.IsNullOrWhiteSpace(MyOwner.OwnerAddressesView.Rows[i]["City"].ToString()) ? "" : ", ") + MyOwner.OwnerAddressesDataTable.Rows[i]["Address"].ToString(), MyOwner.OwnerAddressesDataTable.Rows[i]["OA_OwnerAddressesID"].ToString() });
                    }
                }
            }
            else if (e.ButtonClicked)
            {
                // Opens the owner form as a dialog, preselecting the current receiver address. On
                // OK the returned address ID is stored, and the city name is fetched by CityID to
                // build the same "City, Address" text used in the list.
                FormOwner MyFormOwner = new FormOwner(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, 1, -1, MyReturnToSupplier.ReceiverAddressesID);
                if (MyFormOwner.ShowDialog() == DialogResult.OK)
                {
                    MyReturnToSupplier.ReceiverAddressesID = MyFormOwner.OA_OwnerAddressesID;

                    string CityName = "";
                    CityName = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + MyFormOwner.CityID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    oucComboButtonReceiverAddress.textBox1.Text = CityName + (String.IsNullOrWhiteSpace(CityName) ? "" : ", ") + MyFormOwner.OwnerSelectedAddress;
                }
            }
            else
            {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // Return/Tab commits the ID held in the control's Tag. Escape writes the
                    // stored ID back into Tag, discarding an uncommitted choice.
                    MyReturnToSupplier.ReceiverAddressesID = MyORIS_Tools.GetIntValue(oucComboButtonReceiverAddress.Tag);
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    oucComboButtonReceiverAddress.Tag = MyReturnToSupplier.ReceiverAddressesID.ToString();
                }
            }
        }

        /// <summary>
        /// Handles the supplier address picker with the same list format as the receiver address,
        /// sourced from the supplier loaded into MyDebitorCreditor. The list stays empty when no
        /// supplier is set (ID 0) or when GetByID fails. Here the row ID is passed as the raw cell
        /// object rather than a string.
        /// </summary>
        private void oucComboButtonSupplierAddress_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                if (MyReturnToSupplier.SupplierID == 0) return;

                if (MyDebitorCreditor.GetByID(MyReturnToSupplier.SupplierID, ActiveDatabase, true))
                {
                    if ((MyDebitorCreditor.Address.Trim() != "") && (MyDebitorCreditor.Address.IndexOf(oucComboButtonSupplierAddress.textBox1.Text.Trim()) != -1))
                    {
                        e.ComboList.Rows.Add(new Object[] { MyDebitorCreditor.CityName + (String.IsNullOrWhiteSpace(MyDebitorCreditor.CityName) ? "" : ", ") + MyDebitorCreditor.Address, MyDebitorCreditor.CityName + (String.IsNullOrWhiteSpace(MyDebitorCreditor.CityName) ? "" : ", ") + MyDebitorCreditor.Address, 0 });
                    }
                    for (int i = 0; i < MyDebitorCreditor.DebitorCreditorAddressesView.Rows.Count; i++)
                    {
                        if ((MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["Address"].ToString().Trim() != "") && (MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["Address"].ToString().IndexOf(oucComboButtonSupplierAddress.textBox1.Text.Trim()) != -1))
                        {
                            e.ComboList.Rows.Add(new Object[] { MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["City"].ToString() + (String.IsNullOrWhiteSpace(MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["City"].ToString()) ? "" : ", ") + MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["Address"].ToString(), MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["City"].ToString() + (String.IsNullOrWhiteSpace(MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["City"].ToString()) ? "" : ", ") + MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["Address"].ToString(), MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["OA_DebitorCreditorAddressesID"] });
                        }
                    }
                }
            }
            else if (e.ButtonClicked)
            {
                // The button needs a chosen supplier. Any ID below 1 flags the supplier code
                // control instead of opening a form.
                if (MyReturnToSupplier.SupplierID < 1)
                {
                    oucComboButtonSupplierCode.AlarmIsReaqired(true);
                    return;
                }

                // The supplier's IsPerson flag decides whether the organisation form or the person
                // form is opened. Both are preselected on the current supplier address and return
                // the chosen address ID and CityID.
                Boolean IsPerson = MyORIS_Tools.GetBooleanValue(MyORIS_Tools.GetValue("IsPerson", "OA_DebitorCreditor", "OA_DebitorCreditorID=" + MyReturnToSupplier.SupplierID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));

                string CityName = "";
                if (!IsPerson)
                {
                    FormOrganizationsUpdate MyFormOrganizationsUpdate = new FormOrganizationsUpdate(1, MyReturnToSupplier.SupplierID, ActiveDatabase, MyORIS_Interface, 1, -1, MyReturnToSupplier.SupplierAddressID, -1, null);
                    if (MyFormOrganizationsUpdate.ShowDialog() == DialogResult.OK)
                    {
                        MyReturnToSupplier.SupplierAddressID = MyFormOrganizationsUpdate.OA_DebitorCreditorAddressesID;
                        CityName = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + MyFormOrganizationsUpdate.CityID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        // SupplierAddress is read after SupplierAddressID has been set, so the
                        // text combines the new city with the address the business object reports
                        // for the new ID.
                        oucComboButtonSupplierAddress.textBox1.Text = CityName + (String.IsNullOrWhiteSpace(CityName) ? "" : ", ") + MyReturnToSupplier.SupplierAddress;
                    }
                }
                else
                {
                    FormPersonUpdate MyFormPersonUpdate = new FormPersonUpdate(1, MyReturnToSupplier.SupplierID, ActiveDatabase, MyORIS_Interface, 1, -1, -1, -1, MyReturnToSupplier.SupplierAddressID, null);
                    if (MyFormPersonUpdate.ShowDialog() == DialogResult.OK)
                    {
                        MyReturnToSupplier.SupplierAddressID = MyFormPersonUpdate.OA_DebitorCreditorAddressesID;
                        CityName = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + MyFormPersonUpdate.CityID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        oucComboButtonSupplierAddress.textBox1.Text = CityName + (String.IsNullOrWhiteSpace(CityName) ? "" : ", ") + MyReturnToSupplier.SupplierAddress;
                    }
                }
            }
            else
            {
                // Same commit/revert rule as the receiver address: Return/Tab takes the ID from
                // Tag, and Escape restores Tag from the stored ID.
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    MyReturnToSupplier.SupplierAddressID = MyORIS_Tools.GetIntValue(oucComboButtonSupplierAddress.Tag);
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    oucComboButtonSupplierAddress.Tag = MyReturnToSupplier.SupplierAddressID.ToString();
                }
            }
        }

        /// <summary>
        /// Copies the header fields from the form into MyReturnToSupplier, then asks it to create
        /// the entries. The transaction date also becomes the document date, and the comment text
        /// is used for both the transaction and the document comment. On failure the error is shown
        /// and ClearTransactionEntries runs before false is returned.
        /// </summary>
        private bool CreateTransaction()
        {
            MyReturnToSupplier.BOTransaction.TransactionDate = dateTimePickerTransactionDate.Value;
            MyReturnToSupplier.BOTransaction.TransactionComment = oucComboButtonComment.textBox1.Text;
            MyReturnToSupplier.DocumentDate = dateTimePickerTransactionDate.Value;
            MyReturnToSupplier.DocumentNumber = Convert.ToInt32(textBoxDocumentNumber.Value);
            MyReturnToSupplier.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            MyReturnToSupplier.SupplierAddress = oucComboButtonSupplierAddress.textBox1.Text;
            MyReturnToSupplier.Receiver = oucComboButtonReceiver.textBox1.Text;
            MyReturnToSupplier.ReceiverAddress = oucComboButtonReceiverAddress.textBox1.Text;
            MyReturnToSupplier.DocumentComment = oucComboButtonComment.textBox1.Text;
            // The rate text is converted with GetDoubleValue.
            MyReturnToSupplier.Rate = MyORIS_Tools.GetDoubleValue(oucNumericTextBoxRate.numericTextBox1.Text);

            if (!MyReturnToSupplier.CreateTransactionEntries())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                ClearTransactionEntries();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing until FormAlreadyActivated is set, so events raised before activation leave
        /// the label untouched. The reflect-changes text is set only when
        /// SetReflectChangesInEntries is true, entries exist and ReflectInformationInEntries is
        /// false; this method never clears that text. The label always joins the three warning
        /// strings with single spaces.
        /// </summary>
        private void ShowReflectionWarning(bool SetReflectChangesInEntries = true)
        {
            if (!FormAlreadyActivated) return;

            if (SetReflectChangesInEntries && (MyReturnToSupplier.BOTransaction.EntriesListView.Rows.Count != 0) && !MyReturnToSupplier.ReflectInformationInEntries)
            {
                WarningTextReflectChangesInEntries = MyVELVETRO_Tools.TranslateString("Reflect changes in entries or create a new.", MyORIS_Interface, "JaldaDor");
            }

            labelWarning.Text = WarningTextDocumentalConfirm + " " + WarningTextReflectChangesInEntries + " " + WarningTextGridSelectionChanged;
        }

        /// <summary>
        /// After the new date is given to the business object, the document number and transaction
        /// document number are read back from it, so both boxes show the values it reports for that
        /// date.
        /// </summary>
        private void dateTimePickerTransactionDate_ValueChanged(object sender, EventArgs e)
        {
            ShowReflectionWarning();
            MyReturnToSupplier.DocumentDate = dateTimePickerTransactionDate.Value;
            textBoxDocumentNumber.Value = MyReturnToSupplier.DocumentNumber;
            textBoxTransactionDocumentNumber.Text = MyReturnToSupplier.TransactionDocumentNumber;
        }

        private void textBoxDocumentNumber_ValueChanged(object sender, EventArgs e)
        {
            ShowReflectionWarning();
        }

        /// <summary>
        /// Fills ComboList with accounts not tied to an item or a debtor/creditor, in two passes.
        /// The first pass takes accounts whose number starts with the typed text, up to
        /// ComboButtonListItemsCount. If that returns fewer rows, a second pass matches the name
        /// anywhere and asks only for the remaining slots. For example, with a limit of 20 and 7
        /// number matches, the name search requests 13. An account whose number and name both match
        /// is added by each pass.
        /// </summary>
        private void fillAccountCombo(DataTable ComboList, string TypedText)
        {
            ComboList.Clear();

            if( !MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(TypedText.ToUpper()) + "%' ESCAPE '╚' ", "[Account]"))
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                return;
            }
            for (int i = 0; i < ListForBrows.Rows.Count; i++)
            {
                // Columns are the display text "Account - Name", the account number as the value,
                // and the account ID.
                ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString() });
            }
            if (ListForBrows.Rows.Count < ActiveDatabase.ComboButtonListItemsCount)
            {
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(TypedText.ToUpper()) + "%' ESCAPE '╚'", "[Account]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString() });
                }

            }
        }

        /// <summary>
        /// Handles the parent-account picker for the supplier. In fill mode it sets
        /// ForceToChooseFromComboList and fills the list through fillAccountCombo. It then clears
        /// the list and rebuilds it inline with the same two-pass search: first by account-number
        /// prefix, then by name for the remaining slots.
        /// </summary>
        private void oucComboButtonParentAccountofSupplier_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                ShowReflectionWarning();
                oucComboButtonParentAccountofSupplier.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonParentAccountofSupplier.textBox1.Text);

                e.ComboList.Clear();
                if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonParentAccountofSupplier.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString() });
                }
                if (ListForBrows.Rows.Count < ActiveDatabase.ComboButtonListItemsCount)
                {
                    if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonParentAccountofSupplier.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Account]"))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(new Object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString() });
                    }
                }
            }
            else if (e.ButtonClicked)
            {
                // The trimmed value becomes an account-number prefix in both the SQL WHERE text
                // and the criteria XML given to FormAccounts, together with the same null
                // conditions on OA_ItemsID and OA_DebitorCreditorID. The picker therefore opens
                // with the same filter as the suggestion list and is preselected on MyAccount.ID.
                string AccountNamePart = e.ComboBoxValue.Trim();

                FormAccounts MyFormAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyAccount.ID.ToString(), "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(AccountNamePart) + "%' ESCAPE '╚' AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"Account\">      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + AccountNamePart + "\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>");
                if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                {
                    // On OK the ID is stored first, so the text from ParentAccountOfSupplier and
                    // the name looked up in ViewOA_Accounts both reflect the new account.
                    MyReturnToSupplier.OA_ParentAccountOfSupplierID = MyFormAccounts.SelectedID;
                    oucComboButtonParentAccountofSupplier.textBox1.Text = MyReturnToSupplier.ParentAccountOfSupplier;
                    LabelParentAccountOfSupplier.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_ParentAccountOfSupplierID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
            }
            else
            {
                if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
                {
                    // Return/Tab commits the ID held in Tag and then derives both the text and the
                    // name label from that ID.
                    MyReturnToSupplier.OA_ParentAccountOfSupplierID = MyORIS_Tools.GetIntValue(oucComboButtonParentAccountofSupplier.Tag);
                    oucComboButtonParentAccountofSupplier.textBox1.Text = MyReturnToSupplier.ParentAccountOfSupplier;
                    LabelParentAccountOfSupplier.Text = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" + MyReturnToSupplier.OA_ParentAccountOfSupplierID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    // Escape restores only the text from the stored account; the ID and the name
                    // label are left unchanged.
                    oucComboButtonParentAccountofSupplier.textBox1.Text = MyReturnToSupplier.ParentAccountOfSupplier;
                }
            }
        }
    }
}
