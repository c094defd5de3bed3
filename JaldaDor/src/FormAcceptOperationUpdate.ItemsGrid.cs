using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    /// <summary>
    /// Форма правки приходной накладной.
    /// </summary>
    public partial class FormAcceptOperationUpdate : Form
    {
        #region Часть интерфейса, отвечающая за отображение данных

        #region Данные о номенклатурах - элемент интерфейса "dataTreeGridViewItems"
        /// <summary>
        /// Работа с элементом "data Tree Grid View Items"
        /// </summary>
        private void dataTreeGridViewItems_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            // Stays empty for every column except Unit, which builds its own LIKE condition.
            string Filter = "";
            // Если изменялось содержимое колонки с кодом или названием номенклатуры
            if (e.ColumnName == "Item" || e.ColumnName == "Code")
            {
                // Выбираем наименования номенклатур, удовлетворяющих условию пользователя по набору первых букв
                if (MyItem.FillDataForComboList(ActiveDatabase, e.ComboList, e.ComboTextboxValue, e.ColumnName == "Code"))
                {                  
                }
                else
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                }
                // Each column branch returns, so no later branch runs for the same event.
                return;
            }

            // Если изменялось содержимое колонки с единицами измерения
            if (e.ColumnName == "Unit")
            {
                // Cleared before the item check so a row without an item shows an empty list, not
                // the previous row's units.
                e.ComboList.Clear();
                // Если по строке OA_AcceptOperation выбрали номенклатуру
                if (MyDORVOTRO_Tools.GetIntValue(MyAcceptOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) != 0)
                {
                    // Id номенклатуры по строке OA_AcceptOperation
                    string OA_ItemsID = MyAcceptOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    // The typed text is escaped for LIKE and matched as a prefix; '╚' is the
                    // escape character the helper output relies on, so both must change together.
                    Filter = " [Unit] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'";
                }
                else  // Если номенклатура не выбрана, комбо-лист не заполняем
                {
                    // Units are offered only after the row has an item.
                    return;
                }

                OA_BusinessObject.StockUnits MyStockUnits = new OA_BusinessObject.StockUnits();
                // The list is capped at 10 rows; the filter matches the unit text only, and the
                // item id read above is not used in it.
                if (MyStockUnits.ListFillData(ActiveDatabase, ref ListForBrows, 10, Filter, "", 0))
                {
                    // перебираем построчно выбранный пользователем список юанит, сформированный запросом к базе по условию
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // Выводим очередную юнит в комбо-лист
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["OA_StockUnitsID"].ToString() });
                    }
                }
                else
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                }
                return;
            }
            
            // Если изменялось содержимое колонки с кодом родительского счёта
            if (e.ColumnName == "Register parent account")
            {
                e.ComboList.Clear();
                // Выбираем счета, удовлетворяющие условию пользователя по набору первых цифр кода
                if (MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, 10, "(UPPER([Account]) LIKE N'"
                    + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper())
                    + "%' ESCAPE '╚'"
                    + " OR UPPER([Name]) LIKE N'%"
                    + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper())
                    + "%' ESCAPE '╚') AND [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null", "[Account]", 0))
                {
                    // перебираем построчно выбранный пользователем список счетов, сформированный запросом к базе по условию
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // Выводим очередной код счета и его имя в комбо-лист
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString() });
                    }
                }
                else
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                }
                return;                
            }

             // Если изменялось содержимое колонки с кодом ЦФУ
            if (e.ColumnName == "Cost centre")
            {
                e.ComboList.Clear();
                // Выбираем ЦФУ, удовлетворяющие условию пользователя по набору букв наименования ЦФУ или его комментарию
                if (MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" +
                    " OR UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                {
                    // перебираем построчно выбранный пользователем список ЦФУ, сформированный запросом к базе по условию
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // Выводим очередное имя ЦФУ и его комментарий в комбо-лист
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString() + " - " + ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Name"].ToString() });
                    }
                }
                else
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                }
                return;
            }

            // Если изменялось содержимое колонки с кодом ЕТ
            if (e.ColumnName == "Cost unit")
            {
                e.ComboList.Clear();
                // Выбираем ЕТ, удовлетворяющие условию пользователя по набору букв наименования ЕТ или его комментарию
                if (MyCostUnit.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'" +
                    " OR UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0))
                {
                    // перебираем построчно выбранный пользователем список ЕТ, сформированный запросом к базе по условию
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // Выводим очередное имя ЕТ и его комментарий в комбо-лист
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString() + " - " + ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Name"].ToString() });
                    }
                }
                else
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                }
                return;
            }
        }

        /// <summary>
        /// Работа с элементом "data Tree Grid View Items"
        /// </summary>
        private void dataTreeGridViewItems_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                // Если изменилось наименование или код номенклатуры
                case "Code":
                case "Item":
                    // Если выбрали номенклатуру из комбо-листа, то записываем OA_ItemsID в OA_AcceptOperation
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                    {
                        MyAcceptOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                    }
                    // Если номенклатуру ввели с клавиатуры и она не выбрана из комбо-листа, то записываем её код или мнемоник (что ввели в ячейку) в OA_AcceptOperation
                    if (e.TagValue == "" && e.NewValue != "" && e.ColumnName == "Code")
                    {
                        MyAcceptOperation.ItemsView.Rows[e.RowIndex]["Code"] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    }
                    // The handler writes the bound row itself, so the control's own write of the
                    // cell value is cancelled.
                    e.Cancel = true;
                    break;
                
                // Если изменилась единица измерения
                case "Unit":
                    // Если выбрали базовую единицу измерения из комбо-листа, то записываем её OA_StockUnitsID в OA_AcceptOperation
                    if (e.TagValue != "")
                    {
                        MyAcceptOperation.ItemsView.Rows[e.RowIndex]["OA_StockUnitsID"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                    }
                    e.Cancel = true;
                    break;

                // Если изменилась данные о типе номенклатуры
                case "Item type":
                    // A null value clears only the edited cell, while a non-empty value is copied
                    // to every selected row; an empty string changes nothing.
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            // Получаем список выделенных строк
                            int[] indexes= dataTreeGridViewItems.GetSelectedRowIndexes();

                            // Для каждой выделенной пользователем строки
                            for (int i = 0; i < indexes.Length; i++)
                            {
                                // Only the first character of the chosen text is read as the type
                                // number, so the list texts must start with a single digit; for
                                // example "2 - ..." stores 2.
                                MyAcceptOperation.ItemsView.Rows[indexes[i]]["Item type"] = MyDORVOTRO_Tools.GetIntValue(e.NewValue.Substring(0, 1));
                            }
                        }
                    }
                    else
                    {
                        MyAcceptOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;

                // Если изменилась данные о включении акцизов в счёт поставщика
                case "Is invoice expense":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            // Получаем список выделенных строк
                            int[] RowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

                            // Для каждой выделенной пользователем строки
                            for (int i = 0; i < RowIndexes.Length; i++)
                            {
                                MyAcceptOperation.ItemsView.Rows[RowIndexes[i]]["Is invoice expense"] = e.NewValue;
                            }
                        }
                    }
                    else
                    {
                        MyAcceptOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;

                // Если изменился код родительского счета, то записываем его OA_AccountsID в OA_AcceptOperation
                case "Register parent account":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            // Получаем список выделенных строк
                            int[] RowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

                            // Для каждой выделенной пользователем строки
                            for (int i = 0; i < RowIndexes.Length; i++)
                            {
                                // The account id comes from the combo-list tag, not the typed
                                // text, so text typed without picking from the list stores
                                // GetIntValue of an empty tag.
                                MyAcceptOperation.ItemsView.Rows[RowIndexes[i]]["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                            }
                        }
                    }
                    else
                    {
                        MyAcceptOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;

                // Если изменилась ставка НДС
                case "VATRate":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            // Получаем список выделенных строк
                            int[] RowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

                            // Для каждой выделенной пользователем строки
                            for (int i = 0; i < RowIndexes.Length; i++)
                            {
                                MyAcceptOperation.ItemsView.Rows[RowIndexes[i]]["VATRate"] = e.NewValue;
                            }
                        }
                    }
                    else
                    {
                        MyAcceptOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;

                // Если изменилась данные о ставке НДС в счёте поставщика
                case "Supplier item VAT type":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            // Получаем список выделенных строк
                            int[] RowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

                            // Для каждой выделенной пользователем строки
                            for (int i = 0; i < RowIndexes.Length; i++)
                            {
                                // As with the item type, only the leading digit of the chosen text
                                // is stored.
                                MyAcceptOperation.ItemsView.Rows[RowIndexes[i]]["Supplier item VAT type"] = MyDORVOTRO_Tools.GetIntValue(e.NewValue.Substring(0, 1));
                            }
                        }
                    }
                    else
                    {
                        MyAcceptOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;

                // Если изменилась ставка акциза
                case "ExciseRate":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            // Получаем список выделенных строк
                            int[] indexes = dataTreeGridViewItems.GetSelectedRowIndexes();

                            // Для каждой выделенной пользователем строки
                            for (int i = 0; i < indexes.Length; i++)
                            {
                                MyAcceptOperation.ItemsView.Rows[indexes[i]]["ExciseRate"] = e.NewValue;
                            }
                        }
                    }
                    else
                    {
                        MyAcceptOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;

                // Если изменилась данные о бесплатном принятии на баланс
                case "Free accept":
                    if (e.NewValue != null)
                    {
                        if (e.NewValue != "")
                        {
                            // Получаем список выделенных строк
                            int[] RowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

                            // Для каждой выделенной пользователем строки
                            for (int i = 0; i < RowIndexes.Length; i++)
                            {
                                MyAcceptOperation.ItemsView.Rows[RowIndexes[i]]["Free accept"] = e.NewValue;
                            }
                        }
                    }
                    else
                    {
                        MyAcceptOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
                    }
                    e.Cancel = true;
                    break;

                // Если изменился ЦФУ - записываем его наименование в OA_AcceptOperation 
                case "Cost centre":
                    // Получаем список выделенных строк
                    int[] CostCentreRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

                    // Для каждой выделенной пользователем строки
                    for (int i = 0; i < CostCentreRowIndexes.Length; i++)
                    {
                        // The cost centre name text is copied to all selected rows; the
                        // OA_CostCentreID column is not touched here and is set only through the
                        // picker dialog.
                        MyAcceptOperation.ItemsView.Rows[CostCentreRowIndexes[i]][e.ColumnName] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    }
                    e.Cancel = true;

                    break;

                // Если изменился комментарий - записываем его Comment в OA_AcceptOperation 
                case "Comment":
                    // Получаем список выделенных строк
                    int[] commentRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

                    // Для каждой выделенной пользователем строки
                    for (int i = 0; i < commentRowIndexes.Length; i++)
                    {
                        MyAcceptOperation.ItemsView.Rows[commentRowIndexes[i]][e.ColumnName] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    }
                    e.Cancel = true;

                    break;

                // Если изменилась ЕТ - записываем её наименование в OA_AcceptOperation 
                case "Cost unit":
                    // Получаем список выделенных строк
                    int[] CostUnitRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

                    // Для каждой выделенной пользователем строки
                    for (int i = 0; i < CostUnitRowIndexes.Length; i++)
                    {
                        MyAcceptOperation.ItemsView.Rows[CostUnitRowIndexes[i]][e.ColumnName] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    }
                    e.Cancel = true;

                    break;
            }
            // Repaints once after any column so values written to other selected rows become
            // visible.
            dataTreeGridViewItems.Refresh();
        }

        /// <summary>
        /// Работа с элементом dataTreeGridViewItems
        /// </summary>
        private void dataTreeGridViewItems_AfterUpdate(object sender, VELVETRO.AfterUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                // Если изменилась ставка НДС, записываем её в настройки формы
                case "VATRate":
                    // The last VAT rate entered is saved so GetLastVAT can offer it when the
                    // invoice has a single line.
                    MyVELVETRO_Tools.SetSetting("CurrentSettings", "VATRate", MyAcceptOperation.ItemsView.Rows[e.RowIndex]["VATRate"].ToString(), MyDORVOTRO_Interface);
                    break;
            }
            // Runs before the row is copied into RowAfterUpdate, so the column visibility it may
            // change does not affect the comparison.
            ItemHasADoubleRegistrationUnit(e.RowIndex, e.ColumnName);
            // RowAfterUpdate is compared with the row saved before the edit; any difference, or a
            // changed row count, raises the warning.
            RowAfterUpdate.ImportRow(MyAcceptOperation.ItemsView.Rows[e.RowIndex]);

            // Если изменилось количество строк или содержимое строки, показываем предупреждение
            if (RowsCountBeforeUpdate != MyAcceptOperation.ItemsView.Rows.Count || !MyDORVOTRO_Tools.IsTableRowsEqual(RowBeforeUpdate.Rows[0], RowAfterUpdate))
            {
                ShowReflectionWarning(true);
            }

            // Показываем сообщение об необходимости пересчёта расходов по всем строкам накладной из-за изменения акциза и/или НДС, если это требуется
            ShowInvoiceExpensesRecalcMessage();
            // Shows any error queued by the handlers and helpers above during this update.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "JaldaDor");
        }

        /// <summary>
        /// Ставит номенклатуре флаг "Номенклатура имеет двойную единицу измерения регистра остатков-United parts", 
        /// если в таблице OA_StockUnits есть записи с таким наименованием единицы измерения
        /// </summary>
        /// <param name="RowIndex">О какой строке идёт речь</param>
        /// <param name="ColName">О какой колонке идёт речь</param>
        private void ItemHasADoubleRegistrationUnit(int RowIndex, string ColName)
        {
            // Only an item change can bring in a double registration unit.
            if (ColName != "Code" && ColName != "Item")
            {
                return;
            }
            if (!MyDORVOTRO_Tools.GetBooleanValue(dataTreeGridViewItems.SourceDataTable.Rows[RowIndex]["Has a double registration unit"].ToString()))
            {
                return;
            }
            // The two columns are only ever shown here, never hidden, so they stay visible for
            // later rows too.
            if (!dataTreeGridViewItems.treeGridView1.Columns["Quantity in register unit"].Visible || !dataTreeGridViewItems.treeGridView1.Columns["Register unit"].Visible)
            {
                dataTreeGridViewItems.treeGridView1.Columns["Quantity in register unit"].Visible = true;
                dataTreeGridViewItems.treeGridView1.Columns["Register unit"].Visible = true;
            }
        }

        /// <summary>
        /// Работа с элементом "data Tree Grid View Items"
        /// </summary>
        private void dataTreeGridViewItems_AfterInsert(object sender, AfterInsertArgs e)
        {
        }

        /// <summary>
        /// Возвращает величину последнего выбранного значения ставки НДС в накладной, если получается, или из настроек формы
        /// </summary>
        private double GetLastVAT()
        {
            if (MyAcceptOperation.ItemsView.Rows.Count > 1)
            {
                // The new line is assumed to be the last row, so the one before it (Count - 2)
                // holds the most recent VAT rate; with one row or none the saved form setting is
                // used.
                return MyDORVOTRO_Tools.GetDoubleValue(MyAcceptOperation.ItemsView.Rows[MyAcceptOperation.ItemsView.Rows.Count - 2]["VATRate"].ToString(), 8);
            }
            else
            {
                // Falls back to the VATRate stored by the AfterUpdate handler, or "0" when nothing
                // has been saved yet.
                return MyDORVOTRO_Tools.GetDoubleValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "VATRate", "0", MyDORVOTRO_Interface),8);
            }
        }
        #endregion

        #region Комментарии - элемент интерфейса "Комментарий" (oucComboButtonComment)
        /// <summary>
        /// Работа с элементом "oucComboButtonComment"
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            // Если заполняем комбо-лист на случай если пользователь захочет вставить из него строчку в Комментарий
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                // Выбираем комментарии, удовлетворяющие условию пользователя по набору букв
                if (MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]", 0))
                {
                    // перебираем построчно выбранный пользователем список комментариев, сформированный запросом к базе по условию
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // Выводим очередной комментарий в комбо-лист
                        e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString() });
                    }
                    // The warning is raised even when the list was only filled for browsing and
                    // the comment text has not changed.
                    ShowReflectionWarning(true);
                }
                else
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName);
                }
                return;
            }

            // Если в комбо-листе выбрали свой комментарий
            if (e.ButtonClicked)
            {
                FormComments MyComments = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                                              ActiveDatabase,
                                                              MyDORVOTRO_Interface,
                                                              "",
                                                              "",
                                                              "",
                                                              true);
                if ( MyComments.ShowDialog() == DialogResult.OK)
                {
                    // Every chosen comment is appended in the selection order, separated by a
                    // single space.
                    string[] SelectedIds = MyComments.SelectedIDs.Split(',');
                    // перебираем построчно выбранные пользователем строки
                    for (int i = 0; i < SelectedIds.Length; i++)
                    {
                        // Если строка с комментарием свободна
                        if (oucComboButtonComment.textBox1.Text == "")
                        {
                            // Добавляем очередной комментарий в комбо-лист
                            oucComboButtonComment.textBox1.Text = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedIds[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                        else
                        {
                            oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedIds[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                    // Перемещаем курсор в конец строки
                    oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
                    ShowReflectionWarning(true);
                }
            }
        }
        #endregion

        #region Обработка кнопки-дроп-листа элемента dataTreeGridViewItems
        /// <summary>
        /// Работа с элементом "data Tree Grid View Items"
        /// </summary>
        private void dataTreeGridViewItems_ComboButtonButtonClick(object sender, VELVETRO.ComboButtonButtonEventArgs e)
        {
            string Code = "", OAID = "";
            // В зависимости от того, какой колонки принадлежит комбобаттон, отрабатываем обработку кнопки
            switch (e.ColumnName)
            {
                // Обработка для Кода и Наименования
                case "Code":
                case "Item":
                    // The picker opens on the item just chosen in the list when there is a tag,
                    // otherwise on the item already stored in the row.
                    if (e.TagValue != "")
                    {
                        OAID = e.TagValue;
                    }
                    else
                    {
                        OAID = MyAcceptOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    }
                    Code = OAID;

                    // Получаем список номенклатур, отвечающий нашему условию отбора
                    FormItems MyFormItems = new FormItems(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                                              ActiveDatabase,
                                                              MyDORVOTRO_Interface,
                                                              Code,
                                                              "<MainInfo SQL_WHERESring=\"[ViewOA_Items].[Close date] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"Close date\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>",
                                                              "",
                                                              true);

                    // Если были выбраны номенклатуры, в случае, если выбрал более одной номенклатуры, то остальные добавляем в конец таблицы как новые строки
                    if (MyFormItems.ShowDialog() == DialogResult.OK && MyFormItems.SelectedIDs != "")
                    {
                        // Массив выделенных в форме номенклатур
                        string[] SelectedIDs = MyFormItems.SelectedIDs.Split(',');

                        // Перебираем массив выделенных с формы id номенклатурных единиц
                        for (int i = 1; i < SelectedIDs.Length; i++)
                        {
                            // Создаём новую строку
                            DataRow myNewRow;
                            myNewRow = MyAcceptOperation.ItemsView.NewRow();
                            MyAcceptOperation.ItemsView.Rows.Add(myNewRow);

                            // Вписываем Id номенклатуры в только что созданную строчку
                            MyAcceptOperation.ItemsView.Rows[MyAcceptOperation.ItemsView.Rows.Count - 1]["OA_ItemsID"] = SelectedIDs[i];
                        }

                        // Перебираем выделенные строки таблицы dataTreeGridViewItems
                        int[] indexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                        foreach (var rowIndex in indexes)
                        {
                            // Записываем в выделенные строки таблицы dataTreeGridViewItems выбранную с формы номенклатурную единицу
                            MyAcceptOperation.ItemsView.Rows[rowIndex]["OA_ItemsID"] = SelectedIDs[0];
                        }

                        // Записываем в ячейку Code или Item новое значение для того чтобы VELVETRO не отменил это изменение, во время AfterUpdate события
                        switch (e.ColumnName)
                        {
                            case "Code":
                                e.CellTextBox.Text = MyAcceptOperation.ItemsView.Rows[e.RowIndex]["Code"].ToString();
                                break;
                            case "Item":
                                e.CellTextBox.Text = MyAcceptOperation.ItemsView.Rows[e.RowIndex]["Item"].ToString();
                                break;
                        }

                        // The tag carries the id into BeforeStartUpdate, which stores it as
                        // OA_ItemsID.
                        e.TagValue = SelectedIDs[0];
                        dataTreeGridViewItems.Refresh();
                        dataTreeGridViewItems.CurrentColumnIndex = e.ColumnIndex;
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "");
                        ShowReflectionWarning(true);
                        // Finish ends the edit with the values written here.
                        e.Finish = true;
                    }
                    break;
                // Обработка для единицы измерения (базовой)
                case "Unit":
                    // Выясняем, действительно ли выделенная в таблице строка со счётом отвечает номенклатурной единице
                    if (MyDORVOTRO_Tools.GetIntValue(MyAcceptOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                    {
                        // Если номенклатура в строке не выбрана, форму не открываем
                        return;
                    }
                    // Формируем условие отбора элементов для формы
                    Code = MyAcceptOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();

                    // OAID is still empty in this branch; the item id is held in Code and is not
                    // what is passed here.
                    FormStockUnits MyFormStockUnits = new FormStockUnits(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                                              ActiveDatabase,
                                                              MyDORVOTRO_Interface,
                                                              MyAcceptOperation.ItemsView.Rows[e.RowIndex]["OA_StockUnitsID"].ToString(),
                                                              OAID,
                                                              "",
                                                              true);
                    // Если были выбраны базовые единицы измерения, то записываем код первой из выбранных в соответствующую ячейку
                    if (MyFormStockUnits.ShowDialog() == DialogResult.OK)
                    {
                        dataTreeGridViewItems.Refresh();
                        // Записываем данные с формы в ячейки
                        e.TagValue = MyFormStockUnits.SelectedID.ToString();
                        // This lookup uses ConnectionTimeout, while the other lookups use
                        // CommandTimeout.
                        e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID=" + MyFormStockUnits.SelectedID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout);
                        ShowReflectionWarning(true);
                    }
                    break;
                // Обработка для кода родительского счета
                case "Register parent account":
                    // Получаем список счетов, отвечающий нашему условию отбора
                    int AccountID = MyDORVOTRO_Tools.GetIntValue(MyAcceptOperation.ItemsView.Rows[e.RowIndex]["OA_AccountsID"].ToString());

                    FormAccounts MyFormAccounts = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                                              ActiveDatabase,
                                                              MyDORVOTRO_Interface,
                                                              AccountID.ToString(),
                                                              "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>",
                                                              "",
                                                              true,true);

                    // Если были выбраны отборы, то записываем id первого из выбранных счетов в соответствующую ячейку (счёт)
                    if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                    {
                        // Split always returns at least one element, so SelectedIds[0] exists even
                        // when nothing was picked, in which case it is an empty string.
                        string[] AccountsSelectedIds = MyFormAccounts.SelectedIDs.Split(',');

                        if (AccountsSelectedIds.Length > -1)
                        {
                            // Перебираем выделенные строки таблицы dataTreeGridViewItems
                            int[] indexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            foreach (var rowIndex in indexes)
                            {
                                // Записываем в выделенные строки таблицы dataTreeGridViewItems выбранный с формы счёт
                                MyAcceptOperation.ItemsView.Rows[rowIndex]["OA_AccountsID"] = AccountsSelectedIds[0];
                            }
                            dataTreeGridViewItems.Refresh();

                            // Записываем данные с формы в ячейки
                            e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + AccountsSelectedIds[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }
                    break;
                // Обработка для кода ЦФУ
                case "Cost centre":
                    // Получаем список ЦФУ, отвечающий нашему условию отбора
                    int CodeOfCostCentre = MyDORVOTRO_Tools.GetIntValue(MyAcceptOperation.ItemsView.Rows[e.RowIndex]["OA_CostCentreID"].ToString());

                    FormCostCentre MyFormCostCentre = new FormCostCentre(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                                              ActiveDatabase,
                                                              MyDORVOTRO_Interface,
                                                              CodeOfCostCentre.ToString(),
                                                              "",
                                                              "",
                                                              true,true);

                    // Если были выбраны ЦФУ, то записываем id первого из выбранных ЦФУ в соответствующую ячейку
                    if (MyFormCostCentre.ShowDialog() == DialogResult.OK)
                    {
                        string[] SelectedIds = MyFormCostCentre.SelectedIDs.Split(',');

                        // Перебираем массив выделенных с формы id ЦФУ
                        if (SelectedIds.Length > -1)
                        {
                            // Перебираем выделенные строки таблицы dataTreeGridViewItems
                            int[] indexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            foreach (var rowIndex in indexes)
                            {
                                // Записываем в выделенные строки таблицы dataTreeGridViewItems выбранный с формы ЦФУ
                                MyAcceptOperation.ItemsView.Rows[rowIndex]["OA_CostCentreID"] = SelectedIds[0];
                            }
                            dataTreeGridViewItems.Refresh();

                            // Записываем данные с формы в ячейки
                            e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID=" + SelectedIds[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }
                    break;
                // Обработка для кода ЕТ
                case "Cost unit":
                    // Получаем список ЕТ, отвечающий нашему условию отбора
                    int CodeOfCostUnit = MyDORVOTRO_Tools.GetIntValue(MyAcceptOperation.ItemsView.Rows[e.RowIndex]["OA_CostUnitID"].ToString());

                    FormCostUnit MyFormCostUnit = new FormCostUnit(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                                              ActiveDatabase,
                                                              MyDORVOTRO_Interface,
                                                              CodeOfCostUnit.ToString(),
                                                              "",
                                                              "",
                                                              true);

                    // Если были выбраны ЕТ, то записываем id первой из выбранных ЕТ в соответствующую ячейку
                    if (MyFormCostUnit.ShowDialog() == DialogResult.OK)
                    {
                        string[] SelectedIds = MyFormCostUnit.SelectedIDs.Split(',');

                        // Перебираем массив выделенных с формы id ЕТ
                        if (SelectedIds.Length > -1)
                        {
                            // Перебираем выделенные строки таблицы dataTreeGridViewItems
                            int[] indexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            foreach (var rowIndex in indexes)
                            {
                                // Записываем в выделенные строки таблицы dataTreeGridViewItems выбранную с формы ЕТ
                                MyAcceptOperation.ItemsView.Rows[rowIndex]["OA_CostUnitID"] = SelectedIds[0];
                            }
                            dataTreeGridViewItems.Refresh();

                            // Записываем данные с формы в ячейки
                            e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID=" + SelectedIds[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }
                    break;
                // Обработка для комментария строки
                case "Comment":
                    // Получаем список комментариев, отвечающий нашему условию отбора
                    FormComments MyFormComments = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
                                                              ActiveDatabase,
                                                              MyDORVOTRO_Interface,
                                                              "",
                                                              "",
                                                              "",
                                                              true);

                    // Если был(и) выбран(ы) комментарии, то записываем его(их) в соответствующую(ие) ячейку(и)
                    if (MyFormComments.ShowDialog() == DialogResult.OK)
                    {
                        string[] SelectedIds = MyFormComments.SelectedIDs.Split(',');

                        // Перебираем массив выделенных с формы id комментариев
                        if (SelectedIds.Length > -1)
                        {
                            // Перебираем выделенные строки таблицы dataTreeGridViewItems
                            int[] indexes = dataTreeGridViewItems.GetSelectedRowIndexes();
                            // The text is looked up once and the same comment is written to every
                            // selected row; only the first chosen comment is used.
                            string Comment=MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedIds[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

                            foreach (var rowIndex in indexes)
                            {
                                // Записываем в выделенные строки таблицы dataTreeGridViewItems выбранный с формы комментарий
                                MyAcceptOperation.ItemsView.Rows[rowIndex]["Comment"] = Comment;
                            }
                            dataTreeGridViewItems.Refresh();
                            dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }
                    break;
            }


        }
        #endregion

        #endregion
    }
}
