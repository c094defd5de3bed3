/*
 * Handles the events of a WinForms dialog that edits a return-from-customer operation held in
 * MyReturnFromCustomer. Load translates the form and its VAT and item type lists, fills the status
 * combo, locks OK when documental confirm is set, moves the items grid to a requested entry and
 * creates the dirty tracker that the OK and closing handlers later read. OK checks the document
 * number, creates or confirms entries, copies control values into the business object, saves it
 * when inserting or when changes were tracked, stores the chosen accounts as per-database
 * settings, raises the ID event and closes. The supplier and receiver combo handlers fill
 * suggestion lists, open picker forms or resolve typed values, then refresh the address and VAT
 * fields that depend on them. The item toolbar handlers pass work to the grid, or open the item's
 * own editor chosen by its item type.
 */
using System;
using System.Data;
using System.Windows.Forms;

using System.Data.SqlServerCe;
using System.Data.SqlClient;

namespace JaldaDor
{
    public partial class FormReturnFromCustomerOperationUpdate : Form
    {
        /// <summary>
        /// Saves the operation in a fixed order: the duplicate-number check runs first, then entry
        /// creation or confirmation, and only then are control values copied into
        /// MyReturnFromCustomer and saved. Any failing step returns and leaves the form open. The
        /// KeyDown handler also calls this with null sender and args, which the body never reads.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Check new document number
            if (MyReturnFromCustomer.AlreadyExistsNumericDocumentNumber(MyReturnFromCustomer.ID, dateTimePickerTransactionDate.Value, Convert.ToInt32(textBoxDocumentNumber.Value)))
            {
                //This document number already exists in the current year! Do you want to generate new document number?
                DialogResult MyDialogResult;
                // The <T>...</T> markers mark the text handed to TranslateString with LocRM; the
                // document number and the year are joined in outside the markers.
                MyDialogResult = MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Document number</T> [" + textBoxTransactionDocumentNumber.Text +
                    "]\n<T>Year</T> [" + dateTimePickerTransactionDate.Value.Year + "]\n" +
                    "<T>This document number already exists in the current year!</T>\n\n" +
                    "<T>Do you want to generate new document number?</T>", LocRM),
                    MyVELVETRO_Tools.TranslateString("Warning", LocRM), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                // Answering No falls through and the save continues with the duplicate number;
                // only Yes replaces it.
                if (MyDialogResult == DialogResult.Yes)
                {
                    // A new number for the picked date's year goes into both the numeric box and
                    // the transaction number text. The handler then returns without saving, so the
                    // user sees the new number and must press OK again.
                    textBoxDocumentNumber.Value = MyReturnFromCustomer.GetNewNumericDocumentNumber(dateTimePickerTransactionDate.Value);
                    textBoxTransactionDocumentNumber.Text = textBoxDocumentNumber.Value.ToString();
                    return;
                }
            }

            // When ReflectInformationInEntries is set, createEntries(false) must succeed before
            // anything is saved; otherwise ShowCreateEntriesMessage decides whether to continue. A
            // false result from either aborts the save.
            if (MyReturnFromCustomer.ReflectInformationInEntries)
            {
                if (!createEntries(false))
                    return; 
            }    
            else if (!ShowCreateEntriesMessage())
                    return;

            // Assign Data
            Cursor.Current = Cursors.WaitCursor;
            MyReturnFromCustomer.DocumentDate = (DateTime)dateTimePickerTransactionDate.Value;
            // The numeric document number and its text form are stored in two separate properties,
            // DocumentNumber and TransactionDocumentNumber.
            MyReturnFromCustomer.DocumentNumber = Convert.ToInt32(textBoxDocumentNumber.Value);
            MyReturnFromCustomer.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            // ShowReceiverInfo fills this box as city, comma, address, so the stored value carries
            // the city prefix. For example, city "X" and address "Y" are saved as "X, Y".
            MyReturnFromCustomer.ReceiverAddress = oucComboButtonReceiverAddress.textBox1.Text;

            MyReturnFromCustomer.Supplier = oucComboButtonSupplier.textBox1.Text;
            MyReturnFromCustomer.SupplierAddress = oucComboButtonSupplierAddress.textBox1.Text;
            MyReturnFromCustomer.DocumentComment = oucComboButtonComment.textBox1.Text;
            MyReturnFromCustomer.IsRateFixed = checkBoxIsRateFixed.Checked;
            // The rate is parsed from the text of the inner numeric text box, not from a typed
            // value.
            MyReturnFromCustomer.Rate = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxRate.numericTextBox1.Text, 8);

            MyReturnFromCustomer.DueDate = oucDueDate1.DueDate;
            // An unchecked due-date box means no due date. DueDate is still assigned either way,
            // and IsDueDateNULL tells which case applies.
            MyReturnFromCustomer.IsDueDateNULL = !oucDueDate1.checkBox1.Checked;

            // The waybill, VAT invoice and tax document IDs are parsed with GetIntValue from the
            // up-down text, while their numbers are kept as plain strings.
            MyReturnFromCustomer.RS_Waybill_ID = MyDORVOTRO_Tools.GetIntValue(numericUpDownWaybillID.Text);
            MyReturnFromCustomer.RS_Waybill_Number = textBoxWaybillNumber.Text;
            MyReturnFromCustomer.RS_VAT_ID = MyDORVOTRO_Tools.GetIntValue(numericUpDownVATInvoiceID.Text);
            MyReturnFromCustomer.RS_VAT_Number = textBoxVATInvoiceNumber.Text;
            MyReturnFromCustomer.RS_TaxDocument_ID = MyDORVOTRO_Tools.GetIntValue(numericUpDownTaxDocumentID.Text);
            MyReturnFromCustomer.RS_TaxDocument_Number = textBoxTaxDocumentNumber.Text;

            // Add New
            if ((MyReturnFromCustomer.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Update) ||
                ((MyReturnFromCustomer.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update) && (_dirtyTracker.IsDirty)))
            {
                // Reached for any action other than Update, or for Update when the tracker reports
                // changes. An unchanged existing record skips the database write but still goes on
                // to the settings and closing. On failure the error is shown, the cursor is reset
                // and the form stays open.
                if (!MyReturnFromCustomer.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }

            // ID is read after Update so an insert picks up the new key. IsDirty is cleared so the
            // FormClosing prompt does not fire during the Close below.
            ID = MyReturnFromCustomer.ID;
            _dirtyTracker.IsDirty = false;

            // Save selections in the settings
            MyVELVETRO_Tools.SetSetting("ReturnFromCustomer", "OA_CostCentreID/" + ActiveDatabase.DatabaseName,
                        MyReturnFromCustomer.OA_CostCentreID.ToString(), MyDORVOTRO_Interface);
            // Each setting name ends with the active database name, so every database keeps its
            // own last-used values; on a database named "Main" this key becomes
            // "IncomeAccountForZeroVAT/Main".
            MyVELVETRO_Tools.SetSetting("ReturnFromCustomer", "IncomeAccountForEqualize/" + ActiveDatabase.DatabaseName,
                        oucComboButtonIncomeAccountForEqualize.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ReturnFromCustomer", "IncomeAccountForZeroVAT/" + ActiveDatabase.DatabaseName,
                            oucComboButtonIncomeAccountForZeroVAT.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ReturnFromCustomer", "IncomeAccountForUntaxed/" + ActiveDatabase.DatabaseName,
                        oucComboButtonIncomeAccountForUntaxed.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ReturnFromCustomer", "ReturnedGoodLossAccount/" + ActiveDatabase.DatabaseName,
                        oucComboButtonReturnedGoodLossAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ReturnFromCustomer", "PayedVATAccount/" + ActiveDatabase.DatabaseName,
                        oucComboButtonPayedVATAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("ReturnFromCustomer", "PayedExciseAccount/" + ActiveDatabase.DatabaseName,
                        oucComboButtonPayedExciseAccount.textBox1.Text, MyDORVOTRO_Interface);

            // The supplier and its address are saved from the business object, which holds the
            // same control text assigned above.
            MyVELVETRO_Tools.SetSetting("ReturnFromCustomer", "Supplier/" + ActiveDatabase.DatabaseName,
                        MyReturnFromCustomer.Supplier, MyDORVOTRO_Interface);

            MyVELVETRO_Tools.SetSetting("ReturnFromCustomer", "SupplierAddress/" + ActiveDatabase.DatabaseName,
                        MyReturnFromCustomer.SupplierAddress, MyDORVOTRO_Interface);
                
            // DialogResult is set and the event is raised with the action, the ID as a string and
            // true before Close, so subscribers get the saved ID while the form is still open.
            DialogResult = DialogResult.OK;        
            Cursor.Current = Cursors.Default;
            OnGetReturnFromCustomerOperationUpdateID(new GetReturnFromCustomerOperationUpdateIDEventArgs(UpdateAction, ID.ToString(), true));

            Close();
        }

        /// <summary>
        /// Any prompt about unsaved changes comes from FormClosing, not from here.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormReturnFromCustomerOperationUpdate_Load(object sender, EventArgs e)
        {
            // Restores the options that FormClosing saved with SaveFormOptionsInToUI.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            // Errors already recorded on ActiveDatabase are shown before the form is used.
            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);

            // LocRM is set here, and the translations below, FillStatus and buttonOK_Click all
            // rely on it, so this step has to come first.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1, false);

            // The lists are translated in place with fixed ranges: four VATTypes entries (0..3)
            // and three each for VATTypesItem and ItemTypes, so the arrays must be at least that
            // long.
            for (int i = 0; i <= 3; i++)
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(VATTypes[i], LocRM);
            for (int i = 0; i <= 2; i++)
                VATTypesItem[i] = MyVELVETRO_Tools.TranslateString(VATTypesItem[i], LocRM);
            for (int i = 0; i <= 2; i++)
                ItemTypes[i] = MyVELVETRO_Tools.TranslateString(ItemTypes[i], LocRM);

            FillStatus();

            // FormClosing resets this flag to false.
            FormAlreadyActivated = true;

            // With documental confirm set, OK is disabled. The Enter shortcut in KeyDown also
            // checks buttonOK.Enabled, so neither path can save.
            if (MyReturnFromCustomer.DocumentalConfirm)
            {
                buttonOK.Enabled = false;
                WarningTextDocumentalConfirm = MyVELVETRO_Tools.TranslateString("Documental confirm checked! Deny update.", MyDORVOTRO_Interface, "JaldaDor");
                ShowReflectionWarning(false);
            }
            dateTimePickerTransactionDate.Select();
            SetPosition();

            // The tracker is created at the end of Load, after the controls are filled.
            // buttonOK_Click and FormClosing both read _dirtyTracker, so they depend on Load
            // having run.
            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this, "");
            // An external business object starts out dirty, so OK saves it even when nothing is
            // edited, and closing asks for confirmation.
            if (BOReturnFromCustomerIsExternal)
                _dirtyTracker.IsDirty = true;
        }

        /// <summary>
        /// When ListFillData fails or returns no rows, the method returns early and leaves the
        /// combo untouched. Otherwise a two-column table is built with a blank first row of value
        /// 0, so status 0 shows as blank. For example, statuses A(3) and B(5) become "", A, B with
        /// values 0, 3, 5.
        /// </summary>
        private void FillStatus()
        {
            DataTable ListForBrows = new DataTable();
            if (!MyStatus.ListFillData(ActiveDatabase, ref ListForBrows, 0, "", "OA_StatusID"))
                return;
            if (ListForBrows.Rows.Count == 0)
                return;
            comboBoxStatus.Items.Clear();
            // Add an empty row
            DataTable ClonTable = new DataTable();
            ClonTable.Columns.Add("Name", typeof(string));
            ClonTable.Columns.Add("OA_StatusID", typeof(int));
            ClonTable.Rows.Add("", 0);
            foreach (DataRow zemparow in ListForBrows.Rows)
            {
                // Each status ID is converted through its string form with GetIntValue before it
                // is added.
                ClonTable.Rows.Add(zemparow["Name"].ToString(), MyDORVOTRO_Tools.GetIntValue(zemparow["OA_StatusID"].ToString()));
            }
            comboBoxStatus.DataSource = ClonTable;
            comboBoxStatus.DisplayMember = "Name";
            comboBoxStatus.ValueMember = "OA_StatusID";
            // Any exception raised while selecting the current OA_StatusID is caught and ignored.
            try
            {
                comboBoxStatus.SelectedValue = MyReturnFromCustomer.OA_StatusID;
            }
            catch
            {
            }

        }

        /// <summary>
        /// Does nothing for inserts. A zero ID means no row was requested. When both IDs are set,
        /// the entries-ID search runs second, so its row is the one left selected. Column -1 is
        /// passed to SetCurrentCell with the found row index.
        /// </summary>
        void SetPosition()
        {
            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert)
                return;

            if (OA_ManagerialEntriesIDForSetCursor != 0)
            {
                int FindResult = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridViewItems.SourceDataTable, "OA_ManagerialEntriesID", OA_ManagerialEntriesIDForSetCursor.ToString());
                if (FindResult != -1)
                    dataTreeGridViewItems.SetCurrentCell(-1, FindResult);
            }
            if (OA_EntriesIDForSetCursor != 0)
            {
                int FindResult = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridViewItems.SourceDataTable, "OA_EntriesID", OA_EntriesIDForSetCursor.ToString());
                if (FindResult != -1)
                    dataTreeGridViewItems.SetCurrentCell(-1, FindResult);
            }
        }

        /// <summary>
        /// When the tracker is dirty and the user declines, closing is cancelled and nothing is
        /// saved. The grid style and form options are stored only when the close goes ahead.
        /// </summary>
        private void FormReturnFromCustomerOperationUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty)
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text))
                {
                    e.Cancel = true;
                    return;
                }
            dataTreeGridViewItems.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            FormAlreadyActivated = false;
            _dirtyTracker.IsDirty = false;

        }

        /// <summary>
        /// Escape closes and Enter runs OK only when DetectFocusOnFormControll returns true for the
        /// form; Enter also needs buttonOK.Enabled. Alt+I, Alt+Q and Alt+L open the item, the item
        /// balance and related transactions.
        /// </summary>
        private void FormReturnFromCustomerOperationUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    Close();
            if (e.KeyCode == Keys.Return)
                if (buttonOK.Enabled && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                    buttonOK_Click(null, null);

            if (e.Alt)
            {
                if (e.KeyCode == Keys.I) { toolStripButtonShowItem_Click(null, null); }
                if (e.KeyCode == Keys.Q) { ShowItemBalance_Form(); }
                if (e.KeyCode == Keys.L) { buttonRelatedDependindTransactions_Click(null, null); }
            }
        }

        /// <summary>
        /// Handles three cases: filling the suggestion list, a button click that opens FormOwner,
        /// and Enter or Tab, which loads the owner directly.
        /// </summary>
        private void oucComboButtonSupplier_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // The suggestion list has a single row, OwnerName from the OA_Parameters row whose
                // ID is 1.
                e.ComboList.Clear();
                e.ComboList.Rows.Add(MyDORVOTRO_Tools.GetValue("OwnerName", "OA_Parameters", "[OA_ParametersID]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));

                return;
            }
            if (e.ButtonClicked)
                using (FormOwner MyForm = new FormOwner(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface))
                {
                    if (MyForm.ShowDialog() == DialogResult.OK)
                    {
                        // The old VAT type is kept before it is overwritten, so the check below
                        // can tell whether it changed.
                        int OldOwnerVATType = MyReturnFromCustomer.OwnerVATType;
                        MyReturnFromCustomer.OwnerVATType = MyForm.OwnerVATType;
                        oucComboButtonSupplier.textBox1.Text = MyForm.OwnerName;
                        // VATTypes is indexed by OwnerVATType + 1, so type -1 maps to entry 0 and
                        // type 2 maps to entry 3, covering the four translated entries.
                        textBoxSupplierVATType.Text = VATTypes[MyForm.OwnerVATType + 1];
                        // The supplier address ID is reset to 0 because the address now comes from
                        // the owner's own data.
                        MyReturnFromCustomer.SupplierAddressesID = 0;
                        MyReturnFromCustomer.SupplierAddress = MyForm.OwnerAddress;

                        string city = "";
                        city = MyDORVOTRO_Tools.GetValue("Name", "OA_City", "OA_CityID=" + MyForm.CityID.ToString(),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

                        // The comma is left out when the city is blank: city "" with address "Main
                        // 5" gives "Main 5", and city "C" gives "C, Main 5".
                        oucComboButtonSupplierAddress.textBox1.Text = city +
                         (string.IsNullOrWhiteSpace(city) ? "" : ", ") +
                         MyForm.OwnerSelectedAddress;
                        // The && short-circuits, so the question is asked only when the VAT type
                        // actually changed.
                        if ((OldOwnerVATType != MyForm.OwnerVATType) &&
                            (MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                                "Supplier VAT type has been changed. Change the price to the items in the operation?",
                            "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes))
                        {
                            // Runs only when the user answers Yes.
                            MyReturnFromCustomer.RecalculateVATRate();
                        }
                    }
                }
            else if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
            {
                // Enter or Tab takes the owner straight from Owner.Get rather than from a picker
                // form; the rest mirrors the button path.
                int OldOwnerVATType = MyReturnFromCustomer.OwnerVATType;

                OA_BusinessObject.Owner MyOwner = new OA_BusinessObject.Owner();
                MyOwner.Get(ActiveDatabase, true);
                MyReturnFromCustomer.OwnerVATType = (int)MyOwner.VATType;
                textBoxSupplierVATType.Text = VATTypes[MyReturnFromCustomer.OwnerVATType + 1];
                oucComboButtonSupplier.textBox1.Text = MyOwner.Name;

                MyReturnFromCustomer.SupplierAddressesID = 0;
                DataTable tableOwner = new DataTable();
                // The owner address and city ID come from a separate query on OA_Parameters, and
                // the first row of the result is read.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OwnerAddress],[OA_CityID] FROM [OA_Parameters]", tableOwner,
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

                string city = "";
                city = MyDORVOTRO_Tools.GetValue("Name", "OA_City", "OA_CityID=" + tableOwner.Rows[0]["OA_CityID"].ToString(),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

                oucComboButtonSupplierAddress.textBox1.Text = city +
                 (string.IsNullOrWhiteSpace(city) ? "" : ", ") + tableOwner.Rows[0]["OwnerAddress"].ToString();

                if ((OldOwnerVATType != (int)MyOwner.VATType) &&
                   (MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                       "Supplier VAT type has been changed. Change the price to the items in the operation?", "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes))
                {
                    MyReturnFromCustomer.RecalculateVATRate();
                }
            }
        }

        private void oucComboButtonReceiverCode_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // Matches codes that start with the typed text, compared in upper case, or names
                // that contain it anywhere. For example, typing "ab" matches codes starting with
                // AB and names containing ab. Results are capped at ComboButtonListItemsCount and
                // sorted by Code, and '╚' is declared as the LIKE escape character for the
                // corrected text.
                if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([ViewOA_DebitorCreditors].[Code]) Like N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonReceiverCode.textBox1.Text.ToUpper()) +
                        "%' ESCAPE '╚' OR [ViewOA_DebitorCreditors].[Name] Like N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonReceiverCode.textBox1.Text) +
                         "%' ESCAPE '╚'", "[Code]", false, 0))
                {
                    // On failure the error is shown and the list stays empty, because it was
                    // cleared above.
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                // Each row holds three values: the display text "Code - Name", the code, and the
                // debitor/creditor ID.
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), //DisplayVariableMember
                                        ListForBrows.Rows[i]["Code"].ToString(),    //VariableMember
                                        ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString());	//VariableValue
                return;
            }
            if (e.ButtonClicked)
            {
                // open form for select value on which pressed button
                using (FormDebitorCreditors MyForm = new FormDebitorCreditors(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyReturnFromCustomer.ReceiverID.ToString(), "", "", true))
                    if (MyForm.ShowDialog() == DialogResult.OK)
                    {
                        // SelectedIDs is comma-separated and only the first ID is used: "12,15"
                        // sets the receiver to 12.
                        string[] IDArray = MyForm.SelectedIDs.Split(new char[] { ',' });

                        if (IDArray.Length >= 0)
                        {
                            MyReturnFromCustomer.ReceiverID = MyDORVOTRO_Tools.GetIntValue(IDArray[0]);
                            ShowReceiverInfo();
                        }
                    }
            }
            else
            {
                // if Enter then Look Code or Display at selected ID in ComboList
                if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                {
                    // The Tag holds the ID chosen from the combo list; an empty tag clears the
                    // receiver to 0.
                    if (oucComboButtonReceiverCode.Tag != "")
                    {
                        MyReturnFromCustomer.ReceiverID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonReceiverCode.Tag);
                    }
                    else
                    {
                        MyReturnFromCustomer.ReceiverID = 0;
                    }
                }
                else
                    if (e.PressedKey == Keys.Escape)
                    {
                        // Escape puts the tag back to the current ReceiverID, dropping any pick
                        // from the list.
                        oucComboButtonReceiverCode.Tag = MyReturnFromCustomer.ReceiverID.ToString();
                    }
                // Runs for every key in this branch, so the box always ends up showing the
                // business object's values.
                ShowReceiverInfo();
            }
        }

        /// <summary>
        /// Refreshes the receiver and buyer fields from MyReturnFromCustomer and resets the Tag to
        /// ReceiverID, so a later Enter keeps the same receiver.
        /// </summary>
        void ShowReceiverInfo()
        {
            oucComboButtonReceiverCode.textBox1.Text = MyReturnFromCustomer.ReceiverCode;
            textBoxReceiverName.Text = MyReturnFromCustomer.ReceiverName;
            oucComboButtonReceiverCode.Tag = MyReturnFromCustomer.ReceiverID.ToString();

            oucComboButtonBuyerCode.textBox1.Text = MyReturnFromCustomer.BuyerCode;
            textBoxBuyerName.Text = MyReturnFromCustomer.BuyerName;

            string city = "";

            // The city is not on the business object, so it is read by loading the
            // debitor/creditor for ReceiverID.
            OA_BusinessObject.DebitorCreditor myDC = new OA_BusinessObject.DebitorCreditor();
            myDC.Get(MyDORVOTRO_Tools.GetIntValue(MyReturnFromCustomer.ReceiverID.ToString()), ActiveDatabase, true);
            city = myDC.CityName;

            oucComboButtonReceiverAddress.textBox1.Text = city +
                (string.IsNullOrWhiteSpace(city) ? "" : ", ") +
                MyReturnFromCustomer.ReceiverAddress;

            oucComboButtonParentAccountForBuyer.textBox1.Text = MyReturnFromCustomer.ParentAccountForBuyer;
            // The parent account name is looked up in OA_Accounts by OA_ParentAccountForBuyerID.
            LabelParentAccountForBuyer.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[OA_Accounts]",
                "[OA_AccountsID]=" + MyReturnFromCustomer.OA_ParentAccountForBuyerID.ToString(),
                ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
        }

        /// <summary>
        /// Shortens Length so it stops at the end of the string, and returns "" when nothing is
        /// left or an exception occurs. For example, "ABCDE" with start 3 and length 5 gives "DE";
        /// start 7 gives length -2 and so ""; a null string or a negative start throws, which is
        /// caught, giving "".
        /// </summary>
        string SafeSubstring(string src, int Startindex, int Length)
        {
            string result = "";
            try
            {
                if (Startindex + Length > src.Length)
                    Length = src.Length - Startindex;

                if (Length > 0)
                    result = src.Substring(Startindex, Length);
            }
            catch
            {
            }
            return result;
        }

        #region DataTreeGridView
        /// <summary>
        /// Turns on insert, update, delete, find and style for the grid and binds it to ItemsView.
        /// The key this.Name + "/ReturnFromCustomer" identifies the style that SaveGridStyle writes
        /// in FormClosing.
        /// </summary>
        void SetItems()
        {
            dataTreeGridViewItems.EnableInsert = true;
            dataTreeGridViewItems.EnableUpdate = true;
            dataTreeGridViewItems.EnableDelete = true;
            dataTreeGridViewItems.EnableFined = true;

            dataTreeGridViewItems.EnableStyle = true;
            dataTreeGridViewItems.DLL_NameForTranslate = this.GetType().Namespace;

            dataTreeGridViewItems.SetDataSourse(MyReturnFromCustomer.ItemsView,
                                                    ActiveDatabase, null, "ViewOA_ReturnFromCustomerOperationItems",
                                                    this.Name + "/ReturnFromCustomer", MyDORVOTRO_Interface, "", "");
        }

        /// <summary>
        /// The three toolbar handlers pass their work straight to the grid's insert, edit and
        /// delete-marked operations.
        /// </summary>
        private void toolStripButtonAddNewItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItems.InsertNewRecord();
        }

        private void toolStripButtonUpdateItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItems.StartEditing();
        }

        private void toolStripButtonDeleteItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItems.DeleteMarkedRecords();            
        }

        /// <summary>
        /// Nothing happens when no row is current or the row has item ID 0.
        /// </summary>
        private void toolStripButtonShowItem_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItems.CloseAllVELVETRO();
            int SelRowIndex = dataTreeGridViewItems.CurrentRowIndex;
            if (SelRowIndex >= 0)
            {
                int ID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridViewItems.SourceDataTable.Rows[SelRowIndex]["OA_ItemsID"].ToString());
                if (ID != 0)
                {
                    // ItemType is read inside ActiveDatabase's open transactions, so uncommitted
                    // item changes are visible.
                    int ItemType = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("ItemType", "OA_Items", "OA_ItemsID=" + ID,
                        ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    // Type 0 opens the item editor, 1 the fixed asset editor and 2 the service
                    // editor; any other value does nothing. On OK, the row's parent account is
                    // refreshed.
                    switch (ItemType)
                    {
                        case 0:
                            FormItemsUpdate myFormItemsUpdate = new FormItemsUpdate(GalmeBex.ActionTypeENUM.ActionType_Update, ID, ActiveDatabase, MyDORVOTRO_Interface);
                            if (myFormItemsUpdate.ShowDialog() == DialogResult.OK)
                                SetItemProperties(SelRowIndex, ID);
                            break;
                        case 1:
                            FormFixedAssetsUpdate myFormFixedAssetsUpdate = new FormFixedAssetsUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, ID, ActiveDatabase, MyDORVOTRO_Interface);
                            if (myFormFixedAssetsUpdate.ShowDialog() == DialogResult.OK)
                                SetItemProperties(SelRowIndex, ID);
                            break;
                        case 2:
                            FormServiceUpdate myFormServiceUpdate = new FormServiceUpdate(GalmeBex.ActionTypeENUM.ActionType_Update, ID, ActiveDatabase, MyDORVOTRO_Interface);
                            if (myFormServiceUpdate.ShowDialog() == DialogResult.OK)
                                SetItemProperties(SelRowIndex, ID);
                            break;

                    }
                }
            }
        }

        /// <summary>
        /// Reads the item's account through a right join of OA_Items and OA_Accounts, writes it
        /// into the "Register parent account" column of the given row and repaints the grid.
        /// SelRowIndex must still refer to the same row as when the editor was opened.
        /// </summary>
        void SetItemProperties(int SelRowIndex, int ItemID)
        {
            string ParentAccFION = MyDORVOTRO_Tools.GetValue("SELECT [Account] FROM [OA_Items] RIGHT JOIN [OA_Accounts] ON [OA_Items].[OA_AccountsID]=[OA_Accounts].[OA_AccountsID]" +
            " WHERE [OA_Items].[OA_ItemsID]=" + ItemID,
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout);

            dataTreeGridViewItems.SourceDataTable.Rows[SelRowIndex]["Register parent account"] = ParentAccFION;
            dataTreeGridViewItems.Refresh();
        }
        #endregion

    }
}
