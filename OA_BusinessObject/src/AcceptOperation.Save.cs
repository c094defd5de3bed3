/*
 * Writes an accept operation's header fields into its data row and saves or deletes it together
 * with its linked accounting transaction in one database transaction. It also keeps item totals,
 * sequence numbers and invoice-expense unit data in step while rows are edited. Update validates,
 * recomputes totals, copies fields into the row, prepares the item tables and checks permissions
 * on three tables before it opens the transaction; BOTransaction is saved first so that its ID
 * becomes this record's ID. Delete loads the record and removes its item data before it deletes
 * the transaction. The row and column event handlers share ResetingFlag so that values they write
 * themselves do not start new handling.
 */
using System;
using System.Linq;
using System.Data;
using System.IO;
using GalmeBex;
using System.Reflection;

namespace OA_BusinessObject
{
		public partial class AcceptOperation : IDisposable
		{
				#region Collection receiver methods

				/// <summary>
				/// Copies the in-memory fields into row 0 of DataTable_. A zero ID or an empty
				/// string is stored as DBNull, so an unset link becomes null in the database
				/// instead of 0. Returns false, writing nothing, when the table has no row or when
				/// GetTransactionTypeForAcceptOperation fails.
				/// </summary>
				private bool SetProperties()
				{
						// Set data to transaction to make it manageble from this class
						if (DataTable_.Rows.Count == 0)
						{
								// With no row there is nothing to write to, so error 51146 is
								// logged and the save stops here.
								ActiveDatabase.ErrorAdd(51146, "", RecordVisualizer(),
											"", ErrorTypeENUM.ErrorType_Error,
											Path.GetFileName(Assembly.GetExecutingAssembly().Location),
											this.GetType().Name, "GetProperties", "JaldaDor", 0);
								return false;
						}

						// This check runs before any column is written, so a failure leaves the
						// row untouched.
						if (!GetTransactionTypeForAcceptOperation()) { return false; }



						// Every row saved here is marked as a regular document and never as an
						// opening balance.
						DataTable_.Rows[0]["IsStartBalance"] = 0;

						DataTable_.Rows[0]["DocumentDate"] = _DocumentDate;
						// When the transaction has no entries yet, the document date is used as
						// the transaction date; otherwise the transaction's own date is kept.
						if (BOTransaction.EntriesListView.Rows.Count == 0)
						{
								DataTable_.Rows[0]["TransactionDate"] = _DocumentDate;
						}
						else
						{
								DataTable_.Rows[0]["TransactionDate"] = BOTransaction.TransactionDate;
						}

						// The transaction itself also takes the document date in that case, so the
						// header and the transaction end up with the same date.
						if (BOTransaction.EntriesListView.Rows.Count == 0)
						{
								BOTransaction.TransactionDate = _DocumentDate;
						}
						// Zero means nothing was chosen, so the column gets DBNull. The same rule
						// is repeated for each ID column below.
						if (_SellerID == 0)
						{
								DataTable_.Rows[0]["SellerID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["SellerID"] = _SellerID;
						}
						if (_SupplierID == 0)
						{
								DataTable_.Rows[0]["SupplierID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["SupplierID"] = _SupplierID;
						}
						// These text fields are written as they are, with no mapping of empty
						// strings to null.
						DataTable_.Rows[0]["SupplierAddress"] = SupplierAddress;
						DataTable_.Rows[0]["Receiver"] = Receiver;
						DataTable_.Rows[0]["ReceiverAddress"] = ReceiverAddress;

						DataTable_.Rows[0]["DocumentComment"] = DocumentComment;
						// The numeric document number and the transaction's text document number
						// go into separate columns.
						DataTable_.Rows[0]["NumericDocumentNumber"] = _DocumentNumber;
						DataTable_.Rows[0]["DocumentNumber"] = _TransactionDocumentNumber;
						if (_OA_CostCentreID == 0)
						{
								DataTable_.Rows[0]["OA_CostCentreID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["OA_CostCentreID"] = _OA_CostCentreID;
						}
						if (_OA_AgreementsID == 0)
						{
								DataTable_.Rows[0]["OA_AgreementsID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["OA_AgreementsID"] = _OA_AgreementsID;
						}
						if (OA_StatusID == 0)
						{
								DataTable_.Rows[0]["OA_StatusID"] = DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["OA_StatusID"] = OA_StatusID;
						}

						if (_OA_CurrenciesID == 0)
						{
								DataTable_.Rows[0]["OA_CurrenciesID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["OA_CurrenciesID"] = _OA_CurrenciesID;
						}
						// For the register currency, the rate is forced to 1 and is not fixed.
						// This must run before Rate and IsRateFixed are written below: a foreign
						// currency keeps a rate such as 2.5, while the register currency always
						// stores 1.
						if (_OA_CurrenciesID == ActiveDatabase.RegisterCurrenciesID)
						{
								IsRateFixed = false;
								_Rate = 1;
						}

						if (_ReceiverAddressesID == 0)
						{
								DataTable_.Rows[0]["ReceiverAddressID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["ReceiverAddressID"] = _ReceiverAddressesID;
						}
						if (_SupplierAddressesID == 0)
						{
								DataTable_.Rows[0]["SupplierAddressID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["SupplierAddressID"] = _SupplierAddressesID;
						}
						// These totals come from CalculateAmountAndExpenceSums, which Update runs
						// just before SetProperties.
						DataTable_.Rows[0]["Rate"] = _Rate;
						DataTable_.Rows[0]["IsRateFixed"] = IsRateFixed;
						DataTable_.Rows[0]["Amount"] = _Amount;
						DataTable_.Rows[0]["VAT"] = _VAT;
						DataTable_.Rows[0]["Excise"] = _Excise;
						DataTable_.Rows[0]["RedistributableInvoiceExpense"] = _RedistributableInvoiceExpense;

						DataTable_.Rows[0]["OA_TransactionTypesID"] = OA_TransactionTypesID;
						if (OA_ParentAccountForSellerID == 0)
						{
								DataTable_.Rows[0]["OA_ParentAccountForSellerID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["OA_ParentAccountForSellerID"] = OA_ParentAccountForSellerID;
						}

						if (OA_PayedVATAccountID == 0)
						{
								DataTable_.Rows[0]["OA_PayedVATAccountID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["OA_PayedVATAccountID"] = OA_PayedVATAccountID;
						}
						if (OA_PayedExciseAccountID == 0)
						{
								DataTable_.Rows[0]["OA_PayedExciseAccountID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["OA_PayedExciseAccountID"] = OA_PayedExciseAccountID;
						}
						if (OA_IncomeTaxAccountID == 0)
						{
								DataTable_.Rows[0]["OA_IncomeTaxAccountID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["OA_IncomeTaxAccountID"] = OA_IncomeTaxAccountID;
						}
						if (OA_IncomeTaxExpenseAccountID == 0)
						{
								DataTable_.Rows[0]["OA_IncomeTaxExpenseAccountID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["OA_IncomeTaxExpenseAccountID"] = OA_IncomeTaxExpenseAccountID;
						}

						if (OA_AccumulatedPensionAccountID == 0)
						{
								DataTable_.Rows[0]["OA_AccumulatedPensionAccountID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["OA_AccumulatedPensionAccountID"] = OA_AccumulatedPensionAccountID;
						}
						if (OA_AccumulatedPensionExpenseAccountID == 0)
						{
								DataTable_.Rows[0]["OA_AccumulatedPensionExpenseAccountID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["OA_AccumulatedPensionExpenseAccountID"] = OA_AccumulatedPensionExpenseAccountID;
						}

						// The field _OA_IncomesAccountForFreeAcceptID is stored in a column with a
						// different name, OA_IncomeAccountForFreeSupplyID.
						if (_OA_IncomesAccountForFreeAcceptID == 0)
						{
								DataTable_.Rows[0]["OA_IncomeAccountForFreeSupplyID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["OA_IncomeAccountForFreeSupplyID"] = _OA_IncomesAccountForFreeAcceptID;
						}
						if (RS_Waybill_ID == 0)
						{
								DataTable_.Rows[0]["RS_Waybill_ID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["RS_Waybill_ID"] = RS_Waybill_ID;
						}
						// For these text identifiers, an empty string means no value and is stored
						// as DBNull.
						if (RS_Waybill_Number == "")
						{
								DataTable_.Rows[0]["RS_Waybill_Number"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["RS_Waybill_Number"] = RS_Waybill_Number;
						}
						if (RS_VAT_ID == 0)
						{
								DataTable_.Rows[0]["RS_VAT_ID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["RS_VAT_ID"] = RS_VAT_ID;
						}
						if (RS_VAT_Number == "")
						{
								DataTable_.Rows[0]["RS_VAT_Number"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["RS_VAT_Number"] = RS_VAT_Number;
						}
						if (RS_TaxDocument_ID == 0)
						{
								DataTable_.Rows[0]["RS_TaxDocument_ID"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["RS_TaxDocument_ID"] = RS_TaxDocument_ID;
						}
						if (RS_TaxDocument_Number == "")
						{
								DataTable_.Rows[0]["RS_TaxDocument_Number"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["RS_TaxDocument_Number"] = RS_TaxDocument_Number;
						}
						DataTable_.Rows[0]["DebitorCreditorVATType"] = _DebitorCreditorVATType;
						DataTable_.Rows[0]["OwnerVATType"] = _OwnerVATType;

						// The flag, not the value of _DueDate, decides whether the due date is
						// stored as null.
						if (IsDueDateNULL)
						{
								DataTable_.Rows[0]["DueDate"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["DueDate"] = _DueDate;
						}
						if (_ExpenseSharingType == 0)
						{
								DataTable_.Rows[0]["ExpenseSharingType"] = System.DBNull.Value;
						}
						else
						{
								DataTable_.Rows[0]["ExpenseSharingType"] = _ExpenseSharingType;
						}
						return true;
				}

				/// <summary>
				/// Saves the record and its transaction. Each step before DB_BeginTransaction can
				/// return false without needing a rollback. Each step after it rolls back on
				/// failure, so the transaction, the item data and the asset information are
				/// committed together or not at all.
				/// </summary>
				public bool Update()
				{
						if (!CheckProperties(UpdateAction)) { return false; }
						// Totals are computed after CheckProperties because filling items from an
						// agreement can add rows that must be counted.
						CalculateAmountAndExpenceSums(ref _Amount, ref _RedistributableInvoiceExpense, ref _VAT, ref _Excise);
						if (!SetProperties()) { return false; }
						this.Fill_ItemsDataTable("OA_ManagerialEntriesID");
						this.Fill_InvoiceExpensesItemsDataTable();
						// Permission checks cover the header, the managerial entries and the
						// invoice-expense items. Each check can fill the PermissionWHERE_String of
						// its slot in MySaveDataToDatabase by ref, and that slot is then used in
						// the save.
						if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName,
								TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
						{ return false; }
						if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_AcceptOperationItems",
								"OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable))
						{ return false; }
						if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_InvoiceExpensesItems",
						"OA_InvoiceExpensesItems", ref MySaveDataToDatabase[3].PermissionWHERE_String, InvoiceExpensesItemsDataTable))
						{ return false; }


						// IsExternalDBTransaction is set here by ref and passed back to every
						// rollback and commit below.
						MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection,
							ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);
						// Save transaction
						BOTransaction.ActionSource = this.GetType().Name;
						// The transaction is saved first because its ID becomes this record's key.
						if (!BOTransaction.Update(true, false))
						{
								MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
								return false;
						}
						// The ID is also written into the header row that is saved next.
						_ID = BOTransaction.ID;
						this.WorkingDataTable[0].Rows[0][IDFieldName] = _ID;
						// Links the items to the entries just saved, so this must follow
						// BOTransaction.Update.
						SetOA_EntriesIDToItemsDataTable();
						// Save this transaction
						bool tmp_bool = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(1, ref _ID, -1, "", MySaveDataToDatabase,
							WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
							ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
						// On failure the database transaction is rolled back first, and then the
						// error number, description and command from MyDORVOTRO_Tools are logged
						// along with RecordVisualizer text.
						if (!tmp_bool)
						{
								MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
								ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!",
									RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
										ErrorTypeENUM.ErrorType_Error,
									Path.GetFileName(Assembly.GetExecutingAssembly().Location),
									this.GetType().Name, "Update", "JaldaDor", 0);
								return false;
						}
						//Fill FA details
						if (!Fill_AssetsInformation())
						{
								// A failure to fill asset information also undoes the transaction
								// and the item data saved above.
								MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
								return false;
						}
						// CorrectFA_TotalWar runs after the commit, so whatever it does is not
						// part of this database transaction.
						MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
						// Correct balance value on Total War systm
						CorrectFA_TotalWar();

						return true;





				}
				/// <summary>
				/// Clears OA_EntriesID on every item, then sets it again from the transaction
				/// entries. Each entry whose ManagerialSequenceNumber is zero or more gives its
				/// OA_EntriesID to the first item with the same SequenceNumber; for example, an
				/// entry with number 3 and ID 57 sets item 3 to 57. Nothing changes when the
				/// entries have no ManagerialSequenceNumber column.
				/// </summary>
				private void SetOA_EntriesIDToItemsDataTable()
				{
						if (BOTransaction.EntriesListView.Columns.Contains("ManagerialSequenceNumber"))
						{
								for (int row = 0; row < ItemsDataTable.Rows.Count; row++)
								{
										ItemsDataTable.Rows[row]["OA_EntriesID"] = System.DBNull.Value;
								}
								for (int row = 0; row < BOTransaction.EntriesListView.Rows.Count; row++)
								{
										// Entries whose number reads below zero match no item and
										// are skipped.
										int index = MyDORVOTRO_Tools.GetIntValue(BOTransaction.EntriesListView.Rows[row]["ManagerialSequenceNumber"].ToString());
										if (index >= 0)
										{
												System.Data.DataRow[] Rows = ItemsDataTable.Select("[SequenceNumber]=" + index.ToString());
												if (Rows.Length > 0)
												{
														Rows[0]["OA_EntriesID"] = BOTransaction.EntriesListView.Rows[row]["OA_EntriesID"];
												}
										}
								}
								// Clears the pending row states, so the ID changes above are not
								// left marked as modified.
								ItemsDataTable.AcceptChanges();
						}
				}
				/// <summary>
				/// For each invoice-expense row of item type 1 whose item loads through
				/// MyFixedAssets.Get, adjusts that asset's managerial values with the row's parent
				/// account and account, then saves the asset. Rows that fail either test are
				/// skipped.
				/// </summary>
				private void CorrectFA_TotalWar()
				{
						for (int row = 0; row < InvoiceExpensesItemsView.Rows.Count; row++)
						{
								if (MyDORVOTRO_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[row]["Item type"].ToString()) == 1
									&& MyFixedAssets.Get(MyDORVOTRO_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[row]["OA_ItemsID"].ToString()), ActiveDatabase, true))
								{
										// Expense sharings is fixed assets, that should be corrected (expense increased) 
										MyFixedAssets.CorrectManagerialValues(MyDORVOTRO_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[row]["OA_ParentAccountsID"].ToString()),
											 MyDORVOTRO_Tools.GetIntValue(InvoiceExpensesItemsView.Rows[row]["OA_AccountsID"].ToString()));
										MyFixedAssets.Update();
								}
						}
				}

				/// <summary>
				/// Loads the record by pID for deletion, using the given database, and then deletes
				/// it. The load must succeed first because RealDelete needs the loaded tables and
				/// ID.
				/// </summary>
				public bool Delete(int pID, DataBase pActiveDataBase, bool pIgnoreError = true)
				{
						_ID = pID;
						ActiveDatabase = pActiveDataBase;
						if (!GetProperties(ActionTypeENUM.ActionType_Delete, true, pIgnoreError)) { return false; }
						return RealDelete();
				}

				/// <summary>
				/// Deletes in the reverse order of Update: the permission checks run first, then
				/// the item data is removed inside a database transaction, and then the transaction
				/// with the same ID. Any failure rolls everything back.
				/// </summary>
				private bool RealDelete()
				{
						UpdateAction = ActionTypeENUM.ActionType_Delete;
						if (!ActiveDatabase.IsActionEnable(UpdateAction, ViewName,
								TableName, ref MySaveDataToDatabase[0].PermissionWHERE_String, DataTable_))
						{ return false; }
						if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_AcceptOperationItems",
								"OA_ManagerialEntries", ref MySaveDataToDatabase[2].PermissionWHERE_String, ItemsDataTable))
						{ return false; }
						if (!ActiveDatabase.IsActionEnable(UpdateAction, "ViewOA_InvoiceExpensesItems",
						"OA_InvoiceExpensesItems", ref MySaveDataToDatabase[3].PermissionWHERE_String, InvoiceExpensesItemsDataTable))
						{ return false; }

						MyDORVOTRO_Tools.DB_BeginTransaction(ref IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ActiveDatabase.DBCeConnection,
							ActiveDatabase.DBConnection, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans, ActiveDatabase.CommandTimeout);

						// Only check permissions on delete concrette record
						MySaveDataToDatabase[0].OnlyCheckPermissions = true;
						// Because OnlyCheckPermissions is set on slot 0, the header is only
						// checked for permission here. The first argument is 2, while Update
						// passes 1.
						bool tmp_bool = MyDORVOTRO_Tools.SaveOneToManyDataToDatabase(2, ref _ID, -1, "Code", MySaveDataToDatabase,
							   WorkingDataTable, ActiveDatabase.DBCeConnection, ActiveDatabase.oCeTrans, ActiveDatabase.DBConnection, ActiveDatabase.oTrans,
							   ActiveDatabase.CommandTimeout, ActiveDatabase.MakeActionLog, ActiveDatabase.OA_UsersID, this.GetType().Name);
						if (!tmp_bool)
						{
								MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
								ActiveDatabase.ErrorAdd(MyDORVOTRO_Tools.ErrorNumber, "Error!",
									RecordVisualizer() + MyDORVOTRO_Tools.ErrorDescription, MyDORVOTRO_Tools.ErrorCommand,
										ErrorTypeENUM.ErrorType_Error,
									Path.GetFileName(Assembly.GetExecutingAssembly().Location),
									this.GetType().Name, "RealDelete", "MelroRo", 0);
								return false;
						}
						// Delete transaction in case of successfull data deleted from item database
						BOTransaction.ActionSource = this.GetType().Name;
						// The transaction is deleted with this record's own _ID, since Update
						// gives both the same ID.
						if (!BOTransaction.Delete(_ID, ActiveDatabase, true))
						{
								MyDORVOTRO_Tools.DB_RollbackTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
								return false;
						}
						// Passes IsExternalDBTransaction for the external-transaction flag, as
						// Update does.
						MyDORVOTRO_Tools.DB_CommitTransaction(IsExternalDBTransaction, ActiveDatabase.isDBCompactEdition, ref ActiveDatabase.oCeTrans, ref ActiveDatabase.oTrans);
						// Correct balance value on Total War systm
						CorrectFA_TotalWar();

						return true;

				}




				// Methods for misk
				public DataTable GetDataTableItems()
				{
						// Returns the ItemsView object itself, not a copy, so changes made by the
						// caller reach this object.
						return ItemsView;
				}
				public DataTable GetDataTableInvoiceExpensesSharingItems()
				{
						// Returns the InvoiceExpensesItemsView object itself, not a copy.
						return InvoiceExpensesItemsView;
				}
				public DataTable GetDataTableTransactionEntries()
				{
						// Returns the transaction's entries table itself.
						return BOTransaction.EntriesListView;
				}

				/// <summary>
				/// Builds the record label used as a prefix in error text. With _ID 15 and document
				/// number A-7, it gives the ID field name followed by "=15 [A-7]" and a line break.
				/// </summary>
				private string RecordVisualizer()
				{
						return IDFieldName + "=" + _ID.ToString() + " [" + TransactionDocumentNumber + "]" + "\n";
				}
				/// <summary>
				/// Runs before the totals and item tables are prepared in Update, so items added
				/// here are summed and saved.
				/// </summary>
				private bool CheckProperties(ActionTypeENUM UpdateAction)
				{
						// Check if another error exists
						if (ActiveDatabase.IsError()) { return false; }
						// Evaluation copies limit the number of non-opening-balance transactions.
						// Inserting is refused at a count of 200 or more, but updating is refused
						// only above 200. With a count of 200, a new record is rejected while an
						// existing one can still be saved. Deletes are never limited.
						if (ActiveDatabase.EvaluationCopy)
						{
								if (UpdateAction != ActionTypeENUM.ActionType_Delete)
								{
										string sCount = MyDORVOTRO_Tools.GetValue("SELECT COUNT(*) FROM OA_Transactions WHERE IsStartBalance=0", ActiveDatabase.DBCeConnection,
										   ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
										if ((UpdateAction == ActionTypeENUM.ActionType_Insert && MyDORVOTRO_Tools.GetIntValue(sCount) >= 200) ||
												(UpdateAction == ActionTypeENUM.ActionType_Update && MyDORVOTRO_Tools.GetIntValue(sCount) > 200))
										{
												ActiveDatabase.ErrorAdd(51205, "", "<T>You have reached the maximum number of transactions allowed.</T> (200)",
														"", ErrorTypeENUM.ErrorType_Permission,
													Path.GetFileName(Assembly.GetExecutingAssembly().Location),
													this.GetType().Name, "CheckProperties", "JaldaDor", 0);
												return false;
										}
								}
						}
						// Only the date parts are compared, so a due date on the same day as the
						// document is allowed.
						if (!IsDueDateNULL && DueDate.Date < DocumentDate.Date)
						{
								ActiveDatabase.ErrorAdd(51234, "", "<T>Due date</T> [" + DueDate.ToString("dd.MM.yyyy") + "] < <T>Document date</T> [" + DocumentDate.ToString("dd.MM.yyyy"),
										 "", ErrorTypeENUM.ErrorType_Permission,
									Path.GetFileName(Assembly.GetExecutingAssembly().Location),
									this.GetType().Name, "CheckProperties", "JaldaDor", 0);
								return false;
						}
						// Fill missing items from agreement in case of that 
						// FillItemsByAgreement automatically check if there some other elements 2 ByAgreement (true flag)
						if (_OA_AgreementsID != 0 && !MyPurchasePlanTools.FillItemsByAgreement(ActiveDatabase, ItemsView, _OA_AgreementsID, "", ID, true, _OA_CostCentreID, _CostCentreName, _SellerID))
						{
							// A failed fill from the agreement stops the update before totals are
							// computed or anything is written.
							return false; 
						}

						return true;
				}

				/// <summary>
				/// Runs only when y is set. It recomputes the totals into the fields and passes all
				/// four totals to y.
				/// </summary>
				private void RiseTotalsEvent()
				{
						if (y != null)
						{
								CalculateAmountAndExpenceSums(ref _Amount, ref _RedistributableInvoiceExpense, ref _VAT, ref _Excise);
								y(_Amount, _RedistributableInvoiceExpense, _VAT, _Excise); // raise the event
						}
				}

				/// <summary>
				/// Resets the four totals and sums Amount, VAT and Excise over the rows of
				/// ItemsView that are not deleted. The ref parameters hide the fields with the same
				/// names, so Update's call writes the fields directly. Reads IncomeTaxRate from
				/// OA_SalaryParameters and uses 20 when it reads as 0.
				/// </summary>
				public void CalculateAmountAndExpenceSums(ref double Amount, ref double _RedistributableInvoiceExpense, ref double _VAT, ref double _Excise)
				{
						Amount = 0;
						_RedistributableInvoiceExpense = 0;
						_VAT = 0;
						_Excise = 0;
						DefaultIncomeTaxRate = MyDORVOTRO_Tools.GetDoubleValue(MyDORVOTRO_Tools.GetValue("[IncomeTaxRate]", "[OA_SalaryParameters]", "WHERE [OA_SalaryParametersID]>0", 
							ActiveDatabase.DBCeConnection,
							ActiveDatabase.DBConnection, ActiveDatabase.ConnectionTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans), 8);
						if (DefaultIncomeTaxRate == 0)
						{
								DefaultIncomeTaxRate = 20;
						}

						foreach (DataRow Row in ItemsView.Rows)
						{
								// Reading fields of a deleted row throws, so such rows are
								// skipped.
								if (Row.RowState != DataRowState.Deleted)
								{
										Amount = Amount + MyDORVOTRO_Tools.GetDoubleValue(Row["Amount"].ToString().Trim(), 8);
										_VAT = _VAT + MyDORVOTRO_Tools.GetDoubleValue(Row["VAT"].ToString().Trim(), 8);
										_Excise = _Excise + MyDORVOTRO_Tools.GetDoubleValue(Row["Excise"].ToString().Trim(), 8);
										// Only service rows marked as invoice expenses add to the
										// redistributable expense. Each adds its amount minus VAT,
										// rounded to 2 places; for example, amount 118 and VAT 18
										// add 100.
										if (MyDORVOTRO_Tools.GetIntValue(Row["Item type"].ToString()) == 2) // Service = 2 in Item type codification
										{

												if (MyDORVOTRO_Tools.GetBooleanValue(Row["Is invoice expense"].ToString()))
												{
														if (SellerIncomeTax)
														{
																// With SellerIncomeTax, the amount first goes
																// through CalculateGrossAmountIncomeTaxAndPancion,
																// and the row's VAT is subtracted from that result.
																_RedistributableInvoiceExpense = _RedistributableInvoiceExpense + System.Math.Round(CalculateGrossAmountIncomeTaxAndPancion(MyDORVOTRO_Tools.GetDoubleValue(Row["Amount"].ToString(), 8)) - MyDORVOTRO_Tools.GetDoubleValue(Row["VAT"].ToString().Trim(), 8), 2);
														}
														else
														{
																_RedistributableInvoiceExpense = _RedistributableInvoiceExpense + System.Math.Round(MyDORVOTRO_Tools.GetDoubleValue(Row["Amount"].ToString().Trim(), 8) - MyDORVOTRO_Tools.GetDoubleValue(Row["VAT"].ToString().Trim(), 8), 2);
														}
												}
										}

								}
						}
				}


				/// <summary>
				/// Refreshes the totals and renumbers the remaining rows once a row is removed.
				/// </summary>
				private void OnRowDelete(object sender, DataRowChangeEventArgs args)
				{
						// Takes effect due whole row is deleted
						RiseTotalsEvent();
						ReasignSequenceNumberSequenceNumber();
				}
				/// <summary>
				/// The first AcceptChanges commits pending deletions, so deleted rows leave Rows
				/// and the numbering runs 1..n over the rows that remain. For example, deleting row
				/// 2 of 3 leaves rows numbered 1 and 2. The second AcceptChanges clears the states
				/// set by renumbering, and it also clears every other pending change.
				/// </summary>
				private void ReasignSequenceNumberSequenceNumber()
				{
						ItemsView.AcceptChanges();
						for (int row = 0; row < ItemsView.Rows.Count; row++)
						{
								int value1 = row + 1;
								ItemsView.Rows[row]["SequenceNumber"] = value1;
						}
						ItemsView.AcceptChanges();
				}

				/// <summary>
				/// The new row is not yet in Rows, so its number is the count plus 1. ResetingFlag
				/// stays true while these values are set, so the column-change handler ignores
				/// them.
				/// </summary>
				private void OnTableNewRow(object sender,System.Data.DataTableNewRowEventArgs args)
				{
						ResetingFlag = true;
						int value = ItemsView.Rows.Count + 1;
						args.Row["SequenceNumber"] = value;
						args.Row["VATRate"] = GenerateVATRate(OwnerVATType,
 							MyDORVOTRO_Tools.GetIntValue(args.Row["Item VAT type"].ToString()),
 							DebitorCreditorVATType);
						ResetingFlag = false;
				}

				#endregion

				#region Sub-Entity properties, been calculated

				/// <summary>
				/// For five columns, calls the matching setter. When the setter refuses, the
				/// proposed value is replaced by the current one, so the old value stays. The
				/// setters set ResetingFlag, so values they write to other columns of the row are
				/// ignored here. Exceptions are swallowed, and the flag is always cleared at the
				/// end.
				/// </summary>
				private void OnInvoiceExpensesColumnChanging(object sender, System.Data.DataColumnChangeEventArgs args)
				{
						if (ResetingFlag) return;
						try
						{
								switch (args.Column.ColumnName)
								{
										
										case "OA_ItemsID":
												{
													if (!SetInvoiceExpensesOA_ItemsID(args.ProposedValue.ToString(), args.Row))
													{
														// Keeps the old value and blocks reentry until the
														// flag is cleared at the end.
														args.ProposedValue = args.Row[args.Column.ColumnName];
														ResetingFlag = true;
													}
													break;
												}
										case "ManagerialEntrySequenceNumber":
												{
													if (!FillInvoiceInfoByManagerialEntrySequenceNumber(args.ProposedValue.ToString(), args.Row))
													{
														args.ProposedValue = args.Row[args.Column.ColumnName];
														ResetingFlag = true;
													}
													break;
												}
										case "OA_EntriesID":
												{
													if (!FillInvoiceInfoByEntriesID(args.ProposedValue.ToString(), args.Row))
													{
														args.ProposedValue = args.Row[args.Column.ColumnName];
														ResetingFlag = true;
													}
													break;
												}
										case "Invoice unit":
												{
														if (!SetInvoiceUnit(args.ProposedValue.ToString(), args.Row))
														{
																args.ProposedValue = args.Row[args.Column.ColumnName];
																ResetingFlag = true;
														}
														break;
												}
										case "OA_InvoiceStockUnitsID":
												{
														if (!SetOA_InvoiceStockUnitsID(args.ProposedValue.ToString(), args.Row))
														{
																args.ProposedValue = args.Row[args.Column.ColumnName];
																ResetingFlag = true;
														}
														break;
												}

								}
						}
						catch { }
						ResetingFlag = false;
				}

				/// <summary>
				/// Resolves a unit name to its stock unit ID. An empty name, or a row with no item
				/// yet, is accepted without a lookup. An unknown name logs error 51159 and is
				/// refused; a known one stores the ID and recomputes the invoice quantity.
				/// </summary>
				private bool SetInvoiceUnit(string NewValue, DataRow CurrentRow)
				{
						ResetingFlag = true;

						int intOA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
						if (NewValue == "")
						{
								return true;
						}
						if (intOA_ItemsID == 0)
						{
								// Means row not yet ready to proceed properly, hopfuly this column will be take care from NewRow function
								return true;
						}
						string GetOA_StockUnitsID = "";
						// Single quotes are doubled so that the name stays inside the SQL string
						// literal.
						GetOA_StockUnitsID = MyDORVOTRO_Tools.GetValue("OA_StockUnitsID", "OA_StockUnits", "Unit =N'" + NewValue.Replace("'", "''") + "'", ActiveDatabase.DBCeConnection,
							ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
						if (GetOA_StockUnitsID == "")
						{
								ActiveDatabase.ErrorAdd(51159, "", "[" + NewValue + "] <T>Record is not in table or user have no permissions to read this record.</T>"
										+ TransactionsID_AndEntryIndexMessage(CurrentRow,""), "", ErrorTypeENUM.ErrorType_Error,
									Path.GetFileName(Assembly.GetExecutingAssembly().Location),
								 this.GetType().Name, "SetInvoiceUnit", "JaldaDor", 0);
								return false;
						}
						CurrentRow["OA_InvoiceStockUnitsID"] = GetOA_StockUnitsID;
						// Recalculate Invoice quantity (real quantity without UI presentation)
						return SetInvoiseQuantity(NewValue, CurrentRow, intOA_ItemsID, GetOA_StockUnitsID);
				}

				/// <summary>
				/// Works in the opposite direction to SetInvoiceUnit: it looks up the unit name for
				/// the given stock unit ID, writes it to the Unit column and recomputes the
				/// quantity. A row with no item or an empty value is accepted unchanged.
				/// </summary>
				private bool SetOA_InvoiceStockUnitsID(string NewValue, DataRow CurrentRow)
				{
						ResetingFlag = true;
						// <^> Third, make integrity with Invoice units
						int intOA_ItemsID = MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString());
						if (intOA_ItemsID == 0)
						{
								return true;
						}
						if (NewValue == "")
						{
								return true;
						}
						string GetUnit = "";
						GetUnit = MyDORVOTRO_Tools.GetValue("Unit", "OA_StockUnits", "OA_StockUnitsID =" + MyDORVOTRO_Tools.GetIntValue(NewValue).ToString(), ActiveDatabase.DBCeConnection,
						  ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
						CurrentRow["Unit"] = GetUnit;
						return SetInvoiseQuantity(NewValue, CurrentRow, intOA_ItemsID, NewValue.ToString());
				}

				/// <summary>
				/// Divides the row's Invoice stock by the item's stock register rate for the given
				/// unit. For example, a stock of 24 at a rate of 12 gives an invoice quantity of 2.
				/// The quantity is 0 when the item does not load or the rate is 0, and the method
				/// always returns true.
				/// </summary>
				private bool SetInvoiseQuantity(string NewValue, DataRow CurrentRow, int pOA_ItemsID, string pOA_StockUnitsID)
				{
						double Rate = 0;
						if (MyItem.Get(pOA_ItemsID, ActiveDatabase, true, 0))
						{
								Rate = MyItem.StockRegisterRate(MyDORVOTRO_Tools.GetIntValue(pOA_StockUnitsID));
						}
						// How much items Equal to invoice Item 	/(measure)			
						if (Rate != 0)
						{
								CurrentRow["Invoice quantity"] = MyDORVOTRO_Tools.GetDoubleValue(CurrentRow["Invoice stock"].ToString(), 8) / Rate;
						}
						else
						{
								CurrentRow["Invoice quantity"] = 0;
						}
						return true;
				}
				#endregion

				#region Standard tax generators
				/// <summary>
				/// Returns VATRate only when all three VAT types are 0; any non-zero type gives 0.
				/// For example, (0,0,0) gives VATRate, and (0,1,0) gives 0.
				/// </summary>
				private int GenerateVATRate(int OwnerVATType, int ItemVATType, int DebitorCreditorVATType)
				{
					if (OwnerVATType != 0 || ItemVATType != 0 || DebitorCreditorVATType != 0)
					{
							return 0;
					}
					else
					{ return VATRate; }
				}
				#endregion




		}


}
