/*
 * Serves the item grid of the inventory operation form and its comment combo button. When the user
 * types in a combo column, the matching rows are queried into the form's ListForBrows table and
 * copied into the grid's pick list. Before an edit is committed, the chosen text or ID is written
 * straight into MyInventoryOperation.ItemsView, often for every selected row, and the grid's own
 * write is cancelled. After each edit, the register-unit columns may be revealed and the edited
 * row is compared with RowBeforeUpdate to decide whether to show the reflection warning.
 * RowBeforeUpdate and RowsCountBeforeUpdate must already hold the pre-edit state for that
 * comparison to mean anything.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Windows.Forms;
using SolteLix;
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;

namespace JaldaDor
{
	public partial class FormInventoryOperationUpdate : Form
	{
		/// <summary>
		/// Each handled column fills e.ComboList with rows of display text, stored value and, for
		/// most columns, a record ID. The typed text is upper-cased and passed through
		/// CorrectForTSQLLike, and every LIKE pattern declares '╚' as its escape character. Columns
		/// that are not listed leave the list untouched.
		/// </summary>
		private void dataTreeGridViewItems_ComboButtonListNeeded(object sender, ComboButtonListNeededEventArgs e)
		{
			int i;
			switch (e.ColumnName)
			{
				case "Item":
					// Item and Code share one fill routine and differ only in the last flag. On
					// failure the error is shown and the handler returns, leaving whatever the
					// list already holds.
					if (!MyItem.FillDataForComboList(ActiveDatabase, e.ComboList, e.ComboTextboxValue, false))
					{
						MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
						return;
					}
					break;
				case "Code":
					if (!MyItem.FillDataForComboList(ActiveDatabase, e.ComboList, e.ComboTextboxValue, true))
					{
						MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
						return;
					}
					break;
				case "Inventory number":
					e.ComboList.Clear();
					// The user cannot keep free text here and must pick an entry from the list.
					e.ForceToChooseFromComboList = true;
					// Only items with no close date are offered. The match is a prefix match on
					// inventory number, or a contains match when
					// ComboButtonListEnableItemCodeContecstSearch is set. For example, typed "ab"
					// becomes LIKE N'AB%', or N'%AB%' with the option on.
					if (!MyItem.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "[Close date] IS NULL AND UPPER([Inventory number]) LIKE N'" + (ActiveDatabase.ComboButtonListEnableItemCodeContecstSearch ? "%" : "") + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "[Inventory number]", false, 0, 0))
					{
						MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
						return;
					}
					// Items that have an inventory number are listed first as "[INV] Code - Name",
					// with the inventory number as the stored value.
					for (i = 0; i < ListForBrows.Rows.Count; i++)
					{
						if (MyDORVOTRO_Tools.GetStringValue(ListForBrows.Rows[i]["Inventory number"].ToString()) != "")
						{
							e.ComboList.Rows.Add("[" + ListForBrows.Rows[i]["Inventory number"].ToString() + "] " + ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Inventory number"].ToString(), ListForBrows.Rows[i]["OA_ItemsID"].ToString());
						}
					}
					// Items without an inventory number follow after the first pass, shown as
					// "Code - Name" with the code as the stored value.
					for (i = 0; i < ListForBrows.Rows.Count; i++)
					{
						if (MyDORVOTRO_Tools.GetStringValue(ListForBrows.Rows[i]["Inventory number"].ToString()) == "")
						{
							e.ComboList.Rows.Add(ListForBrows.Rows[i]["Code"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Code"].ToString(), ListForBrows.Rows[i]["OA_ItemsID"].ToString());
						}
					}
					break;
				case "Unit":
				case "Stock balance unit":
				case "Actual stock balance unit":
					e.ComboList.Clear();
					// Units depend on the row's item, so a row whose OA_ItemsID is 0 or empty gets
					// the empty list left by Clear.
					if (MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString()) == 0)
					{
						return;
					}
					string text = MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"].ToString();
					// The allowed units are the item's own stock unit plus every related unit
					// listed for it in OA_ItemStockUnits. The row's item ID is inserted into the
					// filter text.
					string item = "(OA_StockUnitsID IN (SELECT OA_StockUnitsID FROM OA_Items WHERE OA_ItemsID=" + text + " UNION SELECT RelatedOA_StockUnitsID FROM OA_ItemStockUnits WHERE OA_ItemsID=" + text + "))";
					// Within those units, the typed text is matched as a prefix of the unit name.
					item = item + " AND (UPPER([Unit]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper().ToUpper()) + "%' ESCAPE '╚')";
					StockUnits stockUnits = new StockUnits();
					if (!stockUnits.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, item, "", 0))
					{
						MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
						return;
					}
					for (i = 0; i < ListForBrows.Rows.Count; i++)
					{
						e.ComboList.Rows.Add(ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["Unit"].ToString(), ListForBrows.Rows[i]["OA_StockUnitsID"].ToString());
					}
					break;
				case "Register parent account":
				case "Item write-off expense account":
					e.ComboList.Clear();
					// Both account columns match the account number by prefix or the account name
					// by substring. Accounts bound to an item or to a debitor/creditor are
					// excluded.
					if (!MyAccount.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "(UPPER([Account]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚') AND [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null", "[Account]", 0))
					{
						MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
						return;
					}
					for (i = 0; i < ListForBrows.Rows.Count; i++)
					{
						e.ComboList.Rows.Add(ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Account"].ToString(), ListForBrows.Rows[i]["OA_AccountsID"].ToString());
					}
					break;
				case "Cost centre":
					e.ComboList.Clear();
					// Cost centres match when the name or the comment contains the text. The list
					// rows carry no ID, only display text and name.
					if (!MyCostCentre.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0))
					{
						MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
						return;
					}
					for (i = 0; i < ListForBrows.Rows.Count; i++)
					{
						e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString() + " - " + ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Name"].ToString());
					}
					break;
				case "Responsible person":
				case "Identity number":
					e.ComboList.Clear();
					// A person matches when the identity number contains the text or the name
					// starts with it. The stored value is the name and the ID is
					// OA_DebitorCreditorID.
					if (!MyPerson.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Identity number]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' ", "", false, 0, false))
					{
						MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
						return;
					}
					for (i = 0; i < ListForBrows.Rows.Count; i++)
					{
						e.ComboList.Rows.Add(ListForBrows.Rows[i]["Identity number"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["Name"].ToString(), ListForBrows.Rows[i]["OA_DebitorCreditorID"].ToString());
					}
					break;
				case "Comment":
					e.ComboList.Clear();
					if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0))
					{
						MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
						return;
					}
					for (i = 0; i < ListForBrows.Rows.Count; i++)
					{
						e.ComboList.Rows.Add(ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString());
					}
					break;
				case "Cost unit":
					e.ComboList.Clear();
					// Cost units match by name prefix or by a comment that contains the text.
					if (!MyCostUnit.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, " UPPER([Name]) LIKE N'" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚' OR UPPER([Comment]) LIKE N'%" + MyDORVOTRO_Tools.CorrectForTSQLLike(e.ComboTextboxValue.ToUpper()) + "%' ESCAPE '╚'", "", 0))
					{
						MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
						return;
					}
					for (i = 0; i < ListForBrows.Rows.Count; i++)
					{
						e.ComboList.Rows.Add(ListForBrows.Rows[i]["Name"].ToString() + " - " + ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Name"].ToString());
					}
					break;
			}
		}

		/// <summary>
		/// Handled columns are written directly into ItemsView and e.Cancel is set, so the grid
		/// does not apply the value itself. Unhandled columns keep the grid's default behaviour,
		/// but the grid is refreshed in every case.
		/// </summary>
		private void dataTreeGridViewItems_BeforeStartUpdate(object sender, BeforeStartUpdateArgs e)
		{
			int[] selectedRowIndexes;
			int i;
			int personID;
			switch (e.ColumnName)
			{
				case "Code":
				case "Item":
				case "Inventory number":
					// TagValue carries the ID chosen from the pick list. If it is empty but the
					// text changed, OA_ItemsID is still overwritten from the empty tag. Only the
					// edited row is affected, not the whole selection.
					if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
					{
						MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_ItemsID"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
					}
					// Free text typed into Code or Inventory number with no list match is still
					// kept in that column.
					if (e.TagValue == "" && e.NewValue != "" && e.ColumnName == "Code")
					{
						MyInventoryOperation.ItemsView.Rows[e.RowIndex]["Code"] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
					}
					if (e.TagValue == "" && e.NewValue != "" && e.ColumnName == "Inventory number")
					{
						MyInventoryOperation.ItemsView.Rows[e.RowIndex]["Inventory number"] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
					}
					e.Cancel = true;
					break;
				case "Register parent account":
					// A null value clears the account of the edited row only. An empty string
					// changes nothing. Any other value applies the chosen ID to all selected rows.
					if (e.NewValue == null)
					{
						MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_AccountsID"] = DBNull.Value;
					}
					else if (e.NewValue != "")
					{
						selectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
						for (i = 0; i < selectedRowIndexes.Length; i++)
						{
							MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]]["OA_AccountsID"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
						}
					}
					e.Cancel = true;
					break;
				case "Item write-off expense account":
					// The expense account is applied to all selected rows without the null and
					// empty checks used for the parent account.
					selectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
					for (i = 0; i < selectedRowIndexes.Length; i++)
					{
						MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]]["OA_AccountsIDExpenseAccount"] = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
					}
					e.Cancel = true;
					break;
				case "VATRate":
					if (e.NewValue == null)
					{
						MyInventoryOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
					}
					else if (e.NewValue != "")
					{
						selectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
						for (i = 0; i < selectedRowIndexes.Length; i++)
						{
							MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]]["VATRate"] = e.NewValue;
						}
					}
					e.Cancel = true;
					break;
				case "ExciseRate":
					if (e.NewValue == null)
					{
						MyInventoryOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
					}
					else if (e.NewValue != "")
					{
						selectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
						for (i = 0; i < selectedRowIndexes.Length; i++)
						{
							MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]]["ExciseRate"] = e.NewValue;
						}
					}
					e.Cancel = true;
					break;
				case "Item type":
					if (e.NewValue == null)
					{
						MyInventoryOperation.ItemsView.Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
					}
					else if (e.NewValue != "")
					{
						selectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
						for (i = 0; i < selectedRowIndexes.Length; i++)
						{
							// Only the first character of the chosen text is stored as the type.
							// For example, a text starting with "3" stores 3.
							MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]]["Item type"] = MyDORVOTRO_Tools.GetIntValue(e.NewValue.Substring(0, 1));
						}
					}
					e.Cancel = true;
					break;
				case "Cost centre":
					selectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
					for (i = 0; i < selectedRowIndexes.Length; i++)
					{
						MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]][e.ColumnName] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
					}
					e.Cancel = true;
					break;
				case "Responsible person":
				case "Identity number":
					// Starts from the row's current person ID, so an unchanged cell keeps its
					// person and copies it to the selection.
					personID = MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_DebitorCreditorID"].ToString());
					if (e.TagValue != "" || (e.TagValue == "" && MyDORVOTRO_Tools.GetStringValue(e.NewValue) != MyDORVOTRO_Tools.GetStringValue(e.OldValue)))
					{
						personID = MyDORVOTRO_Tools.GetIntValue(e.TagValue);
					}
					// Free text typed into Identity number is written to the row. The ID is then
					// re-read from the row, which has not been changed yet, so the row's existing
					// person stays linked.
					if (e.TagValue == "" && e.NewValue != "" && e.ColumnName == "Identity number")
					{
						MyInventoryOperation.ItemsView.Rows[e.RowIndex]["Identity number"] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
						personID = MyDORVOTRO_Tools.GetIntValue(MyInventoryOperation.ItemsView.Rows[e.RowIndex]["OA_DebitorCreditorID"].ToString());
					}
					selectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
					for (i = 0; i < selectedRowIndexes.Length; i++)
					{
						// The resulting person ID is copied to every selected row, including the
						// edited one.
						MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]]["OA_DebitorCreditorID"] = personID;
					}
					e.Cancel = true;
					break;
				case "Actual stock balance":
				case "Excess":
				case "Shortage":
					// Quantity columns are copied to all selected rows by the shared helper rather
					// than by a local loop.
					MyVELVETRO_Tools.RepeateValueToRows(dataTreeGridViewItems.GetSelectedRowIndexes(), MyInventoryOperation.ItemsView, e.ColumnName, e.NewValue);
					e.Cancel = true;
					break;
				case "Comment":
					selectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
					for (i = 0; i < selectedRowIndexes.Length; i++)
					{
						MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]][e.ColumnName] = e.NewValue;
					}
					// The inner tree view is also refreshed here so the changed comments show in
					// every selected row.
					dataTreeGridViewItems.treeGridView1.Refresh();
					e.Cancel = true;
					break;
				case "Cost unit":
					selectedRowIndexes = dataTreeGridViewItems.GetSelectedRowIndexes();
					for (i = 0; i < selectedRowIndexes.Length; i++)
					{
						MyInventoryOperation.ItemsView.Rows[selectedRowIndexes[i]][e.ColumnName] = MyDORVOTRO_Tools.GetStringValue(e.NewValue);
					}
					e.Cancel = true;
					break;
			}
			dataTreeGridViewItems.Refresh();
		}

		/// <summary>
		/// Runs after a committed edit. It persists the VAT choice, adjusts column visibility, and
		/// shows the reflection warning when the row or the row count changed.
		/// </summary>
		private void dataTreeGridViewItems_AfterUpdate(object sender, AfterUpdateArgs e)
		{
			if (e.ColumnName == "VATRate")
			{
				// The last VAT rate entered is saved as a setting, which GetLastVAT falls back to
				// when there are too few rows.
				MyVELVETRO_Tools.SetSetting("CurrentSettings", "VATRate", MyInventoryOperation.ItemsView.Rows[e.RowIndex]["VATRate"].ToString(), MyDORVOTRO_Interface);
			}
			ItemHasADoubleRegistrationUnit(e.RowIndex, e.ColumnName);
			// The edited row is copied into RowAfterUpdate and compared with the first row of
			// RowBeforeUpdate. A change in the row count also triggers the warning.
			RowAfterUpdate.ImportRow(MyInventoryOperation.ItemsView.Rows[e.RowIndex]);
			if (RowsCountBeforeUpdate != MyInventoryOperation.ItemsView.Rows.Count || !MyDORVOTRO_Tools.IsTableRowsEqual(RowBeforeUpdate.Rows[0], RowAfterUpdate))
			{
				ShowReflectionWarning(true);
			}
			dataTreeGridViewItems.treeGridView1.Refresh();
			MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, "JaldaDor");
		}

		/// <summary>
		/// Reveals the "Quantity in register unit" and "Register unit" columns when a Code or Item
		/// edit selects an item flagged with a double registration unit. It never hides them again.
		/// The flag is read from the grid's SourceDataTable, not from ItemsView.
		/// </summary>
		private void ItemHasADoubleRegistrationUnit(int RowIndex, string ColName)
		{
			if (ColName != "Code" && ColName != "Item")
			{
				return;
			}

			if (!MyDORVOTRO_Tools.GetBooleanValue(dataTreeGridViewItems.SourceDataTable.Rows[RowIndex]["Has a double registration unit"].ToString()))
			{
				return;
			}
			if (!dataTreeGridViewItems.treeGridView1.Columns["Quantity in register unit"].Visible || !dataTreeGridViewItems.treeGridView1.Columns["Register unit"].Visible)
			{
				dataTreeGridViewItems.treeGridView1.Columns["Quantity in register unit"].Visible = true;
				dataTreeGridViewItems.treeGridView1.Columns["Register unit"].Visible = true;
			}
		}

		private void dataTreeGridViewItems_AfterInsert(object sender, AfterInsertArgs e)
		{
		}

		/// <summary>
		/// With zero or one row, the saved VATRate setting is used, defaulting to "0". Otherwise
		/// the rate of the second-to-last row is used, that is, the row before the newest one. For
		/// example, with 5 rows it reads index 3.
		/// </summary>
		private double GetLastVAT()
		{
			if (MyInventoryOperation.ItemsView.Rows.Count <= 1)
			{
				return MyDORVOTRO_Tools.GetDoubleValue(MyVELVETRO_Tools.GetSetting("CurrentSettings", "VATRate", "0", MyDORVOTRO_Interface), 8);
			}
			return MyDORVOTRO_Tools.GetDoubleValue(MyInventoryOperation.ItemsView.Rows[MyInventoryOperation.ItemsView.Rows.Count - 2]["VATRate"].ToString(), 8);
		}

		/// <summary>
		/// Handles the separate comment combo button, either filling its list from typed text or
		/// appending comments picked in the comments dialog.
		/// </summary>
		private void oucComboButtonComment_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
		{
			int i;
			if (e.FillComboListValueNeeded)
			{
				e.ComboList.Clear();
				// Matches comments containing the textbox text, sorted by comment. Only single
				// quotes are doubled here, and no ESCAPE clause is used, unlike the grid filters.
				// Filling the list also raises the reflection warning.
				if (!MyComments.ListFillData(ActiveDatabase, ref ListForBrows, ActiveDatabase.ComboButtonListItemsCount, "UPPER([Comment]) LIKE N'%" + oucComboButtonComment.textBox1.Text.ToUpper().Replace("'", "''") + "%'", "[Comment]", 0))
				{
					MyVELVETRO_Tools.ShowErrorMessage(MyDORVOTRO_Interface, ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
					return;
				}
				for (i = 0; i < ListForBrows.Rows.Count; i++)
				{
					e.ComboList.Rows.Add(ListForBrows.Rows[i]["Comment"].ToString(), ListForBrows.Rows[i]["Comment"].ToString());
				}
				ShowReflectionWarning(true);
			}
			else if (e.ButtonClicked)
			{
				// SelectedIDs is split on commas, and each comment is read by its ID and appended
				// with a single space. For example, IDs "4,7" with an empty box give "text4
				// text7".
				FormComments formComments = new FormComments(OAFormShowModeENUM.ShowDialog, ActiveDatabase, MyDORVOTRO_Interface, "", "", "");
				if (formComments.ShowDialog() == DialogResult.OK)
				{
					string[] array = formComments.SelectedIDs.Split(',');
					for (i = 0; i < array.Length; i++)
					{
						if (oucComboButtonComment.textBox1.Text == "")
						{
							oucComboButtonComment.textBox1.Text = MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + array[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
						}
						else
						{
							oucComboButtonComment.textBox1.Text = oucComboButtonComment.textBox1.Text + " " + MyDORVOTRO_Tools.GetValue("Comment", "OA_Comments", "OA_CommentsID=" + array[i], ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout);
						}
					}
					// Moves the caret to the end of the combined text.
					oucComboButtonComment.textBox1.SelectionStart = oucComboButtonComment.textBox1.Text.Length;
				}
			}
		}
	}
}
