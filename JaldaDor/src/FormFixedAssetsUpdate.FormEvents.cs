/*
 * Event handlers for a dialog that creates or edits one fixed-asset record held in MyFixedAssets.
 * Loading the form restores its layout, translates it, fills the VAT-type and depreciation-method
 * lists from their enums, and starts a dirty tracker; for a new record it also preselects the
 * depreciation method of the most recently added item with ItemType 1. The OK handler validates
 * required fields, may ask about a duplicate code, copies every control into MyFixedAssets, saves,
 * and closes with DialogResult.OK. Closing asks for confirmation while the tracker reports
 * changes, then stores grid style, active tab and form position. The combo-button handlers fill
 * drop-down lists from the database through ListFillData and the shared ListForBrows table, or
 * open picker dialogs and write the chosen value back into a text box.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OA_InterfaceTools;
using OA_BusinessObject;
using OA_InterfaceOptions;
using VELVETRO;
using System.Data.SqlServerCe;
using System.Reflection;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormFixedAssetsUpdate : Form
    {
        /// <summary>
        /// Runs in a fixed order: each required-field check returns early with the offending
        /// control flagged; then the duplicate-code prompt (insert only); then all values are
        /// copied into MyFixedAssets; then the save. Any early return leaves the form open and the
        /// object partly or wholly unchanged. It is also called with null arguments from the Enter
        /// key handler, so it must not use sender or e.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Проверка заполнения обязательных полей.
            if (textBoxCode.Text == "")
            {
                // The code check does not switch tabs, unlike the checks below, which bring
                // tabPage1 forward and repaint it before flagging the control.
                MyVELVETRO_Tools.AlarmIsReaqired(textBoxCode, true);
                return;
            }
            // Проверка заполнения обязательных полей.
            if (oucComboButtonCostCentre.textBox1.Text == "")
            {
                // Refresh repaints the newly selected tab before the alarm is raised on a control
                // inside it.
                tabControl1.SelectedTab = tabPage1;
                this.Refresh();
                MyVELVETRO_Tools.AlarmIsReaqired(oucComboButtonCostCentre, true);
                return;
            }
            // Проверка заполнения обязательных полей.
            if (oucComboButtonUnit.textBox1.Text == "")
            {
                tabControl1.SelectedTab = tabPage1;
                this.Refresh();
                oucComboButtonUnit.AlarmIsReaqired(true);
                return;
            }
            // Проверка заполнения обязательных полей.
            if (MyFixedAssets.BalanceCostParentAccountOA_AccountsID == 0 && oucComboButtonBalanceCostParentAccount.textBox1.Text != "")
            {
                // This check fails only when the account text is non-empty but did not resolve to
                // an account ID; for example text "123" with BalanceCostParentAccountOA_AccountsID
                // 0 blocks saving, while empty text with ID 0 passes.
                tabControl1.SelectedTab = tabPage1;
                this.Refresh();
                MyVELVETRO_Tools.AlarmIsReaqired(oucComboButtonBalanceCostParentAccount, true);
                return;
            }
            // Проверка заполнения обязательных полей.
            if (MyFixedAssets.TotalWearOA_AccounstID == 0 && oucComboButtonAccumulatedTotalWearParentAccount.textBox1.Text != "")
            {
                // Same rule as the balance-cost account: typed text with no resolved
                // TotalWearOA_AccounstID (0) blocks saving; an empty field is allowed.
                tabControl1.SelectedTab = tabPage1;
                this.Refresh();
                MyVELVETRO_Tools.AlarmIsReaqired(oucComboButtonAccumulatedTotalWearParentAccount, true);
                return;
            }
            // Проверка на наличие кода в базе данных.
            if (UpdateAction == (int)GalmeBex.ActionTypeENUM.ActionType_Insert && CheckCodeExistance()) return;
            
            // The wait cursor is set only after validation and the duplicate-code prompt, so those
            // steps never leave it showing; every later exit path resets it to Default.
            Cursor.Current = Cursors.WaitCursor;

            // Text fields are copied as typed; no trimming or further validation is done here.
            MyFixedAssets.Name = textBoxName.Text;
            MyFixedAssets.Code = textBoxCode.Text;
            MyFixedAssets.Manufacturer = oucComboButtonManufacturers.textBox1.Text;
            MyFixedAssets.InventoryNumber = textBoxInventoryNumber.Text;
            MyFixedAssets.BalanceCostParentAccount = oucComboButtonBalanceCostParentAccount.textBox1.Text;
            MyFixedAssets.WearAccrueParentAccount = oucComboButtonAccumulatedTotalWearParentAccount.textBox1.Text;
            MyFixedAssets.ItemWriteOffExpenseAccount = oucComboButtonExpenseAccount.textBox1.Text;
            MyFixedAssets.Comment = oucComboButtonCommnet.textBox1.Text;

            // The cast works because FormFixedAssetsUpdate_Load fills comboBoxVATType with the
            // enum names for values 0 to 2 in order, so list index equals enum value.
            MyFixedAssets.VATType = (VATTypeItemENUM)comboBoxVATType.SelectedIndex;
            // For each optional date, an unchecked picker only raises the matching NULL flag and
            // leaves the stored date as it was; a checked picker clears the flag and copies the
            // value.
            if (dateTimePickerProductionDate.Checked)
            {
                MyFixedAssets.IsProductionDateNULL = false;
                MyFixedAssets.ProductionDate = dateTimePickerProductionDate.Value;
            }
            else
            {
                MyFixedAssets.IsProductionDateNULL = true;
            }
            if (dateTimePickerIncomeDate.Checked)
            {
                MyFixedAssets.IsIncomeDateNULL = false;
                MyFixedAssets.IncomeDate = dateTimePickerIncomeDate.Value;
            }
            else
            {
                MyFixedAssets.IsIncomeDateNULL = true;
            }
            if (dateTimePickerDateFunctioninigBegan.Checked)
            {
                MyFixedAssets.IsDateFunctioningBeganNULL = false;
                MyFixedAssets.DateFunctioningBegan = dateTimePickerDateFunctioninigBegan.Value;
            }
            else
            {
                MyFixedAssets.IsDateFunctioningBeganNULL = true;
            }
            if (dateTimePickerCloseDate.Checked)
            {
                MyFixedAssets.IsCloseDateNULL = false;
                MyFixedAssets.CloseDate = dateTimePickerCloseDate.Value;
            }
            else
            {
                MyFixedAssets.IsCloseDateNULL = true;
            }
            if (dateTimePickerDateOfExpiration.Checked)
            {
                MyFixedAssets.IsDateOfExpirationNull = false;
                MyFixedAssets.DateOfExpiration = dateTimePickerDateOfExpiration.Value;
            }
            else
            {
                MyFixedAssets.IsDateOfExpirationNull = true;
            }
            // Index-to-enum cast relies on the load code adding the seven method names in enum
            // order 0 to 6.
            MyFixedAssets.DepreciationAccrueMethod = (DepreciationAccrueMethodENUM)comboBoxDepreciationAccrueMethod.SelectedIndex;
            MyFixedAssets.Quantity = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxQuantity.numericTextBox1.Text, 8);
            MyFixedAssets.Unit = oucComboButtonUnit.textBox1.Text;

            // Copies the depreciation-related numeric fields; it runs here, between the
            // quantity/unit fields and VAT, but only touches MyFixedAssets properties, so its
            // position among these assignments does not matter.
            DepreciationAssigns();

            MyFixedAssets.VAT = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxVAT.numericTextBox1.Text, 8);
            MyFixedAssets.TechnicalDatas = textBoxTechnicalDatas.Text;
            MyFixedAssets.ManufacturerNumber = textBoxManufacturerNumber.Text;
            MyFixedAssets.NotValuable = checkBox1NotValuable.Checked;
            MyFixedAssets.WrittenOff = checkBoxWrittenOff.Checked;
            MyFixedAssets.ClosedByDesintegration = checkBoxClosedByDesintegration.Checked;
            MyFixedAssets.ClosedByIntegration = checkBoxClosedByIntegration.Checked;
            MyFixedAssets.TotalWearByPurchaseDocument = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxTotalWearByPurchaseDocument.numericTextBox1.Text, 8);

            MyFixedAssets.OA_CostCentreID = CostCentreID;
            // Formula texts are stored only when a method other than index 0 is selected, and
            // MyFixedAssetsFormula is saved at this point, before the asset itself is saved below.
            if (comboBoxDepreciationAccrueMethod.SelectedIndex != 0)
            {
                MyFixedAssetsFormula.EFormula = textBoxE.Text;
                MyFixedAssetsFormula.GFormula = textBoxG.Text;
                MyFixedAssetsFormula.SFormula = textBoxS.Text;

                MyFixedAssetsFormula.Update();
            }
            if (dateTimePickerTransmetted.Checked)
            {
                MyFixedAssets.IsTransmettedNULL = false;
                MyFixedAssets.Transmetted = dateTimePickerTransmetted.Value;
            }
            else
            {
                MyFixedAssets.IsTransmettedNULL = true;
            }
            MyFixedAssets.Department = oucComboButtonDepartment.textBox1.Text;
            MyFixedAssets.SalePrice = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxSalePrice.numericTextBox1.Text, 8);
            MyFixedAssets.Currencies = oucComboButtonCurrency.textBox1.Text;

            // New records (any action other than Update) are always saved; an existing record is
            // saved only when the dirty tracker reports a change, so pressing OK on an untouched
            // record skips the database write but still closes with OK.
            if ((MyFixedAssets.UpdateAction != ActionTypeENUM.ActionType_Update) || (MyFixedAssets.UpdateAction == ActionTypeENUM.ActionType_Update && _dirtyTracker.IsDirty))
            {
                // On a failed save the error is shown, the cursor restored and the form stays
                // open, so the settings, ID and DialogResult below are not touched.
                if (!MyFixedAssets.Update())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                    Cursor.Current = Cursors.Default;
                    return;
                }
            }
            // The cost centre and cost unit IDs are remembered per database, under keys such as
            // "OA_CostCentreID/" followed by ActiveDatabase.DatabaseName.
            MyVELVETRO_Tools.SetSetting("FixedAssets", "OA_CostCentreID/" + ActiveDatabase.DatabaseName, CostCentreID.ToString(), MyDORVOTRO_Interface);
            MyVELVETRO_Tools.SetSetting("FixedAssets", "OA_CostUnitID/" + ActiveDatabase.DatabaseName, CostUnitID.ToString(), MyDORVOTRO_Interface);
            // Exposes the saved record's ID to the caller after the dialog closes.
            ID = MyFixedAssets.ID;

            // Clearing the flag before Close keeps FormFixedAssetsUpdate_FormClosing from asking
            // the user to confirm losing changes that were just saved.
            _dirtyTracker.IsDirty = false;
            DialogResult = DialogResult.OK;

            Close();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns true when saving should stop. It looks up the typed code in OA_Items with single
        /// quotes doubled (O'Neil becomes O''Neil); with no match it returns false, otherwise it
        /// shows the code and the first matching item's name and asks whether to add anyway.
        /// </summary>
        private bool CheckCodeExistance()
        {
            // Проверка на наличия кода в базе данных.
            DataTable dataTable = new DataTable();
            // The lookup is not limited by ItemType, so a code used by any row in OA_Items
            // triggers the prompt.
            MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Name] FROM [OA_Items] WHERE [Code]=N'" + textBoxCode.Text.Replace("'", "''") + "'",
                    dataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);

            if (dataTable.Rows.Count == 0) return false;
            else
            {
                // Button2 (No) is the default, so pressing Enter on the prompt cancels the save;
                // only an explicit Yes falls through to return false.
                if (MessageBox.Show
                    (
                        MyVELVETRO_Tools.TranslateString(
                        "<T>Item with mentioned code already exists!</T>\n" + "[" + textBoxCode.Text + "]\n"
                        + "[" + dataTable.Rows[0][0].ToString() + "]\n\n" +
                        "<T>Add item anyway?</T>", MyDORVOTRO_Interface, "JaldaDor"),

                        MyVELVETRO_Tools.TranslateString("Attention!",
                        MyDORVOTRO_Interface, "JaldaDor"),

                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No) return true;
            }
            return false;
        }

        /// <summary>
        /// Reads each depreciation and revaluation numeric box through GetDoubleValue with the same
        /// second argument 8 used elsewhere in this form and writes the result to the matching
        /// MyFixedAssets property.
        /// </summary>
        private void DepreciationAssigns()
        {
            MyFixedAssets.BalanceCost = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxBalanceCost.numericTextBox1.Text, 8);
            MyFixedAssets.LiquidationValue = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxLiquidationValue.numericTextBox1.Text, 8);
            MyFixedAssets.ServiceLife = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxServiceLife.numericTextBox1.Text, 8);
            MyFixedAssets.ProductionQuantityServiceLife = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxProductionQuantityServiceLife.numericTextBox1.Text, 8);
            MyFixedAssets.ProductionQuantityChargingPeriod = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxProductionQuantityChargingPeriod.numericTextBox1.Text, 8);
            MyFixedAssets.RemainedMonthsQuantityServiceLife = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxRemainedMonthsQuantityServiceLife.numericTextBox1.Text, 8);
            MyFixedAssets.YearDepreciationCoefficient = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxYearDepreciationCoefficient.numericTextBox1.Text, 8);
            MyFixedAssets.ChargingMonthsQuantity = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxChargingMonthsQuantity.numericTextBox1.Text, 8);
            MyFixedAssets.DepreciationCost = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxDepreciationCost.numericTextBox1.Text, 8);
            MyFixedAssets.DepreciationAccrueAmount = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxDepreciationAccrueAmount.numericTextBox1.Text, 8);
            MyFixedAssets.TotalWear = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxTotalWear.numericTextBox1.Text, 8);
            MyFixedAssets.BalanceCostRevaluationAmount = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxBalanceCostRevaluationAmount.numericTextBox1.Text, 8);
            MyFixedAssets.TotalWearRevaluationAmount = MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxTotalWearRevaluationAmount.numericTextBox1.Text, 8);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Order matters here: LocRM is assigned by TranslateForm before the combo lists are
        /// filled, because TranslateString below uses it, and the dirty tracker is created after
        /// the lists are filled and preselected.
        /// </summary>
        private void FormFixedAssetsUpdate_Load(object sender, EventArgs e)
        {
            // Установка положения формы из INI.
            MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

            // Errors already recorded on ActiveDatabase, for example from loading MyFixedAssets,
            // are reported once the form opens; loading continues afterwards.
            if (ActiveDatabase.ErrorsCount() > 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
            }
            SetItemLocations();

            // *********** Перевод формы и ее элементов
            LocRM = MyVELVETRO_Tools.TranslateForm(Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1, false);

            // Called here once, after translation, to tint the depreciation labels from the values
            // already shown.
            ColoringDepreciations();

            // Заполнение списка вариантов видов начисления НДС.
            comboBoxVATType.Items.Clear();
            // The count 3 fixes how many VATTypeItemENUM values are offered; each enum name is
            // translated for display, and the list index is later cast straight back to the enum.
            for (int i = 0; i < 3; i++)
            {
                comboBoxVATType.Items.Add(MyVELVETRO_Tools.TranslateString(((VATTypeItemENUM)i).ToString(), LocRM, "",""));
            }
            // Shows the record's current VAT type; this depends on the list having been filled in
            // enum order just above.
            comboBoxVATType.SelectedIndex = (int)MyFixedAssets.VATType;

            // Заполнение списка методов начисления износа.
            comboBoxDepreciationAccrueMethod.Items.Clear();
            for (int i = 0; i < 7; i++)
            {
                comboBoxDepreciationAccrueMethod.Items.Add(MyVELVETRO_Tools.TranslateString(((DepreciationAccrueMethodENUM)i).ToString(), LocRM, "", ""));
            }
            // The count 7 in the loop above must cover every value stored in
            // DepreciationAccrueMethod, or this assignment would get an index outside the list.
            comboBoxDepreciationAccrueMethod.SelectedIndex = Convert.ToInt32(MyFixedAssets.DepreciationAccrueMethod);

            ActiveControl = textBoxCode;
            textBoxCode.Select(0, 0);

            // Tracks edits made by the user from this point; buttonOK_Click and FormClosing read
            // and reset its IsDirty flag.
            _dirtyTracker = new ClassFormDirtyTracker(this, "");

            // An externally supplied business object is marked dirty at once, so OK always saves
            // it and closing without saving asks for confirmation.
            if (BOFixedAssetsIsExternal) _dirtyTracker.IsDirty = true;

            FormAlreadyActivated = true;

            //Loading default value for depriciation type base on type from last added item
            if (UpdateAction == (int)ActionTypeENUM.ActionType_Insert && ID == 0 && !BOFixedAssetsIsExternal)
            {
                // Only for a brand-new record (insert, ID 0, not external): the method of the
                // newest item with ItemType 1, by highest OA_ItemsID, becomes the default.
                string type = MyDORVOTRO_Tools.GetValue("SELECT TOP (1) [DepreciationAccrueMethod] FROM [OA_Items] WHERE [ItemType]=1 ORDER BY [OA_ItemsID] DESC " , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                try
                {
                    // If the stored value is not a valid index for the seven-item list, setting
                    // SelectedIndex throws and the empty catch keeps the selection made from
                    // MyFixedAssets above.
                    comboBoxDepreciationAccrueMethod.SelectedIndex = MyDORVOTRO_Tools.GetIntValue(type);
                }
                catch { }
            }

        }

        /// <summary>
        /// Окрашивает фон полей в соответствующие цвета.
        /// </summary>
        private void ColoringDepreciations()
        {
            // Three cases: an accrue amount of 0 tints only label29; an amount greater than the
            // depreciation cost (for example 150 against 100) tints both labels with the same
            // color; any other amount leaves both white.
            if (MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxDepreciationAccrueAmount.numericTextBox1.Text, 8) == 0)
            {
                label29.BackColor = System.Drawing.Color.FromArgb(217, 236, 255);
                label26.BackColor = System.Drawing.Color.White;
            }
            else if (MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxDepreciationAccrueAmount.numericTextBox1.Text, 8) > MyDORVOTRO_Tools.GetDoubleValue(oucNumericTextBoxDepreciationCost.numericTextBox1.Text, 8))
            {
                label29.BackColor = System.Drawing.Color.FromArgb(210, 255, 210);
                label26.BackColor = System.Drawing.Color.FromArgb(210, 255, 210);
            }
            else
            {
                label29.BackColor = System.Drawing.Color.White;
                label26.BackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Локации - дерево для формы согласно закладке Локации.
        /// </summary>
        private void SetItemLocations()
        {
            // Enables insert, update, delete, find and style actions on the locations grid before
            // binding it.
            dataTreeGridViewLocations.EnableInsert = true;
            dataTreeGridViewLocations.EnableUpdate = true;
            dataTreeGridViewLocations.EnableDelete = true;
            dataTreeGridViewLocations.EnableFined = true;
            dataTreeGridViewLocations.EnableStyle = true;
            // Binds MyFixedAssets.DataTableLocationsView through the ViewOA_ItemLocations view,
            // with the grid style stored under the form name plus "/Locations"; FormClosing saves
            // that style with SaveGridStyle.
            dataTreeGridViewLocations.SetDataSourse(MyFixedAssets.DataTableLocationsView, ActiveDatabase,
                null, "ViewOA_ItemLocations", this.Name + "/Locations", MyDORVOTRO_Interface, "", "",
                null, null, null, "");
            // Чтобы избежать одновременно и курсора в селле, и срабатывания на DataTreeGridView_DataGridViewTreeChanged, надо
            // уточнить текущий селл (deselect any currently selected cell by setting the property to a null reference), так сказать.
            dataTreeGridViewLocations.treeGridView1.CurrentCell = null;
        }

        private void FormFixedAssetsUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled only when changes are pending and the user declines the
            // confirmation; in that case no style, tab or position is saved.
            if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text, false))
            {
                e.Cancel = true;
                return;
            }

            dataTreeGridViewLocations.SaveGridStyle();

            // The selected tab index is stored per form and per database, under a key ending in
            // "/ActivePage".
            MyVELVETRO_Tools.SetSetting("FixedAssets", this.Name + "/" + ActiveDatabase.DatabaseName + "/ActivePage", tabControl1.SelectedIndex.ToString(), MyDORVOTRO_Interface);
            // Сохраняем положение формы в INI файле вместе с панелями.
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);

            // Cleared so that a repeated closing event for this form does not prompt again.
            _dirtyTracker.IsDirty = false;
        }

        private void FormFixedAssetsUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form only when DetectFocusOnFormControll returns true.
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                Close();
            }
            if (e.KeyCode == Keys.Enter)
            {
                // Enter inside textBoxTechnicalDatas is left to that box instead of triggering OK.
                if (textBoxTechnicalDatas.Focused) return;

                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    // Runs the full OK logic, including validation and save, exactly as a button
                    // click would.
                    buttonOK_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Returns a substring clamped to the end of src instead of throwing. Example: "ABCDE",
        /// start 3, length 5 gives length 2 and "DE"; a start past the end gives a non-positive
        /// length and "", and a null src or negative start throws inside the try and also yields
        /// "".
        /// </summary>
        private string SafeSubstring(string src, int Startindex, int Length)
        {
            string result = "";

            try
            {
                if (Startindex + Length > src.Length) Length = src.Length - Startindex;
                if (Length > 0) result = src.Substring(Startindex, Length);
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Fills the drop-down with comments whose upper-cased text contains the upper-cased text
        /// of the sending control; ╚ is declared as the LIKE escape character, paired with
        /// CorrectForTSQLLike. The button opens the comments picker.
        /// </summary>
        private void oucComboButtonAdditionalInfo_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // ListFillData fills the shared ListForBrows table with at most
                // ComboButtonListItemsCount rows; on failure the error is shown and the list stays
                // empty.
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(((OUCComboButton)sender).textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // Each comment is added twice, as the displayed text and as the value.
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                FormComments formComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, "", "", "", true);
                if (formComments.ShowDialog() == DialogResult.OK)
                {
                    formComments.SelectedIDs.Split(',');
                }
            }
        }

        /// <summary>
        /// Matches banks whose code starts with the typed text or whose name contains it: typing
        /// "AB" gives Code LIKE 'AB%' OR Name LIKE '%AB%'. The text is read from
        /// oucComboButtonGroupCode, and a picked bank's code is written back there.
        /// </summary>
        private void oucComboButtonIntermediateBankName_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                Banks banks = new Banks();
                if (!banks.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Code]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonGroupCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" +
                    " OR UPPER([Name]) Like N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonGroupCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                    "[Code]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Displayed as "Code - Name" while only the code is the value.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                // The current record ID is passed as a string to the bank picker; after OK, only
                // the first selected ID is looked up in OA_Banks.
                FormBanks formBanks = new FormBanks(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, ID.ToString(), "", "", true);
                if (formBanks.ShowDialog() == DialogResult.OK)
                {
                    string[] selectedIDs = formBanks.SelectedIDs.Split(',');

                    // IntermediateBanks.
                    if (selectedIDs.Length >= 0) oucComboButtonGroupCode.textBox1.Text = MyDORVOTRO_Tools.GetValue("Code", "OA_Banks", "OA_BanksID=" + selectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                }
            }
        }

        /// <summary>
        /// Single-choice version of the comment lookup: the list filter uses the text of
        /// oucComboButtonCommnet, and a picked comment replaces that box's text with the comment of
        /// the first selected ID.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                // Comments.
                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCommnet.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                FormComments formComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, "", "", "", true);
                if (formComments.ShowDialog() == DialogResult.OK)
                {
                    string[] selectedIDs = formComments.SelectedIDs.Split(',');

                    // Comments.
                    if (selectedIDs.Length >= 0) oucComboButtonCommnet.textBox1.Text = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + selectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                }
            }
        }

        /// <summary>
        /// Opens the owner dialog and, only when it returns a bank ID above 0, copies
        /// OwnerBankAccount into the text box of the control that raised the event.
        /// </summary>
        private void oucComboButtonDebitAccounts_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.ButtonClicked)
            {
                FormOwner formOwner = new FormOwner(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface);
                if (formOwner.ShowDialog() == DialogResult.OK)
                {
                    if (formOwner.OA_BanksID > 0) ((OUCComboButton)sender).textBox1.Text = formOwner.OwnerBankAccount;
                }
            }
        }

        /// <summary>
        /// Handles three cases for the item-group field: list filling, the picker button, and
        /// Return or Tab. MyFixedAssets.OA_ItemGroupID is the stored choice, the control's Tag
        /// holds the same ID as text, and after a change the displayed code and group name are read
        /// back from MyFixedAssets.
        /// </summary>
        private void oucComboButtonItemGroup_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                ItemGroup itemGroup = new ItemGroup();

                // Matches groups whose name or CPV code contains the typed text, ordered by CPV
                // code and then name.
                if (!itemGroup.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonGroupCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'" +
                    " OR UPPER([CPV code]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonGroupCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'",
                    "[CPV code],[Name]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each list row carries the display text "CPV code - Name", the CPV code as
                    // value, and the group ID as a third column.
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["CPV code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(),
                                ListForBrows.Rows[i]["CPV code"].ToString(), ListForBrows.Rows[i]["OA_ItemGroupID"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                // The picker opens with the current group ID; after OK, only the first selected ID
                // is used.
                FormItemGroup formItemGrupe = new FormItemGroup(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyFixedAssets.OA_ItemGroupID.ToString(), "", "", true);

                if (formItemGrupe.ShowDialog() == DialogResult.OK)
                {
                    string[] selectedIDs = formItemGrupe.SelectedIDs.Split(',');

                    if (selectedIDs.Length >= 0)
                    {
                        MyFixedAssets.OA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(selectedIDs[0]);
                        // The ID is kept in Tag as text so the Return/Tab branch below can reload
                        // the group from it.
                        oucComboButtonGroupCode.Tag = MyFixedAssets.OA_ItemGroupID.ToString();
                        oucComboButtonGroupCode.textBox1.Text = MyFixedAssets.ItemGroupCode;
                        textBoxGroup.Text = MyFixedAssets.ItemGroup;
                    }
                }
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // On Return or Tab, a stored Tag is checked by loading that group; an empty Tag
                // clears the group to ID 0.
                if (oucComboButtonGroupCode.Tag != "")
                {
                    ItemGroup currentItemGroup = new ItemGroup();
                    currentItemGroup.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonGroupCode.Tag), ActiveDatabase, true);

                    // If loading the group reports an error, the message is shown and
                    // OA_ItemGroupID keeps its previous value.
                    if (ActiveDatabase.IsError())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                    }
                    else
                    {
                        MyFixedAssets.OA_ItemGroupID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonGroupCode.Tag);
                    }
                }
                else
                {
                    MyFixedAssets.OA_ItemGroupID = 0;
                }
                // Whatever the branch, the code and name boxes are refreshed from MyFixedAssets,
                // so a typed code that was not chosen through the list or picker is replaced.
                oucComboButtonGroupCode.textBox1.Text = MyFixedAssets.ItemGroupCode;
                textBoxGroup.Text = MyFixedAssets.ItemGroup;
            }
        }

        /// <summary>
        /// Multi-choice comment lookup: the drop-down is filled like the other comment handlers,
        /// while the picker appends every selected comment, separated by spaces.
        /// </summary>
        private void oucComboButtonCommnet_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();

                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCommnet.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                }
            }
            else if (e.ButtonClicked)
            {
                FormComments formComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, "", "", "", true);
                if (formComments.ShowDialog() == DialogResult.OK)
                {
                    string[] selectedIDs = formComments.SelectedIDs.Split(',');

                    // Comments.
                    for (int i = 0; i < selectedIDs.Length; i++)
                    {
                        // An empty box takes the first comment as is, and later ones are appended
                        // after a space; picking IDs 4 and 9 into an empty box gives "comment4
                        // comment9".
                        if (oucComboButtonCommnet.textBox1.Text == ""){
                            oucComboButtonCommnet.textBox1.Text = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + selectedIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                        }else{
                            oucComboButtonCommnet.textBox1.Text = oucComboButtonCommnet.textBox1.Text + " " + MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + selectedIDs[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                        }
                    }
                    // Puts the caret after the last appended comment.
                    oucComboButtonCommnet.textBox1.SelectionStart = oucComboButtonCommnet.textBox1.Text.Length;
                }
            }
        }
    }
}
