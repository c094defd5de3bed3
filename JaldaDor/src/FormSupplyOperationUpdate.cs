/*
 * Edits one supply operation and saves it. The OK handler checks that the document number is
 * unique within the year, then builds or confirms accounting entries. It copies the control values
 * into MySupplyOperation, saves the operation when it is new or changed, and on failure marks the
 * affected item rows through their ErrorPointer column. Load translates the form, fills the status
 * and sale-price-type lists, places the grid cursor and creates _dirtyTracker last. FormClosing
 * and the OK handler both read that tracker, so they depend on Load having run. The supplier and
 * receiver combo-button handlers reload party data into MySupplyOperation and mirror it in the
 * text boxes.
 */
using System;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using System.Reflection;
using TreeGridViewLib;

namespace JaldaDor
{
  public partial class FormSupplyOperationUpdate : Form
  { 
    //  оновити таблицю документів
    private void buttonOK_Click(object sender, EventArgs e)
    {
      //перевірка на наявність документу з таким номером за поточний період
      if (MySupplyOperation.AlreadyExistsNumericDocumentNumber(MySupplyOperation.ID, dateTimePickerTransactionDate.Value,
        Convert.ToInt32(textBoxDocumentNumber.Value)))
      {
        // The duplicate check passes the operation's own ID together with the date and number.
        // Answering Yes replaces the number and returns without saving. Answering No falls through
        // and saves with the repeated number.
        DialogResult MyDR = MessageBox.Show(MyVELVETRO_Tools.TranslateString(
          "<T>Document number</T> [" + textBoxTransactionDocumentNumber.Text + "]\n<T>Year</T> [" + dateTimePickerTransactionDate.Value.Year
          + "]\n<T>This document number already exists in the current year!</T>\n\n<T>Do you want to generate new document number?</T>",
          LocRM),
          MyVELVETRO_Tools.TranslateString("Warning", LocRM), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        if (MyDR == DialogResult.Yes)
        {
          // Both the numeric box and its text copy receive the new number, so the two displays
          // stay equal.
          textBoxDocumentNumber.Value = MySupplyOperation.GetNewNumericDocumentNumber(dateTimePickerTransactionDate.Value);
          textBoxTransactionDocumentNumber.Text = textBoxDocumentNumber.Value.ToString();
          // Returning here keeps the form open with nothing saved; the next OK press runs the
          // duplicate check again on the new number.
          return;
        }
      }

      // When entries must be reflected, CreateTransaction has to succeed; otherwise
      // ShowCreateEntriesMessage acts as the gate. A false result from either one stops here,
      // before any control value is copied into MySupplyOperation.
      if (MySupplyOperation.ReflectInformationInEntries) // формно відображувати в обліку
      {
        if (!CreateTransaction())
        {
          return;
        }
      }
      else
        if (!ShowCreateEntriesMessage())
        {
          return;
        }

      // The wait cursor is reset on the failure path below and again after the settings are
      // written.
      Cursor.Current = Cursors.WaitCursor;

      // These assignments run even when the Update call below is skipped, so the object always
      // holds the current screen values.
      MySupplyOperation.DocumentDate = dateTimePickerTransactionDate.Value;
      MySupplyOperation.DocumentNumber = Convert.ToInt32(textBoxDocumentNumber.Value);
      MySupplyOperation.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;

      MySupplyOperation.ReceiverAddress = oucComboButtonReceiverAddress.textBox1.Text;

      MySupplyOperation.Supplier = oucComboButtonSupplier.textBox1.Text;
      MySupplyOperation.SupplierAddress = oucComboButtonSupplierAddress.textBox1.Text;

      MySupplyOperation.DocumentComment = oucComboButtonComment.textBox1.Text;

      MySupplyOperation.DueDate = oucDueDate1.DueDate;
      // The flag is the inverse of the checkbox: an unchecked box means the operation is stored
      // with no due date.
      MySupplyOperation.IsDueDateNULL = !oucDueDate1.checkBox1.Checked;

      // The waybill, VAT invoice and tax document IDs are read from the text of the numeric
      // up-downs through GetIntValue, next to their number strings.
      MySupplyOperation.RS_Waybill_ID = MyORIS_Tools.GetIntValue(numericUpDownWaybillID.Text);
      MySupplyOperation.RS_Waybill_Number = textBoxWaybillNumber.Text;
      MySupplyOperation.RS_VAT_ID = MyORIS_Tools.GetIntValue(numericUpDownVATInvoiceID.Text);
      MySupplyOperation.RS_VAT_Number = textBoxVATInvoiceNumber.Text;
      MySupplyOperation.RS_TaxDocument_ID = MyORIS_Tools.GetIntValue(numericUpDownTaxDocumentID.Text);
      MySupplyOperation.RS_TaxDocument_Number = textBoxTaxDocumentNumber.Text;

      //  оновити дані операції
      if ((MySupplyOperation.UpdateAction != ActionTypeENUM.ActionType_Update) ||
        (MySupplyOperation.UpdateAction == ActionTypeENUM.ActionType_Update) && _dirtyTracker.IsDirty)
      {
        // Очистка вказівника помилки для відображення кольором в'юшки кількості
        // Clear the error pointer for displaying the color in quantity view

        ClearErrorPointreForColoringQuantity();

        // Refresh repaints the grid so the cleared error colouring disappears before saving.
        // Update is reached only when the action is not an update, or when it is an update and the
        // tracker reports changes. An unchanged existing operation therefore skips the save but
        // still closes with OK below.
        dataTreeGridViewItems.Refresh();
        // When the save fails, the rows tied to the reported errors are coloured, the grid is
        // repainted, the error is shown and the cursor is restored. The form stays open so the
        // user can correct the quantities.
        if (!MySupplyOperation.Update())
        {

          // Встановлення вказівника помилки для відображення кольором в'юшки кількості
          // Set the error pointer to display the color of the quantity view

          SetErrorPointreForColoringQuantity();
          dataTreeGridViewItems.Refresh();
          MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName);

          Cursor.Current = Cursors.Default;
          return;
        }
      }

      // The ID is read back from the business object after the save, so the event below reports
      // the operation's current ID.
      ID = MySupplyOperation.ID;
      // Clearing the flag stops FormClosing from asking for confirmation when Close runs at the
      // end of this handler.
      _dirtyTracker.IsDirty = false;

      // Each setting is stored under the "SupplyOperation" section with the database name appended
      // to its key. For example "Supplier/" followed by the database name gives every database its
      // own remembered supplier, cost centre and account values.
      MyVELVETRO_Tools.SetSetting("SupplyOperation", "OA_CostCentreID/" + ActiveDatabase.DatabaseName, MySupplyOperation.OA_CostCentreID.ToString(), MyDORVOTRO_Interface);
      MyVELVETRO_Tools.SetSetting("SupplyOperation", "Supplier/" + ActiveDatabase.DatabaseName, MySupplyOperation.Supplier, MyDORVOTRO_Interface);
      MyVELVETRO_Tools.SetSetting("SupplyOperation", "SupplierAddress/" + ActiveDatabase.DatabaseName, MySupplyOperation.SupplierAddress, MyDORVOTRO_Interface);
      MyVELVETRO_Tools.SetSetting("SupplyOperation", "IncomesAccountForSupply/" + ActiveDatabase.DatabaseName, oucComboButtonIncomesAccountForSupply.textBox1.Text, MyDORVOTRO_Interface);
      MyVELVETRO_Tools.SetSetting("SupplyOperation", "IncomesAccountForZeroVAT/" + ActiveDatabase.DatabaseName, oucComboButtonIncomesAccountForZeroVAT.textBox1.Text, MyDORVOTRO_Interface);
      MyVELVETRO_Tools.SetSetting("SupplyOperation", "IncomesAccountForUntaxed/" + ActiveDatabase.DatabaseName, oucComboButtonIncomesAccountForUntaxed.textBox1.Text, MyDORVOTRO_Interface);
      MyVELVETRO_Tools.SetSetting("SupplyOperation", "ExpenseAccountForFreeSupply/" + ActiveDatabase.DatabaseName, oucComboButtonExpenseAccountForFreeSupply.textBox1.Text, MyDORVOTRO_Interface);
      MyVELVETRO_Tools.SetSetting("SupplyOperation", "ExpenseForWriteOffAccount/" + ActiveDatabase.DatabaseName, oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text, MyDORVOTRO_Interface);

      MyVELVETRO_Tools.SetSetting("SupplyOperation", "PayableVATAccount/" + ActiveDatabase.DatabaseName, oucComboButtonPayableVATAccount.textBox1.Text, MyDORVOTRO_Interface);
      MyVELVETRO_Tools.SetSetting("SupplyOperation", "PayableExciseAccount/" + ActiveDatabase.DatabaseName, oucComboButtonPayableExciseAccount.textBox1.Text, MyDORVOTRO_Interface);

      MyVELVETRO_Tools.SetSetting("SupplyOperation", "ExpenseAccountForFixedAssetWriteOff/" + ActiveDatabase.DatabaseName, oucComboButtonExpenseAccountForFixedAssetWriteOff.textBox1.Text, MyDORVOTRO_Interface);

      // DialogResult is set before the event fires and before Close, so a caller waiting on
      // ShowDialog sees OK.
      DialogResult = DialogResult.OK;
      Cursor.Current = Cursors.Default;

      // The event carries the action type, the ID as a string and true.
      OnGetSupplyOperationUpdateID(new GetSupplyOperationUpdateIDEventArgs(UpdateAction, ID.ToString(), true));

      // Close runs FormClosing, which saves the grid style and form options without prompting,
      // because the tracker was cleared above.
      Close();
    }

    /// <summary>
    /// Resets ErrorPointer to 0 on every row of the grid's source table, which removes the error
    /// colouring from all quantity cells before a save attempt.
    /// </summary>
    private void ClearErrorPointreForColoringQuantity()
    {
      foreach (DataRow row in dataTreeGridViewItems.SourceDataTable.Rows)
      {
        row["ErrorPointer"] = 0;
      }
    }

    /// <summary>
    /// Встановлення вказівника помилки для відображення кольором в'юшки кількості
    /// Set the error pointer to display the color of the quantity view
    /// </summary>
    private void SetErrorPointreForColoringQuantity()
    {
      // int.MaxValue serves as the "no row marked" sentinel checked after the loop.
      int MinIndex = int.MaxValue;

      // A non-zero ErrorPointer in a database error row is looked up as an OA_AccountsID in the
      // transaction's entries. The OA_ItemsID of the entry found picks the item rows that inherit
      // the same pointer value.
      foreach (DataRow ErrorDataRow in ActiveDatabase.ErrorDataTable.Rows)
      {
        if (MyORIS_Tools.GetIntValue(ErrorDataRow["ErrorPointer"].ToString()) != 0)
        {
          // FindInDataTable returns a single index, or -1, searching from row 0. Only that one
          // matching entry's item is marked for each error row.
          int findErrorTableRowEntriesIndex = MyORIS_Tools.FindInDataTable(MySupplyOperation.BOTransaction.EntriesListView, "OA_AccountsID",
            ErrorDataRow["ErrorPointer"].ToString(), 0);

          if (findErrorTableRowEntriesIndex != -1)
          {
            // The filter quotes the item ID as text; for example an OA_ItemsID of 57 gives
            // "[OA_ItemsID] = '57'".
            DataRow[] itemsRow = dataTreeGridViewItems.SourceDataTable.Select("[OA_ItemsID] = '" +
              MySupplyOperation.BOTransaction.EntriesListView.Rows[findErrorTableRowEntriesIndex]["OA_ItemsID"].ToString() + "'");

            if (itemsRow.Length > 0)
            {
              for (int i = 0; i < itemsRow.Length; i++)
              {
                // Keeps the smallest row index across all marked rows; marking rows 4 and then 2
                // leaves MinIndex at 2.
                if (dataTreeGridViewItems.SourceDataTable.Rows.IndexOf(itemsRow[i]) < MinIndex)
                {
                  MinIndex = dataTreeGridViewItems.SourceDataTable.Rows.IndexOf(itemsRow[i]);
                }

                itemsRow[i]["ErrorPointer"] = ErrorDataRow["ErrorPointer"];
              }
            }
          }
        }
      }

      // When at least one row was marked, the cursor moves to the Quantity cell of the topmost
      // marked row.
      if (MinIndex != int.MaxValue)
      {
        int ind = MyVELVETRO_Tools.GetColumnIndexByName(dataTreeGridViewItems.treeGridView1, "Quantity");
        dataTreeGridViewItems.SetCurrentCell(ind, MinIndex);
      }
    }

    /// <summary>
    /// Closing goes through FormClosing, which may cancel if there are unsaved changes.
    /// </summary>
    private void buttonClose_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void FormSupplyOperationUpdate_Load(object sender, EventArgs e)
    {
      // для встановлення значень контролів форми
      MyVELVETRO_Tools.SetFormOptionsFromUI(this, this.Name, MyDORVOTRO_Interface);

      //показуємо помилки бази
      if (ActiveDatabase.ErrorsCount() > 0)
      {
        // Errors still pending in the database are shown as the form opens.
        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
      }

      //для встановлення значень текстових констант  форми
      LocRM = MyVELVETRO_Tools.TranslateForm(System.Reflection.Assembly.GetExecutingAssembly().FullName, this, MyDORVOTRO_Interface, toolTip1, false); //переводимо форму

      // The loop counts are fixed at 4, 3 and 3, so the arrays must have at least that many
      // entries. VATTypes is later indexed by OwnerVATType + 1, so an owner VAT type of -1 reads
      // slot 0 and a type of 2 reads slot 3.
      for (int i = 0; i < 4; i++)
        VATTypes[i] = MyVELVETRO_Tools.TranslateString(VATTypes[i], LocRM);

      for (int i = 0; i < 3; i++)
        VATTypesItem[i] = MyVELVETRO_Tools.TranslateString(VATTypesItem[i], LocRM);

      for (int i = 0; i < 3; i++)
        ItemTypes[i] = MyVELVETRO_Tools.TranslateString(ItemTypes[i], LocRM);
      //заповнюємо список цінових типів
      FillItemsSalePticeTypes();
      //Статус
      FillStatus();

      // The transaction date gets the initial focus.
      dateTimePickerTransactionDate.Select();

      // FormAlreadyActivated is set to false again in FormClosing.
      FormAlreadyActivated = true;

      // blocked button "OK"
      if (MySupplyOperation.DocumentalConfirm)
      {
        // With a documental confirmation the OK button is disabled, and the Enter shortcut checks
        // buttonOK.Enabled, so the operation cannot be saved from the keyboard either.
        buttonOK.Enabled = false;
        WarningTextDocumentalConfirm = MyVELVETRO_Tools.TranslateString("Documental confirm checked! Deny update.", MyDORVOTRO_Interface, "JaldaDor");
        ShowReflectionWarning(false);
      }

      // Moves the grid cursor to the entry this form was opened for, if one was given.
      SetPosition();

      // The tracker is created after the lists and values above are filled, so tracking starts
      // only after the form's initial values are in place.
      _dirtyTracker = new ClassFormDirtyTracker(this, "");

      // For an external operation the form starts dirty. OK then always calls Update, and closing
      // without saving asks for confirmation.
      if (BOSupplyOperationIsExternal)    // for mobile
      {
        _dirtyTracker.IsDirty = true;
      }
    }

    //форму заповнення списку статусів
    private void FillStatus()
    {
      // The status list is loaded unfiltered and keyed by OA_StatusID. A failed load or an empty
      // result returns quietly and leaves the combo as it was.
      DataTable ListForBrows_ = new DataTable();
      if (!MyStatus.ListFillData(ActiveDatabase, ref ListForBrows_, 0, "", "OA_StatusID", 0))
      {
        return;
      }

      //встановлюємо список типу трансакцій та можливість вибору типу транзакції
      if (ListForBrows_.Rows.Count == 0)
      {
        return;
      }

      comboBoxStatus.Items.Clear();

      DataTable ListForBrows1 = new DataTable();
      ListForBrows1.Columns.Add("Name", System.Type.GetType("System.String"));
      ListForBrows1.Columns.Add("OA_StatusID", System.Type.GetType("System.Int32"));

      // A blank first row with ID 0 lets the user choose no status.
      ListForBrows1.Rows.Add("", 0);

      foreach (DataRow Row in ListForBrows_.Rows)
      {
        ListForBrows1.Rows.Add(Row["Name"].ToString(), MyORIS_Tools.GetIntValue(Row["OA_StatusID"].ToString()));
      }

      comboBoxStatus.DataSource = ListForBrows1;
      comboBoxStatus.DisplayMember = "Name";
      comboBoxStatus.ValueMember = "OA_StatusID";

      try
      {
        // A value not present in the list can throw; the empty catch ignores that and leaves the
        // default selection.
        comboBoxStatus.SelectedValue = MySupplyOperation.OA_StatusID;
      }
      catch { }
    }

    private void FillItemsSalePticeTypes()
    {
      // The combo stays hidden unless the load succeeds and returns at least one price type. The
      // filter keeps only price types whose "Is closed" flag is 0 or NULL.
      comboBoxSalePriceType.Visible = false;

      DataTable ListForBrows_ = new DataTable();
      if (!MySalePriceTypes.ListFillData(ActiveDatabase, ref ListForBrows_,
        0, "[ViewOA_SalePriceTypes].[Is closed]=0 OR [ViewOA_SalePriceTypes].[Is closed] IS NULL "))
      {
        return;
      }

      //встановлюємо список типу трансакцій та можливість вибору типу транзакції
      if (ListForBrows_.Rows.Count == 0)
      {
        return;
      }

      comboBoxSalePriceType.Visible = true;
      comboBoxSalePriceType.Items.Clear();

      DataTable ListForBrows1 = new DataTable();
      ListForBrows1.Columns.Add("Description", System.Type.GetType("System.String"));
      ListForBrows1.Columns.Add("OA_SalePriceTypesID", System.Type.GetType("System.Int32"));

      // As in FillStatus, a blank row with ID 0 stands for no sale price type.
      ListForBrows1.Rows.Add("", 0);

      foreach (DataRow Row in ListForBrows_.Rows)
      {
        ListForBrows1.Rows.Add(Row["Description"].ToString(), MyORIS_Tools.GetIntValue(Row["OA_SalePriceTypesID"].ToString()));
      }

      comboBoxSalePriceType.DataSource = ListForBrows1;
      comboBoxSalePriceType.DisplayMember = "Description";
      comboBoxSalePriceType.ValueMember = "OA_SalePriceTypesID";

      try
      {
        // Any exception from an unmatched value is ignored, as in FillStatus.
        comboBoxSalePriceType.SelectedValue = MySupplyOperation.OA_SalePriceTypesID;
      }
      catch { }
    }

    private void SetPosition()
    {
      // An UpdateAction of 0 skips positioning.
      if (UpdateAction == 0)
      {
        return;
      }

      int ind;

      // Переміщення по рядку в грід у випадку проводки з управлінським обліком
      if (OA_ManagerialEntriesIDForSetCursor != 0)
      {
        ind = MyORIS_Tools.FindInDataTable(dataTreeGridViewItems.SourceDataTable, "OA_ManagerialEntriesID", OA_ManagerialEntriesIDForSetCursor.ToString(), 0);
        if (ind != -1)
        {
          // Column -1 is passed, so only the row is chosen.
          dataTreeGridViewItems.SetCurrentCell(-1, ind);
        }
      }

      // Переміщення по рядку в грід у випадку проводки з бух. обліком
      if (OA_EntriesIDForSetCursor != 0)
      {
        ind = MyORIS_Tools.FindInDataTable(dataTreeGridViewItems.SourceDataTable, "OA_EntriesID", OA_EntriesIDForSetCursor.ToString(), 0);
        if (ind != -1)
        {
          dataTreeGridViewItems.SetCurrentCell(-1, ind);
        }
      }
    }

    private void FormSupplyOperationUpdate_FormClosing(object sender, FormClosingEventArgs e)
    {
      // With unsaved changes the user must confirm; declining cancels the close and leaves the
      // form open with its state untouched.
      if (_dirtyTracker.IsDirty && !MyVELVETRO_Tools.MessageAreYouSure(MyDORVOTRO_Interface, this.Text))
      {
        e.Cancel = true;
        return;
      }

      // The grid style and form options are saved on every close that is not cancelled, whether or
      // not anything was saved.
      dataTreeGridViewItems.SaveGridStyle();

      //для встановлення значень контролів форми
      MyVELVETRO_Tools.SaveFormOptionsInToUI(this, this.Name, MyDORVOTRO_Interface);
      FormAlreadyActivated = false;
      _dirtyTracker.IsDirty = false;
    }

    private void FormSupplyOperationUpdate_KeyDown(object sender, KeyEventArgs e)
    {
      // Escape and Enter act only when DetectFocusOnFormControll allows it. Enter calls the OK
      // handler directly with null arguments when the OK button is enabled.
      if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
      {
        Close();
        return;
      }

      if ((e.KeyCode == Keys.Return) && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
      {
        if (buttonOK.Enabled)
          buttonOK_Click(null, null);
        return;
      }

      if (e.Alt)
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

    // Виконавець
    private void oucComboButtonSupplier_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
    {
      // The dropdown holds a single entry, the owner name from the OA_Parameters row with ID 1.
      if (e.FillComboListValueNeeded)
      {
        e.ComboList.Clear();
        e.ComboList.Rows.Add(MyORIS_Tools.GetValue("OwnerName", "OA_Parameters", "[OA_ParametersID]=1",
          ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
      }
      else
        if (e.ButtonClicked)
        {
          // The owner form opens as a modal dialog; only an OK result copies its values.
          FormOwner ShowOwnerForm = new FormOwner(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface);
          if (ShowOwnerForm.ShowDialog() == DialogResult.OK)
          {
            // The previous VAT type is kept so a change can be detected after the new one is
            // applied.
            int VATType = MySupplyOperation.OwnerVATType;
            MySupplyOperation.OwnerVATType = ShowOwnerForm.OwnerVATType;
            textBoxSupplierVATType.Text = VATTypes[ShowOwnerForm.OwnerVATType + 1];
            oucComboButtonSupplier.textBox1.Text = ShowOwnerForm.OwnerName;

            // The address ID is reset to 0 because the address text now comes from the owner
            // record rather than a stored address row.
            MySupplyOperation.SupplierAddressesID = 0;
            MySupplyOperation.SupplierAddress = ShowOwnerForm.OwnerAddress;

            string CityName = "";
            CityName = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + ShowOwnerForm.CityID.ToString(),
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            // The city name is prefixed when present. For example, city "Lviv" and address "Main
            // St 1" give "Lviv, Main St 1"; an empty city leaves just the address.
            oucComboButtonSupplierAddress.textBox1.Text = CityName + (string.IsNullOrWhiteSpace(CityName) ? "" : ", ") +
              ShowOwnerForm.OwnerSelectedAddress;

            if (VATType != ShowOwnerForm.OwnerVATType)
            {
              DialogResult MyDialogResult =
                MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", "Receiver VAT type has been changed. Change the price to the items in the operation?",
                "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

              // Both Yes and Ignore trigger the recalculation of item VAT rates in this path.
              if (MyDialogResult == DialogResult.Yes || MyDialogResult == DialogResult.Ignore)
              {
                MySupplyOperation.RecalculateVATRate();
              }
            }

            dataTreeGridViewItems.treeGridView1.Refresh();
          }
        }
        else
        {
          // Return or Tab reloads the owner from the database instead of using a dialog. The
          // address lookup reads Rows[0], so it expects OA_Parameters to return at least one row.
          if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
          {
            int VATType = MySupplyOperation.OwnerVATType;

            OA_BusinessObject.Owner OwnerObject = new OA_BusinessObject.Owner();
            OwnerObject.Get(ActiveDatabase, true);

            MySupplyOperation.OwnerVATType = (int)OwnerObject.VATType;
            textBoxSupplierVATType.Text = VATTypes[MySupplyOperation.OwnerVATType + 1];
            oucComboButtonSupplier.textBox1.Text = OwnerObject.Name;

            MySupplyOperation.SupplierAddressesID = 0;

            DataTable Tab1 = new DataTable();
            MyORIS_Tools.FillDataTableFromDatabase("SELECT [OwnerAddress],[OA_CityID] FROM [OA_Parameters]", Tab1,
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            string CityName = "";
            CityName = MyORIS_Tools.GetValue("Name", "OA_City", "OA_CityID=" + Tab1.Rows[0]["OA_CityID"].ToString(),
            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

            oucComboButtonSupplierAddress.textBox1.Text = CityName + (string.IsNullOrWhiteSpace(CityName) ? "" : ", ") +
              Tab1.Rows[0]["OwnerAddress"].ToString();

            if (VATType != (int)OwnerObject.VATType)
            {
              // Unlike the button path, only a Yes answer triggers the recalculation here.
              if (MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", "Receiver VAT type has been changed. Change the price to the items in the operation?",
                  "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
              {
                MySupplyOperation.RecalculateVATRate();
              }
            }

            dataTreeGridViewItems.treeGridView1.Refresh();
          }
        }
    }

    //вхідний документ отримано від
    private void oucComboButtonReceiverCode_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
    {
      if (e.FillComboListValueNeeded)
      {
        e.ComboList.Clear();

        // The typed text is upper-cased and escaped for LIKE with '╚' as the escape character.
        // Typing "ab" matches codes starting with AB or names containing AB, capped at
        // ComboButtonListItemsCount rows and sorted by Code.
        if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
            "UPPER([ViewOA_DebitorCreditors].[Code]) Like N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonReceiverCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR " +
            "UPPER([ViewOA_DebitorCreditors].[Name]) Like N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonReceiverCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Code]"))
        {
          MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
          return;
        }

        for (int i = 0; i < ListForBrows.Rows.Count; i++)
        {
          // Each dropdown row holds the display text "Code - Name", then the code, then the
          // debitor/creditor ID.
          e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"] + " - " + ListForBrows.Rows[i]["Name"],
            ListForBrows.Rows[i]["Code"].ToString(),
            ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString());
        }
      }
      else
        if (e.ButtonClicked)
        {
          // The picker opens on the current receiver. SelectedIDs is comma-separated, and only its
          // first ID is used.
          FormDebitorCreditors ShowForm = new FormDebitorCreditors(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
            MySupplyOperation.ReceiverID.ToString(), "", "", true);
          if (ShowForm.ShowDialog() == DialogResult.OK)
          {
            string[] SA = ShowForm.SelectedIDs.Split(',');
            if (SA.Length >= 0)
            {
              MySupplyOperation.ReceiverID = MyORIS_Tools.GetIntValue(SA[0]);
              ShowReceiverInfo();
            }
          }
        }
        else
        {
          if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
          {
            // The Tag holds the ID of the entry chosen in the dropdown; an empty Tag clears the
            // receiver to 0.
            if (oucComboButtonReceiverCode.Tag != "")
            {
              MySupplyOperation.ReceiverID = MyORIS_Tools.GetIntValue(oucComboButtonReceiverCode.Tag);
            }
            else
            {
              MySupplyOperation.ReceiverID = 0;
            }

            ShowReceiverInfo();
          }
          else
            if (e.PressedKey == Keys.Escape)
          {
            // Escape puts the Tag back to the receiver already stored, discarding the pending
            // choice.
            oucComboButtonReceiverCode.Tag = MySupplyOperation.ReceiverID.ToString();
          }

          // This runs for every key in this branch, so the fields always redisplay what
          // MySupplyOperation holds.
          ShowReceiverInfo();
        }
    }

    //показуємо інфо про отримувача
    private void ShowReceiverInfo()
    {
      // Receiver and buyer fields are taken from MySupplyOperation, and the Tag is synced to
      // ReceiverID. The city is read separately from the DebitorCreditor record to prefix the
      // address.
      oucComboButtonReceiverCode.textBox1.Text = MySupplyOperation.ReceiverCode;
      textBoxReceiverName.Text = MySupplyOperation.ReceiverName;
      oucComboButtonReceiverCode.Tag = MySupplyOperation.ReceiverID.ToString();

      oucComboButtonBuyerCode.textBox1.Text = MySupplyOperation.BuyerCode;
      textBoxBuyerName.Text = MySupplyOperation.BuyerName;
      string CityName = "";
      DebitorCreditor debitorCreditorObject = new DebitorCreditor();
      debitorCreditorObject.Get(MyORIS_Tools.GetIntValue(MySupplyOperation.ReceiverID.ToString()), ActiveDatabase, true);
      CityName = debitorCreditorObject.CityName;

      oucComboButtonReceiverAddress.textBox1.Text = CityName + (string.IsNullOrWhiteSpace(CityName) ? "" : ", ") +
        MySupplyOperation.ReceiverAddress;
    }

    /// <summary>
    /// Clips Length so the slice ends at the string's end: "abcdef" with start 4 and length 5
    /// becomes length 2 and gives "ef". A non-positive length, or any exception such as a null
    /// string or a start beyond the end, yields "".
    /// </summary>
    private string SafeSubstring(string src, int Startindex, int Length)
    {
      string RES = "";
      try
      {
        if (Startindex + Length > src.Length)
          Length = src.Length - Startindex;

        if (Length > 0)
          RES = src.Substring(Startindex, Length);
      }
      catch { }

      return RES;
    }

    #region items
    //заповнення таблиці товарів
    private void SetItems()
    {
      // Turns on insert, update, delete, find and style for the item grid before binding it.
      dataTreeGridViewItems.EnableInsert = true;
      dataTreeGridViewItems.EnableUpdate = true;
      dataTreeGridViewItems.EnableDelete = true;
      dataTreeGridViewItems.EnableFined = true;
      dataTreeGridViewItems.EnableStyle = true;
      dataTreeGridViewItems.DLL_NameForTranslate = GetType().Namespace;
      // The grid is bound to MySupplyOperation.ItemsView, with its layout stored under the form
      // name plus "/SupplyOperation".
      dataTreeGridViewItems.SetDataSourse(MySupplyOperation.ItemsView, ActiveDatabase,
        null, "ViewOA_SupplyOperationItems", this.Name + "/SupplyOperation", MyDORVOTRO_Interface, "", "");
    }

    //додавання товару (послуги) з номенклатурного довідника
    private void toolStripButtonAddNewItem_Click(object sender, EventArgs e)
    {
      // Adding, editing and deleting items are handed to the grid control, which works on the
      // bound ItemsView.
      dataTreeGridViewItems.InsertNewRecord();
    }

    //корегування даних товару (послуги) з номенклатурного довідника
    private void toolStripButtonUpdateItem_Click(object sender, EventArgs e)
    {
      dataTreeGridViewItems.StartEditing();
    }

    //видалення товару (послуги) з номенклатурного довідника
    private void toolStripButtonDeleteItem_Click(object sender, EventArgs e)
    {
      // Only the records marked in the grid are removed.
      dataTreeGridViewItems.DeleteMarkedRecords();
    }
    #endregion
  }
}
