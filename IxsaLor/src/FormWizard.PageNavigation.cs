/*
 * Copies values from rows of WizardVariablesAndTablesForShow into the wizard's prompt controls,
 * chooses which tab page to show, and handles the Forward and Backward buttons. SetValueToVarible
 * reads a row's object type and variable name, then finds the control array for that type and
 * matches a control by Name. It either hands the value to a Receive* method or writes it into the
 * row's "Value" column and into the control itself. SetTabPage picks a tab from CurrentWizardPage
 * when CurrentWizardPageFromVBS is set, and from NextPage otherwise. It clamps the result to the
 * tab range and then focuses a named control through SetFocusOnObjest. The button handlers set
 * CurrentPage and NextPage, clear CurrentWizardPageFromVBS so that SetTabPage later reads
 * NextPage, and raise OnUpdateStatus with a "current-next" ReturnCode.
 */
using System;
using System.Windows.Forms;
using VELVETRO;
using GalmeBex;
using OA_InterfaceTools;
using OA_BusinessObject;

namespace IxsaLor
{
	public partial class FormWizard : Form
    {
        #region Methods
        /// <summary>
        /// Applies DefaultValue to the control bound to the given row of
        /// WizardVariablesAndTablesForShow. The row's "Objectype" column selects the branch, and
        /// its "VariableName" column is compared with control Name, or with the first Tag segment
        /// for labels. Items is only read by the ComboBox branch. If no control matches, or the
        /// type has no case, nothing changes, not even the row.
        /// </summary>
        public void SetValueToVarible(int WizardVariablesAndTablesForShowIndex, string DefaultValue, string Items = "")
        {
            string Objectype = WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["Objectype"].ToString();
            string ObjectName = WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["VariableName"].ToString();
            // The row index is passed as the WizardPage argument of every Receive* call, so a
            // Receive* call gets the row position rather than a tab number.
            int WizardPage = WizardVariablesAndTablesForShowIndex;

            // Stays -1 when no control matches. When a control does match, it holds that control's
            // position in oucComboButtonPrompt and is passed to the Receive* method.
            int Index = -1;
            switch (Objectype)
            {
			case "Account":
			case "Balances":
				// These lookup loops do not stop at the first match, so every combo button with
				// this Name gets its own Receive* call. Account and Balances share one branch and
				// pass "0" as a string, while most other lookup types pass the integer 0.
				for (int i = 0; i < oucComboButtonPrompt.Length; i++)
				{
					if (oucComboButtonPrompt[i].Name == ObjectName)
					{
                        Index = i;
						ReceiveAccount(WizardPage, Index, "0", DefaultValue, true);
					}
				}
				break;
			case "Banks": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveBank(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "CashflowCategories": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveCashflowCategories(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "CashFlowAccounts":
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveCashFlowAccounts(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
            case "Comments": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveComments(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "City": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveCity(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "Country": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveCountry(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "CostCentre": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveCostCentre(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "CostUnit": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveCostUnit(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "Currency": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveCurrency(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "Departments": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveDepartments(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "EmployeeDepartment": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveEmployeeDepartment(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "Gender": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveGender(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "Employee":
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        // For Employee, the default is converted with GetIntValue and passed in
                        // the third argument, with an empty string in the fourth. This is the
                        // reverse of the Banks-style branches, so here DefaultValue is treated as
                        // a numeric key. Vehicles, Item, ItemsBalances, ItemGroup,
                        // ManufacturingExecutionOrder, Manufacturers and DebitorCreditorGroup
                        // follow the same pattern.
                        ReceiveEmployee(WizardPage, Index, MyORIS_Tools.GetIntValue(DefaultValue), "", true);
                    }
                }
                break;
			case "DebitorCreditor":
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveDebitorCreditor(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "Organization": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveOrganization(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "Person": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceivePerson(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "StockUnits": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveStockUnits(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "TransactionTypes": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveTransactionTypes(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "Users": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveUsers(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "Vehicles":
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveVehicles(WizardPage, Index, MyORIS_Tools.GetIntValue(DefaultValue), "", true);
                    }
                }
                break;
			case "CostCentreGroup": 
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveCostCentreGroup(WizardPage, Index, 0, DefaultValue, true);
                    }
                }
                break;
			case "Item":
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveItem(WizardPage, Index, MyORIS_Tools.GetIntValue(DefaultValue), "", true);
                    }
                }
                break;
			case "ItemsBalances":
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveItemsBalances(WizardPage, Index, MyORIS_Tools.GetIntValue(DefaultValue), "", true);
                    }
                }
                break;
			case "ItemGroup":
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveItemGroup(WizardPage, Index, MyORIS_Tools.GetIntValue(DefaultValue), "", true);
                    }
                }
                break;
			case "ManufacturingExecutionOrder":
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveManufacturingExecutionOrder(WizardPage, Index, MyORIS_Tools.GetIntValue(DefaultValue), "", true);
                    }
                }
                break;
			case "Manufacturers":
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveManufacturers(WizardPage, Index, MyORIS_Tools.GetIntValue(DefaultValue), "", true); 
                    }
                }
                break;
			case "DebitorCreditorGroup":
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceiveDebitorCreditorGroup(WizardPage, Index, MyORIS_Tools.GetIntValue(DefaultValue), "", true);
                    }
                }
                break;
			// A generic combo button has no fixed source, so the row also supplies the text-box
			// and label field names, the view name and the ID field name that go to
			// ReceivComboButton with the default.
			case "ComboButton":
                for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                {
                    if (oucComboButtonPrompt[i].Name == ObjectName)
                    {
                        Index = i;
                        ReceivComboButton(WizardPage, Index, DefaultValue, "", true
                            , WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["TextBoxFieldNames"].ToString()
                            , WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["LableFieldNames"].ToString()
                            , WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["ViewName"].ToString()
                            , WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["IDFieldName"].ToString());
                    }
                }
                break;
			// Table rows are accepted but nothing is assigned for them here.
			case "Table": break;
            case "Message":
                // Message labels are matched on the first comma-separated part of their Tag, not
                // on Name. For example, a Tag of "Msg1,Left" matches the variable name "Msg1".
                // Every matching label is renewed, and the row's Value is not touched.
                for (int i=0; i<Labels.Length; i++) 
                {
                    string[] Tags = Labels[i].Tag.ToString().Split(',');
                    if (Tags[0] == ObjectName)
                    {
                        RenewMessage(i, DefaultValue);
                    }
                }
                break;
            // Amount returns after the first matching control, so only one numeric box and the
            // row's Value are updated. The TextBox, DateTimePicker and CheckBox branches below
            // keep looping and update every control with the same Name.
            case "Amount":
                for (int i = 0; i < oucNumericTextBoxPrompt.Length; i++)
                {
                    if (oucNumericTextBoxPrompt[i].Name == ObjectName)
                    {
                        WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["Value"] = DefaultValue;
                        oucNumericTextBoxPrompt[i].oucNumericTextBox1.numericTextBox1.Text = DefaultValue;
                        return;
                    }
                }
                break;
			case "TextBox":
                for (int i = 0; i < oucTextBoxPrompt.Length; i++)
                {
                    if (oucTextBoxPrompt[i].Name == ObjectName)
                    {
                        WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["Value"] = DefaultValue;
                        oucTextBoxPrompt[i].oucTextBoxButton1.textBox1.Text = DefaultValue;
                    }
                }
                break;
			case "DateTimePicker":
                for (int i = 0; i < oucDateTimePickerPrompt.Length; i++)
                {
                    if (oucDateTimePickerPrompt[i].Name == ObjectName)
                    {
                        WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["Value"] = DefaultValue;
                        // DefaultValue must be text that DateTime.Parse accepts. This branch has
                        // no catch, so an unparsable value throws out of SetValueToVarible after
                        // "Value" has already been written. The same converted date goes to both
                        // the row's ValueDateTime column and the picker.
                        WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["ValueDateTime"] = MyORIS_Tools.GetDateTimeValue(DateTime.Parse(DefaultValue), true);
                        oucDateTimePickerPrompt[i].oucDateTimePicker1.dateTimePicker1.Value = MyORIS_Tools.GetDateTimeValue(DateTime.Parse(DefaultValue), true);
                    }
                }
                break;
			case "CheckBox":
                for (int i = 0; i < oucCheckBoxPrompt.Length; i++)
                {
                    if (oucCheckBoxPrompt[i].Name == ObjectName)
                    {
                        WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["Value"] = DefaultValue;
                        // The row keeps the raw text, and the check box gets the GetBooleanValue
                        // conversion of it.
                        oucCheckBoxPrompt[i].checkBox1.Checked = MyORIS_Tools.GetBooleanValue(DefaultValue);
                    }
                }
                break;
			// Items is a slash-separated list that replaces the combo's contents; an empty Items
			// keeps the current list. DefaultValue is a zero-based index, so Items
			// "Red/Green/Blue" with DefaultValue "1" fills three entries and selects Green. An
			// out-of-range index throws inside the try and is swallowed, which leaves the row's
			// Value already set and the selection unchanged.
			case "ComboBox":
                for (int i = 0; i < oucComboBoxPrompt.Length; i++)
                {
                    if (oucComboBoxPrompt[i].Name == ObjectName)
                    {
                        try
                        {
                            WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["Value"] = DefaultValue;
                            // Clearing happens only when a new list is supplied, so a call that
                            // passes only a default can reselect within the items loaded earlier.
                            if (Items != "")
                            {

                                oucComboBoxPrompt[i].oucComboBox1.comboBox1.Items.Clear();

                                string[] Temp = Items.Split('/');
                                for (int k = 0; k < Temp.Length; k++)
                                {
                                    oucComboBoxPrompt[i].oucComboBox1.comboBox1.Items.Add(Temp[k]);
                                }
                            }
                            oucComboBoxPrompt[i].oucComboBox1.comboBox1.SelectedIndex = MyORIS_Tools.GetIntValue(DefaultValue);
                        }
                        catch
                        { }
                    }
                }
                break;
			case "RadioButton":
                for (int i = 0; i < oucRadioButtonPrompt.Length; i++)
                {
                    if (oucRadioButtonPrompt[i].Name == ObjectName)
                    {
                        try
                        {
                            WizardVariablesAndTablesForShow.Rows[WizardVariablesAndTablesForShowIndex]["Value"] = DefaultValue.ToString();
                            // Radio values are one-based: "1" checks RadioButtons[0], and "3"
                            // checks RadioButtons[2]. "0" or a number past the end gives an
                            // invalid index, and that exception is caught silently. The method
                            // then returns after the first matching prompt in either case.
                            oucRadioButtonPrompt[i].RadioButtons[(MyORIS_Tools.GetIntValue(DefaultValue) - 1)].Checked = true;
                        }
                        catch
                        { }
                        return;
                    }
                }
                break;
            // The file-dialog branches only fill the text box; unlike the other input types, the
            // row's "Value" column is not updated.
            case "OpenFileDialog":
                for (int i = 0; i < oucOpenFileDialogPrompt.Length; i++)
                {
                    if (oucOpenFileDialogPrompt[i].Name == ObjectName)
                    {
                        oucOpenFileDialogPrompt[i].oucTextBoxButton1.textBox1.Text = DefaultValue;
                    }
                }
                break;
            case "SaveFileDialog":
                for (int i = 0; i < oucSaveFileDialogPrompt.Length; i++)
                {
                    if (oucSaveFileDialogPrompt[i].Name == ObjectName)
                    {
                        oucSaveFileDialogPrompt[i].oucTextBoxButton1.textBox1.Text = DefaultValue;
                    }
                }
                break;
            case "ProgressBar":
                for (int i = 0; i < oucProgressBars.Length; i++)
                {
                    if (oucProgressBars[i].Name == ObjectName)
                    {
                        // DefaultValue has three forms: a plain number sets the bar's Value,
                        // "Text=..." sets the prompt label, and "Max=..." sets the Maximum. The
                        // Text= and Max= forms are only looked for when GetIntValue yields 0 for
                        // the whole string.
                        int ProgressValue = MyORIS_Tools.GetIntValue(DefaultValue);
                        if (ProgressValue == 0)
                        {
                            int Index1 = DefaultValue.IndexOf("Text=");
                            if (Index1 != -1)
                            {
                                // Skips the five characters of "Text=". For example, "Text=Loading
                                // data" sets the label to "Loading data". The bar itself is not
                                // refreshed on this path.
                                oucProgressBars[i].labelPrompt.Text = DefaultValue.Substring(Index1 + 5);
                                return;
                            }
                            else
                            {
                                int Index2 = DefaultValue.IndexOf("Max=");
                                if (Index2 != -1)
                                {
                                    try
                                    {
                                        // Skips the four characters of "Max=", so "Max=250" sets
                                        // Maximum to 250. If the new maximum is refused, the
                                        // exception is swallowed and the bar is still refreshed.
                                        oucProgressBars[i].progressBar1.Maximum = MyORIS_Tools.GetIntValue(DefaultValue.Substring(Index2 + 4));
                                    }
                                    catch
                                    { }
                                    oucProgressBars[i].progressBar1.Refresh();
                                    return;
                                }
                            }
                        }
                        try
                        {
                            // Reached for a numeric value, and also for a zero that matched
                            // neither prefix, which sets the bar to 0. A value outside the bar's
                            // Minimum–Maximum range makes ProgressBar throw; that exception is
                            // caught and the old value stays.
                            oucProgressBars[i].progressBar1.Value = MyORIS_Tools.GetIntValue(DefaultValue);
                        }
                        catch
                        { }
                        oucProgressBars[i].Refresh();
                        return;
                    }
                }
                break;
            }
        }
        /// <summary>
        /// Shows the tab the wizard should be on and moves focus to a requested control. Page
        /// numbers here are one-based and tab indexes are zero-based, so page N selects index N-1.
        /// Values below 1 select the first tab, and values past the end select the last tab.
        /// ReturnCode is cleared so an older "current-next" code is not read again.
        /// </summary>
        public void SetTabPage()
        {
            // Runs first so the button states match the tab that was selected before the new
            // selection is applied. The tab control's SelectedIndexChanged handler updates them
            // again if the index actually changes.
            HideEnableButtons();
            ReturnCode = "";


            string FocusObject = "";
            string FocusVariable = "";
            int PageNumber = 0;
            // When the page comes from the script, CurrentWizardPage is either a plain page number
            // such as "3" or "Object:Variable:Page". The part after the last colon is the page,
            // and the parts before it name the control to focus.
            if (CurrentWizardPageFromVBS)
            {
                int Page = -1;
                int SeperatorPos = -1;
                try
                {
                    // The try blocks cover a null CurrentWizardPage: SeperatorPos then stays -1
                    // and Page stays -1, so the NextPage fallback below is used.
                    SeperatorPos = CurrentWizardPage.LastIndexOf(':');
                }
                catch { }
                try
                {
                    Page = MyORIS_Tools.GetIntValue(CurrentWizardPage);
                }
                catch { }
                if (SeperatorPos != -1)
                {
                    // Despite its name, CommaPos is the first colon. For "TextBox:CustomerName:2",
                    // the first colon is at 7 and the last at 20, which gives FocusObject
                    // "TextBox", FocusVariable "CustomerName" and page 2. With a single colon, as
                    // in "Name:2", both positions are equal, so FocusObject is "Name" and
                    // FocusVariable is empty.
                    int CommaPos = CurrentWizardPage.IndexOf(':');

                    // int.Parse sits outside any try, so text after the last colon that is not an
                    // integer throws out of SetTabPage. This branch does not update NextPage,
                    // unlike the plain-number branch below.
                    PageNumber = int.Parse(CurrentWizardPage.Substring(SeperatorPos + 1));
                    if (CommaPos != -1)
                    {
                        FocusObject = CurrentWizardPage.Substring(0, CommaPos);
                        FocusVariable = CurrentWizardPage.Substring(CommaPos + 1, SeperatorPos - CommaPos - 1);
                    }
                    if (PageNumber <= 0)
                    {
                        tabControl1.SelectedIndex = 0;
                    }
                    else if (PageNumber > tabControl1.TabPages.Count)
                    {
                        // Clamping example: page 5 with three tabs selects index 2, the last tab.
                        tabControl1.SelectedIndex = tabControl1.TabPages.Count - 1;
                    }
                    else
                    {
                        tabControl1.SelectedIndex = PageNumber - 1;
                    }
                    
                }
                else if (Page > 0)
                {
                    if (Page <= 0)
                    {
                        tabControl1.SelectedIndex = 0;
                    }
                    else if (Page > tabControl1.TabPages.Count)
                    {
                        tabControl1.SelectedIndex = tabControl1.TabPages.Count - 1;
                    }
                    else
                    {
                        tabControl1.SelectedIndex = Page - 1;
                    }
                    // Stores the script's page in NextPage so that later fallbacks and button
                    // handling start from the page actually shown.
                    NextPage = Page;
                }
                else
                {
                    // Neither a colon form nor a positive number was given, so the page last set
                    // by the Forward or Backward buttons, or by an earlier plain number, is used.
                    if (NextPage <= 0)
                    {
                        tabControl1.SelectedIndex = 0;
                    }
                    else if (NextPage > tabControl1.TabPages.Count)
                    {
                        tabControl1.SelectedIndex = tabControl1.TabPages.Count - 1;
                    }
                    else
                    {
                        tabControl1.SelectedIndex = NextPage - 1;
                    }
                }
            }
            else
            {
                if (NextPage <= 0)
                {
                    tabControl1.SelectedIndex = 0;
                }
                else if (NextPage > tabControl1.TabPages.Count) 
                {
                    tabControl1.SelectedIndex = tabControl1.TabPages.Count - 1;
                }
                else
                {
                    tabControl1.SelectedIndex = NextPage - 1;
                }
            }
            // PreviousPage is compared with the zero-based SelectedIndex. When the wizard stays on
            // that page, RestoreButtonsStatus runs; this pairs with the SaveButtonsStatus calls
            // made by the Forward and Backward handlers before they disable the buttons.
            if (PreviousPage == tabControl1.SelectedIndex)
            {
                RestoreButtonsStatus();
            }
            // FocusObject and FocusVariable stay empty unless a colon form was parsed. An empty
            // object type matches no case, so no focus change happens.
            SetFocusOnObjest(FocusObject, FocusVariable);
            if (oucTablePrompt != null)
            {
                // oucTablePrompt may be null when the wizard has no table prompts. Otherwise the
                // selection in each table's grid is cleared after the page switch.
                for (int i = oucTablePrompt.Length - 1; i >= 0; i--)
                {
                    oucTablePrompt[i].dataTreeGridView1.ClearSelectedCellsIndexes();
                }
            }
        }
        /// <summary>
        /// Finds the first control of the given object type whose Name equals FocusVariable,
        /// optionally flags it as required, focuses it and returns. AlarmReqiured defaults to
        /// false, and SetTabPage calls this without it. The Message, DateTimePicker, Button and
        /// DPCC branches never raise the alarm, even when it is requested.
        /// </summary>
        private void SetFocusOnObjest(string FocusObject, string FocusVariable, bool AlarmReqiured = false)
        {
            switch (FocusObject)
            {
                case "Account":
                case "Banks":
                case "CashflowCategories":
                case "CashFlowAccounts":
                case "Comments":
                case "City":
                case "Country":
                case "CostCentre":
                case "CostUnit":
                case "Currency":
                case "Departments": 
                case "EmployeeDepartment":
                case "Gender":
                case "Employee":
                case "Item":
                case "ItemsBalances":
                case "Balances":
                case "ItemGroup":
                case "ManufacturingExecutionOrder":
                case "Manufacturers":
                case "DebitorCreditor":
                case "DebitorCreditorGroup":
                case "Organization":
                case "Person":
                case "StockUnits":
                case "TransactionTypes":
                case "Users":
                case "Vehicles":
                case "CostCentreGroup":
                case "ComboButton":
                    // Every lookup-style type, together with the generic ComboButton, lives in the
                    // single oucComboButtonPrompt array, so one search covers all of them.
                    for (int i = 0; i < oucComboButtonPrompt.Length; i++)
                    {
                        if (oucComboButtonPrompt[i].Name == FocusVariable)
                        {
                            if (AlarmReqiured)
                            {
                                // The combo button's alarm call takes an explicit true, while the
                                // other prompt types use a parameterless AlarmIsReauired.
                                oucComboButtonPrompt[i].AlarmIsReaqired(true);
                            }
                            oucComboButtonPrompt[i].Focus();
                            return;
                        }
                    }
                    break;
                case "Message":
                    for (int i = 0; i < Labels.Length; i++)
                    {
                        // Labels are matched the same way as in SetValueToVarible, by the first
                        // comma-separated part of their Tag.
                        string[] Tags = Labels[i].Tag.ToString().Split(',');
                        if (Tags[0] == FocusVariable)
                        {
                            Labels[i].Focus();
                            return;
                        }
                    }
                    break;
                case "Amount":
                    for (int i = 0; i < oucNumericTextBoxPrompt.Length; i++)
                    {
                        if (oucNumericTextBoxPrompt[i].Name == FocusVariable)
                        {
                            if (AlarmReqiured)
                            {
                                oucNumericTextBoxPrompt[i].AlarmIsReauired();
                            }
                            oucNumericTextBoxPrompt[i].Focus();
                            return;
                        }
                    }
                    break;
                case "TextBox":
                    for (int i = 0; i < oucTextBoxPrompt.Length; i++)
                    {
                        if (oucTextBoxPrompt[i].Name == FocusVariable)
                        {
                            if (AlarmReqiured)
                            {
                                oucTextBoxPrompt[i].AlarmIsReauired();
                            }
                            oucTextBoxPrompt[i].Focus();
                            return;
                        }
                    }
                    break;
                case "DateTimePicker":
                    for (int i = 0; i < oucDateTimePickerPrompt.Length; i++)
                    {
                        if (oucDateTimePickerPrompt[i].Name == FocusVariable)
                        {
                            oucDateTimePickerPrompt[i].Focus();
                            return;
                        }
                    }
                    break;
                case "CheckBox":
                    for (int i = 0; i < oucCheckBoxPrompt.Length; i++)
                    {
                        if (oucCheckBoxPrompt[i].Name == FocusVariable)
                        {
                            if (AlarmReqiured)
                            {
                                oucCheckBoxPrompt[i].AlarmIsReauired();
                            }
                            oucCheckBoxPrompt[i].Focus();
                            return;
                        }
                    }
                    break;
                case "RadioButton":
                    for (int i = 0; i < oucRadioButtonPrompt.Length; i++)
                    {
                        if (oucRadioButtonPrompt[i].Name == FocusVariable)
                        {
                            if (AlarmReqiured)
                            {
                                oucRadioButtonPrompt[i].AlarmIsReauired();
                            }
                            oucRadioButtonPrompt[i].Focus();
                            return;
                        }
                    }
                    break;
                // Buttons and DPCC prompts can receive focus here, but SetValueToVarible has no
                // case that assigns values to them.
                case "Button":
                    for (int i = 0; i < oucButton.Length; i++)
                    {
                        if (oucButton[i].Name == FocusVariable)
                        {
                            oucButton[i].Focus();
                            return;
                        }
                    }
                    break;
                case "ComboBox":
                    for (int i = 0; i < oucComboBoxPrompt.Length; i++)
                    {
                        if (oucComboBoxPrompt[i].Name == FocusVariable)
                        {
                            if (AlarmReqiured)
                            {
                                oucComboBoxPrompt[i].AlarmIsReauired();
                            }
                            oucComboBoxPrompt[i].Focus();
                            return;
                        }
                    }
                    break;
                case "DPCC":
                    for (int i = 0; i < oucDPCCPrompt.Length; i++)
                    {
                        if (oucDPCCPrompt[i].Name == FocusVariable)
                        {
                            oucDPCCPrompt[i].Focus();
                            return;
                        }
                    }
                    break;
                case "OpenFileDialog":
                    for (int i = 0; i < oucOpenFileDialogPrompt.Length; i++)
                    {
                        if (oucOpenFileDialogPrompt[i].Name == FocusVariable)
                        {
                            if (AlarmReqiured)
                            {
                                oucOpenFileDialogPrompt[i].AlarmIsReauired();
                            }
                            oucOpenFileDialogPrompt[i].Focus();
                            return;
                        }
                    }
                    break;
                case "SaveFileDialog":
                    for (int i = 0; i < oucSaveFileDialogPrompt.Length; i++)
                    {
                        if (oucSaveFileDialogPrompt[i].Name == FocusVariable)
                        {
                            if (AlarmReqiured)
                            {
                                oucSaveFileDialogPrompt[i].AlarmIsReauired();
                            }
                            oucSaveFileDialogPrompt[i].Focus();
                            return;
                        }
                    }
                    break;
            }
        }

        #region Wizard Form Events
        /// <summary>
        /// Clears ReturnCode each time the form becomes active, so a page-move code from before
        /// activation is not reported twice.
        /// </summary>
        private void FormWizard_Activated(object sender, System.EventArgs e)
        {
            ReturnCode = "";
        }
        /// <summary>
        /// Moves forward one page by reporting it rather than switching tabs here. If
        /// IsSomeObjectEmty reports a missing input, the handler returns before any button, dirty
        /// flag or page state changes.
        /// </summary>
        private void buttonForward_Click(object sender, EventArgs e)
        {
            if (IsSomeObjectEmty())
            {
                return;
            }
            // The current button states are saved before the buttons are disabled, so
            // RestoreButtonsStatus can bring back the pre-click states rather than the disabled
            // ones.
            SaveButtonsStatus();
            DisableButtons();
            _dirtyTracker.IsDirty = true;
            // If the form was shown with ShowDialog, assigning a DialogResult ends that modal loop
            // and returns Ignore to the caller.
            DialogResult = DialogResult.Ignore;
            // Clearing this flag makes the next SetTabPage use NextPage instead of parsing
            // CurrentWizardPage.
            CurrentWizardPageFromVBS = false;
            CurrentPage = tabControl1.SelectedIndex + 1;
            NextPage = CurrentPage + 1;
            // CurrentPage is one-based. For example, on the second tab (index 1), CurrentPage is 2
            // and NextPage is 3, so ReturnCode becomes "2-3". That code is passed to
            // OnUpdateStatus inside ProgressEventArgs.
            ReturnCode = CurrentPage.ToString() + "-" + NextPage.ToString();
            ProgressEventArgs e1 = new ProgressEventArgs(ReturnCode);

            OnUpdateStatus(this, e1);
        }
        /// <summary>
        /// Mirrors the Forward handler without the empty-input check, so the user can always go
        /// back. For example, from the third tab (index 2), ReturnCode is "3-2". If SetTabPage
        /// later runs with NextPage 0, it clamps to the first tab.
        /// </summary>
        private void buttonBackward_Click(object sender, EventArgs e)
        {
            SaveButtonsStatus();
            DisableButtons();
            _dirtyTracker.IsDirty = true;
            DialogResult = System.Windows.Forms.DialogResult.Ignore;
            CurrentPage = tabControl1.SelectedIndex + 1;
            CurrentWizardPageFromVBS = false;
            NextPage = CurrentPage - 1;
            ReturnCode = CurrentPage.ToString() + "-" + NextPage.ToString();
            ProgressEventArgs e1 = new ProgressEventArgs(ReturnCode);

            OnUpdateStatus(this, e1);
        }
        #endregion

        #region Tab Pages Events.Begin
        /// <summary>
        /// Keeps the OK, Forward and Backward states in step whenever the user or the code changes
        /// the selected tab.
        /// </summary>
        void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			HideEnableButtons();
		}
		/// <summary>
		/// Enables buttons according to the tab's position: the first tab allows only Forward, the
		/// last allows OK and Backward, and any middle tab allows Forward and Backward. When
		/// PageCount is 1 or less, the buttons keep whatever states they already had. The first-tab
		/// test comes first, so a tab control with a single tab is treated as the first page.
		/// </summary>
		void HideEnableButtons()
		{
			if(PageCount > 1)
			{
				if (tabControl1.SelectedIndex == 0)
				{
					buttonOK.Enabled = false;
					buttonForward.Enabled = true;
					buttonBackward.Enabled = false;
				}
				else if (tabControl1.SelectedIndex == tabControl1.TabCount - 1)
				{
					buttonOK.Enabled = true;
					buttonForward.Enabled = false;
					buttonBackward.Enabled = true;
				}
				else
				{
					buttonOK.Enabled = false;
					buttonForward.Enabled = true;
					buttonBackward.Enabled = true;
				}
			}
		}
        #endregion

        #region buttonOK Events. Begin
        private void FormWizard_Resize(object sender, System.EventArgs e)
        {
        }
        #endregion
        #endregion
    }
}
