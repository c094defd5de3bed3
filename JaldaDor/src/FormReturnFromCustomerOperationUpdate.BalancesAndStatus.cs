/*
 * Handles the events of the form that edits a customer return document: choosing the receiver
 * address, formatting the item grid, picking accounts, opening the balance and transaction-link
 * windows, and releasing resources when the form closes. Most handlers write a control's value
 * into the MyReturnFromCustomer business object and then call ShowReflectionWarning. That method
 * rebuilds labelWarning from three shared strings: document confirm, reflect in entries, and grid
 * selection. Balance windows open without blocking and report the user's choice back through
 * GetAccountBalancesID, which GetAccAccountFromBalances or GetItemAccountFromBalances handles.
 * FormAlreadyActivated and InitializingFlag keep setup code from raising warnings or writing
 * values.
 */
using OA_BusinessObject;
using OA_InterfaceOptions;
using GalmeBex;
using VELVETRO;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace JaldaDor
{
	public partial class FormReturnFromCustomerOperationUpdate : Form
	{
		/// <summary>
		/// Works in one of three modes chosen by the event args: filling the drop-down list,
		/// handling a click on the button, or committing or reverting on a key press. The list
		/// holds only the receiver's main address and its extra addresses whose text contains what
		/// the user typed.
		/// </summary>
		private void oucComboButtonReceiverAddress_OUCComboButtonChanged(object sender, OUCComboButtonEventArgs e)
		{
			if (e.FillComboListValueNeeded)
			{
				// The list is cleared here and refilled below, and the user must pick from it
				// rather than keep free text.
				this.oucComboButtonReceiverAddress.ForceToChooseFromComboList = true;
				e.ComboList.Clear();
				// With no receiver chosen the list stays empty.
				if (this.MyReturnFromCustomer.ReceiverID == 0)
				{
					return;
				}
				if (this.MyDebitorCreditor.GetByID(this.MyReturnFromCustomer.ReceiverID, this.ActiveDatabase, true))
				{
					// The match is case-sensitive, and empty typed text matches every non-blank
					// address because IndexOf("") returns 0. Both text columns get "City,
					// Address", so city "Riga" with "Main St 5" gives "Riga, Main St 5", and an
					// empty city gives just "Main St 5". The third column is 0 for the main
					// address.
					if (this.MyDebitorCreditor.Address.Trim() != "" && this.MyDebitorCreditor.Address.IndexOf(this.oucComboButtonReceiverAddress.textBox1.Text.Trim()) != -1)
					{
						e.ComboList.Rows.Add(new object[]
						{
							this.MyDebitorCreditor.CityName + (string.IsNullOrWhiteSpace(this.MyDebitorCreditor.CityName) ? "" : ", ") + this.MyDebitorCreditor.Address,
							this.MyDebitorCreditor.CityName + (string.IsNullOrWhiteSpace(this.MyDebitorCreditor.CityName) ? "" : ", ") + this.MyDebitorCreditor.Address,
							0
						});
					}
					// Extra addresses use the same text format, but the third column carries their
					// own OA_DebitorCreditorAddressesID.
					for (int i = 0; i < this.MyDebitorCreditor.DebitorCreditorAddressesView.Rows.Count; i++)
					{
						if (this.MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["Address"].ToString().Trim() != "" && this.MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["Address"].ToString().IndexOf(this.oucComboButtonReceiverAddress.textBox1.Text.Trim()) != -1)
						{
							e.ComboList.Rows.Add(new object[]
							{
								this.MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["City"].ToString() + (string.IsNullOrWhiteSpace(this.MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["City"].ToString()) ? "" : ", ") + this.MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["Address"].ToString(),
								this.MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["City"].ToString() + (string.IsNullOrWhiteSpace(this.MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["City"].ToString()) ? "" : ", ") + this.MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["Address"].ToString(),
								this.MyDebitorCreditor.DebitorCreditorAddressesView.Rows[i]["OA_DebitorCreditorAddressesID"]
							});
						}
					}
					return;
				}
			}
			else
			{
				if (e.ButtonClicked)
				{
					// Clicking with no receiver flags the receiver code field as required and
					// opens no editor.
					if (this.MyReturnFromCustomer.ReceiverID < 1)
					{
						this.oucComboButtonReceiverCode.AlarmIsReaqired(true);
						return;
					}
					// The IsPerson flag, read directly from OA_DebitorCreditor, decides whether
					// the organization or the person editor opens. Both editors receive the
					// current ReceiverAddressID.
					bool booleanValue = this.MyDORVOTRO_Tools.GetBooleanValue(this.MyDORVOTRO_Tools.GetValue("IsPerson", "OA_DebitorCreditor", "OA_DebitorCreditorID=" + this.MyReturnFromCustomer.ReceiverID.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null));
					if (!booleanValue)
					{
						FormOrganizationsUpdate formOrganizationsUpdate = new FormOrganizationsUpdate(1, this.MyReturnFromCustomer.ReceiverID, this.ActiveDatabase, this.MyDORVOTRO_Interface, 1, -1, this.MyReturnFromCustomer.ReceiverAddressID, -1, null);
						if (formOrganizationsUpdate.ShowDialog() == DialogResult.OK)
						{
							// On OK the address ID chosen in the dialog is stored first. The box
							// text is then built from the city name looked up by the dialog's
							// CityID plus ReceiverAddress, which is read after the ID is set.
							this.MyReturnFromCustomer.ReceiverAddressID = formOrganizationsUpdate.OA_DebitorCreditorAddressesID;
							string value = this.MyDORVOTRO_Tools.GetValue("Name", "OA_City", "OA_CityID=" + formOrganizationsUpdate.CityID.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
							this.oucComboButtonReceiverAddress.textBox1.Text = value + (string.IsNullOrWhiteSpace(value) ? "" : ", ") + this.MyReturnFromCustomer.ReceiverAddress;
							return;
						}
					}
					else
					{
						FormPersonUpdate formPersonUpdate = new FormPersonUpdate(1, this.MyReturnFromCustomer.ReceiverID, this.ActiveDatabase, this.MyDORVOTRO_Interface, 1, -1, -1, -1, this.MyReturnFromCustomer.ReceiverAddressID, null, -1);
						if (formPersonUpdate.ShowDialog() == DialogResult.OK)
						{
							this.MyReturnFromCustomer.ReceiverAddressID = formPersonUpdate.OA_DebitorCreditorAddressesID;
							string value = this.MyDORVOTRO_Tools.GetValue("Name", "OA_City", "OA_CityID=" + formPersonUpdate.CityID.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
							this.oucComboButtonReceiverAddress.textBox1.Text = value + (string.IsNullOrWhiteSpace(value) ? "" : ", ") + this.MyReturnFromCustomer.ReceiverAddress;
							return;
						}
					}
				}
				else
				{
					// Return or Tab commits the ID held in the control's Tag, converted with
					// GetIntValue.
					if (e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab)
					{
						this.MyReturnFromCustomer.ReceiverAddressID = this.MyDORVOTRO_Tools.GetIntValue(this.oucComboButtonReceiverAddress.Tag);
						return;
					}
					if (e.PressedKey == Keys.Escape)
					{
						// Escape writes the stored ID back into Tag, which discards a pick that
						// was never committed.
						this.oucComboButtonReceiverAddress.Tag = this.MyReturnFromCustomer.ReceiverAddressID.ToString();
					}
				}
			}
		}

		/// <summary>
		/// Does nothing until the form has been activated. The reflect text is set only when the
		/// caller asks for it, the transaction already has entries, and ReflectInformationInEntries
		/// is off. Nothing here clears it, so once set it stays in the label. The three parts are
		/// joined with single spaces.
		/// </summary>
		private void ShowReflectionWarning(bool SetReflectChangesInEntries = true)
		{
			if (!this.FormAlreadyActivated)
			{
				return;
			}
			if (SetReflectChangesInEntries && this.MyReturnFromCustomer.BOTransaction.EntriesListView.Rows.Count != 0 && !this.MyReturnFromCustomer.ReflectInformationInEntries)
			{
				this.WarningTextReflectChangesInEntries = this.MyVELVETRO_Tools.TranslateString("Reflect changes in entries or create a new.", this.MyDORVOTRO_Interface, "JaldaDor");
			}
			this.labelWarning.Text = this.WarningTextDocumentalConfirm + " " + this.WarningTextReflectChangesInEntries + " " + this.WarningTextGridSelectionChanged;
		}

		/// <summary>
		/// Skipped while initializing. The two number boxes are reloaded from the business object
		/// right after the date is written, so they show whatever values it now holds for the new
		/// date.
		/// </summary>
		private void dateTimePickerTransactionDate_ValueChanged(object sender, EventArgs e)
		{
			if (this.InitializingFlag)
			{
				return;
			}
			this.MyReturnFromCustomer.DocumentDate = this.dateTimePickerTransactionDate.Value;
			this.textBoxDocumentNumber.Value = this.MyReturnFromCustomer.DocumentNumber;
			// If this text actually changes, textBoxTransactionDocumentNumber_TextChanged fires,
			// writes it back and calls ShowReflectionWarning a second time.
			this.textBoxTransactionDocumentNumber.Text = this.MyReturnFromCustomer.TransactionDocumentNumber;
			this.ShowReflectionWarning(true);
		}

		private void textBoxDocumentNumber_ValueChanged(object sender, EventArgs e)
		{
			this.ShowReflectionWarning(true);
		}

		/// <summary>
		/// Replaces code values with display text and colours unit mismatches red. Any exception,
		/// such as a bad row index, a missing column or a failed parse, is swallowed and the cell
		/// shows its raw value.
		/// </summary>
		private void dataTreeGridViewItems_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			try
			{
				int num = 0;
				DataRow dataRow = this.dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex];
				string name = this.dataTreeGridViewItems.treeGridView1.Columns[e.ColumnIndex].Name;
				switch (name)
				{
					case "Item type":
						// int.Parse throws on empty or non-numeric text, and the catch below
						// absorbs it. Codes 0 to 2 index ItemTypes, so 1 shows ItemTypes[1] and 5
						// stays raw.
						int num2 = int.Parse(dataRow["Item type"].ToString());
						if (num2 >= 0 && num2 <= 2)
						{
							e.Value = this.ItemTypes[num2];
						}
						break;
					case "Unit":
						// The cell turns red only when RS item unit is filled and differs from
						// Unit. An empty RS unit is never flagged, which is the same rule
						// dataTreeGridViewItems_SelectionChanged uses for its warning.
						if (dataRow["RS item unit"].ToString() != "" && dataRow["Unit"].ToString() != dataRow["RS item unit"].ToString())
						{
							e.CellStyle.ForeColor = Color.Red;
							e.CellStyle.SelectionForeColor = Color.Red;
						}
						break;
					case "RS item VAT type":
						if (dataRow["RS item VAT type"].ToString() != "")
						{
							// GetIntValue is used instead of int.Parse here. Only codes 0 to 2 map
							// to VATTypesItem, which matches the three choices offered in
							// dataTreeGridViewItems_ComboBoxButtonClick.
							num = this.MyDORVOTRO_Tools.GetIntValue(dataRow["RS item VAT type"].ToString());
							if (num >= 0 && num <= 2)
							{
								e.Value = this.VATTypesItem[num];
							}
						}
						break;
					case "Item VAT type":
						// This is the same 0 to 2 mapping, applied to the item's own VAT type, but
						// without the empty check.
						num = this.MyDORVOTRO_Tools.GetIntValue(dataRow["Item VAT type"].ToString());
						if (num >= 0 && num <= 2)
						{
							e.Value = this.VATTypesItem[num];
						}
						break;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Fills the list with at most ComboButtonListItemsCount accounts that are tied to neither
		/// an item nor a debitor/creditor. It first matches by account number prefix, then tops up
		/// by name containing the typed text. Each row holds "Account - Name", the account number
		/// and OA_AccountsID.
		/// </summary>
		private void fillAccountCombo(DataTable ComboList, string TypedText)
		{
			ComboList.Clear();
			// The typed text is uppercased and passed through CorrectForTSQLLike before it goes
			// into LIKE, with the escape character named in the ESCAPE clause. On failure an error
			// is shown and the list stays empty.
			if (!this.MyAccount.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Account]) LIKE N'" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(TypedText.ToUpper()) + "%' ESCAPE '╚' ", "[Account]", 0))
			{
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
				return;
			}
			for (int i = 0; i < this.ListForBrows.Rows.Count; i++)
			{
				ComboList.Rows.Add(new object[]
				{
					this.ListForBrows.Rows[i]["Account"].ToString() + " - " + this.ListForBrows.Rows[i]["Name"].ToString(),
					this.ListForBrows.Rows[i]["Account"].ToString(),
					this.ListForBrows.Rows[i]["OA_AccountsID"].ToString()
				});
			}
			// The second query asks only for the remaining room. With a limit of 20 and 12 prefix
			// matches, it requests 8 more.
			if (this.ListForBrows.Rows.Count < this.ActiveDatabase.ComboButtonListItemsCount)
			{
				// The rows from the first query are already copied into ComboList before
				// ListForBrows is filled again.
				if (!this.MyAccount.ListFillData(this.ActiveDatabase, ref this.ListForBrows, this.ActiveDatabase.ComboButtonListItemsCount - this.ListForBrows.Rows.Count, " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND UPPER([Name]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(TypedText.ToUpper()) + "%' ESCAPE '╚'", "[Account]", 0))
				{
					this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, Assembly.GetExecutingAssembly().FullName, true);
					return;
				}
				for (int i = 0; i < this.ListForBrows.Rows.Count; i++)
				{
					ComboList.Rows.Add(new object[]
					{
						this.ListForBrows.Rows[i]["Account"].ToString() + " - " + this.ListForBrows.Rows[i]["Name"].ToString(),
						this.ListForBrows.Rows[i]["Account"].ToString(),
						this.ListForBrows.Rows[i]["OA_AccountsID"].ToString()
					});
				}
			}
		}

		/// <summary>
		/// Any key outside '0'..'9' is swallowed, except control characters such as Backspace
		/// ('\b'), so only digits can be typed here.
		/// </summary>
		private void textBoxDocumentNumber_KeyPress(object sender, KeyPressEventArgs e)
		{
			if ((e.KeyChar < '0' || e.KeyChar > '9') && !char.IsControl(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// The supplier address changes only when the cost centre has a non-empty address. The form
		/// then switches to tab index 1, focuses the cost centre field and shows a message, so the
		/// user sees the change.
		/// </summary>
		private void SetCostCentreAddress(int CostCentreID)
		{
			CostCentre costCentre = new CostCentre();
			costCentre.GetByID(CostCentreID, this.ActiveDatabase, true);
			if (costCentre.Address != "")
			{
				this.oucComboButtonSupplierAddress.textBox1.Text = (string.IsNullOrWhiteSpace(costCentre.CityName) ? "" : (costCentre.CityName + ", ")) + costCentre.Address;
				this.tabControl1.SelectedIndex = 1;
				this.oucComboButtonCostCentre.Focus();
				this.MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface, "Attention!", this.MyVELVETRO_Tools.TranslateString("<T>Supplier address</T> <T>was changed!</T>", this.LocRM, "", ""), "JaldaDor", base.Name + "-CostCentreAddress", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Shows balances, at the transaction date, for every account whose OA_DebitorCreditorID is
		/// the buyer. It does nothing with no buyer or no such accounts. The account numbers are
		/// joined with commas, for example "2110,2115". The window opens without blocking, with
		/// this form as owner, and the user's choice comes back through GetAccAccountFromBalances.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			if (this.MyReturnFromCustomer.BuyerID == 0)
			{
				return;
			}
			DataTable dataTable = new DataTable();
			this.MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT Account FROM OA_Accounts WHERE OA_DebitorCreditorID = " + this.MyReturnFromCustomer.BuyerID, dataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
			if (dataTable.Rows.Count == 0)
			{
				return;
			}
			string text = "";
			foreach (object obj in dataTable.Rows)
			{
				DataRow dataRow = (DataRow)obj;
				text = text + ((text == "") ? "" : ",") + dataRow[0].ToString();
			}
			GalmeBex.DPCCstruct managementDateIntervalCCLastUsedValues = default(GalmeBex.DPCCstruct);
			managementDateIntervalCCLastUsedValues.Date = this.dateTimePickerTransactionDate.Value;
			FormAccountBalances formAccountBalances = new FormAccountBalances(OAFormShowModeENUM.Show, this.ActiveDatabase, this.MyDORVOTRO_Interface, managementDateIntervalCCLastUsedValues, -1, text, this.MyReturnFromCustomer.ID, false, true, false, "");
			formAccountBalances.GetAccountBalancesID += this.GetAccAccountFromBalances;
			formAccountBalances.Owner = this;
			formAccountBalances.Show();
		}

		/// <summary>
		/// Only the first ID in the comma-separated selection is used. The parent of that account
		/// becomes the buyer's parent account, and only when it differs from the current one.
		/// </summary>
		private void GetAccAccountFromBalances(object sender, GetAccountBalancesIDEventArgs e)
		{
			if (!e.OKClicked)
			{
				return;
			}
			string[] array = e.IDValue.Split(new char[]
			{
				','
			});
			if (array.Length == 0)
			{
				return;
			}
			string value = this.MyDORVOTRO_Tools.GetValue("[ParentID]", "[OA_Accounts]", "[OA_AccountsID]=" + this.MyDORVOTRO_Tools.GetIntValue(array[0]).ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
			if (this.MyReturnFromCustomer.OA_ParentAccountForBuyerID != this.MyDORVOTRO_Tools.GetIntValue(value))
			{
				// Switching to tab 3 and repainting puts the parent account field in view before
				// it is updated and flagged.
				this.tabControl1.SelectedIndex = 3;
				this.tabControl1.Refresh();
				this.MyReturnFromCustomer.OA_ParentAccountForBuyerID = this.MyDORVOTRO_Tools.GetIntValue(value);
				this.oucComboButtonParentAccountForBuyer.textBox1.Text = this.MyReturnFromCustomer.ParentAccountForBuyer;
				// Flagging the field draws the user's attention to the changed parent account. The
				// name label is then reloaded for the new ID.
				this.oucComboButtonParentAccountForBuyer.AlarmIsReaqired(true);
				this.LabelParentAccountForBuyer.Text = this.MyDORVOTRO_Tools.GetStringValue(this.MyDORVOTRO_Tools.GetValue("[Name]", "[OA_Accounts]", "[OA_AccountsID]=" + this.MyReturnFromCustomer.OA_ParentAccountForBuyerID.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null));
				this.ShowReflectionWarning(true);
			}
		}

		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			this.ShowItemBalance_Form();
		}

		/// <summary>
		/// Calls CloseAllVELVETRO on the grid first, then works on the current row only. It finds
		/// every account linked to that row's OA_ItemsID and shows their balances with
		/// ShowStockValues on. If no account is linked, it shows the item's code and name in a
		/// message instead.
		/// </summary>
		private void ShowItemBalance_Form()
		{
			this.dataTreeGridViewItems.CloseAllVELVETRO();
			if (this.dataTreeGridViewItems.CurrentRowIndex == -1)
			{
				return;
			}
			DataTable dataTable = new DataTable();
			this.MyDORVOTRO_Tools.FillDataTableFromDatabase("SELECT [Account] FROM [OA_Accounts] WHERE [OA_ItemsID] = " + this.MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridViewItems.SourceDataTable.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["OA_ItemsID"].ToString()).ToString(), dataTable, this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
			if (dataTable.Rows.Count == 0)
			{
				this.MyVELVETRO_Tools.ShowMessageBox(this.MyDORVOTRO_Interface, "Attention!", string.Concat(new string[]
				{
					"<T>Item</T> [",
					this.dataTreeGridViewItems.SourceDataTable.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["Code"].ToString(),
					"] ",
					this.dataTreeGridViewItems.SourceDataTable.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["Item"].ToString(),
					"\n<T>No account could be found in the chart of accounts for selected item!</T>"
				}), "JaldaDor", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return;
			}
			string text = "";
			foreach (object obj in dataTable.Rows)
			{
				DataRow dataRow = (DataRow)obj;
				text = text + ((text == "") ? "" : ",") + dataRow[0].ToString();
			}
			GalmeBex.DPCCstruct managementDateIntervalCCLastUsedValues = default(GalmeBex.DPCCstruct);
			managementDateIntervalCCLastUsedValues.ShowStockValues = true;
			managementDateIntervalCCLastUsedValues.Date = this.dateTimePickerTransactionDate.Value;
			FormAccountBalances formAccountBalances = new FormAccountBalances(OAFormShowModeENUM.Show, this.ActiveDatabase, this.MyDORVOTRO_Interface, managementDateIntervalCCLastUsedValues, -1, text, this.MyReturnFromCustomer.ID, false, true, false, "");
			formAccountBalances.GetAccountBalancesID += this.GetItemAccountFromBalances;
			formAccountBalances.Owner = this;
			formAccountBalances.Show();
		}

		/// <summary>
		/// The row updated is the grid's current row when this event arrives, not when the window
		/// was opened, because the balances window does not block. The selected account's parent
		/// becomes that row's OA_AccountsID only when Get succeeds and the value differs. Dirty and
		/// warning are set only in that case.
		/// </summary>
		private void GetItemAccountFromBalances(object sender, GetAccountBalancesIDEventArgs e)
		{
			if (!e.OKClicked)
			{
				return;
			}
			string[] array = e.IDValue.Split(new char[]
			{
				','
			});
			if (array.Length == 0)
			{
				return;
			}
			if (this.MyAccount.Get(this.MyDORVOTRO_Tools.GetIntValue(array[0]), this.ActiveDatabase, true) && this.MyAccount.AccountParentID != this.MyDORVOTRO_Tools.GetIntValue(this.MyReturnFromCustomer.ItemsView.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["OA_AccountsID"].ToString()))
			{
				this.MyReturnFromCustomer.ItemsView.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["OA_AccountsID"] = this.MyAccount.AccountParentID;
				this.MyReturnFromCustomer.ItemsView.Rows[this.dataTreeGridViewItems.CurrentRowIndex]["Register parent account"] = this.MyAccount.ParentAccountNumber;
				this.dataTreeGridViewItems.Refresh();
				this._dirtyTracker.IsDirty = true;
				this.ShowReflectionWarning(true);
			}
		}

		/// <summary>
		/// Assigns one account to every selected item row. FormAccounts opens filtered to accounts
		/// tied to no item and no debitor/creditor, with the first selected row's account
		/// preselected.
		/// </summary>
		private void toolStripButtonSetAccount_Click(object sender, EventArgs e)
		{
			this.dataTreeGridViewItems.CloseAllVELVETRO();
			int intValue = 0;
			string text = "";
			int[] selectedRowIndexes = this.dataTreeGridViewItems.GetSelectedRowIndexes();
			if (selectedRowIndexes == null || selectedRowIndexes.Length == 0)
			{
				return;
			}
			FormAccounts formAccounts = new FormAccounts(OAFormShowModeENUM.ShowDialog, this.ActiveDatabase, this.MyDORVOTRO_Interface, this.MyReturnFromCustomer.ItemsView.Rows[selectedRowIndexes[0]]["OA_AccountsID"].ToString(), "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA; AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">  <Fields>    <Field FieldName=\"OA_ItemsID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>    <Field FieldName=\"OA_DebitorCreditorID\">      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />    </Field>  </Fields></MainInfo>", "", true, true);
			if (formAccounts.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			string[] array = formAccounts.SelectedIDs.Split(new char[]
			{
				','
			});
			if (array.Length < 0)
			{
				return;
			}
			// Only the first selected ID is used, and its account number is looked up once for all
			// rows.
			intValue = this.MyDORVOTRO_Tools.GetIntValue(array[0]);
			text = this.MyDORVOTRO_Tools.GetValue("Account", "OA_Accounts", "OA_AccountsID=" + intValue.ToString(), this.ActiveDatabase.DBCeConnection, this.ActiveDatabase.DBConnection, this.ActiveDatabase.CommandTimeout, null, null);
			for (int i = 0; i < selectedRowIndexes.Length; i++)
			{
				// Rows that already hold this account are left alone, so the dirty flag is set
				// only when at least one row really changes.
				if (this.MyDORVOTRO_Tools.GetIntValue(this.MyReturnFromCustomer.ItemsView.Rows[selectedRowIndexes[i]]["OA_AccountsID"].ToString()) != intValue)
				{
					this.MyReturnFromCustomer.ItemsView.Rows[selectedRowIndexes[i]]["OA_AccountsID"] = intValue;
					this.MyReturnFromCustomer.ItemsView.Rows[selectedRowIndexes[i]]["Register parent account"] = text;
					this._dirtyTracker.IsDirty = true;
				}
			}
			// The warning and the refresh run even when no row changed.
			this.ShowReflectionWarning(true);
			this.dataTreeGridViewItems.Refresh();
			// Puts the current cell in the Register parent account column, so the user sees the
			// new value.
			this.dataTreeGridViewItems.SetCurrentCell(this.dataTreeGridViewItems.treeGridView1.Columns["Register parent account"].Index, this.dataTreeGridViewItems.CurrentRowIndex);
		}

		private void dataTreeGridViewItems_AfterDelete(object sender, AfterDeleteArgs e)
		{
			this.ShowReflectionWarning(true);
		}

		/// <summary>
		/// Runs on every row change. It clears the grid warning and sets it again only when the
		/// current row's units differ, by the same rule as the red cells. It passes false so that
		/// moving between rows does not raise the reflect-in-entries warning.
		/// </summary>
		private void dataTreeGridViewItems_SelectionChanged(object sender, EventArgs e)
		{
			if (this.dataTreeGridViewItems.SourceDataTable == null || this.dataTreeGridViewItems.CurrentRowIndex == -1)
			{
				return;
			}
			this.WarningTextGridSelectionChanged = "";
			DataGridViewRow dataGridViewRow = this.dataTreeGridViewItems.treeGridView1.Rows[this.dataTreeGridViewItems.CurrentRowIndex];
			if (dataGridViewRow.Cells["RS item unit"].Value.ToString() != "" && dataGridViewRow.Cells["Unit"].Value.ToString() != dataGridViewRow.Cells["RS item unit"].Value.ToString())
			{
				this.WarningTextGridSelectionChanged = this.MyVELVETRO_Tools.TranslateString("<T>[Unit] is diffetent of [RS item unit]!</T> [" + dataGridViewRow.Cells["Unit"].Value.ToString() + "] <> [" + dataGridViewRow.Cells["RS item unit"].Value.ToString() + "]", this.MyDORVOTRO_Interface, "JaldaDor");
			}
			this.ShowReflectionWarning(false);
		}

		/// <summary>
		/// For RS item VAT type only, the in-cell list offers "0 - ", "1 - " and "2 - " with the
		/// matching VATTypesItem text.
		/// </summary>
		private void dataTreeGridViewItems_ComboBoxButtonClick(object sender, ComboBoxButtonEventArgs e)
		{
			string columnName;
			if ((columnName = e.ColumnName) != null && columnName == "RS item VAT type")
			{
				e.CellComboBox.Items.Clear();
				e.CellComboBox.Items.Add("0 - " + this.VATTypesItem[0]);
				e.CellComboBox.Items.Add("1 - " + this.VATTypesItem[1]);
				e.CellComboBox.Items.Add("2 - " + this.VATTypesItem[2]);
			}
		}

		/// <summary>
		/// The links form gets the number, date and comment as they stand in the controls right
		/// now. It opens without blocking and reports back through TransactionLinksEventHandler.
		/// </summary>
		private void buttonRelatedDependindTransactions_Click(object sender, EventArgs e)
		{
			this.MyReturnFromCustomer.BOTransaction.TransactionLinks.TransactionDocumentNumber = this.textBoxDocumentNumber.Value.ToString();
			this.MyReturnFromCustomer.BOTransaction.TransactionLinks.TransactionDate = this.dateTimePickerTransactionDate.Value;
			this.MyReturnFromCustomer.BOTransaction.TransactionLinks.TransactionComment = this.oucComboButtonComment.textBox1.Text;
			FormTransactionLinks formTransactionLinks = new FormTransactionLinks(this.MyReturnFromCustomer.BOTransaction.TransactionLinks, this.ActiveDatabase, this.MyDORVOTRO_Interface);
			formTransactionLinks.GetTransactionLinks += this.TransactionLinksEventHandler;
			formTransactionLinks.Show();
		}

		private void TransactionLinksEventHandler(object selder, GetTransactionLinksEventArgs e)
		{
			// This ORs the flag, so a false from the links form keeps edits made here earlier.
			this._dirtyTracker.IsDirty = this._dirtyTracker.IsDirty || e.IsDirty;
			// Brings this form to the front again after the links form reports.
			base.Activate();
		}

		/// <summary>
		/// Unlike the ValueChanged handler, this also reloads the rate into its box. The warning is
		/// raised before the date is written.
		/// </summary>
		private void dateTimePickerTransactionDate_Leave(object sender, EventArgs e)
		{
			if (!this.FormAlreadyActivated)
			{
				return;
			}
			this.ShowReflectionWarning(true);
			this.MyReturnFromCustomer.DocumentDate = this.dateTimePickerTransactionDate.Value;
			this.textBoxDocumentNumber.Value = this.MyReturnFromCustomer.DocumentNumber;
			this.oucNumericTextBoxRate.numericTextBox1.Text = this.MyReturnFromCustomer.Rate.ToString();
		}

		private void comboBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.FormAlreadyActivated)
			{
				return;
			}
			// The status is written only when the selected value differs from the stored one, so
			// selecting the same status again does nothing.
			if (this.MyReturnFromCustomer.OA_StatusID != this.MyDORVOTRO_Tools.GetIntValue(this.comboBoxStatus.SelectedValue.ToString()))
			{
				this.MyReturnFromCustomer.OA_StatusID = this.MyDORVOTRO_Tools.GetIntValue(this.comboBoxStatus.SelectedValue.ToString());
				this.MyVELVETRO_Tools.ShowErrorMessage(this.MyDORVOTRO_Interface, this.ActiveDatabase, "", true);
			}
		}

		/// <summary>
		/// Releases the business objects, helpers and grid. MyReturnFromCustomer is left alone when
		/// BOReturnFromCustomerIsExternal is true. GC.Collect runs only when EnableLaunchGCC is
		/// exactly "1".
		/// </summary>
		private void FormReturnFromCustomerOperationUpdate_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.ListForBrows = null;
			this.MyVELVETRO_Tools.Dispose();
			this.MyDORVOTRO_Tools.Dispose();
			if (!this.BOReturnFromCustomerIsExternal)
			{
				this.MyReturnFromCustomer.Dispose();
			}
			this.MyComments.Dispose();
			this.MyDebitorCreditor.Dispose();
			this.MyItem.Dispose();
			this.MyAccount.Dispose();
			this.MyCostCentre.Dispose();
			this.MyCostUnit.Dispose();
			this.MyAccountBalances.Dispose();
			this.MyTools.Dispose();
			this.MyCurrency.Dispose();
			this.MyStatus.Dispose();
			this.dataTreeGridViewItems.Dispose();
			if (this.ActiveDatabase.EnableLaunchGCC == "1")
			{
				GC.Collect();
			}
		}

		/// <summary>
		/// Fires on every text change, including the one the date handler makes in code, and writes
		/// the text straight into the business object.
		/// </summary>
		private void textBoxTransactionDocumentNumber_TextChanged(object sender, EventArgs e)
		{
			this.MyReturnFromCustomer.TransactionDocumentNumber = this.textBoxTransactionDocumentNumber.Text;
			this.ShowReflectionWarning(true);
		}

		/// <summary>
		/// components holds what the designer created. It is disposed only on an explicit dispose,
		/// before the base Form cleanup runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
