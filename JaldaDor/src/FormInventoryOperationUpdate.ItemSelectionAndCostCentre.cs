/*
 * Event handlers for an inventory-operation edit form, in two groups. Combo-button clicks in the
 * item grid open modal picker dialogs for items, stock units, accounts, cost centres, persons,
 * cost units and comments. After a confirmed choice, most branches write the chosen ID into
 * MyInventoryOperation.ItemsView rows and show its name in the cell. Header combo buttons for the
 * cost centre and three accounts each handle three cases. They fill a suggestion list, open a
 * picker from the button, or, on Return/Tab, resolve the entry and store it on
 * MyInventoryOperation, with Escape restoring the shown text. Names are read back through
 * MyDORVOTRO_Tools.GetValue against ActiveDatabase, and ShowReflectionWarning is called after many
 * of the changes.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
    public partial class FormInventoryOperationUpdate : Form
    {
        #region Item selection
        /// <summary>
        /// Branches on the clicked column name. Most branches open a picker preselected with the
        /// current row's value. After OK, they copy the first chosen ID into every selected grid
        /// row, look up its display text for the cell editor and set e.Finish. A cancelled dialog
        /// leaves the rows, the cell text and e.Finish untouched.
        /// </summary>
        private void dataTreeGridViewItems_ComboButtonButtonClick(object sender, ComboButtonButtonEventArgs e)
        {
            // Holds the picker's preselected value; the unit branch reuses it, first for the item
            // ID and then for the current unit ID.
            string sValue    = "";
            // Filled only by the unit branch, which narrows the unit picker to units that belong
            // to the row's item.
            string sCriteria = "";
           
            // Column names are matched as exact strings, so renaming a grid column silently
            // disables its branch.
            switch(e.ColumnName)
            {
                case "Code":
                case "Item":
                case "Inventory number":
                    // A non-empty TagValue (set by an earlier pick in this cell, see the end of
                    // this branch) wins over the ID stored in the row.
                    if(e.TagValue!="") sValue=e.TagValue;
                    else sValue=MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    
                    // The filter XML repeats one rule in both forms, as the SQL_WHERE string and
                    // as the Fields description: only items whose Close date is null are offered.
                    FormItems F_Items=new FormItems(OAFormShowModeENUM.ShowDialog,
                                                  ActiveDatabase, MyDORVOTRO_Interface
                                                , sValue
                                                , "<MainInfo SQL_WHERESring=\"[ViewOA_Items].[Close date] Is null \" SQL_WHEREManual=\"False\">" +
                                                  "  <Fields>" +
                                                  "    <Field FieldName=\"Close date\">" +
                                                  "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                                  "    </Field>" +
                                                  "  </Fields>" +
                                                  "</MainInfo>"
                                                , ""
                                                , true);
                    // An empty SelectedIDs is handled like a cancel, so no row is touched.
                    if(F_Items.ShowDialog()==DialogResult.OK && F_Items.SelectedIDs!="")
                    {
                        // SelectedIDs is comma-separated. For "12,15,20", the currently selected
                        // rows get 12, and two new rows with 15 and 20 are appended to ItemsView.
                        string[] sSelectedIDs=F_Items.SelectedIDs.Split(',');
                        
                        // Starts at 1 because the first ID goes to the already selected rows
                        // below, not to a new row.
                        for(int i=1;i<sSelectedIDs.Length;i++)      // za drug izvor kreiraj novi red
                        {
                            DataRow NewRow=MyInventoryOperation.ItemsView.NewRow();
                            // The row is added before its OA_ItemsID is set, then addressed as the
                            // last row, which is the one just added.
                            MyInventoryOperation.ItemsView.Rows.Add(NewRow);
                            MyInventoryOperation.ItemsView.Rows[MyInventoryOperation.ItemsView.Rows.Count-1]["OA_ItemsID"]=sSelectedIDs[i];
                        }
                        
                        // Read after the new rows are appended. Appending only adds at the end, so
                        // the existing selection indexes still point at the same rows. They are
                        // used directly as ItemsView row positions, so grid order must match
                        // ItemsView order.
                        int[] selectedRowIndexes=dataTreeGridViewItems.GetSelectedRowIndexes();

                        for(int i=0;i<selectedRowIndexes.Length;i++)
                            MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]]["OA_ItemsID"]=sSelectedIDs[0];
                        
                        // Only Code and Item update the editor text from the row. For Inventory
                        // number the editor text is left as is.
                        switch(e.ColumnName)                                // popuni prikaz 
                        {
                            case "Code":
                                e.CellTextBox.Text=MyInventoryOperation.ItemsView.Rows[e.RowIndex]["Code"].ToString();
                                break;
                            case "Item":
                                e.CellTextBox.Text=MyInventoryOperation.ItemsView.Rows[e.RowIndex]["Item"].ToString();
                            break;
                        }
                            
                        // Stores the chosen ID so the next click on this cell preselects it
                        // through the TagValue check above.
                        e.TagValue=sSelectedIDs[0];

                        // Keeps the cursor on the clicked column before the grid is repainted with
                        // the new values.
                        dataTreeGridViewItems.CurrentColumnIndex=e.ColumnIndex;
                        dataTreeGridViewItems.treeGridView1.Refresh();

                        MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface,ActiveDatabase,"",true);
                        ShowReflectionWarning(true);
                        // Reached only on the OK path with a non-empty selection.
                        e.Finish=true;
                    }
                    break;
                
                case "Unit":
                case "Stock balance unit":
                case "Actual stock balance unit":
                    
                    // Without an item on the row there is no unit set to offer, so the click does
                    // nothing. The check uses GetIntValue, so both an empty ID and 0 stop here.
                    if(MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString())==0) return; 
                    
                    sValue=MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
                    
                    // Allowed units are the item's own stock unit plus every related unit listed
                    // in OA_ItemStockUnits. For item 7 this gives "(OA_StockUnitsID IN (SELECT
                    // OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID=7 UNION SELECT
                    // RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID=7))".
                    sCriteria="(OA_StockUnitsID IN (SELECT OA_StockUnitsID " +
                                                    "FROM OA_Items WHERE OA_ItemsID=" + sValue + " " +
                                                    "UNION " + 
                                                    "SELECT RelatedOA_StockUnitsID " +
                                                    "FROM OA_ItemStockUnits WHERE OA_ItemsID=" + sValue + "))" ;
                    
                    // sValue now switches from the item ID to the unit to preselect. "Unit" and
                    // "Stock balance unit" both start from OA_StockUnitsIDStockBalance.
                    sValue=MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_StockUnitsIDStockBalance"].ToString();
                    
                    // Only the actual stock balance column preselects from its own column,
                    // OA_StockUnitsIDActualStockUnit.
                    if(e.ColumnName =="Actual stock balance unit")
                        sValue=MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_StockUnitsIDActualStockUnit"].ToString();

                    FormStockUnits F_StockUnits=new FormStockUnits(OAFormShowModeENUM.ShowDialog,ActiveDatabase,MyDORVOTRO_Interface,sValue,sCriteria,"",true);
                    
                    // Cancel leaves TagValue and the cell text unchanged.
                    if(F_StockUnits.ShowDialog()!=DialogResult.OK) break;
                    
                    // Unlike the other branches, this one writes nothing into ItemsView. The
                    // choice travels only through TagValue and the editor text, and e.Finish is
                    // not set.
                    e.TagValue=F_StockUnits.SelectedID.ToString();
                    // The name comes from OA_StockUnits by the selected ID. This lookup passes
                    // ConnectionTimeout, where the other lookups in this method pass
                    // CommandTimeout.
                    e.CellTextBox.Text=MyDORVOTRO_Tools.GetValue("Unit","OA_StockUnits","OA_StockUnitsID="+F_StockUnits.SelectedID,ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.ConnectionTimeout);
                    
                    ShowReflectionWarning(true);
                    break;
                
                case "Register parent account":
                    // The stored account ID goes through GetIntValue and back to text, so the
                    // dialog gets a numeric string even when the cell is empty.
                    int iSelectedValue=MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_AccountsID"].ToString());
                    
                    // Offers only accounts that are tied neither to an item nor to a
                    // debitor/creditor. The XML reference &#xA; is a line feed inside the
                    // attribute value.
                    FormAccounts F_Accounts=new FormAccounts(OAFormShowModeENUM.ShowDialog,ActiveDatabase,MyDORVOTRO_Interface,iSelectedValue.ToString()
                        , "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA;" +
                                                    " AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null " +
                                                    "\" SQL_WHEREManual=\"False\">" +
                                      "  <Fields>" +
                                      "    <Field FieldName=\"OA_ItemsID\">" +
                                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +
                                      "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +
                                      "  </Fields>" +
                                      "</MainInfo>", "", true, true);
                    
                    if(F_Accounts.ShowDialog()!=DialogResult.OK) break;
                    
                    // Only the first ID of a multi-selection is used in this branch.
                    string[] sSelectedIDs_Account=F_Accounts.SelectedIDs.Split(',');

                    if(sSelectedIDs_Account.Length>=0)
                    {
                        // The account is written to every selected row, not only the clicked row
                        // e.RowIndex, so one pick can update several lines at once.
                        int[] selectedRowIndexes=dataTreeGridViewItems.GetSelectedRowIndexes();

                        for(int i=0;i<selectedRowIndexes.Length;i++)
                            MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]]["OA_AccountsID"]=sSelectedIDs_Account[0];
                        
                        // The grid is refreshed after the rows are written, and treeGridView1
                        // again after the editor text is set.
                        dataTreeGridViewItems.Refresh();
                        e.CellTextBox.Text=MyDORVOTRO_Tools.GetValue("Account","OA_Accounts","OA_AccountsID="+sSelectedIDs_Account[0],ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout);  
                        dataTreeGridViewItems.treeGridView1.Refresh();
                    }
                    
                    // Set after OK whether or not a row was selected.
                    e.Finish = true;

                    break;

                // Same flow as the parent account branch, but it works on the
                // OA_AccountsIDExpenseAccount column with the same account filter.
                case "Item write-off expense account":
                    int iSelectedValue_Account = MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_AccountsIDExpenseAccount"].ToString());

                    // Preselects the row's current expense account, normalised through
                    // GetIntValue.
                    FormAccounts F_AccountsExpense = new FormAccounts(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, iSelectedValue_Account.ToString()
                        , "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA;" +
                                                    " AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null " +
                                                    "\" SQL_WHEREManual=\"False\">" +
                                      "  <Fields>" +
                                      "    <Field FieldName=\"OA_ItemsID\">" +
                                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +
                                      "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +
                                      "  </Fields>" +
                                      "</MainInfo>", "", true, true);

                    if (F_AccountsExpense.ShowDialog() != DialogResult.OK) break;

                    // Only the first ID is applied, to all selected rows below.
                    string[] sSelectedIDs_AccountExpens = F_AccountsExpense.SelectedIDs.Split(',');

                    if (sSelectedIDs_AccountExpens.Length >= 0)
                    {
                        int[] selectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

                        for (int i = 0; i < selectedRowIndexes.Length; i++)
                            MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]]["OA_AccountsIDExpenseAccount"] = sSelectedIDs_AccountExpens[0];

                        dataTreeGridViewItems.Refresh();
                        // The editor shows the Account column of OA_Accounts for the chosen ID,
                        // the same lookup the parent account branch uses.
                        e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + sSelectedIDs_AccountExpens[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        dataTreeGridViewItems.treeGridView1.Refresh();
                    }

                    e.Finish = true;

                    break;

                // Cost centre picker with no extra filter. It follows the same
                // write-to-all-selected-rows pattern on OA_CostCentreID.
                case "Cost centre":
                    int SelectedValue=MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_CostCentreID"].ToString());
                    
                    FormCostCentre F_CostCentre=new FormCostCentre(OAFormShowModeENUM.ShowDialog,ActiveDatabase,MyDORVOTRO_Interface,SelectedValue.ToString(),"","",  true, true);
                    
                    if(F_CostCentre.ShowDialog()!=DialogResult.OK) break;
                    
                    string[] sSelectedIDs_CostCentre=F_CostCentre.SelectedIDs.Split(',');

                    if(sSelectedIDs_CostCentre.Length>=0)
                    {
                        int[] selectedRowIndexes=dataTreeGridViewItems.GetSelectedRowIndexes();

                        for(int i=0;i<selectedRowIndexes.Length;i++)
                            MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]]["OA_CostCentreID"]=sSelectedIDs_CostCentre[0];
                        
                        dataTreeGridViewItems.Refresh();
                        // The name comes from OA_CostCentre.Name, not from a code column.
                        e.CellTextBox.Text=MyDORVOTRO_Tools.GetValue("Name","OA_CostCentre","OA_CostCentreID="+sSelectedIDs_CostCentre[0],ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout);  
                        dataTreeGridViewItems.treeGridView1.Refresh();
                    }

                    e.Finish = true;
                    break;
            
                // Both columns are backed by the same OA_DebitorCreditorID, so either click edits
                // the same person. The editor shows the person's Name even in the Identity number
                // column.
                case "Responsible person":
                case "Identity number":
                    int iResponsiblePersonID=MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_DebitorCreditorID"].ToString());
                    
                    FormPerson F_Person=new FormPerson(OAFormShowModeENUM.ShowDialog,ActiveDatabase,MyDORVOTRO_Interface,iResponsiblePersonID.ToString()
                        ,"", "", true);
                   
                    if(F_Person.ShowDialog()!=DialogResult.OK) break;
                    
                    // A multi-selection is reduced to its first ID.
                    string[] sSelectedIDs_Person=F_Person.SelectedIDs.Split(',');
                    
                    if(sSelectedIDs_Person.Length>=0)
                    {
                        int[] selectedRowIndexes=dataTreeGridViewItems.GetSelectedRowIndexes();

                        for(int i=0;i<selectedRowIndexes.Length;i++)
                            MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]]["OA_DebitorCreditorID"]=sSelectedIDs_Person[0];
                        
                        dataTreeGridViewItems.Refresh();
                        e.CellTextBox.Text=MyDORVOTRO_Tools.GetValue("Name","OA_DebitorCreditor","OA_DebitorCreditorID="+sSelectedIDs_Person[0],ActiveDatabase.DBCeConnection,ActiveDatabase.DBConnection,ActiveDatabase.CommandTimeout);  
                        dataTreeGridViewItems.treeGridView1.Refresh();
                    }
                    e.Finish = true;
                    break;

                // Same pattern for OA_CostUnitID, with the name taken from OA_CostUnit.
                case "Cost unit":
                    int iCostUnitID = MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_CostUnitID"].ToString());

                    FormCostUnit F_CostUnit = new FormCostUnit(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, iCostUnitID.ToString()
                        , "", "", true);
                   
                    if (F_CostUnit.ShowDialog() != DialogResult.OK) break;

                    string[] sSelectedIDs_CostUnit = F_CostUnit.SelectedIDs.Split(',');

                    if (sSelectedIDs_CostUnit.Length >= 0)
                    {
                        int[] selectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();

                        for (int i = 0; i < selectedRowIndexes.Length; i++)
                            MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]]["OA_CostUnitID"] = sSelectedIDs_CostUnit[0];

                        dataTreeGridViewItems.Refresh();
                        e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Name", "OA_CostUnit", "OA_CostUnitID=" + sSelectedIDs_CostUnit[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                        dataTreeGridViewItems.treeGridView1.Refresh();
                    }
                    e.Finish = true;
                    break;

                // Opens the comment list with nothing preselected and no filter.
                case "Comment":
                       
                    FormComments F_Comments=new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, "", "", "", true);
                      
                    if (F_Comments.ShowDialog() == DialogResult.OK)
                    {
                        string[] sSelectedIDs=F_Comments.SelectedIDs.Split(',');
                            
                        // The chosen comment's text is copied into the editor only. No ItemsView
                        // column is set here and e.Finish stays unset.
                        if (sSelectedIDs.Length >= 0) e.CellTextBox.Text = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + sSelectedIDs[0], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
                    }

                    break;
            }
        }
        #endregion
      
        #region Cost Centre
        /// <summary>
        /// The header cost centre box is raised with one of three kinds of request. It may need its
        /// suggestion list filled, its button may have been clicked, or a key may end typing. Each
        /// path leaves the box showing the name derived from MyInventoryOperation.OA_CostCentreID.
        /// </summary>
        private void oucComboButtonCostCentre_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                ShowReflectionWarning(true);
                oucComboButtonCostCentre.ForceToChooseFromComboList = true;
                // The list is cleared before the query, so a failed query below leaves it empty.
                e.ComboList.Clear();

                // Reads at most ComboButtonListItemsCount cost centres into ListForBrows, ordered
                // by [Name]. The match is case-insensitive because both the column and the typed
                // text are upper-cased. The text is passed through CorrectForTSQLLike and wrapped
                // in % on both sides, with '╚' declared as the LIKE escape character.
                if (!MyCostCentre.ListFillData(ActiveDatabase
                                              , ref ListForBrows
                                              , ActiveDatabase.ComboButtonListItemsCount
                                              , " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(oucComboButtonCostCentre.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'"
                                              , "[Name]", 0))
                {
                    // A failed read reports the error with this assembly's full name and returns,
                    // leaving the suggestion list empty.
                    MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
                    return;
                }

                // Value and display are both the Name, so a picked suggestion puts the name in the
                // text box. The name is resolved to an ID only on Return/Tab.
                for (int i = 0; i < ListForBrows.Rows.Count; i++)
                    e.ComboList.Rows.Add(new object[] { ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString()});

                ShowReflectionWarning(true);
                return;
            }

            if (e.ButtonClicked)
            {
                // Preselects the cost centre currently stored on the operation.
                FormCostCentre F_CostCentre = new FormCostCentre(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, MyInventoryOperation.OA_CostCentreID.ToString(), "", "", true, true);

                if (F_CostCentre.ShowDialog() == DialogResult.OK)
                {
                    // The ID is stored first because CostCentreName, shown next, is read from
                    // MyInventoryOperation.
                    MyInventoryOperation.OA_CostCentreID = F_CostCentre.SelectedID;
                    oucComboButtonCostCentre.textBox1.Text = MyInventoryOperation.CostCentreName;
                    SetCostCentreAddress(MyInventoryOperation.OA_CostCentreID);
                    ShowReflectionWarning(true);
                    ShowSalerPticeType();
                }
                // Returns before the common tail below, which is why this path calls
                // ShowReflectionWarning and ShowSalerPticeType itself.
                return;
            }
            else if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
            {
                // Looks the cost centre up by the typed name. An error on ActiveDatabase is
                // treated as "not found".
                MyCostCentre.Get(oucComboButtonCostCentre.textBox1.Text, ActiveDatabase, true);
                if (ActiveDatabase.IsError())
                {
                    // Clears the stored cost centre rather than keeping the previous one when the
                    // typed name does not resolve.
                    MyInventoryOperation.OA_CostCentreID = 0;
                    oucComboButtonCostCentre.textBox1.Text = "";
                }
                else
                {
                    MyInventoryOperation.OA_CostCentreID = MyCostCentre.ID;
                    SetCostCentreAddress(MyInventoryOperation.OA_CostCentreID);
                    // Focus moves to OK only when the name resolved.
                    buttonOK.Focus();
                }
            }
            else if (e.PressedKey == Keys.Escape)
            {
                oucComboButtonCostCentre.textBox1.Text = MyInventoryOperation.CostCentreName;
            }
            // Runs for every key path, including other keys. After Return/Tab it replaces the
            // typed text with the name derived from the stored ID, and after a failed lookup it
            // shows the name for ID 0.
            oucComboButtonCostCentre.textBox1.Text = MyInventoryOperation.CostCentreName;
            ShowReflectionWarning(true);
            ShowSalerPticeType();
        }
        #endregion
          
        #region Accounts
        /// <summary>
        /// Parent account for buyer box. Fill requests go to fillAccountCombo. The button opens a
        /// filtered account picker. Return/Tab commit the ID held in the control's Tag, and Escape
        /// restores the stored account text.
        /// </summary>
        private void oucComboButtonParentAccountForBuyer_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                ShowReflectionWarning(true);
                oucComboButtonParentAccountForBuyer.ForceToChooseFromComboList=true;
                fillAccountCombo(e.ComboList, oucComboButtonParentAccountForBuyer.textBox1.Text);
                return;
            }
            if(e.ButtonClicked)
            {
                // The trimmed text serves twice. Escaped through CorrectForTSQLLike, it forms a
                // prefix LIKE pattern, so "40" matches accounts starting with 40. Raw, it fills
                // the "Start with" FieldValue.
                string criteria = e.ComboBoxValue.Trim();
                // The dialog preselects MyAccount.ID, not the operation's stored parent account
                // ID.
                FormAccounts F_Accounts = new FormAccounts(OAFormShowModeENUM.ShowDialog
                    ,ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString()
                    , "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(criteria) + "%' ESCAPE '╚' " +
                                                "AND [ViewOA_Accounts].[OA_ItemsID] Is null " +
                                                "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null " +
                                      "\" SQL_WHEREManual=\"False\">" +
                                      "  <Fields>" +
                                      "    <Field FieldName=\"Account\">" +
                                      "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + criteria + "\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +

                                      "    <Field FieldName=\"OA_ItemsID\">" +
                                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +

                                      "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +

                                      "  </Fields>" +
                                      "</MainInfo>" 
                    
                    
                    , "", true, true);
                if (F_Accounts.ShowDialog() == DialogResult.OK)
                {
                    // The ID is stored before the text and label are refreshed, because both are
                    // derived from it.
                    MyInventoryOperation.OA_ParentForResponsiblePersonsID = F_Accounts.SelectedID;
                    oucComboButtonParentAccountForBuyer.textBox1.Text = MyInventoryOperation.ParentForResponsiblePerson;
                    // The label shows the account's [Name] from ViewOA_Accounts. It is read by
                    // GetValue and passed through GetStringValue before display.
                    LabelParentAccountForBuyer.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]", 
                        "[OA_AccountsID]=" + MyInventoryOperation.OA_ParentForResponsiblePersonsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
                   
                }
            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab)) // If text box text ended with Return or Tab key, then execution starts
            {
                // The ID comes from the control's Tag, not from the typed text. The text is then
                // overwritten from the stored ID, so typed text that does not match Tag is
                // discarded.
                MyInventoryOperation.OA_ParentForResponsiblePersonsID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonParentAccountForBuyer.Tag);
                oucComboButtonParentAccountForBuyer.textBox1.Text = MyInventoryOperation.ParentForResponsiblePerson;
                LabelParentAccountForBuyer.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]",
                       "[OA_AccountsID]=" + MyInventoryOperation.OA_ParentForResponsiblePersonsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
            }
            else if (e.PressedKey == Keys.Escape) // If tet box text ended with Escape key then old value is restored
            {
                // Only the text is restored; the stored ID and the label stay as they were. Keys
                // other than Return, Tab and Escape change nothing in this handler.
                oucComboButtonParentAccountForBuyer.textBox1.Text = MyInventoryOperation.ParentForResponsiblePerson;
            }
            
        }


        /// <summary>
        /// Same flow as the buyer parent account handler, applied to
        /// OA_ExpenseForWriteOffAccountsID and LabelExpenseAccountForitemWriteOff. This handler
        /// clears e.ComboList itself before filling it.
        /// </summary>
        private void oucComboButtonExpenseAccountForitemWriteOff_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                oucComboButtonExpenseAccountForitemWriteOff.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text);
                return;
            }

            if (e.ButtonClicked)
            {
                // The trimmed box text becomes the prefix filter on Account and the "Start with"
                // field value, as in the handler above.
                string criteria = e.ComboBoxValue.Trim();
                FormAccounts F_Accounts = new FormAccounts(OAFormShowModeENUM.ShowDialog
                    , ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString()
                    , "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(criteria) + "%' ESCAPE '╚' " +
                                                "AND [ViewOA_Accounts].[OA_ItemsID] Is null " +
                                                "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null " +
                                      "\" SQL_WHEREManual=\"False\">" +
                                      "  <Fields>" +
                                      "    <Field FieldName=\"Account\">" +
                                      "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + criteria + "\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +
                                      "    <Field FieldName=\"OA_ItemsID\">" +
                                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +
                                      "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +
                                      "  </Fields>" +
                                      "</MainInfo>"


                    , "", true, true);
                if (F_Accounts.ShowDialog() == DialogResult.OK)
                {
                    // Stores the picked ID first, so ExpenseForWriteOffAccount and the label
                    // lookup read the new account.
                    MyInventoryOperation.OA_ExpenseForWriteOffAccountsID = F_Accounts.SelectedID;
                    oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text = MyInventoryOperation.ExpenseForWriteOffAccount;
                    LabelExpenseAccountForitemWriteOff.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MyInventoryOperation.OA_ExpenseForWriteOffAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));

                }

            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab)) // If text box text ended with Return or Tab key, then execution starts
            {
                // Commits whatever ID the control's Tag holds, then shows the text and name
                // derived from it.
                MyInventoryOperation.OA_ExpenseForWriteOffAccountsID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonExpenseAccountForitemWriteOff.Tag);
                oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text = MyInventoryOperation.ExpenseForWriteOffAccount;
                LabelExpenseAccountForitemWriteOff.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]",
                       "[OA_AccountsID]=" + MyInventoryOperation.OA_ExpenseForWriteOffAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
            }

            else if (e.PressedKey == Keys.Escape) // If tet box text ended with Escape key then old value is restored
            {
                // Restores only the text from the stored expense account.
                oucComboButtonExpenseAccountForitemWriteOff.textBox1.Text = MyInventoryOperation.ExpenseForWriteOffAccount;
            }

        }

        /// <summary>
        /// Same flow again for OA_PayableVATAccountsID, with LabelPayableVATAccount showing the
        /// account's [Name].
        /// </summary>
        private void oucComboButtonPayableVATAccount_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
        {
            if (e.FillComboListValueNeeded)
            {
                e.ComboList.Clear();
                oucComboButtonPayableVATAccount.ForceToChooseFromComboList = true;
                fillAccountCombo(e.ComboList, oucComboButtonPayableVATAccount.textBox1.Text);
                return;
            }

            if (e.ButtonClicked)
            {
                // The trimmed box text becomes the Account prefix filter and "Start with" value
                // for the VAT account picker.
                string criteria = e.ComboBoxValue.Trim();
                FormAccounts F_Accounts = new FormAccounts(OAFormShowModeENUM.ShowDialog
                    , ActiveDatabase, MyDORVOTRO_Interface, MyAccount.ID.ToString()
                    , "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[Account] LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(criteria) + "%' ESCAPE '╚' " +
                                                "AND [ViewOA_Accounts].[OA_ItemsID] Is null " +
                                                "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null " +
                                      "\" SQL_WHEREManual=\"False\">" +
                                      "  <Fields>" +
                                      "    <Field FieldName=\"Account\">" +
                                      "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + criteria + "\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +
                                      "    <Field FieldName=\"OA_ItemsID\">" +
                                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +
                                      "    <Field FieldName=\"OA_DebitorCreditorID\">" +
                                      "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
                                      "    </Field>" +
                                      "  </Fields>" +
                                      "</MainInfo>"


                    , "", true, true);
                if (F_Accounts.ShowDialog() == DialogResult.OK)
                {
                    // The stored ID is set before PayableVATAccount and the label are read back
                    // from it.
                    MyInventoryOperation.OA_PayableVATAccountsID = F_Accounts.SelectedID;
                    oucComboButtonPayableVATAccount.textBox1.Text = MyInventoryOperation.PayableVATAccount;
                    LabelPayableVATAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]",
                        "[OA_AccountsID]=" + MyInventoryOperation.OA_PayableVATAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));

                }

            }
            else if ((e.PressedKey == Keys.Return) || (e.PressedKey == Keys.Tab)) // If text box text ended with Return or Tab key, then execution starts
            {
                // Takes the ID from the control's Tag and refreshes the text and label from it.
                MyInventoryOperation.OA_PayableVATAccountsID = MyDORVOTRO_Tools.GetIntValue(oucComboButtonPayableVATAccount.Tag);
                oucComboButtonPayableVATAccount.textBox1.Text = MyInventoryOperation.PayableVATAccount;
                LabelPayableVATAccount.Text = MyDORVOTRO_Tools.GetStringValue(MyDORVOTRO_Tools.GetValue("[Name]", "[ViewOA_Accounts]",
                       "[OA_AccountsID]=" + MyInventoryOperation.OA_PayableVATAccountsID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout));
            }

            else if (e.PressedKey == Keys.Escape) // If tet box text ended with Escape key then old value is restored
            {
                // Escape restores the displayed VAT account without touching the stored ID.
                oucComboButtonPayableVATAccount.textBox1.Text = MyInventoryOperation.PayableVATAccount;
            }

        }
        #endregion

    }
}
