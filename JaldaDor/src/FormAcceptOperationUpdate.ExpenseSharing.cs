/*
 * Drives the invoice-expense items grid of the accept-operation form. Three toggle buttons set
 * ExpenseSharingType, which decides how invoice expenses are shared out; after each change the
 * sharing is recomputed and the grid statistics are refreshed. The "Invoice unit" column gets its
 * choices from a stock-unit query filtered by what the user has typed, or from a modal picker.
 * Edits to unit or quantity go straight into MyAcceptOperation.InvoiceExpensesItemsView instead of
 * through the grid. A toolbar button opens the edit dialog that matches the current item's type.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VELVETRO;
using OA_BusinessObject;
using GalmeBex;
using OA_InterfaceOptions;

namespace JaldaDor
{
    public partial class FormAcceptOperationUpdate : System.Windows.Forms.Form
    {
        private void ShareByStock_Click(object sender, EventArgs e)
        {
            MyAcceptOperation.ExpenseSharingType = 2; //2 means by stock
            // The type has to be stored before this call, because SetExpenseSharingType reads it
            // both to set the check marks and to run the recalculation.
            SetExpenseSharingType();
        }

        private void ShareByQuantity_Click(object sender, EventArgs e)
        {
            MyAcceptOperation.ExpenseSharingType = 1; //1 means by quantity
            SetExpenseSharingType();
        }

        /// <summary>
        /// Sets the three check items so the one matching ExpenseSharingType is the only one
        /// checked, then recalculates. A value other than 0, 1 or 2 leaves the check marks as they
        /// were but still recalculates.
        /// </summary>
        private void SetExpenseSharingType()
        {
            switch (MyAcceptOperation.ExpenseSharingType)
            {
                case 0: //0 means  by invoice equivalent
                    ShareByEquivalent.Checked = true;
                    ShareByStock.Checked = false;
                    ShareByQuantity.Checked = false;
                    break;

                case 1: //1 means  by quantity
                    ShareByEquivalent.Checked = false;
                    ShareByQuantity.Checked = true;
                    ShareByStock.Checked = false;
                    break;

                case 2: //2 means  by stock
                    ShareByEquivalent.Checked = false;
                    ShareByQuantity.Checked = false;
                    ShareByStock.Checked = true;
                    break;
            }

            // The handler is called directly with null arguments. It never reads sender or e, so
            // every change of sharing type goes through the same recalculation path.
            toolStripSplitButton1_ButtonClick(null, null);
        }

        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            // Nothing is recalculated while FormAlreadyActivated is false, so calls made before
            // then leave the sharing untouched.
            if (!FormAlreadyActivated) return;

            // The current column is saved here and assigned back after RefreshStatistics, so the
            // user stays in the same column.
            int i = dataTreeGridViewInvoiceExpensesItems.CurrentColumnIndex;
            MyAcceptOperation.ExpenseCostSharing();
            MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase);
            dataTreeGridViewInvoiceExpensesItems.RefreshStatistics();
            dataTreeGridViewInvoiceExpensesItems.CurrentColumnIndex = i;
        }

        /// <summary>
        /// Opens FormStockUnits as a modal picker for the invoice unit, starting from the row's
        /// current OA_StockUnitsID with an empty search. Rows whose OA_ItemsID parses to 0 are
        /// ignored. On OK the cell takes the new ID as its tag and the unit text as its display,
        /// and a reflection warning is shown.
        /// </summary>
        private void dataTreeGridViewInvoiceExpensesItems_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            string SearchValue = "";

            switch (e.ColumnName)
            {
                case "Invoice unit":

                    //Wenn kein Artikel ausgewählt = Raus hier
                    if (MyDORVOTRO_Tools.GetIntValue(MyAcceptOperation.InvoiceExpensesItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0) return;

                    FormStockUnits fsu = new FormStockUnits(
                                                            OAFormShowModeENUM.ShowDialog,
                                                            ActiveDatabase,
                                                            MyDORVOTRO_Interface,
                                                            MyAcceptOperation.InvoiceExpensesItemsView.Rows[e.RowIndex]["OA_StockUnitsID"].ToString(),
                                                            SearchValue);

                    if (fsu.ShowDialog() == DialogResult.OK)
                    {
                        dataTreeGridViewInvoiceExpensesItems.Refresh();
                        e.TagValue = fsu.SelectedID.ToString();
                        // The display text is read from OA_StockUnits by the selected ID, not
                        // taken from the dialog.
                        e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID=" + fsu.SelectedID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout);
                        ShowReflectionWarning(true);
                    }
                    break;
            }
        }


        /// <summary>
        /// Rebuilds the invoice-unit drop-down as the user types. ComboList is cleared first, so a
        /// row without an item, or a failed query, ends with an empty list.
        /// </summary>
        private void dataTreeGridViewInvoiceExpensesItems_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
        {
            string SimpleWhere = "";

            switch (e.ColumnName)
            {
                case "Invoice unit":
                    e.ComboList.Clear();
                    
                    //Wenn kein Artikel ausgewählt = Raus hier
                    if (MyDORVOTRO_Tools.GetIntValue(MyAcceptOperation.InvoiceExpensesItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0) return;
 
                    //Filter
                    SimpleWhere = " " + "[Unit]" //LIKE should be faster
                                            + " LIKE "
                                            + "N'"
                                            + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper())
                                            + "%'"
                                            + " "
                                            + @"ESCAPE '╚'"
                                            ;

                    OA_BusinessObject.StockUnits SU = new StockUnits();
                    if (!SU.ListFillData(ActiveDatabase, ref ListForBrows, 10, SimpleWhere))
                    {
                        // On a failed fill the error is shown with the executing assembly's name,
                        // and the list stays empty.
                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName);
                        return;
                    }
                    for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    {
                        // Each entry holds the Unit text twice, followed by the stock-unit ID.
                        e.ComboList.Rows.Add(
                                            ListForBrows.Rows[i]["Unit"].ToString(),
                                            ListForBrows.Rows[i]["Unit"].ToString(),
                                            ListForBrows.Rows[i]["OA_StockUnitsID"].ToString()
                                            );
                    }
                    break;
            }
        }

        /// <summary>
        /// For unit and quantity the grid's own update is always cancelled and the view is written
        /// directly. A null value clears only the edited cell, addressed by column index. A
        /// non-empty value is copied into the named column of every selected row. An empty string
        /// changes nothing.
        /// </summary>
        private void dataTreeGridViewInvoiceExpensesItems_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
        {
            switch (e.ColumnName)
            {
                case "Invoice unit":
                case "Invoice quantity":
                    if (e.NewValue==null)
                    {
                        MyAcceptOperation.InvoiceExpensesItemsView.Rows[e.RowIndex][e.ColumnIndex] = System.DBNull.Value;
                    }
                    else if(e.NewValue != "")
                    {
                        int[] SelectedRows =dataTreeGridViewInvoiceExpensesItems.GetSelectedRowIndexes();

                        for (int i = 0; i < SelectedRows.Length; i++)
                        {
                            MyAcceptOperation.InvoiceExpensesItemsView.Rows[SelectedRows[i]][e.ColumnName] = e.NewValue;
                        }
                    }
                    e.Cancel = true;
                    // The inner tree grid is redrawn by hand because the cancelled update would
                    // not show the values written above.
                    dataTreeGridViewInvoiceExpensesItems.treeGridView1.Refresh();
                    break;
            }
        }

        /// <summary>
        /// Opens the update dialog for the current row's item, chosen by the ItemType read from
        /// OA_Items within the database's current transactions. The method returns early when no
        /// row is current or the item ID is 0, and item types other than the three handled do
        /// nothing. On OK, SetItemProperties reapplies the item's data to row i.
        /// </summary>
        private void toolStripButton2_Click_1(object sender, EventArgs e)
        {
            dataTreeGridViewInvoiceExpensesItems.CloseAllVELVETRO();

            int i = dataTreeGridViewInvoiceExpensesItems.CurrentRowIndex;
            if (i < 0) return;

            // The ID is read from SourceDataTable by the grid's current row index, so that index
            // must match the table's row order.
            int CurrentItemID = MyDORVOTRO_Tools.GetIntValue(dataTreeGridViewInvoiceExpensesItems.SourceDataTable.Rows[i]["OA_ItemsID"].ToString());
            if (CurrentItemID == 0) return;
            
            int ItemTypeID = MyDORVOTRO_Tools.GetIntValue(MyDORVOTRO_Tools.GetValue("ItemType", "OA_Items", "OA_ItemsID=" + CurrentItemID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));


            switch (ItemTypeID)
            {
                case (int)ItemTypeENUM.Commodity:
                    FormItemsUpdate fiu = new FormItemsUpdate(ActionTypeENUM.ActionType_Update, CurrentItemID, ActiveDatabase, MyDORVOTRO_Interface);
                    if (fiu.ShowDialog() != DialogResult.OK) break;
                    SetItemProperties(i, CurrentItemID);
                    break;

                case (int)ItemTypeENUM.FixedAsset:
                    FormFixedAssetsUpdate ffo = new FormFixedAssetsUpdate((int)GalmeBex.ActionTypeENUM.ActionType_Update, CurrentItemID, ActiveDatabase, MyDORVOTRO_Interface);
                    if (ffo.ShowDialog() != DialogResult.OK) break;
                    SetItemProperties(i, CurrentItemID);
                    break;

                case (int)ItemTypeENUM.Service:
                    FormServiceUpdate fscs = new FormServiceUpdate(GalmeBex.ActionTypeENUM.ActionType_Update, CurrentItemID, ActiveDatabase, MyDORVOTRO_Interface);
                    if (fscs.ShowDialog() != DialogResult.OK) break;
                    SetItemProperties(i, CurrentItemID);
                    break;
            }
        }

        /// <summary>
        /// Disposes the designer-created components container before the base form's disposal, and
        /// only when called with disposing set to true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
