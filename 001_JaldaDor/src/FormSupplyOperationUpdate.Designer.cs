using System;
using System.Windows.Forms;

using VELVETRO;
using OA_InterfaceTools;
using GalmeBex;
using OA_BusinessObject;

namespace JaldaDor 
{
    partial class FormSupplyOperationUpdate 
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            DPCCstruct DC;
            Int32[] ItemsIDList;
            String ItemsID;
            FormSalePrices FSP;
            Int32 i;

            ItemsIDList = dataTreeGridViewItems.GetSelectedRowIndexes();
            ItemsID = "";
            for (i = 0; i < ItemsIDList.Length; i++)
            {
                ItemsID += (ItemsID == "" ? "" : ",")
                           + dataTreeGridViewItems.SourceDataTable.Rows[ItemsIDList[i]]["OA_ItemsID"].ToString();
            }

            DC = new DPCCstruct();
            DC.Date = dateTimePickerTransactionDate.Value;
            DC.CostCentreIDs = MySupplyOperation.OA_CostCentreID.ToString();
            FSP = new FormSalePrices(OA_InterfaceOptions.OAFormShowModeENUM.Show,
                                     ActiveDatabase,
                                     MyDORVOTRO_Interface,
                                     DC,
                                     "",
                                     "[OA_ItemsID] IN (" + ItemsID + ")",
                                     "",
                                     true);
            FSP.Show();
        }

        private void dateTimePickerTransactionDate_Leave(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            ShowReflectionWarning(true);
            MySupplyOperation.DocumentDate = dateTimePickerTransactionDate.Value;

            textBoxDocumentNumber.Value = MySupplyOperation.DocumentNumber;
            textBoxTransactionDocumentNumber.Text = MySupplyOperation.TransactionDocumentNumber;
            oucNumericTextBoxRate.numericTextBox1.Text = MySupplyOperation.Rate.ToString();

            dataTreeGridViewItems.treeGridView1.Refresh();
        }

        private void comboBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FormAlreadyActivated) return;

            if (MySupplyOperation.OA_StatusID != MyDORVOTRO_Tools.GetIntValue(comboBoxStatus.SelectedValue.ToString()))
            {
                MySupplyOperation.OA_StatusID = MyDORVOTRO_Tools.GetIntValue(comboBoxStatus.SelectedValue.ToString());
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
            }
        }

        private void FormSupplyOperationUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ListForBrows = null;
            RowBeforeUpdate = null;
            RowAfterUpdate = null;

            MyVELVETRO_Tools.Dispose();
            MyDORVOTRO_Tools.Dispose();
            if (!BOSupplyOperationIsExternal) MySupplyOperation.Dispose();
            MyComments.Dispose();
            MyDebitorCreditor.Dispose();
            MyItem.Dispose();
            MyItemsBalances.Dispose();
            MyAccount.Dispose();
            MyCostCentre.Dispose();
            MyCostUnit.Dispose();
            MyCurrency.Dispose();
            MyAccountBalances.Dispose();
            MyJaldaDorTools.Dispose();
            MyTools.Dispose();
            MySalePriceTypes.Dispose();
            MyStatus.Dispose();

            dataTreeGridViewItems.Dispose();

            if (ActiveDatabase.EnableLaunchGCC == "1") GC.Collect();
        }

        private void textBoxTransactionDocumentNumber_TextChanged(object sender, EventArgs e)
        {
            MySupplyOperation.TransactionDocumentNumber = textBoxTransactionDocumentNumber.Text;
            ShowReflectionWarning(true);
        }

        private void toolStripButtonSetStock_Click(object sender, EventArgs e)
        {
            Int32[] Index;
            Int32 i;

            if (ActiveDatabase.LicenseManagerialAccounting != 1)
            {
                ActiveDatabase.ErrorAdd(51214,
                                        "",
                                        toolStripButtonSetStock.ToolTipText,
                                        "",
                                        ErrorTypeENUM.ErrorType_Warning,
                                        this.Name,
                                        this.Name,
                                        "toolStripButtonSetStock_Click",
                                        "JaldaDor",
                                        0);
                MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "", true);
                return;
            }

            Index = dataTreeGridViewItems.GetSelectedRowIndexes();
            MyDORVOTRO_Interface.ProgressStart(Index.Length, toolStripButtonSetStock.ToolTipText);
            for (i = 0; i < Index.Length; i++)
            {
                MyDORVOTRO_Interface.Progress(-1);
                MySupplyOperation.ItemsView.Rows[Index[i]]["OA_CostcentreID"] = MySupplyOperation.ItemsView.Rows[Index[i]]["OA_CostcentreID"];
            }
            dataTreeGridViewItems.treeGridView1.Refresh();
            MyDORVOTRO_Interface.ProgressFinish();
        }

        private void ResetStock()
        {
            MyDORVOTRO_Interface.ProgressStart(MySupplyOperation.ItemsView.Rows.Count, toolStripButtonSetStock.ToolTipText);
            for (int i = 0; i < MySupplyOperation.ItemsView.Rows.Count; i++)
            {
                MyDORVOTRO_Interface.Progress(-1);
                MySupplyOperation.ItemsView.Rows[i]["OA_CostcentreID"] = MySupplyOperation.ItemsView.Rows[i]["OA_CostcentreID"];
            }
            dataTreeGridViewItems.treeGridView1.Refresh();
            MyDORVOTRO_Interface.ProgressFinish();
        }
    }
}
