/*
 * Handles the buyer, cost centre, currency, fixed-rate and three account fields of the customer
 * return edit form, keeping the controls and the MyReturnFromCustomer operation in step. Each
 * combo handler has three paths, tested in order: fill the dropdown from a filtered database query
 * on the typed text, open a modal search form when the button is clicked, or commit or restore the
 * value when Enter, Tab or Escape ends the edit. All handlers share the ListForBrows table as the
 * query buffer and use ActiveDatabase for lookups. A buyer change may also call
 * RecalculateVATRate, and most edit paths end with ShowReflectionWarning(true).
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    /// <summary>
    /// Форма изменения возврата покупателя
    /// </summary>
    public partial class FormReturnFromCustomerOperationUpdate : Form
    {
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Окончание ввода кода покупателя
        /// </summary>
        private void oucComboButtonBuyerCode_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // Loop index for copying query rows from ListForBrows into the dropdown list.
            int i;

            // The three paths exclude each other: the dropdown request is checked first, then the
            // button click, then the key that ended the edit.
            if (e.FillComboListValueNeeded)
            {
                // Cleared first so rows from an earlier search do not stay when the new query
                // returns fewer matches.
                e.ComboList.Clear();

                // Selects debtors/creditors whose upper-cased Code starts with the typed text or
                // whose Name contains it anywhere, sorted by Code, with at most
                // ComboButtonListItemsCount rows. The typed text is upper-cased because both
                // columns are compared through UPPER, which makes the match case-insensitive. The
                // ESCAPE clause names the escape character used in the pattern that
                // CorrectForTSQLLike produces.
                if (!MyDebitorCreditor.ListFillData(ActiveDatabase, ref ListForBrows,
                ActiveDatabase.ComboButtonListItemsCount, "UPPER([ViewOA_DebitorCreditors].[Code]) Like N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonBuyerCode.textBox1.Text.ToUpper()) +
                "%' ESCAPE '╚' OR UPPER([ViewOA_DebitorCreditors].[Name]) Like N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonBuyerCode.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Code]", false))
                {
                    // On a failed query the error is shown and the handler returns, so the
                    // dropdown stays empty because it was cleared above.
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each dropdown row has three columns: display text, code and id. For example,
                    // code B12 with id 7 gives "B12 - " followed by the name, then "B12", then
                    // "7". The Enter/Tab branch below reads the buyer id from the control's Tag,
                    // not from this text.
                    e.ComboList.Rows.Add(new[] { ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"], ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString() });
                }
                // The same ShowReflectionWarning(true) call follows every path in this file that
                // changes the form.
                ShowReflectionWarning(true);
            }
            else
                if (e.ButtonClicked)
                {
                    // Opens the modal debtor/creditor search with the current BuyerID passed in.
                    // Nothing changes unless the dialog returns OK.
                    var FormForSearch = new FormDebitorCreditors(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyReturnFromCustomer.BuyerID.ToString(), "", "", true);
                    if (FormForSearch.ShowDialog() == DialogResult.OK)
                    {
                        // SelectedIDs is a comma-separated list and only its first entry is used,
                        // so a selection of "7,9" sets buyer 7.
                        string[] ss = FormForSearch.SelectedIDs.Split(',');
                        if (ss.Length >= 0)
                        {
                            // The old VAT type is saved before BuyerID is assigned, because it is
                            // compared with DebitorCreditorVATType after the assignment.
                            int TempOldVATType = MyReturnFromCustomer.DebitorCreditorVATType;
                            // A BuyerID of 0 means no buyer was set before. In that case prices
                            // are recalculated without asking the user.
                            bool FlagForRecalculateVATRate = MyReturnFromCustomer.BuyerID == 0;
                            MyReturnFromCustomer.BuyerID = MyDORVOTRO_Tools.GetIntValue(ss[0]);
                            // VATTypes is indexed with an offset of one, so VAT type 0 shows
                            // VATTypes[1] and type -1 shows VATTypes[0].
                            textBoxBuyerVATType.Text = VATTypes[MyReturnFromCustomer.DebitorCreditorVATType + 1];
                            // ShowBuyerInfo reads all its values from the operation, so it must
                            // run after the new BuyerID is set.
                            ShowBuyerInfo();
                            ShowReflectionWarning(true);
                            bool FlagChangePriceForItems = false;
                            // Repricing is offered only when the owner's VAT type is 0 and the
                            // buyer's type crosses between non-positive and positive values. For
                            // example, 0 to 2 or 1 to -1 qualifies, while 1 to 2 or 0 to -1 does
                            // not.
                            if (MyReturnFromCustomer.OwnerVATType == 0)
                                if (TempOldVATType != MyReturnFromCustomer.DebitorCreditorVATType)
                                    if ((TempOldVATType <= 0 && MyReturnFromCustomer.DebitorCreditorVATType > 0) ||
                                        (TempOldVATType > 0 && MyReturnFromCustomer.DebitorCreditorVATType <= 0))
                                        FlagChangePriceForItems = true;
                            // A first buyer always triggers recalculation. Otherwise a crossing
                            // VAT type asks the user first.
                            if (FlagForRecalculateVATRate)
                            {
                                MyReturnFromCustomer.RecalculateVATRate();
                            }
                            else
                                if (FlagChangePriceForItems)
                                {
                                    // With no item rows there is nothing to reprice, so the
                                    // question is skipped.
                                    if (MyReturnFromCustomer.ItemsView.Rows.Count > 0)
                                        if (MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface, "Attention!", "Buyer VAT type has been changed. Change the price to the items in the operation?",
                                          "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName, MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                        {
                                            MyReturnFromCustomer.RecalculateVATRate();
                                        }
                                }
                        }
                    }
                }
                else
                {
                    // Enter or Tab commits the buyer held in the control's Tag. The VAT comparison
                    // and recalculation steps repeat those of the button path.
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        // Saved before BuyerID changes, for the same comparison as in the button
                        // path.
                        int TempOldVATType = MyReturnFromCustomer.DebitorCreditorVATType;
                        bool FlagForRecalculateVATRate = MyReturnFromCustomer.BuyerID == 0;
                        // When Tag is empty the buyer is set to 0 and the VAT type text box keeps
                        // its old text.
                        if (oucComboButtonBuyerCode.Tag != "")
                        {
                            // GetIntValue turns the Tag's id text into the new BuyerID.
                            MyReturnFromCustomer.BuyerID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonBuyerCode.Tag);
                            textBoxBuyerVATType.Text = VATTypes[MyReturnFromCustomer.DebitorCreditorVATType + 1]; 
                        }
                        else
                            MyReturnFromCustomer.BuyerID = 0;
                        // Refreshes the code, name, receiver and account fields and rewrites the
                        // Tag from the stored BuyerID.
                        ShowBuyerInfo();
                        ShowReflectionWarning(true);
                        bool FlagChangePriceForItems = false;
                        // Same boundary test as in the button path, so a change to the rule has to
                        // be made in both places.
                        if (MyReturnFromCustomer.OwnerVATType == 0)
                            if (TempOldVATType != MyReturnFromCustomer.DebitorCreditorVATType)
                                if ((TempOldVATType <= 0 && MyReturnFromCustomer.DebitorCreditorVATType > 0) ||
                                    (TempOldVATType > 0 && MyReturnFromCustomer.DebitorCreditorVATType <= 0))
                                    FlagChangePriceForItems = true;
                        // If BuyerID was 0 before, RecalculateVATRate runs here even when Tag was
                        // empty and BuyerID is still 0.
                        if (FlagForRecalculateVATRate)
                        {
                            MyReturnFromCustomer.RecalculateVATRate();
                        }
                        else
                            if (FlagChangePriceForItems)
                            {
                                // The question is asked only when the operation already has item
                                // rows.
                                if (MyReturnFromCustomer.ItemsView.Rows.Count > 0)
                                    if ( MyVELVETRO_Tools.ShowMessageBox(MyDORVOTRO_Interface,"Attention!", "Buyer VAT type has been changed. Change the price to the items in the operation?",
                                      "JaldaDor", "VATType/" + ActiveDatabase.DatabaseName, MessageBoxButtons.YesNo,
                                      MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                    {
                                        MyReturnFromCustomer.RecalculateVATRate();
                                    }
                            }
                    }
                    else
                        if (e.PressedKey == Keys.Escape)
                        {
                            // Escape drops what was typed: the Tag goes back to the stored BuyerID
                            // and ShowBuyerInfo restores every buyer-related field.
                            oucComboButtonBuyerCode.Tag = MyReturnFromCustomer.BuyerID.ToString();
                            ShowBuyerInfo();
                        }
                }
        }

        /// <summary>
        /// Полная информация о покупателе
        /// </summary>
        void ShowBuyerInfo()
        {
            // Every value comes from MyReturnFromCustomer, so the controls show the operation's
            // stored state after any change.
            oucComboButtonBuyerCode.textBox1.Text = MyReturnFromCustomer.BuyerCode;
            textBoxBuyerName.Text = MyReturnFromCustomer.BuyerName;
            // The buyer id is written to Tag as text, which is the form the Enter/Tab branch reads
            // back with GetIntValue.
            oucComboButtonBuyerCode.Tag = MyReturnFromCustomer.BuyerID.ToString();
            oucComboButtonReceiverCode.textBox1.Text = MyReturnFromCustomer.ReceiverCode;
            textBoxReceiverName.Text = MyReturnFromCustomer.ReceiverName;
            oucComboButtonReceiverAddress.textBox1.Text = MyReturnFromCustomer.ReceiverAddress;
            // The receiver Tag is refreshed here as well, because a buyer change can change the
            // receiver values the operation reports.
            oucComboButtonReceiverCode.Tag = MyReturnFromCustomer.ReceiverID.ToString();
            oucComboButtonParentAccountForBuyer.textBox1.Text = MyReturnFromCustomer.ParentAccountForBuyer;
            // The parent account name comes from a separate lookup on OA_Accounts by
            // OA_ParentAccountForBuyerID. The account pickers below read the same name from
            // ViewOA_Accounts instead.
            LabelParentAccountForBuyer.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[OA_Accounts]", "[OA_AccountsID]=" +
              MyReturnFromCustomer.OA_ParentAccountForBuyerID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Окончание ввода Центра затрат
        /// </summary>
        private void oucComboButtonCostCentre_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // Loop index for copying cost centre rows into the dropdown.
            int i;

            if (e.FillComboListValueNeeded)
            {
                // Called both before and after the query on this path.
                ShowReflectionWarning(true);
                // Set on each dropdown request, just before the list is refilled.
                oucComboButtonCostCentre.ForceToChooseFromComboList = true;

                e.ComboList.Clear();
                // Selects cost centres whose upper-cased Name contains the typed text anywhere,
                // sorted by Name. Unlike the buyer query, there is no prefix test on a code.
                if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                  " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCostCentre.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Name]"))
                {
                    // A failed query reports the error and returns with the list left empty.
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Both columns hold the name, because the Enter/Tab branch looks the cost
                    // centre up by its text and not by an id.
                    e.ComboList.Rows.Add(new[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString() });
                }
                ShowReflectionWarning(true);
            }
            else
                if (e.ButtonClicked)
                {
                    // Opens the modal cost centre search with the current OA_CostCentreID. This
                    // dialog returns a single SelectedID, unlike the SelectedIDs list of the buyer
                    // search.
                    var FormForSearch = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyReturnFromCustomer.OA_CostCentreID.ToString(), "", "", true, true);
                    if (FormForSearch.ShowDialog() == DialogResult.OK)
                    {
                        MyReturnFromCustomer.OA_CostCentreID = FormForSearch.SelectedID;
                        oucComboButtonCostCentre.textBox1.Text = MyReturnFromCustomer.CostCentreName;
                        // SetCostCentreAddress receives the newly stored id, so it has to run
                        // after the assignment above.
                        SetCostCentreAddress(MyReturnFromCustomer.OA_CostCentreID);
                        ShowReflectionWarning(true);
                    }
                }
                else
                {
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        // Resolves the typed name through MyCostCentre.Get. Failure is detected
                        // afterwards with ActiveDatabase.IsError, not from a return value.
                        MyCostCentre.Get(oucComboButtonCostCentre.textBox1.Text, ActiveDatabase, true);
                        if (ActiveDatabase.IsError())
                        {
                            // An unmatched name clears the cost centre to 0 and empties the text
                            // box.
                            MyReturnFromCustomer.OA_CostCentreID = 0;
                            oucComboButtonCostCentre.textBox1.Text = "";
                        }
                        else
                        {
                            MyReturnFromCustomer.OA_CostCentreID = MyCostCentre.ID;
                            // The address is updated only for a successful match. A failed match
                            // leaves it unchanged.
                            SetCostCentreAddress(MyReturnFromCustomer.OA_CostCentreID);
                            // After a match, focus moves to the OK button.
                            buttonOK.Focus();
                        }
                    }
                    else
                        if (e.PressedKey == Keys.Escape)
                        {
                            // Escape restores the stored cost centre name.
                            oucComboButtonCostCentre.textBox1.Text = MyReturnFromCustomer.CostCentreName;
                        }
                    // Runs for every key on this path, so the text box always ends up showing the
                    // stored CostCentreName.
                    oucComboButtonCostCentre.textBox1.Text = MyReturnFromCustomer.CostCentreName;
                    ShowReflectionWarning(true);
                }
        }

        /// <summary>
        /// Выбор валюты
        /// </summary>
        private void oucComboButtonCurrency_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // Unlike the other combo handlers, this one declares its loop index inside the for
            // statement below.
            if (e.FillComboListValueNeeded)
            {
                ShowReflectionWarning(true);
                e.ComboList.Clear();
                // Selects currencies whose upper-cased code starts with the typed text or whose
                // name contains it, sorted by code and limited to ComboButtonListItemsCount rows.
                if (!MyCurrency.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount,
                  "UPPER([Currency]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) +
                  "%' ESCAPE '╚' OR UPPER([Name]) Like N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Currency]"))
                {
                    // On failure the error is shown and the dropdown stays empty.
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Rows follow the buyer layout: the display text is "code - name", then the
                    // code, then OA_CurrenciesID.
                    e.ComboList.Rows.Add(new[] { ListForBrows.Rows[i]["Currency"].ToString() + " - " + ListForBrows.Rows[i]["Name"], ListForBrows.Rows[i]["Currency"].ToString(),
            ListForBrows.Rows[i]["OA_CurrenciesID"].ToString()});
                }
            }
            else
                if (e.ButtonClicked)
                {
                    // The currency dialog receives a DPCCstruct whose only field set here is the
                    // transaction date from the date picker.
                    DPCCstruct TempDPCCstruct = new DPCCstruct();
                    TempDPCCstruct.Date = dateTimePickerTransactionDate.Value;
                    // If the box holds text that resolves to a currency, it becomes
                    // OA_CurrenciesID before the dialog opens, so the search starts on that
                    // currency. An empty box or a failed Get keeps the old id.
                    if (oucComboButtonCurrency.textBox1.Text.Trim() != "")
                        if (MyCurrency.Get(oucComboButtonCurrency.textBox1.Text, ActiveDatabase, true))
                        {
                            MyReturnFromCustomer.OA_CurrenciesID = MyCurrency.ID;
                        }
                    var FormForSearch = new FormCurrencies(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, TempDPCCstruct,
                      MyReturnFromCustomer.OA_CurrenciesID.ToString(), "", "", true);
                    if (FormForSearch.ShowDialog() == DialogResult.OK)
                    {
                        // The chosen id is stored first, so the Currency and Rate read next
                        // reflect the new currency.
                        MyReturnFromCustomer.OA_CurrenciesID = FormForSearch.SelectedID;
                        oucComboButtonCurrency.textBox1.Text = MyReturnFromCustomer.Currency;
                        oucNumericTextBoxRate.numericTextBox1.Text = MyReturnFromCustomer.Rate.ToString();
                        // The register currency always has rate 1. The fixed-rate checkbox is
                        // unchecked and then disabled together with the rate box and its label.
                        if (MyReturnFromCustomer.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
                        {
                            // Changing Checked from true to false raises the checkbox's
                            // CheckedChanged event.
                            checkBoxIsRateFixed.Checked = false;
                            // Overwrites the Rate shown just above.
                            oucNumericTextBoxRate.numericTextBox1.Text = "1";
                            checkBoxIsRateFixed.Enabled = false;
                            labelRate.Enabled = false;
                            oucNumericTextBoxRate.Enabled = false;
                        }
                        else
                        {
                            // For any other currency the checkbox is enabled, and the rate box can
                            // be edited only while the rate is fixed.
                            checkBoxIsRateFixed.Enabled = true;
                            if (checkBoxIsRateFixed.Checked)
                            {
                                labelRate.Enabled = true;
                                oucNumericTextBoxRate.Enabled = true;
                            }
                            else
                            {
                                labelRate.Enabled = false;
                                oucNumericTextBoxRate.Enabled = false;
                            }
                        }
                        // Runs only after an OK result. A cancelled dialog can still have changed
                        // OA_CurrenciesID through the Get above.
                        ShowReflectionWarning(true);
                    }
                }
                else
                {
                    // Enter or Tab commits the currency from the control's Tag and repeats the
                    // rate and enable rules of the button path.
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        // GetIntValue turns the Tag's id text into OA_CurrenciesID.
                        MyReturnFromCustomer.OA_CurrenciesID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonCurrency.Tag);
                        oucNumericTextBoxRate.numericTextBox1.Text = MyReturnFromCustomer.Rate.ToString();
                        // Same register-currency test as in the button path: rate 1, with the
                        // checkbox unchecked and disabled.
                        if (MyReturnFromCustomer.OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
                        {
                            checkBoxIsRateFixed.Checked = false;
                            oucNumericTextBoxRate.numericTextBox1.Text = "1";
                            checkBoxIsRateFixed.Enabled = false;
                            labelRate.Enabled = false;
                            oucNumericTextBoxRate.Enabled = false;
                        }
                        else
                        {
                            // Same rule as in the button path: the rate box can be edited only
                            // while the checkbox is checked.
                            checkBoxIsRateFixed.Enabled = true;
                            if (checkBoxIsRateFixed.Checked)
                            {
                                labelRate.Enabled = true;
                                oucNumericTextBoxRate.Enabled = true;
                            }
                            else
                            {
                                labelRate.Enabled = false;
                                oucNumericTextBoxRate.Enabled = false;
                            }
                        }
                        ShowReflectionWarning(true);
                    }
                    else
                        if (e.PressedKey == Keys.Escape)
                            oucComboButtonCurrency.textBox1.Text = MyReturnFromCustomer.Currency;
                    // Runs for every key on this path, so the text box always ends up showing the
                    // stored Currency code.
                    oucComboButtonCurrency.textBox1.Text = MyReturnFromCustomer.Currency;
                }
        }

        /// <summary>
        /// Окончание выбора фиксированного курса валюты 
        /// </summary> 
        private void checkBoxIsRateFixed_CheckedChanged(object sender, EventArgs e)
        {
            // The rate box and its label can be edited only while the rate is fixed.
            if (checkBoxIsRateFixed.Checked)
            {
                oucNumericTextBoxRate.Enabled = true;
                labelRate.Enabled = true;
            }
            else
            {
                oucNumericTextBoxRate.Enabled = false;
                labelRate.Enabled = false;
            }
            // The checkbox state is copied to the operation after the controls are updated.
            MyReturnFromCustomer.IsRateFixed = checkBoxIsRateFixed.Checked;
            ShowReflectionWarning(true);
        }

        /// <summary>
        /// Окончание ввода курса расчёта
        /// </summary>
        private void oucNumericTextBoxRate_OUCNumericTextBoxChanged(object sender, OUCNumericTextBoxEventArgs e)
        {
            // This handler only calls ShowReflectionWarning and does not write the typed rate to
            // the operation.
            ShowReflectionWarning(true);
        }

        /// <summary>
        /// Выбор счёта начальной задолженности
        /// </summary> 
        private void oucComboButtonParentAccountForBuyer_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // The three account pickers below follow the same pattern, each one with its own id
            // property and label.
            if (e.FillComboListValueNeeded)
            {
                ShowReflectionWarning(true);
                // Set on each dropdown request for this picker.
                oucComboButtonParentAccountForBuyer.ForceToChooseFromComboList = true;
                // fillAccountCombo is shared by all three account pickers and builds the list from
                // the typed text.
                fillAccountCombo(e.ComboList, oucComboButtonParentAccountForBuyer.textBox1.Text);
            }
            else
                if (e.ButtonClicked)
                {
                    // The trimmed combo text is used both in the SQL prefix and in the XML
                    // criteria below.
                    string ss = e.ComboBoxValue.Trim();
                    // The filter XML gives the search both a SQL condition and field criteria:
                    // accounts whose Account starts with ss, with OA_ItemsID and
                    // OA_DebitorCreditorID both null. In the SQL part ss passes through
                    // CorrectForTSQLLike, while the XML FieldValue carries ss unchanged. For
                    // example, ss "41" gives Account LIKE N'41%' after correction.
                    var FormForSearch = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                      "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(ss) + "%' ESCAPE '╚' " +
                      "AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null " +
                      "\" SQL_WHEREManual=\"False\">" +
                      "  <Fields>" +
                      "    <Field FieldName=\"Account\">" +
                      "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + ss + "\" FieldTag=\"\" OrAnd=\"\" />" +
                      "    </Field>" +
                      "    <Field FieldName=\"OA_ItemsID\">" +
                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                      "    </Field>" +
                      "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                      "    </Field>" +
                      "  </Fields>" +
                      "</MainInfo>", "", true, true);
                    // Nothing is stored unless the dialog returns OK.
                    if (FormForSearch.ShowDialog() == DialogResult.OK)
                    {
                        // The id is stored first, so ParentAccountForBuyer and the name lookup
                        // below both use the new account.
                        MyReturnFromCustomer.OA_ParentAccountForBuyerID = FormForSearch.SelectedID;
                        oucComboButtonParentAccountForBuyer.textBox1.Text = MyReturnFromCustomer.ParentAccountForBuyer;
                        // The account name shown in the label is read from ViewOA_Accounts by the
                        // stored id.
                        LabelParentAccountForBuyer.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" +
                          MyReturnFromCustomer.OA_ParentAccountForBuyerID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                }
                else
                {
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        // Enter or Tab takes the account id from the Tag, then refreshes the code
                        // text and the name label in the same way as the dialog path.
                        MyReturnFromCustomer.OA_ParentAccountForBuyerID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonParentAccountForBuyer.Tag);
                        oucComboButtonParentAccountForBuyer.textBox1.Text = MyReturnFromCustomer.ParentAccountForBuyer;
                        LabelParentAccountForBuyer.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" +
                          MyReturnFromCustomer.OA_ParentAccountForBuyerID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                    else
                        if (e.PressedKey == Keys.Escape)
                        {
                            // Escape restores only the stored account code. The name label keeps
                            // its current text.
                            oucComboButtonParentAccountForBuyer.textBox1.Text = MyReturnFromCustomer.ParentAccountForBuyer;
                        }
                }
        }

        /// <summary>
        /// Выбор счета дохода товарных продаж для выравнивания
        /// </summary> 
        private void oucComboButtonIncomeAccountForEqualize_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // The list is cleared here before fillAccountCombo adds rows.
                e.ComboList.Clear();
                // Set on each dropdown request for this picker.
                oucComboButtonIncomeAccountForEqualize.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonIncomeAccountForEqualize.textBox1.Text);
            }
            else
                if (e.ButtonClicked)
                {
                    // The trimmed combo text feeds both the SQL pattern and the XML criteria.
                    string ss = e.ComboBoxValue.Trim();
                    // Uses the same account filter as the parent account picker: an Account prefix
                    // of ss, with no item and no debtor/creditor linked.
                    var FormForSearch = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                      "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(ss) + "%' ESCAPE '╚' " +
                      "AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null " +
                      "\" SQL_WHEREManual=\"False\">" +
                      "  <Fields>" +
                      "    <Field FieldName=\"Account\">" +
                      "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + ss + "\" FieldTag=\"\" OrAnd=\"\" />" +
                      "    </Field>" +
                      "    <Field FieldName=\"OA_ItemsID\">" +
                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                      "    </Field>" +
                      "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                      "    </Field>" +
                      "  </Fields>" +
                      "</MainInfo>", "", true, true);
                    if (FormForSearch.ShowDialog() == DialogResult.OK)
                    {
                        // The chosen id is stored before IncomeAccountForEqualize and the name
                        // lookup read it.
                        MyReturnFromCustomer.OA_IncomeAccountForEqualizeID = FormForSearch.SelectedID;
                        oucComboButtonIncomeAccountForEqualize.textBox1.Text = MyReturnFromCustomer.IncomeAccountForEqualize;
                        LabelIncomeAccountForEqualize.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" +
                          MyReturnFromCustomer.OA_IncomeAccountForEqualizeID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                }
                else
                {
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        // Enter or Tab takes the id from the Tag, then refreshes the code text and
                        // the label as the dialog path does.
                        MyReturnFromCustomer.OA_IncomeAccountForEqualizeID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonIncomeAccountForEqualize.Tag);
                        oucComboButtonIncomeAccountForEqualize.textBox1.Text = MyReturnFromCustomer.IncomeAccountForEqualize;
                        LabelIncomeAccountForEqualize.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" +
                          MyReturnFromCustomer.OA_IncomeAccountForEqualizeID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                    else
                        if (e.PressedKey == Keys.Escape)
                        {
                            // Escape restores the stored code and leaves the label unchanged.
                            oucComboButtonIncomeAccountForEqualize.textBox1.Text = MyReturnFromCustomer.IncomeAccountForEqualize;
                        }
                }
        }

        /// <summary>
        /// Выбор счета дохода продажи без НДС
        /// </summary> 
        private void oucComboButtonIncomeAccountForZeroVAT_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                // Cleared before fillAccountCombo adds rows, as in the equalize picker.
                e.ComboList.Clear();
                oucComboButtonIncomeAccountForZeroVAT.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonIncomeAccountForZeroVAT.textBox1.Text);
            }
            else
                if (e.ButtonClicked)
                {
                    // The trimmed combo text feeds both the SQL pattern and the XML criteria.
                    string ss = e.ComboBoxValue.Trim();
                    // Same account filter as the other two pickers: an Account prefix of ss, with
                    // OA_ItemsID and OA_DebitorCreditorID both null.
                    var FormForSearch = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString(),
                      "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(ss) + "%' ESCAPE '╚' " +
                      "AND [ViewOA_Accounts].[OA_ItemsID] Is null AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null " +
                      "\" SQL_WHEREManual=\"False\">" +
                      "  <Fields>" +
                      "    <Field FieldName=\"Account\">" +
                      "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + ss + "\" FieldTag=\"\" OrAnd=\"\" />" +
                      "    </Field>" +
                      "    <Field FieldName=\"OA_ItemsID\">" +
                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                      "    </Field>" +
                      "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                      "    </Field>" +
                      "  </Fields>" +
                      "</MainInfo>", "", true, true);
                    if (FormForSearch.ShowDialog() == DialogResult.OK)
                    {
                        // The id is stored first, so IncomeAccountForZeroVAT and the label lookup
                        // use the new account.
                        MyReturnFromCustomer.OA_IncomeAccountForZeroVATID = FormForSearch.SelectedID;
                        oucComboButtonIncomeAccountForZeroVAT.textBox1.Text = MyReturnFromCustomer.IncomeAccountForZeroVAT;
                        // The name is read from ViewOA_Accounts by the stored id.
                        LabelIncomeAccountForZeroVAT.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" +
                          MyReturnFromCustomer.OA_IncomeAccountForZeroVATID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                }
                else
                {
                    if ((e.PressedKey == Keys.Enter) || (e.PressedKey == Keys.Tab))
                    {
                        // Enter or Tab takes the id from the Tag and refreshes the code text and
                        // the name label.
                        MyReturnFromCustomer.OA_IncomeAccountForZeroVATID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonIncomeAccountForZeroVAT.Tag);
                        oucComboButtonIncomeAccountForZeroVAT.textBox1.Text = MyReturnFromCustomer.IncomeAccountForZeroVAT;
                        LabelIncomeAccountForZeroVAT.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", "[OA_AccountsID]=" +
                          MyReturnFromCustomer.OA_IncomeAccountForZeroVATID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                    }
                    else
                        if (e.PressedKey == Keys.Escape)
                        {
                            // Escape restores only the stored account code and leaves the label as
                            // it was.
                            oucComboButtonIncomeAccountForZeroVAT.textBox1.Text = MyReturnFromCustomer.IncomeAccountForZeroVAT;
                        }
                }
        }
    }
}
