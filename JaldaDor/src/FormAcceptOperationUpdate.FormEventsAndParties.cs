/*
 * Drives the accept-operation editing form: loading, saving, closing, keyboard shortcuts, and the
 * receiver and supplier lookups. Load translates the form and obtains LocRM, fills the status
 * list, positions the item grid and creates _dirtyTracker. OK checks the document number, creates
 * the transaction or entries, copies control values into MyAcceptOperation, calls Update, stores
 * per-database defaults, raises the update event and closes. FormClosing reads _dirtyTracker to
 * ask for confirmation, so Load must run first. The lookup handlers keep MyAcceptOperation's
 * supplier, receiver and VAT type in step with the visible text boxes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormAcceptOperationUpdate : Form
    {
        /// <summary>
        /// Returns true to let the save continue and false to stop it. Outside update mode, or when
        /// entries already exist, it returns true at once. Otherwise it either asks through
        /// FormManagerialEntryQuestion or follows the remembered choice. OK creates entries and
        /// continues only if createEntries succeeds. No continues without entries. Any other
        /// result, such as closing the dialog, returns false, and buttonOK_Click then aborts.
        /// </summary>
        private bool ShowCreateEntriesMessage()
        {
            if (MyAcceptOperation.UpdateAction != ActionTypeENUM.ActionType_Update) //Only in Update mode
                return true;
            if (MyAcceptOperation.BOTransaction.EntriesListView.Rows.Count != 0) //Entries already exist
                return true;

            bool DoNotShowThisMessage;

            // The setting key joins the form name with "-CreateEntries", so each form keeps its
            // own flag. The default "False" means the question is shown until the user suppresses
            // it.
            DoNotShowThisMessage = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries", "False", MyDORVOTRO_Interface, true));
            if (DoNotShowThisMessage == false)
            {
                FormManagerialEntryQuestion FormManagerialEntryQuestionNew;
                DialogResult DResult;

                FormManagerialEntryQuestionNew = new FormManagerialEntryQuestion(this.Name, ActiveDatabase, MyDORVOTRO_Interface, true);
                DResult = FormManagerialEntryQuestionNew.ShowDialog();
                // An OK answer whose createEntries call fails falls through to the final return
                // false, just like a cancelled dialog.
                if (DResult == DialogResult.OK)
                {
                    if (createEntries(false)) return true;
                }
                else if (DResult == DialogResult.No)
                {
                    return true;
                }

                return false;
            }
            else
            {
                bool DoNotShowThisMessage1;
                bool DoNotShowThisMessage2;

                // With the question suppressed, the remembered choice is read from two settings,
                // and only the first one is acted on. When it is true, entries are created and a
                // failure stops the save. In every other case saving goes on without entries.
                DoNotShowThisMessage1 = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries. Always create accounting entries.", "False", MyDORVOTRO_Interface, true));
                DoNotShowThisMessage2 = MyDORVOTRO_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("DoNotShowThisMessage", this.Name + "-CreateEntries. You create the entries yourself when you need it.", "True", MyDORVOTRO_Interface, true));
                if (DoNotShowThisMessage1 == true)
                {
                    if (createEntries(false) == false)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Steps run in a fixed order: duplicate-number check, transaction or entries, copy of
        /// control values, Update, stored defaults, event, close. The Return key in KeyDown also
        /// calls this with null arguments.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // The duplicate check uses the operation ID, the transaction date and the numeric
            // document number. The message reports the date's year. Answering Yes writes a fresh
            // number into both boxes and ends the click, so the user sees the new number and
            // presses OK again. Answering No continues saving with the existing number.
            if(MyAcceptOperation.AlreadyExistsNumericDocumentNumber(MyAcceptOperation.ID, dateTimePickerTransactionDate.Value, Convert.ToInt32(textBoxDocumentNumber.Value)))
            {
                DialogResult result;

                result = MessageBox.Show(MyVELVETRO_Tools.TranslateString("<T>Document number</T> [" + textBoxTransactionDocumentNumber.Text + "]" +
                                                                          "\n<T>Year</T> [" + dateTimePickerTransactionDate.Value.Year + "]" +
                                                                          "\n<T>This document number already exists in the current year!</T>" +
                                                                          "\n\n<T>Do you want to generate new document number?</T>", LocRM, "", ""),
                               MyVELVETRO_Tools.TranslateString("Warning", LocRM, "", ""), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    textBoxDocumentNumber.Value = MyAcceptOperation.GetNewNumericDocumentNumber(dateTimePickerTransactionDate.Value);
                    textBoxTransactionDocumentNumber.Text = textBoxDocumentNumber.Value.ToString();

                    return;
                }
            }

            // ReflectInformationInEntries chooses between building the transaction and offering
            // the optional entries prompt. A false result from either one returns before any field
            // of MyAcceptOperation is overwritten.
            if (MyAcceptOperation.ReflectInformationInEntries)
            {
                if (CreateTransaction() == false)
                    return;
            }
            else
            {
                if (ShowCreateEntriesMessage() == false)
                    return;
            }

            // From here on, every exit must restore the default cursor, as the failure branch
            // below does.
            Cursor.Current = Cursors.WaitCursor;

            // Control values are copied into the business object just before Update, so Update
            // works with what the user edited rather than the values loaded earlier.
            MyAcceptOperation.DocumentDate = dateTimePickerTransactionDate.Value;
            MyAcceptOperation.DocumentNumber = Convert.ToInt32(textBoxDocumentNumber.Value);
            MyAcceptOperation.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            MyAcceptOperation.SupplierAddress = oucComboButtonSupplierAddress.textBox1.Text;
            MyAcceptOperation.Receiver = oucComboButtonReceiver.textBox1.Text;
            MyAcceptOperation.ReceiverAddress = oucComboButtonReceiverAddress.textBox1.Text;
            MyAcceptOperation.DocumentComment = oucComboButtonComment.textBox1.Text;
            MyAcceptOperation.IsRateFixed = checkBoxIsRateFixed.Checked;
            MyAcceptOperation.Rate = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxRate.numericTextBox1.Text, 8);
            MyAcceptOperation.DueDate = oucDueDate1.DueDate;
            // A ticked due-date checkbox means a due date is set, so the flag stored is its
            // negation.
            MyAcceptOperation.IsDueDateNULL = !oucDueDate1.checkBox1.Checked;

            // GetIntValue turns the up-down controls' text into integer IDs; the document numbers
            // are taken as typed.
            MyAcceptOperation.RS_Waybill_ID = MyDORVOTRO_Tools.GetIntValue(numericUpDownWaybillID.Text);
            MyAcceptOperation.RS_Waybill_Number = textBoxWaybillNumber.Text;
            MyAcceptOperation.RS_VAT_ID = MyDORVOTRO_Tools.GetIntValue(numericUpDownVATInvoiceID.Text);
            MyAcceptOperation.RS_VAT_Number = textBoxVATInvoiceNumber.Text;
            MyAcceptOperation.RS_TaxDocument_ID = MyDORVOTRO_Tools.GetIntValue(numericUpDownTaxDocumentID.Text);
            MyAcceptOperation.RS_TaxDocument_Number = textBoxTaxDocumentNumber.Text;
            if (oucComboButtonSellerCode.Tag == "") MyAcceptOperation.SellerID = 0;

            // On failure the errors collected by ActiveDatabase are shown and the cursor is
            // restored. The form stays open and still dirty, so the user can correct the data and
            // press OK again.
            if (!MyAcceptOperation.Update())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                Cursor.Current = Cursors.Default;
                return;
            }
            // ID now holds the saved record's ID. Clearing the dirty flag keeps FormClosing from
            // asking for confirmation when Close is called below.
            ID = MyAcceptOperation.ID;
            _dirtyTracker.IsDirty = false;

            // The last-used cost centre, accounts, receiver, receiver address and expense sharing
            // type are saved as settings. Each key ends with "/" plus the database name, so every
            // database keeps its own defaults.
            MyVELVETRO_Tools.SetSetting("AcceptOperation", "OA_CostCentreID/" + ActiveDatabase.DatabaseName, MyAcceptOperation.OA_CostCentreID.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("AcceptOperation", "PayedVATAccount/" + ActiveDatabase.DatabaseName, oucComboButtonPayedVATAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("AcceptOperation", "PayedExciseAccount/" + ActiveDatabase.DatabaseName, oucComboButtonPayedExciseAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("AcceptOperation", "IncomeTaxAccount/" + ActiveDatabase.DatabaseName, oucComboButtonIncomeTaxAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("AcceptOperation", "IncomeTaxExpenseAccount/" + ActiveDatabase.DatabaseName, oucComboButtonIncomeTaxExpenseAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("AcceptOperation", "AccumulatedPensionAccount/" + ActiveDatabase.DatabaseName, oucComboButtonAccumulatedPensionAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("AcceptOperation", "AccumulatedPensionExpenseAccount/" + ActiveDatabase.DatabaseName, oucComboButtonAccumulatedPensionExpenseAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("AcceptOperation", "IncomesAccountForFreeAccept/" + ActiveDatabase.DatabaseName, oucComboButtonIncomesAccountForFreeAccept.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("AcceptOperation", "Receiver/" + ActiveDatabase.DatabaseName, MyAcceptOperation.Receiver, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("AcceptOperation", "ReceiverAddress/" + ActiveDatabase.DatabaseName, MyAcceptOperation.ReceiverAddress, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("AcceptOperation", "ExpenseSharingType/" + ActiveDatabase.DatabaseName, MyAcceptOperation.ExpenseSharingType.ToString(), MyDORVOTRO_Interface);

            // DialogResult is set to OK before the event is raised and the form is closed, so a
            // caller waiting on ShowDialog sees OK.
            this.DialogResult = DialogResult.OK;
            Cursor.Current = Cursors.Default;

            // The event carries the update action, the saved ID as a string, and true.
            OnGetAcceptOperationUpdateID(new GetAcceptOperationUpdateIDEventArgs(UpdateAction, ID.ToString(), true));

            this.Close();
        }

        /// <summary>
        /// Close passes through FormClosing, which asks for confirmation while the form is dirty.
        /// </summary>
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Stored UI options are applied first, and any errors already pending on ActiveDatabase
        /// are reported. TranslateForm returns LocRM, which every later TranslateString call in
        /// this form uses, so it must run before the label arrays below are translated.
        /// </summary>
        private void FormAcceptOperationUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            if (ActiveDatabase.ErrorsCount() > 0)
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                                                 System.Reflection.Assembly.GetExecutingAssembly().FullName, true);

            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1, false);

            FillStatus();

            // The label arrays are translated in place: four VAT type labels, then three item VAT
            // labels and three item type labels. The receiver handlers index VATTypes with
            // OwnerVATType + 1, so VAT types -1 to 2 map to slots 0 to 3.
            for (int Col = 0; Col < 4; Col++)
                VATTypes[Col] = MyVELVETRO_Tools.TranslateString(VATTypes[Col], LocRM, "", "");

            for (int Col = 0; Col < 3; Col++)
                VATTypesItem[Col] = MyVELVETRO_Tools.TranslateString(VATTypesItem[Col], LocRM, "", "");

            for (int Col = 0; Col < 3; Col++)
                ItemTypes[Col] = MyVELVETRO_Tools.TranslateString(ItemTypes[Col], LocRM, "", "");

            SellerBeTaxedType();

            ForLoaded = true;

            toolTip1.SetToolTip(buttonSetItemTypes, MyVELVETRO_Tools.TranslateString("Set item type to selected records where item code is empty", LocRM, "", ""));
            toolTip1.SetToolTip(buttonSetItemAccounts, MyVELVETRO_Tools.TranslateString("Set register parent account to selected records where item code is empty", LocRM, "", ""));

            dateTimePickerTransactionDate.Select();

            // Each sharing button's visible text is the translated form of its own tooltip text.
            ShareByEquivalent.Text = MyVELVETRO_Tools.TranslateString(ShareByEquivalent.ToolTipText, LocRM, "", "");
            ShareByQuantity.Text = MyVELVETRO_Tools.TranslateString(ShareByQuantity.ToolTipText, LocRM, "", "");
            ShareByStock.Text = MyVELVETRO_Tools.TranslateString(ShareByStock.ToolTipText, LocRM, "", "");
            SetExpenseSharingType();

            // Set here and cleared again in FormClosing.
            FormAlreadyActivated = true;

            // A documentally confirmed operation cannot be saved. Disabling buttonOK also blocks
            // the Return shortcut, because KeyDown checks buttonOK.Enabled.
            if (MyAcceptOperation.DocumentalConfirm)
            {
                buttonOK.Enabled = false;
                WarningTextDocumentalConfirm = MyVELVETRO_Tools.TranslateString("Documental confirm checked! Deny update.", MyDORVOTRO_Interface, @"JaldaDor");
                ShowReflectionWarning(false);
            }

            SetPosition();

            // The tracker is created after all load-time changes to the controls. When the
            // business object was supplied from outside, the form starts dirty, so closing it asks
            // for confirmation even with no edits.
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
            if (BOAcceptOperationIsExternal)
                _dirtyTracker.IsDirty = true;
        }

        /// <summary>
        /// Builds a two-column Name/OA_StatusID table and binds it to the combo. The first row is
        /// blank with ID 0, followed by the loaded statuses. Example: statuses A (3) and B (5) give
        /// ("",0), ("A",3), ("B",5), and an OA_StatusID of 0 selects the blank row. If the query
        /// fails or returns no rows, the combo is left as it was.
        /// </summary>
        private void FillStatus()
        {
            DataTable DT = new DataTable();

            if (MyStatus.ListFillData(ActiveDatabase, ref DT, 0, "", "OA_StatusID", 0) == false) return;
            if (DT.Rows.Count == 0) return;

            comboBoxStatus.Items.Clear();
            DataTable SourceTable = new DataTable();
            SourceTable.Columns.Add("Name", typeof(string));
            SourceTable.Columns.Add("OA_StatusID", typeof(int));
            SourceTable.Rows.Add(new object[] { @"", 0 });
            foreach (DataRow Row in DT.Rows)
            {
                SourceTable.Rows.Add(new object[] { Row["Name"].ToString(), MyDORVOTRO_Tools.GetIntValue(Row["OA_StatusID"].ToString()) });
            }

            comboBoxStatus.DataSource = SourceTable;
            comboBoxStatus.DisplayMember = "Name";
            comboBoxStatus.ValueMember = "OA_StatusID";

            // Any exception from setting SelectedValue is swallowed, so the combo keeps whatever
            // selection binding gave it.
            try
            {
                comboBoxStatus.SelectedValue = MyAcceptOperation.OA_StatusID;
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Moves the item grid's current row to a requested managerial entry, then to a requested
        /// entry. Both searches run on the same grid, so when both IDs are set and found, the entry
        /// match is applied last and wins. An ID of 0 means no request, and a value that is not
        /// found (-1) leaves the cursor where it is.
        /// </summary>
        private void SetPosition()
        {
            int RowIndex;

            if (UpdateAction == 0) //Only in Update mode
                return;

            if (OA_ManagerialEntriesIDForSetCursor != 0)
            {
                RowIndex = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridViewItems.SourceDataTable, "OA_ManagerialEntriesID",
                                            OA_ManagerialEntriesIDForSetCursor.ToString(), 0, false);
                if (RowIndex != -1)
                    dataTreeGridViewItems.SetCurrentCell(-1, RowIndex);
            }

            if (OA_EntriesIDForSetCursor != 0)
            {
                RowIndex = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridViewItems.SourceDataTable, "OA_EntriesID",
                                            OA_EntriesIDForSetCursor.ToString(), 0, false);
                if (RowIndex != -1)
                    dataTreeGridViewItems.SetCurrentCell(-1, RowIndex);
            }
        }

        /// <summary>
        /// When the form is dirty and the user does not confirm, closing is cancelled and nothing
        /// is saved. Otherwise the layout of both grids and the form options are stored. Clearing
        /// the dirty flag keeps a repeated close from asking again.
        /// </summary>
        private void FormAcceptOperationUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text, false))
            {
                e.Cancel = true;
                return;
            }

            dataTreeGridViewItems.SaveGridStyle();
            dataTreeGridViewInvoiceExpensesItems.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            FormAlreadyActivated = false;

            _dirtyTracker.IsDirty = false;
        }

        private void FormAcceptOperationUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                this.Close();

            if (e.KeyCode == Keys.Return && buttonOK.Enabled && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                buttonOK_Click(null, null);

            if (e.Alt)
            {
                if (e.KeyCode == Keys.I && tabControl2.SelectedIndex == 0)
                    toolStripButtonShowItem_Click(null, null);

                if (e.KeyCode == Keys.Q)
                    ShowItemBalance_Form();

                if (e.KeyCode == Keys.L) //L
                    buttonRelatedDependindTransactions_Click(null, null);
            }       
        }

        /// <summary>
        /// Handles three events of the receiver lookup. A list request returns the owner name from
        /// the OA_Parameters row with ID 1. A button click picks the owner through FormOwner. Enter
        /// or Tab loads the owner directly. Both pick paths reset ReceiverAddressesID to 0 and
        /// build the address as "city, address", leaving out the city when it is blank; for example
        /// "C" and "S" give "C, S", and a blank city gives "S".
        /// </summary>
        private void oucComboButtonReceiver_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded) //Need to return list values as ComboList parameter
            {
                e.ComboList.Clear();
                e.ComboList.Rows.Add(new object[] { MyDORVOTRO_Tools.GetValue("OwnerName", "OA_Parameters", "[OA_ParametersID]=1",
                                                                            ActiveDatabase.DBCeConnection,
                                                                            ActiveDatabase.DBConnection,
                                                                            ActiveDatabase.CommandTimeout, null, null) });

                return;
            }
            else if (e.ButtonClicked)
            {
                FormOwner MyFormOwner;

                MyFormOwner = new FormOwner(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface);
                if (MyFormOwner.ShowDialog() == DialogResult.OK)
                {
                    int LastOwnerVATType;

                    // The previous VAT type is kept before it is overwritten, so a change can be
                    // detected below.
                    LastOwnerVATType = MyAcceptOperation.OwnerVATType;
                    
                    MyAcceptOperation.OwnerVATType = MyFormOwner.OwnerVATType;

                    oucComboButtonReceiver.textBox1.Text = MyFormOwner.OwnerName;
                    textBoxReceiverVATType.Text = VATTypes[MyFormOwner.OwnerVATType + 1];

                    MyAcceptOperation.ReceiverAddressesID = 0;
                    MyAcceptOperation.ReceiverAddress = ""; //Must be initialized, because previous Supplier Address is written from form
                    string CityName = "";
                    CityName = MyDORVOTRO_Tools.GetValue("Name", "OA_City", "OA_CityID=" + MyFormOwner.CityID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                                                ActiveDatabase.CommandTimeout, null, null);
                    oucComboButtonReceiverAddress.textBox1.Text = (string.IsNullOrWhiteSpace(CityName) ? "" : CityName + ", ") + MyFormOwner.OwnerSelectedAddress;
                    

                    if (LastOwnerVATType != MyFormOwner.OwnerVATType)
                    {
                        DialogResult result;

                        result = MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, @"Attention!", "Receiver VAT type has been changed. Change the price to the items in the operation?",
                                           "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName,
                                           MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        // Either a Yes or an Ignore result triggers the price recalculation.
                        if (result == DialogResult.Yes || result == DialogResult.Ignore)
                            MyAcceptOperation.RecalculateVATRate();
                    }

                    // The grid is repainted so that recalculated item values become visible.
                    dataTreeGridViewItems.treeGridView1.Refresh();
                }
            }
            else if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
            {
                int LastOwnerVATType;
                Owner MyOwner;

                LastOwnerVATType = MyAcceptOperation.OwnerVATType;

                MyOwner = new Owner();
                MyOwner.Get(ActiveDatabase, true);
                MyAcceptOperation.OwnerVATType = (int)MyOwner.VATType;

                textBoxReceiverVATType.Text = VATTypes[MyAcceptOperation.OwnerVATType + 1];
                oucComboButtonReceiver.textBox1.Text = MyOwner.Name;

                MyAcceptOperation.ReceiverAddressesID = 0;

                DataTable LocalTable = new DataTable();
                // OwnerAddress and OA_CityID are read from OA_Parameters, and the code below uses
                // its first row, so the table needs at least one row.
                MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OwnerAddress],[OA_CityID] FROM [OA_Parameters]",
                                                        LocalTable,
                                                        ActiveDatabase.DBCeConnection,
                                                        ActiveDatabase.DBConnection,
                                                        ActiveDatabase.CommandTimeout, null, null);

                string CityName = "";
                CityName = MyDORVOTRO_Tools.GetValue("Name", "OA_City", "OA_CityID=" + LocalTable.Rows[0]["OA_CityID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout, null, null);
                oucComboButtonReceiverAddress.textBox1.Text = (string.IsNullOrWhiteSpace(CityName) ? "" : CityName + ", ") + LocalTable.Rows[0]["OwnerAddress"].ToString();

                if (LastOwnerVATType != (int)MyOwner.VATType)
                {
                    // On this path only a Yes result triggers the recalculation.
                    if (MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, @"Attention!", "Receiver VAT type has been changed. Change the price to the items in the operation?",
                                           "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName,
                                           MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        MyAcceptOperation.RecalculateVATRate();
                }

                dataTreeGridViewItems.treeGridView1.Refresh();
            }
        }

        /// <summary>
        /// Handles the supplier lookup. A list request loads at most ComboButtonListItemsCount
        /// debtors or creditors whose code starts with, or whose name contains, the typed text,
        /// compared in upper case and escaped by CorrectForTSQLLike; typing "AB" matches code "AB%"
        /// or name "%AB%". Each list row holds "Code - Name", the code and the ID. A button click
        /// uses a picker, Enter or Tab loads by Tag, and Escape restores the saved supplier.
        /// </summary>
        private void oucComboButtonSupplierCode_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded) //Need to return list values as ComboList parameter
            {
                e.ComboList.Clear();

                // A failed query shows the database errors and returns, leaving the list cleared.
                if (MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                                                    "UPPER([ViewOA_DebitorCreditors].[Code]) Like N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonSupplierCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" +
                                                    " OR UPPER([ViewOA_DebitorCreditors].[Name]) Like N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonSupplierCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                                                    "[Code]", false, 0) == false)
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase,
                                                     System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                string ColumnName;
                for (int Row = 0; Row < ListForBrows.Rows.Count; Row++)
                {
                    ColumnName = ListForBrows.Rows[Row]["Code"].ToString() + " - " +
                                 ListForBrows.Rows[Row]["Name"].ToString();
                    e.ComboList.Rows.Add(new object[] { ColumnName, ListForBrows.Rows[Row]["Code"].ToString(), ListForBrows.Rows[Row]["OA_DebitorCreditorID"].ToString() });
                }

                return;
            }
            else if (e.ButtonClicked)
            {
                FormDebitorCreditors MyFormDebitorCreditors;
                string[] SelectedIDs;

                MyFormDebitorCreditors = new FormDebitorCreditors(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                                                                  MyAcceptOperation.SupplierID.ToString(), "", "", true);
                if (MyFormDebitorCreditors.ShowDialog() == DialogResult.OK)
                {
                    // SelectedIDs is a comma-separated list; only its first ID is loaded.
                    SelectedIDs = MyFormDebitorCreditors.SelectedIDs.Split(',');

                    if (SelectedIDs.Length >= 0)
                        if (MyDebitorCreditor.GetByID(int.Parse(SelectedIDs[0]), ActiveDatabase, true))
                        {
                            MyAcceptOperation.SupplierID = MyDebitorCreditor.ID;
                            oucComboButtonSupplierCode.textBox1.Text = MyDebitorCreditor.Code;
                            textBoxSupplierName.Text = MyDebitorCreditor.Name;
                            // The chosen ID is stored in Tag, because the Enter/Tab branch reloads
                            // the supplier from Tag.
                            oucComboButtonSupplierCode.Tag = MyDebitorCreditor.ID.ToString();
                            oucComboButtonSupplierAddress.textBox1.Text = (string.IsNullOrWhiteSpace(MyDebitorCreditor.CityName) ? "" : MyDebitorCreditor.CityName + ", ") + MyDebitorCreditor.Address;
                            // The seller fields are read back from MyAcceptOperation after
                            // SupplierID has been assigned, rather than from the chosen debtor or
                            // creditor.
                            oucComboButtonSellerCode.textBox1.Text = MyAcceptOperation.SellerCode;
                            textBoxSellerName.Text = MyAcceptOperation.SellerName;
                            SellerBeTaxedType();
                            oucComboButtonParentAccountForSeller.textBox1.Text = MyAcceptOperation.ParentAccountForSeller;
                        }
                }

                return;
            }
            else if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
            {
                // An empty Tag, or a Tag whose record cannot be loaded, clears the supplier from
                // both the business object and the form.
                if (oucComboButtonSupplierCode.Tag == "" ||
                    MyDebitorCreditor.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonSupplierCode.Tag), ActiveDatabase, true) == false)
                {
                    MyAcceptOperation.SupplierID = 0;
                    oucComboButtonSupplierCode.textBox1.Text = "";
                    textBoxSupplierName.Text = "";
                    oucComboButtonSupplierAddress.textBox1.Text = "";
                    return;
                }

                MyAcceptOperation.SupplierID = MyDebitorCreditor.ID;

                oucComboButtonSupplierCode.textBox1.Text = MyDebitorCreditor.Code;
                textBoxSupplierName.Text = MyDebitorCreditor.Name;
                oucComboButtonSupplierAddress.textBox1.Text = (string.IsNullOrWhiteSpace(MyDebitorCreditor.CityName) ? "" : MyDebitorCreditor.CityName + ", ") + MyDebitorCreditor.Address;
                oucComboButtonSellerCode.textBox1.Text = MyAcceptOperation.SellerCode;
                textBoxSellerName.Text = MyAcceptOperation.SellerName;
                SellerBeTaxedType();
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape discards the typed text: Tag is reset to the saved SupplierID and the
                // fields are reloaded from it. When that ID is 0 or no longer loads, the supplier
                // fields are cleared.
                oucComboButtonSupplierCode.Tag = MyAcceptOperation.SupplierID.ToString();
                if (MyAcceptOperation.SupplierID > 0)
                {
                        if (MyDebitorCreditor.GetByID(MyAcceptOperation.SupplierID, ActiveDatabase, true))
                        {
                            MyAcceptOperation.SupplierID = MyDebitorCreditor.ID;
                            oucComboButtonSupplierCode.textBox1.Text = MyDebitorCreditor.Code;
                            textBoxSupplierName.Text = MyDebitorCreditor.Name;
                            oucComboButtonSupplierAddress.textBox1.Text = (string.IsNullOrWhiteSpace(MyDebitorCreditor.CityName) ? "" : MyDebitorCreditor.CityName + ", ") + MyDebitorCreditor.Address;
                            oucComboButtonSellerCode.textBox1.Text = MyAcceptOperation.SellerCode;
                            textBoxSellerName.Text = MyAcceptOperation.SellerName;
                            SellerBeTaxedType();
                        }
                    else
                        {
                            MyAcceptOperation.SupplierID = 0;
                            oucComboButtonSupplierCode.textBox1.Text = "";
                            textBoxSupplierName.Text = "";
                            oucComboButtonSupplierAddress.textBox1.Text = "";
                        }
                }
                else
                {
                    MyAcceptOperation.SupplierID = 0;
                    oucComboButtonSupplierCode.textBox1.Text = "";
                    textBoxSupplierName.Text = "";
                    oucComboButtonSupplierAddress.textBox1.Text = "";
                }
            }
        }

        /// <summary>
        /// Enables editing, searching and styling on the items grid, then binds ItemsView with the
        /// layout key this.Name + "/AcceptOperationItems".
        /// </summary>
        private void SetItems()
        {
            dataTreeGridViewItems.EnableInsert = true;
            dataTreeGridViewItems.EnableUpdate = true;
            dataTreeGridViewItems.EnableDelete = true;
            dataTreeGridViewItems.EnableFined = true;
            dataTreeGridViewItems.EnableStyle = true;

            dataTreeGridViewItems.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridViewItems.SetDataSourse(MyAcceptOperation.ItemsView, ActiveDatabase, null, "ViewOA_AcceptOperationItems",
                            this.Name + "/AcceptOperationItems", MyDORVOTRO_Interface, "", "", null, null, null, "");
        }

        /// <summary>
        /// Same setup for the invoice expenses grid, with export, import and refresh also enabled.
        /// ColumnNamesForImport is handed to the grid for imports.
        /// </summary>
        private void SetIinvoiceExpensesItems()
        {
            dataTreeGridViewInvoiceExpensesItems.EnableInsert = true;
            dataTreeGridViewInvoiceExpensesItems.EnableUpdate = true;
            dataTreeGridViewInvoiceExpensesItems.EnableDelete = true;
            dataTreeGridViewInvoiceExpensesItems.EnableFined = true;
            dataTreeGridViewInvoiceExpensesItems.EnableStyle = true;
            dataTreeGridViewInvoiceExpensesItems.EnableExport = true;
            dataTreeGridViewInvoiceExpensesItems.EnableImport = true;
            dataTreeGridViewInvoiceExpensesItems.EnableRefresh = true;
            dataTreeGridViewInvoiceExpensesItems.ColumnNamesForImport = ColumnNamesForImport;

            dataTreeGridViewInvoiceExpensesItems.DLL_NameForTranslate = this.GetType().Namespace;
            dataTreeGridViewInvoiceExpensesItems.SetDataSourse(MyAcceptOperation.InvoiceExpensesItemsView, ActiveDatabase, null, "ViewOA_InvoiceExpensesItems",
                            this.Name + "/AcceptOperationExpensesItems", MyDORVOTRO_Interface, "", "", null, null, null, "");
        }

        /// <summary>
        /// The toolbar buttons pass each action straight to the items grid, which carries out the
        /// insert, edit or delete of the marked rows.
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

   }
}
