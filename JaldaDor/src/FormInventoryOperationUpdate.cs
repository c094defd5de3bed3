/*
 * Runs the dialog that edits one inventory operation held in MyInventoryOperation, bound to an
 * item grid and a set of account pickers. OK checks that the document number is unique in its
 * year, builds or confirms the entries, copies the header fields into the object and saves it when
 * it is new or has changes. It then stores the chosen accounts as per-database defaults, raises
 * OnGetInventoryOperationUpdateID with the ID and closes. Load must run first, since it sets LocRM
 * and creates _dirtyTracker, which both OK and FormClosing read. On a failed save, the database
 * error rows are mapped onto grid rows so that the wrong quantities can be marked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Resources;
using OA_BusinessObject;

namespace JaldaDor
{
    public partial class FormInventoryOperationUpdate : Form
    {
        //-------------------------------------------------------------
        //
        //    кнопка OK
        //
        //-------------------------------------------------------------
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The object's own ID is passed together with the picked date and number, so the check
            // can tell the document apart from the one being edited. The warning text names the
            // year of the picked date.
            if (MyInventoryOperation.AlreadyExistsNumericDocumentNumber(MyInventoryOperation.ID, dateTimePickerTransactionDate.Value, Convert.ToInt32(textBoxDocumentNumber.Value)))
            {
                // The parts marked with <T> tags go through TranslateString with LocRM, which Load
                // assigns, so this handler relies on Load having run.
                DialogResult CreateNewNumericDocumentNumberOrNot = MessageBox.Show
                (
                    MyVELVETRO_Tools.TranslateString("<T>Document number</T> [" + textBoxTransactionDocumentNumber.Text + "]\n<T>Year</T> [" +
                    dateTimePickerTransactionDate.Value.Year + "]\n<T>This document number already exists in the current year!</T>\n\n<T>Do you want to generate new document number?</T>", LocRM),
                    MyVELVETRO_Tools.TranslateString("Warning", LocRM),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning
                );
                // Answering No falls through, and the document is saved with the duplicate number.
                if (CreateNewNumericDocumentNumberOrNot == DialogResult.Yes)
                {
                    // Both the numeric box and the text box get the new number, so the number that
                    // is saved and the number that is shown stay the same.
                    textBoxDocumentNumber.Value = MyInventoryOperation.GetNewNumericDocumentNumber(dateTimePickerTransactionDate.Value);
                    textBoxTransactionDocumentNumber.Text = textBoxDocumentNumber.Value.ToString();
                    // Nothing is saved here; the user sees the new number and has to press OK
                    // again, which repeats the uniqueness check.
                    return;
                }
            }
            //-------------------------------------------------------------------
            // построение проводок
            //-------------------------------------------------------------------
            if (MyInventoryOperation.ReflectInformationInEntries)
            {
                // If building the entries fails, OK stops before any field is copied or anything
                // is saved.
                if (!CreateTransaction()) return;
            }
            else
            {
                // When the operation is not reflected in entries, the user must confirm this
                // message, or OK stops.
                if (!ShowCreateEntriesMessage()) return;
            }
            //-------------------------------------------------------------------
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            //заполнение общей информации в объекте
            MyInventoryOperation.DocumentDate = this.dateTimePickerTransactionDate.Value;
            // The header fields are copied only after the number and entry checks pass, so an
            // early return leaves the object unchanged.
            MyInventoryOperation.DocumentNumber = Convert.ToInt32(textBoxDocumentNumber.Value);
            MyInventoryOperation.TransactionDocumentNumber = this.textBoxTransactionDocumentNumber.Text;
            MyInventoryOperation.OrderDate = this.dateTimePickerOrderDate.Value;
            MyInventoryOperation.OrderNumber = this.textBoxOrerNumber.Text;
            // The rate is passed through its string form to GetDoubleValue.
            MyInventoryOperation.ProfitTaxRate = MyDORVOTRO_Tools.GetDoubleValue(numericUpDownProfitTaxRate.Value.ToString(), 8);
            MyInventoryOperation.Supplier = this.oucComboButtonSupplier.textBox1.Text;
            MyInventoryOperation.DocumentComment = oucComboButtonComment.textBox1.Text;
            //-------------------------------------------------------------------
            // сохранение объекта в базе
            //-------------------------------------------------------------------
            if ((MyInventoryOperation.UpdateAction != GalmeBex.ActionTypeENUM.ActionType_Update) || ((MyInventoryOperation.UpdateAction == GalmeBex.ActionTypeENUM.ActionType_Update) && (_dirtyTracker.IsDirty == true)))
            {
                // This block runs for any action other than update, or for an update that the
                // tracker marks dirty. An unchanged existing document skips the save but still
                // writes the settings and closes with OK. The error markers are cleared first so
                // that marks left from an earlier failed attempt do not stay.
                ClearErrorPointreForColoringQuantity();
                dataTreeGridViewItems.Refresh();
                // On failure, the form stays open with the grid rows tied to the errors marked and
                // the Quantity cell of the first of them focused. The cursor is reset here because
                // the normal reset further down is skipped.
                if (!MyInventoryOperation.Update())
                {
                    SetErrorPointreForColoringQuantity();
                    dataTreeGridViewItems.Refresh();
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, false);
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                    return;
                }
            }
            // ID is read after the save step, so the event below carries the object's ID as it
            // stands after the save.
            ID = MyInventoryOperation.ID;
            // Clearing the flag before Close keeps FormClosing from asking the "are you sure"
            // question after a successful save.
            _dirtyTracker.IsDirty = false;
            //сохранение выбранных значений по умолчанию (запись в настройки формы)
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "OA_CostCentreID" + "/" + ActiveDatabase.DatabaseName, this.MyInventoryOperation.OA_CostCentreID.ToString(), MyDORVOTRO_Interface);
            // Each default is keyed by name plus "/" plus the database name, e.g. "Supplier/"
            // followed by the active database name, so every database keeps its own defaults. Cost
            // centre and supplier come from the object; the account defaults are the raw text of
            // the pickers.
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "Supplier" + "/" + ActiveDatabase.DatabaseName, this.MyInventoryOperation.Supplier, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "ParentForResponsiblePerson" + "/" + ActiveDatabase.DatabaseName, this.oucComboButtonParentAccountForBuyer.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "IncomesAccountForSupply" + "/" + ActiveDatabase.DatabaseName, this.oucComboButtonIncomesAccountForSupply.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "NonOperatingProfitAccount" + "/" + ActiveDatabase.DatabaseName, this.oucComboButtonNonOperatingProfitAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "ProfitTaxPayableAccount" + "/" + ActiveDatabase.DatabaseName, this.oucComboButtonProfitTaxPayableAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "VATCorrespondentExpenseAccount" + "/" + ActiveDatabase.DatabaseName, this.oucComboButtonCorrespondentExpenseAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "IncomesAccountForZeroVAT" + "/" + ActiveDatabase.DatabaseName, this.oucComboButtonIncomesAccountForZeroVAT.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "IncomesAccountForUntaxed" + "/" + ActiveDatabase.DatabaseName, this.oucComboButtonIncomesAccountForUntaxed.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "ExpenseForWriteOffAccount" + "/" + ActiveDatabase.DatabaseName, this.oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "PayableVATAccount" + "/" + ActiveDatabase.DatabaseName, this.oucComboButtonPayableVATAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "PayableExciseAccount" + "/" + ActiveDatabase.DatabaseName, this.oucComboButtonPayableExciseAccount.textBox1.Text, MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("InventoryOperation", "ExpenseAccountForFixedAssetWriteOff" + "/" + ActiveDatabase.DatabaseName, this.oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text, MyDORVOTRO_Interface);
            //возвращаем параметры на основную форму
            DialogResult = DialogResult.OK;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            // The event passes the form's UpdateAction rather than the object's, and passes the ID
            // as a string.
            OnGetInventoryOperationUpdateID((new GetInventoryOperationUpdateIDEventArgs(UpdateAction, ID.ToString(), true)));
            //закрытие формы
            this.Close();
        }
        /// <summary>
        /// Sets ErrorPointer to 0 on every grid row. Zero means "no error", which is the value
        /// SetErrorPointreForColoringQuantity skips.
        /// </summary>
        private void ClearErrorPointreForColoringQuantity()
        {
            for (int i = 0; i < dataTreeGridViewItems.SourceDataTable.Rows.Count; i++)
            {
                dataTreeGridViewItems.SourceDataTable.Rows[i]["ErrorPointer"] = 0;
            }
        }
        /// <summary>
        /// Each nonzero ErrorPointer in the database error table is treated as an OA_AccountsID. It
        /// is looked up in the transaction's entries, the entry's OA_ItemsID is taken, and the
        /// pointer is copied into every grid row with that item. For example, if the errors map to
        /// grid rows 5 and 2, both rows are marked and the focus goes to row 2.
        /// </summary>
        private void SetErrorPointreForColoringQuantity()
        {
            int _minErrorLineIndex = int.MaxValue;
            DataRow[] _DataRows;
            int _managerialEntriesIndex;
            for (int i = 0; i < ActiveDatabase.ErrorDataTable.Rows.Count; i++)
            {
                if (MyDORVOTRO_Tools.GetIntValue(ActiveDatabase.ErrorDataTable.Rows[i]["ErrorPointer"].ToString()) != 0)
                {
                    //проверка уровней уже попадающих в документ хозяйственных операций
                    _managerialEntriesIndex = MyDORVOTRO_Tools.FindInDataTable(MyInventoryOperation.BOTransaction.EntriesListView, "OA_AccountsID", ActiveDatabase.ErrorDataTable.Rows[i]["ErrorPointer"].ToString(), 0, false);
                    // An error whose account has no entry in this document is skipped, so it marks
                    // no row.
                    if (_managerialEntriesIndex != -1)
                    {
                        // The item ID is put into the Select filter as a quoted string.
                        _DataRows = dataTreeGridViewItems.SourceDataTable.Select("[OA_ItemsID] = '" + MyInventoryOperation.BOTransaction.EntriesListView.Rows[_managerialEntriesIndex]["OA_ItemsID"].ToString() + "'");
                        if (_DataRows.Length != 0)
                        {
                            for (int k = 0; k < _DataRows.Length; k++)
                            {
                                // IndexOf gives the row's position in the table, which is then
                                // used as the grid row index when the cell is set.
                                if (dataTreeGridViewItems.SourceDataTable.Rows.IndexOf(_DataRows[k]) < _minErrorLineIndex)
                                {
                                    _minErrorLineIndex = dataTreeGridViewItems.SourceDataTable.Rows.IndexOf(_DataRows[k]);
                                }
                                _DataRows[k]["ErrorPointer"] = ActiveDatabase.ErrorDataTable.Rows[i]["ErrorPointer"];
                            }
                        }
                    }
                }
            }
            // Focus moves only if at least one row was marked; it lands on the Quantity column of
            // the lowest marked row.
            if (_minErrorLineIndex != int.MaxValue)
            {
                int _quantityColumnIndex = MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridViewItems.treeGridView1, "Quantity");
                dataTreeGridViewItems.SetCurrentCell(_quantityColumnIndex, _minErrorLineIndex);
            }
        }
        //-------------------------------------------------------------
        //
        //    кнопка Close
        //
        //-------------------------------------------------------------
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which asks for confirmation if there are unsaved changes.
            this.Close();
        }
        //-------------------------------------------------------------
        //
        //     действия при открытии формы
        //
        //-------------------------------------------------------------
        private void FormInventoryOperationUpdate_Load(object sender, EventArgs e)
        {
            //Установка позиции и размеров формы из настроек пользователя (MyDORVOTRO_Interface)
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);
            //вывод сообщений, процессируемых в базе об ошибках
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                // Errors already waiting in the database are shown before the form is translated
                // or filled.
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
            }
            //Перевод формы и контролов и тултипов на формы из базы и запись в LocRM (ResourceManager)
            LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1);
            // The label arrays are translated in place with fixed counts: 4 VAT types, 3 item VAT
            // types and 3 item types. VATTypes is indexed as OwnerVATType + 1, so owner VAT types
            // -1 to 2 map to entries 0 to 3.
            for (int i = 0; i < 4; i++) VATTypes[i] = MyVELVETRO_Tools.TranslateString(VATTypes[i], LocRM);
            for (int i = 0; i < 3; i++) VATTypesItem[i] = MyVELVETRO_Tools.TranslateString(VATTypesItem[i], LocRM);
            for (int i = 0; i < 3; i++) ItemTypes[i] = MyVELVETRO_Tools.TranslateString(ItemTypes[i], LocRM);
            // Both combos need ActiveDatabase and the object's stored IDs, and are filled before
            // the dirty tracker is created.
            FillItemsSalePticeTypes();
            FillStatus();
            this.dateTimePickerTransactionDate.Select();
            FormAlreadyActivated = true;
            // A documentally confirmed operation cannot be saved; disabling OK also blocks the
            // Enter shortcut in KeyDown, which checks buttonOK.Enabled.
            if (MyInventoryOperation.DocumentalConfirm == true)
            {
                buttonOK.Enabled = false;
                WarningTextDocumentalConfirm = MyVELVETRO_Tools.TranslateString("Documental confirm checked! Deny update.", MyDORVOTRO_Interface, "JaldaDor");
                ShowReflectionWarning(false);
            }
            SetPosition();
            // The tracker is created last; OK and FormClosing read it, so neither can run before
            // Load has finished.
            _dirtyTracker = new VELVETRO.ClassFormDirtyTracker(this);
            if (BOInventoryOperationIsExternal == true)
            {
                // An externally supplied operation starts as dirty, so OK saves it even without
                // edits, and closing asks for confirmation.
                _dirtyTracker.IsDirty = true;
            }
        }
        //---------------------------------------------------------------------
        private void FillStatus()
        {
            DataTable _dataTable = new DataTable();
            // If the list query fails or returns no rows, the status combo keeps whatever it held
            // before.
            if (!MyStatus.ListFillData(ActiveDatabase, ref _dataTable, 0, "", "OA_StatusID", 0))//failed
            {
                return;
            }
            if (_dataTable.Rows.Count == 0)
            {
                return;
            }
            this.comboBoxStatus.Items.Clear();
            DataTable _comboboxSourceDataTable = new DataTable();
            _comboboxSourceDataTable.Columns.Add("Name", System.Type.GetType("System.String"));
            _comboboxSourceDataTable.Columns.Add("OA_StatusID", System.Type.GetType("System.Int32"));
            // A blank row with ID 0 comes first, so "no status" can be chosen and an object with
            // OA_StatusID 0 shows blank.
            _comboboxSourceDataTable.Rows.Add("", 0);
            foreach (DataRow _dataRow in _dataTable.Rows)
            {
                _comboboxSourceDataTable.Rows.Add(_dataRow["Name"].ToString(), MyDORVOTRO_Tools.GetIntValue(_dataRow["OA_StatusID"].ToString()));
            }
            this.comboBoxStatus.DataSource = _comboboxSourceDataTable;
            this.comboBoxStatus.DisplayMember = "Name";
            this.comboBoxStatus.ValueMember = "OA_StatusID";
            // Any exception from assigning SelectedValue is ignored, so the combo keeps its
            // default selection.
            try
            {
                this.comboBoxStatus.SelectedValue = this.MyInventoryOperation.OA_StatusID;
            }
            catch
            {
            }
        }
        /// <summary>
        /// The sale price type combo is hidden first and shown only when at least one price type
        /// that is not closed exists (Is closed is 0 or NULL).
        /// </summary>
        private void FillItemsSalePticeTypes()
        {
            //  заполнение комбобокса для учета типа цены у товаров
            comboBoxSalePriceType.Visible = false;
            DataTable _SourceDataTable = new DataTable();
            if (!MySalePriceTypes.ListFillData(ActiveDatabase, ref _SourceDataTable, 0, "[ViewOA_SalePriceTypes].[Is closed]=0 OR [ViewOA_SalePriceTypes].[Is closed] IS NULL "))//failed
            {
                return;
            }
            if (_SourceDataTable.Rows.Count == 0)
            {
                return;
            }
            comboBoxSalePriceType.Visible = true;
            this.comboBoxSalePriceType.Items.Clear();

            DataTable _comboboxSourceDataTable = new DataTable();
            _comboboxSourceDataTable.Columns.Add("Description", System.Type.GetType("System.String"));
            _comboboxSourceDataTable.Columns.Add("OA_SalePriceTypesID", System.Type.GetType("System.Int32"));
            // The blank row with ID 0 has the same role as in FillStatus.
            _comboboxSourceDataTable.Rows.Add("", 0);
            foreach (DataRow _DataRow in _SourceDataTable.Rows)
            {
                _comboboxSourceDataTable.Rows.Add(_DataRow["Description"].ToString(), MyDORVOTRO_Tools.GetIntValue(_DataRow["OA_SalePriceTypesID"].ToString()));
            }
            this.comboBoxSalePriceType.DataSource = _comboboxSourceDataTable;
            this.comboBoxSalePriceType.DisplayMember = "Description";
            this.comboBoxSalePriceType.ValueMember = "OA_SalePriceTypesID";
            try
            {
                // As in FillStatus, an exception here is ignored and the default selection stays.
                this.comboBoxSalePriceType.SelectedValue = this.MyInventoryOperation.OA_SalePriceTypesID;
            }
            catch
            {
            }
        }
        //--------------------------------------------------
        //
        //    установить форму/положение и выделение на нужной(их) строке(ах) в зависимости от установленых курсоров
        //
        //--------------------------------------------------
        private void SetPosition()
        {
            //только если не новый документ
            if (UpdateAction == 0)
            {
                // For a new document there is no stored row to find, so the grid selection is left
                // alone.
                return;
            }
            int i;
            if (OA_ManagerialEntriesIDForSetCursor != 0)
            {
                // The row is searched in the grid's source table, and its index is used directly
                // as the grid row.
                i = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridViewItems.SourceDataTable, "OA_ManagerialEntriesID", this.OA_ManagerialEntriesIDForSetCursor.ToString(), 0, false);
                if (i!=-1)
                {
                    this.dataTreeGridViewItems.SetCurrentCell(-1, i);
                }
            }
            // If both cursor IDs are set, this search runs second, so the entries row found here
            // is the one that stays selected.
            if (OA_EntriesIDForSetCursor != 0)
            {
                i = MyDORVOTRO_Tools.FindInDataTable(dataTreeGridViewItems.SourceDataTable, "OA_EntriesID", this.OA_EntriesIDForSetCursor.ToString(), 0, false);
                if (i!=-1)
                {
                    this.dataTreeGridViewItems.SetCurrentCell(-1, i);
                }
            }
        }
        //--------------------------------------------------
        //
        // закрытие формы / проверка на этапе закрытия
        //
        //--------------------------------------------------
        private void FormInventoryOperationUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a dirty form asks; answering no cancels the close and skips saving the layout
            // below.
            if (_dirtyTracker.IsDirty == true)
            {
                if (MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text) == false)
                {
                    e.Cancel = true;
                    return;
                }
            }
            // The grid style and the form size and position are saved only when the close actually
            // goes ahead.
            dataTreeGridViewItems.SaveGridStyle();
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
            FormAlreadyActivated = false;
            // The flag is reset so that a second closing event does not ask again.
            _dirtyTracker.IsDirty = false;
        }
        //--------------------------------------------------
        //
        //  FormInventoryOperationUpdate_KeyDown
        //  обработка кнопок на форме
        //
        //--------------------------------------------------
        private void FormInventoryOperationUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape and Return act only when DetectFocusOnFormControll accepts the focused
            // control. Return runs the full OK path, including its checks and dialogs.
            if ((e.KeyCode == Keys.Escape) && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                this.Close();
            }
            if ((e.KeyCode == Keys.Return) && buttonOK.Enabled && (MyVELVETRO_Tools.DetectFocusOnFormControll(this)))
            {
                buttonOK_Click(null, null);
            }
            if (e.Alt==true)
            {
                if (e.KeyCode == Keys.I)
                {
                    toolStripButtonShowItem_Click(null, null);
                }
                if (e.KeyCode == Keys.Q)
                {
                    ShowItemBalance_Form();
                }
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
        //--------------------------------------------------------------------------
        //
        //    кнопка комбобокса поставщик
        //
        //--------------------------------------------------------------------------
        private void oucComboButtonSupplier_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            // When the picker asks for its drop-down list, the list gets one entry: OwnerName from
            // the OA_Parameters row with ID 1.
            if (e.FillComboListValueNeeded)//заполнить исходный список для кнопки
            {
                e.ComboList.Clear();
                e.ComboList.Rows.Add(this.MyDORVOTRO_Tools.GetValue("OwnerName", "OA_Parameters", "[OA_ParametersID]=1", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout));
                return;
            }
            if (e.ButtonClicked)//нажата кнопка
            {
                // The owner dialog is modal; on OK its VAT type and name are taken, and the old
                // VAT type is kept for comparison.
                FormOwner _FormOwner = new FormOwner(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface);
                if (_FormOwner.ShowDialog() == DialogResult.OK)
                {
                    int _oldOwnerVATType = MyInventoryOperation.OwnerVATType;
                    MyInventoryOperation.OwnerVATType = _FormOwner.OwnerVATType;
                    // Same +1 offset into VATTypes as noted in Load.
                    this.textBoxSupplierVATType.Text = VATTypes[_FormOwner.OwnerVATType + 1];
                    this.oucComboButtonSupplier.textBox1.Text = _FormOwner.OwnerName;
                    if (_oldOwnerVATType != _FormOwner.OwnerVATType)
                    {
                        DialogResult _MessageBoxDialogResult = MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                            "Receiver VAT type has been changed. Change the price to the items in the operation?",
                            "JaldaDor", "VATType" + "/" + ActiveDatabase.DatabaseName, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        // Ignore counts the same as Yes here, unlike the Return/Tab path below,
                        // which recalculates only on Yes.
                        if (_MessageBoxDialogResult == DialogResult.Yes || _MessageBoxDialogResult == DialogResult.Ignore)
                        {
                            // RecalculateVATRate runs only when the VAT type actually changed, and
                            // only if the user agrees.
                            MyInventoryOperation.RecalculateVATRate();
                        }
                    }
                    this.dataTreeGridViewItems.treeGridView1.Refresh();
                }
            }
            else
            {
                // Return or Tab in the supplier text loads the owner record directly, without the
                // dialog, then applies the same VAT type change logic.
                if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
                {
                    int _oldOwnerVATType = MyInventoryOperation.OwnerVATType;
                    Owner _Owner = new Owner();
                    _Owner.Get(ActiveDatabase, true);
                    MyInventoryOperation.OwnerVATType = (int)_Owner.VATType;
                    this.textBoxSupplierVATType.Text = VATTypes[MyInventoryOperation.OwnerVATType + 1];
                    this.oucComboButtonSupplier.textBox1.Text = _Owner.Name;
                    System.Data.DataTable ParametersDT = new DataTable();
                    MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [OwnerAddress],[OA_CityID] FROM [OA_Parameters]", ParametersDT, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    if (_oldOwnerVATType != (int)_Owner.VATType)
                    {
                        if (MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!",
                            "Receiver VAT type has been changed. Change the price to the items in the operation?",
                            "JaldaDor", "VATType" + "/" + ActiveDatabase.DatabaseName, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            MyInventoryOperation.RecalculateVATRate();
                        }
                    }
                    this.dataTreeGridViewItems.treeGridView1.Refresh();
                }
            }
        }
        /// <summary>
        /// Returns the part of src from Startindex, shortened so it does not run past the end. For
        /// example, "abcdef" with start 4 and length 5 becomes length 2 and gives "ef". A start
        /// past the end makes the length negative and gives "". A negative start or a null src
        /// throws inside the try, and "" is returned.
        /// </summary>
        private string SafeSubstring(string src, int Startindex, int Length)
        {
            string _retVal = "";
            try
            {
                if (Startindex + Length > src.Length)
                {
                    Length = src.Length - Startindex;
                }
                if (Length > 0)
                {
                    _retVal = src.Substring(Startindex, Length);
                }
            }
            catch
            {
            }
            return _retVal;
        }
        /// <summary>
        /// Turns on insert, update, delete, find and style for the grid, then binds it to the
        /// object's ItemsView. The grid's saved layout is stored under the form name plus
        /// "/InventoryOperation".
        /// </summary>
        private void SetItems()
        {
            this.dataTreeGridViewItems.EnableInsert = true;
            this.dataTreeGridViewItems.EnableUpdate = true;
            this.dataTreeGridViewItems.EnableDelete = true;
            this.dataTreeGridViewItems.EnableFined = true;
            this.dataTreeGridViewItems.EnableStyle = true;
            this.dataTreeGridViewItems.DLL_NameForTranslate = this.GetType().Namespace;
            this.dataTreeGridViewItems.SetDataSourse(MyInventoryOperation.ItemsView, ActiveDatabase, null, "ViewOA_InventoryOperationItems", this.Name + "/InventoryOperation", MyDORVOTRO_Interface, "", "");
        }
        /// <summary>
        /// Each of the three toolbar handlers passes the action on to the grid control, which does
        /// the insert, edit or delete of marked rows.
        /// </summary>
        private void toolStripButtonAddNewItem_Click(object sender, EventArgs e)
        {
            //добавление новой записи 
            this.dataTreeGridViewItems.InsertNewRecord();
        }
        private void toolStripButtonUpdateItem_Click(object sender, EventArgs e)
        {
            //изменение записи
            this.dataTreeGridViewItems.StartEditing();
        }
        private void toolStripButtonDeleteItem_Click(object sender, EventArgs e)
        {
            //удаление записи
            dataTreeGridViewItems.DeleteMarkedRecords();
        }
    }
}
