/*
 * Handles closing, keyboard shortcuts and relabelling of the wizard's prompt controls at run time.
 * On close, it asks for confirmation if tracked edits exist and the wizard was not completed. For
 * that dialog it switches the UI culture and input language to the interface language, then
 * switches them to InputLangName afterwards. It then defaults ReturnCode to "Cancel", saves grid
 * styles and form options, and raises OnUpdateStatus for every code except "Finish". Escape and
 * Enter are mapped to a cancelling close or the Forward/OK handlers, and ChangeObjectPrompt uses a
 * variable's object type to pick the control array holding its prompt.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using VELVETRO;
using System.Threading;
using System.Globalization;

namespace IxsaLor
{
    public partial class FormWizard : Form
    {

        private void FormWizardUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A null tracker, or one reporting no changes, skips the confirmation entirely.
            if (_dirtyTracker != null && _dirtyTracker.IsDirty)
            {
                // An empty code or "Cancel" means the wizard was not completed; any other code,
                // such as "Finish", closes without asking.
                if (ReturnCode == "" ||  ReturnCode == "Cancel")
                { 
                    if(ShowCloseAlert)
                    {
                        // The UI culture and keyboard layout are set to the interface language so
                        // the confirmation message appears in that language.
                        CultureInfo myCultureInfo = CultureInfo.CreateSpecificCulture(MyORIS_Interface.LanguageAbreviation);
                        Thread.CurrentThread.CurrentUICulture = myCultureInfo;
                        InputLanguage il1 = InputLanguage.FromCulture(myCultureInfo);
                        InputLanguage.CurrentInputLanguage = il1;
                        // If the user declines, the buttons are restored and e.Cancel keeps the
                        // form open; the return also skips saving and the status event below.
                        if (!MyVELVETRO_Tools.MessageAreYouSure(MyORIS_Interface, Text, true))
                        {
                            RestoreButtonsStatus();
                            e.Cancel = true;
                            return;
                        }
                        // Once the user confirms, the culture and input language are switched to
                        // the one named by InputLangName.
                        myCultureInfo = CultureInfo.CreateSpecificCulture(InputLangName);
                        Thread.CurrentThread.CurrentUICulture = myCultureInfo;
                        il1 = InputLanguage.FromCulture(myCultureInfo);
                        InputLanguage.CurrentInputLanguage = il1;
                    }
                }
            }

            // A close with no code set, for example from the title bar, is reported as "Cancel"
            // from here on.
            if (ReturnCode == "") ReturnCode = "Cancel";

            if (oucTablePrompt != null)
            {
                // Each table prompt saves its grid style; the empty catch keeps one failing grid
                // from stopping the rest or blocking the close.
                for (int x = 0; x < oucTablePrompt.Length; x++)
                    try { oucTablePrompt[x].dataTreeGridView1.SaveGridStyle(); }
                    catch { }
            }

            // Options are stored under the form Name and MacroName joined by a slash, e.g. Name
            // "A" with MacroName "B" gives "A/B".
            MyVELVETRO_Tools.SaveFormOptionsInToUI(this, Name + "/" + MacroName, MyORIS_Interface);

            // Every code except "Finish", including the defaulted "Cancel", is passed to
            // OnUpdateStatus subscribers through ProgressEventArgs.
            if (ReturnCode != "Finish")
            {
                ProgressEventArgs e2 = new ProgressEventArgs(ReturnCode);
                this.OnUpdateStatus(this, e2);
            }
        }

        private void FormWizardUpdate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // When the OK/Finish button is hidden, Escape does nothing.
                if (!ShowOKFinishButton)
                    return;

                // The close only happens when DetectFocusOnFormControll returns true for this
                // form.
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    // ReturnCode is set before Close, so FormClosing sees "Cancel" and can still
                    // ask for confirmation if there are unsaved edits.
                    ReturnCode = "Cancel";
                    this.Close();
                }
            }

            if (e.KeyCode == Keys.Enter)
            {
                if (MyVELVETRO_Tools.DetectFocusOnFormControll(this))
                {
                    // Forward takes precedence while it is visible; otherwise OK fires only if
                    // ShowOKFinishButton is set. In both cases focus moves to the button before
                    // its click handler runs, as with a mouse click.
                    if (buttonForward.Visible)
                    {
                        this.buttonForward.Focus();
                        this.buttonForward_Click(this, e);
                    }
                    else
                    {
                        if (ShowOKFinishButton)
                        {
                            this.buttonOK.Focus();
                            this.buttonOK_Click(this, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Page numbers in the table are compared against PageNumber - 1, so a caller passing 3
        /// matches rows stored with 2. With the defaults, it matches rows with an empty name on
        /// stored page 0. If no row matches, nothing changes.
        /// </summary>
        public void ChangeObjectPrompt(string VariableName = "", int PageNumber = 1, string pPrompt = "")
        {
            string myObjectPrompt = "";

            for (int i = 0; i < WizardVariablesAndTablesForShow.Rows.Count; i++)
            {
                if (WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() != VariableName) continue;
                if (MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString()) != PageNumber - 1) continue;
                myObjectPrompt = WizardVariablesAndTablesForShow.Rows[i]["Objectype"].ToString();
                // The first matching row decides the outcome: every branch returns, including
                // default, so later rows are never examined.
                switch (myObjectPrompt)
                {
                    // All of these lookup object types share the oucComboButtonPrompt array, so
                    // their prompts are found there by name.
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
                    case "DebitorCreditor":
                    case "Organization":
                    case "Person":
                    case "StockUnits":
                    case "TransactionTypes":
                    case "Users":
                    case "Vehicles":
                    case "CostCentreGroup":
                    case "Item":
                    case "ItemsBalances":
                    case "Balances":
                    case "ItemGroup":
                    case "ManufacturingExecutionOrder":
                    case "Manufacturers":
                    case "DebitorCreditorGroup":
                    case "ComboButton":
                        // A control is located by Name equal to VariableName, and only the first
                        // match is relabelled. If no control has that name, the call silently does
                        // nothing.
                        for (int k = 0; k < oucComboButtonPrompt.Length; k++)
                        {
                            if (oucComboButtonPrompt[k].Name != VariableName) continue;
                            oucComboButtonPrompt[k].labelPrompt.Text = pPrompt;
                            return;
                        }
                        return;
                    case "Table":
                        for (int k = 0; k < oucTablePrompt.Length; k++)
                        {
                            if (oucTablePrompt[k].Name != VariableName) continue;
                            oucTablePrompt[k].labelPrompt.Text = pPrompt;
                            return;
                        }
                        return;
                    // Message and Amount prompts both live in the numeric text box array.
                    case "Message":
                    case "Amount":
                        for (int k = 0; k < oucNumericTextBoxPrompt.Length; k++)
                        {
                            if (oucNumericTextBoxPrompt[k].Name != VariableName) continue;
                            oucNumericTextBoxPrompt[k].labelPrompt.Text = pPrompt;
                            return;
                        }
                        return;
                    case "TextBox":
                        for (int k = 0; k < oucTextBoxPrompt.Length; k++)
                        {
                            if (oucTextBoxPrompt[k].Name != VariableName) continue;
                            oucTextBoxPrompt[k].labelPrompt.Text = pPrompt;
                            return;
                        }
                        return;
                    case "DateTimePicker":
                        for (int k = 0; k < oucDateTimePickerPrompt.Length; k++)
                        {
                            if (oucDateTimePickerPrompt[k].Name != VariableName) continue;
                            oucDateTimePickerPrompt[k].labelPrompt.Text = pPrompt;
                            return;
                        }
                        return;
                    // Check boxes have no separate label, so the prompt text replaces the checkbox
                    // caption itself.
                    case "CheckBox":
                        for (int k = 0; k < oucCheckBoxPrompt.Length; k++)
                        {
                            if (oucCheckBoxPrompt[k].Name != VariableName) continue;
                            oucCheckBoxPrompt[k].checkBox1.Text = pPrompt;
                            return;
                        }
                        return;
                    case "DPCC":
                        for (int k = 0; k < oucDPCCPrompt.Length; k++)
                        {
                            if (oucDPCCPrompt[k].Name != VariableName) continue;
                            oucDPCCPrompt[k].labelPrompt.Text = pPrompt;
                            return;
                        }
                        return;
                    case "ComboBox":
                        for (int k = 0; k < oucComboBoxPrompt.Length; k++)
                        {
                            if (oucComboBoxPrompt[k].Name != VariableName) continue;
                            oucComboBoxPrompt[k].labelPrompt.Text = pPrompt;
                            return;
                        }
                        return;
                    case "RadioButton":
                        for (int k = 0; k < oucRadioButtonPrompt.Length; k++)
                        {
                            if (oucRadioButtonPrompt[k].Name != VariableName) continue;
                            oucRadioButtonPrompt[k].labelPrompt.Text = pPrompt;
                            return;
                        }
                        return;
                    // For buttons, the new prompt becomes the button caption.
                    case "Button":
                        for (int k = 0; k < oucButton.Length; k++)
                        {
                            if (oucButton[k].Name != VariableName) continue;
                            oucButton[k].button1.Text = pPrompt;
                            return;
                        }
                        return;
                    case "OpenFileDialog":
                        for (int k = 0; k < oucOpenFileDialogPrompt.Length; k++)
                        {
                            if (oucOpenFileDialogPrompt[k].Name != VariableName) continue;
                            oucOpenFileDialogPrompt[k].labelPrompt.Text = pPrompt;
                            return;
                        }
                        return;
                    case "SaveFileDialog":
                        for (int k = 0; k < oucSaveFileDialogPrompt.Length; k++)
                        {
                            if (oucSaveFileDialogPrompt[k].Name != VariableName) continue;
                            oucSaveFileDialogPrompt[k].labelPrompt.Text = pPrompt;
                            return;
                        }
                        return;
                    case "ProgressBar":
                        for (int k = 0; k < oucProgressBars.Length; k++)
                        {
                            if (oucProgressBars[k].Name != VariableName) continue;
                            oucProgressBars[k].labelPrompt.Text = pPrompt;
                            return;
                        }
                        return;
                    // Any unlisted object type leaves every control unchanged.
                    default:
                        return;
                }
            }
        }
    }
}
