/*
 * Runs the dialog that edits one return-to-supplier operation: saving on OK, setup on load,
 * confirmation on close, keyboard shortcuts, and the lookup lists behind the receiver, supplier
 * and item-grid combo buttons. buttonOK_Click checks the document number, runs the entries step,
 * copies the controls onto MyReturnToSupplier and calls Update. If Update fails, it marks grid
 * rows tied to the failing accounts; if it succeeds, it stores defaults per database, raises the
 * ID event and closes. Load must run first: it sets LocRM, translates the VAT and item type arrays
 * in place and creates _dirtyTracker, which buttonOK_Click and FormClosing both read.
 */
using System;
using System.Data;
using System.Windows.Forms;

using OA_InterfaceOptions;
using OA_BusinessObject;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormReturnToSupplierOperationUpdate : Form
    {
        #region Events

        /// <summary>
        /// A "Yes" to the duplicate-number prompt only puts a fresh number into both number boxes
        /// and returns, so the user must press OK again to save. A "No" falls through and saves
        /// with the duplicate number. A false result from the entries step also returns before
        /// anything is saved.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The check is given the operation's own ID along with the picked date and number, and
            // the prompt reports the match against the year of that date.
            if (MyReturnToSupplier.AlreadyExistsNumericDocumentNumber(MyReturnToSupplier.ID
                                                                    , dateTimePickerTransactionDate.Value
                                                                    , Convert.ToInt32(textBoxDocumentNumber.Value)))
            {
                // The <T>…</T> segments are translated through LocRM, which Load assigns, so this
                // prompt relies on Load having run.
                DialogResult ConfirmationDS = MessageBox.Show(MyVELVETRO_Tools.TranslateString
                                                                                                                                             ("<T>Document number</T> [" + textBoxTransactionDocumentNumber.Text + "]"
                                                                                                                                             + "\n<T>Year</T> [" + dateTimePickerTransactionDate.Value.Year + "]"
                                                                                                                                             + "\n<T>This document number already exists in the current year!</T>"
                                                                                                                                             + "\n\n<T>Do you want to generate new document number?</T>"
                                                                                                                                             , LocRM, "", "")
                                                                               , MyVELVETRO_Tools.TranslateString("Warning", LocRM, "", "")
                                                                               , MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (ConfirmationDS == DialogResult.Yes)
                {
                    // The new number depends on the picked date, and it is copied into the
                    // transaction number text so both boxes show the same value.
                    textBoxDocumentNumber.Value = MyReturnToSupplier.GetNewNumericDocumentNumber(dateTimePickerTransactionDate.Value);
                    textBoxTransactionDocumentNumber.Text = textBoxDocumentNumber.Value.ToString();
                    return;
                }
            }

            // This step runs before any control value is copied onto MyReturnToSupplier, so the
            // fields below are written only once createEntries or ShowCreateEntriesMessage returns
            // true.
            if (MyReturnToSupplier.ReflectInformationInEntries)
            {
                if (!createEntries(false))
                {
                    return;
                }
            }
            else
            {
                if (!ShowCreateEntriesMessage())
                {
                    return;
                }
            }
            // Both exits below, the failed Update and the successful save, set the cursor back to
            // Default.
            Cursor.Current = Cursors.WaitCursor;

            // Everything Update persists comes from these assignments, so a new header control
            // needs its value copied here too.
            MyReturnToSupplier.DocumentDate = dateTimePickerTransactionDate.Value;
            MyReturnToSupplier.DocumentNumber = Convert.ToInt32(textBoxDocumentNumber.Value);
            MyReturnToSupplier.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            MyReturnToSupplier.SupplierAddress = oucComboButtonSupplierAddress.textBox1.Text;
            MyReturnToSupplier.Receiver = oucComboButtonReceiver.textBox1.Text;
            MyReturnToSupplier.ReceiverAddress = oucComboButtonReceiverAddress.textBox1.Text;
            MyReturnToSupplier.DocumentComment = oucComboButtonComment.textBox1.Text;
            MyReturnToSupplier.IsRateFixed = checkBoxIsRateFixed.Checked;
            MyReturnToSupplier.Rate = MyORIS_Tools.GetDoubleValue(oucNumericTextBoxRate.numericTextBox1.Text, 8);
            MyReturnToSupplier.DueDate = oucDueDate1.DueDate;
            // The due date counts as NULL when the due-date control's check box is unchecked;
            // DueDate is still assigned either way.
            MyReturnToSupplier.IsDueDateNULL = !oucDueDate1.checkBox1.Checked;
            // Each waybill, VAT invoice and tax document reference is stored as a pair: the
            // integer ID read from the numeric control's text, and the number typed in the
            // matching text box.
            MyReturnToSupplier.RS_Waybill_ID = MyORIS_Tools.GetIntValue(numericUpDownWaybillID.Text);
            MyReturnToSupplier.RS_Waybill_Number = textBoxWaybillNumber.Text;
            MyReturnToSupplier.RS_VAT_ID = MyORIS_Tools.GetIntValue(numericUpDownVATInvoiceID.Text);
            MyReturnToSupplier.RS_VAT_Number = textBoxVATInvoiceNumber.Text;
            MyReturnToSupplier.RS_TaxDocument_ID = MyORIS_Tools.GetIntValue(numericUpDownTaxDocumentID.Text);
            MyReturnToSupplier.RS_TaxDocument_Number = textBoxTaxDocumentNumber.Text;

            // SellerID is zeroed only when the seller combo's Tag compares equal to ""; otherwise
            // the object keeps whatever SellerID it already holds.
            if (oucComboButtonSellerCode.Tag == "")
            {
                MyReturnToSupplier.SellerID = 0;
            }

            // Every grid row's ErrorPointer is reset to 0 before Update, so markers left by an
            // earlier failed attempt do not survive a new one.
            ClearErrorPointreForColoringQuantity();
            dataTreeGridViewItems.Refresh();
            // On failure, the rows linked to the errors are marked, the error is shown and the
            // form stays open, with the dirty flag and the user's edits left as they are.
            if (!MyReturnToSupplier.Update())
            {
                SetErrorPointreForColoringQuantity();
                dataTreeGridViewItems.Refresh();

                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, LocRM.BaseName, false);

                Cursor.Current = Cursors.Default;
                return;
            }
            // ID is read back from the object after Update. Clearing the dirty flag means the
            // Close below passes through FormClosing without the "are you sure" prompt.
            ID = MyReturnToSupplier.ID;
            _dirtyTracker.IsDirty = false;
            // Eight defaults are saved under the "ReturnToSupplier" section, each keyed by name
            // plus "/" plus the database name, so every database keeps its own values. They are
            // the cost centre ID, five accounts taken from the combo text, and the receiver and
            // receiver address.
            MyVELVETRO_Tools.SetSetting("ReturnToSupplier", "OA_CostCentreID/" + ActiveDatabase.DatabaseName
                                                                                                                    , MyReturnToSupplier.OA_CostCentreID.ToString()
                                                                                                                    , MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("ReturnToSupplier", "PurchasedItemReturnAccount/" + ActiveDatabase.DatabaseName
                                                                                                                    , oucComboButtonPurchasedItemReturnAccount.textBox1.Text
                                                                                                                    , MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("ReturnToSupplier", "ExpenseForWriteOffAccount/" + ActiveDatabase.DatabaseName
                                                                                                                    , oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text
                                                                                                                    , MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("ReturnToSupplier", "ExpenseAccountForFixedAssetWriteOff/" + ActiveDatabase.DatabaseName
                                                                                                                    , oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text
                                                                                                                    , MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("ReturnToSupplier", "PayedVATAccount/" + ActiveDatabase.DatabaseName
                                                                                                                    , oucComboButtonPayedVATAccount.textBox1.Text
                                                                                                                    , MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("ReturnToSupplier", "PayedExciseAccount/" + ActiveDatabase.DatabaseName
                                                                                                                    , oucComboButtonPayedExciseAccount.textBox1.Text
                                                                                                                    , MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("ReturnToSupplier", "Receiver/" + ActiveDatabase.DatabaseName
                                                                                                                    , MyReturnToSupplier.Receiver
                                                                                                                    , MyORIS_Interface);
            MyVELVETRO_Tools.SetSetting("ReturnToSupplier", "ReceiverAddress/" + ActiveDatabase.DatabaseName
                                                                                                                    , MyReturnToSupplier.ReceiverAddress
                                                                                                                    , MyORIS_Interface);
            // DialogResult is set before the event is raised and before Close, so a caller of
            // ShowDialog sees OK.
            DialogResult = DialogResult.OK;

            Cursor.Current = Cursors.Default;
            // The event receives UpdateAction, the saved ID as text, and true.
            OnGetReturnToSupplierOperationUpdateID(new GetReturnToSupplierOperationUpdateIDEventArgs(UpdateAction, ID.ToString(), true));

            Close();
        }
        #region Колоризирование поля Quantity, если кол-во не достаточно
        /// <summary>
        /// Writes 0 into the ErrorPointer column of every row in the grid's source table.
        /// </summary>
        private void ClearErrorPointreForColoringQuantity()
        {
            foreach (DataRow row in dataTreeGridViewItems.SourceDataTable.Rows)
                row["ErrorPointer"] = 0;
        }

        /// <summary>
        /// Each non-zero ErrorPointer in the database error table is matched against OA_AccountsID
        /// in the transaction's entries. The matched entry's OA_ItemsID selects grid rows, and each
        /// of those rows receives the pointer value. Finally the cursor moves to the Quantity cell
        /// of the lowest matched row: if matches land on grid rows 5 and 2, firstRowIndex ends at
        /// 2.
        /// </summary>
        private void SetErrorPointreForColoringQuantity()
        {
            // Int32.MaxValue stands for "no row matched yet", and the final step checks for it.
            int firstRowIndex = Int32.MaxValue;

            foreach (DataRow row in ActiveDatabase.ErrorDataTable.Rows)
            {
                // Error rows whose pointer reads as 0 are not tied to an account and are skipped.
                if (MyORIS_Tools.GetIntValue(row["ErrorPointer"].ToString()) == 0) continue;

                int entryIndex = MyORIS_Tools.FindInDataTable(MyReturnToSupplier.BOTransaction.EntriesListView, "OA_AccountsID",
                                                        row["ErrorPointer"].ToString(), 0, false);
                // An account with no entry in EntriesListView contributes nothing.
                if (entryIndex == -1) continue;

                // The filter compares OA_ItemsID as quoted text. Every grid row holding that item
                // gets the pointer, so an item listed twice is marked twice.
                DataRow[] foundRows = dataTreeGridViewItems.SourceDataTable.Select("[OA_ItemsID] = '" + MyReturnToSupplier.BOTransaction.EntriesListView.Rows[entryIndex]["OA_ItemsID"].ToString() + "'");
                if (foundRows.Length == 0) continue;

                for (int j = 0; j < foundRows.Length; j++)
                {
                    // Row positions come from the source table's own row order, and that order is
                    // what SetCurrentCell receives.
                    if (dataTreeGridViewItems.SourceDataTable.Rows.IndexOf(foundRows[j]) < firstRowIndex)
                    {
                        firstRowIndex = dataTreeGridViewItems.SourceDataTable.Rows.IndexOf(foundRows[j]);
                    }
                    foundRows[j]["ErrorPointer"] = row["ErrorPointer"];
                }
            }

            // When nothing matched, the current cell is left where it was.
            if (firstRowIndex != Int32.MaxValue)
            {
                // The Quantity column is located by name on the inner treeGridView1, not by a
                // fixed index.
                int quantityCellIndex = MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridViewItems.treeGridView1, "Quantity");
                dataTreeGridViewItems.SetCurrentCell(quantityCellIndex, firstRowIndex);
            }

            return;
        }
        #endregion
        
        /// <summary>
        /// Close goes through FormClosing, which prompts if the dirty tracker reports unsaved
        /// changes.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }


        #endregion 

        /// <summary>
        /// Translation must come before the arrays and prompts that use LocRM. The dirty tracker is
        /// created last, after the status combo, focus and grid position have been set.
        /// </summary>
        private void FormReturnToSupplierOperationUpdate_Load(object sender, EventArgs e)
        {
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyORIS_Interface);

            // Errors already recorded in ActiveDatabase before the form loads are shown at this
            // point.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                          System.Reflection.Assembly.GetExecutingAssembly().FullName,
                          true);
            }

            // LocRM is assigned here, and every later TranslateString call with LocRM in this form
            // depends on it.
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName
                                                                                                        , this, MyORIS_Interface, toolTip1, false);

            FillStatus();

            // The arrays are translated in place with fixed counts of 4, 3 and 3, so each must
            // hold at least that many entries. VATTypes is read at OwnerVATType + 1 by the
            // receiver handler, so a VAT type of -1 maps to entry 0 and a type of 2 maps to entry
            // 3.
            for (int i = 0; i < 4; i++)
            {
                VATTypes[i] = MyVELVETRO_Tools.TranslateString(VATTypes[i], LocRM, "", "");
            }

            for (int i = 0; i < 3; i++)
            {
                VATTypesItem[i] = MyVELVETRO_Tools.TranslateString(VATTypesItem[i], LocRM, "", "");
            }

            for (int i = 0; i < 3; i++)
            {
                ItemTypes[i] = MyVELVETRO_Tools.TranslateString(ItemTypes[i], LocRM, "", "");
            }

            FormAlreadyActivated = true;

            // With documental confirm set, OK is disabled. Because the Return shortcut also checks
            // buttonOK.Enabled, saving cannot be reached from the keyboard either.
            if (MyReturnToSupplier.DocumentalConfirm)
            {
                buttonOK.Enabled = false;
                WarningTextDocumentalConfirm = MyVELVETRO_Tools.TranslateString("Documental confirm checked! Deny update."
                                                      , MyORIS_Interface, "JaldaDor");
                ShowReflectionWarning(false);
            }

            dateTimePickerTransactionDate.Select();

            SetPosition();

            // The tracker is built after every control has been filled.
            _dirtyTracker = new ClassFormDirtyTracker(this, "");
            
            // For an externally supplied business object, the form starts dirty, so closing it
            // asks for confirmation even without edits.
            if (BOReturnToSupplierIsExternal)
            {
                _dirtyTracker.IsDirty = true;
            }
    
        }

        /// <summary>
        /// If loading statuses fails or returns no rows, the method returns and the combo keeps its
        /// previous contents. Otherwise it binds a table that starts with a blank row of ID 0
        /// followed by every loaded status.
        /// </summary>
        private void FillStatus()
        {
            DataTable data = new DataTable();
            if (!MyStatus.ListFillData(ActiveDatabase, ref data, 0, "", "OA_StatusID", 0))
            {
                return;
            }

            if (data.Rows.Count == 0)
            {
                return;
            }

            comboBoxStatus.Items.Clear();
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("OA_StatusID", typeof(int));
            // The blank first row lets an operation with status ID 0 show an empty selection.
            table.Rows.Add("", 0);

            foreach (DataRow row in data.Rows)
            {
                table.Rows.Add(row["Name"].ToString()
                                                  , MyORIS_Tools.GetIntValue(row["OA_StatusID"].ToString()));
            }

            comboBoxStatus.DataSource = table;
            comboBoxStatus.DisplayMember = "Name";
            comboBoxStatus.ValueMember = "OA_StatusID";
            // Any exception from selecting the operation's status is ignored, leaving the combo on
            // its default selection.
            try { comboBoxStatus.SelectedValue = MyReturnToSupplier.OA_StatusID; }
            catch { }
        }

        /// <summary>
        /// Does nothing when UpdateAction is 0. Otherwise it moves the grid cursor to the row whose
        /// managerial-entry ID matches, then to the row whose entry ID matches. When both are
        /// found, the entry-ID row wins because it is set second. Passing -1 as the column gives
        /// only the row.
        /// </summary>
        private void SetPosition()
        {
            if (UpdateAction == 0) return;
            int posByManagerialEntriesID;
            int posByEntriesID;

            if (OA_ManagerialEntriesIDForSetCursor != 0)
            {
                posByManagerialEntriesID = MyORIS_Tools.FindInDataTable(dataTreeGridViewItems.SourceDataTable,
                                                    "OA_ManagerialEntriesID",
                                                    OA_ManagerialEntriesIDForSetCursor.ToString(), 0, false);
                if (posByManagerialEntriesID != -1)
                {
                    dataTreeGridViewItems.SetCurrentCell(-1, posByManagerialEntriesID);
                }
            }

            if (OA_EntriesIDForSetCursor != 0)
            {
                posByEntriesID = MyORIS_Tools.FindInDataTable(dataTreeGridViewItems.SourceDataTable,
                                                    "OA_EntriesID",
                                                    OA_EntriesIDForSetCursor.ToString(), 0, false);
                if (posByEntriesID != -1)
                {
                    dataTreeGridViewItems.SetCurrentCell(-1, posByEntriesID);
                }
            }
        }

        /// <summary>
        /// Declining the prompt cancels the close and skips saving the grid style and form options.
        /// Once the close goes ahead, the dirty flag and FormAlreadyActivated are both reset.
        /// </summary>
        private void FormReturnToSupplierOperationUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_dirtyTracker.IsDirty)
            {
                if (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, this.Text, false))
                {
                    e.Cancel = true;
                    return;
                }
            }

            dataTreeGridViewItems.SaveGridStyle();

            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyORIS_Interface);

            FormAlreadyActivated = false;
            _dirtyTracker.IsDirty = false;
        }

        /// <summary>
        /// Escape and Return act only when DetectFocusOnFormControll returns true. Alt+I, Alt+Q,
        /// Alt+A and Alt+L call their handlers directly, passing null for sender and event
        /// arguments.
        /// </summary>
        private void FormReturnToSupplierOperationUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }

            if (e.KeyCode == Keys.Return && buttonOK.Enabled && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                buttonOK_Click(null, null);
            }

            if (e.Alt)
            {
                // Item type
                if (e.KeyCode == Keys.I)
                {
                    toolStripButtonSetItemType_Click(null, null);
                }

                // Quick show item balance
                if (e.KeyCode == Keys.Q)
                {
                    ShowItemBalance_Form();
                }

                // Quick all show item balance
                if (e.KeyCode == Keys.A)
                {
                    ShowAllItemBalance_Form();
                }
                if (e.KeyCode == Keys.L)
                {
                    buttonRelatedDependindTransactions_Click(null, null);
                }
            }
        }
        /// <summary>
        /// A request to fill the list offers one entry, the owner name from OA_Parameters row 1.
        /// The button opens FormOwner, and Enter or Tab loads the Owner record. Both of these paths
        /// set the receiver name, VAT type text and address, and reset ReceiverAddressesID to 0. If
        /// the VAT type changed, the user is asked about item prices.
        /// </summary>
        private void oucComboButtonReceiver_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                e.ComboList.Rows.Add(MyORIS_Tools.GetValue("OwnerName", "OA_Parameters", "[OA_ParametersID]=1"
                                                                                                                                                            , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
                return;
            }
            if (e.ButtonClicked)
            {
                FormOwner formOwner = new FormOwner(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface);
                if (formOwner.ShowDialog() == DialogResult.OK)
                {
                    // The previous VAT type is kept so the prompt below appears only when the
                    // chosen owner's type differs.
                    int vatType = MyReturnToSupplier.OwnerVATType;
                    MyReturnToSupplier.OwnerVATType = formOwner.OwnerVATType;

                    oucComboButtonReceiver.textBox1.Text = formOwner.OwnerName;
                    textBoxReceiverVATType.Text = VATTypes[formOwner.OwnerVATType + 1];

                    MyReturnToSupplier.ReceiverAddressesID = 0;
                    MyReturnToSupplier.ReceiverAddress = "";

                    string ownerCityName = "";
                    ownerCityName = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + formOwner.CityID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

                    // The address is composed as "city, address". When the city name is blank, no
                    // comma is added, so only the address appears.
                    oucComboButtonReceiverAddress.textBox1.Text = ownerCityName + (string.IsNullOrWhiteSpace(ownerCityName) ? "" : ", ") + formOwner.OwnerSelectedAddress;

                    // In this branch the prompt appears only when the VAT type changed and there
                    // are item rows. RecalculateVATRateAndPrice runs whichever answer is given:
                    // "Yes" passes false and "No" passes true.
                    if (vatType != formOwner.OwnerVATType && MyReturnToSupplier.ItemsView.Rows.Count > 0)
                    {
                        bool needToBeRecalculatedPrice = true;
                        if (MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!"
                                                                                  , "Supplier VAT type has been changed. Change the price to the items in the operation?"
                                                                                  , "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName
                                                                                  , MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            needToBeRecalculatedPrice = false;
                        }
                        MyReturnToSupplier.RecalculateVATRateAndPrice(needToBeRecalculatedPrice);
                    }
                }
            }
            else if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
            {
                int vatType = MyReturnToSupplier.OwnerVATType;

                // Owner.Get reloads the owner, and its VATType is cast to int before indexing
                // VATTypes with a +1 offset.
                Owner O = new Owner();
                O.Get(ActiveDatabase, true);
                MyReturnToSupplier.OwnerVATType = (int)O.VATType;
                textBoxReceiverVATType.Text = VATTypes[MyReturnToSupplier.OwnerVATType + 1];

                oucComboButtonReceiver.textBox1.Text = O.Name;

                MyReturnToSupplier.ReceiverAddressesID = 0;
                DataTable tableOwnerInfo = new DataTable();
                // Rows[0] is read without a count check, so the OA_Parameters query must return at
                // least one row.
                MyORIS_Tools.FillDataTableFromDatabase("SELECT [OwnerAddress],[OA_CityID] FROM [OA_Parameters]", tableOwnerInfo
                                                                                        , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                string ownerCityName = "";
                
                ownerCityName = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + tableOwnerInfo.Rows[0]["OA_CityID"].ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

                oucComboButtonReceiverAddress.textBox1.Text = ownerCityName + (string.IsNullOrWhiteSpace(ownerCityName) ? "" : ", ") + tableOwnerInfo.Rows[0]["OwnerAddress"].ToString();

                // Unlike the button branch, this prompt does not check the item count. "Yes" calls
                // the parameterless overload, and "No" leaves prices untouched.
                if (vatType != (int)O.VATType && MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!"
                                                                                         , "Supplier VAT type has been changed. Change the price to the items in the operation?"
                                                                                         , "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName
                                                                                         , MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    MyReturnToSupplier.RecalculateVATRateAndPrice();
                }
            }
        }

        /// <summary>
        /// A request to fill the list queries debtors and creditors. The button opens a selection
        /// form, Enter or Tab loads the supplier whose ID is in the combo's Tag, and Escape
        /// restores the supplier already stored on MyReturnToSupplier. Wherever a lookup fails, the
        /// supplier ID, code, name and address are cleared.
        /// </summary>
        private void oucComboButtonSupplierCode_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // The code is matched as a prefix and the name as a substring, both upper-cased:
                // typing "AB" finds codes starting with AB and names containing AB. The ESCAPE
                // clause names the pattern's escape character. The result count is capped by
                // ComboButtonListItemsCount and sorted by Code.
                if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                                                    "UPPER([ViewOA_DebitorCreditors].[Code]) Like N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonSupplierCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'"
                                                  + " OR UPPER([ViewOA_DebitorCreditors].[Name]) Like N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonSupplierCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'"
                                                    , "[Code]", false, 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // Each list row carries three values: the display text "Code - Name", the code,
                // and the debtor/creditor ID.
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(
                        ListForBrows.Rows[i]["Code"].ToString() + " - "
                        + ListForBrows.Rows[i]["Name"].ToString(),
                        ListForBrows.Rows[i]["Code"].ToString(),
                        ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString());
                }
            }
            else if (e.ButtonClicked)
            {
                FormDebitorCreditors f = new FormDebitorCreditors(OAFormShowModeENUM.ShowDialog, 
                    ActiveDatabase, MyORIS_Interface, MyReturnToSupplier.SupplierID.ToString(), "", "", true);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // SelectedIDs is split on commas and only the first part is used. Int32.Parse
                    // requires that part to be integer text.
                    string[] Codes = f.SelectedIDs.Split(new[] { ',' });

                    if (Codes.Length >= 0 && MyDebitorCreditor.GetByID(Int32.Parse(Codes[0]), ActiveDatabase, true))
                    {
                        MyReturnToSupplier.SupplierID = MyDebitorCreditor.ID;
                        oucComboButtonSupplierCode.textBox1.Text = MyDebitorCreditor.Code;
                        textBoxSupplierName.Text = MyDebitorCreditor.Name;
                        // The Tag holds the chosen ID as text, and the Enter/Tab branch reloads
                        // the supplier from it.
                        oucComboButtonSupplierCode.Tag = MyDebitorCreditor.ID.ToString();
                        oucComboButtonSupplierAddress.textBox1.Text = MyDebitorCreditor.CityName + (string.IsNullOrWhiteSpace(MyDebitorCreditor.CityName) ? "" : ", ") + MyDebitorCreditor.Address;

                        // The seller fields are read from MyReturnToSupplier right after
                        // SupplierID is assigned.
                        oucComboButtonSellerCode.textBox1.Text = MyReturnToSupplier.SellerCode;
                        textBoxSellerName.Text = MyReturnToSupplier.SellerName;
                    }
                }
            }
            else if (e.PressedKey == Keys.Enter || e.PressedKey == Keys.Tab)
            {
                // This branch loads through Get with the Tag value, while the button and Escape
                // branches use GetByID.
                if (oucComboButtonSupplierCode.Tag != "" && MyDebitorCreditor.Get(MyORIS_Tools.GetIntValue(oucComboButtonSupplierCode.Tag), ActiveDatabase, true))
                {
                    ShowSupplierInfo();
                }
                else
                {
                    MyReturnToSupplier.SupplierID = 0;
                    oucComboButtonSupplierCode.textBox1.Text = "";
                    textBoxSupplierName.Text = "";
                    oucComboButtonSupplierAddress.textBox1.Text = "";
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Resetting Tag to the stored SupplierID discards any pick made in the list; with
                // no supplier, Tag becomes "0".
                oucComboButtonSupplierCode.Tag = MyReturnToSupplier.SupplierID.ToString();

                if (MyReturnToSupplier.SupplierID > 0)
                {
                    if (MyDebitorCreditor.GetByID(MyReturnToSupplier.SupplierID, ActiveDatabase, true))
                    {
                        ShowSupplierInfo();
                    }
                    else
                    {
                        MyReturnToSupplier.SupplierID = 0;
                        oucComboButtonSupplierCode.textBox1.Text = "";
                        textBoxSupplierName.Text = "";
                        oucComboButtonSupplierAddress.textBox1.Text = "";
                    }
                }
                else
                {
                    MyReturnToSupplier.SupplierID = 0;
                    oucComboButtonSupplierCode.textBox1.Text = "";
                    textBoxSupplierName.Text = "";
                    oucComboButtonSupplierAddress.textBox1.Text = "";
                }
            }
        }

        /// <summary>
        /// Expects MyDebitorCreditor to be loaded already and copies it into SupplierID and the
        /// supplier controls. It then shows the seller and the supplier's parent account code from
        /// MyReturnToSupplier. The parent account's name is looked up in ViewOA_Accounts by
        /// OA_ParentAccountOfSupplierID.
        /// </summary>
        private void ShowSupplierInfo()
        {
            MyReturnToSupplier.SupplierID = MyDebitorCreditor.ID;
            oucComboButtonSupplierCode.textBox1.Text = MyDebitorCreditor.Code;
            textBoxSupplierName.Text = MyDebitorCreditor.Name;
            oucComboButtonSupplierAddress.textBox1.Text = MyDebitorCreditor.CityName + (string.IsNullOrWhiteSpace(MyDebitorCreditor.CityName) ? "" : ", ") + MyDebitorCreditor.Address;

            oucComboButtonSellerCode.textBox1.Text = MyReturnToSupplier.SellerCode;
            textBoxSellerName.Text = MyReturnToSupplier.SellerName;

            oucComboButtonParentAccountofSupplier.textBox1.Text = MyReturnToSupplier.ParentAccountOfSupplier;

            LabelParentAccountOfSupplier.Text = MyORIS_Tools.GetStringValue
                                    (MyORIS_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]="
                                    + MyReturnToSupplier.OA_ParentAccountOfSupplierID.ToString()
                                    , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null));
        }

        /// <summary>
        /// Enables insert, update, delete, find and style on the grid and binds it to ItemsView
        /// with the "ViewOA_ReturnToSupplierOperationItems" view. The grid style is stored under
        /// the form name plus "/ReturnToSupplierItems".
        /// </summary>
        private void SetItems()
        {
            dataTreeGridViewItems.EnableInsert = true;
            dataTreeGridViewItems.EnableUpdate = true;
            dataTreeGridViewItems.EnableDelete = true;
            dataTreeGridViewItems.EnableFined = true;
            dataTreeGridViewItems.EnableStyle = true;
            // The namespace name is given to the grid as the name used for translating its
            // captions.
            dataTreeGridViewItems.DLL_NameForTranslate = this.GetType().Namespace;

            dataTreeGridViewItems.SetDataSourse(MyReturnToSupplier.ItemsView, ActiveDatabase
                                                               , null, "ViewOA_ReturnToSupplierOperationItems", this.Name + "/ReturnToSupplierItems"
                                                               , MyORIS_Interface, "","", null, null, null, "");
        }

        /// <summary>
        /// Each of the three toolbar buttons only forwards to the grid's matching record action.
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
        /// The branch is chosen by the grid column name. Each branch fills e.ComboList and, when
        /// its query fails, shows the database error and returns. Column names not listed here
        /// leave the list as it is.
        /// </summary>
        private void dataTreeGridViewItems_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            string prmsWhere = "";
            string itemID = "";

            switch (e.ColumnName)
            {
                // The Item and Code columns use the same call and differ only in its last
                // argument.
                case "Item":

                    if (!MyItem.FillDataForComboList(ActiveDatabase, e.ComboList, e.ComboTextboxValue, false))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    break;

                case "Code":
                    if (!MyItem.FillDataForComboList(ActiveDatabase, e.ComboList, e.ComboTextboxValue, true))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }
                    break;

                case "Unit":
                    e.ComboList.Clear();

                    // A row without an item (ID 0) gets an empty unit list. e.RowIndex indexes
                    // ItemsView.Rows directly, so grid rows must follow ItemsView order.
                    if (MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0) break;

                    itemID = MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();

                    // The unit choices are the item's own stock unit plus its related units,
                    // joined with UNION and filtered by the typed text as a prefix. For item ID
                    // 15, both subqueries use OA_ItemsID=15.
                    prmsWhere = "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID=" + itemID
                                + " UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID=" + itemID + "))"
                                + " AND ([Unit] LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue) + "%' ESCAPE '╚')";

                    // ListForBrows is a form-level table shared by every lookup, so each branch
                    // fills it again by reference before reading it.
                    StockUnits su = new StockUnits();
                    if (!su.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                        prmsWhere, "", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                            System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(ListForBrows.Rows[i]["Unit"].ToString(),
                            ListForBrows.Rows[i]["Unit"].ToString(),
                            ListForBrows.Rows[i]["OA_StockUnitsID"].ToString());
                    }
                    break;

                // Both account columns use one query: account code by prefix or name by substring,
                // restricted to accounts whose OA_ItemsID and OA_DebitorCreditorID are both null.
                case "Register parent account":
                case "Item write-off expense account":
                    e.ComboList.Clear();

                    if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows,
                        ActiveDatabase.ComboButtonListItemsCount,
                        "(UPPER([Account]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper())
                        + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%"
                        + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper())
                        + "%' ESCAPE '╚')"
                        + " AND [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null"
                        , "[Account]", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                            System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(
                            ListForBrows.Rows[i]["Account"].ToString() + " - "
                            + ListForBrows.Rows[i]["Name"].ToString(),
                            ListForBrows.Rows[i]["Account"].ToString(),
                            ListForBrows.Rows[i]["OA_AccountsID"].ToString());
                    }
                    break;

                // Cost centres and cost units are matched by substring in Name or Comment. Their
                // list rows carry only the display text and the Name, with no ID column as the
                // other branches have.
                case "Cost centre":
                    e.ComboList.Clear();

                    if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                       " UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"
                       + " OR UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'",
                       "", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                    System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(
                             ListForBrows.Rows[i]["Name"].ToString() + " - " + ListForBrows.Rows[i]["Comment"].ToString(),
                                 ListForBrows.Rows[i]["Name"].ToString());
                    }
                    break;

                case "Cost unit":
                    e.ComboList.Clear();

                    if (!MyCostUnit.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                      " UPPER([Name]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"
                      + " OR UPPER([Comment]) LIKE N'%" + MyORIS_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'",
                      "", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase,
                                        System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(
                            ListForBrows.Rows[i]["Name"].ToString() + " - " + ListForBrows.Rows[i]["Comment"].ToString(),
                            ListForBrows.Rows[i]["Name"].ToString());
                    }
                    break;
            }
        }
    }
}
