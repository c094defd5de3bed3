/*
 * Validates a supply transaction before it is posted, maintains sale prices, unit costs and VAT
 * rates on its item rows, and writes external document references onto an already saved
 * transaction row. CheckInputsForTransaction checks the item rows in ItemsView first, then the
 * header account IDs, and reports each problem through ActiveDatabase.ErrorAdd, which the message
 * helpers below fill with row and transaction references. ResetPrices raises a cancellable event
 * before it changes the price type, rewrites the row keys and then recalculates totals. SetVAT,
 * SetWaybill and SetTaxDocument run against a caller-supplied DataBase and its open transactions,
 * not the ActiveDatabase the other members use. The event-args class at the end carries the cancel
 * flag and the reason for a price reset.
 */
using System;
using System.IO;
using System.Data;
using GalmeBex;
using System.Reflection;
using System.Data.SqlServerCe;

namespace OA_BusinessObject
{
	/// <summary>
	/// Supply operation business object class.
	/// </summary>
	public partial class SupplyOperation: IDisposable
	{
		private			ORIS_Tools	MyORIS_Tools=new ORIS_Tools();
		private			DORVOTRO_Tools	MyDORVOTRO_Tools=new DORVOTRO_Tools();

		#region TotalsChange delegate declaration

		/// <summary>
		/// Signature for handlers that receive the recalculated amount, VAT and excise totals
		/// together.
		/// </summary>
		public delegate void TotalsChange(double _Amount, double _VAT, double _Excise);
		#endregion

		private string GUID="51FB3A8D-1B84-4668-B7F9-1F69D269E9B6";
		#region Private members
		
		private DataTable					DataTable_=new DataTable();
		private DataTable					DataTableForCheckProps=new DataTable();


							/// <summary>
							/// ItemsView DataTable
							/// </summary>
		public DataTable						ItemsView=new DataTable();
							/// <summary>
							/// Items DataTable
							/// </summary>
		public DataTable						ItemsDataTable=new DataTable();

		private AccountBalances						MyAccountBalances=new AccountBalances();
		
		private DPCCstruct			MyDPCCstruct;
		
		private DataTable					AccountDatatable=new DataTable();
		private Account						MyAccount=new Account();
		private Currency					MyCurrency=new Currency();
		private Item						MyItem=new Item();
		private FixedAssets					MyFixedAssets=new FixedAssets();
		private Parameters					MyParameters=new Parameters();
		private Owner						MyOwner=new Owner();
		private Tools						MyTools=new Tools();
		
		
		public	bool						AllowGoodsToBeSuppliedForLessThanCost=true;
		public	bool						FillStockOfGoods=true;
		public	string						ViewName = "ViewOA_SupplyOperations";
		public 	string						TableName = "OA_Transactions";
		public	string						IDFieldName = "OA_TransactionsID";
		public	Transaction					BOTransaction=new Transaction();
		
		

		private DebitorCreditor				MyDebitorCreditor=new DebitorCreditor();


		/// <summary>
		/// The numbered comments give each column's zero-based position in the result. Code that
		/// reads the result by index depends on this order, so a new column belongs at the end,
		/// with its number continuing from 42.
		/// </summary>
		private string			SQLSelectForUpdate="SELECT "
												+"[OA_TransactionsID],"		//			0
												+"[OA_TransactionTypesID],"	//			1
												+"[DocumentDate],"			//			2
												+"[TransactionDate],"		//			3
												+"[IsStartBalance],"		//			4
												+"[SupplierID],"			//			5
												+"[Supplier],"				//			6
												+"[DocumentComment],"		//			7
												+"[NumericDocumentNumber],"	//			8
												+"[DocumentNumber],"		//			9
												+"[SupplierAddress],"		//			10
												+"[ReceiverAddress],"		//			11		
												+"[ReceiverID],"			//			12
												+"[BuyerID],"				//			13
												+"[OA_CostCentreID],"		//			14
												+"[OA_ParentForBuyerAccountsID],"	//15
												+"[OA_IncomesAccountForSupplyID],"	//16
												+"[OA_IncomeAccountForZeroVATID],"	//17
												+"[OA_IncomeAccountForUntaxedID],"	//18
												+"[OA_ExpenseAccountForFreeSupplyID],"//19
												+"[Rate],"					//			20
												+"[OA_ExpenseForWriteOffAccountsID],"	//21
												+"[IsRateFixed],"			//			22
												+"[OA_PayableVATAccountsID],"		//23
												+"[OA_PayableExciseAccountsID],"	//24
												+"[OA_ExpenseAccountForFixedAssetWriteOffID],"	//25
												+"[OA_CurrenciesID],"		//			26
												+"[Amount],"				//			27
												+"[ReceiverAddressID],"		//			28
												+"[SupplierAddressID],"		//			29
												+"[VAT],"					//			30
												+"[Excise],"				//			31	
												+"[RS_Waybill_ID],"			//			32 
												+"[RS_Waybill_Number],"		//			33	
												+"[RS_VAT_ID],"				//			34		
												+"[RS_VAT_Number],"			//			35	
												+"[RS_TaxDocument_ID],"		//			36	
												+"[RS_TaxDocument_Number],"	//			37
												+"[DebitorCreditorVATType],"//			38
												+"[OwnerVATType],"			//			39
												+"[OA_SalePriceTypesID],"	//			40
												+"[DueDate],"				//			41
												+"[OA_StatusID]"			//			42

											+" FROM OA_Transactions";

		/// <summary>
		/// The save-descriptor arrays and the working-table arrays come in matching sizes, six for
		/// the transaction itself and two for the parent.
		/// </summary>
		private	ORIS_Tools.SaveDataToDatabasestruct[]
								MySaveDataToDatabase=new ORIS_Tools.SaveDataToDatabasestruct[6];
		private	DataTable[]					WorkingDataTable=new DataTable[6];
		private	ORIS_Tools.SaveDataToDatabasestruct[]
								MySaveDataToDatabaseForParent=new ORIS_Tools.SaveDataToDatabasestruct[2];
		private	DataTable[]					WorkingDataTableForParent=new DataTable[2];
		#endregion
		#region Implementation props

		/// <summary>
		/// Works in two phases. The row pass records every row error it finds and returns false
		/// before any header check runs. The header pass then checks each required account ID and
		/// reports every one that is missing, so a single call lists all the parameter problems at
		/// once. It returns true only when both phases found nothing.
		/// </summary>
		private bool	CheckInputsForTransaction()
							{
							bool			ErrorIsOccurred=false;
							bool			ItemsErrorIsOccurred=false;
							bool			VATFlag=false;// Имеются ли позиции с ненулевым НДС
							bool			ExciseFlag=false;
							bool			AssetsInvolvedFlag=false;
							bool			ItemsInvolvedFlag=false;
							double			AmountInt=0;

							foreach (DataRow Row in ItemsView.Rows)
							{

								// A row without an item is allowed only when its Item type is 2.
								// Any other such row is reported, but only for the first offending
								// row, because ItemsErrorIsOccurred suppresses repeats. These rows
								// skip the branch below, so they never set the VAT, excise or
								// involvement flags.
								if (MyORIS_Tools.GetIntValue(Row["OA_ItemsID"].ToString())==0 &&
										MyORIS_Tools.GetIntValue(Row["Item type"].ToString())!=2
								   )
								{
									if (!ItemsErrorIsOccurred)
									{
										ItemsErrorIsOccurred=true;
										ActiveDatabase.ErrorAdd(	
													51156,
													"",
													TransactionsID_AndManagerialEntryIndexMessage(Row),
													"",
													ErrorTypeENUM.ErrorType_Error,
													Path.GetFileName(Assembly.GetExecutingAssembly().Location),
													this.GetType().Name,
													"CheckInputsForTransaction",
													"JaldaDor",
													0);
										ErrorIsOccurred=true;
									}
								}
								else
								{

									// A commodity row needs a register account and a non-zero
									// quantity. Each failure is reported separately, so a single
									// row can produce two errors.
									if (MyORIS_Tools.GetIntValue(Row["Item type"].ToString())==(int)ItemTypeENUM.Commodity)
									{
										if (MyORIS_Tools.GetIntValue(Row["OA_AccountsID"].ToString())==0)
										{
											ActiveDatabase.ErrorAdd(	
														51194,
														"",
														"<T>Item</T> ["+Row["Code"].ToString()+"] "+Row["Item"].ToString()+"\n"+TransactionsID_AndManagerialEntryIndexMessage(Row,"<T>Set register parent account to item and choose item again in managerial entry.</T>"),
														"",
														ErrorTypeENUM.ErrorType_Error,
														Path.GetFileName(Assembly.GetExecutingAssembly().Location),
														this.GetType().Name,
														"CheckInputsForTransaction",
														"JaldaDor",
														0);
											ErrorIsOccurred=true;
										}

										// The quantity is compared after GetDoubleValue with 8 as
										// its second argument, so the test applies to that
										// returned value rather than to the raw text.
										if (MyORIS_Tools.GetDoubleValue(Row["Quantity"].ToString(), 8)==0)
										{
											
											ActiveDatabase.ErrorAdd(	
														51347,
														"",
														"<T>Item</T> ["+Row["Code"].ToString()+"] "+Row["Item"].ToString()+"\n"+TransactionsID_AndManagerialEntryIndexMessage(Row),
														"",
														ErrorTypeENUM.ErrorType_Error,
														Path.GetFileName(Assembly.GetExecutingAssembly().Location),
														this.GetType().Name,
														"CheckInputsForTransaction",
														"JaldaDor",
														0);

											ErrorIsOccurred=true;
										}

										// Marking goods as involved makes the write-off expense
										// account mandatory in the header checks.
										ItemsInvolvedFlag=true;
									}

									// A fixed asset sets both flags, so it requires the general
									// write-off account and also the fixed-asset write-off
									// account.
									if (MyORIS_Tools.GetIntValue(Row["Item type"].ToString())==(int)ItemTypeENUM.FixedAsset)
									{
										if (MyORIS_Tools.GetIntValue(Row["OA_AccountsID"].ToString())==0)
										{
											
											ActiveDatabase.ErrorAdd(	
														51194,
														"",
														"<T>Fixed asset</T> ["+Row["Code"].ToString()+"] "+Row["Item"].ToString()+"\n"+TransactionsID_AndManagerialEntryIndexMessage(Row,"<T>Set balance cost parent account to fixed asset and choose item again in managerial entry.</T>"),
														"",
														ErrorTypeENUM.ErrorType_Error,
														Path.GetFileName(Assembly.GetExecutingAssembly().Location),
														this.GetType().Name,
														"CheckInputsForTransaction",
														"JaldaDor",
														0);
											ErrorIsOccurred=true;
										}
										ItemsInvolvedFlag=true;
										AssetsInvolvedFlag=true;
									}
					
									// Only a strictly positive VAT or excise sets its flag. Rows
									// with zero or negative values do not make the payable
									// accounts mandatory.
									if (MyORIS_Tools.GetDoubleValue(Row["VAT"].ToString(), 8)>0)
										VATFlag=true;

									if (MyORIS_Tools.GetDoubleValue(Row["Excise"].ToString(), 8)>0)
										ExciseFlag=true;
									AmountInt+=MyORIS_Tools.GetDoubleValue(Row["Amount"].ToString(), 8);
								}
								// This runs for every row, including rows with no item. A row
								// whose item has a double registration unit and a non-zero
								// quantity must also carry its quantity in the register unit. For
								// example, quantity 5 with register quantity 0 is rejected.
								if (MyORIS_Tools.GetBooleanValue(Row["Has a double registration unit"].ToString()) &&
										MyORIS_Tools.GetDoubleValue(Row["Quantity"].ToString(), 8)!=0 &&
										MyORIS_Tools.GetDoubleValue(Row["Quantity in register unit"].ToString(), 8)==0)
								{
									ActiveDatabase.ErrorAdd(	
												51246,
												"",
												"<T>Item has a double registration unit.</T>\n<T>Item</T> ["+Row["Code"].ToString()+"]"+Row["Item"].ToString()+TransactionsID_AndEntryIndexMessage(Row),
												"",
												ErrorTypeENUM.ErrorType_Error,
												Path.GetFileName(Assembly.GetExecutingAssembly().Location),
												this.GetType().Name,
												"CheckInputsForTransaction",
												"JaldaDor",
												0);
									ErrorIsOccurred=true;
								}	
							}


							// Header checks are skipped while row errors exist, so header problems
							// surface only after the rows have been corrected.
							if (ErrorIsOccurred)
								return false;

							// Every check from here on appends its own 51155 error and keeps going
							// instead of returning, so all missing settings are reported together.
							if (_BuyerID<1)
							{
								ActiveDatabase.ErrorAdd(	
											51155,
											"",
											TransactionsIDMessage("<T>Buyer</T>\n BuyerID=0."),
											"",
											ErrorTypeENUM.ErrorType_Error,
											Path.GetFileName(Assembly.GetExecutingAssembly().Location),
											this.GetType().Name,
											"CheckInputsForTransaction",
											"JaldaDor",
											0);

								ErrorIsOccurred=true;
							}


							// The account checks prefix their message with CheckPars() because
							// these IDs come from system parameters rather than from user input on
							// the document.
							if (_OA_ParentForBuyerAccountsID<1)
							{
								ActiveDatabase.ErrorAdd(	
											51155,
											"",
											CheckPars()+TransactionsIDMessage("<T>Parent account for buyer</T>\n _OA_ParentForBuyerAccountsID=0."),
											"",
											ErrorTypeENUM.ErrorType_Error,
											Path.GetFileName(Assembly.GetExecutingAssembly().Location),
											this.GetType().Name,
											"CheckInputsForTransaction",
											"JaldaDor",
											0);

								ErrorIsOccurred=true;
							}
							
							if (_OA_IncomesAccountForSupplyID<1)
							{
								ActiveDatabase.ErrorAdd(	
											51155,
											"",
											CheckPars()+TransactionsIDMessage("<T>Incomes account for supply</T>\n _OA_IncomesAccountForSupplyID =0."),
											"",
											ErrorTypeENUM.ErrorType_Error,
											Path.GetFileName(Assembly.GetExecutingAssembly().Location),
											this.GetType().Name,
											"CheckInputsForTransaction",
											"JaldaDor",
											0);
								
								ErrorIsOccurred=true;
							}

							if (_OA_IncomesAccountForZeroVATID<1)
							{
								ActiveDatabase.ErrorAdd(	
											51155,
											"",
											CheckPars()+TransactionsIDMessage("<T>Incomes account for zero VAT supply</T>\n _OA_IncomesAccountForZeroVATID =0."),
											"",
											ErrorTypeENUM.ErrorType_Error,
											Path.GetFileName(Assembly.GetExecutingAssembly().Location),
											this.GetType().Name,
											"CheckInputsForTransaction",
											"JaldaDor",
											0);
								ErrorIsOccurred=true;
							}

							if (_OA_IncomesAccountForUntaxedID<1)
							{
								ActiveDatabase.ErrorAdd(	
											51155,
											"",
											CheckPars()+TransactionsIDMessage("<T>Incomes account for untaxed supply</T>\n _OA_IncomesAccountForUntaxedID =0."),
											"",
											ErrorTypeENUM.ErrorType_Error,
											Path.GetFileName(Assembly.GetExecutingAssembly().Location),
											this.GetType().Name,
											"CheckInputsForTransaction",
											"JaldaDor",
											0);
								ErrorIsOccurred=true;
							}


							if (_OA_ExpenseAccountForFreeSupplyID<1)
							{
								ActiveDatabase.ErrorAdd(	
											51155,
											"",
											CheckPars()+TransactionsIDMessage("<T>Incomes account for free supply</T>\n _OA_ExpenseAccountForFreeSupplyID =0."),
											"",
											ErrorTypeENUM.ErrorType_Error,
											Path.GetFileName(Assembly.GetExecutingAssembly().Location),
											this.GetType().Name,
											"CheckInputsForTransaction",
											"JaldaDor",
											0);
								ErrorIsOccurred=true;
							}

							// The write-off, VAT and excise accounts are needed only when the row
							// pass found goods, assets, positive VAT or positive excise. For
							// example, a document with only untaxed service rows needs none of
							// them.
							if (ItemsInvolvedFlag && OA_ExpenseForWriteOffAccountsID<1)
							{
								ActiveDatabase.ErrorAdd(	
											51155,
											"",
											CheckPars()+TransactionsIDMessage("<T>Expense account for item write off</T>\n OA_ExpenseForWriteOffAccountsID=0."),
											"",
											ErrorTypeENUM.ErrorType_Error,
											Path.GetFileName(Assembly.GetExecutingAssembly().Location),
											this.GetType().Name,
											"CheckInputsForTransaction",
											"JaldaDor",
											0);
											
								ErrorIsOccurred=true;
							}

							if (AssetsInvolvedFlag && _OA_ExpenseAccountForFixedAssetWriteOffID<1)
							{
								ActiveDatabase.ErrorAdd(	
											51155,
											"",
											CheckPars()+TransactionsIDMessage("<T>Expense account for fixed asster write off</T>\n OA_ExpenseAccountForFixedAssetWriteOffID=0."),
											"",
											ErrorTypeENUM.ErrorType_Error,
											Path.GetFileName(Assembly.GetExecutingAssembly().Location),
											this.GetType().Name,
											"CheckInputsForTransaction",
											"JaldaDor",
											0);
								ErrorIsOccurred=true;
							}

							if (VATFlag &&	OA_PayableVATAccountsID<1)
							{
								ActiveDatabase.ErrorAdd(	
											51155,
											"",
											CheckPars()+TransactionsIDMessage("<T>Payable VAT account</T>\n VATSpecifiedFlag=0."),
											"",
											ErrorTypeENUM.ErrorType_Error,
											Path.GetFileName(Assembly.GetExecutingAssembly().Location),
											this.GetType().Name,
											"CheckInputsForTransaction",
											"JaldaDor",
											0);

								ErrorIsOccurred=true;
							}
							
							if (ExciseFlag &&	OA_PayableExciseAccountsID<1)
							{
								ActiveDatabase.ErrorAdd(	
											51155,
											"",
											CheckPars()+TransactionsIDMessage("<T>Payable excise account</T>\n OA_PayableExciseAccountsID=0."),
											"",
											ErrorTypeENUM.ErrorType_Error,
											Path.GetFileName(Assembly.GetExecutingAssembly().Location),
											this.GetType().Name,
											"CheckInputsForTransaction",
											"JaldaDor",
											0);
								ErrorIsOccurred=true;
							}

							// Reached after at least one header check has failed, since a row
							// error would already have returned false above.
							if (ErrorIsOccurred)
								return false;
							       
							return true;
							}

		private string	CheckPars() {return "<T>Check the system parameters!</T>\n";}	
		/// <summary>
		/// Builds an optional first line followed by the transaction reference. For example, prefix
		/// "X" with _ID 5 gives "X\nOA_TransactionsID [5] ". With an empty prefix and _ID 0 the
		/// result is an empty string.
		/// </summary>
		private string	TransactionsIDMessage(string PrefixString="") 
						{
							return 	((PrefixString=="")?"":PrefixString+"\n")+
									((_ID==0)?"":"OA_TransactionsID ["+_ID.ToString()+"] "); 
						}
		/// <summary>
		/// The row number is the row's 1-based position in its own table, so the third row prints
		/// "[3]". The managerial-entry ID is added only when it is non-zero, and the transaction ID
		/// only when _ID is non-zero.
		/// </summary>
		private string	TransactionsID_AndManagerialEntryIndexMessage(DataRow CurrentRow, string PrefixString="") 
						{

							int IndexInt=(CurrentRow.Table.Rows.IndexOf(CurrentRow)+1);
							return ((PrefixString=="")?"":PrefixString+"\n")+
									"<T>Row number</T> ["+IndexInt.ToString()+"]\n"+
									((MyORIS_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString())==0)?
												"":
												"OA_ManagerialEntriesID ["+CurrentRow["OA_ManagerialEntriesID"].ToString()+"]")+
									((_ID==0)?"":" OA_TransactionsID ["+_ID.ToString()+"] ");
						}

		/// <summary>
		/// Does nothing while IgnoreResetPrices is set. The Before event is raised only when there
		/// is a subscriber and ItemsView has rows, and a cancel returns before any state changes.
		/// Otherwise the method stores the reason and the new price type, rewrites the keys of rows
		/// that have a stock unit, and recalculates the totals.
		/// </summary>
		public void		ResetPrices(int NewOA_SalePriceTypesID, SalePriceChangingReasonENUM pSalePriceChangingReason)
						{
						if (IgnoreResetPrices) return;

						if (BeforeSupplyResetPrices!=null)
							{
							int		RowsCountInt=ItemsView.Rows.Count;	
							if (RowsCountInt!=0)
								{

								bool										CancelFlag=false;
								// Cancel starts as false, and a handler vetoes the reset by
								// setting Cancel on these args.
								BeforeSupplyResetPricesEventArgs	MyEventArgs = new BeforeSupplyResetPricesEventArgs(CancelFlag, pSalePriceChangingReason);

								OnBeforeSupplyResetPrices(MyEventArgs);
				
								if (MyEventArgs.Cancel)
									return ;
								}
							}
						// The reason and the price type are stored before the row loop, so any
						// column-change logic triggered by the writes below sees the new values.
						SalePriceChangingLastReason=pSalePriceChangingReason;

						_OA_SalePriceTypesID=NewOA_SalePriceTypesID;
						
						int			OA_StockUnitsIDInt;
						// The values written back are each row's own item and stock-unit IDs,
						// parsed to int. Rows with no stock unit (ID 0) are left untouched.
						foreach (DataRow Row in ItemsView.Rows)
							{
							OA_StockUnitsIDInt=MyORIS_Tools.GetIntValue(Row["OA_StockUnitsID"].ToString());
							if (OA_StockUnitsIDInt!=0)
								{
								Row["OA_ItemsID"]=	MyORIS_Tools.GetIntValue(Row["OA_ItemsID"].ToString());
								Row["OA_StockUnitsID"]=	OA_StockUnitsIDInt;
								}
							}
						CalculateTotals();

						}

				/// <summary>
				/// Calls GetUnitCost on every item row, passing -1 for both the lot and the stock
				/// arguments, which are labelled LotID and Stock.
				/// </summary>
				public void		ResetUnitCosts() 
		{
			foreach (DataRow Row in ItemsView.Rows)
			{
				GetUnitCost	(
						Row,
						-1,	//LotID
						-1	//Stock
						);
			}

		}

		#endregion

	/// <summary>
	/// Updates the VAT reference on an existing transaction. If the ID lookup returns an empty
	/// string, the method returns false without issuing the UPDATE. Otherwise it returns the result
	/// of RunSQLCommand, executed within the database's current CE or server transaction.
	/// </summary>
	public bool
					SetVAT(	DataBase	pActiveDatabase,
							int			OA_TransactionsID, 
							int			RS_VAT_ID,
							string		RS_VAT_Number)
					{

					string		Field_String=MyORIS_Tools.GetValue(	"[OA_TransactionsID]", 
																"[OA_Transactions]", 
																" WHERE [OA_TransactionsID]="+OA_TransactionsID.ToString(), 
																pActiveDatabase.DBCeConnection,
																pActiveDatabase.DBConnection,
																pActiveDatabase.ConnectionTimeout, 
																pActiveDatabase.oCeTrans,
																pActiveDatabase.oTrans);
						
					if (Field_String=="")
						return false;


					// The IDs are ints and are inserted directly into the SQL. Single quotes in
					// the number are doubled to keep the N'' literal intact, so A'1 becomes
					// N'A''1'.
					string			SQLCommandString1=  "UPDATE [OA_Transactions] SET [RS_VAT_ID]="+RS_VAT_ID.ToString()+
															",[RS_VAT_Number]=N'"+RS_VAT_Number.Replace("'","''")+"'"+
														" WHERE [OA_TransactionsID]="+OA_TransactionsID.ToString();

					bool		IsResultInt=MyORIS_Tools.RunSQLCommand(SQLCommandString1,
																		pActiveDatabase.DBCeConnection,
																		pActiveDatabase.DBConnection,
																		pActiveDatabase.ConnectionTimeout,
																		true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

					return IsResultInt; 

					}
	#region Public methods
	/// <summary>
	/// Follows the same lookup-then-update pattern as SetVAT, but writes the waybill ID and number.
	/// </summary>
	public bool		SetWaybill(	DataBase	pActiveDatabase,
								int			OA_TransactionsID, 
								int			RS_Waybill_ID,
								string		RS_Waybill_Number)
					{

					string		Field_String=MyORIS_Tools.GetValue(	"[OA_TransactionsID]", 
																"[OA_Transactions]", 
																" WHERE [OA_TransactionsID]="+OA_TransactionsID.ToString(), 
																pActiveDatabase.DBCeConnection,
																pActiveDatabase.DBConnection,
																pActiveDatabase.ConnectionTimeout, 
																pActiveDatabase.oCeTrans,
																pActiveDatabase.oTrans);
						
					if (Field_String=="")
						return false;


					string			SQLCommandString1=  "UPDATE [OA_Transactions] SET [RS_Waybill_ID]="+RS_Waybill_ID.ToString()+
															",[RS_Waybill_Number]=N'"+RS_Waybill_Number.Replace("'","''")+"'"+
														" WHERE [OA_TransactionsID]="+OA_TransactionsID.ToString();

					bool		IsResultInt=MyORIS_Tools.RunSQLCommand(SQLCommandString1,
																		pActiveDatabase.DBCeConnection,
																		pActiveDatabase.DBConnection,																		
																		pActiveDatabase.ConnectionTimeout,
																		true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

					return IsResultInt; 

					}
	#endregion

	#region Public methods
	/// <summary>
	/// Follows the same lookup-then-update pattern as SetVAT, but writes the tax document ID and
	/// number.
	/// </summary>
	public bool		SetTaxDocument(	DataBase	pActiveDatabase,
									int			OA_TransactionsID, 
									int			RS_TaxDocument_ID,
									string		RS_TaxDocument_Number)
					{

					string		Field_String=MyORIS_Tools.GetValue(	"[OA_TransactionsID]", 
																"[OA_Transactions]", 
																" WHERE [OA_TransactionsID]="+OA_TransactionsID.ToString(), 
																pActiveDatabase.DBCeConnection,
																pActiveDatabase.DBConnection,
																pActiveDatabase.ConnectionTimeout, 
																pActiveDatabase.oCeTrans,
																pActiveDatabase.oTrans);
						
					if (Field_String=="")
						return false;


					string			SQLCommandString1=  "UPDATE [OA_Transactions] SET [RS_TaxDocument_ID]="+RS_TaxDocument_ID.ToString()+
															",[RS_TaxDocument_Number]=N'"+RS_TaxDocument_Number.Replace("'","''")+"'"+
														" WHERE [OA_TransactionsID]="+OA_TransactionsID.ToString();

					bool		IsResultInt=MyORIS_Tools.RunSQLCommand(SQLCommandString1,
																		pActiveDatabase.DBCeConnection,
																		pActiveDatabase.DBConnection,
																		pActiveDatabase.ConnectionTimeout,
																		true, pActiveDatabase.oCeTrans, pActiveDatabase.oTrans);

					return IsResultInt; 

					}
	#endregion



	#region Products, props
	/// <summary>
	/// The constructor body is empty. Every field shown above is set up by its initialiser instead.
	/// </summary>
	public SupplyOperation(){}
	#endregion

	/// <summary>
	/// _Rate ends up holding MyCurrency.CurrencyRate, read after GetRate has run for the given
	/// currency value, _DocumentDate and ActiveDatabase.
	/// </summary>
	private	void	GetCurrencyRate(string NewValue)
		{
		_Rate=MyCurrency.GetRate(NewValue,_DocumentDate,ActiveDatabase);
		_Rate=MyCurrency.CurrencyRate;
		}

	/// <summary>
	/// Reads the IsClosed column of the given price type inside the active transaction and converts
	/// it with GetBooleanValue.
	/// </summary>
	private	bool	IsSalePriceTypeClosed(int pOA_SalePriceTypesID) 
					{
					return (MyORIS_Tools.GetBooleanValue(MyORIS_Tools.GetValue(	"[IsClosed]", 
																				"OA_SalePriceTypes", 
																				"WHERE [OA_SalePriceTypesID]="+pOA_SalePriceTypesID.ToString(),
																				ActiveDatabase.DBCeConnection,
																				ActiveDatabase.DBConnection,
																				ActiveDatabase.CommandTimeout,
																				ActiveDatabase.oCeTrans,
																				ActiveDatabase.oTrans)));
					}

	/// <summary>
	/// For rows with an item, the rate is computed by GenerateVATRate from the owner's VAT type,
	/// the item's VAT type and the debtor/creditor's VAT type. For rows without an item, the rate
	/// is VATRate only when all three types are 0. For example, a debtor/creditor VAT type of 1
	/// gives 0.
	/// </summary>
	public	void	RecalculateVATRate()
					{
						foreach (DataRow CurrentRow in ItemsView.Rows)
						{
							if (MyORIS_Tools.GetIntValue(CurrentRow["OA_ItemsID"].ToString())!=0)
							{
								CurrentRow["VATRate"]=GenerateVATRate(	_OwnerVATType,
																		MyORIS_Tools.GetIntValue(CurrentRow["Item VAT type"].ToString()),
																		_DebitorCreditorVATType
																	);
							}
							else
							{
								CurrentRow["VATRate"]=(OwnerVATType==0 && MyORIS_Tools.GetIntValue(CurrentRow["RS item VAT type"].ToString())==0 && DebitorCreditorVATType==0)?VATRate:0;
							}
						}
					
					}
	}
		
	/// <summary>
	/// Handler signature used by the BeforeSupplyResetPrices event raised in ResetPrices.
	/// </summary>
	public delegate void BeforeSupplyResetPricesEventHandler(object sender, BeforeSupplyResetPricesEventArgs e);

	/// <summary>
	/// Passed to handlers before prices are reset. A handler sets Cancel to stop the reset and
	/// reads ResetSalePriceReason to learn why the reset is happening.
	/// </summary>
	public class BeforeSupplyResetPricesEventArgs : EventArgs 
		{
		private	SalePriceChangingReasonENUM		_ResetSalePriceReason=SalePriceChangingReasonENUM.None;
		private	bool							_Cancel;
		public BeforeSupplyResetPricesEventArgs(bool Cancel, SalePriceChangingReasonENUM	ResetSalePriceReason) 
							{
								_Cancel=Cancel;
								_ResetSalePriceReason=ResetSalePriceReason;
							}
		
		/// <summary>
		/// Writable so that a handler can veto the reset. ResetPrices reads this value once all
		/// handlers have run.
		/// </summary>
		public bool 	Cancel
							{
							get {return _Cancel;}
							set {_Cancel=value;}		 
							}
		
		/// <summary>
		/// Read-only, set once through the constructor. It defaults to None when nothing else is
		/// supplied.
		/// </summary>
		public 	SalePriceChangingReasonENUM		ResetSalePriceReason
							{
							get {return _ResetSalePriceReason;}	 
							}




		}
}
