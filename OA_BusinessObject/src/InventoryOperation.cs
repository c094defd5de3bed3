/*
 * Keeps the header of an inventory operation in step with the database and with its item rows.
 * Each reference pair (cost centre, currency, status and several accounts) can be set either by id
 * or by name; the setter looks the other half up through MyORIS_Tools, using the connections,
 * timeout and open transactions held by ActiveDatabase. Changes that affect pricing go to
 * ResetPrices with a SalePriceChangingReasonENUM value saying why; these are cost centre,
 * currency, rate, document date, owner VAT type and buyer price type. The document date also picks
 * the document number, based on UpdateAction and the values captured in InitDocumentDate and
 * InitDocumentNumber. ActiveDatabase and the helper objects must be ready before any setter runs,
 * and Dispose detaches the ItemsView handlers before releasing the helpers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using GalmeBex;

namespace OA_BusinessObject
{
	/// <summary>
	/// Класс оперций с основными средствами
	/// </summary>	
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class InventoryOperation: IDisposable
	{
	#region Constants	
        /// <summary>
        /// Значение для расчета VAT
        /// </summary>
        private const int VATRate = 18;	
	#endregion
	#region Events
		#region BeforeInventoryResetPrices
		/// <summary>
		/// Backing delegate for BeforeInventoryResetPrices. The custom add and remove accessors
		/// change it with compare-and-swap instead of a lock, and OnBeforeInventoryResetPrices
		/// reads it to raise the event.
		/// </summary>
		private BeforeInventoryResetPricesEventHandler mBeforeInventoryResetPrices;
        /// <summary>
        /// Возникает перед перещетом цен
        /// </summary>
        public event BeforeInventoryResetPricesEventHandler BeforeInventoryResetPrices
        {
            // The accessors are hidden from COM even though the class is COM-visible, so COM
            // clients do not see add and remove methods for this event.
            [System.Runtime.InteropServices.ComVisible(false)]
            add
            {
                // Takes a snapshot of the current invocation list. The loop builds a new combined
                // delegate from that snapshot and publishes it only if the field still holds the
                // snapshot.
                BeforeInventoryResetPricesEventHandler handler1 = mBeforeInventoryResetPrices;
                BeforeInventoryResetPricesEventHandler handler2;
                do
                {
                    // On a retry, handler1 holds whatever another thread stored in the meantime.
                    // That becomes the new base, so a subscriber added at the same time is not
                    // lost.
                    handler2 = handler1;
                    BeforeInventoryResetPricesEventHandler handler3 = (BeforeInventoryResetPricesEventHandler)System.Delegate.Combine(handler2, value);
                    // CompareExchange returns the value the field had before the call. If that
                    // equals handler2, the swap happened and the loop ends. Otherwise another
                    // thread got in first and the combine is repeated.
                    handler1 = System.Threading.Interlocked.CompareExchange(ref mBeforeInventoryResetPrices, handler3, handler2);
                } while (handler1 != handler2);
            }

            // Hidden from COM for the same reason as the add accessor.
            [System.Runtime.InteropServices.ComVisible(false)]
            remove
            {
                // Uses the same snapshot-and-retry pattern as add, but with Delegate.Remove.
                // Removing a handler that was never added leaves the list unchanged, so the swap
                // succeeds with an equal delegate.
                BeforeInventoryResetPricesEventHandler handler1 = mBeforeInventoryResetPrices;
                BeforeInventoryResetPricesEventHandler handler2;
                do
                {
                    handler2 = handler1;
                    // Delegate.Remove takes out the last matching entry. If a handler was added
                    // twice, one removal leaves one copy subscribed.
                    BeforeInventoryResetPricesEventHandler handler3 = (BeforeInventoryResetPricesEventHandler)System.Delegate.Remove(handler2, value);
                    // This is the same compare-and-swap as in add. The loop repeats until no other
                    // thread changed the field between the read and the swap.
                    handler1 = System.Threading.Interlocked.CompareExchange(ref mBeforeInventoryResetPrices, handler3, handler2);
                } while (handler1 != handler2);
            }
        }

        /// <summary>
        /// Метод, вызывающий событие BeforeInventoryResetPrices
        /// </summary>
		protected virtual void OnBeforeInventoryResetPrices(BeforeInventoryResetPricesEventArgs e)
		{
			// The event is raised with this object as sender. When nobody has subscribed, the call
			// does nothing.
			if (mBeforeInventoryResetPrices != null) mBeforeInventoryResetPrices(this, e);
		}
		#endregion
	#endregion
		
	#region Variables and Properties
			/// <summary>
			/// Source of both connection types (SQL Server CE and SQL Server), the command timeout
			/// and both transaction objects. Every lookup in the property setters passes all of
			/// these, so the field must be assigned before any setter is used.
			/// </summary>
			private DataBase ActiveDatabase;

        /// <summary>
        /// Операция сохранения новой операции, или изменения сохраненной операции
        /// </summary>
        public ActionTypeENUM UpdateAction;
        /// <summary>
        /// Указывает на индекс изменения цен с учетом скидки
        /// </summary>
        public SalePriceChangingReasonENUM SalePriceChangingLastReason;
        
		#region Документальная проверка введенных значений
			private bool _DocumentalConfirm;
			#endregion

			#region ID
			private int _ID;
			#endregion

			#region OA_CostCentreID
			private int _OA_CostCentreID;
			#endregion

			#region CostCentreName 
			private string _CostCentreName;
			#endregion

			#region OA_StatusID 
			private int _OA_StatusID;
			#endregion

			#region Status 
			private string _Status;
			#endregion

			#region OA_CurrenciesID 
			private int _OA_CurrenciesID;
			#endregion

			#region Currency 
			private string _Currency;
			#endregion

			#region OwnerVATType
			private int _OwnerVATType;
			#endregion

			#region OrderDate 
			/// <summary>
			/// Public field with no side effects. Unlike DocumentDate, setting it does not renumber
			/// the document or refresh the rate.
			/// </summary>
			public DateTime OrderDate;
			#endregion

			#region ReflectInformationInEntries 
			public bool ReflectInformationInEntries;
			#endregion

			#region DocumentDate 		
			private DateTime _DocumentDate;
			/// <summary>
			/// Date of the operation as loaded. On update, the DocumentDate setter compares the new
			/// year with this one to decide whether to restore InitDocumentNumber.
			/// </summary>
			private DateTime InitDocumentDate;
			/// <summary>
			/// Number of the operation as loaded. It is restored when an edited operation's date
			/// moves back into InitDocumentDate's year.
			/// </summary>
			private int InitDocumentNumber;

			#endregion

			#region Supplier 
			public String Supplier;
			#endregion

			#region Rate 
			/// <summary>
			/// Current exchange rate. The currency and date setters refresh it through
			/// GetCurrencyRate and compare it with the previous value to decide whether prices must
			/// be recalculated.
			/// </summary>
			private double _Rate;			
			/// <summary>
			/// When true, changing the date keeps the current rate instead of fetching a new one.
			/// Clearing it through IsRateFixed fetches the rate again at once.
			/// </summary>
			private bool _IsRateFixed;
			#endregion

			#region OA_ParentForResponsiblePersonsID 
			private int _OA_ParentForResponsiblePersonsID;
			#endregion

			#region ParentForResponsiblePerson 
			private string _ParentForResponsiblePerson;
			#endregion

			#region OA_IncomesAccountForSupplyID 
			private int _OA_IncomesAccountForSupplyID;
			#endregion

			#region IncomesAccountForSupply 
			private string _IncomesAccountForSupply;
			#endregion
			
			#region OA_NonOperatingProfitAccountID 
			private int _OA_NonOperatingProfitAccountID;
			#endregion

			#region NonOperatingProfitAccount 
			private string _NonOperatingProfitAccount;
			#endregion

			#region OA_ProfitTaxPayableAccountID 
			private int _OA_ProfitTaxPayableAccountID;
			#endregion

			#region ProfitTaxPayableAccount 
			private string _ProfitTaxPayableAccount;
			#endregion

			#region OA_CorrespondentExpenseAccountID 
			private int _OA_CorrespondentExpenseAccountID;
			#endregion

			#region CorrespondentExpenseAccount 
			private string _CorrespondentExpenseAccount;
			#endregion

			#region OA_IncomesAccountForZeroVATID 
			private int _OA_IncomesAccountForZeroVATID;
			#endregion

			#region IncomesAccountForZeroVAT 
			private string _IncomesAccountForZeroVAT;
			#endregion

			#region OA_IncomesAccountForUntaxedID 
			private int _OA_IncomesAccountForUntaxedID;
			#endregion

			#region IncomesAccountForUntaxed 
			private string _IncomesAccountForUntaxed;
			#endregion

			#region OA_ExpenseForWriteOffAccountsID 
			private int _OA_ExpenseForWriteOffAccountsID;
			#endregion

			#region ExpenseForWriteOffAccount 
			private string _ExpenseForWriteOffAccount;
			#endregion

			#region OA_PayableVATAccountsID 
			private int _OA_PayableVATAccountsID;
			#endregion

			#region PayableVATAccount 
			private string _PayableVATAccount;
			#endregion

			#region OA_PayableExciseAccountsID 
			private int _OA_PayableExciseAccountsID;
			#endregion

			#region PayableExciseAccount 
			private string _PayableExciseAccount;
			#endregion

			#region OA_ExpenseAccountForFixedAssetWriteOffID 
			private int _OA_ExpenseAccountForFixedAssetWriteOffID;
			#endregion

			#region ExpenseAccountForFixedAssetWriteOff 
			private string _ExpenseAccountForFixedAssetWriteOff;
			#endregion

			#region Amount 
			/// <summary>
			/// Read-only from outside through Amount. Only this class can change it.
			/// </summary>
			private double _Amount;
			#endregion

			#region VAT 
			private double _VAT;
			#endregion

			#region Excise 
			private double _Excise;
			#endregion

			#region TransactionTypesID
			public int OA_TransactionTypesID;
			#endregion

			#region OA_SalePriceTypesID
			private int _OA_SalePriceTypesID;
			#endregion

			#region SalePriceType
			private string _SalePriceType;
			#endregion

			#region DocumentComment 
			public string DocumentComment;
			#endregion

            #region DocumentNumber
			private int _DocumentNumber;
			#endregion
			
			#region TransactionDocumentNumber
			private string _TransactionDocumentNumber;
			#endregion
			
			#region DataSet
			public DataSet ListDataSet;
			#endregion
		

			private GalmeBex.ORIS_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForList;

			#region WorkingDataTableForList
			private DataTable[] WorkingDataTableForList;
			#endregion
			
			#region DB SQL SQLCE 
			/// <summary>
			/// One adapter per supported engine, matching the two connection types ActiveDatabase
			/// supplies.
			/// </summary>
			private SqlDataAdapter DBSqlDataAdapter;
			private SqlCeDataAdapter DBCeSqlCeDataAdapter;
			#endregion
			
			#region ItemDT
			DataTable ItemDT;
			#endregion
			
			#region IsExternalDBTransaction
			#pragma warning disable 414
			private bool IsExternalDBTransaction;
			#pragma warning restore 414
			#endregion
						
			#region Выброс события изменения итоговых сумм
			private TotalsChange mTotalsChange;
			#endregion

			private bool ResetingFlag;
		
		#endregion
		

		#region Dispose
        /// <summary>
        /// .Net implemented property
        /// </summary>
        public void Dispose()
        {
            // Passes true so the managed helpers are released as well. SuppressFinalize then
            // removes this object from the finalization queue.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// посвобождение ресурсов
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed objects are only touched when called from Dispose(), not from a finalizer.
            if (disposing)
            {

                if (ItemsView != null)
                {
                    // The handlers are detached before ItemsView is dropped, so the table no
                    // longer calls into this object. Each -= builds a new delegate, but delegates
                    // with the same target and method compare equal, so the subscribed handler is
                    // removed.
                    this.ItemsView.TableNewRow -= new System.Data.DataTableNewRowEventHandler(this.OnTableNewRow);
                    this.ItemsView.ColumnChanging -= new System.Data.DataColumnChangeEventHandler(this.OnColumnChanging);
                    this.ItemsView.RowDeleted -= new System.Data.DataRowChangeEventHandler(this.OnRowDelete);
                }
                // Clearing the table references lets the data become collectable even if this
                // object itself stays reachable.
                this.WorkingDataTableForList = null;
                this.WorkingDataTable = null;
                this.WorkingDataTableForParent = null;
                this.DataTableForCheckProps = null;
                this.DataTable_ = null;
                this.ItemsView = null;
                this.ItemsDataTable = null;
                this.AccountDatatable = null;
                this.ItemDT = null;
                this.ListDataSet = null;
				
                // Releases the helper business objects this operation created. These calls assume
                // every helper was constructed, since none is checked for null.
                MyORIS_Tools.Dispose();
                MyAccountBalances.Dispose();
                MyAccount.Dispose();
                MyCurrency.Dispose();
                MyItem.Dispose();
                MyFixedAssets.Dispose();
                BOTransaction.Dispose();
                MyDebitorCreditor.Dispose();
                MyOwner.Dispose();
                MyTools.Dispose();
				MyParameters.Dispose();

                MyOwner.Dispose();
                MyTools.Dispose();
            }
        }
		#endregion

		#region Properties

			#region OA_CostCentreID
            /// <summary>
            /// [OA_CostCentreID]
            /// </summary>
            public int OA_CostCentreID
            {
                get { return _OA_CostCentreID; }
                // Sets the cost centre by id and loads its name and default sale price type in one
                // query. The id is an int, so it goes into the SQL text without quoting. For
                // example, id 7 with Name "Store" and OA_SalePriceTypesID 3 stores 7 and "Store"
                // and calls ResetPriceForCostCentre(3).
                set
                {
                    DataTable t0 = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name],[OA_SalePriceTypesID] " +
                                                           "FROM [OA_CostCentre] WHERE [OA_CostCentreID]=" + value.ToString(), t0, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    // No matching row clears both the id and the name and still resets prices,
                    // with sale price type 0.
                    if (t0.Rows.Count > 0)
                    {
                        _OA_CostCentreID = value;
                        _CostCentreName = t0.Rows[0]["Name"].ToString();
                        ResetPriceForCostCentre(MyORIS_Tools.GetIntValue(t0.Rows[0]["OA_SalePriceTypesID"].ToString()));
                    }
                    else
                    {
                        _OA_CostCentreID = 0;
                        _CostCentreName = "";
                        ResetPriceForCostCentre(0);
                    }
                    t0 = null;
                }
            }
			#endregion

			#region CostCentreName
			/// <summary>
			/// Name-based counterpart of OA_CostCentreID. It looks up the id and sale price type by
			/// exact name. Single quotes are doubled so the name stays inside the N'...' literal;
			/// for example, O'Neil becomes O''Neil.
			/// </summary>
			public string CostCentreName
			{
			    get { return _CostCentreName; }
			    set
			    {
			        DataTable t0 = new DataTable();
			        MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CostCentreID],[OA_SalePriceTypesID] FROM [OA_CostCentre] WHERE [Name]=N'" + value.Replace("'", "''") + "'", t0, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
			        if (t0.Rows.Count > 0)
			        {
			            _OA_CostCentreID = MyORIS_Tools.GetIntValue(t0.Rows[0]["OA_CostCentreID"].ToString());
			            _CostCentreName = value;
			            ResetPriceForCostCentre(MyORIS_Tools.GetIntValue(t0.Rows[0]["OA_SalePriceTypesID"].ToString()));
			        }
			        else
			        {
			        	// This goes through the OA_CostCentreID property rather than the field, so
			        	// that setter's own lookup for id 0 and its price reset run before the
			        	// name is cleared here.
			        	OA_CostCentreID=0;
			            _CostCentreName = "";
			            ResetPriceForCostCentre(0);
			        }
			        t0 = null;
			    }
			}




			/// <summary>
			/// Tags the price reset with the CostCentre reason so handlers and the reset logic can
			/// tell why prices are being recalculated.
			/// </summary>
			private void ResetPriceForCostCentre(int pOA_SalePriceTypesID)
			{
	   	        ResetPrices(pOA_SalePriceTypesID, SalePriceChangingReasonENUM.CostCentre); 			
			}			
			#endregion
		
			#region OwnerVATType
            /// <summary>
            /// [Ownervatid]
            /// </summary>
            public int OwnerVATType
            {
                get { return _OwnerVATType; }
                // Prices are recalculated only when the value really changes. The current sale
                // price type is kept, and only the reason SupplierVATType is given.
                set
                {
                    if (_OwnerVATType != value)
                    {
                        _OwnerVATType = value;
                        ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.SupplierVATType);
                    }
                }
            }
			#endregion

			#region OA_CurrenciesID
            /// <summary>
            /// [OA_CurrenciesID]
            /// </summary>
            public int OA_CurrenciesID
            {
                get { return _OA_CurrenciesID; }
                // The old id and rate are captured before the lookup, so the checks after
                // GetCurrencyRate can tell whether anything relevant changed.
                set
                {
                    int oldOA_CurrenciesID = _OA_CurrenciesID;
                    double oldRate = _Rate;
                    DataTable t0 = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [Currency] " +
                                                           "FROM [OA_Currencies] WHERE [OA_CurrenciesID]=" + value.ToString(), t0, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (t0.Rows.Count > 0)
                    {
                        // The rate is refreshed before the id and name are stored. The comparison
                        // with oldRate below relies on this call updating _Rate.
                        GetCurrencyRate(t0.Rows[0]["Currency"].ToString());
                        _OA_CurrenciesID = value;
                        _Currency = t0.Rows[0]["Currency"].ToString();
                        // Prices are reset when the id changed, the rate changed, or any item row
                        // is priced in another currency. Setting the same currency again still
                        // resets prices if some item row is priced in another currency.
                        if (oldOA_CurrenciesID != _OA_CurrenciesID || oldRate != _Rate || ExistsItemInDiffCurrency())
                            ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.Currency);
                    }
                    else
                    if (value != 0)
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + "[OA_CurrenciesID]=" + value.ToString(), MyORIS_Tools.ErrorCommand,
                                            ErrorTypeENUM.ErrorType_Error,
                                            System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                            this.GetType().Name,
                                            "set property",
                                            "JaldaDor", 0);
                    t0 = null;
                }
            }

			#endregion

			#region Currency
            /// <summary>
            /// [Currency] 
            /// </summary>
            public string Currency
            {
                get { return _Currency; }
                // Name-based version of OA_CurrenciesID. It looks up the id by the currency name,
                // with quotes doubled, then refreshes the rate for the new name.
                set
                {
                    string oldCurrency = _Currency;
                    double oldRate = _Rate;

                    DataTable t0 = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_CurrenciesID] " +
                                                           "FROM [OA_Currencies] WHERE [Currency]=N'" + value.Replace("'", "''") + "'", t0, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (t0.Rows.Count > 0)
                    {
                        _OA_CurrenciesID = MyORIS_Tools.GetIntValue(t0.Rows[0]["OA_CurrenciesID"].ToString());

                        GetCurrencyRate(value);

                        _Currency = value;
                        // The same three triggers as the id setter: a different name, a different
                        // rate, or item rows priced in another currency.
                        if (oldCurrency != _Currency || oldRate != _Rate || ExistsItemInDiffCurrency())
                            ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.Currency);
                    }
                    else
                    if (value.Trim() != "")
                        ActiveDatabase.ErrorAdd(51190, "", RecordVisualizer() + " <T>Currency</T>=[" + value.ToString() + "]", MyORIS_Tools.ErrorCommand,
                                                ErrorTypeENUM.ErrorType_Error,
                                                System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                this.GetType().Name,
                                                "set property",
                                                "JaldaDor", 0);
                    t0 = null;
                }
            }

			#endregion

			#region DocumentDate
			/// <summary>
			/// Setting the date renumbers the document first, then refreshes the rate when the date
			/// changed. The number is computed from the new value before _DocumentDate is
			/// overwritten, so the year comparisons still see the old date.
			/// </summary>
			public DateTime DocumentDate
			{
				get	{return _DocumentDate;}
				set
				{

					DateTime oldDocumentDate= _DocumentDate;						
					// On insert, a date within the same year keeps the current number. Moving to
					// another year asks GetNewNumericDocumentNumber for a number in the new
					// value's year.
					if (UpdateAction==ActionTypeENUM.ActionType_Insert)// если операция на добавление
					{
						if (_DocumentDate.Year!=value.Year)
                            
                            DocumentNumber = GetNewNumericDocumentNumber(value);
					}
					else // если операция на обновление
					{
						// On update, returning to the loaded year restores the original number,
						// even after an earlier move to another year gave the document a new one.
						if (InitDocumentDate.Year==value.Year)
                            DocumentNumber = InitDocumentNumber;
						else
							DocumentNumber = GetNewNumericDocumentNumber(value);
					}
					
					
					_DocumentDate = value;
					
					// The rate is refreshed only when the date actually changed and the rate is
					// not fixed. A fixed rate keeps its value for any date.
					if (oldDocumentDate!=_DocumentDate)// если изменилась дата
						if (!_IsRateFixed)// и если курс не фиксированый
						{
						   double oldRate = _Rate;
						   GetCurrencyRate(_Currency);
						   // Besides a changed rate, item rows priced in another currency also
						   // force a reset, since their conversion depends on the date's rate.
						   if (oldRate != _Rate  ||  ExistsItemInDiffCurrency())
						      ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.CurrencyRate);
						}

				}
			}

			/// <summary>
			/// Returns true when at least one row of ItemsView has an ItemSalePriceOA_CurrenciesID
			/// different from the operation's currency. The filter is built from the int id, so no
			/// quoting is needed. An empty view returns false.
			/// </summary>
			private bool ExistsItemInDiffCurrency()
			{
				DataRow[] tDataRow =ItemsView.Select("[ItemSalePriceOA_CurrenciesID] <> "+_OA_CurrenciesID); // найдем строки с не той валютой
				if (tDataRow.Length!=0)
					return true;
				else
					return false;
			}
			#endregion

			#region Rate
			/// <summary>
			/// Manual rate entry. Assigning the same value does nothing; a different value
			/// recalculates prices with the CurrencyRate reason.
			/// </summary>
			public double Rate
			{
				get { return _Rate;}
				set
				{
				
					if (_Rate!=value)
					{
						_Rate = value;
                        ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.CurrencyRate);
                    }
				}
			}
			
			#endregion

			#region CurrencyRate
			/// <summary>
			/// Turning the flag on only stores it. Turning it off fetches the rate for the current
			/// currency and date at once and resets prices if the rate differs. Unlike the date and
			/// currency setters, item rows in another currency are not checked here.
			/// </summary>
			public bool IsRateFixed
			{
			    get { return _IsRateFixed; }
			    set
			    {
			        _IsRateFixed = value;
			        if (!value)
			        {
			            double oldRate = _Rate;
			            GetCurrencyRate(_Currency);
			            if (oldRate != _Rate)
			                ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.CurrencyRate);
			        }
			    }
			}			
			#endregion

			#region OA_SalePriceTypesID


            /// <summary>
            /// [ResetPriceForBuyer]
            /// </summary>
            /// <param name="pOA_SalePriceTypesID"></param>
            /// <param name="VATTypeCganged"></param>
            private void ResetPriceForBuyer(int pOA_SalePriceTypesID, bool VATTypeCganged)
            {
                // Chooses which sale price type the operation should use after the buyer or
                // receiver changes. The buyer's own type is used unless it is 0 or closed;
                // otherwise the cost centre's type is read from OA_CostCentre. At most one
                // ResetPrices call is made, because each reset is followed by return.
                if (pOA_SalePriceTypesID == 0 || IsSalePriceTypeClosed(pOA_SalePriceTypesID))// Если у проводки нет собственного типа цены или он "закрыт"
                {
                    // The cost centre's type is read fresh from the database rather than from a
                    // cached field, so it reflects the stored cost centre row for
                    // _OA_CostCentreID.
                    int cOA_SalePriceTypesID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("[OA_SalePriceTypesID]", "OA_CostCentre",
                                                                                              "WHERE [OA_CostCentreID]=" + _OA_CostCentreID.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    // Both branches switch to the cost centre's type when it differs from the
                    // current one, even if that type is 0 or closed. For example, buyer type 0,
                    // cost centre type 4 and current type 2 lead to ResetPrices(4,
                    // CostCentrePriceTypeSpecified) and a return.
                    if (cOA_SalePriceTypesID == 0 || IsSalePriceTypeClosed(cOA_SalePriceTypesID)) // то тогда берем тип цен подразделения.
                    {
                        if (OA_SalePriceTypesID != cOA_SalePriceTypesID)
                        {
                            ResetPrices(cOA_SalePriceTypesID, SalePriceChangingReasonENUM.CostCentrePriceTypeSpecified);
                            return;
                        }
                    }
                    else
                        if (OA_SalePriceTypesID != cOA_SalePriceTypesID)
                        {
                            ResetPrices(cOA_SalePriceTypesID, SalePriceChangingReasonENUM.CostCentrePriceTypeSpecified);
                            return;
                        }

                }
                else
                {

                    // The buyer has a usable type of its own. Switching to it is reported with the
                    // ChangingBuyerOrReceiver reason.
                    if (OA_SalePriceTypesID != pOA_SalePriceTypesID)
                    {
                        ResetPrices(pOA_SalePriceTypesID, SalePriceChangingReasonENUM.ChangingBuyerOrReceiver);
                        return;
                    }
                }

                // This is reached only when the price type did not change. A VAT payer change then
                // recalculates with the current type; for example, current type 4, chosen type 4
                // and VATTypeCganged true give ResetPrices(4, ChangingBuyerOrReceiverVATType).
                if (VATTypeCganged) //Если изменился тип плательщика НДС
                {
                    ResetPrices(_OA_SalePriceTypesID, SalePriceChangingReasonENUM.ChangingBuyerOrReceiverVATType);
                }
            }
		
			#endregion

			#region OA_StatusID
            /// <summary>
            /// [OA_StatusID]
            /// </summary>
            public int OA_StatusID
            {
                get { return _OA_StatusID; }
                // Loads the status name for the given id. An unknown id clears both fields, and
                // error 51190 is logged unless the id was 0.
                set
                {
                    DataTable t0 = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [Name] " +
                                                           "FROM [OA_Status] WHERE [OA_StatusID]=" + value.ToString(), t0, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (t0.Rows.Count > 0)
                    {
                        _OA_StatusID = value;
                        _Status = t0.Rows[0]["Name"].ToString();
                    }
                    else
                    {
                        _OA_StatusID = 0;
                        _Status = "";
                        if (value != 0)
                            ActiveDatabase.ErrorAdd(51190, "",
                                                    RecordVisualizer() + " [OA_StatusID]=" + value.ToString(), MyORIS_Tools.ErrorCommand,
                                                    ErrorTypeENUM.ErrorType_Error,
                                                    System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                    this.GetType().Name,
                                                    "set property",
                                                    "JaldaDor", 0);
                    }
                    t0 = null;

                }
            }
			#endregion

			#region Status
            /// <summary>
            /// [Status]
            /// </summary>
            public string Status
            {
                get { return _Status; }
                // Name-based lookup with quotes doubled. On a miss, the OA_StatusID setter runs
                // for 0 (its own lookup included), the name is cleared, and a non-empty name is
                // logged with error 51190.
                set
                {
                    DataTable t0 = new DataTable();
                    MyORIS_Tools.FillDataTableFromDatabase("SELECT [OA_StatusID] FROM [OA_Status] " +
                                                           "WHERE [Name]=N'" + value.Replace("'", "''") + "'", t0, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans);
                    if (t0.Rows.Count > 0)
                    {
                        _OA_StatusID = MyORIS_Tools.GetIntValue(t0.Rows[0]["OA_StatusID"].ToString());
                        _Status = value;
                    }
                    else
                    {
                        OA_StatusID = 0;
                        _Status = "";
                        if (value != "")
                            ActiveDatabase.ErrorAdd(51190, "",
                                                     RecordVisualizer() + " <T>Status</T>=[" + value + "]", MyORIS_Tools.ErrorCommand,
                                                     ErrorTypeENUM.ErrorType_Error,
                                                     System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                     this.GetType().Name,
                                                     "set property",
                                                     "JaldaDor", 0);
                    }
                    t0 = null;
                }
            }

			#endregion

			#region OA_ParentForResponsiblePersonsID
            /// <summary>
            /// [OA_ParentForResponsiblePersonsID]
            /// </summary>
            public int OA_ParentForResponsiblePersonsID
            {
                get { return _OA_ParentForResponsiblePersonsID; }
                // The id is zeroed first and kept only if the account text found for it is
                // non-empty. An id with no account text ends as 0 with empty text, and nothing is
                // logged.
                set
                {
                    _OA_ParentForResponsiblePersonsID = 0;

                    _ParentForResponsiblePerson = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (_ParentForResponsiblePerson != "")
                    {
                        _OA_ParentForResponsiblePersonsID = value;
                    }
                }

            }
			#endregion

			#region ParentForResponsiblePerson
            /// <summary>
            /// [ParentForResponsiblePerson]
            /// </summary>
            public string ParentForResponsiblePerson
            {
                get { return _ParentForResponsiblePerson; }
                // The id is resolved from the trimmed account text and written straight to the
                // field. The trimmed input is kept as the text even when no id was found, so "
                // 6010 " is stored as "6010".
                set
                {
                    _OA_ParentForResponsiblePersonsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    _ParentForResponsiblePerson = value.Trim();
                }
            }
			#endregion

			#region OA_IncomesAccountForSupplyID
            /// <summary>
            /// [OA_IncomesAccountForSupplyID]
            /// </summary>
            public int OA_IncomesAccountForSupplyID
            {
                get { return _OA_IncomesAccountForSupplyID; }
                // Same rule as the other account id setters: the id survives only when the account
                // text found for it is non-empty.
                set
                {
                    _OA_IncomesAccountForSupplyID = 0;

                    _IncomesAccountForSupply = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (_IncomesAccountForSupply != "")
                    {
                        _OA_IncomesAccountForSupplyID = value;
                    }

                }
            }
			#endregion

			#region IncomesAccountForSupply
            /// <summary>
            /// [IncomesAccountForSupply]
            /// </summary>
            public string IncomesAccountForSupply
            {
                get { return _IncomesAccountForSupply; }
                set
                {
                    // The lookup runs through the OA_IncomesAccountForSupplyID property, which
                    // replaces the text with the stored account. The next line then overwrites it
                    // with the trimmed input. An unknown account therefore leaves id 0 with the
                    // typed text.
                    OA_IncomesAccountForSupplyID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    _IncomesAccountForSupply = value.Trim();
                }
            }
			#endregion

			#region OA_NonOperatingProfitAccountID
            /// <summary>
            /// [OA_NonOperatingProfitAccountID]
            /// </summary>
            public int OA_NonOperatingProfitAccountID
            {
                get { return _OA_NonOperatingProfitAccountID; }
                // The id is cleared before the lookup, so a failed lookup cannot leave the
                // previous non-operating profit account's id paired with empty text.
                set
                {
                    _OA_NonOperatingProfitAccountID = 0;

                    _NonOperatingProfitAccount = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (_NonOperatingProfitAccount != "")
                    {
                        _OA_NonOperatingProfitAccountID = value;
                    }
                }

            }
			#endregion

			#region NonOperatingProfitAccount
            /// <summary>
            /// [NonOperatingProfitAccount]
            /// </summary>
            public string NonOperatingProfitAccount
            {
                get { return _NonOperatingProfitAccount; }
                set
                {
                    // The trimmed text is looked up for its OA_AccountsID, and the id setter runs
                    // before the trimmed input becomes the final text. The text is stored even
                    // when the id comes back 0.
                    OA_NonOperatingProfitAccountID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    _NonOperatingProfitAccount = value.Trim();
                }
            }
			#endregion

			#region OA_ProfitTaxPayableAccountID
            /// <summary>
            /// [OA_ProfitTaxPayableAccountID]
            /// </summary>
            public int OA_ProfitTaxPayableAccountID
            {
                get { return _OA_ProfitTaxPayableAccountID; }
                // Resolves the profit tax payable account's text from its id. The id is kept only
                // if that text is non-empty.
                set
                {
                    _OA_ProfitTaxPayableAccountID = 0;

                    _ProfitTaxPayableAccount = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (_ProfitTaxPayableAccount != "")
                    {
                        _OA_ProfitTaxPayableAccountID = value;
                    }
                }

            }
			#endregion

			#region ProfitTaxPayableAccount
            /// <summary>
            /// [ProfitTaxPayableAccount]
            /// </summary>
            public string ProfitTaxPayableAccount
            {
                get { return _ProfitTaxPayableAccount; }
                set
                {
                    // The order matters here: the id setter writes its own text first, and only
                    // then is the trimmed input assigned, so the input wins.
                    OA_ProfitTaxPayableAccountID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    _ProfitTaxPayableAccount = value.Trim();
                }
            }
			#endregion

			#region OA_CorrespondentExpenseAccountID
            /// <summary>
            /// [OA_CorrespondentExpenseAccountID]
            /// </summary>
            public int OA_CorrespondentExpenseAccountID
            {
                get { return _OA_CorrespondentExpenseAccountID; }
                // Id-to-text lookup for the correspondent expense account, following the same
                // zero-then-confirm pattern as the other account ids.
                set
                {
                    _OA_CorrespondentExpenseAccountID = 0;

                    _CorrespondentExpenseAccount = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (_CorrespondentExpenseAccount != "")
                    {
                        _OA_CorrespondentExpenseAccountID = value;
                    }
                }

            }
			#endregion

			#region CorrespondentExpenseAccount
            /// <summary>
            /// [CorrespondentExpenseAccount]
            /// </summary>
            public string CorrespondentExpenseAccount
            {
                get { return _CorrespondentExpenseAccount; }
                set
                {
                    // The name is trimmed both for the lookup and for the stored text. Spaces
                    // around the name therefore never reach the query or the field.
                    OA_CorrespondentExpenseAccountID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    _CorrespondentExpenseAccount = value.Trim();
                }
            }
			#endregion

			#region OA_IncomesAccountForZeroVATID
            /// <summary>
            /// [OA_IncomesAccountForZeroVATID]
            /// </summary>
            public int OA_IncomesAccountForZeroVATID
            {
                get { return _OA_IncomesAccountForZeroVATID; }
                // Keeps the zero-VAT income account id only when OA_Accounts yields non-empty text
                // for it.
                set
                {
                    _OA_IncomesAccountForZeroVATID = 0;

                    _IncomesAccountForZeroVAT = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (_IncomesAccountForZeroVAT != "")
                    {
                        _OA_IncomesAccountForZeroVATID = value;
                    }
                }

            }
			#endregion

			#region IncomesAccountForZeroVAT
            /// <summary>
            /// [IncomesAccountForZeroVAT]
            /// </summary>
            public string IncomesAccountForZeroVAT
            {
                get { return _IncomesAccountForZeroVAT; }
                set
                {
                    // Single quotes in the account text are doubled before it is placed inside the
                    // N'...' literal of the lookup.
                    OA_IncomesAccountForZeroVATID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    _IncomesAccountForZeroVAT = value.Trim();
                }
            }
			#endregion

			#region OA_IncomesAccountForUntaxedID
            /// <summary>
            /// [OA_IncomesAccountForUntaxedID] 
            /// </summary>
            public int OA_IncomesAccountForUntaxedID
            {
                get { return _OA_IncomesAccountForUntaxedID; }
                // An unknown or zero id leaves the untaxed income account as id 0, provided the
                // lookup returns empty text.
                set
                {
                    _OA_IncomesAccountForUntaxedID = 0;

                    _IncomesAccountForUntaxed = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (_IncomesAccountForUntaxed != "")
                    {
                        _OA_IncomesAccountForUntaxedID = value;
                    }
                }
            }
			#endregion

			#region IncomesAccountForUntaxed
            /// <summary>
            /// [IncomesAccountForUntaxed]
            /// </summary>
            public string IncomesAccountForUntaxed
            {
                get { return _IncomesAccountForUntaxed; }
                set
                {
                    // Resolves the untaxed income account id through the id property, then keeps
                    // the trimmed input as the displayed text.
                    OA_IncomesAccountForUntaxedID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    _IncomesAccountForUntaxed = value.Trim();
                }
            }
			#endregion

			#region OA_ExpenseForWriteOffAccountsID
            /// <summary>
            /// [OA_ExpenseForWriteOffAccountsID]
            /// </summary>
            public int OA_ExpenseForWriteOffAccountsID
            {
                get { return _OA_ExpenseForWriteOffAccountsID; }
                // The write-off expense account id is zeroed first, then restored only when
                // account text is found for it.
                set
                {
                    _OA_ExpenseForWriteOffAccountsID = 0;

                    _ExpenseForWriteOffAccount = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (_ExpenseForWriteOffAccount != "")
                    {
                        _OA_ExpenseForWriteOffAccountsID = value;
                    }
                }

            }
			#endregion

			#region ExpenseForWriteOffAccount
            /// <summary>
            /// [ExpenseForWriteOffAccount]
            /// </summary>
            public string ExpenseForWriteOffAccount
            {
                get { return _ExpenseForWriteOffAccount; }
                set
                {
                    // The text-to-id lookup goes through the OA_ExpenseForWriteOffAccountsID
                    // setter, so a second query reads the account text back before the trimmed
                    // input replaces it.
                    OA_ExpenseForWriteOffAccountsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    _ExpenseForWriteOffAccount = value.Trim();
                }
            }
			#endregion

			#region OA_PayableVATAccountsID
            /// <summary>
            /// [OA_PayableVATAccountsID]
            /// </summary>
            public int OA_PayableVATAccountsID
            {
                get { return _OA_PayableVATAccountsID; }
                // The payable VAT account id follows the same rule: it ends as either a confirmed
                // id with its account text, or 0.
                set
                {
                    _OA_PayableVATAccountsID = 0;

                    _PayableVATAccount = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (_PayableVATAccount != "")
                    {
                        _OA_PayableVATAccountsID = value;
                    }
                }
            }
			#endregion

			#region PayableVATAccount
            /// <summary>
            /// [PayableVATAccount]
            /// </summary>
            public string PayableVATAccount
            {
                get { return _PayableVATAccount; }
                set
                {
                    // The id comes from the trimmed account text; the text keeps the trimmed input
                    // even when no id matched.
                    OA_PayableVATAccountsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    _PayableVATAccount = value.Trim();
                }
            }
			#endregion

			#region OA_PayableExciseAccountsID
            /// <summary>
            /// [OA_PayableExciseAccountsID]
            /// </summary>
            public int OA_PayableExciseAccountsID
            {
                get { return _OA_PayableExciseAccountsID; }
                // The payable excise account id is kept only if its account text is non-empty.
                set
                {
                    _OA_PayableExciseAccountsID = 0;

                    _PayableExciseAccount = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (_PayableExciseAccount != "")
                    {
                        _OA_PayableExciseAccountsID = value;
                    }
                }
            }
			#endregion

			#region PayableExciseAccount
            /// <summary>
            /// [PayableExciseAccount]
            /// </summary>
            public string PayableExciseAccount
            {
                get { return _PayableExciseAccount; }
                set
                {
                    // Excise account text is resolved to an id through the id setter, and the
                    // trimmed input then overrides the text that setter loaded.
                    OA_PayableExciseAccountsID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    _PayableExciseAccount = value.Trim();
                }
            }
			#endregion

			#region OA_ExpenseAccountForFixedAssetWriteOffID
            /// <summary>
            /// [OA_ExpenseAccountForFixedAssetWriteOffID]
            /// </summary>
            public int OA_ExpenseAccountForFixedAssetWriteOffID
            {
                get { return _OA_ExpenseAccountForFixedAssetWriteOffID; }
                // The fixed-asset write-off expense account id is zeroed, then kept only when
                // OA_Accounts yields non-empty text for it.
                set
                {
                    _OA_ExpenseAccountForFixedAssetWriteOffID = 0;

                    _ExpenseAccountForFixedAssetWriteOff = MyORIS_Tools.GetStringValue(MyORIS_Tools.GetValue("Account", "OA_Accounts", "[OA_AccountsID]=" + value.ToString(), ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    if (_ExpenseAccountForFixedAssetWriteOff != "")
                    {
                        _OA_ExpenseAccountForFixedAssetWriteOffID = value;
                    }
                }

            }
			#endregion

			#region ExpenseAccountForFixedAssetWriteOff
            /// <summary>
            /// [ExpenseAccountForFixedAssetWriteOff]
            /// </summary>
            public string ExpenseAccountForFixedAssetWriteOff
            {
                get { return _ExpenseAccountForFixedAssetWriteOff; }
                set
                {
                    // This is the last of the text setters. It makes the same two queries (text to
                    // id, then id to text) before storing the trimmed input.
                    OA_ExpenseAccountForFixedAssetWriteOffID = MyORIS_Tools.GetIntValue(MyORIS_Tools.GetValue("OA_AccountsID", "OA_Accounts", "[Account]=N'" + value.Trim().Replace("'", "''") + "'", ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
                    _ExpenseAccountForFixedAssetWriteOff = value.Trim();
                }
            }
			#endregion
			
			#region Amount
            /// <summary>
            /// [Amount] 
            /// </summary>
			public double Amount {get{return _Amount;}}
			#endregion

			#region VAT
            /// <summary>
            /// [VAT]
            /// </summary>
			public double VAT {get{return _VAT;}}
			#endregion

			#region Excise
            /// <summary>
            /// [Excise]
            /// </summary>
			public double Excise {get{return _Excise;}}
			#endregion
		#endregion
	}
};
