/*
 * Event handlers for the accept-operation form. Two account pickers write the chosen account ID
 * into MyAcceptOperation and then refresh their text box and a name label. Buttons create, open or
 * delete the operation's transaction entries and keep the form's dirty flag in step. The item grid
 * handlers check selected rows, create item, fixed asset or service records for rows with no
 * OA_ItemsID, format and fill grid cells, and set item type or parent account on many rows at
 * once. The same selected row indexes are used on both the grid's SourceDataTable and
 * MyAcceptOperation.ItemsView, so the code relies on those two tables having the same row order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

namespace JaldaDor
{
	/// <summary>
	/// Description of FormAcceptOperationUpdate.
	/// </summary>
	public partial class FormAcceptOperationUpdate : Form
	{
		#region events
		
		/// <summary>
		/// Combo field between Account Number and Account Name
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void oucComboButtonParentAccountForSupplier_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
		{
			
			// The event arguments carry one of three requests, checked in this order: the
			// drop-down list needs filling, the button was clicked, or a key was pressed in the
			// box.
			if( e.FillComboListValueNeeded ) {
				//Active transaction entries conform to the new parent account for supplier
				this.ShowReflectionWarning(true);
				
				this.oucComboButtonParentAccountForSeller.ForceToChooseFromComboList = true;
				//Fills values  for combo list items
				this.fillAccountCombo(e.ComboList, this.oucComboButtonParentAccountForSeller.textBox1.Text);
				
				#region Fill combo list rows - take Account decsription where Account Numbers Start With
				//Search and fill combo box list
				e.ComboList.Clear();
				// First search: up to ComboButtonListItemsCount accounts whose number starts with
				// the typed text. Only accounts with null OA_ItemsID and null OA_DebitorCreditorID
				// qualify, sorted by Account. The trailing % makes it a prefix match, and ╚ is
				// declared as the LIKE escape character for the text that CorrectForTSQLLike
				// prepares.
				if( !MyAccount.ListFillData( this.ActiveDatabase, ref ListForBrows, 
				                            this.ActiveDatabase.ComboButtonListItemsCount, 
				                            " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND " +
				                            " [Account] LIKE N'" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButtonParentAccountForSeller.textBox1.Text) + "%' ESCAPE '╚'",
				                            "[Account]", 0) 
				    //Some error
				   ) {
					// If the query fails, the error is shown and the handler returns at once, so
					// the list keeps only the rows added before the failure.
					this.MyVELVETRO_Tools.ShowErrorMessage( this.MyDORVOTRO_Interface, 
					                                      this.ActiveDatabase, 
					                                      Assembly.GetExecutingAssembly().FullName, 
					                                      true );
					return;
				}
				for( int i = 0; i<ListForBrows.Rows.Count; i++ ) {
					// Each list row has three columns: display text "Account - Name", the bare
					// account number, and the OA_AccountsID key.
					e.ComboList.Rows.Add( new string[]{ ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(),
					                     ListForBrows.Rows[i]["Account"].ToString(),
					                     ListForBrows.Rows[i]["OA_AccountsID"].ToString() } );
				}
				//Search account names
				if( ListForBrows.Rows.Count < this.ActiveDatabase.ComboButtonListItemsCount ) {
					// This runs only when the number search returned fewer rows than the limit,
					// and it asks only for the remaining count. For example, with a limit of 20
					// and 7 number matches, it requests 13 name matches. Both sides are
					// upper-cased and the pattern has % on each end, so this is a case-insensitive
					// match anywhere in the name. ListForBrows.Rows.Count in the argument is read
					// before the call refills ListForBrows through ref.
					if( !MyAccount.ListFillData( this.ActiveDatabase, ref ListForBrows, 
					                            this.ActiveDatabase.ComboButtonListItemsCount - ListForBrows.Rows.Count, 
					                            " [OA_ItemsID] Is null AND [OA_DebitorCreditorID] Is null AND " +
					                            " UPPER([Name]) LIKE N'%" + this.MyDORVOTRO_Tools.CorrectForTSQLLike(this.oucComboButtonParentAccountForSeller.textBox1.Text.ToUpper()) + "%' ESCAPE '╚'", 
					                            "[Account]", 0) 
					    //Some error
					   ) {
						// A failed name search returns here, but the number matches already added
						// stay in the list.
						this.MyVELVETRO_Tools.ShowErrorMessage( this.MyDORVOTRO_Interface, 
						                                      this.ActiveDatabase, 
						                                      Assembly.GetExecutingAssembly().FullName, 
						                                      true );
						return;
					}
					// ListForBrows now holds only the name-search result, because the ref call
					// replaced the first result.
					for( int i = 0; i<ListForBrows.Rows.Count; i++ ) {
						e.ComboList.Rows.Add( new string[]{ ListForBrows.Rows[i]["Account"].ToString() + " - " + ListForBrows.Rows[i]["Name"].ToString(),
						                     ListForBrows.Rows[i]["Account"].ToString(),
						                     ListForBrows.Rows[i]["OA_AccountsID"].ToString() } );							
					}
				}
				#endregion Fill combo list rows - take Account decsription where Account Numbers Start With
			}
			else if( e.ButtonClicked ) {
				
				// The trimmed text is used twice: as the SQL prefix filter and as the "Start with"
				// criterion in the XML, so the dialog opens already filtered to what was typed.
				string comboBoxCurrentValueTrimmed = e.ComboBoxValue.Trim();
				
				#region Show form for manual choosing an Account
				FormAccounts FormAccountsChoosenAccount;
				// The XML holds a ready WHERE string plus the same three conditions as field
				// criteria: account starts with the text, OA_ItemsID is null, OA_DebitorCreditorID
				// is null. The fourth argument passes MyAccount.ID as text.
				FormAccountsChoosenAccount = 
					new FormAccounts( OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
					                 this.ActiveDatabase,
					                 this.MyDORVOTRO_Interface,
					                 this.MyAccount.ID.ToString(),
					                 "<MainInfo SQL_WHERESring=\"" +
					                 "[ViewOA_Accounts].[Account] LIKE N'" + 
					                 this.MyDORVOTRO_Tools.CorrectForTSQLLike(comboBoxCurrentValueTrimmed) + "%' ESCAPE '╚' " +
					                 "AND [ViewOA_Accounts].[OA_ItemsID] Is null " +
					                 "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null " +
					                 "\" SQL_WHEREManual=\"False\">" +
					                 "  <Fields>" +
					                 "    <Field FieldName=\"Account\">" +
					                 "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + comboBoxCurrentValueTrimmed + "\" FieldTag=\"\" OrAnd=\"\" />" +
					                 "    </Field>" +
					                 "    <Field FieldName=\"OA_ItemsID\">" +
					                 "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
					                 "    </Field>" +
					                 "    <Field FieldName=\"OA_DebitorCreditorID\">" + 
					                 "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
					                 "    </Field>" + 
					                 "  </Fields>" + 
					                 "</MainInfo>",
					                 "", 
					                 true, true);
				// The new account is applied only when the dialog returns OK. Cancel leaves the
				// stored ID and the box text unchanged.
				if( FormAccountsChoosenAccount.ShowDialog() == DialogResult.OK ) {
					this.MyAcceptOperation.OA_ParentAccountForSellerID = FormAccountsChoosenAccount.SelectedID;
					// The box text is read back from the operation after the ID is set, so it
					// shows the value tied to the new ID rather than the typed text.
					this.oucComboButtonParentAccountForSeller.textBox1.Text = this.MyAcceptOperation.ParentAccountForSeller;
					// The label gets the account's Name, looked up in ViewOA_Accounts by the newly
					// stored ID.
					this.LabelParentAccountForSupplier.Text = 
						this.MyDORVOTRO_Tools.GetStringValue(
							this.MyDORVOTRO_Tools.GetValue("[Name]",
						                                "[ViewOA_Accounts]",
						                                "[OA_AccountsID]=" + this.MyAcceptOperation.OA_ParentAccountForSellerID.ToString(),
						                                this.ActiveDatabase.DBCeConnection,
						                                this.ActiveDatabase.DBConnection,
						                                this.ActiveDatabase.CommandTimeout, null, null));
				}
				#endregion Show form for manual choosing an Account
			}
			else {
				// Return or Tab commits the choice: the ID is read from the control's Tag with
				// GetIntValue, and then the text and label are refreshed from that ID.
				if( e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab) {
					this.MyAcceptOperation.OA_ParentAccountForSellerID = this.MyDORVOTRO_Tools.GetIntValue(this.oucComboButtonParentAccountForSeller.Tag);
					this.oucComboButtonParentAccountForSeller.textBox1.Text = this.MyAcceptOperation.ParentAccountForSeller;
					this.LabelParentAccountForSupplier.Text = 
						this.MyDORVOTRO_Tools.GetStringValue(
							this.MyDORVOTRO_Tools.GetValue("[Name]",
						                                "[ViewOA_Accounts]",
						                                "[OA_AccountsID]=" + this.MyAcceptOperation.OA_ParentAccountForSellerID.ToString(),
						                                this.ActiveDatabase.DBCeConnection,
						                                this.ActiveDatabase.DBConnection,
						                                this.ActiveDatabase.CommandTimeout, null, null));
				}
				else if( e.PressedKey == Keys.Escape) {
					// Escape puts back the text for the stored account and discards what was
					// typed. The stored ID is not touched.
					this.oucComboButtonParentAccountForSeller.textBox1.Text = 
						this.MyAcceptOperation.ParentAccountForSeller;
				}
			}
		}

		/// <summary>
		/// Combo field between Account Number and Account Name
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void oucComboButtonPayedVATAccount_OUCComboButtonChanged(object sender, VELVETRO.OUCComboButtonEventArgs e)
		{
			// Same three-way handling as the parent account picker, but the list is filled only by
			// fillAccountCombo, and the results go to OA_PayedVATAccountID.
			if( e.FillComboListValueNeeded ) {
				//Active transaction entries conform to the new parent account for supplier
				this.ShowReflectionWarning(true);

				this.oucComboButtonPayedVATAccount.ForceToChooseFromComboList = true;
				//Fills values  for combo list items
				this.fillAccountCombo(e.ComboList, this.oucComboButtonPayedVATAccount.textBox1.Text);
			}
			else if( e.ButtonClicked ) {
				
				// The trimmed text drives both the SQL prefix filter and the "Start with"
				// criterion of the dialog below.
				string comboBoxCurrentValueTrimmed = e.ComboBoxValue.Trim();
				
				#region Show form for manual choosing an Account
				FormAccounts FormAccountsChoosenAccount;
				// Same account dialog and filter as the parent account picker: account number
				// prefix, no item link and no debtor/creditor link.
				FormAccountsChoosenAccount = 
					new FormAccounts( OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
					                 this.ActiveDatabase,
					                 this.MyDORVOTRO_Interface,
					                 this.MyAccount.ID.ToString(), 
					                 "<MainInfo SQL_WHERESring=\"" +
					                 "[ViewOA_Accounts].[Account] LIKE N'" + 
					                 this.MyDORVOTRO_Tools.CorrectForTSQLLike(comboBoxCurrentValueTrimmed) + "%' ESCAPE '╚' " +
					                 "AND [ViewOA_Accounts].[OA_ItemsID] Is null " +
					                 "AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null " +
					                 "\" SQL_WHEREManual=\"False\">" +
					                 "  <Fields>" +
					                 "    <Field FieldName=\"Account\">" +
					                 "      <CriteriaPart Criteria=\"Start with\" FieldValue=\"" + comboBoxCurrentValueTrimmed + "\" FieldTag=\"\" OrAnd=\"\" />" +
					                 "    </Field>" +
					                 "    <Field FieldName=\"OA_ItemsID\">" +
					                 "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
					                 "    </Field>" +
					                 "    <Field FieldName=\"OA_DebitorCreditorID\">" + 
					                 "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" +
					                 "    </Field>" + 
					                 "  </Fields>" + 
					                 "</MainInfo>",
					                 "", 
					                 true, true);
				// Only OK stores the selected ID. The text box and label are then rebuilt from the
				// stored value.
				if( FormAccountsChoosenAccount.ShowDialog() == DialogResult.OK ) {
					this.MyAcceptOperation.OA_PayedVATAccountID = FormAccountsChoosenAccount.SelectedID;
					this.oucComboButtonPayedVATAccount.textBox1.Text = this.MyAcceptOperation.PayedVATAccount;
					this.LabelPayedVATAccount.Text = 
						this.MyDORVOTRO_Tools.GetStringValue(
							this.MyDORVOTRO_Tools.GetValue("[Name]",
						                                "[ViewOA_Accounts]",
						                                "[OA_AccountsID]=" + this.MyAcceptOperation.OA_PayedVATAccountID.ToString(),
						                                this.ActiveDatabase.DBCeConnection,
						                                this.ActiveDatabase.DBConnection,
						                                this.ActiveDatabase.CommandTimeout, null, null));
				}
				#endregion Show form for manual choosing an Account
			}
			else {
				if( e.PressedKey == Keys.Return || e.PressedKey == Keys.Tab) {
					// Return or Tab takes the account ID from the control's Tag and refreshes the
					// text and name label from it.
					this.MyAcceptOperation.OA_PayedVATAccountID = this.MyDORVOTRO_Tools.GetIntValue(this.oucComboButtonPayedVATAccount.Tag);
					this.oucComboButtonPayedVATAccount.textBox1.Text = this.MyAcceptOperation.PayedVATAccount;
					this.LabelPayedVATAccount.Text = 
						this.MyDORVOTRO_Tools.GetStringValue(
							this.MyDORVOTRO_Tools.GetValue("[Name]",
						                                "[ViewOA_Accounts]",
						                                "[OA_AccountsID]=" + this.MyAcceptOperation.OA_PayedVATAccountID.ToString(),
						                                this.ActiveDatabase.DBCeConnection,
						                                this.ActiveDatabase.DBConnection,
						                                this.ActiveDatabase.CommandTimeout, null, null));
				}
				else if( e.PressedKey == Keys.Escape) {
					// Escape restores the text for the stored VAT account without changing the ID.
					this.oucComboButtonPayedVATAccount.textBox1.Text = 
						this.MyAcceptOperation.PayedVATAccount;
				}
			}
		}

		/// <summary>
		/// Creates the entries and asks for them to be shown in a separate window afterwards.
		/// </summary>
		private void buttonCreateTransaction_Click(object sender, EventArgs e)
		{
			this.createEntries(true);
			
		}

		/// <summary>
				/// Creataes entries for operation
				/// </summary>
				/// <param name="ShowCreatedEntries"></param>
				private bool createEntries( bool ShowCreatedEntries )
				{
					//Check inputs
					if( !this.CheckInputsForTransaction()) return false;
					
					// This runs only after CheckInputsForTransaction passes, so a failed input
					// check leaves the reflection warning as it was and returns false.
					this.WarningTextReflectChangesInEntries = "";
					this.ShowReflectionWarning(false);
					
					//Create new transaction
					if( this.CreateTransaction() ) {
						// The entries window is opened modelessly with this form as its Owner, so
						// this form stays usable while it is open.
						if( ShowCreatedEntries ) {
							FormTransactionsUpdate TransactionUpdateForm;
							TransactionUpdateForm = new FormTransactionsUpdate( this.MyAcceptOperation.BOTransaction,
							                                                   this.ActiveDatabase, 
							                                                   this.MyDORVOTRO_Interface, 0, "");
							TransactionUpdateForm.Owner = this;
							TransactionUpdateForm.Show();
						}
						//Form changed
						this._dirtyTracker.IsDirty = true;
					}
					else {
						// When CreateTransaction fails, the method returns before
						// HideEntryObjects, and the dirty flag is not set.
						return false;
					}
					// Reached only after a successful creation. The dirty flag has already been
					// set above.
					this.HideEntryObjects();
					return true;
				}

		/// <summary>
		/// Copies the typed document number into BOTransaction before the editor opens, so the
		/// editor works on the current number.
		/// </summary>
		private void buttonUpdateTransaction_Click(object sender, EventArgs e)
		{
			//Transaction document number
			this.MyAcceptOperation.BOTransaction.TransactionDocumentNumber = 
				this.textBoxTransactionDocumentNumber.Text;
			
			//Shows all transaction entries, using loaded transaction
			FormTransactionsUpdate TransactionUpdateForm;
			TransactionUpdateForm = new FormTransactionsUpdate( this.MyAcceptOperation.BOTransaction,
			                                                   this.ActiveDatabase, 
			                                                   this.MyDORVOTRO_Interface, 0, "");
			// ShowDialog blocks, so everything below runs only after the entries editor has
			// closed.
			TransactionUpdateForm.ShowDialog();

			//hide objects
			this.HideEntryObjects();
			
			// The warning is cleared after the editor closes, whether or not anything was changed
			// there.
			this.WarningTextReflectChangesInEntries = "";
			this.ShowReflectionWarning(false);
			
			// The dirty flag is only raised here, never lowered, so an earlier unsaved change
			// survives an edit session that changed nothing.
			if( TransactionUpdateForm.DirtyTracker.IsDirty ) {
				this._dirtyTracker.IsDirty = true;
			}
		}

		/// <summary>
		/// The confirmation text is translated from the VELVETRO assembly resources. The &lt;T&gt;
		/// tags mark the parts that TranslateString handles.
		/// </summary>
		private void buttonDeleteTransaction_Click(object sender, EventArgs e)
		{
			//Attention!
			if( MessageBox.Show( this.MyVELVETRO_Tools.TranslateString("<T>Transaction Entries will be erased!</T>\n\n<T>Are you sure?</T>", typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", this.MyDORVOTRO_Interface),
			                    this.MyVELVETRO_Tools.TranslateString("Attention!", typeof(VELVETRO.DataTreeGridView).Assembly, "VELVETRO", this.MyDORVOTRO_Interface),
			                    MessageBoxButtons.YesNo,
			                    MessageBoxIcon.Exclamation) == DialogResult.Yes ) {
				// If clearing the entries fails, the method stops: entry controls, warning and
				// dirty flag keep their state.
				if( !this.ClearTransactionEntries() ) return;
				this.HideEntryObjects();

				this.WarningTextReflectChangesInEntries = "";
				this.ShowReflectionWarning(false);
				// Marked dirty only after the entries were cleared successfully.
				this._dirtyTracker.IsDirty = true;
			}
		}

		/// <summary>
		/// Creates master records for selected grid rows that have no linked item yet, then writes
		/// each new record's ID back into the row's OA_ItemsID.
		/// </summary>
		private void buttonAddNewSupplierItems_Click(object sender, EventArgs e)
		{
			//Close all opened cell editors
			this.dataTreeGridViewItems.CloseAllVELVETRO();
			
			// CheckSelectedRows reads the selection again on its own, and it must pass before any
			// record is created.
			int[] RowIDs = this.dataTreeGridViewItems.GetSelectedRowIndexes();
			
			//Check selected rows for empty cells
			if( !this.CheckSelectedRows() ) return;
			
			// With no selection, the loop and progress bar are skipped, but the grid refresh and
			// error display at the end still run.
			if( RowIDs != null && RowIDs.Length > 0 ) {
				this.MyDORVOTRO_Interface.ProgressStart( RowIDs.Length, "");
				
				for( int i = 0; i < RowIDs.Length; i++ ) {
					
					// Progress is reported with the zero-based loop index, against the total
					// passed to ProgressStart.
					this.MyDORVOTRO_Interface.Progress(i);
					
					//If Item exists - skip
					int Item_ID = this.MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridViewItems.SourceDataTable.Rows[RowIDs[i]]["OA_ItemsID"].ToString());
					// Rows that already have a non-zero OA_ItemsID are left alone, so running this
					// twice does not create duplicates for linked rows.
					if( Item_ID == 0 ) {
						//Get values for new object from the source SQL table row
						string Supplier_item_code = this.dataTreeGridViewItems.SourceDataTable.Rows[RowIDs[i]]["Supplier item code"].ToString().Trim();
						// Rows with an empty code, name or unit are skipped without a message.
						if( Supplier_item_code == "" ) continue;
						
						string Supplier_item_name = this.dataTreeGridViewItems.SourceDataTable.Rows[RowIDs[i]]["Supplier item name"].ToString().Trim();
						if( Supplier_item_name == "" ) continue;
						
						string Supplier_item_unit = this.dataTreeGridViewItems.SourceDataTable.Rows[RowIDs[i]]["Supplier item unit"].ToString().Trim();
						if( Supplier_item_unit == "" ) continue;
						
						//Clear previous errors
						this.ActiveDatabase.ErrorClear();
						
						// The VAT type is read as an integer and later cast to VATTypeItemENUM for
						// whichever record is created.
						int Supplier_item_VAT_type = this.MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridViewItems.SourceDataTable.Rows[RowIDs[i]]["Supplier item VAT type"].ToString());
						
						//Check operation type
						int ItemType = this.MyDORVOTRO_Tools.GetIntValue(this.MyAcceptOperation.ItemsView.Rows[RowIDs[i]]["Item type"].ToString());
						// The Item type number picks the record kind: 0 item, 1 fixed asset, 2
						// service. Any other value creates nothing for that row.
						switch(ItemType) {
								//Item
							case 0:
								// If AddNew fails, the row stays unlinked and the loop moves on.
								if( this.MyItem.AddNew( this.ActiveDatabase) ) {
									this.MyItem.Code = Supplier_item_code;
									this.MyItem.Name = Supplier_item_name;
									this.MyItem.VATType = (OA_BusinessObject.VATTypeItemENUM)Supplier_item_VAT_type;
									//Check for stock unit
									if( !this.MyStockUnit.Get( Supplier_item_unit, this.ActiveDatabase, true ) ) {
										this.ActiveDatabase.ErrorClear();
										
										this.MyStockUnit.AddNew(this.ActiveDatabase);
										this.MyStockUnit.Unit = Supplier_item_unit;
										this.MyStockUnit.Comment = "";
										this.MyStockUnit.Update();
									}
									// Uses MyStockUnit.ID from either the found unit or the newly
									// added one.
									this.MyItem.OA_StockUnitsID = this.MyStockUnit.ID;
									// The row's parent account becomes the item's OA_AccountsID.
									this.MyItem.OA_AccountsID = 
										this.MyDORVOTRO_Tools.GetIntValue(
											this.MyAcceptOperation.ItemsView.Rows[RowIDs[i]]["OA_AccountsID"].ToString());
									
									// OA_ItemsID is written back only when Update succeeds. A
									// failed save leaves it 0, so the row is tried again on the
									// next click.
									if( this.MyItem.Update() ) {
										//Update operation item
										this.MyAcceptOperation.ItemsView.Rows[RowIDs[i]]["OA_ItemsID"] = this.MyItem.ID;
									}
								}
								break;
								//Fixed asset
							case 1:
								// The fixed asset branch follows the same pattern as the item
								// branch, with asset-specific fields.
								if( this.MyFixedAsset.AddNew( this.ActiveDatabase) ) {
									this.MyFixedAsset.Code = Supplier_item_code;
									this.MyFixedAsset.Name = Supplier_item_name;
									this.MyFixedAsset.VATType = (OA_BusinessObject.VATTypeItemENUM)Supplier_item_VAT_type;
									//Check for stock unit
									if( !this.MyStockUnit.Get( Supplier_item_unit, this.ActiveDatabase, true ) ) {
										// A missing unit is created on the fly, as in the item
										// branch.
										this.ActiveDatabase.ErrorClear();
										
										this.MyStockUnit.AddNew(this.ActiveDatabase);
										this.MyStockUnit.Unit = Supplier_item_unit;
										this.MyStockUnit.Comment = "";
										this.MyStockUnit.Update();
									}
									this.MyFixedAsset.OA_StockUnitsID = this.MyStockUnit.ID;

									// For fixed assets, the row's account goes into
									// BalanceCostParentAccountOA_AccountsID instead of
									// OA_AccountsID.
									this.MyFixedAsset.BalanceCostParentAccountOA_AccountsID = 
										this.MyDORVOTRO_Tools.GetIntValue(
											this.MyAcceptOperation.ItemsView.Rows[RowIDs[i]]["OA_AccountsID"].ToString());
									
									// Every fixed asset created in this run gets the cost centre
									// text currently shown on the form, not a value from its own
									// row.
									this.MyFixedAsset.CostCentre = this.oucComboButtonCostCentre.textBox1.Text;
									
									// Only a saved asset's ID is linked back to the row.
									if( this.MyFixedAsset.Update() ) {
										//Update operation item
										this.MyAcceptOperation.ItemsView.Rows[RowIDs[i]]["OA_ItemsID"] = this.MyFixedAsset.ID;
									}
								}
								break;
								//Services
							case 2:
								// The service branch mirrors the item branch: code, name, VAT
								// type, unit and account come from the row.
								if( this.MyService.AddNew( this.ActiveDatabase) ) {
									this.MyService.Code = Supplier_item_code;
									this.MyService.Name = Supplier_item_name;
									this.MyService.VATType = (OA_BusinessObject.VATTypeItemENUM)Supplier_item_VAT_type;
									//Check for stock unit
									if( !this.MyStockUnit.Get( Supplier_item_unit, this.ActiveDatabase, true ) ) {
										// A missing unit is created here as well before its ID is
										// assigned.
										this.ActiveDatabase.ErrorClear();
										
										this.MyStockUnit.AddNew(this.ActiveDatabase);
										this.MyStockUnit.Unit = Supplier_item_unit;
										this.MyStockUnit.Comment = "";
										this.MyStockUnit.Update();
									}
									this.MyService.OA_StockUnitsID = this.MyStockUnit.ID;
									
									//Product balance account
									this.MyService.OA_AccountsID = 
										this.MyDORVOTRO_Tools.GetIntValue(
											this.MyAcceptOperation.ItemsView.Rows[RowIDs[i]]["OA_AccountsID"].ToString());
									
									// As in the other branches, the row is linked only after a
									// successful save.
									if( this.MyService.Update() ) {
										//Update operation item
										this.MyAcceptOperation.ItemsView.Rows[RowIDs[i]]["OA_ItemsID"] = this.MyService.ID;
									}
								}
								break;
						}
					}
				}
				// The progress bar is closed after all selected rows are processed.
				this.MyDORVOTRO_Interface.ProgressFinish();
			}
			// Refreshes the grid so the new OA_ItemsID values are displayed.
			this.dataTreeGridViewItems.Refresh();
			// Shows any errors still recorded on ActiveDatabase after the run.
			this.MyVELVETRO_Tools.ShowErrorMessage( this.MyDORVOTRO_Interface, this.ActiveDatabase, "", true );
		}

		/// <summary>
		/// Walks the selected rows that have no linked item and stops at the first missing value.
		/// It checks code, name, unit, item type, then parent account, in that order. For the first
		/// gap it focuses the cell, shows a translated message, starts editing and returns false.
		/// For example, a row missing both name and unit reports only the name.
		/// </summary>
		private bool CheckSelectedRows()
		{
			// Reads the selection itself, so it can be called on its own before any action that
			// needs complete rows.
			int[] RowIDs = this.dataTreeGridViewItems.GetSelectedRowIndexes();
			if( RowIDs != null && RowIDs.Length > 0 ) {
				for( int i = 0; i < RowIDs.Length; i++ ) {
					
					//If Item exists - skip
					int Item_ID = this.MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridViewItems.SourceDataTable.Rows[RowIDs[i]]["OA_ItemsID"].ToString());
					// Rows already linked to an item are not checked.
					if( Item_ID == 0 ) {
						//Get values for new object from the source SQL table row
						string Supplier_item_code = this.dataTreeGridViewItems.SourceDataTable.Rows[RowIDs[i]]["Supplier item code"].ToString().Trim();
						if( Supplier_item_code == "" ) {
							this.dataTreeGridViewItems.CurrentRowIndex = RowIDs[i];
							this.dataTreeGridViewItems.CurrentColumnIndex = this.dataTreeGridViewItems.treeGridView1.Columns["Supplier item code"].Index;
							this.MyVELVETRO_Tools.ShowMessageBox( this.MyDORVOTRO_Interface, "Attention!",
							                                    this.MyVELVETRO_Tools.TranslateString("Supplier item code should be specified !", this.LocRM, "", "" ), "JaldaDor", "", 
							                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1 );
							// Editing starts on the cell just selected, so the user can type the
							// missing value at once.
							this.dataTreeGridViewItems.StartEditing();
							return false;
						}
						
						string Supplier_item_name = 
							this.dataTreeGridViewItems.SourceDataTable.Rows[RowIDs[i]]["Supplier item name"].ToString().Trim();
						if( Supplier_item_name == "" ) {
							this.dataTreeGridViewItems.CurrentRowIndex = RowIDs[i];
							this.dataTreeGridViewItems.CurrentColumnIndex = this.dataTreeGridViewItems.treeGridView1.Columns["Supplier item name"].Index;
							this.MyVELVETRO_Tools.ShowMessageBox( this.MyDORVOTRO_Interface, "Attention!",
							                                    this.MyVELVETRO_Tools.TranslateString("Supplier item name should be specified !", this.LocRM, "", "" ), "JaldaDor", "", 
							                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1 );
							this.dataTreeGridViewItems.StartEditing();
							return false;
						}
						
						string Supplier_item_unit = 
							this.dataTreeGridViewItems.SourceDataTable.Rows[RowIDs[i]]["Supplier item unit"].ToString().Trim();
						if( Supplier_item_unit == "" ) {
							this.dataTreeGridViewItems.CurrentRowIndex = RowIDs[i];
							this.dataTreeGridViewItems.CurrentColumnIndex = this.dataTreeGridViewItems.treeGridView1.Columns["Supplier item unit"].Index;
							this.MyVELVETRO_Tools.ShowMessageBox( this.MyDORVOTRO_Interface, "Attention!",
							                                    this.MyVELVETRO_Tools.TranslateString("Supplier item unit should be specified !", this.LocRM, "", "" ), "JaldaDor", "", 
							                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1 );
							this.dataTreeGridViewItems.StartEditing();
							return false;
						}

						// Item type is tested only for empty text, so a stored 0 counts as given.
						if( this.MyAcceptOperation.ItemsView.Rows[RowIDs[i]]["Item type"].ToString().Trim() == "" ) {
							this.dataTreeGridViewItems.CurrentRowIndex = RowIDs[i];
							this.dataTreeGridViewItems.CurrentColumnIndex = this.dataTreeGridViewItems.treeGridView1.Columns["Item type"].Index;
							this.MyVELVETRO_Tools.ShowMessageBox( this.MyDORVOTRO_Interface, "Attention!",
							                                    this.MyVELVETRO_Tools.TranslateString("Item type should be specified !", this.LocRM, "", "" ), "JaldaDor", "", 
							                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1 );
							this.dataTreeGridViewItems.StartEditing();
							return false;
						}

						// An OA_AccountsID of 0 means no account. The cursor goes to the "Register
						// parent account" column, which is the visible side of that ID.
						if( this.MyDORVOTRO_Tools.GetIntValue(this.MyAcceptOperation.ItemsView.Rows[RowIDs[i]]["OA_AccountsID"].ToString()) == 0 ) {
							this.dataTreeGridViewItems.CurrentRowIndex = RowIDs[i];
							this.dataTreeGridViewItems.CurrentColumnIndex = this.dataTreeGridViewItems.treeGridView1.Columns["Register parent account"].Index;
							this.MyVELVETRO_Tools.ShowMessageBox( this.MyDORVOTRO_Interface, "Attention!",
							                                    this.MyVELVETRO_Tools.TranslateString("Register parent account should be specified !", this.LocRM, "", "" ), "JaldaDor", "", 
							                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1 );
							this.dataTreeGridViewItems.StartEditing();
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Swaps stored numeric codes for display text and colours mismatched units red. An empty
		/// or non-numeric Item type makes Int32.Parse throw, and the empty catch then leaves the
		/// cell as it is.
		/// </summary>
		private void dataTreeGridViewItems_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			//Formateo kādu no kolonu šūnām, kā nepieciešams
			try {
				int iRet = 0;
				DataRow Row = this.dataTreeGridViewItems.SourceDataTable.Rows[e.RowIndex];
				switch( this.dataTreeGridViewItems.treeGridView1.Columns[e.ColumnIndex].Name ) {
					case "Item type":
						iRet = Int32.Parse(Row["Item type"].ToString());
						// Only codes 0 to 2 are mapped, matching the three entries the combo
						// handler reads from ItemTypes.
						if( iRet >= 0 && iRet < 3) {
							e.Value = this.ItemTypes[iRet];
						}
						break;
					case "Unit":
						// The Unit cell turns red when a supplier unit is given and its text
						// differs from Unit. The comparison is an exact string match, so a
						// difference in letter case alone also turns it red.
						if( Row["Supplier item unit"].ToString() != "" &&
						   Row["Unit"].ToString() != Row["Supplier item unit"].ToString()
						  ) {
							e.CellStyle.ForeColor = Color.Red;
							e.CellStyle.SelectionForeColor = Color.Red;
						}
						break;
					case "Supplier item VAT type":
						// An empty supplier VAT type is left blank rather than being converted.
						if( Row["Supplier item VAT type"].ToString() != "" ) {
							iRet = this.MyDORVOTRO_Tools.GetIntValue(Row["Supplier item VAT type"].ToString());
							if( iRet >= 0 && iRet < 3) {
								e.Value = this.VATTypesItem[iRet];
							}
						}
						break;
					case "Item VAT type":
						// Item VAT type is converted directly through GetIntValue, without the
						// empty-text check used for the supplier column.
						iRet = this.MyDORVOTRO_Tools.GetIntValue(Row["Item VAT type"].ToString());
						if( iRet >= 0 && iRet < 3) {
							e.Value = this.VATTypesItem[iRet];
						}
						break;
				}
			}
			catch {
			}
		}

		/// <summary>
		/// Fills the cell's drop-down with "code - text" entries for the two coded columns, so the
		/// chosen text starts with its numeric code. Other columns keep their drop-down as it is.
		/// </summary>
		private void dataTreeGridViewItems_ComboBoxButtonClick(object sender, VELVETRO.ComboBoxButtonEventArgs e)
		{
			switch( e.ColumnName ) {
				case "Item type":
					e.CellComboBox.Items.Clear();
					e.CellComboBox.Items.Add("0 - " + this.ItemTypes[0]);
					e.CellComboBox.Items.Add("1 - " + this.ItemTypes[1]);
					e.CellComboBox.Items.Add("2 - " + this.ItemTypes[2]);
					break;
				case "Supplier item VAT type":
					e.CellComboBox.Items.Clear();
					e.CellComboBox.Items.Add("0 - " + this.VATTypesItem[0]);
					e.CellComboBox.Items.Add("1 - " + this.VATTypesItem[1]);
					e.CellComboBox.Items.Add("2 - " + this.VATTypesItem[2]);
					break;
			}
		}

		/// <summary>
		/// Records the row count and a copy of the row about to change, before the grid updates it.
		/// </summary>
		private void dataTreeGridViewItems_BeforeUpdate(object sender, VELVETRO.BeforeUpdateArgs e)
		{
			//Stores items actual rows count
			this.RowsCountBeforeUpdate = this.MyAcceptOperation.ItemsView.Rows.Count;
			
			//Store previous row position for possible undo function call
			if( this.RowBeforeUpdate == null ) {
				// Clone copies only the table's columns, not its rows. The two holder tables are
				// created once with ItemsView's schema and then just emptied on later calls.
				this.RowBeforeUpdate = this.MyAcceptOperation.ItemsView.Clone();
				this.RowAfterUpdate = this.MyAcceptOperation.ItemsView.Clone();
			}
			else {
				this.RowBeforeUpdate.Clear();
				this.RowAfterUpdate.Clear();
			}
			// ImportRow copies the row's values, so later edits to ItemsView do not change this
			// saved copy.
			this.RowBeforeUpdate.ImportRow(this.MyAcceptOperation.ItemsView.Rows[e.RowIndex]);
		}

		/// <summary>
		/// Sets one item type on all selected rows that have no linked item. Rows already linked
		/// keep their type.
		/// </summary>
		private void buttonSetItemTypes_Click(object sender, EventArgs e)
		{
			this.dataTreeGridViewItems.CloseAllVELVETRO();
			
			int[] RowIDs = this.dataTreeGridViewItems.GetSelectedRowIndexes();
			
			// With nothing selected, no dialog is shown.
			if( RowIDs == null || RowIDs.Length == 0 ) return;
			
			FormChooseItemsOrFixedAssets FormChooseItem;
			FormChooseItem = new FormChooseItemsOrFixedAssets(this.MyDORVOTRO_Interface);
			int NewType;
			// Cancel leaves every row unchanged and shows no warning.
			if( FormChooseItem.ShowDialog() == DialogResult.OK) {
				NewType = FormChooseItem.ItemType;
			}
			else {
				return;
			}
			for( int i = 0 ; i < RowIDs.Length; i++ ) {
				// Only unlinked rows get the new type, because a linked row's record already
				// exists with its own kind.
				int Item_ID = this.MyDORVOTRO_Tools.GetIntValue(this.dataTreeGridViewItems.SourceDataTable.Rows[RowIDs[i]]["OA_ItemsID"].ToString());
				if( Item_ID == 0 ) {
					this.dataTreeGridViewItems.SourceDataTable.Rows[RowIDs[i]]["Item type"] = NewType;
				}
			}
			this.dataTreeGridViewItems.Refresh();
			//Tiek darīts kāds darījums, kas ietekmē kontus
			this.ShowReflectionWarning(true);
		}

		/// <summary>
		/// Sets one parent account on all selected rows. Unlike the item type action, rows already
		/// linked to an item are changed too.
		/// </summary>
		private void buttonSetItemAccounts_Click(object sender, EventArgs e)
		{
			this.dataTreeGridViewItems.CloseAllVELVETRO();
			
			int[] RowIDs = this.dataTreeGridViewItems.GetSelectedRowIndexes();
			
			if( RowIDs == null || RowIDs.Length == 0 ) return;

			int AssignAccountID = 0;

			//Show form to choose items
			FormAccounts FormChooseAccount;
			// The dialog opens with the first selected row's current account as its starting ID,
			// filtered to accounts with no item and no debtor/creditor link.
			FormChooseAccount = new FormAccounts(OA_InterfaceOptions.OAFormShowModeENUM.ShowDialog,
			                                     this.ActiveDatabase,
			                                     this.MyDORVOTRO_Interface,
			                                     this.MyAcceptOperation.ItemsView.Rows[RowIDs[0]]["OA_AccountsID"].ToString(),
			                                     "<MainInfo SQL_WHERESring=\"[ViewOA_Accounts].[OA_ItemsID] Is null  &#xA;" +
			                                     " AND [ViewOA_Accounts].[OA_DebitorCreditorID] Is null \" SQL_WHEREManual=\"False\">" + 
			                                     "  <Fields>" + 
			                                     "    <Field FieldName=\"OA_ItemsID\">" + 
			                                     "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" + 
			                                     "    </Field>" + 
			                                     "    <Field FieldName=\"OA_DebitorCreditorID\">" + 
			                                     "      <CriteriaPart Criteria=\"Is null\" FieldValue=\"\" FieldTag=\"\" OrAnd=\"\" />" + 
			                                     "    </Field>" + 
			                                     "  </Fields>" + 
			                                     "</MainInfo>",
			                                     "", true ,true);
			if( FormChooseAccount.ShowDialog() == DialogResult.OK ) {
				
				//Search for current stock
				string[] ItemAccountIDs;
				// SelectedIDs is a comma-separated list. Only the first ID is used, so picking
				// several accounts still assigns just one.
				ItemAccountIDs = FormChooseAccount.SelectedIDs.Split(',');
				
				if( ItemAccountIDs.Length >= 0 ) AssignAccountID = this.MyDORVOTRO_Tools.GetIntValue(ItemAccountIDs[0]);
			}
			else {
				return;
			}
			// The same account ID is written to every selected row.
			for( int i = 0 ; i < RowIDs.Length; i++ ) {
				this.dataTreeGridViewItems.SourceDataTable.Rows[RowIDs[i]]["OA_AccountsID"] = AssignAccountID;
			}
			this.dataTreeGridViewItems.Refresh();
			//Tiek darīts kāds darījums, kas ietekmē kontus
			this.ShowReflectionWarning(true);
		}

		/// <summary>
		/// Opens the choice of items from incoming invoices.
		/// </summary>
		private void toolStripButtonAddNewItemsFromInvoice_Click(object sender, EventArgs e)
		{
			//Choose items frim incoming invoices
			this.ChoseItemsFromInvoice();
		}

		private void toolStripButtonAddNewInvoiceExpenses_Click(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// Copies operation items into the invoice expenses items table once every row that is not
		/// a service has a parent account.
		/// </summary>
		private void buttonCopyItemsToInvoiceExpensesItemsTable_Click(object sender, EventArgs e)
		{
			//Check if operations should be invoice expenses
			if( !this.CheckIsInvoiceExpense() ) return;
			
			//Check no items
			if( this.MyAcceptOperation.ItemsView.Rows.Count == 0 ) return;
			
			//Check if all items has parent accounts
			for( int i = 0; i < this.dataTreeGridViewItems.treeGridView1.Rows.Count; i++ ) {
				// The loop goes over the grid's display rows. A row blocks the copy when its
				// OA_AccountsID is 0 and its Item type is not 2, so services without an account
				// are allowed.
				if( this.MyDORVOTRO_Tools.GetIntValue(
					this.dataTreeGridViewItems.treeGridView1.Rows[i].Cells["OA_AccountsID"].Value.ToString()) == 0 &&
				    this.MyDORVOTRO_Tools.GetIntValue(
				    	this.dataTreeGridViewItems.treeGridView1.Rows[i].Cells["Item type"].Value.ToString()) != 2 ) {
					// Switches to the first tab and shows the "Register parent account" column so
					// the focused cell can be seen.
					this.tabControl2.SelectedIndex = 0;
					if( !this.dataTreeGridViewItems.treeGridView1.Columns["Register parent account"].Visible ) {
						this.dataTreeGridViewItems.treeGridView1.Columns["Register parent account"].Visible = true;
					}
					this.dataTreeGridViewItems.treeGridView1.CurrentCell = 
						this.dataTreeGridViewItems.treeGridView1.Rows[i].Cells[this.dataTreeGridViewItems.treeGridView1.Columns["Register parent account"].Index];
					// The row number in the message is one-based. For example, the third grid row
					// (i = 2) is reported as row 3.
					this.MyVELVETRO_Tools.ShowMessageBox( this.MyDORVOTRO_Interface, "Attention!",
							                                    this.MyVELVETRO_Tools.TranslateString("Register parent account not specified in Items table row:", this.LocRM, "", "" ) + " " + (i+1).ToString() + " !", "JaldaDor", "", 
					                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1 );
					return;
				}
			}
			//Copy items to invoice expenses items table
			if( this.MyAcceptOperation.CopyOperationItemsToInvoiceExpensesItemsTable() ) {
				this.dataTreeGridViewInvoiceExpensesItems.Refresh();
				this.ShowInvoiceExpensesItemsTableUpdateWarning = true;
			}
		}
		#endregion events
	}
}
