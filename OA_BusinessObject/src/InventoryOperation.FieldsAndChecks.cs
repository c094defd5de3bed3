/*
 * Validates an inventory operation's item rows and the system account parameters before a
 * transaction is written, and resets or recalculates prices and VAT across those rows. The rows
 * live in ItemsView, and most methods walk every row, reading values through MyDORVOTRO_Tools
 * conversions keyed by column name. Validation logs each problem through ActiveDatabase.ErrorAdd
 * and reports success only when nothing was logged. The message helpers add a one-based row number
 * and the transaction ID held in _ID. ResetPrices first lets BeforeInventoryResetPrices
 * subscribers cancel, then stores the new price type, re-applies each row's item and recomputes
 * totals.
 */
using System;
using System.Data;
using GalmeBex;

namespace OA_BusinessObject
{
    public partial class InventoryOperation : IDisposable
    {
        private string GUID = "0E534767-98E6-452E-A872-406F2114FE0A";
        private DORVOTRO_Tools MyDORVOTRO_Tools = new DORVOTRO_Tools();
        private ORIS_Tools MyORIS_Tools = new ORIS_Tools();
        private DataTable DataTable_ = new DataTable();
        /// <summary>
        /// Callback shape for reporting recalculated totals, passed in the order amount, VAT,
        /// excise.
        /// </summary>
        public delegate void TotalsChange(double _Amount, double _VAT, double _Excise);
        private DataTable DataTableForCheckProps = new DataTable();

        /// <summary>
        /// Working rows of the operation. The checks, the price reset and the VAT recalculation all
        /// iterate these rows and read columns such as "OA_ItemsID", "Item type", "VAT" and
        /// "Amount".
        /// </summary>
        public DataTable ItemsView = new DataTable();
        public DataTable ItemsDataTable = new DataTable();

        public string OrderNumber = "";
        public double ProfitTaxRate = 15;

        private AccountBalances MyAccountBalances = new AccountBalances();
        private ItemsBalances MyItemsBalances = new ItemsBalances();

        private DPCCstruct MyDPCCstruct = new DPCCstruct();
        private DataTable AccountDatatable = new DataTable();

        private Account MyAccount = new Account();
        private Currency MyCurrency = new Currency();
        private Item MyItem = new Item();
        private FixedAssets MyFixedAssets = new FixedAssets();
        private Parameters MyParameters = new Parameters();
        private Owner MyOwner = new Owner();
        private Tools MyTools = new Tools();
       
        /// <summary>
        /// Returns true only when every row passes and every required account parameter is set. Row
        /// problems and parameter problems are logged, not thrown. Which write-off, VAT and excise
        /// accounts are required depends on the flags gathered during the row loop.
        /// </summary>
        private bool CheckInputsForTransaction()
        {
            bool EyeContinueCheck = false;
            bool NoItemInRowFlag = false;
            bool VATSpecifiedFlag = false;
            bool ExciseSpecifiedFlag = false;
            bool ShowItemIDsFlag = false;
            bool ShowFixedAssetIDsFlag = false;
            double Totals = 0;
             foreach (DataRow SelectedRow in ItemsView.Rows)
             {
                // A row with no item counts as a failure unless its item type is 2. Only the first
                // such row is logged; later empty rows still fail the check but add no further
                // message.
                if (MyDORVOTRO_Tools.GetIntValue(SelectedRow["OA_ItemsID"].ToString()) == 0 && MyDORVOTRO_Tools.GetIntValue(SelectedRow["Item type"].ToString()) != 2)
                {
                    if (!EyeContinueCheck)
                    {                  
                        EyeContinueCheck = true;
                        ActiveDatabase.ErrorAdd(51156, "", TransactionsID_AndManagerialEntryIndexMessage(SelectedRow),
                            "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction",
                            "JaldaDor");
                        NoItemInRowFlag = true;
                    }
                }
                else
                 {
                    // For type 0 rows an account ID of 0 is an error. Such a row still sets
                    // ShowItemIDsFlag, so the item write-off expense account becomes required as
                    // well.
                    if ((MyDORVOTRO_Tools.GetIntValue(SelectedRow["Item type"].ToString()) == 0))
                    {
                        if ((MyDORVOTRO_Tools.GetIntValue(SelectedRow["OA_AccountsID"].ToString()) == 0))
                        {
                            ActiveDatabase.ErrorAdd(51194, "", "<T>Item</T> [" + SelectedRow["Code"] + "] " + SelectedRow["Item"] + "\n" + TransactionsID_AndManagerialEntryIndexMessage(SelectedRow, "<T>Set register parent account to item and choose item again in managerial entry.</T>"),
                                "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction",
                                "JaldaDor");
                            NoItemInRowFlag = true;
                        }
                        ShowItemIDsFlag = true;
                    }                                       
                    // For type 1 rows a failed CheckQuantities marks the row as failed and skips
                    // the account check for it. A passing row requires both the item and the
                    // fixed-asset write-off accounts later.
                    if ((MyDORVOTRO_Tools.GetIntValue(SelectedRow["Item type"].ToString()) == 1))
                    {
                        if (!CheckQuantities(SelectedRow))
                        {
                            NoItemInRowFlag = true;
                        }
                        else
                        {
                            if ((MyDORVOTRO_Tools.GetIntValue(SelectedRow["OA_AccountsID"].ToString()) == 0))
                            {
                                ActiveDatabase.ErrorAdd(51194, "", "<T>Fixed asset</T> [" + SelectedRow["Code"] + "] " + SelectedRow["Item"] + "\n" + TransactionsID_AndManagerialEntryIndexMessage(SelectedRow, "<T>Set balance cost parent account to fixed asset and choose item again in managerial entry.</T>"), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction",
                                    "JaldaDor");
                                NoItemInRowFlag = true;
                            }

                            ShowItemIDsFlag = true;
                            ShowFixedAssetIDsFlag = true;

                        }
                    }

                   // Only strictly positive VAT or excise makes the matching payable account
                   // required. Zero or negative values never do.
                   if (MyDORVOTRO_Tools.GetDoubleValue(SelectedRow["VAT"].ToString(),8) > 0)
                    {
                        VATSpecifiedFlag = true;
                    }

                    if (MyDORVOTRO_Tools.GetDoubleValue(SelectedRow["Excise"].ToString(), 8) > 0)
                    {
                        ExciseSpecifiedFlag = true;
                    }

                    Totals += MyDORVOTRO_Tools.GetDoubleValue(SelectedRow["Amount"].ToString(),8);

                }

                // Runs for every row, whichever branch was taken above. Example: a double-unit
                // item with Shortage 2 and "Quantity in register unit" 0 is rejected.
                if (MyDORVOTRO_Tools.GetBooleanValue(SelectedRow["Has a double registration unit"].ToString()) && (MyDORVOTRO_Tools.GetDoubleValue(SelectedRow["Shortage"].ToString(), 8) != 0 || MyDORVOTRO_Tools.GetDoubleValue(SelectedRow["Excess"].ToString(), 8) != 0) && MyDORVOTRO_Tools.GetDoubleValue(SelectedRow["Quantity in register unit"].ToString(), 8) == 0)
                {
                    ActiveDatabase.ErrorAdd(51246, "", "<T>Item has a double registration unit.</T>\n<T>Item</T> [" + SelectedRow["Code"] + "]" + SelectedRow["Item"] + TransactionsID_AndEntryIndexMessage(SelectedRow), "",
                        ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction",
                        "JaldaDor");
                    NoItemInRowFlag = true;
                }                
             }


            // Returns before the parameter checks when any row has failed, so parameter errors are
            // reported only after the rows are clean.
            if (NoItemInRowFlag)
            {
                return false;
            }

            // Each parameter check logs on its own and none returns early, so one call reports all
            // missing parameters together. Any ID below 1 counts as unset.
            if (_OA_ParentForResponsiblePersonsID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", CheckPars() + TransactionsIDMessage("<T>Parent account for buyer</T>\n _OA_ParentForResponsiblePersonsID=0."), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                NoItemInRowFlag = true;
            }
            if (_OA_IncomesAccountForSupplyID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", CheckPars() + TransactionsIDMessage("<T>Incomes account for Supply</T>\n _OA_IncomesAccountForSupplyID =0."), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                NoItemInRowFlag = true;
            }
            if (_OA_IncomesAccountForZeroVATID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", CheckPars() + TransactionsIDMessage("<T>Incomes account for zero VAT Supply</T>\n _OA_IncomesAccountForZeroVATID =0."), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                NoItemInRowFlag = true;
            }
            if (_OA_IncomesAccountForUntaxedID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", CheckPars() + TransactionsIDMessage("<T>Incomes account for untaxed Supply</T>\n _OA_IncomesAccountForUntaxedID =0."), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                NoItemInRowFlag = true;
            }
            // The write-off accounts are demanded only when the row loop found matching item rows.
            // An operation with only type-2 rows needs neither.
            if (ShowItemIDsFlag && OA_ExpenseForWriteOffAccountsID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", CheckPars() + TransactionsIDMessage("<T>Expense account for item write off</T>\n OA_ExpenseForWriteOffAccountsID=0."), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                NoItemInRowFlag = true;
            }
            if (ShowFixedAssetIDsFlag && _OA_ExpenseAccountForFixedAssetWriteOffID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", CheckPars() + TransactionsIDMessage("<T>Expense account for fixed asster write off</T>\n OA_ExpenseAccountForFixedAssetWriteOffID=0."), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                NoItemInRowFlag = true;
            }
            // The payable VAT and excise accounts are demanded only when some row carries a
            // positive VAT or excise amount.
            if (VATSpecifiedFlag && OA_PayableVATAccountsID < 1)
            {
                ActiveDatabase.ErrorAdd(51155, "", CheckPars() + TransactionsIDMessage("<T>Payable VAT account</T>\n VATSpecifiedFlag=0."), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                NoItemInRowFlag = true;
            }
            if (ExciseSpecifiedFlag && OA_PayableExciseAccountsID < 1) 
            {
                ActiveDatabase.ErrorAdd(51155, "", CheckPars() + TransactionsIDMessage("<T>Payable excise account</T>\n OA_PayableExciseAccountsID=0."), "", ErrorTypeENUM.ErrorType_Error, System.IO.Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location), GetType().Name, "CheckInputsForTransaction", "JaldaDor");
                NoItemInRowFlag = true;
            }

            if (NoItemInRowFlag)
            {
                return false;
            }

            return true;
        }

        private string CheckPars()
        {
            return @"<T>Check the system parameters!</T>" + "\n";
        }

        /// <summary>
        /// Example: a prefix of "X" with _ID 42 gives "X\nOA_TransactionsID [42] ". With an empty
        /// prefix and _ID 0 the result is "".
        /// </summary>
        private string TransactionsIDMessage(string PrefixString = "")
        {
            return ((PrefixString == "") ? "" : PrefixString + "\n") + ((_ID == 0) ? "" : "OA_TransactionsID [" + _ID + "] ");
        }

        /// <summary>
        /// Builds the prefix, the row position, then the managerial entry and transaction IDs,
        /// dropping any ID that is 0. Example: the third row, entry 7 and _ID 42 give "&lt;T&gt;Row
        /// number&lt;/T&gt; [3]\nOA_ManagerialEntriesID [7] OA_TransactionsID [42] ".
        /// </summary>
        private string TransactionsID_AndManagerialEntryIndexMessage(DataRow CurrentRow, string PrefixString = "")
        {
            // The position comes from the row's own table and is shown one-based.
            int index = CurrentRow.Table.Rows.IndexOf(CurrentRow);
            return ((PrefixString == "") ? "" : PrefixString + "\n") + "<T>Row number</T> [" + (index + 1) + "]" + "\n" + ((MyDORVOTRO_Tools.GetIntValue(CurrentRow["OA_ManagerialEntriesID"].ToString()) == 0) ? "" : "OA_ManagerialEntriesID [" + CurrentRow["OA_ManagerialEntriesID"] + "]") + ((_ID == 0) ? "" : " OA_TransactionsID [" + _ID + "] ");
        }
               
        /// <summary>
        /// Column list read from OA_Transactions. The string itself carries no WHERE clause.
        /// </summary>
        private string SQLSelectForUpdate = "SELECT [OA_TransactionsID],[OA_TransactionTypesID],[DocumentDate],[OrderDate],[OrderNumber],[TransactionDate],[IsStartBalance],[Supplier],[DocumentComment],[NumericDocumentNumber],[DocumentNumber],[OA_CostCentreID],[OA_ParentForBuyerAccountsID],[OA_IncomesAccountForSupplyID],[OA_NonOperatingProfitAccountID],[OA_ProfitTaxPayableAccountID],[OA_CorrespondentExpenseAccountID],[ProfitTaxRate],[OA_IncomeAccountForZeroVATID],[OA_IncomeAccountForUntaxedID],[Rate],[OA_ExpenseForWriteOffAccountsID],[IsRateFixed],[OA_PayableVATAccountsID],[OA_PayableExciseAccountsID],[OA_ExpenseAccountForFixedAssetWriteOffID],[OA_CurrenciesID],[Amount],[VAT],[Excise],[OwnerVATType],[OA_SalePriceTypesID],[OA_StatusID] FROM OA_Transactions";
        /// <summary>
        /// Each save descriptor pairs with the working table at the same index. Both pairs of
        /// arrays have matching lengths, 6 and 2.
        /// </summary>
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabase = new DORVOTRO_Tools.SaveDataToDatabasestruct[6];
        private DataTable[] WorkingDataTable = new DataTable[6];
        private DORVOTRO_Tools.SaveDataToDatabasestruct[] MySaveDataToDatabaseForParent = new DORVOTRO_Tools.SaveDataToDatabasestruct[2];
        private DataTable[] WorkingDataTableForParent = new DataTable[2];
        private DebitorCreditor MyDebitorCreditor = new DebitorCreditor();

        /// <summary>
        /// Switches the operation to a new sale price type and re-applies every row's item so
        /// prices follow it, then recomputes totals.
        /// </summary>
        public void ResetPrices(int NewOA_SalePriceTypesID, SalePriceChangingReasonENUM pSalePriceChangingReason)
        {
            // Subscribers are asked for confirmation only when a handler is set and there are rows.
            // Otherwise the reset always goes ahead.
            if (mBeforeInventoryResetPrices != null && ItemsView.Rows.Count != 0)
            {
                // Cancel starts false, so the reset goes ahead unless a handler sets it to true. A
                // cancelled reset leaves the price type and reason unchanged.
                bool c = false;
                BeforeInventoryResetPricesEventArgs eventArgs = new BeforeInventoryResetPricesEventArgs(c, pSalePriceChangingReason);
                OnBeforeInventoryResetPrices(eventArgs);
                if (eventArgs.Cancel)
                {
                    return;
                }
            }
            // Both values are stored before the loop, so they are already in place during each
            // SetOA_ItemsID call.
            SalePriceChangingLastReason = pSalePriceChangingReason;
            _OA_SalePriceTypesID = NewOA_SalePriceTypesID;
            foreach (DataRow row in ItemsView.Rows)
            {
                // Passes the row's own current item ID back in, so the same item is set again
                // under the new price type.
                SetOA_ItemsID(row["OA_ItemsID"].ToString(), row);
            }
            // Marks the rewritten rows as unchanged, so the reset values do not appear as pending
            // edits.
            ItemsView.AcceptChanges();
            // Totals are computed only after every row has been updated.
            CalculateTotals();
            ResetingFlag = false ;
        }

        public string ViewName = "ViewOA_InventoryOperations";
        public string TableName = "OA_Transactions";
        public string IDFieldName = "OA_TransactionsID";
        public Transaction BOTransaction = new Transaction();

        /// <summary>
        /// _Rate ends as MyCurrency.CurrencyRate read after GetRate has run for the document date.
        /// The value GetRate returns is overwritten.
        /// </summary>
        private void GetCurrencyRate(string NewValue)
        {
            _Rate = MyCurrency.GetRate(NewValue, _DocumentDate, ActiveDatabase);
            _Rate = MyCurrency.CurrencyRate;
        }

        /// <summary>
        /// Reads the IsClosed flag of the given price type through the active database connections
        /// and transactions, converted to a boolean.
        /// </summary>
        private bool IsSalePriceTypeClosed(int pOA_SalePriceTypesID)
        {
            return MyDORVOTRO_Tools.GetBooleanValue(MyDORVOTRO_Tools.GetValue("[IsClosed]", "OA_SalePriceTypes", "WHERE [OA_SalePriceTypesID]=" + pOA_SalePriceTypesID, ActiveDatabase.DBCeConnection, ActiveDatabase.DBConnection, ActiveDatabase.CommandTimeout, ActiveDatabase.oCeTrans, ActiveDatabase.oTrans));
        }

        /// <summary>
        /// Recomputes VATRate from the owner VAT type, the item's VAT type and the counterpart's
        /// VAT type. Rows without an item keep their current VATRate.
        /// </summary>
        public void RecalculateVATRate()
        {
            foreach (DataRow row in ItemsView.Rows)
            {
                if (MyDORVOTRO_Tools.GetIntValue(row["OA_ItemsID"].ToString()) != 0)
                {
                    row["VATRate"] = GenerateVATRate(_OwnerVATType, MyDORVOTRO_Tools.GetIntValue(row["Item VAT type"].ToString()), MyDORVOTRO_Tools.GetIntValue(row["DebitorCreditorVATType"].ToString()));
                }
            }
        }   
    }
}
