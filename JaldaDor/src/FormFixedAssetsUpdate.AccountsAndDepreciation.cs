/*
 * Handles the lookup and depreciation controls of the fixed asset edit form. Each lookup button
 * handler branches on its event arguments. A fill request clears the drop-down and loads matching
 * rows through the shared ListForBrows table. A button click opens a modal browse form and keeps
 * the first selected ID. Return or Tab checks the current entry against the database. Chosen IDs
 * go into MyFixedAssets and, for several lookups, also into a form-level ID field. Choosing a
 * depreciation method enables inputs from a fixed table and loads the E, G and S formulas, which
 * later numeric edits re-evaluate in that order.
 */
using System;
using System.Windows.Forms;

namespace JaldaDor
{
    public partial class FormFixedAssetsUpdate : Form
    {

        // +function ChooseAccount
        /// <summary>
        /// Функция открывает для заполнения поля ввода
        /// или выводить выпадающий список для выбора счета учета активов
        /// </summary>
        /// <param name="Sender">object(OUCComboButton)-объект события</param>
        /// <param name="e">OUCComboButtonEventArgs-аргументы события</param>
        /// <param name="IDFieldVariable">ref int-переменная для хранения ID выбранного счета</param>
        private void ChooseAccount(object Sender, VELVETRO.OUCComboButtonEventArgs e, ref int IDFieldVariable)
        {
            // Both account lookup buttons share this method. The caller passes its account ID by
            // ref and stores it back afterwards. A fill request returns before the button and key
            // branches are checked, so only one branch runs per event.
            if (e.FillComboListValueNeeded)
            {
                //выводит значения в выпадающий список
                //выпадающий список очищается перед вводом
                e.ComboList.Clear();

                // The filter keeps only accounts whose [OA_ItemsID] and [OA_DebitorCreditorID] are
                // both null and whose number starts with the typed text. Both sides go through
                // UPPER, so typing "21a" matches "21A5". The character after ESCAPE is the escape
                // character of the LIKE pattern, and rows are ordered by [Account].
                OA_BusinessObject.Account MyСountAccount = new OA_BusinessObject.Account();
                //Фильтруются счета
                if (!MyСountAccount.ListFillData(ActiveDatabase, ref ListForBrows,
                    ActiveDatabase.ComboButtonListItemsCount,
                    "[OA_ItemsID] is null" +
                    " AND [OA_DebitorCreditorID] is null" +
                    " AND UPPER([Account]) LIKE N'" +
                    MyDORVOTRO_Tools.CorrectForTSQLLike(((VELVETRO.OUCComboButton)Sender).textBox1.Text.ToUpper()) +
                    "%' ESCAPE '╚'","[Account]", 0))
                {
                    // The list was cleared above, so on a failed query it stays empty and the
                    // error is shown before returning.
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                //заполняется список
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each row holds the display text, the account number and the ID as strings.
                    // For example, account 2110 named Machines with ID 57 gives "2110 - Machines",
                    // "2110" and "57".
                    e.ComboList.Rows.Add(new object[]{ListForBrows.Rows[i]["Account"].ToString() + " - " +
                        ListForBrows.Rows[i]["Name"].ToString(),ListForBrows.Rows[i]["Account"].ToString(),
                        ListForBrows.Rows[i]["OA_AccountsID"].ToString()});
                }
                // Returning here keeps a fill request from also reaching the button and key
                // branches below.
                return;
            }

            // ButtonClicked is tested before the key branches, so a click never also runs the
            // Return/Tab lookup.
            if (e.ButtonClicked)
            {//кнопка "Выбор" нажата FormAccounts
                // Opens the account browser modally with the current ID preselected. The same two
                // null conditions and the starts-with criterion are given twice: as a ready WHERE
                // string and as per-field criteria in the XML. Unlike the drop-down filter, this
                // LIKE keeps the case of the typed text.
                FormAccounts childform = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                        IDFieldVariable.ToString(),
                        "<MainInfo SQL_WHERESring=\"[OA_ItemsID] is null" +
                        " AND [OA_DebitorCreditorID] is null" +
                        " AND [Account] LIKE N'" +
                        MyDORVOTRO_Tools.CorrectForTSQLLike(((VELVETRO.OUCComboButton)Sender).textBox1.Text) +
                        "%' ESCAPE '╚' " +
                        "\" SQL_WHEREManual=\"False\">" +
                        "  <Fields>" +
                        "    <Field FieldName=\"Account\">" +
                        "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + ((VELVETRO.OUCComboButton)Sender).textBox1.Text + "\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_ItemsID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                        "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                        "    </Field>" +
                        "  </Fields>" +
                        "</MainInfo>",
                        "", true, true);
                // Nothing changes unless the dialog returns OK; any other result keeps both the ID
                // and the text.
                if (childform.ShowDialog() == DialogResult.OK)
                {
                    // SelectedIDs is a comma-separated list and only its first entry is used, so
                    // "15,22" selects ID 15. The text box then shows that account's number, read
                    // from OA_Accounts.
                    string[] StrArrayResult = childform.SelectedIDs.Split(',');
                    if (StrArrayResult.Length > 0)
                    {
                        IDFieldVariable = MyDORVOTRO_Tools.GetIntValue(StrArrayResult[0]);
                        ((VELVETRO.OUCComboButton)Sender).textBox1.Text = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts",
                            "OA_AccountsID=" + MyDORVOTRO_Tools.GetIntValue(StrArrayResult[0]),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout, null, null);
                    }
                }
            }

            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // Empty text leaves the ID and the text unchanged. Otherwise the typed number is
                // looked up through the form's shared MyAccount object.
                if (((VELVETRO.OUCComboButton)Sender).textBox1.Text != "")
                {
                    MyAccount.Get(((VELVETRO.OUCComboButton)Sender).textBox1.Text, ActiveDatabase, true);
                    // On a lookup error the method returns before touching the ID or the text.
                    if (ActiveDatabase.IsError())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                        return;
                    }

                    IDFieldVariable = MyAccount.ID;
                    // An ID of 0 is treated as no match: the text is cleared and the caller stores
                    // 0. A match replaces the typed text with the stored AccountNumber. Focus
                    // stays on the button in both cases.
                    if (IDFieldVariable == 0)
                    {
                        ((VELVETRO.OUCComboButton)Sender).textBox1.Text = "";
                    }
                    else
                    {
                        ((VELVETRO.OUCComboButton)Sender).textBox1.Text = MyAccount.AccountNumber;
                    }
                    ((VELVETRO.OUCComboButton)Sender).Focus();
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {

            }
        }
        // -function ChooseAccount

        // +function oucComboButtonBalanceCostParentAccount_OUCComboButtonChanged
        /// <summary>
        /// Функция обработки событий,которые производит oucComboButtonBalanceCostParentAccount(выбор счета учета)
        /// </summary>
        /// <param name="sender">object-событие сработавшее при работе oucComboButtonBalanceCostParentAccount</param>
        /// <param name="e">OUCComboButtonEventArgs-аргументы события</param>
        private void oucComboButtonBalanceCostParentAccount_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            // The model's account ID is copied into a local so it can be passed by ref. It is
            // written back after every event, including fill requests that leave it unchanged.
            int IDFieldVariable = MyFixedAssets.BalanceCostParentAccountOA_AccountsID;
            ChooseAccount(sender, e, ref IDFieldVariable);
            MyFixedAssets.BalanceCostParentAccountOA_AccountsID = IDFieldVariable;
        }
        // -function oucComboButtonBalanceCostParentAccount_OUCComboButtonChanged

        // +function oucComboButtonAccumulatedTotalWearParentAccount_OUCComboButtonChanged
        /// <summary>
        /// Функция обработки событий,которые производит oucComboButtonAccumulatedTotalWearParentAccount(выбор счета учета)
        /// </summary>
        /// <param name="sender">object-событие сработавшее при работе oucComboButtonAccumulatedTotalWearParentAccount</param>
        /// <param name="e">OUCComboButtonEventArgs-аргументы события</param>
        private void oucComboButtonAccumulatedTotalWearParentAccount_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            // Same pattern as the balance cost account handler, but it stores the result in
            // TotalWearOA_AccounstID.
            int IDFieldVariable = MyFixedAssets.TotalWearOA_AccounstID;
            ChooseAccount(sender, e, ref IDFieldVariable);
            MyFixedAssets.TotalWearOA_AccounstID = IDFieldVariable;
        }
        // -function oucComboButtonAccumulatedTotalWearParentAccount_OUCComboButtonChanged

        // +function comboBoxDepreciationAccrueMethod_SelectedIndexChanged
        /// <summary>
        /// Обработка события(выбирается метод начислениия амортизации)
        /// </summary>
        /// <param name="sender">ComboBox</param>
        /// <param name="e"></param>
        private void comboBoxDepreciationAccrueMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes raised while FormAlreadyActivated is false are ignored. The method, the
            // formulas and the field states are not touched until that flag is set.
            if (!FormAlreadyActivated) { return; }

            // Order matters here. Position i of this array, of the first twelve labels and of the
            // next twelve labels all belong to flag i of a state row.
            VELVETRO.OUCNumericTextBox[] OUCNumericTextBoxArr = {
                oucNumericTextBoxLiquidationValue,
                oucNumericTextBoxServiceLife,
                oucNumericTextBoxProductionQuantityServiceLife,
                oucNumericTextBoxProductionQuantityChargingPeriod,
                oucNumericTextBoxRemainedMonthsQuantityServiceLife,
                oucNumericTextBoxYearDepreciationCoefficient,
                oucNumericTextBoxChargingMonthsQuantity,
                oucNumericTextBoxDepreciationCost,
                oucNumericTextBoxDepreciationAccrueAmount,
                oucNumericTextBoxTotalWear,
                oucNumericTextBoxBalanceCostRevaluationAmount,
                oucNumericTextBoxTotalWearRevaluationAmount
            };
            
            // Indexes 0-11 form the first label set and 12-23 the second.
            // SetoucNumericTextBoxState addresses the second set as i + 12.
            Label[] LabelNameArr = {
                label8,//LiquidationValue
                label9,//ServiceLife
                label22,//ProductionQuantityServiceLife
                label25,//ProductionQuantityChargingPeriod
                label23,//RemainedMonthsQuantityServiceLife
                label24,//YearDepreciationCoefficient
                label1,//ChargingMonthsQuantity
                label26,//DepreciationCost
                label29,//DepreciationAccrueAmount
                label27,//TotalWear
                label28,//BalanceCostRevaluationAmount
                label48,//TotalWearRevaluationAmount
                label36,//LiquidationValue
                label37,//ServiceLife
                label39,//ProductionQuantityServiceLife
                label43,//ProductionQuantityChargingPeriod
                label41,//RemainedMonthsQuantityServiceLife
                label40,//YearDepreciationCoefficient
                label46,//ChargingMonthsQuantity
                label45,//DepreciationCost
                label44,//DepreciationAccrueAmount
                label42,//TotalWear
                label38,//BalanceCostRevaluationAmount
                label42//TotalWearRevaluationAmount
            };
            /*
             * Массив хранит активность polo стоимости для полей формы при выборе методов амортизации (одномерно: 
             * N елементов для одного метода и затем n элементов для другого метода и т д)
             * 0  oucNumericTextBoxLiquidationValue LiquidationValue // ликвидначоянная стоимость
             * 1  oucNumericTextBoxServiceLife ServiceLife монт // К-во месяцев срока эксплуатации для метода "Линейный"
             * 2  oucNumericTextBoxProductionQuantityServiceLife ProductionQuantityServiceLife шт // К-во единиц запланированной продукции для Метода "Прямо пропорц. Количеству продукции"
             * 3  oucNumericTextBoxProductionQuantityChargingPeriod ProductionQuantityChargingPeriod шт // К-во единиц продукции за период для метода "Прямо пропорц. Количеству продукции"
             * 4  oucNumericTextBoxRemainedMonthsQuantityServiceLife RemainedMonthsQuantityServiceLife монт // для метода СПИСАНИЕ СТОИМОСТИ ПРОПОРЦИОНАЛЬНО СРОКУ ПОЛЕЗНОГО ИСПОЛЬЗОВАНИЯ
             * 5  oucNumericTextBoxYearDepreciationCoefficient YearDepreciationCoefficient // Годовой применяемый коэффициент - для метода "Суммы числа лет срока ..."
             * 6  oucNumericTextBoxChargingMonthsQuantity ChargingMonthsQuantity // К-во месяцев в периоде начисления дорпиации
             * 7  oucNumericTextBoxDepreciationCost DepreciationCost // Базовая стоимость для амортизации
             * 8  oucNumericTextBoxDepreciationAccrueAmount DepreciationAccrueAmount // сумма амортизации начисленная (накопленная)
             * 9  oucNumericTextBoxTotalWear TotalWear // Итого нач. износ. Сумма амортизации
             * 10 oucNumericTextBoxBalanceCostRevaluationAmount BalanceCostRevaluationAmount // стоимость после переоценки
             * 11 oucNumericTextBoxTotalWearRevaluationAmount TotalWearRevaluationAmount // Сумма износа после переоценки
            */
            bool[][] oucNumericTextBoxState =
{//+ОСНОВНАЯ СТОИМОСТЬ
new bool[] { false,false,false,false,false,false,false,false,false,false,true,false} //СПИСАНИЕ БАЛАНСОВОЙ СТОИМОСТИ ЕДИНОВРЕМЕННО
,new bool[] { false,false,false,false,false,true,true,true,true,true,true,true}         //ЛИНЕЙНЫЙ
,new bool[] { true,true,false,false,false,false,true,true,true,true,true,true}          //ПРЯМО ПРОПОРЦИОНАЛЬНО КОЛИЧЕСТВУ ПРОДУКЦИИ 
,new bool[] { true,false,true,true,false,false,false,true,true,true,true,true }	        //ЕЖЕГОДНОЕ УМЕНЬШЕНИЕ ОСТАТКА
,new bool[] { true,true,false,false,true,false,false,true,true,true,true,true }	        //СПИСАНИЕ СТОИМОСТИ ПРОПОРЦИОНАЛЬНО СРОКУ ПОЛЕЗНОГО ИСПОЛЬЗОВАНИЯ ИПОТЕКИ И Т.Д.
,new bool[] { false,true,false,false,false,false,true,true,true,true,true,true }        //СУММА ЧИСЛА ЛЕТ СРОКА ПОЛЕЗНОГО ИСПОЛЬЗОВАНИЯ
,new bool[] { false,false,false,false,false,true,false,true,true,true,true,true }	    //СПИСАНИЕ СТОИМОСТИ НА ОСНОВАНИИ ИНФОРМАЦИИ О СТОИМОСТИ ПРОДУКЦИИ (РАБОТ, УСЛУГ) В НАТУРАЛЬНОМ ВЫРАЖЕНИИ
};//-ОСНОВНАЯ СТОИМОСТЬ

            // The combo index is cast straight to DepreciationAccrueMethodENUM and also used as
            // the formula record ID. So the combo items, the enum values and the formula IDs must
            // stay in the same order. The record's E, G and S formula texts fill the three text
            // boxes.
            MyFixedAssets.DepreciationAccrueMethod = (OA_BusinessObject.DepreciationAccrueMethodENUM)(sender as ComboBox).SelectedIndex;
            MyFixedAssetsFormula.GetByID((sender as ComboBox).SelectedIndex, ActiveDatabase, true);
            textBoxE.Text = MyFixedAssetsFormula.EFormula;
            textBoxG.Text = MyFixedAssetsFormula.GFormula;
            textBoxS.Text = MyFixedAssetsFormula.SFormula;

            // Each case picks the state-table row with the same index. Index 3, for example,
            // enables LiquidationValue, ProductionQuantityServiceLife,
            // ProductionQuantityChargingPeriod and flags 7-11, and disables ServiceLife,
            // RemainedMonthsQuantityServiceLife, YearDepreciationCoefficient and
            // ChargingMonthsQuantity. An index outside 0-6, such as -1 with nothing selected,
            // matches no case and leaves the control states as they were.
            switch ((sender as ComboBox).SelectedIndex)
            {//DepreciationAccrueMethodENUM есть в OA_BusinessObject
                case 0:
                    SetoucNumericTextBoxState(OUCNumericTextBoxArr, LabelNameArr, oucNumericTextBoxState[0]);
                    break;
                case 1:
                    SetoucNumericTextBoxState(OUCNumericTextBoxArr, LabelNameArr, oucNumericTextBoxState[1]);
                    break;
                case 2:
                    SetoucNumericTextBoxState(OUCNumericTextBoxArr, LabelNameArr, oucNumericTextBoxState[2]);
                    break;
                case 3:
                    SetoucNumericTextBoxState(OUCNumericTextBoxArr, LabelNameArr, oucNumericTextBoxState[3]);
                    break;
                case 4:
                    SetoucNumericTextBoxState(OUCNumericTextBoxArr, LabelNameArr, oucNumericTextBoxState[4]);
                    break;
                case 5:
                    SetoucNumericTextBoxState(OUCNumericTextBoxArr, LabelNameArr, oucNumericTextBoxState[5]);
                    break;
                case 6:
                    SetoucNumericTextBoxState(OUCNumericTextBoxArr, LabelNameArr, oucNumericTextBoxState[6]);
                    break;
            }
            // Re-evaluates the E formula just loaded, so the accrued amount follows the new
            // method. G and S are not re-run at this point.
            buttonE_Click(null, null);
        }
        // -function comboBoxDepreciationAccrueMethod_SelectedIndexChanged

        // +function SetoucNumericTextBoxState
        /// <summary>
        /// Процедура SetoucNumericTextBoxState показывает какие значения из OUCNumericTextBox будут использоваться
        /// при выборе конкретного метода амортизации
        /// </summary>
        /// <param name="OUCNumericTextBox">OUCNumericTextBox[] - массив OUCNumericTextBox'ов</param>
        /// <param name="label">System.Windows.Forms.Label[] - массив Label')ов</param>
        /// <param name="OUCNumericTextBoxState">bool[] - массив , указыващий какие значения будут использоваться в конкретном методе</param>
        private void SetoucNumericTextBoxState(VELVETRO.OUCNumericTextBox[] OUCNumericTextBox,
            System.Windows.Forms.Label[] label, bool[] OUCNumericTextBoxState)
        {
            // The loop runs over the state row, so a row needs twelve flags and the label array
            // twenty-four entries. Each flag is written to the text box, to its first label and to
            // its second label at i + 12.
            for (int i = 0; i < OUCNumericTextBoxState.Length; i++)
            {
                OUCNumericTextBox[i].Enabled = label[i].Enabled = label[i + 12].Enabled = OUCNumericTextBoxState[i];
            }

            // label44 sits at position 20 of the label array, so the formula buttons and boxes
            // follow flag 8, DepreciationAccrueAmount. That flag is false only in the row for
            // index 0, so E, G and S are disabled for that method alone. These lines must follow
            // the loop because they read the state it just set.
            buttonE.Enabled = textBoxE.Enabled = label44.Enabled;
            buttonG.Enabled = textBoxG.Enabled = label44.Enabled;
            buttonS.Enabled = textBoxS.Enabled = label44.Enabled;
        }
        // -function SetoucNumericTextBoxState

        // +function NumericTextBoxSetNull
        /// <summary>
        /// Обнуляет все NumericTextBox и TextBox
        /// </summary>
        private void NumericTextBoxSetNull()
        {
            // Sets all fourteen numeric inputs to the text "0", including BalanceCost and
            // TotalWearByPurchaseDocument, which the method state table does not cover. Emptying
            // the three formula boxes makes buttonE, buttonG and buttonS return at once until a
            // method loads new formulas.
            oucNumericTextBoxBalanceCost.numericTextBox1.Text = "0";
            oucNumericTextBoxTotalWearByPurchaseDocument.numericTextBox1.Text = "0";
            oucNumericTextBoxLiquidationValue.numericTextBox1.Text = "0";
            oucNumericTextBoxServiceLife.numericTextBox1.Text = "0";
            oucNumericTextBoxProductionQuantityServiceLife.numericTextBox1.Text = "0";
            oucNumericTextBoxProductionQuantityChargingPeriod.numericTextBox1.Text = "0";
            oucNumericTextBoxRemainedMonthsQuantityServiceLife.numericTextBox1.Text = "0";
            oucNumericTextBoxYearDepreciationCoefficient.numericTextBox1.Text = "0";
            oucNumericTextBoxChargingMonthsQuantity.numericTextBox1.Text = "0";
            oucNumericTextBoxDepreciationCost.numericTextBox1.Text = "0";
            oucNumericTextBoxDepreciationAccrueAmount.numericTextBox1.Text = "0";
            oucNumericTextBoxTotalWear.numericTextBox1.Text = "0";
            oucNumericTextBoxBalanceCostRevaluationAmount.numericTextBox1.Text = "0";
            oucNumericTextBoxTotalWearRevaluationAmount.numericTextBox1.Text = "0";
            textBoxE.Text = "";
            textBoxG.Text = "";
            textBoxS.Text = "";
        }
        // -function NumericTextBoxSetNull

        // +function oucComboButtonUnit_OUCComboButtonChanged
        /// <summary>
        /// Обработчик события OUCComboButton из OUC элементов пользователя - выбор единиц измерения в карточке " Основные средства"
        /// oucComboButtonUnit
        /// </summary>
        /// <param name="sender">object-OUCComboButton</param>
        /// <param name="e"></param>
        private void oucComboButtonUnit_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            // Same three-mode handling as ChooseAccount, for units of measure. The filter is a
            // case-insensitive prefix match on [Unit] and passes an empty order argument.
            if (e.FillComboListValueNeeded)
            {//fill list of combobutton 
                //выпадающий список очищается перед вводом
                e.ComboList.Clear();

                OA_BusinessObject.StockUnits oaStockUnits = new OA_BusinessObject.StockUnits();
                if (!oaStockUnits.ListFillData(ActiveDatabase, ref ListForBrows,
                    ActiveDatabase.ComboButtonListItemsCount,
                    " UPPER([Unit]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonUnit.textBox1.Text.ToUpper()) +
                    "%' ESCAPE '╚'", "", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // The unit name serves as both display text and value; the third column
                    // carries OA_StockUnitsID.
                    e.ComboList.Rows.Add(new object[]{ListForBrows.Rows[i]["Unit"].ToString(),
                            ListForBrows.Rows[i]["Unit"].ToString(),ListForBrows.Rows[i]["OA_StockUnitsID"].ToString()});
                }
                return;
            }

            if (e.ButtonClicked)
            {//кнопка "Выбор" нажата FormStockUnits
                // The browser opens with QuantityUnitID preselected. On OK the first selected ID
                // goes to both the model and QuantityUnitID, and the unit name is read back from
                // OA_StockUnits.
                FormStockUnits childform = new FormStockUnits(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                    QuantityUnitID.ToString(),
                    "",
                    "", true);
                if (childform.ShowDialog() == DialogResult.OK)
                {
                    string[] StrArrayResult = childform.SelectedIDs.Split(',');
                    if (StrArrayResult.Length > 0)
                    {
                        MyFixedAssets.OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(StrArrayResult[0]);
                        QuantityUnitID = MyFixedAssets.OA_StockUnitsID;
                        oucComboButtonUnit.textBox1.Text = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits",
                            "OA_StockUnitsID=" + MyDORVOTRO_Tools.GetIntValue(StrArrayResult[0]),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout, null, null);
                    }
                }
            }

            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // Return or Tab ignores the typed text and takes the unit ID from the button's
                // Tag. If the lookup reports an error, the text is cleared and the model keeps its
                // previous unit ID.
                OA_BusinessObject.StockUnits oaStockUnits = new OA_BusinessObject.StockUnits();
                oaStockUnits.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonUnit.Tag), ActiveDatabase, true);
                if (ActiveDatabase.IsError())
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                    oucComboButtonUnit.textBox1.Text = "";
                    return;
                }
                // Only the model is updated here; QuantityUnitID keeps the value last set by the
                // browse path.
                MyFixedAssets.OA_StockUnitsID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonUnit.Tag);
            }
            else if (e.PressedKey == Keys.Escape)
            {

            }
        }
        // -function oucComboButtonUnit_OUCComboButtonChanged

        // +function SetDateTimePickerFormat
        /// <summary>
        /// Устанавливает формат даты для dateTimePicker'a
        /// </summary>
        /// <param name="sender">Объект</param>
        private void SetDateTimePickerFormat(object sender)
        {
            // A checked picker shows its value in DateFormat. An unchecked one gets a single space
            // as its format, so no date is displayed. The sender must be a DateTimePicker,
            // otherwise the as cast yields null.
            if ((sender as DateTimePicker).Checked)
            {
                (sender as DateTimePicker).CustomFormat = DateFormat;
            }
            else
            {
                (sender as DateTimePicker).CustomFormat = " ";
            }
        }
        // -function SetDateTimePickerFormat

        // +function dateTimePickerProductionDate_ValueChanged
        /// <summary>
        /// Обработчик события ValueChanged dateTimePicker'a
        /// </summary>
        /// <param name="sender">Объект</param>
        /// <param name="e"></param>
        private void dateTimePickerProductionDate_ValueChanged(object sender, EventArgs e)
        {
            // Each of the five date pickers' ValueChanged handlers only forwards here, so the
            // display format follows the picker's Checked state at its last value change.
            SetDateTimePickerFormat(sender);
        }
        // -function dateTimePickerProductionDate_ValueChanged

        // +function dateTimePickerIncomeDate_ValueChanged
        /// <summary>
        /// Обработчик события ValueChanged dateTimePicker'a
        /// </summary>
        /// <param name="sender">Объект</param>
        /// <param name="e"></param>
        private void dateTimePickerIncomeDate_ValueChanged(object sender, EventArgs e)
        {
            SetDateTimePickerFormat(sender);
        }
        // -function dateTimePickerIncomeDate_ValueChanged

        // +function dateTimePickerDateFunctioninigBegan_ValueChanged
        /// <summary>
        /// Обработчик события ValueChanged dateTimePicker'a
        /// </summary>
        /// <param name="sender">Объект</param>
        /// <param name="e"></param>
        private void dateTimePickerDateFunctioninigBegan_ValueChanged(object sender, EventArgs e)
        {
            SetDateTimePickerFormat(sender);
        }
        // -function dateTimePickerDateFunctioninigBegan_ValueChanged

        // +function dateTimePickerCloseDate_ValueChanged
        /// <summary>
        /// Обработчик события ValueChanged dateTimePicker'a
        /// </summary>
        /// <param name="sender">Объект</param>
        /// <param name="e"></param>
        private void dateTimePickerCloseDate_ValueChanged(object sender, EventArgs e)
        {
            SetDateTimePickerFormat(sender);
        }
        // -function dateTimePickerCloseDate_ValueChanged

        // +function dateTimePickerTransmetted_ValueChanged
        /// <summary>
        /// Обработчик события ValueChanged dateTimePicker'a
        /// </summary>
        /// <param name="sender">Объект</param>
        /// <param name="e"></param>
        private void dateTimePickerTransmetted_ValueChanged(object sender, EventArgs e)
        {
            SetDateTimePickerFormat(sender);
        }
        // -function dateTimePickerTransmetted_ValueChanged

        // +function oucComboButtonResponsiblePerson_OUCComboButtonChanged
        /// <summary>
        /// Обработчик события VELVETRO.OUCComboButtonChangedHandler для OUCComboButton oucComboButtonResponsiblePerson
        /// </summary>
        /// <param name="sender">object-вызывающий объект</param>
        /// <param name="e">OUCComboButtonEventArgs</param>
        private void oucComboButtonResponsiblePerson_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            // Unlike the unit and department lists, this filter puts % on both sides, so the typed
            // text may occur anywhere in the name. Typing "st" finds every name containing "ST" in
            // any case. Results are ordered by [Name].
            if (e.FillComboListValueNeeded)
            {//fill list of combobutton and TextBox 
                //выпадающий список очищается перед вводом
                e.ComboList.Clear();
                if (!MyPerson.ListFillData(ActiveDatabase, ref ListForBrows,
                                           ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonResponsiblePerson.textBox1.Text.ToUpper()) +
                    "%' ESCAPE '╚'", "[Name]", false, 0, false))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Rows hold the name twice, as display text and value, followed by
                    // OA_DebitorCreditorID.
                    e.ComboList.Rows.Add(new object[]{ListForBrows.Rows[i]["Name"].ToString(),
                            ListForBrows.Rows[i]["Name"].ToString(),ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString()});
                }
                return;
            }

            if (e.ButtonClicked)
            {//кнопка "Выбор" нажата FormPerson
                // The browser opens with DebitorCreditorID preselected. On OK the first selected
                // person is loaded into MyPerson, its ID is copied to both the model and
                // DebitorCreditorID, and its name is shown.
                FormPerson childform = new FormPerson(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                    DebitorCreditorID.ToString(),
                    "", "", true);
                if (childform.ShowDialog() == DialogResult.OK)
                {
                    string[] StrArrayResult = childform.SelectedIDs.Split(',');
                    if (StrArrayResult.Length > 0)
                    {
                        MyPerson.Get(MyDORVOTRO_Tools.GetIntValue(StrArrayResult[0]), ActiveDatabase, true);
                        MyFixedAssets.OA_DebitorCreditorID = MyPerson.ID;
                        DebitorCreditorID = MyPerson.ID;
                        oucComboButtonResponsiblePerson.textBox1.Text = MyPerson.Name;
                    }
                }
            }

            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // The Tag decides the result, not the typed text. The Tag check and a successful
                // MyPerson.Get for the Tag's ID must both pass. Otherwise the text is cleared and
                // the model's person ID becomes 0.
                if (oucComboButtonResponsiblePerson.Tag != "" &&
                    MyPerson.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonResponsiblePerson.Tag), ActiveDatabase, true))
                {
                    MyFixedAssets.OA_DebitorCreditorID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonResponsiblePerson.Tag);
                }
                else
                {
                    oucComboButtonResponsiblePerson.textBox1.Text = "";
                    MyFixedAssets.OA_DebitorCreditorID = 0;
                }
                // Focus moves to dateTimePickerTransmetted whether or not a person was found.
                dateTimePickerTransmetted.Focus();
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape puts back the name held in the model's ResponsiblePerson, discarding the
                // typed text without changing any ID.
                oucComboButtonResponsiblePerson.textBox1.Text = MyFixedAssets.ResponsiblePerson;
            }
        }
        // -function oucComboButtonResponsiblePerson_OUCComboButtonChanged

        // +function oucComboButtonDepartment_OUCComboButtonChanged
        /// <summary>
        /// Обработчик события VELVETRO.OUCComboButtonChangedHandler для OUCComboButton oucComboButtonDepartment
        /// </summary>
        /// <param name="sender">object-вызывающий объект</param>
        /// <param name="e">OUCComboButtonEventArgs</param>
        private void oucComboButtonDepartment_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            // A fresh department object serves the fill and Return/Tab branches of this event.
            OA_BusinessObject.EmployeeDepartment myEmployeeDepartment = new OA_BusinessObject.EmployeeDepartment();
            if (e.FillComboListValueNeeded)
            {//fill list of combobutton and TextBox 
                //выпадающий список очищается перед вводом
                e.ComboList.Clear();

                // Case-insensitive prefix match on [Name], ordered by [Name]. Rows hold the name
                // twice and then OA_EmployeeDepartmentID.
                if (!myEmployeeDepartment.ListFillData(ActiveDatabase, ref ListForBrows,
                    ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Name]) LIKE N'" +
                    MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonDepartment.textBox1.Text.ToUpper()) +
                    "%' ESCAPE '╚'", "[Name]", false, 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[]{ListForBrows.Rows[i]["Name"].ToString(),
                            ListForBrows.Rows[i]["Name"].ToString(),ListForBrows.Rows[i]["OA_EmployeeDepartmentID"].ToString()});
                }
                return;
            }

            if (e.ButtonClicked)
            {//кнопка "Выбор" нажата FormEmployeeDepartment
                // On OK the first selected ID is copied to the model and to EmployeeDepartmentID,
                // and the name is read back from OA_EmployeeDepartment.
                FormEmployeeDepartment childform = new FormEmployeeDepartment(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                    EmployeeDepartmentID.ToString(),
                    "", "", true);
                if (childform.ShowDialog() == DialogResult.OK)
                {
                    string[] StrArrayResult = childform.SelectedIDs.Split(',');
                    if (StrArrayResult.Length > 0)
                    {
                        MyFixedAssets.OA_EmployeeDepartmentID = MyDORVOTRO_Tools.GetIntValue(StrArrayResult[0]);
                        EmployeeDepartmentID = MyFixedAssets.OA_EmployeeDepartmentID;
                        oucComboButtonDepartment.textBox1.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_EmployeeDepartment",
                            "OA_EmployeeDepartmentID=" + MyDORVOTRO_Tools.GetIntValue(StrArrayResult[0]),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout, null, null);
                    }
                }
            }

            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // Same rule as the person lookup: the Tag check must pass and the department must
                // load, or the model ID becomes 0 and the text is cleared. Focus moves to
                // oucComboButtonCommnet either way.
                if (oucComboButtonDepartment.Tag != "" &&
                    myEmployeeDepartment.Get(MyDORVOTRO_Tools.GetIntValue(oucComboButtonDepartment.Tag), ActiveDatabase, true))
                {
                    MyFixedAssets.OA_EmployeeDepartmentID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonDepartment.Tag);
                }
                else
                {
                    MyFixedAssets.OA_EmployeeDepartmentID = 0;
                    oucComboButtonDepartment.textBox1.Text = "";
                }
                oucComboButtonCommnet.Focus();
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape restores the department name held by the model, leaving the ID as it is.
                oucComboButtonDepartment.textBox1.Text = MyFixedAssets.Department;
            }
        }
        // -function oucComboButtonDepartment_OUCComboButtonChanged

        // +function oucNumericTextBoxBalanceCost_OUCNumericTextBoxChanged
        /// <summary>
        /// Обработчик события VELVETRO.OUCNumericTextBoxChangedHandler для элементов oucNumericTextBoxDepre...
        /// </summary>
        /// <param name="sender">object-вызывающий объект событие</param>
        /// <param name="e">OUCNumericTextBoxEventArgs</param>
        private void oucNumericTextBoxBalanceCost_OUCNumericTextBoxChanged(object sender, VELVETRO.OUCNumericTextBoxEventArgs e)
        {
            // Several numeric fields share this handler and are told apart by control Name.
            // Nothing runs before FormAlreadyActivated is set. After that, every change recolours
            // the fields, even for method 0, which then returns before any formula runs.
            if (!FormAlreadyActivated) { return; }
            ColoringDepreciations();
            
            if (comboBoxDepreciationAccrueMethod.SelectedIndex == 0) { return; }
            // These three are the fields that buttonE, buttonG and buttonS write. A change to any
            // of them stops here, so only input fields start a recalculation.
            if ((sender as Control).Name == "oucNumericTextBoxDepreciationAccrueAmount" ||
                (sender as Control).Name == "oucNumericTextBoxTotalWear" ||
                (sender as Control).Name == "oucNumericTextBoxTotalWearRevaluationAmount")
            { return; }

            // DepreciationCostIsEmpty was set when the balance cost field gained focus. If the
            // depreciation cost was "0" or empty then, it takes the new balance cost, so typing
            // 1500 sets it to 1500. Otherwise it keeps its own value and a translated warning asks
            // for it to be changed too.
            if ((sender as Control).Name == "oucNumericTextBoxBalanceCost")
            {
                if (!DepreciationCostIsEmpty)
                {
                    labelWarning.Text = MyVELVETRO_Tools.TranslateString("Change depreciation cost too!", MyDORVOTRO_Interface, "JaldaDor");
                }
                else
                {
                    oucNumericTextBoxDepreciationCost.numericTextBox1.Text = oucNumericTextBoxBalanceCost.numericTextBox1.Text;
                }
            }
            if ((sender as Control).Name == "oucNumericTextBoxDepreciationCost")
            {
                // Editing the depreciation cost itself clears that warning.
                labelWarning.Text = "";
            }
            // The formulas run in the fixed order E, G, S. They write the accrued amount, the
            // total wear and the wear after revaluation, with DepreciationAssigns called before
            // the first, between each pair and after the last.
            DepreciationAssigns();
            buttonE_Click(null, null);
            DepreciationAssigns();
            buttonG_Click(null, null);
            DepreciationAssigns();
            buttonS_Click(null, null);
            DepreciationAssigns();
        }
        // -function oucNumericTextBoxBalanceCost_OUCNumericTextBoxChanged

        // +function buttonE_Click
        /// <summary>
        /// Обработчик события Click для кнопки buttonE
        /// </summary>
        /// <param name="sender">object-вызывающий объект событие</param>
        /// <param name="e">EventArgs</param>
        private void buttonE_Click(object sender, EventArgs e)
        {
            // An empty or blank formula returns before anything else, including recolouring. For
            // method 0 the formula is not evaluated, but the fields are still recoloured.
            if(string.IsNullOrWhiteSpace(textBoxE.Text)) { return; }
            double ConvertToDouble;
            // Calculate_E returns text; if it does not parse as a double, the accrued amount is
            // left unchanged. A parsed value is rounded to two decimals, so 1234.567 becomes
            // 1234.57, and is formatted with the current culture.
            if (comboBoxDepreciationAccrueMethod.SelectedIndex != 0)
                if (double.TryParse(MyFixedAssets.Calculate_E(textBoxE.Text), out ConvertToDouble))
                {
                    oucNumericTextBoxDepreciationAccrueAmount.numericTextBox1.Text =
                        (Math.Round(ConvertToDouble, 2)).ToString();
                }
            ColoringDepreciations();
        }
        // -function buttonE_Click

        // +function buttonG_Click
        /// <summary>
        /// Обработчик события Click для кнопки buttonG
        /// </summary>
        /// <param name="sender">object-вызывающий объект событие</param>
        /// <param name="e">EventArgs</param>
        private void buttonG_Click(object sender, EventArgs e)
        {
            // Same steps as buttonE_Click for the G formula, writing the total wear. Unlike
            // buttonE_Click, it does not recolour the fields.
            if (string.IsNullOrWhiteSpace(textBoxG.Text)) { return; }
            double ConvertToDouble;
            if (comboBoxDepreciationAccrueMethod.SelectedIndex != 0)
                if (double.TryParse(MyFixedAssets.Calculate_G(textBoxG.Text), out ConvertToDouble))
                {
                    oucNumericTextBoxTotalWear.numericTextBox1.Text =
                        (Math.Round(ConvertToDouble, 2)).ToString();
                }
        }
        // -function buttonG_Click

        // +function buttonS_Click
        /// <summary>
        /// Обработчик события Click для кнопки buttonS
        /// </summary>
        /// <param name="sender">object-вызывающий объект событие</param>
        /// <param name="e">EventArgs</param>
        private void buttonS_Click(object sender, EventArgs e)
        {
            // The S formula result goes to the wear amount after revaluation, rounded to two
            // decimals. An empty formula, method 0 or an unparsable result leaves that field
            // unchanged.
            if (string.IsNullOrWhiteSpace(textBoxS.Text)) { return; }
            double ConvertToDouble;
            if (comboBoxDepreciationAccrueMethod.SelectedIndex != 0)
                if (double.TryParse(MyFixedAssets.Calculate_S(textBoxS.Text), out ConvertToDouble))
                {
                    oucNumericTextBoxTotalWearRevaluationAmount.numericTextBox1.Text =
                        (Math.Round(ConvertToDouble, 2)).ToString();
                }
        }
        // -function buttonS_Click

        // +function oucComboButtonCostCentre_OUCComboButtonChanged
        /// <summary>
        /// Обработчик события VELVETRO.OUCComboButtonChangedHandler для OUCComboButton oucComboButtonCostCentre
        /// </summary>
        /// <param name="sender">object-вызывающий объект</param>
        /// <param name="e">OUCComboButtonEventArgs</param>
        private void oucComboButtonCostCentre_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            // Contains match on [Name], ordered by [Name]. These rows have only display text and
            // value, both the name, and no ID column, so the Return/Tab branch resolves the cost
            // centre from its name.
            if (e.FillComboListValueNeeded)
            {
                //выпадающий список очищается перед вводом
                e.ComboList.Clear();
                if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows,
                    ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Name]) LIKE N'%" +
                    MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCostCentre.textBox1.Text.ToUpper()) +
                    "%' ESCAPE '╚'", "[Name]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[]{ListForBrows.Rows[i]["Name"].ToString(),
                            ListForBrows.Rows[i]["Name"].ToString()});
                }
                return;
            }

            if (e.ButtonClicked)
            {//кнопка "Выбор" нажата FormCostCentre
                // The browser opens with the ID of the cost centre last loaded into MyCostCentre
                // and returns a single SelectedID. Only CostCentreID and the text are updated
                // here, not MyFixedAssets.
                FormCostCentre childform = new FormCostCentre(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                    MyCostCentre.ID.ToString(), "", "", true, true);
                if (childform.ShowDialog() == DialogResult.OK)
                {
                    CostCentreID = childform.SelectedID;
                    // An ID of 0 clears the text and returns, leaving MyCostCentre as it was, so a
                    // later Escape restores the previous name.
                    if (CostCentreID == 0)
                    {
                        oucComboButtonCostCentre.textBox1.Text = "";
                        return;
                    }
                    MyCostCentre.GetByID(CostCentreID, ActiveDatabase, true);
                    if (ActiveDatabase.IsError())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                        return;
                    }
                    oucComboButtonCostCentre.textBox1.Text = MyCostCentre.CostCentreName;
                }
            }

            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // Empty text does nothing, not even moving focus. Otherwise the name is looked up
                // and an ID of 0 clears the text. A match is loaded again by ID so the text shows
                // the stored CostCentreName. Focus then goes to buttonOK unless the first lookup
                // reported an error.
                if (oucComboButtonCostCentre.textBox1.Text != "")
                {
                    MyCostCentre.Get(oucComboButtonCostCentre.textBox1.Text, ActiveDatabase, true);
                    if (ActiveDatabase.IsError())
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                        return;
                    }
                    CostCentreID = MyCostCentre.ID;
                    if (CostCentreID == 0)
                    {
                        oucComboButtonCostCentre.textBox1.Text = "";
                    }
                    else
                    {
                        MyCostCentre.GetByID(CostCentreID, ActiveDatabase, true);
                        if (ActiveDatabase.IsError())
                        {
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, LocRM.BaseName, true);
                        }
                        else
                        {
                            oucComboButtonCostCentre.textBox1.Text = MyCostCentre.CostCentreName;
                        }
                    }
                    buttonOK.Focus();
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {
                // Escape restores the name of the cost centre last loaded into MyCostCentre.
                oucComboButtonCostCentre.textBox1.Text = MyCostCentre.CostCentreName;
            }
        }
        // -function oucComboButtonCostCentre_OUCComboButtonChanged

        // +function oucNumericTextBoxBalanceCost_Enter
        /// <summary>
        /// Обработчик события Enter для поля ввода oucNumericTextBoxBalanceCost
        /// </summary>
        /// <param name="sender">object-вызывающий объект</param>
        /// <param name="e">EventArgs</param>
        private void oucNumericTextBoxBalanceCost_Enter(object sender, EventArgs e)
        {
            // Runs when focus enters the balance cost field, before it is edited, so the change
            // handler sees the depreciation cost as it was at that moment. The test is a plain
            // string compare: "0" and "" count as empty, while "0.00" does not.
            if (oucNumericTextBoxDepreciationCost.numericTextBox1.Text == "0" || oucNumericTextBoxDepreciationCost.numericTextBox1.Text == "")
            {
                DepreciationCostIsEmpty = true;
            }
            else
            {
                DepreciationCostIsEmpty = false;
            }
        }
        // -function oucNumericTextBoxBalanceCost_Enter

        // +function oucComboButtonCurrency_OUCComboButtonChanged
        /// <summary>
        /// Обработчик события VELVETRO.OUCComboButtonChangedHandler для элементов oucComboButtonCurrency
        /// </summary>
        /// <param name="sender">object-вызывающий объект событие</param>
        /// <param name="e">VELVETRO.OUCComboButtonEventArgs</param>
        private void oucComboButtonCurrency_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
            // The filter matches a currency code starting with the text or a name containing it,
            // both case-insensitive, ordered by [Currency]. Typing "EU" finds code "EUR" and also
            // any name with "eu" inside.
            if (e.FillComboListValueNeeded)
            {
                //Валюта
                //выпадающий список очищается перед вводом
                e.ComboList.Clear();

                OA_BusinessObject.Currency oaCurrency = new OA_BusinessObject.Currency();
                if (!oaCurrency.ListFillData(ActiveDatabase, ref ListForBrows,
                    ActiveDatabase.ComboButtonListItemsCount,
                    "UPPER([Currency]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) +
                    "%' ESCAPE '╚' OR UPPER([Name]) Like N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) +
                    "%' ESCAPE '╚'", "[Currency]", 0))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Rows have two columns: "code - name" as display text and the code as value,
                    // for example "EUR - Euro" and "EUR".
                    e.ComboList.Rows.Add(new object[]{ListForBrows.Rows[i]["Currency"].ToString() +" - "+
                        ListForBrows.Rows[i]["Name"].ToString(),
                        ListForBrows.Rows[i]["Currency"].ToString()});
                }
                return;
            }

            if (e.ButtonClicked)
            {//кнопка "Выбор" нажата FormCurrencies
                // The browser gets the server's current date in the DPCCstruct and the ID of the
                // currency whose code is typed. Empty text or a failed lookup leaves that ID at 0.
                GalmeBex.DPCCstruct DPC = new GalmeBex.DPCCstruct();
                DPC.Date = MyTools.GetServerDateTime(ActiveDatabase);
                int CurrencyID = 0;
                if (oucComboButtonCurrency.textBox1.Text.Trim() != "")
                {
                    OA_BusinessObject.Currency oaCurrency = new OA_BusinessObject.Currency();
                    if (oaCurrency.Get(oucComboButtonCurrency.textBox1.Text, ActiveDatabase, true))
                    {
                        CurrencyID = oaCurrency.ID;
                    }
                }

                FormCurrencies childform = new FormCurrencies(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface,
                    DPC,CurrencyID.ToString(),
                    "", "", true);
                if (childform.ShowDialog() == DialogResult.OK)
                {
                    // Only the text box changes, to the code of the first selected currency. This
                    // handler stores no ID and has no Return, Tab or Escape branch.
                    string[] StrArrayResult = childform.SelectedIDs.Split(',');
                    if (StrArrayResult.Length > 0)
                    {
                        (sender as VELVETRO.OUCComboButton).textBox1.Text = MyDORVOTRO_Tools.GetValue("Currency", "OA_Currencies",
                            "OA_CurrenciesID=" + MyDORVOTRO_Tools.GetIntValue(StrArrayResult[0]),
                            ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection,
                            ActiveDatabase.CommandTimeout, null, null);
                    }
                }
            }
        }
        // -function oucComboButtonCurrency_OUCComboButtonChanged
    }
}
