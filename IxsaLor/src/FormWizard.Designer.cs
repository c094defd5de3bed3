using System;
using System.Drawing;
using System.Windows.Forms;
using VELVETRO;

namespace IxsaLor
{
    partial class FormWizard
    {
        public void ShowObject(string VariableName = "", int PageNumber = 1, bool ShowObject = true, bool MoveNextObjectsUp = false)
        {
            int Top = 0;
            int Height = 0;
            string ObjectType = "";
            for (int i = 0; i < WizardVariablesAndTablesForShow.Rows.Count; i++)
            {
                if (WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == VariableName && MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString()) == PageNumber - 1)
                {
                    ObjectType = WizardVariablesAndTablesForShow.Rows[i]["Objectype"].ToString();
                    switch (ObjectType)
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
                            for (int j = 0; j < oucComboButtonPrompt.Length; j++)
                            {
                                if (oucComboButtonPrompt[j].Name == VariableName)
                                {
                                    if (oucComboButtonPrompt[j].VisibleInPage != ShowObject)
                                    {
                                        oucComboButtonPrompt[j].VisibleInPage = ShowObject;
                                        oucComboButtonPrompt[j].Visible = ShowObject;
                                        Top = oucComboButtonPrompt[j].Top;
                                        Height = oucComboButtonPrompt[j].Height;
                                    }
                                    else Top = oucComboButtonPrompt[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "Table":
                            for (int j = 0; j < oucTablePrompt.Length; j++)
                            {
                                if (oucTablePrompt[j].Name == VariableName)
                                {
                                    if (oucTablePrompt[j].VisibleInPage != ShowObject)
                                    {
                                        oucTablePrompt[j].VisibleInPage = ShowObject;
                                        oucTablePrompt[j].Visible = ShowObject;
                                        Top = oucTablePrompt[j].Top;
                                        Height = oucTablePrompt[j].Height;
                                    }
                                    else Top = oucTablePrompt[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "Message":
                            for (int j = 0; j < Labels.Length; j++)
                            {
                                string[] FieldParams = Labels[j].Tag.ToString().Split(new char[] { ',' });
                                if (FieldParams[0] == VariableName)
                                {
                                    if (FieldParams[1] != ShowObject.ToString().ToUpper())
                                    {
                                        Labels[j].Tag = FieldParams[0] + "," + ShowObject.ToString().ToUpper();
                                        Labels[j].Visible = ShowObject;
                                        Top = Labels[j].Top;
                                        Height = Labels[j].Height;
                                    }
                                    else Top = Labels[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "Amount":
                            for (int j = 0; j < oucNumericTextBoxPrompt.Length; j++)
                            {
                                if (oucNumericTextBoxPrompt[j].Name == VariableName)
                                {
                                    if (oucNumericTextBoxPrompt[j].VisibleInPage != ShowObject)
                                    {
                                        oucNumericTextBoxPrompt[j].VisibleInPage = ShowObject;
                                        oucNumericTextBoxPrompt[j].Visible = ShowObject;
                                        Top = oucNumericTextBoxPrompt[j].Top;
                                        Height = oucNumericTextBoxPrompt[j].Height;
                                    }
                                    else Top = oucNumericTextBoxPrompt[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "TextBox":
                            for (int j = 0; j < oucTextBoxPrompt.Length; j++)
                            {
                                if (oucTextBoxPrompt[j].Name == VariableName)
                                {
                                    if (oucTextBoxPrompt[j].VisibleInPage != ShowObject)
                                    {
                                        oucTextBoxPrompt[j].VisibleInPage = ShowObject;
                                        oucTextBoxPrompt[j].Visible = ShowObject;
                                        Top = oucTextBoxPrompt[j].Top;
                                        Height = oucTextBoxPrompt[j].Height;
                                    }
                                    else Top = oucTextBoxPrompt[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "DateTimePicker":
                            for (int j = 0; j < oucDateTimePickerPrompt.Length; j++)
                            {
                                if (oucDateTimePickerPrompt[j].Name == VariableName)
                                {
                                    if (oucDateTimePickerPrompt[j].VisibleInPage != ShowObject)
                                    {
                                        oucDateTimePickerPrompt[j].VisibleInPage = ShowObject;
                                        oucDateTimePickerPrompt[j].Visible = ShowObject;
                                        Top = oucDateTimePickerPrompt[j].Top;
                                        Height = oucDateTimePickerPrompt[j].Height;
                                    }
                                    else Top = oucDateTimePickerPrompt[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "CheckBox":
                            for (int j = 0; j < oucCheckBoxPrompt.Length; j++)
                            {
                                if (oucCheckBoxPrompt[j].Name == VariableName)
                                {
                                    if (oucCheckBoxPrompt[j].VisibleInPage != ShowObject)
                                    {
                                        oucCheckBoxPrompt[j].VisibleInPage = ShowObject;
                                        oucCheckBoxPrompt[j].Visible = ShowObject;
                                        Top = oucCheckBoxPrompt[j].Top;
                                        Height = oucCheckBoxPrompt[j].Height;
                                    }
                                    else Top = oucCheckBoxPrompt[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "DPCC":
                            for (int j = 0; j < oucDPCCPrompt.Length; j++)
                            {
                                if (oucDPCCPrompt[j].Name == VariableName)
                                {
                                    if (oucDPCCPrompt[j].VisibleInPage != ShowObject)
                                    {
                                        oucDPCCPrompt[j].VisibleInPage = ShowObject;
                                        oucDPCCPrompt[j].Visible = ShowObject;
                                        Top = oucDPCCPrompt[j].Top;
                                        Height = oucDPCCPrompt[j].Height;
                                    }
                                    else Top = oucDPCCPrompt[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "ComboBox":
                            for (int j = 0; j < oucComboBoxPrompt.Length; j++)
                            {
                                if (oucComboBoxPrompt[j].Name == VariableName)
                                {
                                    if (oucComboBoxPrompt[j].VisibleInPage != ShowObject)
                                    {
                                        oucComboBoxPrompt[j].VisibleInPage = ShowObject;
                                        oucComboBoxPrompt[j].Visible = ShowObject;
                                        Top = oucComboBoxPrompt[j].Top;
                                        Height = oucComboBoxPrompt[j].Height;
                                    }
                                    else Top = oucComboBoxPrompt[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "RadioButton":
                            for (int j = 0; j < oucRadioButtonPrompt.Length; j++)
                            {
                                if (oucRadioButtonPrompt[j].Name == VariableName)
                                {
                                    if (oucRadioButtonPrompt[j].VisibleInPage != ShowObject)
                                    {
                                        oucRadioButtonPrompt[j].VisibleInPage = ShowObject;
                                        oucRadioButtonPrompt[j].Visible = ShowObject;
                                        Top = oucRadioButtonPrompt[j].Top;
                                        Height = oucRadioButtonPrompt[j].Height;
                                    }
                                    else Top = oucRadioButtonPrompt[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "Button":
                            for (int j = 0; j < oucButton.Length; j++)
                            {
                                if (oucButton[j].Name == VariableName)
                                {
                                    if (oucButton[j].VisibleInPage != ShowObject)
                                    {
                                        oucButton[j].VisibleInPage = ShowObject;
                                        oucButton[j].Visible = ShowObject;
                                        Top = oucButton[j].Top;
                                        Height = oucButton[j].Height;
                                    }
                                    else Top = oucButton[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "OpenFileDialog":
                            for (int j = 0; j < oucOpenFileDialogPrompt.Length; j++)
                            {
                                if (oucOpenFileDialogPrompt[j].Name == VariableName)
                                {
                                    if (oucOpenFileDialogPrompt[j].VisibleInPage != ShowObject)
                                    {
                                        oucOpenFileDialogPrompt[j].VisibleInPage = ShowObject;
                                        oucOpenFileDialogPrompt[j].Visible = ShowObject;
                                        Top = oucOpenFileDialogPrompt[j].Top;
                                        Height = oucOpenFileDialogPrompt[j].Height;
                                    }
                                    else Top = oucOpenFileDialogPrompt[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "SaveFileDialog":
                            for (int j = 0; j < oucSaveFileDialogPrompt.Length; j++)
                            {
                                if (oucSaveFileDialogPrompt[j].Name == VariableName)
                                {
                                    if (oucSaveFileDialogPrompt[j].VisibleInPage != ShowObject)
                                    {
                                        oucSaveFileDialogPrompt[j].VisibleInPage = ShowObject;
                                        oucSaveFileDialogPrompt[j].Visible = ShowObject;
                                        Top = oucSaveFileDialogPrompt[j].Top;
                                        Height = oucSaveFileDialogPrompt[j].Height;
                                    }
                                    else Top = oucSaveFileDialogPrompt[j].Top;
                                    break;
                                }
                            }
                            break;
                        case "ProgressBar":
                            for (int j = 0; j < oucProgressBars.Length; j++)
                            {
                                if (oucProgressBars[j].Name == VariableName)
                                {
                                    if (oucProgressBars[j].VisibleInPage != ShowObject)
                                    {
                                        oucProgressBars[j].VisibleInPage = ShowObject;
                                        oucProgressBars[j].Visible = ShowObject;
                                        Top = oucProgressBars[j].Top;
                                        Height = oucProgressBars[j].Height;
                                    }
                                    else Top = oucProgressBars[j].Top;
                                    break;
                                }
                            }
                            break;
                    }
                    break;
                }
            }
            if (MoveNextObjectsUp)
            {
                if (Height != 0)
                {
                    bool MoveObject = false;
                    for (int i = 0; i < WizardVariablesAndTablesForShow.Rows.Count; i++)
                    {
                        if (MyORIS_Tools.GetIntValue(WizardVariablesAndTablesForShow.Rows[i]["PageNumber"].ToString()) == PageNumber - 1)
                        {
                            if (!MoveObject)
                            {
                                if (WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString() == VariableName)
                                {
                                    MoveObject = true;
                                }
                            }
                            else
                            {
                                string VariableNameF = WizardVariablesAndTablesForShow.Rows[i]["VariableName"].ToString();
                                ObjectType = WizardVariablesAndTablesForShow.Rows[i]["Objectype"].ToString();
                                switch (ObjectType)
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
                                        for (int j = 0; j < oucComboButtonPrompt.Length; j++)
                                        {
                                            if (oucComboButtonPrompt[j].Name == VariableNameF && oucComboButtonPrompt[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucComboButtonPrompt[j].Top = oucComboButtonPrompt[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucComboButtonPrompt[j].Top = oucComboButtonPrompt[j].Top + Height;
                                                }
                                            }
                                        }
                                        break;
                                    case "Table":
                                        for (int j = 0; j < oucTablePrompt.Length; j++)
                                        {
                                            if (oucTablePrompt[j].Name == VariableNameF && oucTablePrompt[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucTablePrompt[j].Top = oucTablePrompt[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucTablePrompt[j].Top = oucTablePrompt[j].Top + Height;
                                                }
                                                if (IsObjectLastOnPage(oucTablePrompt[j].dataTreeGridView1.WizardID, PageNumber - 1))
                                                {
                                                    oucTablePrompt[j].Size = new Size(oucTablePrompt[j].Width, tabControl1.TabPages[(PageNumber - 1)].Height - oucTablePrompt[j].Top);
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    case "Message":
                                        for (int j = 0; j < Labels.Length; j++)
                                        {
                                            string[] FieldParams = Labels[j].Tag.ToString().Split(new char[] { ',' });
                                            if (FieldParams[0] == VariableNameF && Labels[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    Labels[j].Top = Labels[j].Top - Height;
                                                }
                                                else
                                                {
                                                    Labels[j].Top = Labels[j].Top + Height;
                                                }
                                            }
                                        }
                                        break;
                                    case "Amount":
                                        for (int j = 0; j < oucNumericTextBoxPrompt.Length; j++)
                                        {
                                            if (oucNumericTextBoxPrompt[j].Name == VariableNameF && oucNumericTextBoxPrompt[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucNumericTextBoxPrompt[j].Top = oucNumericTextBoxPrompt[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucNumericTextBoxPrompt[j].Top = oucNumericTextBoxPrompt[j].Top + Height;
                                                }
                                            }
                                        }
                                        break;
                                    case "TextBox":
                                        for (int j = 0; j < oucTextBoxPrompt.Length; j++)
                                        {
                                            if (oucTextBoxPrompt[j].Name == VariableNameF && oucTextBoxPrompt[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucTextBoxPrompt[j].Top = oucTextBoxPrompt[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucTextBoxPrompt[j].Top = oucTextBoxPrompt[j].Top + Height;
                                                }
                                                if (IsObjectLastOnPage(oucTextBoxPrompt[j].oucTextBoxButton1.WizardDTID, PageNumber - 1))
                                                {
                                                    oucTextBoxPrompt[j].Size = new Size(oucTextBoxPrompt[j].Width, tabControl1.TabPages[(PageNumber - 1)].Height - oucTextBoxPrompt[j].Top);
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    case "DateTimePicker":
                                        for (int j = 0; j < oucDateTimePickerPrompt.Length; j++)
                                        {
                                            if (oucDateTimePickerPrompt[j].Name == VariableNameF && oucDateTimePickerPrompt[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucDateTimePickerPrompt[j].Top = oucDateTimePickerPrompt[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucDateTimePickerPrompt[j].Top = oucDateTimePickerPrompt[j].Top + Height;
                                                }
                                            }
                                        }
                                        break;
                                    case "CheckBox":
                                        for (int j = 0; j < oucCheckBoxPrompt.Length; j++)
                                        {
                                            if (oucCheckBoxPrompt[j].Name == VariableNameF && oucCheckBoxPrompt[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucCheckBoxPrompt[j].Top = oucCheckBoxPrompt[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucCheckBoxPrompt[j].Top = oucCheckBoxPrompt[j].Top + Height;
                                                }
                                            }
                                        }
                                        break;
                                    case "DPCC":
                                        for (int j = 0; j < oucDPCCPrompt.Length; j++)
                                        {
                                            if (oucDPCCPrompt[j].Name == VariableNameF && oucDPCCPrompt[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucDPCCPrompt[j].Top = oucDPCCPrompt[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucDPCCPrompt[j].Top = oucDPCCPrompt[j].Top + Height;
                                                }
                                            }
                                        }
                                        break;
                                    case "ComboBox":
                                        for (int j = 0; j < oucComboBoxPrompt.Length; j++)
                                        {
                                            if (oucComboBoxPrompt[j].Name == VariableNameF && oucComboBoxPrompt[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucComboBoxPrompt[j].Top = oucComboBoxPrompt[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucComboBoxPrompt[j].Top = oucComboBoxPrompt[j].Top + Height;
                                                }
                                            }
                                        }
                                        break;
                                    case "Button":
                                        for (int j = 0; j < oucButton.Length; j++)
                                        {
                                            if (oucButton[j].Name == VariableNameF && oucButton[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucButton[j].Top = oucButton[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucButton[j].Top = oucButton[j].Top + Height;
                                                }
                                            }
                                        }
                                        break;
                                    case "RadioButton":
                                        for (int j = 0; j < oucRadioButtonPrompt.Length; j++)
                                        {
                                            if (oucRadioButtonPrompt[j].Name == VariableNameF && oucRadioButtonPrompt[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucRadioButtonPrompt[j].Top = oucRadioButtonPrompt[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucRadioButtonPrompt[j].Top = oucRadioButtonPrompt[j].Top + Height;
                                                }
                                            }
                                        }
                                        break;
                                    case "OpenFileDialog":
                                        for (int j = 0; j < oucOpenFileDialogPrompt.Length; j++)
                                        {
                                            if (oucOpenFileDialogPrompt[j].Name == VariableNameF && oucOpenFileDialogPrompt[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucOpenFileDialogPrompt[j].Top = oucOpenFileDialogPrompt[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucOpenFileDialogPrompt[j].Top = oucOpenFileDialogPrompt[j].Top + Height;
                                                }
                                            }
                                        }
                                        break;
                                    case "SaveFileDialog":
                                        for (int j = 0; j < oucSaveFileDialogPrompt.Length; j++)
                                        {
                                            if (oucSaveFileDialogPrompt[j].Name == VariableNameF && oucSaveFileDialogPrompt[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucSaveFileDialogPrompt[j].Top = oucSaveFileDialogPrompt[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucSaveFileDialogPrompt[j].Top = oucSaveFileDialogPrompt[j].Top + Height;
                                                }
                                            }
                                        }
                                        break;
                                    case "ProgressBar":
                                        for (int j = 0; j < oucProgressBars.Length; j++)
                                        {
                                            if (oucProgressBars[j].Name == VariableNameF && oucProgressBars[j].Top >= Top)
                                            {
                                                if (!ShowObject)
                                                {
                                                    oucProgressBars[j].Top = oucProgressBars[j].Top - Height;
                                                }
                                                else
                                                {
                                                    oucProgressBars[j].Top = oucProgressBars[j].Top + Height;
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }

                }

            }
        }
    }
}
