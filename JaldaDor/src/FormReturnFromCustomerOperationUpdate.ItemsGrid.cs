/*
 * Handles the items grid and the comment box of a return-from-customer form. It offers lookup
 * lists filtered by the typed text, opens picker dialogs and writes the chosen IDs or texts
 * straight into the rows of MyReturnFromCustomer.ItemsView. Many edits are applied to every
 * selected row, and the grid's own write is then cancelled. Every list lookup reuses the shared
 * scratch table ListForBrows. AfterUpdate compares the edited row with RowBeforeUpdate and
 * RowsCountBeforeUpdate, so those fields have to hold the pre-edit state when it runs. Edits that
 * change data call ShowReflectionWarning(true) because rows are changed in place instead of
 * through a save button.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;
using VELVETRO;

namespace JaldaDor
{
    /// <summary>
    /// Форма регистрации в ЭККА операций возврата от покупателя.
    /// </summary>
    public partial class  FormReturnFromCustomerOperationUpdate : System.Windows.Forms.Form
    {
        #region Описания функций возникающих в результате действий пользователя или обращения к форме из других форм.

        //Заполняем данные для списка допустимых значений для выбранного поля форовой таблицы
        private void dataTreeGridViewItems_ComboButtonListNeeded(object sender, VELVETRO.ComboButtonListNeededEventArgs e)
        {
            // Fills e.ComboList with candidates for the cell being edited, choosing the source by
            // e.ColumnName; a column not listed in the switch leaves the list as it was. The Item
            // and Code cases hand the work to MyItem.FillDataForComboList and differ only in the
            // last argument (false for Item, true for Code). The other cases query into
            // ListForBrows and copy each row as display text, cell text and, for Unit and account,
            // an ID as a third value.
            string Criteria = "";
            string ItemIDs = "";
            switch (e.ColumnName)//заполняем список available values в зависимостиот поля которое редактируется
            {
                case "Item":
                    // A false return means the lookup failed. The error stored on ActiveDatabase
                    // is shown, and the handler returns with the list in whatever state the call
                    // left it.
                    if (!MyItem.FillDataForComboList(ActiveDatabase, e.ComboList, e.ComboTextboxValue, false))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                        return;
                    }
                    break;
                case "Code":
                    if (!MyItem.FillDataForComboList(ActiveDatabase, e.ComboList, e.ComboTextboxValue, true))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                        return;
                    }
                    break;
                case "Unit":
                    // Clearing first matters: when the early return below is taken, the user sees
                    // an empty list instead of leftovers from another cell.
                    e.ComboList.Clear();

                    // Units are offered only for a row that already points to an item. An
                    // OA_ItemsID that GetIntValue reads as 0 ends the handler with the list empty.
                    if (MyDORVOTRO_Tools.GetIntValue(MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                        return;

                    ItemIDs = MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    // Allows the item's own stock unit plus every unit linked to it through
                    // OA_ItemStockUnits, merged with UNION. For item 15 this gives
                    // "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE
                    // OA_ItemsID=15 UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits
                    // WHERE OA_ItemsID=15))". The button-click handler builds the same text for
                    // the unit dialog.
                    Criteria = "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID="
                        + ItemIDs
                        + " UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID="
                        + ItemIDs + "))";

                    // Narrows the units to names that start with the typed text, since the % comes
                    // only after it. Both sides are compared upper-cased. The typed text passes
                    // through CorrectForTSQLLike, and the pattern declares '╚' as its escape
                    // character, as every lookup in this file does.
                    Criteria = Criteria + " AND (UPPER([Unit]) LIKE N'"
                                                + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper().ToUpper())
                                                + "%' ESCAPE '╚')";

                    OA_BusinessObject.StockUnits MyStockUnits = new OA_BusinessObject.StockUnits();
                    // The number of rows returned is capped by
                    // ActiveDatabase.ComboButtonListItemsCount, and an empty sort argument is
                    // passed.
                    if (!MyStockUnits.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, Criteria, ""))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                        return;
                    }

                    // Display and cell text are both the unit name. The third value is the
                    // OA_StockUnitsID that BeforeStartUpdate's Unit case expects in e.TagValue.
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        e.ComboList.Rows.Add(new object[]{ListForBrows.Rows[i]["Unit"].ToString()
                                                         ,ListForBrows.Rows[i]["Unit"].ToString()
                                                         ,ListForBrows.Rows[i]["OA_StockUnitsID"].ToString()
                                                         });
                    }
                    break;
                case "Register parent account":
                    e.ComboList.Clear();

                    // Matches the account code by prefix or the name anywhere, sorted by
                    // [Account]. Only accounts with neither OA_ItemsID nor OA_DebitorCreditorID
                    // set are included, the same restriction the account dialog applies. For typed
                    // "40", account 4010 matches, and so does any account whose name contains
                    // "40".
                    if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount
                        , "(UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"
                        + " OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚')"
                        + " AND [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null", "[Account]", 0))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // The list shows "Account - Name", puts only the account code into the
                        // cell, and carries OA_AccountsID as the ID used by BeforeStartUpdate.
                        e.ComboList.Rows.Add(new object[]{ListForBrows.Rows[i]["Account"] + " - " + ListForBrows.Rows[i]["Name"]
                                                         ,ListForBrows.Rows[i]["Account"].ToString()
                                                         ,ListForBrows.Rows[i]["OA_AccountsID"].ToString()
                                                         });
                    }

                    break;

                case "Cost centre":
                    e.ComboList.Clear();

                    // Cost centres match the typed text anywhere in Name or in Comment, in any
                    // order of rows returned.
                    if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount
                        , " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"
                        + " OR UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", ""))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // Only two values are added, with no ID, so choosing from this list puts
                        // the name text into the cell. BeforeStartUpdate then writes that text
                        // into the "Cost centre" column of the selected rows.
                        e.ComboList.Rows.Add(new object[]{ListForBrows.Rows[i]["Name"] + " - " + ListForBrows.Rows[i]["Comment"]
                                                         ,ListForBrows.Rows[i]["Name"].ToString()
                                                         });
                    }
                    break;

                case "Cost unit":
                    e.ComboList.Clear();

                    // Cost units are searched the same way as cost centres: substring in Name or
                    // Comment, with no sort.
                    if (!MyCostUnit.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount
                                               , " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'"
                                               + " OR UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", ""))
                    {
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                        return;
                    }

                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // As for cost centres, the entry carries the display text "Name - Comment"
                        // and the name, with no ID.
                        e.ComboList.Rows.Add(new object[]{ListForBrows.Rows[i]["Name"] + " - " + ListForBrows.Rows[i]["Comment"]
                                                         ,ListForBrows.Rows[i]["Name"].ToString()
                                                         });
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs before the grid stores an edit. It writes the value into ItemsView itself and, for
        /// every listed column except Unit, sets e.Cancel so the grid does not also store the raw
        /// cell text. Most cases copy the value to every row returned by GetSelectedRowIndexes, so
        /// a multi-row selection is edited in one go. Columns not in the switch pass through
        /// untouched, and the Refresh at the end makes the directly written values visible.
        /// </summary>
        private void dataTreeGridViewItems_BeforeStartUpdate(object sender, VELVETRO.BeforeStartUpdateArgs e)
        {
            int[] RowIndexes;
            switch (e.ColumnName)
            {
                case "Code":
                case "Item":
                    // OA_ItemsID is rewritten when a list entry supplied a tag, or when the typed
                    // text differs from the old text; in that second case the value comes from the
                    // empty tag. Re-entering the same text without a choice keeps the current
                    // item.
                    if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
                        MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_ItemsID"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                    //при создании новой записи в таблице, коллонка Code сама не заполняется
                    if (e.TagValue == "" && e.NewValue != "" && e.ColumnName == "Code")
                        MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["Code"] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    // Cancelling keeps the grid from storing the typed text in Item or Code
                    // itself. Only OA_ItemsID, and Code for a typed new code, are written here.
                    e.Cancel = true; break;
                // Unit is not cancelled, so the grid still stores the cell text after
                // OA_StockUnitsID is set here. Text typed without picking from the list leaves
                // OA_StockUnitsID unchanged.
                case "Unit":
                    if (e.TagValue != "")
                        MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_StockUnitsID"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                    break;
                case "Register parent account":
                    // A null value clears the account of the current row only. An empty string
                    // changes nothing. Any other value writes the tag's ID into every selected
                    // row.
                    if (e.NewValue == null)
                        MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_AccountsID"] = System.DBNull.Value;
                    else if (e.NewValue != "")
                    {
                        RowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes(); //Если было выбрано более 1 строки, то редактируем их все!!!
                        for (int i = 0; i < RowIndexes.Length; i++)
                        {
                            MyReturnFromCustomer.ItemsView.Rows[RowIndexes[i]]["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
                        }
                    }
                    e.Cancel = true; break;
                case "RS item VAT type":
                    // The type number is taken from the first character of the chosen text, so a
                    // value such as "2 ..." stores 2. A null value clears only the current row,
                    // and an empty string is ignored.
                    if (e.NewValue == null)
                    {
                        MyReturnFromCustomer.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = System.DBNull.Value;
                    }
                    else if (e.NewValue != "")
                    {
                        RowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes(); //Если было выбрано более 1 строки, то редактируем их все!!!
                        for (int i = 0; i < RowIndexes.Length; i++)
                        {
                            MyReturnFromCustomer.ItemsView.Rows[RowIndexes[i]]["RS item VAT type"] = MyDORVOTRO_Tools.GetIntValue(e.NewValue.Substring(0, 1));
                        }
                    }
                    e.Cancel = true; break;
                case "VATRate":
                    // The rate text is copied as it is into each selected row. Null clears only
                    // the current row, and an empty string does nothing.
                    if (e.NewValue == null)
                    {
                        MyReturnFromCustomer.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = System.DBNull.Value;
                    }
                    else  if (e.NewValue != "")
                    {
                        RowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes(); //Если было выбрано более 1 строки, то редактируем их все!!!
                        for (int i = 0; i < RowIndexes.Length; i++)
                        {
                            MyReturnFromCustomer.ItemsView.Rows[RowIndexes[i]]["VATRate"] = e.NewValue;
                        }
                    }
                    e.Cancel = true; break;
                case "ExciseRate":
                    // Same rules as VATRate: null clears the current row, an empty string is
                    // ignored, and other text goes to every selected row.
                    if (e.NewValue == null)
                    {
                        MyReturnFromCustomer.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = System.DBNull.Value;
                    }
                    else  if (e.NewValue != "")
                    {
                        RowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes(); //Если было выбрано более 1 строки, то редактируем их все!!!
                        for (int i = 0; i < RowIndexes.Length; i++)
                        {
                            MyReturnFromCustomer.ItemsView.Rows[RowIndexes[i]]["ExciseRate"] = e.NewValue;
                        }
                    }
                    e.Cancel = true; break;
                case "Cost centre":
                    // Cost centre, Comment and Cost unit have no null or empty test. Whatever
                    // GetStringValue yields for the new value is written into the same-named
                    // column of every selected row.
                    RowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes(); //Если было выбрано более 1 строки, то редактируем их все!!!
                    for (int i = 0; i < RowIndexes.Length; i++)
                    {
                        MyReturnFromCustomer.ItemsView.Rows[RowIndexes[i]][e.ColumnName] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    }
                    e.Cancel = true; break;
                case "Comment":
                    RowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes(); //Если было выбрано более 1 строки, то редактируем их все!!!
                    for (int i = 0; i < RowIndexes.Length; i++)
                    {
                        MyReturnFromCustomer.ItemsView.Rows[RowIndexes[i]][e.ColumnName] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    }
                    e.Cancel = true; break;
                case "Cost unit":
                    RowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes(); //Если было выбрано более 1 строки, то редактируем их все!!!
                    for (int i = 0; i < RowIndexes.Length; i++)
                    {
                        MyReturnFromCustomer.ItemsView.Rows[RowIndexes[i]][e.ColumnName] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
                    }
                    e.Cancel = true; break;
            }
            // Needed because most cases cancel the grid's own write and change the data rows
            // directly.
            dataTreeGridViewItems.Refresh();
        }  

        /// <summary>
        /// Runs after an edit is stored. A VATRate edit is saved as the "CurrentSettings"/"VATRate"
        /// setting, which AfterInsert later reads for new rows. The handler then checks the double
        /// registration unit, compares the row with its pre-edit copy and shows any pending
        /// database error.
        /// </summary>
        private void dataTreeGridViewItems_AfterUpdate(object sender, VELVETRO.AfterUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "VATRate":
                    MyVELVETRO_Tools.SetSetting("CurrentSettings", "VATRate"
                              , MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["VATRate"].ToString(), MyDORVOTRO_Interface);

                    break;
            }

            // Only acts for Code and Item edits; see ItemHasADoubleRegistrationUnit.
            ItemHasADoubleRegistrationUnit(e.RowIndex, e.ColumnName);

            // Copies the edited row into RowAfterUpdate. A warning is raised if the row count
            // differs from RowsCountBeforeUpdate, or if IsTableRowsEqual finds
            // RowBeforeUpdate.Rows[0] different from it, so an edit that restores the same values
            // raises no warning.
            RowAfterUpdate.ImportRow(MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]);

            //Если данные были изменены пользователем более чем во временном ресурсе, т.е. в реальном
            //Отобразить предупреждение, что данные не сохранены в БД

            if ((RowsCountBeforeUpdate != MyReturnFromCustomer.ItemsView.Rows.Count) 
                            || (!MyDORVOTRO_Tools.IsTableRowsEqual(RowBeforeUpdate.Rows[0], RowAfterUpdate, 0)))
            {
                // Так как мы не использем кнопку save для сохранения данных, а меняем строки сразу в таблице форы, то
                // делаем вызов функции ShowReflectionWarning
                ShowReflectionWarning(true);
            }

            // Shows any error recorded on ActiveDatabase during the edit. Here the caller is named
            // "JaldaDor" rather than the assembly full name used elsewhere in this file.
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "JaldaDor");

        }

        /// <summary>
        /// Reveals the "Quantity in register unit" and "Register unit" columns after a Code or Item
        /// edit selects an item whose "Has a double registration unit" flag is true. The flag is
        /// read from dataTreeGridViewItems.SourceDataTable at the same RowIndex. The columns are
        /// only ever shown here, never hidden again.
        /// </summary>
        private void ItemHasADoubleRegistrationUnit(int RowIndex, string ColName)
        {

            if (ColName != "Code" && ColName != "Item")
                return;

            if (!MyDORVOTRO_Tools.GetBooleanValue(dataTreeGridViewItems.SourceDataTable.Rows[RowIndex]["Has a double registration unit"].ToString()))
                return;

            // If either column is hidden, both are made visible, so the pair always appears
            // together.
            if (( ((DataGridView)dataTreeGridViewItems.treeGridView1).Columns["Quantity in register unit"].Visible == false)
                || (((DataGridView)dataTreeGridViewItems.treeGridView1).Columns["Register unit"].Visible == false))
            {

                ((DataGridView)dataTreeGridViewItems.treeGridView1).Columns["Quantity in register unit"].Visible = true;
                ((DataGridView)dataTreeGridViewItems.treeGridView1).Columns["Register unit"].Visible = true;
            }
        }

        /// <summary>
        /// Prepares a row the grid has just added. Its VATRate ends up as the stored
        /// "CurrentSettings"/"VATRate" setting, with "0" as the default, and that setting is
        /// refreshed by every VATRate edit in AfterUpdate. The insert is flagged as an unsaved
        /// change.
        /// </summary>
        private void dataTreeGridViewItems_AfterInsert(object sender, VELVETRO.AfterInsertArgs e)
        {
            MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["VATRate"] = GetLastVAT();

            MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["VATRate"] = MyDORVOTRO_Tools.GetDoubleValue((MyVELVETRO_Tools.GetSetting("CurrentSettings", "VATRate"
                    , "0", MyDORVOTRO_Interface, true)));

            ShowReflectionWarning(true);

        }

        /// <summary>
        /// With at least two rows, returns the VATRate of the row at Count - 2, the one before the
        /// last. For 3 rows that is index 1. With zero or one row it falls back to the stored
        /// setting, defaulting to "0".
        /// </summary>
        private double GetLastVAT()
        {
            if (MyReturnFromCustomer.ItemsView.Rows.Count > 1)
                return MyDORVOTRO_Tools.GetDoubleValue(MyReturnFromCustomer.ItemsView.Rows[MyReturnFromCustomer.ItemsView.Rows.Count -2]["VATRate"].ToString());
            else
                return MyDORVOTRO_Tools.GetDoubleValue((MyVELVETRO_Tools.GetSetting("CurrentSettings", "VATRate"
                    , "0", MyDORVOTRO_Interface, true)));
        }

        /// <summary>
        /// Serves the form's comment box in two modes. When a list is needed, comments containing
        /// the typed text are listed, sorted by [Comment], with the text as both display and value.
        /// When the button is clicked, FormComments opens and the chosen comments are appended to
        /// the box.
        /// </summary>
        private void oucComboButtonComment_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
        {
          if (e.FillComboListValueNeeded)
            {                 //заполняем список available values
                e.ComboList.Clear();

                if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount
                    , "UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonComment.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Comment]"))
                {
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                    return;
                }

                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    e.ComboList.Rows.Add(new object[]{ListForBrows.Rows[i]["Comment"].ToString()
                                                         ,ListForBrows.Rows[i]["Comment"].ToString()});
                }
                // The warning is raised even when only the candidate list is filled, before
                // anything is chosen.
                ShowReflectionWarning(true);
            }
            else if (e.ButtonClicked)
            {
                //Запустить форму комментарии
                FormComments MyFormComments = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog
                                ,ActiveDatabase, MyDORVOTRO_Interface);

                if (MyFormComments.ShowDialog() == DialogResult.OK)
                {
                    // SelectedIDs is a comma-separated list, and each ID's text is fetched with
                    // its own query. For "3,7" with an empty box, the box gets the text of 3, then
                    // a space and the text of 7. Existing text is kept and extended the same way.
                    string[] SelectedIDs = MyFormComments.SelectedIDs.Split(',');
                    //Присоединить комментарии к существующим
                    for (int i = 0; i < SelectedIDs.Length; i++)
                    {
                        if (oucComboButtonComment.textBox1.Text == "") 
                            oucComboButtonComment.textBox1.Text = MyDORVOTRO_Tools.GetValue("Comment"
                                    , "OA_Comments", "OA_CommentsID=" + SelectedIDs[i]
                                    , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        else
                            oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text
                                        + " " + MyDORVOTRO_Tools.GetValue("Comment"
                                        , "OA_Comments", "OA_CommentsID=" + SelectedIDs[i]
                                        , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }
                    // The text was set by code, so the caret is moved to its end for further
                    // typing.
                    oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;//устанавливаем курсор в конец строки(т.к. установили текст сами)
                }
            }
        }

         /// <summary>
         /// Opens a picker dialog for the cell whose button was clicked. On OK it writes the chosen
         /// ID into every selected row, sets the cell text, and sets e.Finish for most columns. The
         /// first ID of a multi-selection is the one applied to the rows, except for items, where
         /// each further ID becomes a new row.
         /// </summary>
         private void dataTreeGridViewItems_ComboButtonButtonClick(object sender, VELVETRO.ComboButtonButtonEventArgs e)
        {
            string Criteria = "";
            switch (e.ColumnName)
            {//определяем колонку для которой была нажата кнопка
                case "Code":
                case "Item":
                    string ItemID;
                    // The dialog opens at the tag's item if a list choice is pending, otherwise at
                    // the row's current OA_ItemsID. The XML filter limits it to items with no
                    // close date.
                    if (e.TagValue != "")
                        ItemID = e.TagValue;
                    else
                        ItemID = MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();

                    FormItems MyFormItems = new FormItems(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog
                        , ActiveDatabase, MyDORVOTRO_Interface, ItemID, "<MainInfo SQL_WHERESring=\"[ViewOA_Items].[Close date] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"Close date\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>");
                    if (MyFormItems.ShowDialog() == DialogResult.OK)
                    {
                        if (MyFormItems.SelectedIDs != "")
                        {
                            // Each ID after the first adds a new row at the end of ItemsView. Then
                            // the first ID goes into every selected row. Picking "5,8,9" with two
                            // rows selected gives both rows item 5 and appends two rows with items
                            // 8 and 9.
                            string[] SelectedIDs = MyFormItems.SelectedIDs.Split(',');
                            //Если выбрано несколько идентификаторов, то нужно добавить записи в таблицу
                            for (int i = 1; i < SelectedIDs.Length; i++)
                            {//добавляем записи в таблицу
                                DataRow NewRow = MyReturnFromCustomer.ItemsView.NewRow();
                                MyReturnFromCustomer.ItemsView.Rows.Add(NewRow);
                                MyReturnFromCustomer.ItemsView.Rows[MyReturnFromCustomer.ItemsView.Rows.Count - 1]["OA_ItemsID"] = SelectedIDs[i];
                            }
                            //затем заполняем данные(если была выбрана более чем одна строка то заполняем в каждой из них)
                            int[] SelRowsIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelRowsIndexes.Length; i++)
                            {//заполняем данные
                                MyReturnFromCustomer.ItemsView.Rows[SelRowsIndexes[i]]["OA_ItemsID"] = SelectedIDs[0];
                            }
                            switch (e.ColumnName)
                            {
                                case "Code":
                                    // The cell text is read back from the row's Code or Item
                                    // column after OA_ItemsID was written.
                                    e.CellTextBox.Text = MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["Code"].ToString(); break;
                                case "Item":
                                    e.CellTextBox.Text = MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["Item"].ToString(); break;
                            }
                            //помечаем ячейку как измененную
                            e.TagValue = SelectedIDs[0];
                            dataTreeGridViewItems.CurrentColumnIndex = e.ColumnIndex;
                            //отображаем об ошибках, если они есть
                            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase);
                            ShowReflectionWarning(true);
                            e.Finish = true;
                        }
                    }
                    break;
                //выбор физической единицы измерения
                case "Unit":
                    // As in the list lookup, units are offered only once the row has an item.
                    if (MyDORVOTRO_Tools.GetIntValue(MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0) //ничего не делаем если мы ячейка пуста
                        return;

                    ItemID = MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();

                    //The unit can be inherited from item (main unit) or taken from item stock units

                    Criteria = "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID="
                        + ItemID
                        + " UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID="
                        + ItemID + "))";

                    // The dialog opens at the row's current unit and is limited by the same
                    // own-unit-or-linked-unit criteria as the list.
                    FormStockUnits MyFormStockUnits = new FormStockUnits(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog
                        , ActiveDatabase, MyDORVOTRO_Interface
                        , MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_StockUnitsID"].ToString(), Criteria);

                    if (MyFormStockUnits.ShowDialog() == DialogResult.OK)
                    {
                        // Only the tag and the cell text are set here, and e.Finish is not set.
                        // BeforeStartUpdate's Unit case copies the tag into OA_StockUnitsID when
                        // the edit completes.
                        e.TagValue = MyFormStockUnits.SelectedID.ToString();
                        e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits"
                              , "OA_StockUnitsID=" + MyFormStockUnits.SelectedID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout);
                        ShowReflectionWarning(true);
                    }
                    break;
                case "Register parent account":
                    int AccountID = MyDORVOTRO_Tools.GetIntValue(MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_AccountsID"].ToString());

                    // The XML filter restricts the dialog to accounts with neither OA_ItemsID nor
                    // OA_DebitorCreditorID set, matching the list lookup.
                    FormAccounts MyFormAccounts = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog
                        , ActiveDatabase, MyDORVOTRO_Interface, AccountID.ToString()
                        , "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>");
                    if (MyFormAccounts.ShowDialog() == DialogResult.OK)
                    {
                        // Only the first chosen account is used, and it is written into every
                        // selected row. The cell shows that account's code, looked up in
                        // OA_Accounts.
                        string[] SelectedIDs = MyFormAccounts.SelectedIDs.Split(',');
                        if (SelectedIDs.Length >= 0)
                        {
                            //затем заполняем данные(если была выбрана более чем одна строка то заполняем в каждой из них)
                            int[] SelRowsIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelRowsIndexes.Length; i++)
                            {//заполняем данные
                                MyReturnFromCustomer.ItemsView.Rows[SelRowsIndexes[i]]["OA_AccountsID"] = SelectedIDs[0];
                            }
                            dataTreeGridViewItems.Refresh();
                            e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts","OA_AccountsID=" + SelectedIDs[0]
                                    , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }
                    break;

                case "Cost centre":

                    int CostCentreID;

                    // Unlike the list lookup, which stores the name text, the dialog path stores
                    // the ID in OA_CostCentreID and shows the Name from OA_CostCentre in the cell.
                    CostCentreID = MyDORVOTRO_Tools.GetIntValue(MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_CostCentreID"].ToString());

                    FormCostCentre MyFormCostCentre = new FormCostCentre(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog
                        , ActiveDatabase, MyDORVOTRO_Interface, CostCentreID.ToString());

                    if (MyFormCostCentre.ShowDialog() == DialogResult.OK)
                    {
                        string[] SelectedIDs = MyFormCostCentre.SelectedIDs.Split(',');
                        if (SelectedIDs.Length >= 0)
                        {
                            //затем заполняем данные(если была выбрана более чем одна строка то заполняем в каждой из них)
                            int[] SelRowsIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelRowsIndexes.Length; i++)
                            {//заполняем данные
                                MyReturnFromCustomer.ItemsView.Rows[SelRowsIndexes[i]]["OA_CostCentreID"] = SelectedIDs[0];
                            }
                            dataTreeGridViewItems.Refresh();
                            e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID=" + SelectedIDs[0]
                                    , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }
                    break;

                case "Cost unit":

                    int CostUnitID;

                    // Same flow as cost centre: the first chosen ID goes into OA_CostUnitID of
                    // every selected row, and the cell shows its Name.
                    CostUnitID = MyDORVOTRO_Tools.GetIntValue(MyReturnFromCustomer.ItemsView.Rows[e.RowIndex]["OA_CostUnitID"].ToString());

                    FormCostUnit MyFormCostUnit = new FormCostUnit(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog
                        , ActiveDatabase, MyDORVOTRO_Interface, CostUnitID.ToString());

                    if (MyFormCostUnit.ShowDialog() == DialogResult.OK)
                    {
                        string[] SelectedIDs = MyFormCostUnit.SelectedIDs.Split(',');
                        if (SelectedIDs.Length >= 0)
                        {
                            //затем заполняем данные(если была выбрана более чем одна строка то заполняем в каждой из них)
                            int[] SelRowsIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                            for (int i = 0; i < SelRowsIndexes.Length; i++)
                            {//заполняем данные
                                MyReturnFromCustomer.ItemsView.Rows[SelRowsIndexes[i]]["OA_CostUnitID"] = SelectedIDs[0];
                            }
                            dataTreeGridViewItems.Refresh();
                            e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID=" + SelectedIDs[0]
                                    , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            dataTreeGridViewItems.treeGridView1.Refresh();
                            e.Finish = true;
                        }
                    }
                    break;

                case "Comment":

                    // Unlike the comment box, only the first chosen comment is used.
                    FormComments MyFormComments = new FormComments(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface);
                    if (MyFormComments.ShowDialog() == DialogResult.OK)
                    {
                        string[] SelectedIDs = MyFormComments.SelectedIDs.Split(',');
                        if (SelectedIDs.Length >= 0)
                        {
                            //затем заполняем данные(если была выбрана более чем одна строка то заполняем в каждой из них)
                            int[] SelRowsIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes();
                            // NewCommentID holds the comment text, not an ID, and that text is
                            // copied into the Comment column of every selected row.
                            string NewCommentID = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + SelectedIDs[0]
                                  , ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                            for (int i = 0; i < SelRowsIndexes.Length; i++)
                            {//заполняем данные
                                MyReturnFromCustomer.ItemsView.Rows[SelRowsIndexes[i]]["Comment"] = NewCommentID;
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
    }
}
