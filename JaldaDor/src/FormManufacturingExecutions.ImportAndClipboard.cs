/*
 * Handles the manufacturing executions form: grid events, toolbar buttons, keyboard shortcuts,
 * file import, and clipboard copy and paste. The upper grid, dataTreeGridView1, lists executions.
 * The lower grid, dataTreeGridView2, edits the bill of materials of MyExecution. Several handlers
 * cancel edits and deletes once MyExecution reports it is already done. Import and paste share the
 * same per-row path: DetectCodeAndParent either creates a new ManufacturingExecution or loads an
 * existing one, then fillPropertiesFromImportRow and Update(false) follow, and errors are gathered
 * from ActiveDatabase.ErrorDataTable. After a sort, refresh or import, the stored selection index
 * is reset to -1 and dataTreeGridView1_SelectionChanged is called directly with null arguments.
 */
using System;
using System.Windows.Forms;
using OA_InterfaceOptions;
using OA_BusinessObject;
using GalmeBex;
using VELVETRO;
using System.Data.SqlServerCe;
using System.Data;
using System.IO;
using System.Data.SqlClient;

namespace JaldaDor
{
    public partial class FormManufacturingExecutions : Form, TranslateMDI
    {
        # region "Events"



        private void dataTreeGridView1_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // Keeps the sort expression the grid built. CopyToClipboard passes SORT_String to
            // ListFillData, so copied executions come back in the order the grid shows.
            SORT_String = e.SortResult;
        }



        private void dataTreeGridView1_AfterSort(object sender, AfterSortArgs e)
        {
            // zabranjujemo briganje omotaca datatreegridview-a da ne bi doslo do rekurzije izmedju eventova aftersort i selectionchanged
            dataTreeGridView1_SelectionChangedRowIndex = -1;
            // Called with null sender and null args, so SelectionChanged must not read either of
            // them. The same reset-then-call pair is repeated after a grid refresh and after an
            // import.
            dataTreeGridView1_SelectionChanged(null, null);
        }


        private void dataTreeGridView2_AfterConstructSort(object sender, AfterConstructSortArgs e)
        {
            // The materials grid keeps its own sort string, separate from SORT_String, so sorting
            // one grid does not change how the other is queried.
            SORT_StringMaterials = e.SortResult;
        }

        private void toolStripButtonAddNewItem_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.InsertNewRecord();
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            dataTreeGridView2.StartEditing();
        }

        private void toolStripButtonDeleteItem_Click(object sender, EventArgs e)
        {
            // The grid performs the deletion itself. dataTreeGridView2_BeforeDelete can still
            // cancel it when MyExecution is already done.
            dataTreeGridView2.DeleteMarkedRecords();
        }



        /// <summary>
        /// Opens a picker dialog for the clicked combo-button column of the materials grid and
        /// writes the choice back in one of two ways. Code, Material name and Cost driver change
        /// MyExecution's BOM view directly, save it, and set e.Finish. Unit, Cost centre name and
        /// Material parent account set e.TagValue and the cell text, and the grid stores them.
        /// Comment only sets the cell text. Any other column does nothing.
        /// </summary>
        private void dataTreeGridView2_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            string MyID = "";
            string MyFilter = "";

            System.Data.DataRow NewRow;
            switch (e.ColumnName)
            {
                case ("Code"):
                case ("Material name"):
                    // A cell with no tag yet falls back to the row's stored OA_ItemsID, so the
                    // dialog opens on the item already chosen.
                    if (e.TagValue == "")
                    {
                        MyID = dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    }
                    else
                    {
                        MyID = e.TagValue;
                    }
                    FormItems MyForm;
                    MyForm = new FormItems(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyID.ToString());
                    MyForm.Owner = this;
                    if (MyForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if (MyForm.SelectedIDs != "")
                        {
                            // SelectedIDs is comma separated. For example, "12,15,20" puts item 12
                            // into the clicked row and appends two new BOM rows for items 15 and
                            // 20. The execution is saved after each assignment.
                            string[] NewIDs = MyForm.SelectedIDs.Split(',');

                            for (int i = 0; i < NewIDs.Length; i++)
                            {
                                if (i == 0)
                                {
                                    MyExecution.ManufacturingExecutionBOMView.Rows[e.RowIndex]["OA_ItemsID"] = NewIDs[i];
                                    MyExecution.Update(false);
                                }
                                else
                                {
                                    NewRow = MyExecution.ManufacturingExecutionBOMView.NewRow();
                                    MyExecution.ManufacturingExecutionBOMView.Rows.Add(NewRow);
                                    // Rows.Add puts the new row last, so Count - 1 addresses the
                                    // row just added.
                                    MyExecution.ManufacturingExecutionBOMView.Rows[MyExecution.ManufacturingExecutionBOMView.Rows.Count - 1]["OA_ItemsID"] = NewIDs[i];
                                    MyExecution.Update(false);
                                }

                            }

                            // Shows any errors the updates above recorded before the execution is
                            // reloaded.
                            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                            // Reloading the execution by its own ID refills the BOM view with the
                            // saved values. The grid then redraws from that refreshed view.
                            MyExecution.GetByID(MyExecution.ID, ActiveDatabase);
                            dataTreeGridView2.RefreshGrid();
                            e.Finish = true;

                        }

                    }
                    break;
                case ("Unit"):
                    // A unit only makes sense once an item is set. When OA_ItemsID converts to 0,
                    // the handler returns without opening the dialog.
                    if (MyORIS_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
                    {
                        // izlazak iz dogadjaja jer prethodno nije unesen material
                        return;
                    }

                    MyID = MyORIS_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString()).ToString();
                    // Limits the unit list to the item's base unit plus its related units. For
                    // item 7, the filter takes OA_StockUnitsID from OA_Items and
                    // RelatedOA_StockUnitsID from OA_ItemStockUnits, both where OA_ItemsID=7. MyID
                    // comes from GetIntValue, so only a number is concatenated into the SQL.
                    MyFilter = "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID=" + MyID + " UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID=" + MyID + "))";

                    FormStockUnits MyStockUnits = new FormStockUnits(OAFormShowModeENUM.ShowDialog,
                        ActiveDatabase, MyORIS_Interface,
                        dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_StockUnitsID"].ToString(),
                        MyFilter,
                        "");
                    MyStockUnits.Owner = this;

                    if (MyStockUnits.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        e.TagValue = MyStockUnits.SelectedID.ToString();
                        // The tag holds the chosen unit ID for the grid to save. The text shown is
                        // looked up from OA_StockUnits by that ID.
                        e.CellTextBox.Text = MyORIS_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID=" + MyStockUnits.SelectedID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout);
                    }

                    break;
                case ("Comment"):
                    FormComments MyFormComments;
                    MyFormComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface);
                    MyFormComments.Owner = this;
                    if (MyFormComments.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Only the first selected comment is used. Its text goes into the cell and
                        // no tag is set, so the text itself is the stored value.
                        string[] Master_IDs = MyFormComments.SelectedIDs.Split(',');
                        if (Master_IDs.Length >= 0)
                        {
                            e.CellTextBox.Text = MyORIS_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + MyORIS_Tools.GetIntValue(Master_IDs[0]), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

                        }
                    }
                    break;
                case ("Cost centre name"):
                    string MyIDs = dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_CostCentreID"].ToString();
                    FormCostCentre MyCostCentreForm = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyIDs);
                    MyCostCentreForm.Owner = this;
                    if (MyCostCentreForm.ShowDialog() == DialogResult.OK)
                    {
                        string[] MyIDs2 = MyCostCentreForm.SelectedIDs.Split(',');

                        if (MyIDs2.Length >= 0)
                        {
                            // The tag takes SelectedID, while the displayed name comes from the
                            // first entry of SelectedIDs.
                            e.TagValue = MyCostCentreForm.SelectedID.ToString();
                            e.CellTextBox.Text = MyORIS_Tools.GetValue("Name", "OA_CostCentre", "OA_CostCentreID=" + MyORIS_Tools.GetIntValue(MyIDs2[0]), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        }
                    }
                    break;
                case ("Cost driver"):
                    string MyItemIDCostDriver = dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    string MyCostDriversIDCostDriver = dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["OA_CostDriverID"].ToString();
                    // Cost drivers are filtered to the row's item. An empty item converts through
                    // GetIntValue into the filter OA_ItemsID=0.
                    FormCostDriver MyFormCostDriver = new FormCostDriver(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface, MyCostDriversIDCostDriver, "OA_ItemsID=" + MyORIS_Tools.GetIntValue(MyItemIDCostDriver));
                    MyFormCostDriver.Owner = this;
                    if (MyFormCostDriver.ShowDialog() == DialogResult.OK)
                    {
                        string[] MyIDs2 = MyFormCostDriver.SelectedIDs.Split(',');

                        if (MyIDs2.Length >= 0)
                        {
                            // The first selected driver is written straight into MyExecution's BOM
                            // view and saved. It does not go through the cell editor, which is why
                            // e.Finish ends the edit.
                            MyExecution.ManufacturingExecutionBOMView.Rows[e.RowIndex]["OA_CostDriverID"] = MyIDs2[0];
                            MyExecution.Update(false);
                            dataTreeGridView2.RefreshGrid();
                            e.Finish = true;

                        }
                    }
                    else
                    {
                        // Closing the dialog without OK both cancels and finishes the cell edit.
                        // The other columns leave the edit untouched in that case.
                        e.Cancel = true;
                        e.Finish = true;
                    }

                    break;
                case ("Material parent account"):
                    int MyAccountsID = MyORIS_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[e.RowIndex]["MaterialOA_AccountsID"].ToString());
                    // Opens the chart of accounts positioned on the row's current account. The
                    // saved filter keeps only accounts whose OA_ItemsID and OA_DebitorCreditorID
                    // are both null.
                    FormAccounts MyFormSelectFromChartOfAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyORIS_Interface,
                    MyAccountsID.ToString(),
                    "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>",
                    "");
                    if (MyFormSelectFromChartOfAccounts.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string[] Master_IDs = MyFormSelectFromChartOfAccounts.SelectedIDs.Split(',');
                        if (Master_IDs.Length >= 0)
                        {
                            e.TagValue = MyFormSelectFromChartOfAccounts.SelectedID.ToString();
                            e.CellTextBox.Text = MyORIS_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + MyORIS_Tools.GetIntValue(Master_IDs[0]), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);

                        }
                    }
                    break;
                default:
                    break;
            }


        }


        /// <summary>
        /// This and the toolbar handlers down to Form Options only forward to the upper grid's
        /// built-in dialogs and actions. None of them touch the materials grid.
        /// </summary>
        private void toolStripButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowPrintPreview();
        }

        private void toolStripButtonFined_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFind();

        }

        private void toolStripButtonFilter_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormFilter();
        }

        private void toolStripButtonSort_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormSort();
        }

        private void toolStripButtonStyle_ButtonClick(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormStyle();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormExport("");
        }

        private void toolStripButtonRecordLog_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowRecordLog();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.RefreshGrid();
        }

        private void toolStripButtonFormOptions_Click(object sender, EventArgs e)
        {
            dataTreeGridView1.ShowFormOptions();
        }



        private void dataTreeGridView1_AfterRefreshGrid(object sender, AfterRefreshGridArgs e)
        {
            // zabranjujemo briganje omotaca datatreegridview-a da ne bi doslo do rekurzije izmedju eventova AfterRefreshGrid i selectionchanged
            dataTreeGridView1_SelectionChangedRowIndex = -1;
            // Same reset as after a sort: the index is forced to -1 and SelectionChanged is called
            // by hand once the grid has reloaded.
            dataTreeGridView1_SelectionChanged(null, null);
        }

        private void FormManufacturingExecutions_KeyDown(object sender, KeyEventArgs e)
        {
            // akcije vezane za escape, enter i function tastere
            // sve akcije se javljaju ukoliko je fokus u formi
            // dakle ne traze preko ProbeFocus da bi vidjele na kojoj se formi nalaze
            // kao i da se stoga ne ponavljaju u prihvatanju dogadjaja od strane tabova forme
            // i omogucuju istovremeno pokretanje akcija bez obzira sto korisnik trenutno edituje


            // escape, enter i function tastere akcije se pojavljuju samo ukoliko je forma samostalna - nije child forma neke druge forme 
            if (OAFormShowMode == OAFormShowModeENUM.MDIChildForm)
                return;

            // Pozivanje akcija za escape, enter, ctrl tastere, nezavisno da li je editabilni ili ne
            if (e.KeyCode == Keys.Escape && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Escape closes the form only while focus is on one of its own controls. A key
                // press handled inside a nested control's context does not close it.
                Close();
            }
            if (e.KeyCode == Keys.Enter && ShowChooseButton && MyVELVETRO_Tools.DetectFocusOnFormControll(this))
            {
                // Enter acts as the OK button only when the form was opened with a choose button
                // and focus is on this form.
                buttonOK_Click(null, null);
            }
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case (Keys.F9):
                        break;
                    case (Keys.F12):
                        break;
                }
            }

        }


        /// <summary>
        /// Receives the IDs of records that an additional grid button changed, as a comma-separated
        /// string. "-1" stands for a new record and leads to a whole-grid refresh. Otherwise, only
        /// the listed records are read again and merged into the grid's source table.
        /// </summary>
        private void dataTreeGridView1_AdditionalButtonReturnsValue(object sender, AdditionalButtonReturnsValueArgs e)
        {
            // Ova funkcija vraca vrednost koju treba ponovo refracovati

            if (e.ReturnValue.Trim() == "-1")
            {
                // osvezavamo grid - dodavanje novog sloga
                if (dataTreeGridView1.InvokeRequired)
                    dataTreeGridView1.Invoke((MethodInvoker)delegate () { dataTreeGridView1.RefreshGrid(); });

                return;
            }

            OA_BusinessObject.ManufacturingExecution ForSyncronization = new OA_BusinessObject.ManufacturingExecution();
            System.Data.DataTable TMPDataTable = new System.Data.DataTable();
            // Reads only the changed executions. For example, ReturnValue "4,9" gives the filter
            // "<ID field> IN (4,9)" into TMPDataTable.
            ForSyncronization.ListFillData(ActiveDatabase, ref TMPDataTable, 0, ForSyncronization.IDFieldName + " IN (" + e.ReturnValue + ")", "");
            // A true result from ShowErrorMessage ends the handler before the grid is touched.
            if (MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true))
                return;

            string[] ReturnValues;
            ReturnValues = e.ReturnValue.Split(',');

            // azuriramo vidljivi grid
            if (ReturnValues.Length == 0)
                return;

            if (dataTreeGridView1.InvokeRequired)
            {
                // The merge runs on the grid's thread. Each returned ID is copied separately from
                // TMPDataTable into the grid's source table, and the grid is then repainted.
                dataTreeGridView1.Invoke((MethodInvoker)delegate ()
                {
                    System.Data.DataTable TMPDataTable1 = dataTreeGridView1.SourceDataTable;

                    for (int j = 0; j < ReturnValues.Length; j++)
                        MyVELVETRO_Tools.SynchronizeDataTableOneRecord(TMPDataTable, ref TMPDataTable1, ForSyncronization.IDFieldName, ReturnValues[j]);

                    dataTreeGridView1.Refresh();
                });
            }

        }

        /// <summary>
        /// Updates in the materials grid are refused once ExecutionAlreadyDone says MyExecution is
        /// done. The error that call recorded is shown, and e.Cancel stops the grid.
        /// </summary>
        private void dataTreeGridView2_BeforeUpdate(object sender, BeforeUpdateArgs e)
        {
            if (MyExecution.ExecutionAlreadyDone())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                e.Cancel = true;
            }
        }

        private void dataTreeGridView2_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            // Same rule for deleting material rows.
            if (MyExecution.ExecutionAlreadyDone())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                e.Cancel = true;
            }
        }

        private void dataTreeGridView1_BeforeDelete(object sender, BeforeDeleteArgs e)
        {
            // Deleting from the upper grid is checked against MyExecution with the same
            // ExecutionAlreadyDone test.
            if (MyExecution.ExecutionAlreadyDone())
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Colours cells while they are painted. Code gets a foreground colour by item type. Most
        /// other columns get a background that marks executions with entries. Any exception, such
        /// as a row index outside SourceDataTable, is swallowed by the empty catch, so formatting
        /// never throws.
        /// </summary>
        private void dataTreeGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

            try
            {
                DataRow MyRow = dataTreeGridView1.SourceDataTable.Rows[e.RowIndex];

                if (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name == "Code")
                {
                    // "Item type" holds the enum's integer as text, so each enum value is cast to
                    // int and turned into a string before comparing.
                    if (MyRow["Item type"].ToString() == ((int)OA_BusinessObject.ItemTypeENUM.Commodity).ToString())
                    {
                        e.CellStyle.ForeColor = MyVELVETRO_Tools.CommodityForeColor;
                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.CommoditySelectionForeColor;
                    }
                    else if (MyRow["Item type"].ToString() == ((int)OA_BusinessObject.ItemTypeENUM.FixedAsset).ToString())
                    {
                        e.CellStyle.ForeColor = MyVELVETRO_Tools.FixedAssetsForeColor;
                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.FixedAssetsSelectionForeColor;
                    }

                    else
                    {
                        // Every other item type, and an empty value, falls through to the service
                        // colours.
                        e.CellStyle.ForeColor = MyVELVETRO_Tools.ServiceForeColor;
                        e.CellStyle.SelectionForeColor = MyVELVETRO_Tools.ServiceSelectionForeColor;
                    }
                }

                // The listed columns keep the grid's own background. Every other column is painted
                // ExecutedColor when "Has entries" reads "True", and white otherwise.
                switch (dataTreeGridView1.treeGridView1.Columns[e.ColumnIndex].Name)
                {
                    case ("Execution order comment"):
                    case ("Execution order date"):
                    case ("Work in process account"):
                    case ("Execution order document number"):
                    case ("Redistribute the total cost in proportion to the number of products produced"):
                    case ("Produced quantity"):
                    case ("Unit"):
                    case ("Planning order document number"):

                        break;
                    default:
                        if (MyRow["Has entries"].ToString() == "True")
                        {
                            // The colour is assigned only when it differs from the current one.
                            if (e.CellStyle.BackColor != this.ExecutedColor)
                                e.CellStyle.BackColor = this.ExecutedColor;
                        }
                        else
                        {
                            if (e.CellStyle.BackColor != System.Drawing.Color.White)
                                e.CellStyle.BackColor = System.Drawing.Color.White;

                        }

                        break;


                }
            }
            catch { }

        }

        /// <summary>
        /// Opens account balances for the selected material's analytic account, dated at the
        /// current execution. Nothing happens when no material row is selected.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (dataTreeGridView2.CurrentRowIndex == -1)
                return;

            DPCCstruct MyDPCCstruct = new DPCCstruct();
            // The current execution row's Date becomes the date of the balances shown.
            MyDPCCstruct.Date = MyORIS_Tools.GetDateTimeValue((DateTime)dataTreeGridView1.SourceDataTable.Rows[dataTreeGridView1.CurrentRowIndex]["Date"], true);
            MyDPCCstruct.ShowStockValues = true;

            int MyItemsID, MyMaterialOA_AccountsID, MyViewOA_AccountsID;
            // Item and parent (synthetic) account of the selected material together identify the
            // analytic account to show.
            MyItemsID = MyORIS_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[dataTreeGridView2.CurrentRowIndex]["OA_ItemsID"].ToString());
            MyMaterialOA_AccountsID = MyORIS_Tools.GetIntValue(dataTreeGridView2.SourceDataTable.Rows[dataTreeGridView2.CurrentRowIndex]["MaterialOA_AccountsID"].ToString());

            // trazenje analitickog konta za odredjen sintetiki konto + item
            MyViewOA_AccountsID = MyAccount.GetAccountByParent(MyMaterialOA_AccountsID, AccountCategoryENUM.Item, MyItemsID, ActiveDatabase, false, true);
            // A result of 0 means no analytic account was found for this parent account and item.
            // The error that GetAccountByParent recorded is shown.
            if (MyViewOA_AccountsID == 0)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                return;
            }

            // Loads the account so that its AccountNumber can be handed to the balances form.
            if (MyAccount.Get(MyViewOA_AccountsID, ActiveDatabase) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
                return;
            }

            // The balances form is opened non-modally with the account number and the date
            // structure built above.
            FormAccountBalances MyFormAccountBalances = new FormAccountBalances(OAFormShowModeENUM.Show, ActiveDatabase, MyORIS_Interface, MyDPCCstruct, -1, MyAccount.AccountNumber, 0, false, true);

            MyFormAccountBalances.Show();
        }

        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }

        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        private void toolStripButtonImport_Click(object sender, EventArgs e)
        {
            // Both import entry points open the same import dialog. Its OK button leads to
            // dataTreeGridView1_ImporFormOKClick.
            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {

            dataTreeGridView1.ShowFormImport("", true, true, true, true);
        }

        /// <summary>
        /// Import pipeline: read the chosen file into a DataSet, let ListImportData save each row,
        /// reload the saved executions, merge them into the grid, then show a results form that
        /// reads the status columns added during import.
        /// </summary>
        private void dataTreeGridView1_ImporFormOKClick(object sender, ImporFormOKClickArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;


            DataSet MyImportedDataSet = new DataSet();

            VELVETRO.ImportData MyImportData = new ImportData();
            OA_BusinessObject.ManufacturingExecution pMyExecution = new ManufacturingExecution();

            bool ImportResult = true;
            bool ListImportDataResult = true;


            // ImportType and ImportFilePathAndName are the values picked in the grid's import
            // dialog.
            ImportResult = MyImportData.ImportDataSet(MyORIS_Interface, ref MyImportedDataSet, dataTreeGridView1.ImportType, dataTreeGridView1.ImportFilePathAndName, true, false);

            if (ImportResult)
            {
                ListImportDataResult = ListImportData(ActiveDatabase, MyImportedDataSet, e.InsertImportedRecords, pMyExecution);
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;

            #region ako fajl nije dobar ili je importovano bilo 0 slogova
            // A file that could not be read is reported with the import library's own error
            // description, not the database error list.
            if (!ImportResult)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, -1, "Import error!", MyImportData.ErrorDescription, MyORIS_Tools.ErrorCommand, 0, "ImportData", "", "Import", System.Reflection.Assembly.GetExecutingAssembly().FullName);
                return;
            }
            #endregion

            // ListImportData returns false only when the column checks fail. Those errors sit in
            // ActiveDatabase and are shown here.
            if (!ListImportDataResult)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }


            // Reloads the executions whose IDs ConcatenateIDs collects from the first imported
            // table, using its OA_ImportSucceeded column, so the grid receives the saved values.
            DataTable MyResultsDataTable = pMyExecution.GetDataTable(ActiveDatabase, 0, pMyExecution.IDFieldName + " IN(" + MyVELVETRO_Tools.ConcatenateIDs(MyImportedDataSet.Tables[0], pMyExecution.IDFieldName, "OA_ImportSucceeded", "0", ",") + ")", "",0);

            if (MyVELVETRO_Tools.SynchronizeGridWithImportedDatatable(MyResultsDataTable, ref  dataTreeGridView1, MyExecution.IDFieldName))
            {
                // zabranjujemo briganje omotaca datatreegridview-a da ne bi doslo do rekurzije izmedju eventova afterrefreshgrid i selectionchanged
                dataTreeGridView1_SelectionChangedRowIndex = -1;
                dataTreeGridView1_SelectionChanged(null, null);

                // The results form gets the imported data set, including the per-row status and
                // error columns, and is owned by the parent form.
                FormFormImportResult MyResultsForm = new FormFormImportResult(MyImportedDataSet, MyORIS_Interface, dataTreeGridView1, MyExecution.IDFieldName, e.InsertImportedRecords, ColumnNamesForImport, "");
                MyResultsForm.Owner = MyVELVETRO_Tools.GetParentForm(this);
                MyResultsForm.Show();
                // pozicioniranje grida na poslednji importovani slog
                try
                {
                    // Moves to the row of the first reloaded result. An empty result throws, and
                    // the empty catch leaves the position as it was.
                    dataTreeGridView1.CurrentRowIndex = MyVELVETRO_Tools.FindInDataGridView(dataTreeGridView1.treeGridView1, pMyExecution.IDFieldName, MyResultsDataTable.Rows[0][pMyExecution.IDFieldName].ToString(), -1);
                }
                catch { }
            }
        }


        /// <summary>
        /// For every entry in ColumnNamesForImport, checks that the given table has an
        /// OA_TransactionsID column. If not, it records error 51003 and returns false.
        /// </summary>
        private bool CheckImportDataTableColumns(System.Data.DataTable ImportedResultsDataTable, bool InsertImportedRecords, int pTableNumber, string[] ColumnNamesForImport)
        {
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {
                if (!MyVELVETRO_Tools.IsColumnExists(ImportedResultsDataTable, "OA_TransactionsID"))
                {
                    ActiveDatabase.ErrorAdd(51003, "", "<T>Following columns have to be in import file:</T> OA_TransactionsID", "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataTableColumns", "JaldaDor", 0);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The import file must contain exactly as many tables as ColumnNamesForImport has entries.
        /// For example, two entries need two tables. Each table is then checked in order, and the
        /// first failure stops the check.
        /// </summary>
        private bool CheckImportDataSetColumns(DataSet ImportedResultsDataSet, bool InsertImportedRecords)
        {

            #region provera da li import maseter tabele ima odgovarajuci broj tabela
            // za tabelu OA_ManufacturingExecutionOrder (zaglavlje) ocekuje se tacno jedna tabela
            // za tabelu OA_ManufacturingExecutionOrderView (materijali) ocekuje se nula ili tacno jedna tabela
            if (ColumnNamesForImport.Length != ImportedResultsDataSet.Tables.Count)
            {
                ActiveDatabase.ErrorAdd(0, "<T>Wrong number of tables!</T> [" + ImportedResultsDataSet.Tables.Count + "]. <T>Must be</T> [" + ColumnNamesForImport.Length + "].",
                MyORIS_Interface.GetInterfaceErrorDescription(1), "", ErrorTypeENUM.ErrorType_Error, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), this.GetType().Name, "CheckImportDataSetColumns", "JaldaDor", 0);
                return false;
            }
            #endregion

            #region provera import tabela da li imaju adekvatne kolone
            for (int i = 0; i < ColumnNamesForImport.Length; i++)
            {

                if (!CheckImportDataTableColumns(ImportedResultsDataSet.Tables[i], InsertImportedRecords, i, ColumnNamesForImport))
                    return false;
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Prepares ImportObject for one imported or pasted row. In insert mode it calls AddNew
        /// with an execution order ID and the row's cost centre name. Otherwise, it loads the
        /// existing execution by the row's ID column. A false result leaves the error in
        /// ActiveDatabase.
        /// </summary>
        private bool DetectCodeAndParent(DataRow row, bool InsertImportedRecords, ManufacturingExecution ImportObject)
        {
            if (InsertImportedRecords)
            {
                bool MyAutoCreateExecutionOrder;
                // The setting is read per database name and defaults to "False".
                MyAutoCreateExecutionOrder = MyORIS_Tools.GetBooleanValue(MyVELVETRO_Tools.GetSetting("Manufacturing", "AutoCreateExecutionOrder/DB_" + ActiveDatabase.DatabaseName, "False", MyORIS_Interface, false));
                string MyOA_ManufacturingExecutionOrderID = "0";

                // nisu najavljene Layer i Material ->akcenat za sada da prepustamo transakcijama layer ne a i material, 
                // da se nebi pojavili negde otvoreni elementi troska

                if (MyAutoCreateExecutionOrder)
                    MyOA_ManufacturingExecutionOrderID = "-1";
                else
                    MyOA_ManufacturingExecutionOrderID = row["OA_ManufacturingExecutionOrderID"].ToString();

                if (!ImportObject.AddNew(ActiveDatabase, MyORIS_Tools.GetIntValue(MyOA_ManufacturingExecutionOrderID), MyORIS_Tools.GetStringValue(row["Cost centre name"].ToString()), 0, 0))
                    return false;
            }
            else // nadji slog za update
            {
                // The row's ID column is converted with GetIntValue, and Get must find that
                // execution for the row to be updated.
                int ExecutionID = MyORIS_Tools.GetIntValue(row[ImportObject.IDFieldName].ToString());
                if (!ImportObject.Get(ExecutionID, ActiveDatabase))
                    return false;


            }        // end if (InsertImportedRecords)
            return true;
        }

        /// <summary>
        /// Saves every row of the first table through ImportObject and records on each row whether
        /// it succeeded, plus the last error. The same object is reused for every row.
        /// </summary>
        private bool ListImportData(DataBase pActiveDatabase, DataSet ImportedDataSet, bool InsertImportedRecords, ManufacturingExecution ImportObject)
        {
            // Translated column headers are turned back into field names before any checks.
            // The materials table is only translated when the data set contains it.
            MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[0], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[0]);
            if (ImportedDataSet.Tables.Count > 1)
                MyVELVETRO_Tools.BackTranslateDatatableColumns(ColumnNamesForImport[1], MyORIS_Interface, this.GetType().Namespace, ImportedDataSet.Tables[1]);

            // ispitivanje pre pretvaranja
            if (!CheckImportDataSetColumns(ImportedDataSet, InsertImportedRecords))
                return false;

            int MyRows = ImportedDataSet.Tables[0].Rows.Count;
            // An empty header table counts as success. No progress is shown and no status columns
            // are added.
            if (MyRows == 0)
                return true;

            MyORIS_Interface.ProgressStart(ImportedDataSet.Tables[0].Rows.Count, "");
            bool Result = true;

            int ImportedRowCounter = 0;
            // These three columns are added only to the first table. They are filled row by row
            // below and read later by ConcatenateIDs and the results form.
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportSucceeded", typeof(bool));
            // kolona u koju se snima da li je proslo importovanje sloga; TRUE - uspeh, FALSE - neuspeh
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorCode", typeof(string));
            // kolona u koju se snima error code u slucaju poleta importa sloga
            ImportedDataSet.Tables[0].Columns.Add("OA_ImportErrorDescriprion", typeof(string));
            // kolona u koju se snima error decription u slucaju poleta importa sloga

            foreach (DataRow row in ImportedDataSet.Tables[0].Rows)
            {
                // Set to false before any work, so a failure at any step leaves the row marked as
                // failed.
                row["OA_ImportSucceeded"] = false;
                MyORIS_Interface.Progress(ImportedRowCounter);
                ImportedRowCounter++;

                // && short-circuits, so properties are filled only after the record was prepared,
                // and Update(false) runs only when filling succeeded.
                if (DetectCodeAndParent(row, InsertImportedRecords, ImportObject) && fillPropertiesFromImportRow(row, ImportedDataSet, ImportObject, true) && ImportObject.Update(false))
                {
                    // The saved ID is written back so that inserted rows can be reloaded and found
                    // in the grid afterwards.
                    row[ImportObject.IDFieldName] = ImportObject.ID;
                    row["OA_ImportSucceeded"] = true;
                }
                else
                {
                    // Only the most recent error is copied onto the row. The error table is then
                    // cleared, so the next row's error is not mixed with this one.
                    int LastIndexForChildProperties = ActiveDatabase.ErrorDataTable.Rows.Count - 1;
                    if (LastIndexForChildProperties > -1)
                    {
                        row["OA_ImportErrorCode"] = ActiveDatabase.ErrorNumber(LastIndexForChildProperties);
                        row["OA_ImportErrorDescriprion"] = ActiveDatabase.ErrorComment(LastIndexForChildProperties);
                        ActiveDatabase.ErrorDataTable.Rows.Clear();
                    }
                }

            }

            MyORIS_Interface.ProgressFinish();
            // Failed rows are reported through the status columns, not through this return value.
            return Result;
        }



        /// <summary>
        /// When a cell is being edited in either grid, only that cell's text is copied. Otherwise,
        /// the selected executions are read again in full, and the resulting data set is placed on
        /// the clipboard under the format name "System.Data.DataSet", which PasteFromClipboard
        /// looks for.
        /// </summary>
        private void CopyToClipboard()
        {

            if (dataTreeGridView1.CopyToClipboardFromEditingCell())
                return;

            if (dataTreeGridView2.CopyToClipboardFromEditingCell())
                return;


            // 1. Uzima dataTable citavog nakupa koji treba kopirati: gore definisani header, battom

            DataTable viewDataTable = new DataTable();
            viewDataTable = dataTreeGridView1.GetDataTableBySelectedRows();
            OA_BusinessObject.ManufacturingExecution pMyClassBase = new ManufacturingExecution();

            string MyFilter = Filter;
            // For example, selected executions 3 and 8 give "<ID field> IN (3,8)". The previous
            // Filter value is replaced.
            MyFilter = pMyClassBase.IDFieldName + " IN (" + MyORIS_Tools.GetIDsFromDatatable(viewDataTable, pMyClassBase.IDFieldName, true) + ")";
            DataTable MyDataTable = new DataTable();

            if (pMyClassBase.ListFillData(ActiveDatabase, ref MyDataTable, 0, MyFilter, SORT_String, true, 0) == false)
            {
                MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, System.Reflection.Assembly.GetExecutingAssembly().FullName, true);
                return;
            }

            // The data set ListFillData built is copied rather than MyDataTable, so every table it
            // holds goes onto the clipboard together.
            DataSet MyDataSet = pMyClassBase.ListDataSet;


            System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject("System.Data.DataSet", MyDataSet));


        }
        /// <summary>
        /// Mirrors CopyToClipboard: a cell being edited takes plain text first. Only a clipboard
        /// object in the DataSet format starts a record paste.
        /// </summary>
        private void PasteFromClipboard()
        {
            if (dataTreeGridView1.PasteFromClipboardToEditingCell())
                return;

            if (dataTreeGridView2.PasteFromClipboardToEditingCell())
                return;


            // A null clipboard object is replaced by an empty DataObject, so GetDataPresent can be
            // called without a null check.
            System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject() ?? new System.Windows.Forms.DataObject();

            DataSet MyDataSet;


            if (iData.GetDataPresent("System.Data.DataSet"))
            {
                MyDataSet = (DataSet)iData.GetData("System.Data.DataSet");
            }
            else
            {
                return;
            }

            ListPasteData(ActiveDatabase, MyDataSet);

            
        }

        /// <summary>
        /// Inserts each row of the pasted data set's first table as a new execution, since
        /// DetectCodeAndParent is called with insert set to true. Errors from every row are
        /// gathered, then shown together at the end.
        /// </summary>
        private void ListPasteData(DataBase pActiveDatabase, DataSet PastedDataSet)
        {
            if (PastedDataSet.Tables.Count == 0)
                return;

            int MyRows = PastedDataSet.Tables[0].Rows.Count;
            if (MyRows == 0)
                return;

            MyORIS_Interface.ProgressStart(PastedDataSet.Tables[0].Rows.Count, "");
            int ProgressCounter = 0;

            ManufacturingExecution ImportObject = new OA_BusinessObject.ManufacturingExecution();

            // The column index and the pre-paste row count are captured so the cursor can be
            // placed on the first pasted row afterwards.
            int MyCurrentColumnIndex = dataTreeGridView1.CurrentColumnIndex;
            int MyCurrentSourceDataTableRowsCount = dataTreeGridView1.SourceDataTable.Rows.Count;
            // Clone copies only the error table's structure, giving an empty collector with
            // matching columns.
            DataTable PasteErrors = ActiveDatabase.ErrorDataTable.Clone();
            foreach (DataRow row in PastedDataSet.Tables[0].Rows)
            {
                MyORIS_Interface.Progress(ProgressCounter);
                ProgressCounter++;
                // Before each row, errors left by the previous row move into PasteErrors and the
                // live table is cleared, so each row's steps start with no earlier errors.
                PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
                ActiveDatabase.ErrorDataTable.Rows.Clear();

                if ((DetectCodeAndParent(row, true, ImportObject)))
                {
                    if (fillPropertiesFromImportRow(row, PastedDataSet, ImportObject, false))
                    {
                        if (ImportObject.Update(false))
                        {
                            // A row holding only the new ID is added first.
                            // ListSynchronizeOneRecord then fills its other columns from the view.
                            DataRow NewRow = dataTreeGridView1.SourceDataTable.NewRow();
                            NewRow[ImportObject.IDFieldName] = ImportObject.ID;
                            dataTreeGridView1.SourceDataTable.Rows.Add(NewRow);
                            ImportObject.ListSynchronizeOneRecord(ActiveDatabase, dataTreeGridView1.SourceDataTable, ImportObject.ViewName, ImportObject.IDFieldName, ImportObject.ID);


                        }
                    }

                }
            }
            dataTreeGridView1.RefreshStatistics();
            // The row count from before pasting is the index of the first added row. For example,
            // with 10 rows before, the cursor lands on row 10 in the same column.
            dataTreeGridView1.SetCurrentCell(MyCurrentColumnIndex, MyCurrentSourceDataTableRowsCount);
            dataTreeGridView1_SelectionChanged(null, null);
            MyORIS_Interface.ProgressFinish();

            // Errors from the last row are added to the rest, and all of them are put back into
            // the live table so ShowErrorMessage shows them in one message.
            PasteErrors.Merge(ActiveDatabase.ErrorDataTable);
            ActiveDatabase.ErrorDataTable.Rows.Clear();
            ActiveDatabase.ErrorDataTable.Merge(PasteErrors);
            MyVELVETRO_Tools.ShowErrorMessage(MyORIS_Interface, ActiveDatabase, "", true);
        }

        #endregion

    }
}
