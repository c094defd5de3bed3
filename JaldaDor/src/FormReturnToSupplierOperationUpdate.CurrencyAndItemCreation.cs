/*
 * Handles the item grid, the currency picker and the item-creation toolbar buttons of the
 * return-to-supplier update form. Cell formatting turns stored numeric codes into ItemTypes and
 * VATTypesItem captions and colours error or unit-mismatch cells red. BeforeUpdate snapshots the
 * edited row into RowBeforeUpdate and vetoes edits that are not allowed. Grid rows whose
 * OA_ItemsID is 0 carry only supplier data: the toolbar handlers let the user give such rows an
 * item type and a register parent account, and then, once CheckSelectedRows passes, create an
 * item, fixed asset or service record and write its ID, code, name and unit back into the row. The
 * currency and rate handlers update MyReturnToSupplier and call ShowReflectionWarning(true) when
 * the currency, rate or fixed-rate flag changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Resources;
using System.Reflection;
using SolteLix;
using VELVETRO;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;

namespace JaldaDor
{
    public partial class FormReturnToSupplierOperationUpdate : Form 
    {
        /// <summary>
        /// Runs for each painted cell. It reads the row at e.RowIndex from SourceDataTable and,
        /// depending on the column name, either replaces the displayed value or recolours the text.
        /// Only e.Value and e.CellStyle are set here; the underlying DataRow is left unchanged.
        /// </summary>
        private void dataTreeGridViewItems_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Any parsing or lookup failure is swallowed, so the cell paints with its raw value.
            // For example, an empty or non-numeric Item type makes int.Parse throw.
            try
            {
                int i;
                DataRow dr;
                // The grid row index is used directly as a SourceDataTable row index, so the grid
                // and the table must stay in the same row order.
                dr = dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex];

                switch (dataTreeGridViewItems.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case "Item type":
                        i = int.Parse(dr["Item type"].ToString());
                        // Codes outside 0..2 keep the raw number. For example, 1 displays
                        // ItemTypes[1], but 3 stays "3".
                        if ((i >= 0) && (i <= 2))
                        {
                            e.Value = ItemTypes[i];
                        }
                        break;
                    case "Quantity":
                        // A null ErrorPointer, or one equal to "0", means no error and gives black
                        // text with white selected text. Any other value paints the quantity red,
                        // whether the row is selected or not.
                        if (DBNull.Value.Equals(dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex]["ErrorPointer"]))
                        {
                            e.CellStyle.ForeColor = Color.Black;
                            e.CellStyle.SelectionForeColor = Color.White;
                        }
                        else if (dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex]["ErrorPointer"].ToString() == "0")
                        {
                            e.CellStyle.ForeColor = Color.Black;
                            e.CellStyle.SelectionForeColor = Color.White;
                        }
                        else
                        {
                            e.CellStyle.ForeColor = Color.Red;
                            e.CellStyle.SelectionForeColor = Color.Red;
                        }
                        break;
                    case "Unit":
                        // Red marks a row whose Unit differs from a non-empty Supplier item unit.
                        // For example, Unit "pcs" against supplier unit "box" shows red, while an
                        // empty supplier unit never does. No branch sets black here, so a matching
                        // unit keeps the default style.
                        if ((dr["Supplier item unit"].ToString()!="")&&(dr["Unit"].ToString() != dr["Supplier item unit"].ToString()))
                        {
                            e.CellStyle.ForeColor = Color.Red;
                            e.CellStyle.SelectionForeColor = Color.Red;
                        }
                        break;
                    case "Supplier item VAT type":
                        // The empty check keeps a blank supplier VAT type blank, because
                        // GetIntValue is never called on an empty value in this column.
                        if (dr["Supplier item VAT type"].ToString() != "")
                        {
                            i = MyORIS_Tools.GetIntValue(dr["Supplier item VAT type"].ToString());
                            if ((i >= 0) && (i <= 2))
                            {
                                e.Value = VATTypesItem[i];
                            }
                        }
                        break;
                    case "Item VAT type":
                        // Unlike the supplier column, no empty check is made here, so whatever
                        // GetIntValue returns for the text decides which caption is shown.
                        i = MyORIS_Tools.GetIntValue(dr["Item VAT type"].ToString());
                        if ((i >= 0) && (i <= 2))
                        {
                            e.Value = VATTypesItem[i];
                        }
                        break;
                };
            }
            catch
            {
            };
        }

        /// <summary>
        /// Fills the in-cell drop-down with three "code - caption" entries, such as "1 - " followed
        /// by ItemTypes[1], for the two columns that store a 0..2 code. The leading digit is the
        /// same code that CellFormatting maps back to a caption. Other columns get no items from
        /// this handler.
        /// </summary>
        private void dataTreeGridViewItems_ComboBoxButtonClick(object sender, ComboBoxButtonEventArgs e)
        {
            switch (e.ColumnName)
            {
                case "Item type":
                    // The list is cleared first so that repeated clicks do not append duplicate
                    // entries.
                    e.CellComboBox.Items.Clear();
                    e.CellComboBox.Items.Add("0" + " - " + ItemTypes[0]);
                    e.CellComboBox.Items.Add("1" + " - " + ItemTypes[1]);
                    e.CellComboBox.Items.Add("2" + " - " + ItemTypes[2]);
                    break;
                case "Supplier item VAT type":
                    e.CellComboBox.Items.Clear();
                    e.CellComboBox.Items.Add("0" + " - " + VATTypesItem[0]);
                    e.CellComboBox.Items.Add("1" + " - " + VATTypesItem[1]);
                    e.CellComboBox.Items.Add("2" + " - " + VATTypesItem[2]);
                    break;
            };
        }

        /// <summary>
        /// Runs before a cell edit is committed. It records the row count and copies the edited row
        /// into RowBeforeUpdate, then sets e.Cancel for some columns to block the edit.
        /// RowBeforeUpdate and RowAfterUpdate are created on first use with ItemsView's schema and
        /// cleared on later calls, so RowBeforeUpdate holds only the row of the current edit.
        /// </summary>
        private void dataTreeGridViewItems_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            // Recorded before any change so that it reflects ItemsView as it stood when this edit
            // began.
            RowsCountBeforeUpdate = MyReturnToSupplier.ItemsView.Rows.Count;
            if (RowBeforeUpdate == null)
            {
                // DataTable.Clone copies only the column schema, not the rows, which is why
                // ImportRow is needed below.
                RowBeforeUpdate = MyReturnToSupplier.ItemsView.Clone();
                RowAfterUpdate = MyReturnToSupplier.ItemsView.Clone();
            }
            else
            {
                RowBeforeUpdate.Clear();
                RowAfterUpdate.Clear();
            };
            // ImportRow copies the row with its current values. It indexes ItemsView by
            // e.RowIndex, the same index space that the grid uses.
            RowBeforeUpdate.ImportRow(MyReturnToSupplier.ItemsView.Rows[e.RowIndex]);

            switch (e.ColumnName)
            {
                case "Item type":
                    // Direct cell edits of Item type are always cancelled; toolStripButton11_Click
                    // sets it for unlinked rows instead.
                    e.Cancel = true;
                    break;
                case "Unit":
                    // A row with OA_ItemsID 0 has no linked item yet, so its unit cannot be edited
                    // here.
                    if (MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                    {
                        e.Cancel = true;
                        break;
                    };
                    // Rows of item type 1 refuse the unit edit after showing the notice about the
                    // fixed asset quantity balance.
                    if (MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["Item type"].ToString()) == 1)
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, MyVELVETRO_Tools.TranslateString("Attention!", LocRM), MyVELVETRO_Tools.TranslateString("Fixed asset return to supplier operation will be performed by existing total quantity balance on the fixed asset account !", LocRM), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        e.Cancel = true;
                    };
                    break;
                case "Quantity":
                    // Quantity follows the same rule: for item type 1 the notice is shown and the
                    // edit is cancelled, while other types may edit quantity.
                    if (MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[e.RowIndex]["Item type"].ToString()) == 1)
                    {
                        MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, MyVELVETRO_Tools.TranslateString("Attention!", LocRM), MyVELVETRO_Tools.TranslateString("Fixed asset return to supplier operation will be performed by existing total quantity balance on the fixed asset account !", LocRM), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        e.Cancel = true;
                    };
                    break;
            };
        }

        /// <summary>
        /// Serves three cases from the currency combo button: filling the drop-down as the user
        /// types, opening FormCurrencies when the button is clicked, and committing or reverting on
        /// a key press. In each case the value that changes is MyReturnToSupplier.OA_CurrenciesID,
        /// and the Currency and Rate properties are then read back from it to refresh the text
        /// boxes.
        /// </summary>
        private void oucComboButtonCurrency_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded == true)
            {
                // The warning is raised as soon as a fill is requested, before the user has picked
                // anything.
                ShowReflectionWarning(true);
                e.ComboList.Clear();
                // Matches currencies whose upper-cased code starts with the typed text or whose
                // upper-cased name contains it. For plain letters, typing "eu" gives a code
                // pattern 'EU%' and a name pattern '%EU%'. The typed text goes through
                // CorrectForTSQLLike before it is placed in the N'' literal, both patterns name
                // the same ESCAPE character, results are ordered by [Currency], and
                // ComboButtonListItemsCount is passed as the count argument.
                if (! MyCurrency.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Currency]) LIKE N'" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) Like N'%" + MyORIS_Tools.CorrectForTSQLLike(oucComboButtonCurrency.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", "[Currency]"))
                {
                    // On failure the error is shown and the combo list stays empty, since it was
                    // cleared above.
                    MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                };
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                {
                    // Each list row holds the display text, such as "EUR - Euro", followed by the
                    // bare code and then the OA_CurrenciesID, both as strings.
                    e.ComboList.Rows.Add((object)(ListForBrows.Rows[i]["Currency"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString()), ListForBrows.Rows[i]["Currency"].ToString(), ListForBrows.Rows[i]["OA_CurrenciesID"].ToString());
                };
            }
            else if (e.ButtonClicked)
            {
                DPCCstruct dpcc = new DPCCstruct();
                dpcc.Date = dateTimePickerTransactionDate.Value;
                // If the box holds a code that MyCurrency.Get finds, that currency's ID becomes
                // current and is the ID passed to the dialog. Otherwise the previous
                // OA_CurrenciesID is passed.
                if ((oucComboButtonCurrency.textBox1.Text.Trim() != "") && MyCurrency.Get(oucComboButtonCurrency.textBox1.Text, ActiveDatabase, true))
                {
                    MyReturnToSupplier.OA_CurrenciesID = MyCurrency.ID;
                };
                FormCurrencies frmCurrencies = new FormCurrencies(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, dpcc, MyReturnToSupplier.OA_CurrenciesID.ToString());
                // Cancelling the dialog leaves the currency ID, the text box and the rate as they
                // were.
                if (frmCurrencies.ShowDialog() == DialogResult.OK)
                {
                    MyReturnToSupplier.OA_CurrenciesID = frmCurrencies.SelectedID;
                    oucComboButtonCurrency.textBox1.Text = MyReturnToSupplier.Currency;
                    // The rate is read from MyReturnToSupplier after the ID has changed, so
                    // choosing a new currency also refreshes the rate box.
                    oucNumericTextBoxRate.numericTextBox1.Text = MyReturnToSupplier.Rate.ToString();
                    ShowReflectionWarning(true);
                };
            }
            else
            {
                if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab))
                {
                    // On Return or Tab the ID is read from the combo's Tag through GetIntValue,
                    // and the rate box is refreshed from the result.
                    MyReturnToSupplier.OA_CurrenciesID = MyORIS_Tools.GetIntValue(oucComboButtonCurrency.Tag);
                    oucNumericTextBoxRate.numericTextBox1.Text = MyReturnToSupplier.Rate.ToString();
                    ShowReflectionWarning(true);
                }
                else if (e.PressedKey == Keys.Escape)
                {
                    oucComboButtonCurrency.textBox1.Text = MyReturnToSupplier.Currency;
                };
                // Whatever key was pressed, the box is finally reset to
                // MyReturnToSupplier.Currency, so text that was typed but not committed does not
                // stay in it.
                oucComboButtonCurrency.textBox1.Text = MyReturnToSupplier.Currency;
            };
        }

        /// <summary>
        /// The rate box and its label are enabled only while the rate is marked fixed. The flag is
        /// copied to MyReturnToSupplier on every change.
        /// </summary>
        private void checkBoxIsRateFixed_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxIsRateFixed.Checked == true)
            {
                oucNumericTextBoxRate.Enabled = true;
                labelRate.Enabled = true;
            }
            else
            {
                oucNumericTextBoxRate.Enabled = false;
                labelRate.Enabled = false;
            };
            MyReturnToSupplier.IsRateFixed = checkBoxIsRateFixed.Checked;
            ShowReflectionWarning(true);
        }

        /// <summary>
        /// Creates a master record for each selected row that has no linked item (OA_ItemsID 0) and
        /// writes the new record's ID, code, name and unit back into that ItemsView row.
        /// CheckSelectedRows runs first and stops everything if any such row lacks a supplier code,
        /// name or unit, an item type or a parent account, so a partly valid selection creates
        /// nothing. The row's item type chooses the record kind: 0 is an item, 1 a fixed asset and
        /// 2 a service.
        /// </summary>
        private void toolStripButtonAddItem_Click(object sender, EventArgs e)
        {
            int i;
            int j;
            string s;
            string s1;
            string s2;
            int[] rowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

            // Validation stops at the first bad row, and that row is left in edit mode for the
            // user to fill in.
            if (!CheckSelectedRows())
            {
                return;
            };
            bool wasUpdated = false;

            if (rowIndexes.Length > 0)
            {
                for (i = 0; i < rowIndexes.Length; i++)
                {
                    j = MyORIS_Tools.GetIntValue(dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["OA_ItemsID"].ToString());
                    // Only unlinked rows are processed. Pressing the button again does not create
                    // a second record for a row linked by an earlier click.
                    if (j == 0)
                    {
                        s = dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["Supplier item code"].ToString().Trim();
                        // These non-empty checks repeat those of CheckSelectedRows. Values are
                        // trimmed, so text made only of spaces counts as empty.
                        if (s != "")
                        {
                            s1 = dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["Supplier item name"].ToString().Trim();
                            if (s1 != "")
                            {
                                s2 = dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["Supplier item unit"].ToString().Trim();
                                if (s2 != "")
                                {
                                    // Set before any save is attempted, so the grid refreshes even
                                    // if every save below fails.
                                    wasUpdated = true;
                                    ActiveDatabase.ErrorClear();
                                    // Item type is read from MyReturnToSupplier.ItemsView, while
                                    // the supplier fields come from SourceDataTable at the same
                                    // index. A type outside 0..2 matches no case, and that row
                                    // stays unlinked.
                                    switch (MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["Item type"].ToString()))
                                    {
                                        case 0:
                                            if (!MyItem.AddNew(ActiveDatabase))
                                            {
                                                // Inside the switch, continue moves the for loop to
                                                // the next selected row and leaves this row
                                                // unchanged.
                                                continue;
                                            };
                                            MyItem.Code = s;
                                            MyItem.Name = s1;
                                            // The supplier unit is looked up by its text and, if
                                            // it is not found, created as a new stock unit with an
                                            // empty comment. Either way MyStockUnit.ID is then
                                            // assigned to the new record.
                                            if (!MyStockUnit.Get(s2, ActiveDatabase, true))
                                            {
                                                // Clears the error left by the failed lookup before
                                                // the new stock unit is saved.
                                                ActiveDatabase.ErrorClear();
                                                MyStockUnit.AddNew(ActiveDatabase);
                                                MyStockUnit.Unit = s2;
                                                MyStockUnit.Comment = "";
                                                MyStockUnit.Update();
                                            };
                                            MyItem.OA_StockUnitsID = MyStockUnit.ID;
                                            // The row's OA_AccountsID, which
                                            // toolStripButton21_Click can set, becomes the new
                                            // item's account.
                                            MyItem.OA_AccountsID = MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["OA_AccountsID"].ToString());
                                            if (!(MyItem.Update()))
                                            {
                                                continue;
                                            };
                                            // Writing the new ID links the row, so later clicks of
                                            // this button and of toolStripButtonSetItemType_Click
                                            // treat it as an existing item.
                                            MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["OA_ItemsID"] = MyItem.ID;
                                            MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["Code"] = MyItem.Code;
                                            MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["Item"] = MyItem.Name;
                                            MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["Unit"] = MyItem.Unit;
                                            break;
                                        case 1:
                                            if (!MyFixedAsset.AddNew(ActiveDatabase))
                                            {
                                                continue;
                                            };
                                            MyFixedAsset.Code = s;
                                            MyFixedAsset.Name = s1;
                                            if (! MyStockUnit.Get(s2, ActiveDatabase, true))
                                            {
                                                ActiveDatabase.ErrorClear();
                                                MyStockUnit.AddNew(ActiveDatabase);
                                                MyStockUnit.Unit = s2;
                                                MyStockUnit.Comment = "";
                                                MyStockUnit.Update();
                                            };
                                            MyFixedAsset.OA_StockUnitsID = MyStockUnit.ID;
                                            // For fixed assets the row's account goes into
                                            // BalanceCostParentAccountOA_AccountsID rather than
                                            // OA_AccountsID.
                                            MyFixedAsset.BalanceCostParentAccountOA_AccountsID = MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["OA_AccountsID"].ToString());
                                            if (!(MyFixedAsset.Update()))
                                            {
                                                continue;
                                            };
                                            MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["OA_ItemsID"] = MyFixedAsset.ID;
                                            MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["Code"] = MyFixedAsset.Code;
                                            MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["Item"] = MyFixedAsset.Name;
                                            MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["Unit"] = MyFixedAsset.Unit;
                                            break;
                                        case 2:
                                            // Services use nested ifs instead of continue, with
                                            // the same effect: a failed AddNew or Update leaves
                                            // the row unlinked.
                                            if (MyService.AddNew(ActiveDatabase))
                                            {
                                                MyService.Code = s;
                                                MyService.Name = s1;
                                                if (!MyStockUnit.Get(s2, ActiveDatabase, true))
                                                {
                                                    ActiveDatabase.ErrorClear();
                                                    MyStockUnit.AddNew(ActiveDatabase);
                                                    MyStockUnit.Unit = s2;
                                                    MyStockUnit.Comment = "";
                                                    MyStockUnit.Update();
                                                };
                                                MyService.OA_StockUnitsID = MyStockUnit.ID;
                                                MyService.OA_AccountsID = MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["OA_AccountsID"].ToString());
                                                if (MyService.Update())
                                                {
                                                    MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["OA_ItemsID"] = MyService.ID;
                                                    MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["Code"] = MyService.Code;
                                                    MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["Item"] = MyService.Name;
                                                    MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["Unit"] = MyService.Unit;
                                                }
                                            };
                                            break;
                                    };
                                };
                            };
                        };
                    };
                };
            };
            if (wasUpdated)
            {
                dataTreeGridViewItems.Refresh();
            };
        }

        /// <summary>
        /// Returns false at the first selected unlinked row that misses a required value. Before
        /// returning, it moves the current cell to the column at fault, shows a notice and starts
        /// editing there. Checks run in order: supplier code, name, unit, item type, then a
        /// non-zero OA_AccountsID. It returns true when every selected unlinked row passes, and
        /// also when nothing is selected; linked rows are not checked.
        /// </summary>
        private bool CheckSelectedRows()
        {
            int i;
            int j;
            string s;
            string s1;
            string s2;
            int[] rowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

            if (rowIndexes.Length > 0)
            {
                for (i = 0; i < rowIndexes.Length; i++)
                {
                    j = MyORIS_Tools.GetIntValue(dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["OA_ItemsID"].ToString());
                    if (j == 0)
                    {
                        s = dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["Supplier item code"].ToString().Trim();
                        if (s == "")
                        {
                            dataTreeGridViewItems.CurrentRowIndex = rowIndexes[i];
                            dataTreeGridViewItems.CurrentColumnIndex = dataTreeGridViewItems.treeGridView1.Columns["Supplier item code"].Index;
                            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", MyVELVETRO_Tools.TranslateString("Supplier item code should be specified !", LocRM), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            dataTreeGridViewItems.StartEditing();
                            return false;
                        };
                        s1 = dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["Supplier item name"].ToString().Trim();
                        if (s1 == "")
                        {
                            dataTreeGridViewItems.CurrentRowIndex = rowIndexes[i];
                            dataTreeGridViewItems.CurrentColumnIndex = dataTreeGridViewItems.treeGridView1.Columns["Supplier item name"].Index;
                            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", MyVELVETRO_Tools.TranslateString("Supplier item name should be specified !", LocRM), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            dataTreeGridViewItems.StartEditing();
                            return false;
                        };
                        s2 = dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["Supplier item unit"].ToString().Trim();
                        if (s2 == "")
                        {
                            dataTreeGridViewItems.CurrentRowIndex = rowIndexes[i];
                            dataTreeGridViewItems.CurrentColumnIndex = dataTreeGridViewItems.treeGridView1.Columns["Supplier item unit"].Index;
                            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", MyVELVETRO_Tools.TranslateString("Supplier item unit should be specified !", LocRM), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            dataTreeGridViewItems.StartEditing();
                            return false;
                        };
                        // Item type is checked only for emptiness. A value outside 0..2 passes
                        // here and then matches no case in toolStripButtonAddItem_Click.
                        if (MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["Item type"].ToString().Trim()== "")
                        {
                            dataTreeGridViewItems.CurrentRowIndex = rowIndexes[i];
                            dataTreeGridViewItems.CurrentColumnIndex = dataTreeGridViewItems.treeGridView1.Columns["Item type"].Index;
                            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", MyVELVETRO_Tools.TranslateString("Item type should be specified !", LocRM), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            dataTreeGridViewItems.StartEditing();
                            return false;
                        };
                        // The test uses OA_AccountsID, but the cursor moves to Register parent
                        // account, the column that shows the chosen account's text.
                        if (MyORIS_Tools.GetIntValue(MyReturnToSupplier.ItemsView.Rows[rowIndexes[i]]["OA_AccountsID"].ToString()) == 0)
                        {
                            dataTreeGridViewItems.CurrentRowIndex = rowIndexes[i];
                            dataTreeGridViewItems.CurrentColumnIndex = dataTreeGridViewItems.treeGridView1.Columns["Register parent account"].Index;
                            MyVELVETRO_Tools.ShowMessageBox(MyORIS_Interface, "Attention!", MyVELVETRO_Tools.TranslateString("Register parent account should be specified !", LocRM), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            dataTreeGridViewItems.StartEditing();
                            return false;
                        };
                    };
                };
            };

            return true;
        }

        /// <summary>
        /// Opens the edit dialog for the item linked to the current row, choosing FormItemsUpdate,
        /// FormFixedAssetsUpdate or FormServiceUpdate by the ItemType stored in OA_Items. After OK,
        /// the row's account text is refreshed.
        /// </summary>
        private void toolStripButtonSetItemType_Click(object sender, EventArgs e)
        {
            dataTreeGridViewItems.CloseAllVELVETRO();

            int j = dataTreeGridViewItems.CurrentRowIndex;
            // Nothing happens when there is no current row (index below 0) or when the row is
            // unlinked.
            if (j >= 0)
            {
                int actionId = MyORIS_Tools.GetIntValue(dataTreeGridViewItems.SourceDataTable.Rows[j]["OA_ItemsID"].ToString());
                if (actionId != 0)
                {
                    // The type comes from the OA_Items row for that ID, not from the grid's Item
                    // type column. A type outside 0..2 opens no dialog.
                    int type = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("ItemType", "OA_Items", "OA_ItemsID=" + actionId, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    switch (type)
                    {
                        case 0:
                            FormItemsUpdate frmItemsUpdate = new FormItemsUpdate(ActionTypeENUM.ActionType_Update, actionId, ActiveDatabase, MyORIS_Interface);
                            if (frmItemsUpdate.ShowDialog() == DialogResult.OK)
                            {
                                SetItemProperties(j, actionId);
                            };
                            break;
                        case 1:
                            // This form's constructor takes the action type as an int, hence the
                            // cast.
                            FormFixedAssetsUpdate frmFixedAssetsUpdate = new FormFixedAssetsUpdate((int)ActionTypeENUM.ActionType_Update, actionId, ActiveDatabase, MyORIS_Interface);
                            if (frmFixedAssetsUpdate.ShowDialog() == DialogResult.OK)
                            {
                                SetItemProperties(j, actionId);
                            };
                            break;
                        case 2:
                            FormServiceUpdate frmServiceUpdate = new FormServiceUpdate(ActionTypeENUM.ActionType_Update, actionId, ActiveDatabase, MyORIS_Interface);
                            if (frmServiceUpdate.ShowDialog() == DialogResult.OK)
                            {
                                SetItemProperties(j, actionId);
                            };
                            break;
                    };
                }

            };
        }

        /// <summary>
        /// Reads the Account text joined through the item's OA_AccountsID and writes it into the
        /// row's Register parent account cell, then repaints the grid. The ID is appended to the
        /// SQL as an integer, and null is passed for both transaction arguments.
        /// </summary>
        private void SetItemProperties(int SelRowIndex, int ItemID)
        {
            string s = MyORIS_Tools.GetValue("SELECT [Account] FROM [OA_Items] RIGHT JOIN [OA_Accounts] ON [OA_Items].[OA_AccountsID]=[OA_Accounts].[OA_AccountsID] WHERE [OA_Items].[OA_ItemsID]=" + ItemID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, null, null);
            dataTreeGridViewItems.SourceDataTable.Rows[SelRowIndex]["Register parent account"] = s;
            dataTreeGridViewItems.Refresh();
        }

        private void toolStripButtonSetAccount_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Any edit of the rate raises the warning; the value itself is not copied to
        /// MyReturnToSupplier here.
        /// </summary>
        private void oucNumericTextBoxRate_OUCNumericTextBoxChanged(object sender, OUCNumericTextBoxEventArgs e)
        {
            ShowReflectionWarning(true);
        }

        private void oucComboButtonParentAccountofSupplier_OUCComboButtonChanged_1(object sender, OUCComboButtonEventArgs e)
        {
        }

        private void ToolStripRefresh_Click(object sender, EventArgs e)
        {
        }

        private void oucComboButtonPayedExciseAccount_OUCComboButtonChanged_1(object sender, OUCComboButtonEventArgs e)
        {
        }

        private void oucComboButtonExpenseAccountForFixedAssetWriteOff_OUCComboButtonChanged_1(object sender, OUCComboButtonEventArgs e)
        {

        }

        private void oucComboButtonExpenseAccountForitemWriteOff_OUCComboButtonChanged_1(object sender, OUCComboButtonEventArgs e)
        {
        }

        private void oucComboButtonPurchasedItemReturnAccount_OUCComboButtonChanged_1(object sender, OUCComboButtonEventArgs e)
        {
        }

        private void oucComboButtonPayedVATAccount_OUCComboButtonChanged_1(object sender, OUCComboButtonEventArgs e)
        {
        }

        /// <summary>
        /// Sets one item type on every selected unlinked row, asking for it once through
        /// FormChooseItemsOrFixedAssets. A first pass checks that at least one such row exists, so
        /// the dialog is not shown when every selected row is already linked.
        /// </summary>
        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            int i;
            int j;
            int k;
            bool wasUpdated = false;

            int[] rowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
            if ((rowIndexes == null) || (rowIndexes.Length==0))
            {
                return;
            };

            i = 0;
            while (i < rowIndexes.Length)
            {
                j = MyORIS_Tools.GetIntValue(dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["OA_ItemsID"].ToString());
                if (j == 0)
                {
                    wasUpdated = true;
                };
                i= i+1;
            }
            if (!wasUpdated)
            {
                return;
            };

            FormChooseItemsOrFixedAssets ifoafrm = new FormChooseItemsOrFixedAssets(MyORIS_Interface);
            if (ifoafrm.ShowDialog() == DialogResult.OK)
            {
                // The chosen ItemType is written unchanged into each unlinked row's Item type
                // cell.
                k = ifoafrm.ItemType;
            }
            else
            {
                return;
            };

            i = 0;
            while (i < rowIndexes.Length)
            {
                j = MyORIS_Tools.GetIntValue(dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["OA_ItemsID"].ToString());
                if (j == 0)
                {
                    wasUpdated = true;
                    // This write goes straight to SourceDataTable rather than through a cell edit,
                    // so it is not subject to the Item type cancel in
                    // dataTreeGridViewItems_BeforeUpdate.
                    dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["Item type"] = k;
                };
                i = i + 1;
            }
            if (wasUpdated)
            {
                dataTreeGridViewItems.Refresh();
                // After the refresh the current column moves to Item type, where the new values
                // appear.
                dataTreeGridViewItems.CurrentColumnIndex = dataTreeGridViewItems.treeGridView1.Columns["Item type"].Index;
            };
        }

        /// <summary>
        /// Lets the user pick an account in FormAccounts and assigns its ID and account text to
        /// every selected unlinked row. As in toolStripButton11_Click, a first pass returns early
        /// when every selected row is already linked. The filter XML restricts the list to accounts
        /// whose OA_ItemsID and OA_DebitorCreditorID are both null.
        /// </summary>
        private void toolStripButton21_Click(object sender, EventArgs e)
        {
            int i;
            int j;
            int k = 0;
            string s = "";
            bool wasUpdated = false;

            int[] rowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
            if ((rowIndexes == null) || (rowIndexes.Length == 0))
            {
                return;
            };

            i = 0;
            while (i < rowIndexes.Length)
            {
                j = MyORIS_Tools.GetIntValue(dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["OA_ItemsID"].ToString());
                if (j == 0)
                {
                    wasUpdated = true;
                };
                i = i + 1;
            }
            if (!wasUpdated)
            {
                return;
            };

            FormAccounts frmAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, ID.ToString(), @"<MainInfo SQL_WHERESring=""[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null "" SQL_WHEREManual=""False"">  <Fields>    <Field FieldName=""OA_ItemsID"">      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />    </Field>    <Field FieldName=""OA_DebitorCreditorID"">      <CriteriaPart Criteria=""Is null"" FieldValue="""" FieldTag="""" OrAnd="""" />    </Field>  </Fields></MainInfo>");
            if (frmAccounts.ShowDialog() == DialogResult.OK)
            {
                // Only the first of the comma-separated SelectedIDs is used. For example, "12,15"
                // gives k = 12.
                string[] id1 = frmAccounts.SelectedIDs.Split(',');
                if (id1.Length >= 0)
                {
                    k = MyORIS_Tools.GetIntValue(id1[0]);
                    // The account text is read from OA_Accounts using CommandTimeout, with null
                    // passed for both transaction arguments.
                    s = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + k.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, null, null);
                };
            }
            else
            {
                return;
            };

            i = 0;
            while (i < rowIndexes.Length)
            {
                j = MyORIS_Tools.GetIntValue(dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["OA_ItemsID"].ToString());
                if (j == 0)
                {
                    wasUpdated = true;
                    // The ID and the display text are set together. CheckSelectedRows and record
                    // creation read OA_AccountsID, while the grid shows Register parent account.
                    dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["OA_AccountsID"] = k;
                    dataTreeGridViewItems.SourceDataTable.Rows[rowIndexes[i]]["Register parent account"] = s;
                };
                i = i + 1;
            }
            if (wasUpdated)
            {
                dataTreeGridViewItems.Refresh();
                dataTreeGridViewItems.CurrentColumnIndex = dataTreeGridViewItems.treeGridView1.Columns["Register parent account"].Index;
            };
        }

    }
}
